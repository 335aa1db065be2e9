/*
 * Opens the Configuration Manager's MainForm on a temporary config XML and drives it by control
 * name, as a user would. Find looks up controls recursively, Set, Check and Click change them, and
 * Saved clicks Save and rereads the file through ConfigurationReader. Modal handles buttons that
 * open modal dialogs by running a test step from Windows Forms timers while the dialog's own
 * message loop is running. Each test gets a fresh directory and form, and Dispose removes both.
 * The tests cover saving every setting, the client, attribute and IP whitelist dialogs, and the
 * Test button against a live AuthServerFixture and a closed port.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ConfigurationManager;
using DalveVan.Radius;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Drives the Configuration Manager's main window as Program creates it (needs a display: xvfb-run).
    /// </summary>
    public class ConfigurationManagerTests : IDisposable
    {
        /// <summary>
        /// LoginPW and the client SS start out as plain text here; the save test checks that both
        /// are encrypted once written back.
        /// </summary>
        private const string Config = @"<?xml version=""1.0"" encoding=""utf-8""?>
<appSettings>
  <Authserver><Remote><EndPoint>http://127.0.0.1:1</EndPoint><LoginName>agent</LoginName><LoginPW>key1</LoginPW></Remote></Authserver>
  <radius>
    <Enable>TRUE</Enable><Port>18120</Port><Trace>FALSE</Trace><ADEnable>FALSE</ADEnable><ADDomain /><ADLocalDomain />
    <AllowOtp>TRUE</AllowOtp><ValidateMessageAuthenticatorOption>Optional</ValidateMessageAuthenticatorOption>
    <ClientList><Client><SS>secret1</SS><IP>127.0.0.1</IP></Client></ClientList>
    <CustomAttributes><Attribute type=""11"" name=""Filter-Id"" value=""vpn"" dataType=""String"" /></CustomAttributes>
  </radius>
</appSettings>";

        /// <summary>
        /// xUnit creates a new instance for each test, so every test works on its own directory and
        /// file.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "cm-" + Guid.NewGuid().ToString("N"));
        private readonly string _path;
        private readonly MainForm _form;

        public ConfigurationManagerTests()
        {
            Directory.CreateDirectory(_dir);
            _path = Path.Combine(_dir, "config.xml");
            File.WriteAllText(_path, Config);
            // MainForm reads the given path, so the controls show the values from Config.
            _form = new MainForm(_path);
            _form.Show();
        }

        public void Dispose()
        {
            _form.Dispose();
            // Deleting recursively also removes anything a dialog wrote beside the config file.
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Single throws when no control or more than one control has the name, so a renamed or
        /// duplicated control fails the test.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        private void Set(string name, string text) => Find<Control>(_form, name).Text = text;

        private void Check(string name, bool value) => Find<CheckBox>(_form, name).Checked = value;

        private void Click(string name) => Find<Button>(_form, name).PerformClick();

        private RadiusConfiguration Saved()
        {
            Click("buttonSave");
            Assert.StartsWith("Saved", Find<TextBox>(_form, "tbxStatus").Text);
            // Rereading from disk checks what was written, not what the form still holds.
            return ConfigurationReader.LoadConfiguration(_path, false);
        }

        /// <summary>
        /// Clicks a main-window button that opens a modal dialog and runs step on that dialog from a
        /// timer; message boxes are closed and their captions returned; a dialog left open is closed.
        /// </summary>
        private List<string> Modal(string button, Action<Form> step)
        {
            // Captions of the message boxes closed while the dialog was open.
            var boxes = new List<string>();
            Exception failure = null;
            // Windows Forms timers tick on the UI thread, and the modal dialog's message loop
            // keeps them ticking while Click is blocked.
            var stepTimer = new Timer { Interval = 20 };
            var boxTimer = new Timer { Interval = 20 };
            // The list is copied so that closing a form while iterating doesn't change the
            // collection being enumerated.
            var openForms = new Func<IEnumerable<Form>>(() => Application.OpenForms.Cast<Form>().Where(f => f != _form && f.Visible).ToList());
            boxTimer.Tick += (s, e) =>
            {
                // Message boxes are recognised by their type name and closed at once, so a
                // validation box cannot block the step.
                foreach (var box in openForms().Where(f => f.GetType().Name.Contains("MessageBox")))
                {
                    boxes.Add(box.Text);
                    box.Close();
                }
            };
            stepTimer.Tick += (s, e) =>
            {
                var dialog = openForms().FirstOrDefault(f => !f.GetType().Name.Contains("MessageBox"));
                if (dialog == null)
                    return;
                // The step timer stops before the step runs, so the step runs once even if it
                // takes longer than a tick.
                stepTimer.Stop();
                try { step(dialog); }
                catch (Exception ex) { failure = ex; }
                // Closing a dialog the step left open ends its loop, so Click can return.
                if (dialog.Visible)
                    dialog.Close();
            };
            stepTimer.Start();
            boxTimer.Start();
            // Returns only after the dialog has closed.
            Click(button);
            stepTimer.Dispose();
            boxTimer.Dispose();
            if (failure != null)
                throw new Exception("dialog step failed", failure);
            return boxes;
        }

        [Fact]
        public void MainWindowShowsTheFileAndSavesEverySetting()
        {
            Assert.Equal("18120", Find<TextBox>(_form, "textBoxPort").Text);
            Assert.Equal("http://127.0.0.1:1", Find<ComboBox>(_form, "comboBoxEndPoint").Text);
            Assert.Equal("Optional", Find<ComboBox>(_form, "comboBoxMessageAuthenticator").Text);

            Check("checkBoxEnabled", false);
            Set("textBoxPort", "18121");
            Check("checkBoxTrace", true);
            // The endpoint combo box is set as text, so a URL that isn't one of its items can be
            // saved.
            Set("comboBoxEndPoint", "http://127.0.0.1:2");
            Set("textBoxLoginPw", "key2");
            Find<ComboBox>(_form, "comboBoxMessageAuthenticator").SelectedItem = "Mandatory";
            Check("checkBoxAllowSms", true);
            // "TRUE" in the directory combo box is read back as AdLdap by ParseDirectoryAuthType.
            Set("comboBoxDirectoryAuth", "TRUE");
            Set("textBoxAdDomain", "corp.example");
            Check("checkBoxUseSecurityGroups", true);
            // The ampersand and angle brackets check that the group name survives XML escaping on
            // save.
            Set("textBoxMfaGroup", "R&D <MFA>");
            Set("textBoxRadProxyIp", "127.0.0.2");
            Set("textBoxRadProxyPort", "1645");
            Set("textBoxRadProxySecret", "proxy");
            var saved = Saved();

            Assert.False(saved.IsServerEnabled);
            Assert.Equal(18121, saved.Port);
            Assert.True(saved.Trace);
            Assert.Equal("http://127.0.0.1:2", saved.SyleLioEndPoint);
            Assert.Equal("key2", saved.LoginPw);
            Assert.Equal("Mandatory", saved.ValidateMessageAuthenticatorOption);
            // Ticking SMS keeps the AllowOtp value already set in the file.
            Assert.True(saved.AllowSms && saved.AllowOtp);
            Assert.Equal(RadiusServerParams.DirectoryAuthenticationType.AdLdap, ConfigurationReader.ParseDirectoryAuthType(saved.ADEnable));
            Assert.Equal("corp.example", saved.ADDomain);
            Assert.Equal("R&D <MFA>", saved.MfaSecurityGroup);
            Assert.Equal("127.0.0.2:1645:proxy", saved.RadiusProxyIp + ":" + saved.RadiusProxyPort + ":" + saved.RadiusProxySecret);
            Assert.Single(saved.Clients);
            Assert.Equal("secret1", saved.Clients[0].Secret);
            var file = ConfigurationReader.LoadXmlDocument(_path);
            // Both secrets are checked in the raw XML, because the loaded configuration returns
            // them decrypted.
            Assert.True(DpapiHelper.IsEncrypted(file.SelectSingleNode("/appSettings/Authserver/Remote/LoginPW").InnerText));
            Assert.True(DpapiHelper.IsEncrypted(file.SelectSingleNode("/appSettings/radius/ClientList/Client/SS").InnerText));
        }

        [Fact]
        public void ClientsAreAddedEditedAndRemovedThroughTheDialog()
        {
            var refused = Modal("buttonAddClient", d =>
            {
                Find<TextBox>(d, "textBoxSecret").Text = "s2";
                Find<TextBox>(d, "textBoxIpAddress").Text = "not-an-ip";
                Find<Button>(d, "buttonOK").PerformClick();
                // An invalid IP leaves DialogResult at None, so the dialog stays open for the
                // corrected address.
                Assert.Equal(DialogResult.None, d.DialogResult);
                Find<TextBox>(d, "textBoxIpAddress").Text = "10.0.0.2";
                Find<Button>(d, "buttonOK").PerformClick();
            });
            // Exactly one "Validation Error" box appeared, from the bad IP only.
            Assert.Equal(new[] { "Validation Error" }, refused);

            Find<ListBox>(_form, "listBoxClients").SelectedIndex = 0;
            // The message boxes from this dialog are not checked; only the final address reaches
            // the list.
            Modal("buttonEditClient", d =>
            {
                Find<TextBox>(d, "textBoxIpAddress").Text = "";
                Find<Button>(d, "buttonOK").PerformClick();
                Find<TextBox>(d, "textBoxIpAddress").Text = "10.0.0.1";
                Find<Button>(d, "buttonOK").PerformClick();
            });
            Assert.Equal(new[] { "10.0.0.1", "10.0.0.2" }, Saved().Clients.Select(c => c.Ip));

            Find<ListBox>(_form, "listBoxClients").SelectedIndex = 0;
            Click("buttonRemoveClient");
            var client = Saved().Clients.Single();
            Assert.Equal("10.0.0.2 s2", client.Ip + " " + client.Secret);
        }

        [Fact]
        public void StandardAndVendorAttributesAreAddedEditedAndRemoved()
        {
            Modal("buttonAddStandard", d =>
            {
                Find<ComboBox>(d, "comboBoxAttributeName").Text = "Session-Timeout";
                Find<ComboBox>(d, "comboBoxDataType").SelectedItem = "Integer";
                Find<TextBox>(d, "textBoxValue").Text = "3600";
                Find<Button>(d, "buttonOK").PerformClick();
            });
            Modal("buttonAddVendor", d =>
            {
                Find<TextBox>(d, "textBoxVendorId").Text = "9";
                Find<TextBox>(d, "textBoxVendorType").Text = "1";
                Find<TextBox>(d, "textBoxValue").Text = "shell:priv-lvl=15";
                Find<Button>(d, "buttonOK").PerformClick();
            });
            // The list holds Filter-Id from the file at 0, Session-Timeout at 1 and the new vendor
            // attribute at 2.
            Find<ListBox>(_form, "listBoxAttributes").SelectedIndex = 2;
            Modal("buttonEditAttribute", d =>
            {
                Find<TextBox>(d, "textBoxVendorType").Text = "2";
                Find<Button>(d, "buttonOK").PerformClick();
            });
            Find<ListBox>(_form, "listBoxAttributes").SelectedIndex = 0;
            // Removing index 0 drops Filter-Id and leaves two attributes.
            Click("buttonRemoveAttribute");

            var saved = Saved().CustomAttributes;
            Assert.Equal(2, saved.Count);
            // The test expects Session-Timeout to be saved as type 27 with its value and data
            // type.
            Assert.Equal("27 3600 Integer", saved[0].Type + " " + saved[0].Value + " " + saved[0].DataType);
            Assert.Equal("9/2 shell:priv-lvl=15", saved[1].VendorId + "/" + saved[1].VendorType + " " + saved[1].Value);
        }

        [Fact]
        public void IpWhitelistWritesClientListAndRefusesABadIp()
        {
            // The working directory is restored in the finally block, so any change the whitelist
            // dialog makes does not reach other tests.
            string cwd = Environment.CurrentDirectory;
            try
            {
                bool stayedOpen = false;
                Color marked = Color.Empty;
                Modal("buttonIpWhitelist", d =>
                {
                    // 300 is out of range for an IPv4 octet, so OK must keep the dialog open and
                    // mark the field red.
                    Find<TextBox>(d, "textBoxIP2").Text = "300.1.1.1";
                    Find<TextBox>(d, "textBoxSS2").Text = "s2";
                    Find<Button>(d, "buttonOK").PerformClick();
                    stayedOpen = d.DialogResult == DialogResult.None;
                    marked = Find<TextBox>(d, "textBoxIP2").ForeColor;
                });
                Assert.True(stayedOpen);
                Assert.Equal(Color.Red, marked);
                // The refused entry must not reach the file, which still has its single client.
                Assert.Single(ConfigurationReader.LoadConfiguration(_path, false).Clients);

                Modal("buttonIpWhitelist", d =>
                {
                    Find<TextBox>(d, "textBoxIP2").Text = "10.0.0.2";
                    Find<TextBox>(d, "textBoxSS2").Text = "s2";
                    Find<Button>(d, "buttonOK").PerformClick();
                });
                // The whitelist dialog writes the client to the file itself, and the main list is
                // refreshed to two entries.
                Assert.Equal(new[] { "127.0.0.1", "10.0.0.2" }, ConfigurationReader.LoadConfiguration(_path, false).Clients.Select(c => c.Ip));
                Assert.Equal(2, Find<ListBox>(_form, "listBoxClients").Items.Count);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
        }

        [Fact]
        public void TestChecksTheLoginAgainstTheAuthServerAndShowsErrors()
        {
            using (var server = new AuthServerFixture())
            {
                // The endpoint is the root of this test's own fixture, which is disposed at the
                // end of the using block.
                Set("comboBoxEndPoint", server.Root + "/");
                Set("textBoxLoginName", AuthServerFixture.LoginName);
                Set("textBoxLoginPw", AuthServerFixture.LoginKey);
                Click("buttonTest");
                Assert.Equal("Test succeeded: endpoint and login accepted", Find<TextBox>(_form, "tbxStatus").Text);

                Set("textBoxLoginPw", "wrong");
                Click("buttonTest");
                // A wrong key reaches the server and is refused with the error code the test
                // expects.
                Assert.StartsWith("Test failed: ErrorCode=9000", Find<TextBox>(_form, "tbxStatus").Text);
            }

            // FreePort gives a port with no listener, so the test fails with a refused connection
            // rather than a server error.
            Set("comboBoxEndPoint", "http://127.0.0.1:" + RadiusHost.FreePort() + "/AuthServerWCFService/SyleLioAuthServerWCFService.svc");
            Click("buttonTest");
            Assert.Equal("Test failed: Connection refused", Find<TextBox>(_form, "tbxStatus").Text);
        }
    }
}
