namespace ConfigurationManager
{
    partial class AddVendorAttributeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelVendorId = new System.Windows.Forms.Label();
            this.textBoxVendorId = new System.Windows.Forms.TextBox();
            this.labelVendorIdHint = new System.Windows.Forms.Label();
            this.labelVendorType = new System.Windows.Forms.Label();
            this.textBoxVendorType = new System.Windows.Forms.TextBox();
            this.labelVendorTypeHint = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelNameHint = new System.Windows.Forms.Label();
            this.labelValue = new System.Windows.Forms.Label();
            this.textBoxValue = new System.Windows.Forms.TextBox();
            this.labelDataType = new System.Windows.Forms.Label();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // labelVendorId
            //
            this.labelVendorId.AutoSize = true;
            this.labelVendorId.Location = new System.Drawing.Point(20, 25);
            this.labelVendorId.Name = "labelVendorId";
            this.labelVendorId.Size = new System.Drawing.Size(68, 16);
            this.labelVendorId.TabIndex = 0;
            this.labelVendorId.Text = "Vendor ID:";
            //
            // textBoxVendorId
            //
            this.textBoxVendorId.Location = new System.Drawing.Point(120, 22);
            this.textBoxVendorId.Name = "textBoxVendorId";
            this.textBoxVendorId.Size = new System.Drawing.Size(100, 22);
            this.textBoxVendorId.TabIndex = 1;
            this.textBoxVendorId.TextChanged += new System.EventHandler(this.textBoxVendorId_TextChanged);
            //
            // labelVendorIdHint
            //
            this.labelVendorIdHint.AutoSize = true;
            this.labelVendorIdHint.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelVendorIdHint.Location = new System.Drawing.Point(226, 25);
            this.labelVendorIdHint.Name = "labelVendorIdHint";
            this.labelVendorIdHint.Size = new System.Drawing.Size(175, 16);
            this.labelVendorIdHint.TabIndex = 2;
            this.labelVendorIdHint.Text = "(e.g., 9=Cisco, 311=Microsoft)";
            //
            // labelVendorType
            //
            this.labelVendorType.AutoSize = true;
            this.labelVendorType.Location = new System.Drawing.Point(20, 60);
            this.labelVendorType.Name = "labelVendorType";
            this.labelVendorType.Size = new System.Drawing.Size(85, 16);
            this.labelVendorType.TabIndex = 3;
            this.labelVendorType.Text = "Vendor Type:";
            //
            // textBoxVendorType
            //
            this.textBoxVendorType.Location = new System.Drawing.Point(120, 57);
            this.textBoxVendorType.Name = "textBoxVendorType";
            this.textBoxVendorType.Size = new System.Drawing.Size(60, 22);
            this.textBoxVendorType.TabIndex = 4;
            //
            // labelVendorTypeHint
            //
            this.labelVendorTypeHint.AutoSize = true;
            this.labelVendorTypeHint.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelVendorTypeHint.Location = new System.Drawing.Point(186, 60);
            this.labelVendorTypeHint.Name = "labelVendorTypeHint";
            this.labelVendorTypeHint.Size = new System.Drawing.Size(46, 16);
            this.labelVendorTypeHint.TabIndex = 5;
            this.labelVendorTypeHint.Text = "(1-255)";
            //
            // labelName
            //
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(20, 95);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(45, 16);
            this.labelName.TabIndex = 6;
            this.labelName.Text = "Name:";
            //
            // textBoxName
            //
            this.textBoxName.Location = new System.Drawing.Point(120, 92);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(220, 22);
            this.textBoxName.TabIndex = 7;
            //
            // labelNameHint
            //
            this.labelNameHint.AutoSize = true;
            this.labelNameHint.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelNameHint.Location = new System.Drawing.Point(120, 117);
            this.labelNameHint.Name = "labelNameHint";
            this.labelNameHint.Size = new System.Drawing.Size(143, 16);
            this.labelNameHint.TabIndex = 8;
            this.labelNameHint.Text = "(optional, for display only)";
            //
            // labelValue
            //
            this.labelValue.AutoSize = true;
            this.labelValue.Location = new System.Drawing.Point(20, 148);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(44, 16);
            this.labelValue.TabIndex = 9;
            this.labelValue.Text = "Value:";
            //
            // textBoxValue
            //
            this.textBoxValue.Location = new System.Drawing.Point(120, 145);
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.Size = new System.Drawing.Size(280, 22);
            this.textBoxValue.TabIndex = 10;
            //
            // labelDataType
            //
            this.labelDataType.AutoSize = true;
            this.labelDataType.Location = new System.Drawing.Point(20, 185);
            this.labelDataType.Name = "labelDataType";
            this.labelDataType.Size = new System.Drawing.Size(71, 16);
            this.labelDataType.TabIndex = 11;
            this.labelDataType.Text = "Data Type:";
            //
            // comboBoxDataType
            //
            this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataType.FormattingEnabled = true;
            this.comboBoxDataType.Location = new System.Drawing.Point(120, 182);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(120, 24);
            this.comboBoxDataType.TabIndex = 12;
            //
            // buttonOK
            //
            this.buttonOK.Location = new System.Drawing.Point(200, 225);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(85, 28);
            this.buttonOK.TabIndex = 13;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            //
            // buttonCancel
            //
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(300, 225);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(85, 28);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            //
            // AddVendorAttributeForm
            //
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(420, 270);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboBoxDataType);
            this.Controls.Add(this.labelDataType);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.labelValue);
            this.Controls.Add(this.labelNameHint);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelVendorTypeHint);
            this.Controls.Add(this.textBoxVendorType);
            this.Controls.Add(this.labelVendorType);
            this.Controls.Add(this.labelVendorIdHint);
            this.Controls.Add(this.textBoxVendorId);
            this.Controls.Add(this.labelVendorId);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddVendorAttributeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Vendor Attribute";
            this.Load += new System.EventHandler(this.AddVendorAttributeForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelVendorId;
        private System.Windows.Forms.TextBox textBoxVendorId;
        private System.Windows.Forms.Label labelVendorIdHint;
        private System.Windows.Forms.Label labelVendorType;
        private System.Windows.Forms.TextBox textBoxVendorType;
        private System.Windows.Forms.Label labelVendorTypeHint;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelNameHint;
        private System.Windows.Forms.Label labelValue;
        private System.Windows.Forms.TextBox textBoxValue;
        private System.Windows.Forms.Label labelDataType;
        private System.Windows.Forms.ComboBox comboBoxDataType;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
