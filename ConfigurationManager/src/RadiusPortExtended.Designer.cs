using System.Windows.Forms;

namespace ConfigurationManager
{
    partial class RadiusPortExtended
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RadiusPortExtended));
            this.groupBoxAllowIPConnection = new System.Windows.Forms.GroupBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonPing20 = new System.Windows.Forms.Button();
            this.buttonPing19 = new System.Windows.Forms.Button();
            this.buttonShow20 = new System.Windows.Forms.Button();
            this.buttonShow19 = new System.Windows.Forms.Button();
            this.textBoxIP20 = new System.Windows.Forms.TextBox();
            this.textBoxIP19 = new System.Windows.Forms.TextBox();
            this.textBoxSS20 = new System.Windows.Forms.TextBox();
            this.textBoxSS19 = new System.Windows.Forms.TextBox();
            this.labelSS20 = new System.Windows.Forms.Label();
            this.labelSS19 = new System.Windows.Forms.Label();
            this.labelIP20 = new System.Windows.Forms.Label();
            this.labelIP19 = new System.Windows.Forms.Label();
            this.buttonPing18 = new System.Windows.Forms.Button();
            this.buttonPing17 = new System.Windows.Forms.Button();
            this.buttonShow18 = new System.Windows.Forms.Button();
            this.buttonShow17 = new System.Windows.Forms.Button();
            this.textBoxIP18 = new System.Windows.Forms.TextBox();
            this.textBoxIP17 = new System.Windows.Forms.TextBox();
            this.textBoxSS18 = new System.Windows.Forms.TextBox();
            this.textBoxSS17 = new System.Windows.Forms.TextBox();
            this.labelSS18 = new System.Windows.Forms.Label();
            this.labelSS17 = new System.Windows.Forms.Label();
            this.labelIP18 = new System.Windows.Forms.Label();
            this.labelIP17 = new System.Windows.Forms.Label();
            this.buttonPing16 = new System.Windows.Forms.Button();
            this.buttonPing15 = new System.Windows.Forms.Button();
            this.buttonShow16 = new System.Windows.Forms.Button();
            this.buttonShow15 = new System.Windows.Forms.Button();
            this.textBoxIP16 = new System.Windows.Forms.TextBox();
            this.textBoxIP15 = new System.Windows.Forms.TextBox();
            this.textBoxSS16 = new System.Windows.Forms.TextBox();
            this.textBoxSS15 = new System.Windows.Forms.TextBox();
            this.labelSS16 = new System.Windows.Forms.Label();
            this.labelSS15 = new System.Windows.Forms.Label();
            this.labelIP16 = new System.Windows.Forms.Label();
            this.labelIP15 = new System.Windows.Forms.Label();
            this.buttonPing14 = new System.Windows.Forms.Button();
            this.buttonPing13 = new System.Windows.Forms.Button();
            this.buttonShow14 = new System.Windows.Forms.Button();
            this.buttonShow13 = new System.Windows.Forms.Button();
            this.textBoxIP14 = new System.Windows.Forms.TextBox();
            this.textBoxIP13 = new System.Windows.Forms.TextBox();
            this.textBoxSS14 = new System.Windows.Forms.TextBox();
            this.textBoxSS13 = new System.Windows.Forms.TextBox();
            this.labelSS14 = new System.Windows.Forms.Label();
            this.labelSS13 = new System.Windows.Forms.Label();
            this.labelIP14 = new System.Windows.Forms.Label();
            this.labelIP13 = new System.Windows.Forms.Label();
            this.buttonPing12 = new System.Windows.Forms.Button();
            this.buttonPing11 = new System.Windows.Forms.Button();
            this.buttonShow12 = new System.Windows.Forms.Button();
            this.buttonShow11 = new System.Windows.Forms.Button();
            this.textBoxIP12 = new System.Windows.Forms.TextBox();
            this.textBoxIP11 = new System.Windows.Forms.TextBox();
            this.textBoxSS12 = new System.Windows.Forms.TextBox();
            this.textBoxSS11 = new System.Windows.Forms.TextBox();
            this.labelSS12 = new System.Windows.Forms.Label();
            this.labelSS11 = new System.Windows.Forms.Label();
            this.labelIP12 = new System.Windows.Forms.Label();
            this.labelIP11 = new System.Windows.Forms.Label();
            this.buttonPing10 = new System.Windows.Forms.Button();
            this.buttonPing9 = new System.Windows.Forms.Button();
            this.buttonShow10 = new System.Windows.Forms.Button();
            this.buttonShow9 = new System.Windows.Forms.Button();
            this.textBoxIP10 = new System.Windows.Forms.TextBox();
            this.textBoxIP9 = new System.Windows.Forms.TextBox();
            this.textBoxSS10 = new System.Windows.Forms.TextBox();
            this.textBoxSS9 = new System.Windows.Forms.TextBox();
            this.labelSS10 = new System.Windows.Forms.Label();
            this.labelSS9 = new System.Windows.Forms.Label();
            this.labelIP10 = new System.Windows.Forms.Label();
            this.labelIP9 = new System.Windows.Forms.Label();
            this.buttonPing8 = new System.Windows.Forms.Button();
            this.buttonPing7 = new System.Windows.Forms.Button();
            this.buttonShow8 = new System.Windows.Forms.Button();
            this.buttonShow7 = new System.Windows.Forms.Button();
            this.textBoxIP8 = new System.Windows.Forms.TextBox();
            this.textBoxIP7 = new System.Windows.Forms.TextBox();
            this.textBoxSS8 = new System.Windows.Forms.TextBox();
            this.textBoxSS7 = new System.Windows.Forms.TextBox();
            this.labelSS8 = new System.Windows.Forms.Label();
            this.labelSS7 = new System.Windows.Forms.Label();
            this.labelIP8 = new System.Windows.Forms.Label();
            this.labelIP7 = new System.Windows.Forms.Label();
            this.buttonPing6 = new System.Windows.Forms.Button();
            this.buttonPing5 = new System.Windows.Forms.Button();
            this.buttonShow6 = new System.Windows.Forms.Button();
            this.buttonShow5 = new System.Windows.Forms.Button();
            this.textBoxIP6 = new System.Windows.Forms.TextBox();
            this.textBoxIP5 = new System.Windows.Forms.TextBox();
            this.textBoxSS6 = new System.Windows.Forms.TextBox();
            this.textBoxSS5 = new System.Windows.Forms.TextBox();
            this.labelSS6 = new System.Windows.Forms.Label();
            this.labelSS5 = new System.Windows.Forms.Label();
            this.labelIP6 = new System.Windows.Forms.Label();
            this.labelIP5 = new System.Windows.Forms.Label();
            this.buttonPing4 = new System.Windows.Forms.Button();
            this.buttonPing3 = new System.Windows.Forms.Button();
            this.buttonShow4 = new System.Windows.Forms.Button();
            this.buttonShow3 = new System.Windows.Forms.Button();
            this.textBoxIP4 = new System.Windows.Forms.TextBox();
            this.textBoxIP3 = new System.Windows.Forms.TextBox();
            this.textBoxSS4 = new System.Windows.Forms.TextBox();
            this.textBoxSS3 = new System.Windows.Forms.TextBox();
            this.labelSS4 = new System.Windows.Forms.Label();
            this.labelSS3 = new System.Windows.Forms.Label();
            this.labelIP4 = new System.Windows.Forms.Label();
            this.labelIP3 = new System.Windows.Forms.Label();
            this.buttonPing2 = new System.Windows.Forms.Button();
            this.buttonPing1 = new System.Windows.Forms.Button();
            this.buttonShow2 = new System.Windows.Forms.Button();
            this.buttonShow1 = new System.Windows.Forms.Button();
            this.textBoxIP2 = new System.Windows.Forms.TextBox();
            this.textBoxIP1 = new System.Windows.Forms.TextBox();
            this.textBoxSS2 = new System.Windows.Forms.TextBox();
            this.textBoxSS1 = new System.Windows.Forms.TextBox();
            this.labelSS2 = new System.Windows.Forms.Label();
            this.labelSS1 = new System.Windows.Forms.Label();
            this.labelIP2 = new System.Windows.Forms.Label();
            this.labelIP1 = new System.Windows.Forms.Label();
            this.tbxStatus = new System.Windows.Forms.TextBox();
            this.groupBoxAllowIPConnection.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxAllowIPConnection
            // 
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonCancel);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonOK);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing20);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing19);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow20);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow19);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP20);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP19);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS20);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS19);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS20);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS19);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP20);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP19);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing18);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing17);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow18);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow17);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP18);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP17);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS18);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS17);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS18);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS17);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP18);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP17);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing16);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing15);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow16);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow15);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP16);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP15);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS16);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS15);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS16);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS15);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP16);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP15);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing14);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing13);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow14);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow13);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP14);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP13);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS14);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS13);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS14);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS13);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP14);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP13);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing12);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing11);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow12);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow11);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP12);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP11);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS12);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS11);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS12);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS11);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP12);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP11);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing10);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing9);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow10);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow9);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP10);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP9);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS10);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS9);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS10);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS9);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP10);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP9);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing8);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing7);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow8);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow7);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP8);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP7);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS8);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS7);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS8);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS7);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP8);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP7);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing6);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing5);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow6);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow5);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP6);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP5);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS6);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS5);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS6);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS5);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP6);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP5);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing4);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing3);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow4);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow3);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP4);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP3);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS4);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS3);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS4);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS3);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP4);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP3);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing2);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonPing1);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow2);
            this.groupBoxAllowIPConnection.Controls.Add(this.buttonShow1);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP2);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxIP1);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS2);
            this.groupBoxAllowIPConnection.Controls.Add(this.textBoxSS1);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS2);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelSS1);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP2);
            this.groupBoxAllowIPConnection.Controls.Add(this.labelIP1);
            this.groupBoxAllowIPConnection.Location = new System.Drawing.Point(35, 57);
            this.groupBoxAllowIPConnection.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxAllowIPConnection.Name = "groupBoxAllowIPConnection";
            this.groupBoxAllowIPConnection.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxAllowIPConnection.Size = new System.Drawing.Size(823, 719);
            this.groupBoxAllowIPConnection.TabIndex = 2;
            this.groupBoxAllowIPConnection.TabStop = false;
            this.groupBoxAllowIPConnection.Text = "IP White List";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(393, 678);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 28);
            this.buttonCancel.TabIndex = 41;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(285, 678);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(4);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 28);
            this.buttonOK.TabIndex = 40;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonPing20
            // 
            this.buttonPing20.Location = new System.Drawing.Point(256, 622);
            this.buttonPing20.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing20.Name = "buttonPing20";
            this.buttonPing20.Size = new System.Drawing.Size(65, 28);
            this.buttonPing20.TabIndex = 80;
            this.buttonPing20.Text = "Ping";
            this.buttonPing20.UseVisualStyleBackColor = true;
            // 
            // buttonPing19
            // 
            this.buttonPing19.Location = new System.Drawing.Point(256, 591);
            this.buttonPing19.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing19.Name = "buttonPing19";
            this.buttonPing19.Size = new System.Drawing.Size(65, 28);
            this.buttonPing19.TabIndex = 78;
            this.buttonPing19.Text = "Ping";
            this.buttonPing19.UseVisualStyleBackColor = true;
            // 
            // buttonShow20
            // 
            this.buttonShow20.Location = new System.Drawing.Point(695, 622);
            this.buttonShow20.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow20.Name = "buttonShow20";
            this.buttonShow20.Size = new System.Drawing.Size(100, 28);
            this.buttonShow20.TabIndex = 81;
            this.buttonShow20.Text = "Show";
            this.buttonShow20.UseVisualStyleBackColor = true;
            // 
            // buttonShow19
            // 
            this.buttonShow19.Location = new System.Drawing.Point(695, 590);
            this.buttonShow19.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow19.Name = "buttonShow19";
            this.buttonShow19.Size = new System.Drawing.Size(100, 28);
            this.buttonShow19.TabIndex = 79;
            this.buttonShow19.Text = "Show";
            this.buttonShow19.UseVisualStyleBackColor = true;
            // 
            // textBoxIP20
            // 
            this.textBoxIP20.Location = new System.Drawing.Point(71, 623);
            this.textBoxIP20.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP20.Name = "textBoxIP20";
            this.textBoxIP20.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP20.TabIndex = 38;
            // 
            // textBoxIP19
            // 
            this.textBoxIP19.Location = new System.Drawing.Point(71, 592);
            this.textBoxIP19.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP19.Name = "textBoxIP19";
            this.textBoxIP19.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP19.TabIndex = 36;
            // 
            // textBoxSS20
            // 
            this.textBoxSS20.Location = new System.Drawing.Point(429, 623);
            this.textBoxSS20.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS20.Name = "textBoxSS20";
            this.textBoxSS20.Size = new System.Drawing.Size(248, 22);
            this.textBoxSS20.TabIndex = 39;
            this.textBoxSS20.UseSystemPasswordChar = true;
            // 
            // textBoxSS19
            // 
            this.textBoxSS19.Location = new System.Drawing.Point(429, 592);
            this.textBoxSS19.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS19.Name = "textBoxSS19";
            this.textBoxSS19.Size = new System.Drawing.Size(249, 22);
            this.textBoxSS19.TabIndex = 37;
            this.textBoxSS19.UseSystemPasswordChar = true;
            // 
            // labelSS20
            // 
            this.labelSS20.AutoSize = true;
            this.labelSS20.Location = new System.Drawing.Point(365, 626);
            this.labelSS20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS20.Name = "labelSS20";
            this.labelSS20.Size = new System.Drawing.Size(53, 17);
            this.labelSS20.TabIndex = 108;
            this.labelSS20.Text = "Secret:";
            // 
            // labelSS19
            // 
            this.labelSS19.AutoSize = true;
            this.labelSS19.Location = new System.Drawing.Point(365, 597);
            this.labelSS19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS19.Name = "labelSS19";
            this.labelSS19.Size = new System.Drawing.Size(53, 17);
            this.labelSS19.TabIndex = 109;
            this.labelSS19.Text = "Secret:";
            // 
            // labelIP20
            // 
            this.labelIP20.AutoSize = true;
            this.labelIP20.Location = new System.Drawing.Point(24, 626);
            this.labelIP20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP20.Name = "labelIP20";
            this.labelIP20.Size = new System.Drawing.Size(24, 17);
            this.labelIP20.TabIndex = 106;
            this.labelIP20.Text = "IP:";
            // 
            // labelIP19
            // 
            this.labelIP19.AutoSize = true;
            this.labelIP19.Location = new System.Drawing.Point(24, 596);
            this.labelIP19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP19.Name = "labelIP19";
            this.labelIP19.Size = new System.Drawing.Size(24, 17);
            this.labelIP19.TabIndex = 107;
            this.labelIP19.Text = "IP:";
            // 
            // buttonPing18
            // 
            this.buttonPing18.Location = new System.Drawing.Point(256, 560);
            this.buttonPing18.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing18.Name = "buttonPing18";
            this.buttonPing18.Size = new System.Drawing.Size(65, 28);
            this.buttonPing18.TabIndex = 76;
            this.buttonPing18.Text = "Ping";
            this.buttonPing18.UseVisualStyleBackColor = true;
            // 
            // buttonPing17
            // 
            this.buttonPing17.Location = new System.Drawing.Point(256, 529);
            this.buttonPing17.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing17.Name = "buttonPing17";
            this.buttonPing17.Size = new System.Drawing.Size(65, 28);
            this.buttonPing17.TabIndex = 74;
            this.buttonPing17.Text = "Ping";
            this.buttonPing17.UseVisualStyleBackColor = true;
            // 
            // buttonShow18
            // 
            this.buttonShow18.Location = new System.Drawing.Point(695, 559);
            this.buttonShow18.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow18.Name = "buttonShow18";
            this.buttonShow18.Size = new System.Drawing.Size(100, 28);
            this.buttonShow18.TabIndex = 77;
            this.buttonShow18.Text = "Show";
            this.buttonShow18.UseVisualStyleBackColor = true;
            // 
            // buttonShow17
            // 
            this.buttonShow17.Location = new System.Drawing.Point(695, 528);
            this.buttonShow17.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow17.Name = "buttonShow17";
            this.buttonShow17.Size = new System.Drawing.Size(100, 28);
            this.buttonShow17.TabIndex = 75;
            this.buttonShow17.Text = "Show";
            this.buttonShow17.UseVisualStyleBackColor = true;
            // 
            // textBoxIP18
            // 
            this.textBoxIP18.Location = new System.Drawing.Point(71, 561);
            this.textBoxIP18.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP18.Name = "textBoxIP18";
            this.textBoxIP18.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP18.TabIndex = 34;
            // 
            // textBoxIP17
            // 
            this.textBoxIP17.Location = new System.Drawing.Point(71, 530);
            this.textBoxIP17.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP17.Name = "textBoxIP17";
            this.textBoxIP17.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP17.TabIndex = 32;
            // 
            // textBoxSS18
            // 
            this.textBoxSS18.Location = new System.Drawing.Point(429, 561);
            this.textBoxSS18.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS18.Name = "textBoxSS18";
            this.textBoxSS18.Size = new System.Drawing.Size(248, 22);
            this.textBoxSS18.TabIndex = 35;
            this.textBoxSS18.UseSystemPasswordChar = true;
            // 
            // textBoxSS17
            // 
            this.textBoxSS17.Location = new System.Drawing.Point(429, 530);
            this.textBoxSS17.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS17.Name = "textBoxSS17";
            this.textBoxSS17.Size = new System.Drawing.Size(249, 22);
            this.textBoxSS17.TabIndex = 33;
            this.textBoxSS17.UseSystemPasswordChar = true;
            // 
            // labelSS18
            // 
            this.labelSS18.AutoSize = true;
            this.labelSS18.Location = new System.Drawing.Point(365, 565);
            this.labelSS18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS18.Name = "labelSS18";
            this.labelSS18.Size = new System.Drawing.Size(53, 17);
            this.labelSS18.TabIndex = 96;
            this.labelSS18.Text = "Secret:";
            // 
            // labelSS17
            // 
            this.labelSS17.AutoSize = true;
            this.labelSS17.Location = new System.Drawing.Point(365, 535);
            this.labelSS17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS17.Name = "labelSS17";
            this.labelSS17.Size = new System.Drawing.Size(53, 17);
            this.labelSS17.TabIndex = 97;
            this.labelSS17.Text = "Secret:";
            // 
            // labelIP18
            // 
            this.labelIP18.AutoSize = true;
            this.labelIP18.Location = new System.Drawing.Point(24, 565);
            this.labelIP18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP18.Name = "labelIP18";
            this.labelIP18.Size = new System.Drawing.Size(24, 17);
            this.labelIP18.TabIndex = 94;
            this.labelIP18.Text = "IP:";
            // 
            // labelIP17
            // 
            this.labelIP17.AutoSize = true;
            this.labelIP17.Location = new System.Drawing.Point(24, 534);
            this.labelIP17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP17.Name = "labelIP17";
            this.labelIP17.Size = new System.Drawing.Size(24, 17);
            this.labelIP17.TabIndex = 95;
            this.labelIP17.Text = "IP:";
            // 
            // buttonPing16
            // 
            this.buttonPing16.Location = new System.Drawing.Point(256, 498);
            this.buttonPing16.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing16.Name = "buttonPing16";
            this.buttonPing16.Size = new System.Drawing.Size(65, 28);
            this.buttonPing16.TabIndex = 72;
            this.buttonPing16.Text = "Ping";
            this.buttonPing16.UseVisualStyleBackColor = true;
            // 
            // buttonPing15
            // 
            this.buttonPing15.Location = new System.Drawing.Point(256, 468);
            this.buttonPing15.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing15.Name = "buttonPing15";
            this.buttonPing15.Size = new System.Drawing.Size(65, 28);
            this.buttonPing15.TabIndex = 70;
            this.buttonPing15.Text = "Ping";
            this.buttonPing15.UseVisualStyleBackColor = true;
            // 
            // buttonShow16
            // 
            this.buttonShow16.Location = new System.Drawing.Point(695, 498);
            this.buttonShow16.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow16.Name = "buttonShow16";
            this.buttonShow16.Size = new System.Drawing.Size(100, 28);
            this.buttonShow16.TabIndex = 73;
            this.buttonShow16.Text = "Show";
            this.buttonShow16.UseVisualStyleBackColor = true;
            // 
            // buttonShow15
            // 
            this.buttonShow15.Location = new System.Drawing.Point(695, 468);
            this.buttonShow15.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow15.Name = "buttonShow15";
            this.buttonShow15.Size = new System.Drawing.Size(100, 28);
            this.buttonShow15.TabIndex = 71;
            this.buttonShow15.Text = "Show";
            this.buttonShow15.UseVisualStyleBackColor = true;
            // 
            // textBoxIP16
            // 
            this.textBoxIP16.Location = new System.Drawing.Point(71, 500);
            this.textBoxIP16.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP16.Name = "textBoxIP16";
            this.textBoxIP16.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP16.TabIndex = 30;
            // 
            // textBoxIP15
            // 
            this.textBoxIP15.Location = new System.Drawing.Point(71, 469);
            this.textBoxIP15.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP15.Name = "textBoxIP15";
            this.textBoxIP15.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP15.TabIndex = 28;
            // 
            // textBoxSS16
            // 
            this.textBoxSS16.Location = new System.Drawing.Point(429, 500);
            this.textBoxSS16.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS16.Name = "textBoxSS16";
            this.textBoxSS16.Size = new System.Drawing.Size(248, 22);
            this.textBoxSS16.TabIndex = 31;
            this.textBoxSS16.UseSystemPasswordChar = true;
            // 
            // textBoxSS15
            // 
            this.textBoxSS15.Location = new System.Drawing.Point(429, 469);
            this.textBoxSS15.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS15.Name = "textBoxSS15";
            this.textBoxSS15.Size = new System.Drawing.Size(249, 22);
            this.textBoxSS15.TabIndex = 29;
            this.textBoxSS15.UseSystemPasswordChar = true;
            // 
            // labelSS16
            // 
            this.labelSS16.AutoSize = true;
            this.labelSS16.Location = new System.Drawing.Point(365, 503);
            this.labelSS16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS16.Name = "labelSS16";
            this.labelSS16.Size = new System.Drawing.Size(53, 17);
            this.labelSS16.TabIndex = 84;
            this.labelSS16.Text = "Secret:";
            // 
            // labelSS15
            // 
            this.labelSS15.AutoSize = true;
            this.labelSS15.Location = new System.Drawing.Point(365, 474);
            this.labelSS15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS15.Name = "labelSS15";
            this.labelSS15.Size = new System.Drawing.Size(53, 17);
            this.labelSS15.TabIndex = 85;
            this.labelSS15.Text = "Secret:";
            // 
            // labelIP16
            // 
            this.labelIP16.AutoSize = true;
            this.labelIP16.Location = new System.Drawing.Point(24, 503);
            this.labelIP16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP16.Name = "labelIP16";
            this.labelIP16.Size = new System.Drawing.Size(24, 17);
            this.labelIP16.TabIndex = 82;
            this.labelIP16.Text = "IP:";
            // 
            // labelIP15
            // 
            this.labelIP15.AutoSize = true;
            this.labelIP15.Location = new System.Drawing.Point(24, 473);
            this.labelIP15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP15.Name = "labelIP15";
            this.labelIP15.Size = new System.Drawing.Size(24, 17);
            this.labelIP15.TabIndex = 83;
            this.labelIP15.Text = "IP:";
            // 
            // buttonPing14
            // 
            this.buttonPing14.Location = new System.Drawing.Point(256, 437);
            this.buttonPing14.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing14.Name = "buttonPing14";
            this.buttonPing14.Size = new System.Drawing.Size(65, 28);
            this.buttonPing14.TabIndex = 68;
            this.buttonPing14.Text = "Ping";
            this.buttonPing14.UseVisualStyleBackColor = true;
            // 
            // buttonPing13
            // 
            this.buttonPing13.Location = new System.Drawing.Point(256, 406);
            this.buttonPing13.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing13.Name = "buttonPing13";
            this.buttonPing13.Size = new System.Drawing.Size(65, 28);
            this.buttonPing13.TabIndex = 66;
            this.buttonPing13.Text = "Ping";
            this.buttonPing13.UseVisualStyleBackColor = true;
            // 
            // buttonShow14
            // 
            this.buttonShow14.Location = new System.Drawing.Point(695, 437);
            this.buttonShow14.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow14.Name = "buttonShow14";
            this.buttonShow14.Size = new System.Drawing.Size(100, 28);
            this.buttonShow14.TabIndex = 69;
            this.buttonShow14.Text = "Show";
            this.buttonShow14.UseVisualStyleBackColor = true;
            // 
            // buttonShow13
            // 
            this.buttonShow13.Location = new System.Drawing.Point(695, 406);
            this.buttonShow13.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow13.Name = "buttonShow13";
            this.buttonShow13.Size = new System.Drawing.Size(100, 28);
            this.buttonShow13.TabIndex = 67;
            this.buttonShow13.Text = "Show";
            this.buttonShow13.UseVisualStyleBackColor = true;
            // 
            // textBoxIP14
            // 
            this.textBoxIP14.Location = new System.Drawing.Point(71, 438);
            this.textBoxIP14.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP14.Name = "textBoxIP14";
            this.textBoxIP14.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP14.TabIndex = 26;
            // 
            // textBoxIP13
            // 
            this.textBoxIP13.Location = new System.Drawing.Point(71, 407);
            this.textBoxIP13.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP13.Name = "textBoxIP13";
            this.textBoxIP13.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP13.TabIndex = 24;
            // 
            // textBoxSS14
            // 
            this.textBoxSS14.Location = new System.Drawing.Point(429, 438);
            this.textBoxSS14.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS14.Name = "textBoxSS14";
            this.textBoxSS14.Size = new System.Drawing.Size(248, 22);
            this.textBoxSS14.TabIndex = 27;
            this.textBoxSS14.UseSystemPasswordChar = true;
            // 
            // textBoxSS13
            // 
            this.textBoxSS13.Location = new System.Drawing.Point(429, 407);
            this.textBoxSS13.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS13.Name = "textBoxSS13";
            this.textBoxSS13.Size = new System.Drawing.Size(249, 22);
            this.textBoxSS13.TabIndex = 25;
            this.textBoxSS13.UseSystemPasswordChar = true;
            // 
            // labelSS14
            // 
            this.labelSS14.AutoSize = true;
            this.labelSS14.Location = new System.Drawing.Point(365, 442);
            this.labelSS14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS14.Name = "labelSS14";
            this.labelSS14.Size = new System.Drawing.Size(53, 17);
            this.labelSS14.TabIndex = 72;
            this.labelSS14.Text = "Secret:";
            // 
            // labelSS13
            // 
            this.labelSS13.AutoSize = true;
            this.labelSS13.Location = new System.Drawing.Point(365, 412);
            this.labelSS13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS13.Name = "labelSS13";
            this.labelSS13.Size = new System.Drawing.Size(53, 17);
            this.labelSS13.TabIndex = 73;
            this.labelSS13.Text = "Secret:";
            // 
            // labelIP14
            // 
            this.labelIP14.AutoSize = true;
            this.labelIP14.Location = new System.Drawing.Point(24, 442);
            this.labelIP14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP14.Name = "labelIP14";
            this.labelIP14.Size = new System.Drawing.Size(24, 17);
            this.labelIP14.TabIndex = 70;
            this.labelIP14.Text = "IP:";
            // 
            // labelIP13
            // 
            this.labelIP13.AutoSize = true;
            this.labelIP13.Location = new System.Drawing.Point(24, 411);
            this.labelIP13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP13.Name = "labelIP13";
            this.labelIP13.Size = new System.Drawing.Size(24, 17);
            this.labelIP13.TabIndex = 71;
            this.labelIP13.Text = "IP:";
            // 
            // buttonPing12
            // 
            this.buttonPing12.Location = new System.Drawing.Point(256, 375);
            this.buttonPing12.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing12.Name = "buttonPing12";
            this.buttonPing12.Size = new System.Drawing.Size(65, 28);
            this.buttonPing12.TabIndex = 64;
            this.buttonPing12.Text = "Ping";
            this.buttonPing12.UseVisualStyleBackColor = true;
            // 
            // buttonPing11
            // 
            this.buttonPing11.Location = new System.Drawing.Point(256, 345);
            this.buttonPing11.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing11.Name = "buttonPing11";
            this.buttonPing11.Size = new System.Drawing.Size(65, 28);
            this.buttonPing11.TabIndex = 62;
            this.buttonPing11.Text = "Ping";
            this.buttonPing11.UseVisualStyleBackColor = true;
            // 
            // buttonShow12
            // 
            this.buttonShow12.Location = new System.Drawing.Point(695, 375);
            this.buttonShow12.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow12.Name = "buttonShow12";
            this.buttonShow12.Size = new System.Drawing.Size(100, 28);
            this.buttonShow12.TabIndex = 65;
            this.buttonShow12.Text = "Show";
            this.buttonShow12.UseVisualStyleBackColor = true;
            // 
            // buttonShow11
            // 
            this.buttonShow11.Location = new System.Drawing.Point(695, 345);
            this.buttonShow11.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow11.Name = "buttonShow11";
            this.buttonShow11.Size = new System.Drawing.Size(100, 28);
            this.buttonShow11.TabIndex = 63;
            this.buttonShow11.Text = "Show";
            this.buttonShow11.UseVisualStyleBackColor = true;
            // 
            // textBoxIP12
            // 
            this.textBoxIP12.Location = new System.Drawing.Point(71, 377);
            this.textBoxIP12.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP12.Name = "textBoxIP12";
            this.textBoxIP12.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP12.TabIndex = 22;
            // 
            // textBoxIP11
            // 
            this.textBoxIP11.Location = new System.Drawing.Point(71, 346);
            this.textBoxIP11.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP11.Name = "textBoxIP11";
            this.textBoxIP11.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP11.TabIndex = 20;
            // 
            // textBoxSS12
            // 
            this.textBoxSS12.Location = new System.Drawing.Point(429, 377);
            this.textBoxSS12.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS12.Name = "textBoxSS12";
            this.textBoxSS12.Size = new System.Drawing.Size(248, 22);
            this.textBoxSS12.TabIndex = 23;
            this.textBoxSS12.UseSystemPasswordChar = true;
            // 
            // textBoxSS11
            // 
            this.textBoxSS11.Location = new System.Drawing.Point(429, 346);
            this.textBoxSS11.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS11.Name = "textBoxSS11";
            this.textBoxSS11.Size = new System.Drawing.Size(249, 22);
            this.textBoxSS11.TabIndex = 21;
            this.textBoxSS11.UseSystemPasswordChar = true;
            // 
            // labelSS12
            // 
            this.labelSS12.AutoSize = true;
            this.labelSS12.Location = new System.Drawing.Point(365, 380);
            this.labelSS12.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS12.Name = "labelSS12";
            this.labelSS12.Size = new System.Drawing.Size(53, 17);
            this.labelSS12.TabIndex = 60;
            this.labelSS12.Text = "Secret:";
            // 
            // labelSS11
            // 
            this.labelSS11.AutoSize = true;
            this.labelSS11.Location = new System.Drawing.Point(365, 351);
            this.labelSS11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS11.Name = "labelSS11";
            this.labelSS11.Size = new System.Drawing.Size(53, 17);
            this.labelSS11.TabIndex = 61;
            this.labelSS11.Text = "Secret:";
            // 
            // labelIP12
            // 
            this.labelIP12.AutoSize = true;
            this.labelIP12.Location = new System.Drawing.Point(24, 380);
            this.labelIP12.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP12.Name = "labelIP12";
            this.labelIP12.Size = new System.Drawing.Size(24, 17);
            this.labelIP12.TabIndex = 58;
            this.labelIP12.Text = "IP:";
            // 
            // labelIP11
            // 
            this.labelIP11.AutoSize = true;
            this.labelIP11.Location = new System.Drawing.Point(24, 350);
            this.labelIP11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP11.Name = "labelIP11";
            this.labelIP11.Size = new System.Drawing.Size(24, 17);
            this.labelIP11.TabIndex = 59;
            this.labelIP11.Text = "IP:";
            // 
            // buttonPing10
            // 
            this.buttonPing10.Location = new System.Drawing.Point(256, 314);
            this.buttonPing10.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing10.Name = "buttonPing10";
            this.buttonPing10.Size = new System.Drawing.Size(65, 28);
            this.buttonPing10.TabIndex = 60;
            this.buttonPing10.Text = "Ping";
            this.buttonPing10.UseVisualStyleBackColor = true;
            // 
            // buttonPing9
            // 
            this.buttonPing9.Location = new System.Drawing.Point(256, 283);
            this.buttonPing9.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing9.Name = "buttonPing9";
            this.buttonPing9.Size = new System.Drawing.Size(65, 28);
            this.buttonPing9.TabIndex = 58;
            this.buttonPing9.Text = "Ping";
            this.buttonPing9.UseVisualStyleBackColor = true;
            // 
            // buttonShow10
            // 
            this.buttonShow10.Location = new System.Drawing.Point(695, 314);
            this.buttonShow10.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow10.Name = "buttonShow10";
            this.buttonShow10.Size = new System.Drawing.Size(100, 28);
            this.buttonShow10.TabIndex = 61;
            this.buttonShow10.Text = "Show";
            this.buttonShow10.UseVisualStyleBackColor = true;
            // 
            // buttonShow9
            // 
            this.buttonShow9.Location = new System.Drawing.Point(695, 283);
            this.buttonShow9.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow9.Name = "buttonShow9";
            this.buttonShow9.Size = new System.Drawing.Size(100, 28);
            this.buttonShow9.TabIndex = 59;
            this.buttonShow9.Text = "Show";
            this.buttonShow9.UseVisualStyleBackColor = true;
            // 
            // textBoxIP10
            // 
            this.textBoxIP10.Location = new System.Drawing.Point(71, 315);
            this.textBoxIP10.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP10.Name = "textBoxIP10";
            this.textBoxIP10.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP10.TabIndex = 18;
            // 
            // textBoxIP9
            // 
            this.textBoxIP9.Location = new System.Drawing.Point(71, 284);
            this.textBoxIP9.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP9.Name = "textBoxIP9";
            this.textBoxIP9.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP9.TabIndex = 16;
            // 
            // textBoxSS10
            // 
            this.textBoxSS10.Location = new System.Drawing.Point(429, 315);
            this.textBoxSS10.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS10.Name = "textBoxSS10";
            this.textBoxSS10.Size = new System.Drawing.Size(248, 22);
            this.textBoxSS10.TabIndex = 19;
            this.textBoxSS10.UseSystemPasswordChar = true;
            // 
            // textBoxSS9
            // 
            this.textBoxSS9.Location = new System.Drawing.Point(429, 284);
            this.textBoxSS9.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS9.Name = "textBoxSS9";
            this.textBoxSS9.Size = new System.Drawing.Size(249, 22);
            this.textBoxSS9.TabIndex = 17;
            this.textBoxSS9.UseSystemPasswordChar = true;
            // 
            // labelSS10
            // 
            this.labelSS10.AutoSize = true;
            this.labelSS10.Location = new System.Drawing.Point(365, 319);
            this.labelSS10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS10.Name = "labelSS10";
            this.labelSS10.Size = new System.Drawing.Size(53, 17);
            this.labelSS10.TabIndex = 48;
            this.labelSS10.Text = "Secret:";
            // 
            // labelSS9
            // 
            this.labelSS9.AutoSize = true;
            this.labelSS9.Location = new System.Drawing.Point(365, 289);
            this.labelSS9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS9.Name = "labelSS9";
            this.labelSS9.Size = new System.Drawing.Size(53, 17);
            this.labelSS9.TabIndex = 49;
            this.labelSS9.Text = "Secret:";
            // 
            // labelIP10
            // 
            this.labelIP10.AutoSize = true;
            this.labelIP10.Location = new System.Drawing.Point(24, 319);
            this.labelIP10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP10.Name = "labelIP10";
            this.labelIP10.Size = new System.Drawing.Size(24, 17);
            this.labelIP10.TabIndex = 46;
            this.labelIP10.Text = "IP:";
            // 
            // labelIP9
            // 
            this.labelIP9.AutoSize = true;
            this.labelIP9.Location = new System.Drawing.Point(24, 288);
            this.labelIP9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP9.Name = "labelIP9";
            this.labelIP9.Size = new System.Drawing.Size(24, 17);
            this.labelIP9.TabIndex = 47;
            this.labelIP9.Text = "IP:";
            // 
            // buttonPing8
            // 
            this.buttonPing8.Location = new System.Drawing.Point(255, 252);
            this.buttonPing8.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing8.Name = "buttonPing8";
            this.buttonPing8.Size = new System.Drawing.Size(65, 28);
            this.buttonPing8.TabIndex = 56;
            this.buttonPing8.Text = "Ping";
            this.buttonPing8.UseVisualStyleBackColor = true;
            // 
            // buttonPing7
            // 
            this.buttonPing7.Location = new System.Drawing.Point(255, 222);
            this.buttonPing7.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing7.Name = "buttonPing7";
            this.buttonPing7.Size = new System.Drawing.Size(65, 28);
            this.buttonPing7.TabIndex = 54;
            this.buttonPing7.Text = "Ping";
            this.buttonPing7.UseVisualStyleBackColor = true;
            // 
            // buttonShow8
            // 
            this.buttonShow8.Location = new System.Drawing.Point(693, 252);
            this.buttonShow8.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow8.Name = "buttonShow8";
            this.buttonShow8.Size = new System.Drawing.Size(100, 28);
            this.buttonShow8.TabIndex = 57;
            this.buttonShow8.Text = "Show";
            this.buttonShow8.UseVisualStyleBackColor = true;
            // 
            // buttonShow7
            // 
            this.buttonShow7.Location = new System.Drawing.Point(693, 222);
            this.buttonShow7.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow7.Name = "buttonShow7";
            this.buttonShow7.Size = new System.Drawing.Size(100, 28);
            this.buttonShow7.TabIndex = 55;
            this.buttonShow7.Text = "Show";
            this.buttonShow7.UseVisualStyleBackColor = true;
            // 
            // textBoxIP8
            // 
            this.textBoxIP8.Location = new System.Drawing.Point(69, 254);
            this.textBoxIP8.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP8.Name = "textBoxIP8";
            this.textBoxIP8.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP8.TabIndex = 14;
            // 
            // textBoxIP7
            // 
            this.textBoxIP7.Location = new System.Drawing.Point(69, 223);
            this.textBoxIP7.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP7.Name = "textBoxIP7";
            this.textBoxIP7.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP7.TabIndex = 12;
            // 
            // textBoxSS8
            // 
            this.textBoxSS8.Location = new System.Drawing.Point(428, 254);
            this.textBoxSS8.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS8.Name = "textBoxSS8";
            this.textBoxSS8.Size = new System.Drawing.Size(248, 22);
            this.textBoxSS8.TabIndex = 15;
            this.textBoxSS8.UseSystemPasswordChar = true;
            // 
            // textBoxSS7
            // 
            this.textBoxSS7.Location = new System.Drawing.Point(428, 223);
            this.textBoxSS7.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS7.Name = "textBoxSS7";
            this.textBoxSS7.Size = new System.Drawing.Size(249, 22);
            this.textBoxSS7.TabIndex = 13;
            this.textBoxSS7.UseSystemPasswordChar = true;
            // 
            // labelSS8
            // 
            this.labelSS8.AutoSize = true;
            this.labelSS8.Location = new System.Drawing.Point(364, 257);
            this.labelSS8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS8.Name = "labelSS8";
            this.labelSS8.Size = new System.Drawing.Size(53, 17);
            this.labelSS8.TabIndex = 36;
            this.labelSS8.Text = "Secret:";
            // 
            // labelSS7
            // 
            this.labelSS7.AutoSize = true;
            this.labelSS7.Location = new System.Drawing.Point(364, 228);
            this.labelSS7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS7.Name = "labelSS7";
            this.labelSS7.Size = new System.Drawing.Size(53, 17);
            this.labelSS7.TabIndex = 37;
            this.labelSS7.Text = "Secret:";
            // 
            // labelIP8
            // 
            this.labelIP8.AutoSize = true;
            this.labelIP8.Location = new System.Drawing.Point(23, 257);
            this.labelIP8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP8.Name = "labelIP8";
            this.labelIP8.Size = new System.Drawing.Size(24, 17);
            this.labelIP8.TabIndex = 34;
            this.labelIP8.Text = "IP:";
            // 
            // labelIP7
            // 
            this.labelIP7.AutoSize = true;
            this.labelIP7.Location = new System.Drawing.Point(23, 226);
            this.labelIP7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP7.Name = "labelIP7";
            this.labelIP7.Size = new System.Drawing.Size(24, 17);
            this.labelIP7.TabIndex = 35;
            this.labelIP7.Text = "IP:";
            // 
            // buttonPing6
            // 
            this.buttonPing6.Location = new System.Drawing.Point(255, 191);
            this.buttonPing6.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing6.Name = "buttonPing6";
            this.buttonPing6.Size = new System.Drawing.Size(65, 28);
            this.buttonPing6.TabIndex = 52;
            this.buttonPing6.Text = "Ping";
            this.buttonPing6.UseVisualStyleBackColor = true;
            // 
            // buttonPing5
            // 
            this.buttonPing5.Location = new System.Drawing.Point(255, 160);
            this.buttonPing5.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing5.Name = "buttonPing5";
            this.buttonPing5.Size = new System.Drawing.Size(65, 28);
            this.buttonPing5.TabIndex = 50;
            this.buttonPing5.Text = "Ping";
            this.buttonPing5.UseVisualStyleBackColor = true;
            // 
            // buttonShow6
            // 
            this.buttonShow6.Location = new System.Drawing.Point(693, 191);
            this.buttonShow6.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow6.Name = "buttonShow6";
            this.buttonShow6.Size = new System.Drawing.Size(100, 28);
            this.buttonShow6.TabIndex = 53;
            this.buttonShow6.Text = "Show";
            this.buttonShow6.UseVisualStyleBackColor = true;
            // 
            // buttonShow5
            // 
            this.buttonShow5.Location = new System.Drawing.Point(693, 160);
            this.buttonShow5.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow5.Name = "buttonShow5";
            this.buttonShow5.Size = new System.Drawing.Size(100, 28);
            this.buttonShow5.TabIndex = 51;
            this.buttonShow5.Text = "Show";
            this.buttonShow5.UseVisualStyleBackColor = true;
            // 
            // textBoxIP6
            // 
            this.textBoxIP6.Location = new System.Drawing.Point(69, 192);
            this.textBoxIP6.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP6.Name = "textBoxIP6";
            this.textBoxIP6.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP6.TabIndex = 10;
            // 
            // textBoxIP5
            // 
            this.textBoxIP5.Location = new System.Drawing.Point(69, 161);
            this.textBoxIP5.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP5.Name = "textBoxIP5";
            this.textBoxIP5.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP5.TabIndex = 8;
            // 
            // textBoxSS6
            // 
            this.textBoxSS6.Location = new System.Drawing.Point(428, 192);
            this.textBoxSS6.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS6.Name = "textBoxSS6";
            this.textBoxSS6.Size = new System.Drawing.Size(248, 22);
            this.textBoxSS6.TabIndex = 11;
            this.textBoxSS6.UseSystemPasswordChar = true;
            // 
            // textBoxSS5
            // 
            this.textBoxSS5.Location = new System.Drawing.Point(428, 161);
            this.textBoxSS5.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS5.Name = "textBoxSS5";
            this.textBoxSS5.Size = new System.Drawing.Size(249, 22);
            this.textBoxSS5.TabIndex = 9;
            this.textBoxSS5.UseSystemPasswordChar = true;
            // 
            // labelSS6
            // 
            this.labelSS6.AutoSize = true;
            this.labelSS6.Location = new System.Drawing.Point(364, 196);
            this.labelSS6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS6.Name = "labelSS6";
            this.labelSS6.Size = new System.Drawing.Size(53, 17);
            this.labelSS6.TabIndex = 24;
            this.labelSS6.Text = "Secret:";
            // 
            // labelSS5
            // 
            this.labelSS5.AutoSize = true;
            this.labelSS5.Location = new System.Drawing.Point(364, 166);
            this.labelSS5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS5.Name = "labelSS5";
            this.labelSS5.Size = new System.Drawing.Size(53, 17);
            this.labelSS5.TabIndex = 25;
            this.labelSS5.Text = "Secret:";
            // 
            // labelIP6
            // 
            this.labelIP6.AutoSize = true;
            this.labelIP6.Location = new System.Drawing.Point(23, 196);
            this.labelIP6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP6.Name = "labelIP6";
            this.labelIP6.Size = new System.Drawing.Size(24, 17);
            this.labelIP6.TabIndex = 22;
            this.labelIP6.Text = "IP:";
            // 
            // labelIP5
            // 
            this.labelIP5.AutoSize = true;
            this.labelIP5.Location = new System.Drawing.Point(23, 165);
            this.labelIP5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP5.Name = "labelIP5";
            this.labelIP5.Size = new System.Drawing.Size(24, 17);
            this.labelIP5.TabIndex = 23;
            this.labelIP5.Text = "IP:";
            // 
            // buttonPing4
            // 
            this.buttonPing4.Location = new System.Drawing.Point(255, 129);
            this.buttonPing4.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing4.Name = "buttonPing4";
            this.buttonPing4.Size = new System.Drawing.Size(65, 28);
            this.buttonPing4.TabIndex = 48;
            this.buttonPing4.Text = "Ping";
            this.buttonPing4.UseVisualStyleBackColor = true;
            // 
            // buttonPing3
            // 
            this.buttonPing3.Location = new System.Drawing.Point(255, 98);
            this.buttonPing3.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing3.Name = "buttonPing3";
            this.buttonPing3.Size = new System.Drawing.Size(65, 28);
            this.buttonPing3.TabIndex = 46;
            this.buttonPing3.Text = "Ping";
            this.buttonPing3.UseVisualStyleBackColor = true;
            // 
            // buttonShow4
            // 
            this.buttonShow4.Location = new System.Drawing.Point(693, 129);
            this.buttonShow4.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow4.Name = "buttonShow4";
            this.buttonShow4.Size = new System.Drawing.Size(100, 28);
            this.buttonShow4.TabIndex = 49;
            this.buttonShow4.Text = "Show";
            this.buttonShow4.UseVisualStyleBackColor = true;
            // 
            // buttonShow3
            // 
            this.buttonShow3.Location = new System.Drawing.Point(693, 100);
            this.buttonShow3.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow3.Name = "buttonShow3";
            this.buttonShow3.Size = new System.Drawing.Size(100, 28);
            this.buttonShow3.TabIndex = 47;
            this.buttonShow3.Text = "Show";
            this.buttonShow3.UseVisualStyleBackColor = true;
            // 
            // textBoxIP4
            // 
            this.textBoxIP4.Location = new System.Drawing.Point(69, 130);
            this.textBoxIP4.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP4.Name = "textBoxIP4";
            this.textBoxIP4.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP4.TabIndex = 6;
            // 
            // textBoxIP3
            // 
            this.textBoxIP3.Location = new System.Drawing.Point(69, 100);
            this.textBoxIP3.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP3.Name = "textBoxIP3";
            this.textBoxIP3.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP3.TabIndex = 4;
            // 
            // textBoxSS4
            // 
            this.textBoxSS4.Location = new System.Drawing.Point(428, 130);
            this.textBoxSS4.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS4.Name = "textBoxSS4";
            this.textBoxSS4.Size = new System.Drawing.Size(248, 22);
            this.textBoxSS4.TabIndex = 7;
            this.textBoxSS4.UseSystemPasswordChar = true;
            // 
            // textBoxSS3
            // 
            this.textBoxSS3.Location = new System.Drawing.Point(428, 100);
            this.textBoxSS3.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS3.Name = "textBoxSS3";
            this.textBoxSS3.Size = new System.Drawing.Size(249, 22);
            this.textBoxSS3.TabIndex = 5;
            this.textBoxSS3.UseSystemPasswordChar = true;
            // 
            // labelSS4
            // 
            this.labelSS4.AutoSize = true;
            this.labelSS4.Location = new System.Drawing.Point(364, 134);
            this.labelSS4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS4.Name = "labelSS4";
            this.labelSS4.Size = new System.Drawing.Size(53, 17);
            this.labelSS4.TabIndex = 12;
            this.labelSS4.Text = "Secret:";
            // 
            // labelSS3
            // 
            this.labelSS3.AutoSize = true;
            this.labelSS3.Location = new System.Drawing.Point(364, 105);
            this.labelSS3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS3.Name = "labelSS3";
            this.labelSS3.Size = new System.Drawing.Size(53, 17);
            this.labelSS3.TabIndex = 13;
            this.labelSS3.Text = "Secret:";
            // 
            // labelIP4
            // 
            this.labelIP4.AutoSize = true;
            this.labelIP4.Location = new System.Drawing.Point(23, 134);
            this.labelIP4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP4.Name = "labelIP4";
            this.labelIP4.Size = new System.Drawing.Size(24, 17);
            this.labelIP4.TabIndex = 10;
            this.labelIP4.Text = "IP:";
            // 
            // labelIP3
            // 
            this.labelIP3.AutoSize = true;
            this.labelIP3.Location = new System.Drawing.Point(23, 103);
            this.labelIP3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP3.Name = "labelIP3";
            this.labelIP3.Size = new System.Drawing.Size(24, 17);
            this.labelIP3.TabIndex = 11;
            this.labelIP3.Text = "IP:";
            // 
            // buttonPing2
            // 
            this.buttonPing2.Location = new System.Drawing.Point(255, 68);
            this.buttonPing2.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing2.Name = "buttonPing2";
            this.buttonPing2.Size = new System.Drawing.Size(65, 28);
            this.buttonPing2.TabIndex = 44;
            this.buttonPing2.Text = "Ping";
            this.buttonPing2.UseVisualStyleBackColor = true;
            // 
            // buttonPing1
            // 
            this.buttonPing1.Location = new System.Drawing.Point(255, 36);
            this.buttonPing1.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPing1.Name = "buttonPing1";
            this.buttonPing1.Size = new System.Drawing.Size(65, 28);
            this.buttonPing1.TabIndex = 42;
            this.buttonPing1.Text = "Ping";
            this.buttonPing1.UseVisualStyleBackColor = true;
            // 
            // buttonShow2
            // 
            this.buttonShow2.Location = new System.Drawing.Point(693, 68);
            this.buttonShow2.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow2.Name = "buttonShow2";
            this.buttonShow2.Size = new System.Drawing.Size(100, 28);
            this.buttonShow2.TabIndex = 45;
            this.buttonShow2.Text = "Show";
            this.buttonShow2.UseVisualStyleBackColor = true;
            // 
            // buttonShow1
            // 
            this.buttonShow1.Location = new System.Drawing.Point(693, 34);
            this.buttonShow1.Margin = new System.Windows.Forms.Padding(4);
            this.buttonShow1.Name = "buttonShow1";
            this.buttonShow1.Size = new System.Drawing.Size(100, 28);
            this.buttonShow1.TabIndex = 43;
            this.buttonShow1.Text = "Show";
            this.buttonShow1.UseVisualStyleBackColor = true;
            // 
            // textBoxIP2
            // 
            this.textBoxIP2.Location = new System.Drawing.Point(69, 69);
            this.textBoxIP2.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP2.Name = "textBoxIP2";
            this.textBoxIP2.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP2.TabIndex = 2;
            // 
            // textBoxIP1
            // 
            this.textBoxIP1.Location = new System.Drawing.Point(69, 38);
            this.textBoxIP1.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIP1.Name = "textBoxIP1";
            this.textBoxIP1.Size = new System.Drawing.Size(176, 22);
            this.textBoxIP1.TabIndex = 0;
            // 
            // textBoxSS2
            // 
            this.textBoxSS2.Location = new System.Drawing.Point(428, 69);
            this.textBoxSS2.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS2.Name = "textBoxSS2";
            this.textBoxSS2.Size = new System.Drawing.Size(248, 22);
            this.textBoxSS2.TabIndex = 3;
            this.textBoxSS2.UseSystemPasswordChar = true;
            // 
            // textBoxSS1
            // 
            this.textBoxSS1.Location = new System.Drawing.Point(428, 38);
            this.textBoxSS1.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSS1.Name = "textBoxSS1";
            this.textBoxSS1.Size = new System.Drawing.Size(249, 22);
            this.textBoxSS1.TabIndex = 1;
            this.textBoxSS1.UseSystemPasswordChar = true;
            // 
            // labelSS2
            // 
            this.labelSS2.AutoSize = true;
            this.labelSS2.Location = new System.Drawing.Point(364, 73);
            this.labelSS2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS2.Name = "labelSS2";
            this.labelSS2.Size = new System.Drawing.Size(53, 17);
            this.labelSS2.TabIndex = 2;
            this.labelSS2.Text = "Secret:";
            // 
            // labelSS1
            // 
            this.labelSS1.AutoSize = true;
            this.labelSS1.Location = new System.Drawing.Point(364, 43);
            this.labelSS1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSS1.Name = "labelSS1";
            this.labelSS1.Size = new System.Drawing.Size(53, 17);
            this.labelSS1.TabIndex = 2;
            this.labelSS1.Text = "Secret:";
            // 
            // labelIP2
            // 
            this.labelIP2.AutoSize = true;
            this.labelIP2.Location = new System.Drawing.Point(23, 73);
            this.labelIP2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP2.Name = "labelIP2";
            this.labelIP2.Size = new System.Drawing.Size(24, 17);
            this.labelIP2.TabIndex = 0;
            this.labelIP2.Text = "IP:";
            // 
            // labelIP1
            // 
            this.labelIP1.AutoSize = true;
            this.labelIP1.Location = new System.Drawing.Point(23, 42);
            this.labelIP1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelIP1.Name = "labelIP1";
            this.labelIP1.Size = new System.Drawing.Size(24, 17);
            this.labelIP1.TabIndex = 0;
            this.labelIP1.Text = "IP:";
            // 
            // tbxStatus
            // 
            this.tbxStatus.BackColor = System.Drawing.Color.OldLace;
            this.tbxStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxStatus.Location = new System.Drawing.Point(35, 10);
            this.tbxStatus.Margin = new System.Windows.Forms.Padding(13, 12, 13, 12);
            this.tbxStatus.Name = "tbxStatus";
            this.tbxStatus.Size = new System.Drawing.Size(822, 26);
            this.tbxStatus.TabIndex = 120;
            // 
            // RadiusPortExtended
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(887, 791);
            this.Controls.Add(this.tbxStatus);
            this.Controls.Add(this.groupBoxAllowIPConnection);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "RadiusPortExtended";
            this.Text = "RADIUS Client IP Whitelist";
            this.Load += new System.EventHandler(this.RadiusPortExtended_Load);
            this.groupBoxAllowIPConnection.ResumeLayout(false);
            this.groupBoxAllowIPConnection.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private GroupBox groupBoxAllowIPConnection;
        private Button buttonCancel;
        private Button buttonOK;
        private Button buttonPing20;
        private Button buttonPing19;
        private Button buttonShow20;
        private Button buttonShow19;
        private TextBox textBoxIP20;
        private TextBox textBoxIP19;
        private TextBox textBoxSS20;
        private TextBox textBoxSS19;
        private Label labelSS20;
        private Label labelSS19;
        private Label labelIP20;
        private Label labelIP19;
        private Button buttonPing18;
        private Button buttonPing17;
        private Button buttonShow18;
        private Button buttonShow17;
        private TextBox textBoxIP18;
        private TextBox textBoxIP17;
        private TextBox textBoxSS18;
        private TextBox textBoxSS17;
        private Label labelSS18;
        private Label labelSS17;
        private Label labelIP18;
        private Label labelIP17;
        private Button buttonPing16;
        private Button buttonPing15;
        private Button buttonShow16;
        private Button buttonShow15;
        private TextBox textBoxIP16;
        private TextBox textBoxIP15;
        private TextBox textBoxSS16;
        private TextBox textBoxSS15;
        private Label labelSS16;
        private Label labelSS15;
        private Label labelIP16;
        private Label labelIP15;
        private Button buttonPing14;
        private Button buttonPing13;
        private Button buttonShow14;
        private Button buttonShow13;
        private TextBox textBoxIP14;
        private TextBox textBoxIP13;
        private TextBox textBoxSS14;
        private TextBox textBoxSS13;
        private Label labelSS14;
        private Label labelSS13;
        private Label labelIP14;
        private Label labelIP13;
        private Button buttonPing12;
        private Button buttonPing11;
        private Button buttonShow12;
        private Button buttonShow11;
        private TextBox textBoxIP12;
        private TextBox textBoxIP11;
        private TextBox textBoxSS12;
        private TextBox textBoxSS11;
        private Label labelSS12;
        private Label labelSS11;
        private Label labelIP12;
        private Label labelIP11;
        private Button buttonPing10;
        private Button buttonPing9;
        private Button buttonShow10;
        private Button buttonShow9;
        private TextBox textBoxIP10;
        private TextBox textBoxIP9;
        private TextBox textBoxSS10;
        private TextBox textBoxSS9;
        private Label labelSS10;
        private Label labelSS9;
        private Label labelIP10;
        private Label labelIP9;
        private Button buttonPing8;
        private Button buttonPing7;
        private Button buttonShow8;
        private Button buttonShow7;
        private TextBox textBoxIP8;
        private TextBox textBoxIP7;
        private TextBox textBoxSS8;
        private TextBox textBoxSS7;
        private Label labelSS8;
        private Label labelSS7;
        private Label labelIP8;
        private Label labelIP7;
        private Button buttonPing6;
        private Button buttonPing5;
        private Button buttonShow6;
        private Button buttonShow5;
        private TextBox textBoxIP6;
        private TextBox textBoxIP5;
        private TextBox textBoxSS6;
        private TextBox textBoxSS5;
        private Label labelSS6;
        private Label labelSS5;
        private Label labelIP6;
        private Label labelIP5;
        private Button buttonPing4;
        private Button buttonPing3;
        private Button buttonShow4;
        private Button buttonShow3;
        private TextBox textBoxIP4;
        private TextBox textBoxIP3;
        private TextBox textBoxSS4;
        private TextBox textBoxSS3;
        private Label labelSS4;
        private Label labelSS3;
        private Label labelIP4;
        private Label labelIP3;
        private Button buttonPing2;
        private Button buttonPing1;
        private Button buttonShow2;
        private Button buttonShow1;
        private TextBox textBoxIP2;
        private TextBox textBoxIP1;
        private TextBox textBoxSS2;
        private TextBox textBoxSS1;
        private Label labelSS2;
        private Label labelSS1;
        private Label labelIP2;
        private Label labelIP1;
        private TextBox tbxStatus;
    }
}
