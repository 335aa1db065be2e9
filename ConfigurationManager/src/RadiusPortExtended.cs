/*
 * Edits up to twenty client entries, each an IP address and a secret, stored in an XML config
 * file. On load, it numbers the row labels and wires each row's Ping and Show buttons by control
 * name. It then copies Client nodes under /appSettings/radius/ClientList into the rows in document
 * order. OK rebuilds that list from every row whose IP box has text, and saves to the path it was
 * read from. The dialog closes with OK only if that write succeeds. Rows are linked only by the
 * numeric suffix of control names, so textBoxIP7, textBoxSS7, buttonPing7 and buttonShow7 must
 * share the number 7.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Xml;

namespace ConfigurationManager
{
    public partial class RadiusPortExtended : Form
    {
        #region Fields

        /// <summary>
        /// Holds the path ReadXml chose, which WriteXml later saves to, so ReadXml must run before
        /// OK is pressed.
        /// </summary>
        private string _configPath = string.Empty;
        /// <summary>
        /// One document shared by ReadXml and WriteXml, so nodes outside ClientList are kept when
        /// the file is saved again.
        /// </summary>
        private readonly XmlDocument _doc = new XmlDocument();

        #endregion

        #region Events

        public RadiusPortExtended()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pairs the button with its IP box by stripping the prefix, e.g. buttonPing12 gives "12"
        /// and then textBoxIP12. The lookup goes through the group box because the rows are its
        /// children, not the form's.
        /// </summary>
        private void buttonPing_Click(object sender, EventArgs e)
        {
            var buttonName = ((Button)sender).Name;

            buttonName = buttonName.Replace("buttonPing", "");

            var textBoxIp = (TextBox)Controls["groupBoxAllowIPConnection"].Controls["textBoxIP" + buttonName];

            Ping(textBoxIp);
        }

        /// <summary>
        /// The caption itself holds the toggle state, so it relies on the designer setting every
        /// Show button's initial text to "Show".
        /// </summary>
        private void buttonShow_Click(object sender, EventArgs e)
        {
            var button = (Button)sender;

            var buttonName = button.Name;

            buttonName = buttonName.Replace("buttonShow", "");

            var textBoxSs = (TextBox)Controls["groupBoxAllowIPConnection"].Controls["textBoxSS" + buttonName];

            if (button.Text.Equals("Show"))
            {
                button.Text = @"Hide";

                textBoxSs.UseSystemPasswordChar = false;
            }
            else
            {
                button.Text = @"Show";

                textBoxSs.UseSystemPasswordChar = true;
            }
        }

        /// <summary>
        /// DialogResult stays unset on failure, so the dialog remains open for the user to correct
        /// rows.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (WriteXml())
                DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Does nothing for an empty box. Success turns the IP text green; a timeout, any other
        /// status or an exception from Send turns it red. Every outcome is reported in tbxStatus.
        /// </summary>
        protected void Ping(TextBox textBoxIp)
        {
            if (!string.IsNullOrEmpty(textBoxIp.Text))
            {
                var ping = new Ping();
                try
                {
                    var reply = ping.Send(textBoxIp.Text);

                    if (reply == null)
                    {
                        tbxStatus.Text = @"Ping failed. No response returned";
                        textBoxIp.ForeColor = Color.Red;
                        ping.Dispose();
                    }
                    else
                    {
                        switch (reply.Status)
                        {
                            case IPStatus.Success:
                                // Options may be null on a reply, hence the null-conditional on
                                // TTL.
                                tbxStatus.Text = $@"Reply From {reply.Address} : time={reply.RoundtripTime} TTL={reply.Options?.Ttl} BufferLength={reply.Buffer.Length}";
                                textBoxIp.ForeColor = Color.Green;
                                break;
                            case IPStatus.TimedOut:
                                tbxStatus.Text = @"Ping failed. The request timed out.";
                                textBoxIp.ForeColor = Color.Red;
                                break;
                            default:
                                tbxStatus.Text = $@"Ping failed.{reply.Status}";
                                textBoxIp.ForeColor = Color.Red;
                                break;
                        }

                        ping.Dispose();
                    }
                }
                catch (Exception error)
                {
                    tbxStatus.Text = $@"Ping failed. {error.Message}";
                    textBoxIp.ForeColor = Color.Red;
                    ping.Dispose();
                }
            }
        }

        /// <summary>
        /// Handlers are attached here rather than in the designer, and the bound 20 must match the
        /// number of laid-out rows.
        /// </summary>
        private void RadiusPortExtended_Load(object sender, EventArgs e)
        {
            for (int i = 1; i <= 20; i++)
            {
                //groupBoxAllowIPConnection
                Controls["groupBoxAllowIPConnection"].Controls["labelIP" + i.ToString()].Text = @"IP" + i.ToString() + @":";
                Controls["groupBoxAllowIPConnection"].Controls["buttonPing" + i.ToString()].Click += buttonPing_Click;
                Controls["groupBoxAllowIPConnection"].Controls["buttonShow" + i.ToString()].Click += buttonShow_Click;
            }

            ReadXml();
        }

        #endregion

        #region Internal Methods
        
        private void ReadXml()
        {
            //loads values from XML into fields

            _configPath = "config.xml";

            // If the working directory has no config.xml, the path becomes that name under the
            // common application data folder. _configPath keeps this path even if the file is also
            // absent there.
            if (!File.Exists(_configPath))
            {

                _configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"SyleLioID\" + _configPath);

            }
            
            try
            {
                // A load failure is only reported. Execution continues to the XPath lookup, whose
                // own status message can replace this one.
                _doc.Load(_configPath);
            }
            catch (Exception ex)
            {
                tbxStatus.Text = @"Error Reading File: " + ex.Message;
            }

            try
            {
                var root = _doc.SelectSingleNode(@"/appSettings/radius/ClientList");

                if (root == null)
                {
                    tbxStatus.Text = @"_doc.SelectSingleNode(appSettings/radius/ClientList) failed.";

                    return;
                }

                if (root.HasChildNodes)
                {
                    var clientNodes = _doc.SelectNodes(@"/appSettings/radius/ClientList/Client");

                    if (clientNodes == null)
                    {
                        tbxStatus.Text = @"_doc.SelectSingleNode(appSettings/radius/ClientList/Client) failed.";

                        return;
                    }

                    //RADIUS Client IP
                    short i = 1;
                    // i advances for every Client node that has children, even one with an empty
                    // IP. Such a node leaves its row blank and stays counted. Past twenty such
                    // nodes there is no matching text box, and the resulting exception is reported
                    // by the catch below.
                    foreach (XmlNode xmlNode in clientNodes)
                    {
                        if (xmlNode.HasChildNodes)
                        {
                            // SS is copied only when IP has text, so a secret without an address
                            // is not shown.
                            if (!IsFieldInnerTextEmpty(xmlNode.SelectSingleNode(@"IP")))
                            {
                                var textBox = (TextBox)Controls["groupBoxAllowIPConnection"].Controls["textBoxIP" + i.ToString()];
                                GetField(xmlNode.SelectSingleNode(@"IP"), textBox);
                                textBox = (TextBox)Controls["groupBoxAllowIPConnection"].Controls["textBoxSS" + i.ToString()];
                                GetField(xmlNode.SelectSingleNode(@"SS"), textBox);
                            }
                            i++;
                        }
                    }
                }

                tbxStatus.Text = @"   Update your client IP whitelist and click OK when done.";
            }
            catch (Exception ex)
            {
                tbxStatus.Text = @"   Error Reading File: " + ex.Message;
            }
           
        }

        /// <summary>
        /// A missing node counts the same as one with empty text.
        /// </summary>
        private bool IsFieldInnerTextEmpty(XmlNode node)
        {
            return (node == null || string.IsNullOrEmpty(node.InnerText));
        }

        /// <summary>
        /// A missing node leaves the control's current text unchanged.
        /// </summary>
        private static void GetField(XmlNode node, Control control)
        {
            if (node != null)
                control.Text = node.InnerText;
        }

        /// <summary>
        /// Writes only when the text differs from the node's; a null node is ignored.
        /// </summary>
        private void SetField(XmlNode node, Control control)
        {
            if (node != null)
                if (!control.Text.Equals(node.InnerText))
                {
                    node.InnerText = control.Text;
                }
        }

        /// <summary>
        /// Empty text counts as valid because WriteXml skips empty rows. Any text IPAddress.Parse
        /// rejects turns red and sets the status.
        /// </summary>
        private bool IsValidIpAddress(Control tbxIpIn)
        {
            if (string.IsNullOrEmpty(tbxIpIn.Text))
            {
                return true;
            }

            try
            {
                IPAddress.Parse(tbxIpIn.Text);
                tbxIpIn.ForeColor = Color.Black;
            }
            catch (Exception)
            {
                tbxIpIn.ForeColor = Color.Red;
                tbxStatus.Text = @"Invalid IP address";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds ClientList again from scratch, adding a Client with SS then IP for each row with
        /// IP text. A bad address does not stop the loop, so every bad row gets marked. Saving
        /// happens only when none failed, yet _doc has already been rebuilt in memory either way.
        /// Returns true only after a save.
        /// </summary>
        private bool WriteXml()
        {
            //writes values from fields to XML
            var errFound = false;
         
            try
            {
                var root = _doc.SelectSingleNode(@"/appSettings/radius/ClientList");

                if (root == null)
                {
                    tbxStatus.Text = @"_doc.SelectSingleNode(appSettings/radius/ClientList) failed.";

                    return false;
                }

                if (root.HasChildNodes)
                {
                    // XmlNode.RemoveAll drops ClientList's attributes as well as its children.
                    root.RemoveAll();
                }

                //RADIUS Client IP
                for (int i = 1; i <= 20; i++)
                {
                    var textBoxSs = (TextBox) Controls["groupBoxAllowIPConnection"].Controls["textBoxSS" + i.ToString()];
                    var textBoxIp = (TextBox)Controls["groupBoxAllowIPConnection"].Controls["textBoxIP" + i.ToString()];

                    if (!string.IsNullOrEmpty(textBoxIp.Text))
                    {
                        var clientNode = _doc.CreateNode(XmlNodeType.Element, "Client", "");
                        
                        root.AppendChild(clientNode);

                        var ssElement = _doc.CreateElement("SS");
                        ssElement.InnerText = textBoxSs.Text;
                        clientNode.AppendChild(ssElement);

                        if (!IsValidIpAddress(textBoxIp))
                        {
                            textBoxIp.ForeColor = Color.Red;
                            errFound = true;
                        }
                        else
                        {
                            if (textBoxIp.ForeColor == Color.Red)
                                textBoxIp.ForeColor = Color.Black;
                        }

                        var ipElement = _doc.CreateElement("IP");
                        ipElement.InnerText = textBoxIp.Text;
                        clientNode.AppendChild(ipElement);
                    }
                }

                if (errFound)
                {
                    tbxStatus.Text = @"Please correct errors highlighted in red.";
                }
                else
                {
                    // Saves to the same path ReadXml loaded or attempted, including the fallback
                    // path.
                    _doc.Save(_configPath);
                }
            }
            catch (Exception ex)
            {
                tbxStatus.Text = @"Error Writing File: " + ex.Message;
                return false;
            }

            return !errFound;
        }

        #endregion

        /// <summary>
        /// Closes without writing; changes _doc received from a failed OK attempt are never saved.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
