namespace ConfigurationManager
{
    partial class AddRadiusClientForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelIpAddress;
        private System.Windows.Forms.TextBox textBoxIpAddress;
        private System.Windows.Forms.Label labelSecret;
        private System.Windows.Forms.TextBox textBoxSecret;
        private System.Windows.Forms.Button buttonShowSecret;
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
            this.labelIpAddress = new System.Windows.Forms.Label();
            this.textBoxIpAddress = new System.Windows.Forms.TextBox();
            this.labelSecret = new System.Windows.Forms.Label();
            this.textBoxSecret = new System.Windows.Forms.TextBox();
            this.buttonShowSecret = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelIpAddress
            // 
            this.labelIpAddress.AutoSize = true;
            this.labelIpAddress.Location = new System.Drawing.Point(15, 25);
            this.labelIpAddress.Name = "labelIpAddress";
            this.labelIpAddress.Size = new System.Drawing.Size(79, 16);
            this.labelIpAddress.TabIndex = 0;
            this.labelIpAddress.Text = "IP Address:";
            // 
            // textBoxIpAddress
            // 
            this.textBoxIpAddress.Location = new System.Drawing.Point(120, 22);
            this.textBoxIpAddress.Name = "textBoxIpAddress";
            this.textBoxIpAddress.Size = new System.Drawing.Size(200, 22);
            this.textBoxIpAddress.TabIndex = 1;
            // 
            // labelSecret
            // 
            this.labelSecret.AutoSize = true;
            this.labelSecret.Location = new System.Drawing.Point(15, 65);
            this.labelSecret.Name = "labelSecret";
            this.labelSecret.Size = new System.Drawing.Size(96, 16);
            this.labelSecret.TabIndex = 2;
            this.labelSecret.Text = "Shared Secret:";
            // 
            // textBoxSecret
            // 
            this.textBoxSecret.Location = new System.Drawing.Point(120, 62);
            this.textBoxSecret.Name = "textBoxSecret";
            this.textBoxSecret.Size = new System.Drawing.Size(200, 22);
            this.textBoxSecret.TabIndex = 3;
            this.textBoxSecret.UseSystemPasswordChar = true;
            // 
            // buttonShowSecret
            // 
            this.buttonShowSecret.Location = new System.Drawing.Point(330, 60);
            this.buttonShowSecret.Name = "buttonShowSecret";
            this.buttonShowSecret.Size = new System.Drawing.Size(70, 28);
            this.buttonShowSecret.TabIndex = 4;
            this.buttonShowSecret.Text = "Show";
            this.buttonShowSecret.UseVisualStyleBackColor = true;
            this.buttonShowSecret.Click += new System.EventHandler(this.buttonShowSecret_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(220, 110);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(85, 28);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(315, 110);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(85, 28);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // AddRadiusClientForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(414, 151);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonShowSecret);
            this.Controls.Add(this.textBoxSecret);
            this.Controls.Add(this.labelSecret);
            this.Controls.Add(this.textBoxIpAddress);
            this.Controls.Add(this.labelIpAddress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddRadiusClientForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add RADIUS Client";
            this.Load += new System.EventHandler(this.AddRadiusClientForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
