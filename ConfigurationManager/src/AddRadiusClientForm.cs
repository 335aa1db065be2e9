/*
 * Dialog that collects a RADIUS client's IP address and shared secret and writes them into a
 * ClientInfo. The caller may assign Client before showing the form to pre-fill the fields, then
 * reads Client back after a DialogResult of OK. On OK the assigned object is changed in place, or
 * a new one is created when none was given. Cancel leaves Client untouched.
 */
using System;
using System.Net;
using System.Windows.Forms;
using DalveVan.Radius;

namespace ConfigurationManager
{
    public partial class AddRadiusClientForm : Form
    {
        public ClientInfo Client
        {
            get { return _client; }
            set
            {
                // The text boxes already exist because the constructor ran InitializeComponent, so
                // assigning before ShowDialog fills them at once; assigning null leaves whatever
                // text the boxes already hold.
                _client = value;
                if (_client != null)
                {
                    this.textBoxIpAddress.Text = _client.Ip;
                    this.textBoxSecret.Text = _client.Secret;
                }
            }
        }

        private ClientInfo _client;

        public AddRadiusClientForm()
        {
            InitializeComponent();
        }

        private void AddRadiusClientForm_Load(object sender, EventArgs e)
        {
            // Only a client with a non-empty Ip counts as an edit; a ClientInfo whose Ip is empty
            // still gets the Add title.
            if (_client != null && !String.IsNullOrEmpty(_client.Ip))
            {
                this.Text = "Edit RADIUS Client";
            }
            else
            {
                this.Text = "Add RADIUS Client";
            }
        }

        private void buttonShowSecret_Click(object sender, EventArgs e)
        {
            // The button caption doubles as the toggle state, so these captions must stay in step
            // with the "Show" text set in the designer.
            if (buttonShowSecret.Text.Equals("Show"))
            {
                buttonShowSecret.Text = "Hide";
                textBoxSecret.UseSystemPasswordChar = false;
            }
            else
            {
                buttonShowSecret.Text = "Show";
                textBoxSecret.UseSystemPasswordChar = true;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Validate IP Address
            string ipAddress = textBoxIpAddress.Text.Trim();
            if (String.IsNullOrEmpty(ipAddress))
            {
                MessageBox.Show("IP Address is required.",
                    "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxIpAddress.Focus();
                return;
            }

            IPAddress parsedIp;
            // TryParse accepts both IPv4 and IPv6 text; the trimmed string is what gets stored,
            // not parsedIp.
            if (!IPAddress.TryParse(ipAddress, out parsedIp))
            {
                MessageBox.Show("Please enter a valid IP address.",
                    "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxIpAddress.Focus();
                return;
            }

            // Validate Secret
            string secret = textBoxSecret.Text;
            // The secret is not trimmed, so leading or trailing spaces become part of it; only an
            // empty box is rejected.
            if (String.IsNullOrEmpty(secret))
            {
                MessageBox.Show("Shared Secret is required.",
                    "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxSecret.Focus();
                return;
            }

            // Update or create client
            if (_client == null)
            {
                _client = new ClientInfo();
            }

            _client.Ip = ipAddress;
            _client.Secret = secret;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
