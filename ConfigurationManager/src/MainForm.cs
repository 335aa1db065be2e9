/*
 * Edits the RADIUS service's config file through a single form. On load, it reads the file with
 * ConfigurationReader into the controls and into two in-memory lists, one of clients and one of
 * custom attributes. The add, edit and remove buttons change only those lists and then redraw both
 * list boxes, so nothing reaches disk until Save. Save reopens the file with ConfigurationWriter,
 * pushes every control value and both lists into it, and writes it back. Each list box mirrors its
 * list by position, and the edit and remove handlers rely on that. Test calls the authentication
 * web service with the entered endpoint and login without saving them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using DalveVan.Radius;

namespace ConfigurationManager
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Null when no command-line argument was given; RadiusUtils then picks the default
        /// location.
        /// </summary>
        private readonly string _configFileOverride;
        /// <summary>
        /// Absolute path, set once in MainForm_Load and reused by Save, Test and the whitelist
        /// dialog, so every handler works on the same file.
        /// </summary>
        private string _configPath;
        /// <summary>
        /// Replaced by the loaded configuration's list; the dialogs add to it or change its items,
        /// and Save writes it whole. Item i is always row i of listBoxClients.
        /// </summary>
        private List<ClientInfo> _clients = new List<ClientInfo>();
        /// <summary>
        /// Same role as _clients for custom attributes, mirrored row by row in listBoxAttributes.
        /// </summary>
        private List<CustomRadiusAttribute> _attributes = new List<CustomRadiusAttribute>();

        /// <summary>
        /// Program passes the first command-line argument here, or null when there is none.
        /// </summary>
        public MainForm(string configFileOverride = null)
        {
            _configFileOverride = configFileOverride;
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The same file the service reads: the override, config.xml beside the binaries, or
            // the ProgramData fallback.
            _configPath = Path.GetFullPath(RadiusUtils.GetConfigFilePath(_configFileOverride));
            this.Text = "Configuration Manager - " + _configPath;

            // When loading fails, the controls keep their designer values, both lists stay empty
            // and the error text goes to the status box.
            var config = ConfigurationReader.LoadConfiguration(_configPath, false);
            if (!config.LoadedSuccessfully)
            {
                tbxStatus.Text = config.ErrorMessage;
                return;
            }

            checkBoxEnabled.Checked = config.IsServerEnabled;
            textBoxPort.Text = config.Port.ToString();
            checkBoxTrace.Checked = config.Trace;
            checkBoxAllowSingleFactor.Checked = config.AllowSingleFactor;
            checkBoxUseUpn.Checked = config.UseUpn;
            checkBoxRdGatewayMode.Checked = config.RdGatewayMode;
            comboBoxMessageAuthenticator.SelectedItem = ConfigurationReader.ParseMessageAuthenticatorOption(config.ValidateMessageAuthenticatorOption).ToString();

            comboBoxEndPoint.Text = config.SyleLioEndPoint;
            textBoxLoginName.Text = config.LoginName;
            textBoxLoginPw.Text = config.LoginPw;

            checkBoxAllowOtp.Checked = config.AllowOtp;
            checkBoxAllowCall.Checked = config.AllowCall;
            checkBoxAllowEmail.Checked = config.AllowEmail;
            checkBoxAllowSms.Checked = config.AllowSms;
            checkBoxAllowPushApp.Checked = config.AllowPushApp;
            checkBoxAllowPushVoice.Checked = config.AllowPushVoice;
            checkBoxAllowPushSms.Checked = config.AllowPushSms;
            checkBoxAutoSendPushAuth.Checked = config.AutoSendPushAuth;

            comboBoxDirectoryAuth.Text = config.ADEnable;
            textBoxAdDomain.Text = config.ADDomain;
            textBoxAdLocalDomain.Text = config.ADLocalDomain;
            checkBoxUseSecurityGroups.Checked = config.UseSecurityGroups;
            textBoxMfaGroup.Text = config.MfaSecurityGroup;
            textBoxSfaGroup.Text = config.SfaSecurityGroup;

            textBoxRadProxyIp.Text = config.RadiusProxyIp;
            // A proxy port of zero or below shows as an empty box, which Save turns back into 0.
            textBoxRadProxyPort.Text = config.RadiusProxyPort > 0 ? config.RadiusProxyPort.ToString() : string.Empty;
            textBoxRadProxySecret.Text = config.RadiusProxySecret;

            _clients = config.Clients;
            _attributes = config.CustomAttributes;
            RefreshLists();
            tbxStatus.Text = "Loaded " + _configPath;
        }

        /// <summary>
        /// Rebuilds both list boxes from scratch in list order, which keeps each row index equal to
        /// its list index; call it after any change to either list, since the boxes do not track
        /// the lists themselves.
        /// </summary>
        private void RefreshLists()
        {
            listBoxClients.Items.Clear();
            foreach (var client in _clients)
                listBoxClients.Items.Add(client.Ip);

            listBoxAttributes.Items.Clear();
            foreach (var attribute in _attributes)
                listBoxAttributes.Items.Add(attribute.ToDisplayString());
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            int port;
            // A non-numeric port stops the save before the file is opened, so nothing is written;
            // for example, "18a" fails and leaves the file unchanged.
            if (!int.TryParse(textBoxPort.Text.Trim(), out port))
            {
                tbxStatus.Text = "Port must be a number.";
                return;
            }
            int proxyPort;
            // An empty proxy port is written as an empty node (SetRadiusProxy with 0).
            int.TryParse(textBoxRadProxyPort.Text.Trim(), out proxyPort);

            // The writer reads the current file first; if that fails, nothing is written.
            var writer = new ConfigurationWriter(_configPath);
            if (!writer.Load())
            {
                tbxStatus.Text = "Error reading " + _configPath;
                return;
            }

            writer.SetServerEnabled(checkBoxEnabled.Checked);
            writer.SetPort(port);
            writer.SetTrace(checkBoxTrace.Checked);
            writer.SetAllowSingleFactor(checkBoxAllowSingleFactor.Checked);
            writer.SetUseUpn(checkBoxUseUpn.Checked);
            writer.SetRdGatewayMode(checkBoxRdGatewayMode.Checked);
            writer.SetValidateMessageAuthenticatorOption(comboBoxMessageAuthenticator.Text);
            writer.SetEndPoint(Util.GetRealEndPoint(comboBoxEndPoint));
            // The login key (and the proxy and client secrets) are protected as ShouldEncrypt decides.
            writer.SetLoginCredentials(textBoxLoginName.Text.Trim(), textBoxLoginPw.Text);
            // The flags go in this order, not the order the checkboxes are loaded in; keep each
            // argument in step with SetAllowedAuthMethods' parameter list when changing this call.
            writer.SetAllowedAuthMethods(checkBoxAllowOtp.Checked, checkBoxAllowCall.Checked, checkBoxAllowEmail.Checked,
                checkBoxAllowPushApp.Checked, checkBoxAutoSendPushAuth.Checked, checkBoxAllowPushVoice.Checked,
                checkBoxAllowSms.Checked, checkBoxAllowPushSms.Checked);
            writer.SetDirectoryAuth(comboBoxDirectoryAuth.Text.Trim(), textBoxAdDomain.Text.Trim(), textBoxAdLocalDomain.Text.Trim());
            writer.SetSecurityGroups(checkBoxUseSecurityGroups.Checked, textBoxMfaGroup.Text.Trim(), textBoxSfaGroup.Text.Trim());
            writer.SetRadiusProxy(textBoxRadProxyIp.Text.Trim(), proxyPort, textBoxRadProxySecret.Text);
            writer.SetClientList(_clients);
            writer.SetCustomAttributes(_attributes);

            // Save's result only decides the status text; the form keeps its values either way.
            tbxStatus.Text = writer.Save() ? "Saved " + _configPath : "Error writing " + _configPath;
        }

        private void buttonTest_Click(object sender, EventArgs e)
        {
            // The binding comes from the named entry in App.config, the address from the dropdown;
            // a root as ConfigurationReader leaves it gets the service's path back.
            string address = Util.GetRealEndPoint(comboBoxEndPoint);
            // A root ending in "/" has the slash trimmed before the service path is appended; an
            // address already ending in ".svc", in any letter case, is used as it is.
            if (!address.EndsWith(".svc", StringComparison.OrdinalIgnoreCase))
                address = address.TrimEnd('/') + "/AuthServerWCFService/SyleLioAuthServerWCFService.svc";
            try
            {
                using (var client = new AuthServerEndPoint.SyleLioAuthServerWCFServiceClient(
                    "BasicHttpBinding_ISyleLioAuthServerWCFService", address))
                {
                    // No user and noAuth: the server checks the login, then answers "unknown user"
                    // (InvalidPartnerUserLogin), which it does only for an accepted login.
                    // Off the UI thread: Mono's WCF client posts its reply to the caller's
                    // synchronization context, which a blocked UI thread never runs.
                    string loginName = textBoxLoginName.Text.Trim(), loginKey = textBoxLoginPw.Text;
                    // GetAwaiter().GetResult() still blocks this handler until the call ends, but
                    // the reply is handled on a pool thread; an exception from the call is
                    // rethrown as itself rather than wrapped in AggregateException.
                    var response = Task.Run(() => client.ValidateUser(loginName, loginKey, string.Empty, string.Empty, true)).GetAwaiter().GetResult();
                    // Any other code, including one for a rejected login, is reported together
                    // with the server's message.
                    tbxStatus.Text = response.ErrorCode == 0 || response.ErrorCode == (int)QuariVo.Constants.AuditResultCode.InvalidPartnerUserLogin
                        ? "Test succeeded: endpoint and login accepted"
                        : "Test failed: ErrorCode=" + response.ErrorCode + " " + response.ErrorMessage;
                }
            }
            catch (Exception ex)
            {
                // GetBaseException reports the innermost exception's message rather than a
                // wrapper's.
                tbxStatus.Text = "Test failed: " + ex.GetBaseException().Message;
            }
        }

        private void buttonAddClient_Click(object sender, EventArgs e)
        {
            using (var form = new AddRadiusClientForm())
            {
                // Cancel leaves the list untouched.
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    _clients.Add(form.Client);
                    RefreshLists();
                }
            }
        }

        private void buttonEditClient_Click(object sender, EventArgs e)
        {
            int index = listBoxClients.SelectedIndex;
            // With no row selected the index is -1, and the handler does nothing.
            if (index < 0)
                return;

            // The dialog changes the client in place on OK.
            using (var form = new AddRadiusClientForm())
            {
                // RefreshLists then shows any IP the dialog changed.
                form.Client = _clients[index];
                if (form.ShowDialog(this) == DialogResult.OK)
                    RefreshLists();
            }
        }

        private void buttonRemoveClient_Click(object sender, EventArgs e)
        {
            int index = listBoxClients.SelectedIndex;
            if (index < 0)
                return;

            // Because rows and list items share indexes, removing at the selected index drops
            // exactly the selected client; the redraw clears the selection.
            _clients.RemoveAt(index);
            RefreshLists();
        }

        private void buttonAddStandard_Click(object sender, EventArgs e)
        {
            using (var form = new AddStandardAttributeForm())
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // Standard and vendor-specific attributes share one list; IsVendorSpecific
                    // later tells the edit handler which dialog to open.
                    _attributes.Add(form.Attribute);
                    RefreshLists();
                }
            }
        }

        private void buttonAddVendor_Click(object sender, EventArgs e)
        {
            using (var form = new AddVendorAttributeForm())
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    _attributes.Add(form.Attribute);
                    RefreshLists();
                }
            }
        }

        private void buttonEditAttribute_Click(object sender, EventArgs e)
        {
            int index = listBoxAttributes.SelectedIndex;
            if (index < 0)
                return;

            // Each dialog changes the attribute in place on OK.
            var attribute = _attributes[index];
            DialogResult result;
            // The dialog must match the attribute's kind, the same split as the two add buttons.
            if (attribute.IsVendorSpecific)
            {
                using (var form = new AddVendorAttributeForm())
                {
                    form.Attribute = attribute;
                    result = form.ShowDialog(this);
                }
            }
            else
            {
                using (var form = new AddStandardAttributeForm())
                {
                    form.Attribute = attribute;
                    result = form.ShowDialog(this);
                }
            }
            // Both forms are disposed before this check; only their result is kept.
            if (result == DialogResult.OK)
                RefreshLists();
        }

        private void buttonRemoveAttribute_Click(object sender, EventArgs e)
        {
            int index = listBoxAttributes.SelectedIndex;
            if (index < 0)
                return;

            _attributes.RemoveAt(index);
            RefreshLists();
        }

        private void buttonIpWhitelist_Click(object sender, EventArgs e)
        {
            // RadiusPortExtended edits the config.xml of the working folder.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(_configPath));
            using (var form = new RadiusPortExtended())
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // Only the client list is reloaded from disk, so client edits not yet saved
                    // here are dropped, while every other control and the attribute list keep
                    // their current values.
                    _clients = ConfigurationReader.LoadConfiguration(_configPath, false).Clients;
                    RefreshLists();
                }
            }
        }
    }
}
