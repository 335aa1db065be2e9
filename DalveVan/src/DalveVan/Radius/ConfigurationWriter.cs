/*
 * Edits an existing config.xml in memory and writes it back, using the same XPath locations that
 * ConfigurationReader reads. Callers construct it with a path, call Load, apply any setters and
 * then call Save; setters called before a successful Load find no nodes and change nothing. Each
 * setter either assigns to an existing node or appends one under an existing parent, and never
 * creates missing ancestors. Secrets are encrypted with DpapiHelper when the document's
 * EncryptConfigSecrets flag, read at each call, allows it, and the client list and custom
 * attributes are rebuilt as a whole.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DalveVan.Radius
{
    /// <summary>
    /// Writes RADIUS configuration settings to config.xml in-place (modifies existing XML document).
    /// </summary>
    public class ConfigurationWriter
    {
        /// <summary>
        /// One document per writer: Load fills it, and every setter and Save act on it, so changes
        /// build up until Save.
        /// </summary>
        private readonly XmlDocument _doc;
        private readonly string _configFilePath;

        public ConfigurationWriter(string configFilePath)
        {
            // Only null is rejected; an empty or invalid path shows up later as a false result
            // from Load or Save.
            _configFilePath = configFilePath ?? throw new ArgumentNullException(nameof(configFilePath));
            _doc = new XmlDocument();
        }

        /// <summary>
        /// Loads the existing config.xml file for modification.
        /// </summary>
        public bool Load()
        {
            try
            {
                // Any load failure, such as a missing file or bad XML, returns false without
                // reporting the cause.
                _doc.Load(_configFilePath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Saves the modified configuration to disk.
        /// </summary>
        public bool Save()
        {
            try
            {
                // Creates the folder when needed, so a path under a ProgramData folder that does
                // not exist yet can still be saved.
                string directory = System.IO.Path.GetDirectoryName(_configFilePath);
                if (!string.IsNullOrEmpty(directory) && !System.IO.Directory.Exists(directory))
                    System.IO.Directory.CreateDirectory(directory);

                // Overwrites the file with the whole in-memory document; any exception, including
                // denied access, becomes false.
                _doc.Save(_configFilePath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the current XML document for direct manipulation if needed.
        /// </summary>
        public XmlDocument Document => _doc;

        /// <summary>
        /// Sets a string value for the specified XPath.
        /// </summary>
        public void SetStringValue(string xpath, string value, bool escapeXml = false)
        {
            // A missing node is created only when its parent already exists; otherwise the call
            // does nothing.
            var node = _doc.SelectSingleNode(xpath);
            if (node != null)
            {
                // InnerText escapes on save by itself; escapeXml escapes once more.
                node.InnerText = escapeXml ? EscapeXmlChars(value) : value;
            }
            else
            {
                CreateNodeFromXPath(xpath, escapeXml ? EscapeXmlChars(value) : value);
            }
        }

        /// <summary>
        /// Sets a string value only if it differs from the current value, so unchanged
        /// values leave the XML document untouched.
        /// </summary>
        public void SetStringValueIfChanged(string xpath, string value, bool escapeXml = false)
        {
            var node = _doc.SelectSingleNode(xpath);
            string escapedValue = escapeXml ? EscapeXmlChars(value) : value;

            if (node != null)
            {
                // The comparison is ordinal against the node's current text, so a value that
                // differs only in case or whitespace still replaces it.
                if (!node.InnerText.Equals(escapedValue))
                    node.InnerText = escapedValue;
            }
            else
            {
                CreateNodeFromXPath(xpath, escapedValue);
            }
        }

        /// <summary>
        /// Sets a boolean value for the specified XPath ("TRUE"/"FALSE").
        /// </summary>
        public void SetBoolValue(string xpath, bool value)
        {
            // Writes upper-case TRUE or FALSE, which ConfigurationReader reads back through
            // RadiusUtils.ParseBooleanValue.
            SetStringValue(xpath, value ? "TRUE" : "FALSE", escapeXml: false);
        }

        /// <summary>
        /// Sets an integer value for the specified XPath.
        /// </summary>
        public void SetIntValue(string xpath, int value)
        {
            // Example: 1812 is stored as the text 1812, which the reader's GetIntValue parses
            // back.
            SetStringValue(xpath, value.ToString(), escapeXml: false);
        }

        // --- Convenience methods for common settings ---

        public void SetServerEnabled(bool enabled)
        {
            SetBoolValue("/appSettings/radius/Enable", enabled);
        }

        public void SetEndPoint(string endpoint)
        {
            // The reader strips the service suffix on load, so writing back a value taken from
            // RadiusConfiguration stores the shortened form.
            SetStringValueIfChanged("/appSettings/Authserver/Remote/EndPoint", endpoint);
        }

        public void SetLoginCredentials(string loginName, string loginPw)
        {
            // LoginName is stored as given.
            SetStringValueIfChanged("/appSettings/Authserver/Remote/LoginName", loginName);

            // LoginPw is encrypted when the encryption flag is enabled.
            string pwValue = ShouldEncrypt() ? DpapiHelper.Encrypt(loginPw) : loginPw;
            // Always reassigned, even when unchanged; with encryption on, only the output of
            // DpapiHelper.Encrypt is stored.
            SetStringValue("/appSettings/Authserver/Remote/LoginPW", pwValue, escapeXml: false);
        }

        public void SetPort(int port)
        {
            SetIntValue("/appSettings/radius/Port", port);
        }

        public void SetTrace(bool enabled)
        {
            SetBoolValue("/appSettings/radius/Trace", enabled);
        }

        public void SetAllowSingleFactor(bool allowed)
        {
            SetBoolValue("/appSettings/radius/AllowSingleFactor", allowed);
        }

        public void SetUseUpn(bool useUpn)
        {
            SetBoolValue("/appSettings/radius/UseUpn", useUpn);
        }

        /// <summary>
        /// Sets the message authenticator validation option.
        /// </summary>
        public void SetValidateMessageAuthenticatorOption(string option)
        {
            SetStringValueIfChanged("/appSettings/radius/ValidateMessageAuthenticatorOption", option);
        }

        public void SetSecurityGroups(bool useSecurityGroups, string mfaGroup, string sfaGroup)
        {
            // The flag is always written; the two group names are changed only when they differ.
            SetBoolValue("/appSettings/radius/UseSecurityGroups", useSecurityGroups);
            SetStringValueIfChanged("/appSettings/radius/MfaSecurityGroup", mfaGroup);
            SetStringValueIfChanged("/appSettings/radius/SfaSecurityGroup", sfaGroup);
        }

        public void SetAllowedAuthMethods(bool allowOtp, bool allowCall, bool allowEmail,
            bool allowPushApp, bool autoSendPushAuth, bool allowPushVoice, bool allowSms, bool allowPushSms)
        {
            // SyleLioUseVerifyMethods is always written as FALSE.
            SetBoolValue("/appSettings/radius/SyleLioUseVerifyMethods", false);
            // Each method flag is written on every call, so the caller must pass the full set it
            // wants; there is no partial update.
            SetBoolValue("/appSettings/radius/AllowOtp", allowOtp);
            SetBoolValue("/appSettings/radius/AllowCall", allowCall);
            SetBoolValue("/appSettings/radius/AllowEmail", allowEmail);
            SetBoolValue("/appSettings/radius/AllowPushApp", allowPushApp);
            SetBoolValue("/appSettings/radius/AutoSendPushAuth", autoSendPushAuth);
            SetBoolValue("/appSettings/radius/AllowPushVoice", allowPushVoice);
            SetBoolValue("/appSettings/radius/AllowSMS", allowSms);
            SetBoolValue("/appSettings/radius/AllowPushSMS", allowPushSms);
        }

        public void SetRdGatewayMode(bool enabled)
        {
            SetBoolValue("/appSettings/radius/RDGatewayMode", enabled);
        }

        public void SetDirectoryAuth(string authType, string adDomain, string adLocalDomain)
        {
            // ADEnable is written before the domain check, so it is updated even for values that
            // change no domain.
            SetStringValue("/appSettings/radius/ADEnable", authType, escapeXml: false);

            // Only TRUE and LOCAL, in any case, update a domain node. LDAP, NONE, RADPROXY and
            // other values leave both domain nodes as they were, although the reader maps LDAP the
            // same way as TRUE.
            if (authType.Equals("TRUE", StringComparison.OrdinalIgnoreCase))
            {
                SetStringValueIfChanged("/appSettings/radius/ADDomain", adDomain);
            }
            else if (authType.Equals("LOCAL", StringComparison.OrdinalIgnoreCase))
            {
                SetStringValueIfChanged("/appSettings/radius/ADLocalDomain", adLocalDomain);
            }
        }

        public void SetRadiusProxy(string proxyIp, int proxyPort, string proxySecret)
        {
            SetStringValueIfChanged("/appSettings/radius/RadProxyIP", proxyIp);

            // A zero or negative port stores empty text, which the reader turns back into its
            // default of 0; for example, 1812 is stored as 1812, and 0 as an empty node.
            if (proxyPort > 0)
            {
                SetIntValue("/appSettings/radius/RadProxyPort", proxyPort);
            }
            else
            {
                SetStringValueIfChanged("/appSettings/radius/RadProxyPort", string.Empty);
            }

            // Encrypt proxy secret if the encryption flag is enabled
            string secretValue = ShouldEncrypt() ? DpapiHelper.Encrypt(proxySecret) : proxySecret;
            // The secret is encrypted when the flag allows it and is reassigned on every call.
            SetStringValue("/appSettings/radius/RadProxySecret", secretValue, escapeXml: false);
        }

        /// <summary>
        /// Replaces the entire client list in config.xml.
        /// </summary>
        public void SetClientList(List<ClientInfo> clients)
        {
            // Without an existing ClientList node, the list cannot be written and the call does
            // nothing.
            var clientListNode = _doc.SelectSingleNode("/appSettings/radius/ClientList");
            if (clientListNode == null)
                return;

            // Clear existing clients
            if (clientListNode.HasChildNodes)
                clientListNode.RemoveAll();

            // RemoveAll has already cleared the old entries and any attributes on ClientList, so a
            // null or empty list leaves an empty ClientList, which the reader loads as no clients.
            if (clients == null || clients.Count == 0)
                return;

            foreach (var client in clients)
            {
                // Clients without an IP are dropped; a null secret is stored as empty text,
                // encrypted when the flag is on.
                if (string.IsNullOrEmpty(client.Ip))
                    continue;

                var clientElement = _doc.CreateElement("Client");

                // SS (secret) element
                var ssElement = _doc.CreateElement("SS");
                string secretValue = client.Secret ?? string.Empty;
                // ShouldEncrypt is read again for each client but reads the same document node, so
                // all clients in one call are treated alike.
                ssElement.InnerText = ShouldEncrypt() ? DpapiHelper.Encrypt(secretValue) : secretValue;
                clientElement.AppendChild(ssElement);

                // IP element
                var ipElement = _doc.CreateElement("IP");
                // SS is appended before IP; the reader looks both up by element name, so their
                // order does not matter.
                ipElement.InnerText = client.Ip;
                clientElement.AppendChild(ipElement);

                clientListNode.AppendChild(clientElement);
            }
        }

        /// <summary>
        /// Sets custom RADIUS attributes, replacing any existing custom attributes.
        /// </summary>
        public void SetCustomAttributes(List<CustomRadiusAttribute> attributes)
        {
            // Without a radius node, no attributes are written.
            var radiusNode = _doc.SelectSingleNode("/appSettings/radius");
            if (radiusNode == null)
                return;

            // Remove existing CustomAttributes node
            var existing = _doc.SelectSingleNode("/appSettings/radius/CustomAttributes");
            // Only the first CustomAttributes element is removed, because SelectSingleNode returns
            // a single match.
            if (existing != null)
                radiusNode.RemoveChild(existing);

            // A null or empty list leaves the section removed, which the reader treats as no
            // custom attributes.
            if (attributes == null || attributes.Count == 0)
                return;

            var customAttrsNode = _doc.CreateElement("CustomAttributes");

            foreach (var attr in attributes)
            {
                if (attr.IsVendorSpecific)
                {
                    var vendorNode = _doc.CreateElement("VendorAttribute");
                    // Stored as decimal text, which ParseVendorAttribute reads back with
                    // int.TryParse and byte.TryParse.
                    vendorNode.SetAttribute("vendorId", attr.VendorId.ToString());
                    vendorNode.SetAttribute("vendorType", attr.VendorType.ToString());
                    vendorNode.SetAttribute("value", attr.Value);
                    vendorNode.SetAttribute("dataType", attr.DataType.ToString());
                    if (!string.IsNullOrEmpty(attr.Name))
                        vendorNode.SetAttribute("name", attr.Name);
                    customAttrsNode.AppendChild(vendorNode);
                }
                else
                {
                    var stdNode = _doc.CreateElement("Attribute");
                    // The type is written as a number even when it was configured by name, and the
                    // name attribute, when set, keeps the readable form. DataType is always
                    // written, so on reload it replaces the per-type default.
                    stdNode.SetAttribute("type", attr.Type.ToString());
                    stdNode.SetAttribute("value", attr.Value);
                    stdNode.SetAttribute("dataType", attr.DataType.ToString());
                    if (!string.IsNullOrEmpty(attr.Name))
                        stdNode.SetAttribute("name", attr.Name);
                    customAttrsNode.AppendChild(stdNode);
                }
            }

            // The rebuilt section is appended at the end of the radius node, not at the old
            // position.
            radiusNode.AppendChild(customAttrsNode);
        }

        /// <summary>
        /// Creates a new XML node from an XPath expression under its existing parent.
        /// Example: "/appSettings/radius/ClientList/ListenIPAddr" would create the node.
        /// </summary>
        private void CreateNodeFromXPath(string xpath, string value)
        {
            // Find the parent path and node name
            int lastSlash = xpath.LastIndexOf('/');
            // A slash at index 0, or none at all, means there is no parent path, as with
            // /appSettings, so nothing is created.
            if (lastSlash <= 0)
                return;

            // Example: /appSettings/radius/Foo gives the parent /appSettings/radius and the node
            // name Foo.
            string parentPath = xpath.Substring(0, lastSlash);
            string nodeName = xpath.Substring(lastSlash + 1);

            var parentNode = _doc.SelectSingleNode(parentPath);
            // Only one level is created; if the parent is missing too, the value is dropped
            // without notice.
            if (parentNode == null)
                return;

            // Created with an empty namespace URI.
            var newNode = _doc.CreateNode(XmlNodeType.Element, nodeName, "");
            newNode.InnerText = value;
            parentNode.AppendChild(newNode);
        }

        private bool ShouldEncrypt()
        {
            var flagNode = _doc.SelectSingleNode("/appSettings/radius/EncryptConfigSecrets");
            // An absent flag means encrypt, which matches the reader's default of true for
            // EncryptConfigSecrets.
            if (flagNode == null)
                return true; // Default to encrypting when flag doesn't exist

            return RadiusUtils.ParseBooleanValue(flagNode.InnerText);
        }

        /// <summary>
        /// Escapes XML special characters in a string value.
        /// </summary>
        private static string EscapeXmlChars(string value)
        {
            // Null and empty input are returned unchanged.
            if (string.IsNullOrEmpty(value))
                return value;

            // The ampersand is replaced first; replacing it later would also turn the & of the
            // entities added here into &amp;.
            return value
                .Replace("&", "&amp;")
                .Replace("<", "&lt;")
                .Replace(">", "&gt;")
                .Replace("\"", "&quot;")
                .Replace("'", "&apos;");
        }
    }
}
