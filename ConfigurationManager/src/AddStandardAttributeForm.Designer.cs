namespace ConfigurationManager
{
    partial class AddStandardAttributeForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelAttribute;
        private System.Windows.Forms.ComboBox comboBoxAttributeName;
        private System.Windows.Forms.Label labelAttributeHint;
        private System.Windows.Forms.Label labelValue;
        private System.Windows.Forms.TextBox textBoxValue;
        private System.Windows.Forms.Label labelDataType;
        private System.Windows.Forms.ComboBox comboBoxDataType;
        private System.Windows.Forms.Label labelDataTypeHint;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelAttribute = new System.Windows.Forms.Label();
            this.comboBoxAttributeName = new System.Windows.Forms.ComboBox();
            this.labelAttributeHint = new System.Windows.Forms.Label();
            this.labelValue = new System.Windows.Forms.Label();
            this.textBoxValue = new System.Windows.Forms.TextBox();
            this.labelDataType = new System.Windows.Forms.Label();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.labelDataTypeHint = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelAttribute
            // 
            this.labelAttribute.AutoSize = true;
            this.labelAttribute.Location = new System.Drawing.Point(20, 25);
            this.labelAttribute.Name = "labelAttribute";
            this.labelAttribute.Size = new System.Drawing.Size(56, 16);
            this.labelAttribute.TabIndex = 0;
            this.labelAttribute.Text = "Attribute:";
            // 
            // comboBoxAttributeName
            // 
            this.comboBoxAttributeName.FormattingEnabled = true;
            this.comboBoxAttributeName.Location = new System.Drawing.Point(120, 22);
            this.comboBoxAttributeName.Name = "comboBoxAttributeName";
            this.comboBoxAttributeName.Size = new System.Drawing.Size(220, 24);
            this.comboBoxAttributeName.TabIndex = 1;
            this.comboBoxAttributeName.SelectedIndexChanged += new System.EventHandler(this.comboBoxAttributeName_SelectedIndexChanged);
            // 
            // labelAttributeHint
            // 
            this.labelAttributeHint.AutoSize = true;
            this.labelAttributeHint.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelAttributeHint.Location = new System.Drawing.Point(120, 49);
            this.labelAttributeHint.Name = "labelAttributeHint";
            this.labelAttributeHint.Size = new System.Drawing.Size(176, 16);
            this.labelAttributeHint.TabIndex = 2;
            this.labelAttributeHint.Text = "(or enter type number 1-255)";
            // 
            // labelValue
            // 
            this.labelValue.AutoSize = true;
            this.labelValue.Location = new System.Drawing.Point(20, 80);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(44, 16);
            this.labelValue.TabIndex = 3;
            this.labelValue.Text = "Value:";
            // 
            // textBoxValue
            // 
            this.textBoxValue.Location = new System.Drawing.Point(120, 77);
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.Size = new System.Drawing.Size(220, 22);
            this.textBoxValue.TabIndex = 4;
            // 
            // labelDataType
            // 
            this.labelDataType.AutoSize = true;
            this.labelDataType.Location = new System.Drawing.Point(20, 120);
            this.labelDataType.Name = "labelDataType";
            this.labelDataType.Size = new System.Drawing.Size(71, 16);
            this.labelDataType.TabIndex = 5;
            this.labelDataType.Text = "Data Type:";
            // 
            // comboBoxDataType
            // 
            this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataType.FormattingEnabled = true;
            this.comboBoxDataType.Location = new System.Drawing.Point(120, 117);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(120, 24);
            this.comboBoxDataType.TabIndex = 6;
            // 
            // labelDataTypeHint
            // 
            this.labelDataTypeHint.AutoSize = true;
            this.labelDataTypeHint.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelDataTypeHint.Location = new System.Drawing.Point(120, 144);
            this.labelDataTypeHint.Name = "labelDataTypeHint";
            this.labelDataTypeHint.Size = new System.Drawing.Size(161, 16);
            this.labelDataTypeHint.TabIndex = 7;
            this.labelDataTypeHint.Text = "(auto-detected from attribute)";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(155, 180);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(85, 28);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(255, 180);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(85, 28);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // AddStandardAttributeForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(362, 225);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelDataTypeHint);
            this.Controls.Add(this.comboBoxDataType);
            this.Controls.Add(this.labelDataType);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.labelValue);
            this.Controls.Add(this.labelAttributeHint);
            this.Controls.Add(this.comboBoxAttributeName);
            this.Controls.Add(this.labelAttribute);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddStandardAttributeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Standard Attribute";
            this.Load += new System.EventHandler(this.AddStandardAttributeForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
