namespace ConfigurationManager
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBoxServer;
        private System.Windows.Forms.CheckBox checkBoxEnabled;
        private System.Windows.Forms.CheckBox checkBoxUseUpn;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.TextBox textBoxPort;
        private System.Windows.Forms.CheckBox checkBoxTrace;
        private System.Windows.Forms.CheckBox checkBoxRdGatewayMode;
        private System.Windows.Forms.CheckBox checkBoxAllowSingleFactor;
        private System.Windows.Forms.Label labelMessageAuthenticator;
        private System.Windows.Forms.ComboBox comboBoxMessageAuthenticator;
        private System.Windows.Forms.GroupBox groupBoxAuthServer;
        private System.Windows.Forms.Label labelEndPoint;
        private System.Windows.Forms.ComboBox comboBoxEndPoint;
        private System.Windows.Forms.Label labelLoginName;
        private System.Windows.Forms.TextBox textBoxLoginName;
        private System.Windows.Forms.Label labelLoginPw;
        private System.Windows.Forms.TextBox textBoxLoginPw;
        private System.Windows.Forms.Button buttonTest;
        private System.Windows.Forms.GroupBox groupBoxMethods;
        private System.Windows.Forms.CheckBox checkBoxAllowOtp;
        private System.Windows.Forms.CheckBox checkBoxAllowCall;
        private System.Windows.Forms.CheckBox checkBoxAllowEmail;
        private System.Windows.Forms.CheckBox checkBoxAllowSms;
        private System.Windows.Forms.CheckBox checkBoxAllowPushApp;
        private System.Windows.Forms.CheckBox checkBoxAllowPushVoice;
        private System.Windows.Forms.CheckBox checkBoxAllowPushSms;
        private System.Windows.Forms.CheckBox checkBoxAutoSendPushAuth;
        private System.Windows.Forms.GroupBox groupBoxDirectory;
        private System.Windows.Forms.Label labelDirectoryAuth;
        private System.Windows.Forms.ComboBox comboBoxDirectoryAuth;
        private System.Windows.Forms.Label labelDirectoryAuthHint;
        private System.Windows.Forms.Label labelAdDomain;
        private System.Windows.Forms.TextBox textBoxAdDomain;
        private System.Windows.Forms.Label labelAdLocalDomain;
        private System.Windows.Forms.TextBox textBoxAdLocalDomain;
        private System.Windows.Forms.CheckBox checkBoxUseSecurityGroups;
        private System.Windows.Forms.Label labelMfaGroup;
        private System.Windows.Forms.TextBox textBoxMfaGroup;
        private System.Windows.Forms.Label labelSfaGroup;
        private System.Windows.Forms.TextBox textBoxSfaGroup;
        private System.Windows.Forms.GroupBox groupBoxRadProxy;
        private System.Windows.Forms.Label labelRadProxyIp;
        private System.Windows.Forms.TextBox textBoxRadProxyIp;
        private System.Windows.Forms.Label labelRadProxyPort;
        private System.Windows.Forms.TextBox textBoxRadProxyPort;
        private System.Windows.Forms.Label labelRadProxySecret;
        private System.Windows.Forms.TextBox textBoxRadProxySecret;
        private System.Windows.Forms.GroupBox groupBoxClients;
        private System.Windows.Forms.ListBox listBoxClients;
        private System.Windows.Forms.Button buttonAddClient;
        private System.Windows.Forms.Button buttonEditClient;
        private System.Windows.Forms.Button buttonRemoveClient;
        private System.Windows.Forms.GroupBox groupBoxAttributes;
        private System.Windows.Forms.ListBox listBoxAttributes;
        private System.Windows.Forms.Button buttonAddStandard;
        private System.Windows.Forms.Button buttonAddVendor;
        private System.Windows.Forms.Button buttonEditAttribute;
        private System.Windows.Forms.Button buttonRemoveAttribute;
        private System.Windows.Forms.TextBox tbxStatus;
        private System.Windows.Forms.Button buttonIpWhitelist;
        private System.Windows.Forms.Button buttonSave;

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
            this.groupBoxServer = new System.Windows.Forms.GroupBox();
            this.checkBoxEnabled = new System.Windows.Forms.CheckBox();
            this.checkBoxUseUpn = new System.Windows.Forms.CheckBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.checkBoxTrace = new System.Windows.Forms.CheckBox();
            this.checkBoxRdGatewayMode = new System.Windows.Forms.CheckBox();
            this.checkBoxAllowSingleFactor = new System.Windows.Forms.CheckBox();
            this.labelMessageAuthenticator = new System.Windows.Forms.Label();
            this.comboBoxMessageAuthenticator = new System.Windows.Forms.ComboBox();
            this.groupBoxAuthServer = new System.Windows.Forms.GroupBox();
            this.labelEndPoint = new System.Windows.Forms.Label();
            this.comboBoxEndPoint = new System.Windows.Forms.ComboBox();
            this.labelLoginName = new System.Windows.Forms.Label();
            this.textBoxLoginName = new System.Windows.Forms.TextBox();
            this.labelLoginPw = new System.Windows.Forms.Label();
            this.textBoxLoginPw = new System.Windows.Forms.TextBox();
            this.buttonTest = new System.Windows.Forms.Button();
            this.groupBoxMethods = new System.Windows.Forms.GroupBox();
            this.checkBoxAllowOtp = new System.Windows.Forms.CheckBox();
            this.checkBoxAllowCall = new System.Windows.Forms.CheckBox();
            this.checkBoxAllowEmail = new System.Windows.Forms.CheckBox();
            this.checkBoxAllowSms = new System.Windows.Forms.CheckBox();
            this.checkBoxAllowPushApp = new System.Windows.Forms.CheckBox();
            this.checkBoxAllowPushVoice = new System.Windows.Forms.CheckBox();
            this.checkBoxAllowPushSms = new System.Windows.Forms.CheckBox();
            this.checkBoxAutoSendPushAuth = new System.Windows.Forms.CheckBox();
            this.groupBoxDirectory = new System.Windows.Forms.GroupBox();
            this.labelDirectoryAuth = new System.Windows.Forms.Label();
            this.comboBoxDirectoryAuth = new System.Windows.Forms.ComboBox();
            this.labelDirectoryAuthHint = new System.Windows.Forms.Label();
            this.labelAdDomain = new System.Windows.Forms.Label();
            this.textBoxAdDomain = new System.Windows.Forms.TextBox();
            this.labelAdLocalDomain = new System.Windows.Forms.Label();
            this.textBoxAdLocalDomain = new System.Windows.Forms.TextBox();
            this.checkBoxUseSecurityGroups = new System.Windows.Forms.CheckBox();
            this.labelMfaGroup = new System.Windows.Forms.Label();
            this.textBoxMfaGroup = new System.Windows.Forms.TextBox();
            this.labelSfaGroup = new System.Windows.Forms.Label();
            this.textBoxSfaGroup = new System.Windows.Forms.TextBox();
            this.groupBoxRadProxy = new System.Windows.Forms.GroupBox();
            this.labelRadProxyIp = new System.Windows.Forms.Label();
            this.textBoxRadProxyIp = new System.Windows.Forms.TextBox();
            this.labelRadProxyPort = new System.Windows.Forms.Label();
            this.textBoxRadProxyPort = new System.Windows.Forms.TextBox();
            this.labelRadProxySecret = new System.Windows.Forms.Label();
            this.textBoxRadProxySecret = new System.Windows.Forms.TextBox();
            this.groupBoxClients = new System.Windows.Forms.GroupBox();
            this.listBoxClients = new System.Windows.Forms.ListBox();
            this.buttonAddClient = new System.Windows.Forms.Button();
            this.buttonEditClient = new System.Windows.Forms.Button();
            this.buttonRemoveClient = new System.Windows.Forms.Button();
            this.groupBoxAttributes = new System.Windows.Forms.GroupBox();
            this.listBoxAttributes = new System.Windows.Forms.ListBox();
            this.buttonAddStandard = new System.Windows.Forms.Button();
            this.buttonAddVendor = new System.Windows.Forms.Button();
            this.buttonEditAttribute = new System.Windows.Forms.Button();
            this.buttonRemoveAttribute = new System.Windows.Forms.Button();
            this.tbxStatus = new System.Windows.Forms.TextBox();
            this.buttonIpWhitelist = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.groupBoxServer.SuspendLayout();
            this.groupBoxAuthServer.SuspendLayout();
            this.groupBoxMethods.SuspendLayout();
            this.groupBoxDirectory.SuspendLayout();
            this.groupBoxRadProxy.SuspendLayout();
            this.groupBoxClients.SuspendLayout();
            this.groupBoxAttributes.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxServer
            // 
            this.groupBoxServer.Controls.Add(this.checkBoxEnabled);
            this.groupBoxServer.Controls.Add(this.checkBoxUseUpn);
            this.groupBoxServer.Controls.Add(this.labelPort);
            this.groupBoxServer.Controls.Add(this.textBoxPort);
            this.groupBoxServer.Controls.Add(this.checkBoxTrace);
            this.groupBoxServer.Controls.Add(this.checkBoxRdGatewayMode);
            this.groupBoxServer.Controls.Add(this.checkBoxAllowSingleFactor);
            this.groupBoxServer.Controls.Add(this.labelMessageAuthenticator);
            this.groupBoxServer.Controls.Add(this.comboBoxMessageAuthenticator);
            this.groupBoxServer.Location = new System.Drawing.Point(12, 12);
            this.groupBoxServer.Name = "groupBoxServer";
            this.groupBoxServer.Size = new System.Drawing.Size(420, 190);
            this.groupBoxServer.TabIndex = 0;
            this.groupBoxServer.Text = "RADIUS Server";
            // 
            // checkBoxEnabled
            // 
            this.checkBoxEnabled.AutoSize = true;
            this.checkBoxEnabled.Location = new System.Drawing.Point(15, 25);
            this.checkBoxEnabled.Name = "checkBoxEnabled";
            this.checkBoxEnabled.TabIndex = 1;
            this.checkBoxEnabled.Text = "Enabled";
            this.checkBoxEnabled.UseVisualStyleBackColor = true;
            // 
            // checkBoxUseUpn
            // 
            this.checkBoxUseUpn.AutoSize = true;
            this.checkBoxUseUpn.Location = new System.Drawing.Point(220, 25);
            this.checkBoxUseUpn.Name = "checkBoxUseUpn";
            this.checkBoxUseUpn.TabIndex = 2;
            this.checkBoxUseUpn.Text = "Use UPN";
            this.checkBoxUseUpn.UseVisualStyleBackColor = true;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(15, 58);
            this.labelPort.Name = "labelPort";
            this.labelPort.TabIndex = 3;
            this.labelPort.Text = "Port:";
            // 
            // textBoxPort
            // 
            this.textBoxPort.Location = new System.Drawing.Point(120, 55);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(80, 22);
            this.textBoxPort.TabIndex = 4;
            // 
            // checkBoxTrace
            // 
            this.checkBoxTrace.AutoSize = true;
            this.checkBoxTrace.Location = new System.Drawing.Point(15, 88);
            this.checkBoxTrace.Name = "checkBoxTrace";
            this.checkBoxTrace.TabIndex = 5;
            this.checkBoxTrace.Text = "Trace";
            this.checkBoxTrace.UseVisualStyleBackColor = true;
            // 
            // checkBoxRdGatewayMode
            // 
            this.checkBoxRdGatewayMode.AutoSize = true;
            this.checkBoxRdGatewayMode.Location = new System.Drawing.Point(220, 88);
            this.checkBoxRdGatewayMode.Name = "checkBoxRdGatewayMode";
            this.checkBoxRdGatewayMode.TabIndex = 6;
            this.checkBoxRdGatewayMode.Text = "RD Gateway mode";
            this.checkBoxRdGatewayMode.UseVisualStyleBackColor = true;
            // 
            // checkBoxAllowSingleFactor
            // 
            this.checkBoxAllowSingleFactor.AutoSize = true;
            this.checkBoxAllowSingleFactor.Location = new System.Drawing.Point(15, 115);
            this.checkBoxAllowSingleFactor.Name = "checkBoxAllowSingleFactor";
            this.checkBoxAllowSingleFactor.TabIndex = 7;
            this.checkBoxAllowSingleFactor.Text = "Allow single factor";
            this.checkBoxAllowSingleFactor.UseVisualStyleBackColor = true;
            // 
            // labelMessageAuthenticator
            // 
            this.labelMessageAuthenticator.AutoSize = true;
            this.labelMessageAuthenticator.Location = new System.Drawing.Point(15, 150);
            this.labelMessageAuthenticator.Name = "labelMessageAuthenticator";
            this.labelMessageAuthenticator.TabIndex = 8;
            this.labelMessageAuthenticator.Text = "Message-Authenticator:";
            // 
            // comboBoxMessageAuthenticator
            // 
            this.comboBoxMessageAuthenticator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMessageAuthenticator.FormattingEnabled = true;
            this.comboBoxMessageAuthenticator.Items.AddRange(new object[] {
            "Mandatory",
            "Optional",
            "Ignore"});
            this.comboBoxMessageAuthenticator.Location = new System.Drawing.Point(190, 147);
            this.comboBoxMessageAuthenticator.Name = "comboBoxMessageAuthenticator";
            this.comboBoxMessageAuthenticator.Size = new System.Drawing.Size(130, 24);
            this.comboBoxMessageAuthenticator.TabIndex = 9;
            // 
            // groupBoxAuthServer
            // 
            this.groupBoxAuthServer.Controls.Add(this.labelEndPoint);
            this.groupBoxAuthServer.Controls.Add(this.comboBoxEndPoint);
            this.groupBoxAuthServer.Controls.Add(this.labelLoginName);
            this.groupBoxAuthServer.Controls.Add(this.textBoxLoginName);
            this.groupBoxAuthServer.Controls.Add(this.labelLoginPw);
            this.groupBoxAuthServer.Controls.Add(this.textBoxLoginPw);
            this.groupBoxAuthServer.Controls.Add(this.buttonTest);
            this.groupBoxAuthServer.Location = new System.Drawing.Point(12, 210);
            this.groupBoxAuthServer.Name = "groupBoxAuthServer";
            this.groupBoxAuthServer.Size = new System.Drawing.Size(420, 165);
            this.groupBoxAuthServer.TabIndex = 10;
            this.groupBoxAuthServer.Text = "Authentication Server";
            // 
            // labelEndPoint
            // 
            this.labelEndPoint.AutoSize = true;
            this.labelEndPoint.Location = new System.Drawing.Point(15, 28);
            this.labelEndPoint.Name = "labelEndPoint";
            this.labelEndPoint.TabIndex = 11;
            this.labelEndPoint.Text = "Endpoint:";
            // 
            // comboBoxEndPoint
            // 
            this.comboBoxEndPoint.FormattingEnabled = true;
            this.comboBoxEndPoint.Items.AddRange(new object[] {
            "sandbox",
            "prod",
            "production",
            "legacy"});
            this.comboBoxEndPoint.Location = new System.Drawing.Point(120, 25);
            this.comboBoxEndPoint.Name = "comboBoxEndPoint";
            this.comboBoxEndPoint.Size = new System.Drawing.Size(285, 24);
            this.comboBoxEndPoint.TabIndex = 12;
            // 
            // labelLoginName
            // 
            this.labelLoginName.AutoSize = true;
            this.labelLoginName.Location = new System.Drawing.Point(15, 63);
            this.labelLoginName.Name = "labelLoginName";
            this.labelLoginName.TabIndex = 13;
            this.labelLoginName.Text = "Login name:";
            // 
            // textBoxLoginName
            // 
            this.textBoxLoginName.Location = new System.Drawing.Point(120, 60);
            this.textBoxLoginName.Name = "textBoxLoginName";
            this.textBoxLoginName.Size = new System.Drawing.Size(285, 22);
            this.textBoxLoginName.TabIndex = 14;
            // 
            // labelLoginPw
            // 
            this.labelLoginPw.AutoSize = true;
            this.labelLoginPw.Location = new System.Drawing.Point(15, 98);
            this.labelLoginPw.Name = "labelLoginPw";
            this.labelLoginPw.TabIndex = 15;
            this.labelLoginPw.Text = "Login key:";
            // 
            // textBoxLoginPw
            // 
            this.textBoxLoginPw.Location = new System.Drawing.Point(120, 95);
            this.textBoxLoginPw.Name = "textBoxLoginPw";
            this.textBoxLoginPw.Size = new System.Drawing.Size(285, 22);
            this.textBoxLoginPw.TabIndex = 16;
            this.textBoxLoginPw.UseSystemPasswordChar = true;
            // 
            // buttonTest
            // 
            this.buttonTest.Location = new System.Drawing.Point(305, 127);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size(100, 28);
            this.buttonTest.TabIndex = 17;
            this.buttonTest.Text = "Test";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // groupBoxMethods
            // 
            this.groupBoxMethods.Controls.Add(this.checkBoxAllowOtp);
            this.groupBoxMethods.Controls.Add(this.checkBoxAllowCall);
            this.groupBoxMethods.Controls.Add(this.checkBoxAllowEmail);
            this.groupBoxMethods.Controls.Add(this.checkBoxAllowSms);
            this.groupBoxMethods.Controls.Add(this.checkBoxAllowPushApp);
            this.groupBoxMethods.Controls.Add(this.checkBoxAllowPushVoice);
            this.groupBoxMethods.Controls.Add(this.checkBoxAllowPushSms);
            this.groupBoxMethods.Controls.Add(this.checkBoxAutoSendPushAuth);
            this.groupBoxMethods.Location = new System.Drawing.Point(12, 383);
            this.groupBoxMethods.Name = "groupBoxMethods";
            this.groupBoxMethods.Size = new System.Drawing.Size(420, 135);
            this.groupBoxMethods.TabIndex = 18;
            this.groupBoxMethods.Text = "Allowed Methods";
            // 
            // checkBoxAllowOtp
            // 
            this.checkBoxAllowOtp.AutoSize = true;
            this.checkBoxAllowOtp.Location = new System.Drawing.Point(15, 25);
            this.checkBoxAllowOtp.Name = "checkBoxAllowOtp";
            this.checkBoxAllowOtp.TabIndex = 19;
            this.checkBoxAllowOtp.Text = "OTP";
            this.checkBoxAllowOtp.UseVisualStyleBackColor = true;
            // 
            // checkBoxAllowCall
            // 
            this.checkBoxAllowCall.AutoSize = true;
            this.checkBoxAllowCall.Location = new System.Drawing.Point(15, 52);
            this.checkBoxAllowCall.Name = "checkBoxAllowCall";
            this.checkBoxAllowCall.TabIndex = 20;
            this.checkBoxAllowCall.Text = "Call";
            this.checkBoxAllowCall.UseVisualStyleBackColor = true;
            // 
            // checkBoxAllowEmail
            // 
            this.checkBoxAllowEmail.AutoSize = true;
            this.checkBoxAllowEmail.Location = new System.Drawing.Point(15, 79);
            this.checkBoxAllowEmail.Name = "checkBoxAllowEmail";
            this.checkBoxAllowEmail.TabIndex = 21;
            this.checkBoxAllowEmail.Text = "Email";
            this.checkBoxAllowEmail.UseVisualStyleBackColor = true;
            // 
            // checkBoxAllowSms
            // 
            this.checkBoxAllowSms.AutoSize = true;
            this.checkBoxAllowSms.Location = new System.Drawing.Point(15, 106);
            this.checkBoxAllowSms.Name = "checkBoxAllowSms";
            this.checkBoxAllowSms.TabIndex = 22;
            this.checkBoxAllowSms.Text = "SMS";
            this.checkBoxAllowSms.UseVisualStyleBackColor = true;
            // 
            // checkBoxAllowPushApp
            // 
            this.checkBoxAllowPushApp.AutoSize = true;
            this.checkBoxAllowPushApp.Location = new System.Drawing.Point(220, 25);
            this.checkBoxAllowPushApp.Name = "checkBoxAllowPushApp";
            this.checkBoxAllowPushApp.TabIndex = 23;
            this.checkBoxAllowPushApp.Text = "Push app";
            this.checkBoxAllowPushApp.UseVisualStyleBackColor = true;
            // 
            // checkBoxAllowPushVoice
            // 
            this.checkBoxAllowPushVoice.AutoSize = true;
            this.checkBoxAllowPushVoice.Location = new System.Drawing.Point(220, 52);
            this.checkBoxAllowPushVoice.Name = "checkBoxAllowPushVoice";
            this.checkBoxAllowPushVoice.TabIndex = 24;
            this.checkBoxAllowPushVoice.Text = "Push voice";
            this.checkBoxAllowPushVoice.UseVisualStyleBackColor = true;
            // 
            // checkBoxAllowPushSms
            // 
            this.checkBoxAllowPushSms.AutoSize = true;
            this.checkBoxAllowPushSms.Location = new System.Drawing.Point(220, 79);
            this.checkBoxAllowPushSms.Name = "checkBoxAllowPushSms";
            this.checkBoxAllowPushSms.TabIndex = 25;
            this.checkBoxAllowPushSms.Text = "Push SMS";
            this.checkBoxAllowPushSms.UseVisualStyleBackColor = true;
            // 
            // checkBoxAutoSendPushAuth
            // 
            this.checkBoxAutoSendPushAuth.AutoSize = true;
            this.checkBoxAutoSendPushAuth.Location = new System.Drawing.Point(220, 106);
            this.checkBoxAutoSendPushAuth.Name = "checkBoxAutoSendPushAuth";
            this.checkBoxAutoSendPushAuth.TabIndex = 26;
            this.checkBoxAutoSendPushAuth.Text = "Auto-send push";
            this.checkBoxAutoSendPushAuth.UseVisualStyleBackColor = true;
            // 
            // groupBoxDirectory
            // 
            this.groupBoxDirectory.Controls.Add(this.labelDirectoryAuth);
            this.groupBoxDirectory.Controls.Add(this.comboBoxDirectoryAuth);
            this.groupBoxDirectory.Controls.Add(this.labelDirectoryAuthHint);
            this.groupBoxDirectory.Controls.Add(this.labelAdDomain);
            this.groupBoxDirectory.Controls.Add(this.textBoxAdDomain);
            this.groupBoxDirectory.Controls.Add(this.labelAdLocalDomain);
            this.groupBoxDirectory.Controls.Add(this.textBoxAdLocalDomain);
            this.groupBoxDirectory.Controls.Add(this.checkBoxUseSecurityGroups);
            this.groupBoxDirectory.Controls.Add(this.labelMfaGroup);
            this.groupBoxDirectory.Controls.Add(this.textBoxMfaGroup);
            this.groupBoxDirectory.Controls.Add(this.labelSfaGroup);
            this.groupBoxDirectory.Controls.Add(this.textBoxSfaGroup);
            this.groupBoxDirectory.Location = new System.Drawing.Point(444, 12);
            this.groupBoxDirectory.Name = "groupBoxDirectory";
            this.groupBoxDirectory.Size = new System.Drawing.Size(420, 245);
            this.groupBoxDirectory.TabIndex = 27;
            this.groupBoxDirectory.Text = "Directory";
            // 
            // labelDirectoryAuth
            // 
            this.labelDirectoryAuth.AutoSize = true;
            this.labelDirectoryAuth.Location = new System.Drawing.Point(15, 28);
            this.labelDirectoryAuth.Name = "labelDirectoryAuth";
            this.labelDirectoryAuth.TabIndex = 28;
            this.labelDirectoryAuth.Text = "Directory auth:";
            // 
            // comboBoxDirectoryAuth
            // 
            this.comboBoxDirectoryAuth.FormattingEnabled = true;
            this.comboBoxDirectoryAuth.Items.AddRange(new object[] {
            "FALSE",
            "TRUE",
            "LOCAL",
            "NONE",
            "RADPROXY"});
            this.comboBoxDirectoryAuth.Location = new System.Drawing.Point(150, 25);
            this.comboBoxDirectoryAuth.Name = "comboBoxDirectoryAuth";
            this.comboBoxDirectoryAuth.Size = new System.Drawing.Size(130, 24);
            this.comboBoxDirectoryAuth.TabIndex = 29;
            // 
            // labelDirectoryAuthHint
            // 
            this.labelDirectoryAuthHint.AutoSize = true;
            this.labelDirectoryAuthHint.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelDirectoryAuthHint.Location = new System.Drawing.Point(15, 55);
            this.labelDirectoryAuthHint.Name = "labelDirectoryAuthHint";
            this.labelDirectoryAuthHint.TabIndex = 30;
            this.labelDirectoryAuthHint.Text = "FALSE=MFA server, TRUE=LDAP, LOCAL=Windows";
            // 
            // labelAdDomain
            // 
            this.labelAdDomain.AutoSize = true;
            this.labelAdDomain.Location = new System.Drawing.Point(15, 83);
            this.labelAdDomain.Name = "labelAdDomain";
            this.labelAdDomain.TabIndex = 31;
            this.labelAdDomain.Text = "AD domain:";
            // 
            // textBoxAdDomain
            // 
            this.textBoxAdDomain.Location = new System.Drawing.Point(150, 80);
            this.textBoxAdDomain.Name = "textBoxAdDomain";
            this.textBoxAdDomain.Size = new System.Drawing.Size(250, 22);
            this.textBoxAdDomain.TabIndex = 32;
            // 
            // labelAdLocalDomain
            // 
            this.labelAdLocalDomain.AutoSize = true;
            this.labelAdLocalDomain.Location = new System.Drawing.Point(15, 113);
            this.labelAdLocalDomain.Name = "labelAdLocalDomain";
            this.labelAdLocalDomain.TabIndex = 33;
            this.labelAdLocalDomain.Text = "AD local domain:";
            // 
            // textBoxAdLocalDomain
            // 
            this.textBoxAdLocalDomain.Location = new System.Drawing.Point(150, 110);
            this.textBoxAdLocalDomain.Name = "textBoxAdLocalDomain";
            this.textBoxAdLocalDomain.Size = new System.Drawing.Size(250, 22);
            this.textBoxAdLocalDomain.TabIndex = 34;
            // 
            // checkBoxUseSecurityGroups
            // 
            this.checkBoxUseSecurityGroups.AutoSize = true;
            this.checkBoxUseSecurityGroups.Location = new System.Drawing.Point(15, 143);
            this.checkBoxUseSecurityGroups.Name = "checkBoxUseSecurityGroups";
            this.checkBoxUseSecurityGroups.TabIndex = 35;
            this.checkBoxUseSecurityGroups.Text = "Use security groups";
            this.checkBoxUseSecurityGroups.UseVisualStyleBackColor = true;
            // 
            // labelMfaGroup
            // 
            this.labelMfaGroup.AutoSize = true;
            this.labelMfaGroup.Location = new System.Drawing.Point(15, 173);
            this.labelMfaGroup.Name = "labelMfaGroup";
            this.labelMfaGroup.TabIndex = 36;
            this.labelMfaGroup.Text = "MFA group:";
            // 
            // textBoxMfaGroup
            // 
            this.textBoxMfaGroup.Location = new System.Drawing.Point(150, 170);
            this.textBoxMfaGroup.Name = "textBoxMfaGroup";
            this.textBoxMfaGroup.Size = new System.Drawing.Size(250, 22);
            this.textBoxMfaGroup.TabIndex = 37;
            // 
            // labelSfaGroup
            // 
            this.labelSfaGroup.AutoSize = true;
            this.labelSfaGroup.Location = new System.Drawing.Point(15, 203);
            this.labelSfaGroup.Name = "labelSfaGroup";
            this.labelSfaGroup.TabIndex = 38;
            this.labelSfaGroup.Text = "SFA group:";
            // 
            // textBoxSfaGroup
            // 
            this.textBoxSfaGroup.Location = new System.Drawing.Point(150, 200);
            this.textBoxSfaGroup.Name = "textBoxSfaGroup";
            this.textBoxSfaGroup.Size = new System.Drawing.Size(250, 22);
            this.textBoxSfaGroup.TabIndex = 39;
            // 
            // groupBoxRadProxy
            // 
            this.groupBoxRadProxy.Controls.Add(this.labelRadProxyIp);
            this.groupBoxRadProxy.Controls.Add(this.textBoxRadProxyIp);
            this.groupBoxRadProxy.Controls.Add(this.labelRadProxyPort);
            this.groupBoxRadProxy.Controls.Add(this.textBoxRadProxyPort);
            this.groupBoxRadProxy.Controls.Add(this.labelRadProxySecret);
            this.groupBoxRadProxy.Controls.Add(this.textBoxRadProxySecret);
            this.groupBoxRadProxy.Location = new System.Drawing.Point(444, 265);
            this.groupBoxRadProxy.Name = "groupBoxRadProxy";
            this.groupBoxRadProxy.Size = new System.Drawing.Size(420, 120);
            this.groupBoxRadProxy.TabIndex = 40;
            this.groupBoxRadProxy.Text = "RADIUS Proxy";
            // 
            // labelRadProxyIp
            // 
            this.labelRadProxyIp.AutoSize = true;
            this.labelRadProxyIp.Location = new System.Drawing.Point(15, 28);
            this.labelRadProxyIp.Name = "labelRadProxyIp";
            this.labelRadProxyIp.TabIndex = 41;
            this.labelRadProxyIp.Text = "IP:";
            // 
            // textBoxRadProxyIp
            // 
            this.textBoxRadProxyIp.Location = new System.Drawing.Point(150, 25);
            this.textBoxRadProxyIp.Name = "textBoxRadProxyIp";
            this.textBoxRadProxyIp.Size = new System.Drawing.Size(250, 22);
            this.textBoxRadProxyIp.TabIndex = 42;
            // 
            // labelRadProxyPort
            // 
            this.labelRadProxyPort.AutoSize = true;
            this.labelRadProxyPort.Location = new System.Drawing.Point(15, 58);
            this.labelRadProxyPort.Name = "labelRadProxyPort";
            this.labelRadProxyPort.TabIndex = 43;
            this.labelRadProxyPort.Text = "Port:";
            // 
            // textBoxRadProxyPort
            // 
            this.textBoxRadProxyPort.Location = new System.Drawing.Point(150, 55);
            this.textBoxRadProxyPort.Name = "textBoxRadProxyPort";
            this.textBoxRadProxyPort.Size = new System.Drawing.Size(80, 22);
            this.textBoxRadProxyPort.TabIndex = 44;
            // 
            // labelRadProxySecret
            // 
            this.labelRadProxySecret.AutoSize = true;
            this.labelRadProxySecret.Location = new System.Drawing.Point(15, 88);
            this.labelRadProxySecret.Name = "labelRadProxySecret";
            this.labelRadProxySecret.TabIndex = 45;
            this.labelRadProxySecret.Text = "Secret:";
            // 
            // textBoxRadProxySecret
            // 
            this.textBoxRadProxySecret.Location = new System.Drawing.Point(150, 85);
            this.textBoxRadProxySecret.Name = "textBoxRadProxySecret";
            this.textBoxRadProxySecret.Size = new System.Drawing.Size(250, 22);
            this.textBoxRadProxySecret.TabIndex = 46;
            this.textBoxRadProxySecret.UseSystemPasswordChar = true;
            // 
            // groupBoxClients
            // 
            this.groupBoxClients.Controls.Add(this.listBoxClients);
            this.groupBoxClients.Controls.Add(this.buttonAddClient);
            this.groupBoxClients.Controls.Add(this.buttonEditClient);
            this.groupBoxClients.Controls.Add(this.buttonRemoveClient);
            this.groupBoxClients.Location = new System.Drawing.Point(444, 393);
            this.groupBoxClients.Name = "groupBoxClients";
            this.groupBoxClients.Size = new System.Drawing.Size(420, 125);
            this.groupBoxClients.TabIndex = 47;
            this.groupBoxClients.Text = "RADIUS Clients";
            // 
            // listBoxClients
            // 
            this.listBoxClients.FormattingEnabled = true;
            this.listBoxClients.ItemHeight = 16;
            this.listBoxClients.Location = new System.Drawing.Point(15, 22);
            this.listBoxClients.Name = "listBoxClients";
            this.listBoxClients.Size = new System.Drawing.Size(290, 84);
            this.listBoxClients.TabIndex = 48;
            // 
            // buttonAddClient
            // 
            this.buttonAddClient.Location = new System.Drawing.Point(315, 20);
            this.buttonAddClient.Name = "buttonAddClient";
            this.buttonAddClient.Size = new System.Drawing.Size(90, 26);
            this.buttonAddClient.TabIndex = 49;
            this.buttonAddClient.Text = "Add";
            this.buttonAddClient.UseVisualStyleBackColor = true;
            this.buttonAddClient.Click += new System.EventHandler(this.buttonAddClient_Click);
            // 
            // buttonEditClient
            // 
            this.buttonEditClient.Location = new System.Drawing.Point(315, 52);
            this.buttonEditClient.Name = "buttonEditClient";
            this.buttonEditClient.Size = new System.Drawing.Size(90, 26);
            this.buttonEditClient.TabIndex = 50;
            this.buttonEditClient.Text = "Edit";
            this.buttonEditClient.UseVisualStyleBackColor = true;
            this.buttonEditClient.Click += new System.EventHandler(this.buttonEditClient_Click);
            // 
            // buttonRemoveClient
            // 
            this.buttonRemoveClient.Location = new System.Drawing.Point(315, 84);
            this.buttonRemoveClient.Name = "buttonRemoveClient";
            this.buttonRemoveClient.Size = new System.Drawing.Size(90, 26);
            this.buttonRemoveClient.TabIndex = 51;
            this.buttonRemoveClient.Text = "Remove";
            this.buttonRemoveClient.UseVisualStyleBackColor = true;
            this.buttonRemoveClient.Click += new System.EventHandler(this.buttonRemoveClient_Click);
            // 
            // groupBoxAttributes
            // 
            this.groupBoxAttributes.Controls.Add(this.listBoxAttributes);
            this.groupBoxAttributes.Controls.Add(this.buttonAddStandard);
            this.groupBoxAttributes.Controls.Add(this.buttonAddVendor);
            this.groupBoxAttributes.Controls.Add(this.buttonEditAttribute);
            this.groupBoxAttributes.Controls.Add(this.buttonRemoveAttribute);
            this.groupBoxAttributes.Location = new System.Drawing.Point(12, 526);
            this.groupBoxAttributes.Name = "groupBoxAttributes";
            this.groupBoxAttributes.Size = new System.Drawing.Size(852, 132);
            this.groupBoxAttributes.TabIndex = 52;
            this.groupBoxAttributes.Text = "Custom Attributes";
            // 
            // listBoxAttributes
            // 
            this.listBoxAttributes.FormattingEnabled = true;
            this.listBoxAttributes.ItemHeight = 16;
            this.listBoxAttributes.Location = new System.Drawing.Point(15, 22);
            this.listBoxAttributes.Name = "listBoxAttributes";
            this.listBoxAttributes.Size = new System.Drawing.Size(690, 100);
            this.listBoxAttributes.TabIndex = 53;
            // 
            // buttonAddStandard
            // 
            this.buttonAddStandard.Location = new System.Drawing.Point(715, 18);
            this.buttonAddStandard.Name = "buttonAddStandard";
            this.buttonAddStandard.Size = new System.Drawing.Size(120, 26);
            this.buttonAddStandard.TabIndex = 54;
            this.buttonAddStandard.Text = "Add standard";
            this.buttonAddStandard.UseVisualStyleBackColor = true;
            this.buttonAddStandard.Click += new System.EventHandler(this.buttonAddStandard_Click);
            // 
            // buttonAddVendor
            // 
            this.buttonAddVendor.Location = new System.Drawing.Point(715, 45);
            this.buttonAddVendor.Name = "buttonAddVendor";
            this.buttonAddVendor.Size = new System.Drawing.Size(120, 26);
            this.buttonAddVendor.TabIndex = 55;
            this.buttonAddVendor.Text = "Add vendor";
            this.buttonAddVendor.UseVisualStyleBackColor = true;
            this.buttonAddVendor.Click += new System.EventHandler(this.buttonAddVendor_Click);
            // 
            // buttonEditAttribute
            // 
            this.buttonEditAttribute.Location = new System.Drawing.Point(715, 72);
            this.buttonEditAttribute.Name = "buttonEditAttribute";
            this.buttonEditAttribute.Size = new System.Drawing.Size(120, 26);
            this.buttonEditAttribute.TabIndex = 56;
            this.buttonEditAttribute.Text = "Edit";
            this.buttonEditAttribute.UseVisualStyleBackColor = true;
            this.buttonEditAttribute.Click += new System.EventHandler(this.buttonEditAttribute_Click);
            // 
            // buttonRemoveAttribute
            // 
            this.buttonRemoveAttribute.Location = new System.Drawing.Point(715, 99);
            this.buttonRemoveAttribute.Name = "buttonRemoveAttribute";
            this.buttonRemoveAttribute.Size = new System.Drawing.Size(120, 26);
            this.buttonRemoveAttribute.TabIndex = 57;
            this.buttonRemoveAttribute.Text = "Remove";
            this.buttonRemoveAttribute.UseVisualStyleBackColor = true;
            this.buttonRemoveAttribute.Click += new System.EventHandler(this.buttonRemoveAttribute_Click);
            // 
            // tbxStatus
            // 
            this.tbxStatus.BackColor = System.Drawing.Color.OldLace;
            this.tbxStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxStatus.Location = new System.Drawing.Point(12, 670);
            this.tbxStatus.Name = "tbxStatus";
            this.tbxStatus.ReadOnly = true;
            this.tbxStatus.Size = new System.Drawing.Size(560, 22);
            this.tbxStatus.TabIndex = 58;
            // 
            // buttonIpWhitelist
            // 
            this.buttonIpWhitelist.Location = new System.Drawing.Point(584, 666);
            this.buttonIpWhitelist.Name = "buttonIpWhitelist";
            this.buttonIpWhitelist.Size = new System.Drawing.Size(150, 30);
            this.buttonIpWhitelist.TabIndex = 59;
            this.buttonIpWhitelist.Text = "IP Whitelist...";
            this.buttonIpWhitelist.UseVisualStyleBackColor = true;
            this.buttonIpWhitelist.Click += new System.EventHandler(this.buttonIpWhitelist_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(744, 666);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(120, 30);
            this.buttonSave.TabIndex = 60;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(876, 706);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonIpWhitelist);
            this.Controls.Add(this.tbxStatus);
            this.Controls.Add(this.groupBoxAttributes);
            this.Controls.Add(this.groupBoxClients);
            this.Controls.Add(this.groupBoxRadProxy);
            this.Controls.Add(this.groupBoxDirectory);
            this.Controls.Add(this.groupBoxMethods);
            this.Controls.Add(this.groupBoxAuthServer);
            this.Controls.Add(this.groupBoxServer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configuration Manager";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBoxServer.ResumeLayout(false);
            this.groupBoxServer.PerformLayout();
            this.groupBoxAuthServer.ResumeLayout(false);
            this.groupBoxAuthServer.PerformLayout();
            this.groupBoxMethods.ResumeLayout(false);
            this.groupBoxMethods.PerformLayout();
            this.groupBoxDirectory.ResumeLayout(false);
            this.groupBoxDirectory.PerformLayout();
            this.groupBoxRadProxy.ResumeLayout(false);
            this.groupBoxRadProxy.PerformLayout();
            this.groupBoxClients.ResumeLayout(false);
            this.groupBoxClients.PerformLayout();
            this.groupBoxAttributes.ResumeLayout(false);
            this.groupBoxAttributes.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
