/*
 * Locates config.xml, reads every RADIUS service setting from it into a RadiusConfiguration, and
 * maps a few of those string settings to enums. A caller gets a path from ResolveConfigFilePath,
 * which may first move a legacy file into the ProgramData location, and then passes that path to
 * LoadConfiguration. LoadConfiguration reads and parses the document under one static lock. It
 * fills the configuration through small typed getters that fall back to defaults for missing nodes
 * and can write each value to the trace file, with sensitive values masked. Client entries and
 * custom attributes are parsed into lists, and entries that fail validation are dropped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;

namespace DalveVan.Radius
{
    /// <summary>
    /// Pure configuration reading - reads config.xml without any service state.
    /// Loading is serialized via a lock.
    /// </summary>
    public static class ConfigurationReader
    {
        /// <summary>
        /// Shared by every LoadConfiguration call in the process, so only one thread loads and
        /// parses a file through that method at a time; LoadXmlDocument does not take it.
        /// </summary>
        private static readonly object _fileLock = new object();

        /// <summary>
        /// Resolves the full path to the config.xml file.
        ///
        /// Default: config.xml in the executing assembly's folder, when it exists.
        /// Otherwise falls back to %ProgramData%\SyleLioID\config.xml.
        /// </summary>
        /// <param name="configFileOverride">
        /// Explicit path overriding everything else.
        /// </param>
        /// <param name="performLegacyMigration">
        /// When true and no local config exists, an older config file is migrated to the
        /// fallback location before the path is returned.
        /// </param>
        public static string ResolveConfigFilePath(string configFileOverride = null, bool performLegacyMigration = true)
        {
            // A null or empty override is ignored, and resolution goes on to the local and
            // ProgramData candidates.
            if (!string.IsNullOrEmpty(configFileOverride))
                return configFileOverride;

            // When the assembly folder cannot be found, GetApplicationPath yields an empty string,
            // so this becomes the relative name config.xml, which is resolved against the current
            // directory.
            string localPath = Path.Combine(GetApplicationPath(), "config.xml");
            if (File.Exists(localPath))
                return localPath;

            // Reached only when no local file exists. This path is returned even if no file is
            // there, so callers must handle a missing file.
            string programDataPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "PelreZa", "config.xml");

            // No local config yet - carry an older config file across if one exists.
            if (performLegacyMigration)
                MigrateLegacyConfigFile(programDataPath);

            return programDataPath;
        }

        /// <summary>
        /// LastWriteTime of the config file.
        /// </summary>
        public static DateTime GetConfigFileLastModified(string configFilePath)
        {
            // File.GetLastWriteTime reports local time and, for a path that does not exist,
            // returns a fixed default time instead of throwing.
            return File.GetLastWriteTime(configFilePath);
        }

        /// <summary>
        /// One-time migration: copies %ProgramData%\SyleLio\config.xml to the given
        /// config file path (replacing any existing file there) and removes the old one.
        /// </summary>
        private static void MigrateLegacyConfigFile(string currentConfigFilePath)
        {
            // The legacy location sits under the same CommonApplicationData folder as the current
            // one and differs only in the subfolder name.
            string legacyPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "SyleLio", "config.xml");

            // After a successful migration the legacy file has been deleted, so later calls return
            // here and the migration runs only once.
            if (!File.Exists(legacyPath))
                return;

            RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                "Radius Service-found legacy configuration file:" + currentConfigFilePath + ". Copying it for legacy....",
                EventLogEntryType.Information, 2, 1);

            try
            {
                // On a fresh install the target folder may not exist yet, and File.Copy would fail
                // without it.
                string directory = Path.GetDirectoryName(currentConfigFilePath);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                // File.Copy without the overwrite flag throws when the target exists, so any
                // existing target is removed first and the legacy content replaces it.
                if (File.Exists(currentConfigFilePath))
                    File.Delete(currentConfigFilePath);

                File.Copy(legacyPath, currentConfigFilePath);
                // The legacy file is removed only after the copy has succeeded. If the copy
                // throws, the catch below runs and the legacy file stays in place.
                File.Delete(legacyPath);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so ResolveConfigFilePath still returns the
                // ProgramData path when the migration fails.
                RadiusUtils.WriteLogEntry(RadiusUtils.GetEventSourceName(),
                    "Radius Service-Could not copy file:" + legacyPath + " to " + currentConfigFilePath + ". Error=" + ex.Message,
                    EventLogEntryType.Error, 2, 1);
            }
        }

        /// <summary>
        /// Loads configuration from the specified file path.
        /// </summary>
        /// <param name="configFilePath">Full path to config.xml</param>
        /// <param name="enableTracing">Whether to trace parameter reads</param>
        public static RadiusConfiguration LoadConfiguration(string configFilePath, bool enableTracing = true)
        {
            // Returned in every case; callers check LoadedSuccessfully and ErrorMessage rather
            // than catching exceptions.
            var config = new RadiusConfiguration();

            // Use a lock to prevent concurrent file access.
            lock (_fileLock)
            {
                var xmlDoc = new XmlDocument();
                try
                {
                    // XmlDocument.Load throws for a missing file, an access error or malformed
                    // XML. Each of these ends in the early return below, with only the two error
                    // fields set.
                    xmlDoc.Load(configFilePath);
                }
                catch (Exception ex)
                {
                    config.LoadedSuccessfully = false;
                    config.ErrorMessage = $"Error loading {configFilePath}: {ex.Message}";
                    return config;
                }

                // If something fails part-way through this block, the properties read so far stay
                // set, LoadedSuccessfully is false and the parse error message is stored.
                try
                {
                    // Read all parameters from config
                    config.IsServerEnabled = GetBoolValue(xmlDoc, "/appSettings/radius/Enable", enableTracing);
                    config.SyleLioEndPoint = GetStringValue(xmlDoc, "/appSettings/Authserver/Remote/EndPoint", enableTracing);
                    if (!string.IsNullOrWhiteSpace(config.SyleLioEndPoint))
                    {
                        // Removes every occurrence of the service path suffix and keeps the text
                        // that precedes it; a value without the suffix is left unchanged.
                        config.SyleLioEndPoint = config.SyleLioEndPoint.Replace(
                            "AuthServerWCFService/SyleLioAuthServerWCFService.svc", "");
                    }
                    // Sensitive values are masked only in the trace output; the returned value is
                    // the full text.
                    config.LoginName = GetStringValue(xmlDoc, "/appSettings/Authserver/Remote/LoginName", enableTracing, isSensitive: true);
                    // The stored text always goes through DpapiHelper.Decrypt, which pairs with
                    // ConfigurationWriter encrypting it when EncryptConfigSecrets is on; a missing
                    // node passes an empty string.
                    config.LoginPw = DpapiHelper.Decrypt(GetStringValue(xmlDoc, "/appSettings/Authserver/Remote/LoginPW", enableTracing, isSensitive: true));
                    config.SyleLioEndPointBinding = GetStringValue(xmlDoc, "/appSettings/Authserver/Remote/Binding", enableTracing);
                    config.RadiusProxyIp = GetStringValue(xmlDoc, "/appSettings/radius/RadProxyIP", enableTracing);
                    config.RadiusProxySecret = DpapiHelper.Decrypt(GetStringValue(xmlDoc, "/appSettings/radius/RadProxySecret", enableTracing, isSensitive: true));
                    // Missing, empty or non-numeric port text gives 0, which is also what the
                    // writer's empty RadProxyPort node reads back as.
                    config.RadiusProxyPort = GetIntValue(xmlDoc, "/appSettings/radius/RadProxyPort", 0, enableTracing);
                    config.OutboundHttpConnections = GetIntValue(xmlDoc, "/appSettings/radius/OutboundHttpConnections", 0, enableTracing);
                    config.PushRelyingParty = GetStringValue(xmlDoc, "/appSettings/radius/PushRelyingParty", enableTracing);
                    config.PushAction = GetStringValue(xmlDoc, "/appSettings/radius/PushAction", enableTracing);
                    config.PushAppName = GetStringValue(xmlDoc, "/appSettings/radius/PushAppName", enableTracing);
                    config.AutoSendPushAuth = GetBoolValue(xmlDoc, "/appSettings/radius/AutoSendPushAuth", enableTracing);
                    config.RdGatewayMode = GetBoolValue(xmlDoc, "/appSettings/radius/RDGatewayMode", enableTracing);
                    config.UseSecurityGroups = GetBoolValue(xmlDoc, "/appSettings/radius/UseSecurityGroups", enableTracing);
                    config.MfaSecurityGroup = GetStringValue(xmlDoc, "/appSettings/radius/MfaSecurityGroup", enableTracing);
                    config.SfaSecurityGroup = GetStringValue(xmlDoc, "/appSettings/radius/SfaSecurityGroup", enableTracing);
                    config.AllowSingleFactor = GetBoolValue(xmlDoc, "/appSettings/radius/AllowSingleFactor", enableTracing);
                    config.EnforceLocalPolicies = GetBoolValue(xmlDoc, "/appSettings/radius/EnforceLocalPolicies", enableTracing);
                    config.UseOldStylePasswordOtp = GetBoolValue(xmlDoc, "/appSettings/radius/UseOldStylePasswordOtp", enableTracing);
                    // One of two booleans in this method that default to true when their node is
                    // absent; the other is EncryptConfigSecrets.
                    config.SendServiceTypeAdministrativeStateOnAccessAccept = GetBoolValue(xmlDoc, "/appSettings/radius/SendServiceType_AdministrativeStateOnAccessAccept", enableTracing, defaultValue: true);
                    config.ValidateMessageAuthenticatorOption = GetStringValue(xmlDoc, "/appSettings/radius/ValidateMessageAuthenticatorOption", enableTracing);
                    // A missing or empty option becomes Optional, so a blank value does not count
                    // as Ignore in the derivation below.
                    if (string.IsNullOrEmpty(config.ValidateMessageAuthenticatorOption))
                        config.ValidateMessageAuthenticatorOption = "Optional";

                    // SetMessageAuthenticator - derived from ValidateMessageAuthenticatorOption by default,
                    // but can be explicitly overridden by a separate SetMessageAuthenticator node.
                    config.SetMessageAuthenticator = !string.Equals(config.ValidateMessageAuthenticatorOption, "Ignore", StringComparison.OrdinalIgnoreCase);
                    // Example: option Ignore with no override node gives false, and option
                    // Mandatory or Optional gives true. When an explicit SetMessageAuthenticator
                    // node exists, its parsed value replaces either result, so the node's
                    // presence, not its content, decides whether the derived value is kept.
                    var setMessageAuthenticatorNode = xmlDoc.SelectSingleNode("/appSettings/radius/SetMessageAuthenticator");
                    if (setMessageAuthenticatorNode != null)
                    {
                        // An empty node still counts as present and overrides the derived value
                        // with whatever ParseBooleanValue returns for empty text.
                        config.SetMessageAuthenticator = RadiusUtils.ParseBooleanValue(setMessageAuthenticatorNode.InnerText);
                        if (enableTracing)
                            RadiusUtils.WriteTraceFile("Reading Parameter: SetMessageAuthenticator = " + setMessageAuthenticatorNode.InnerText.ToUpper() + ". Overriding implied value from ValidateMessageAuthenticatorOption");
                    }

                    config.UseUpn = GetBoolValue(xmlDoc, "/appSettings/radius/UseUpn", enableTracing);
                    config.PasswordResetAllowed = GetBoolValue(xmlDoc, "/appSettings/radius/PasswordResetAllowed", enableTracing);
                    config.SyleLioUseVerifyMethods = GetBoolValue(xmlDoc, "/appSettings/radius/SyleLioUseVerifyMethods", enableTracing);
                    config.AllowOtp = GetBoolValue(xmlDoc, "/appSettings/radius/AllowOtp", enableTracing);
                    config.AllowCall = GetBoolValue(xmlDoc, "/appSettings/radius/AllowCall", enableTracing);
                    config.AllowEmail = GetBoolValue(xmlDoc, "/appSettings/radius/AllowEmail", enableTracing);
                    config.AllowPushApp = GetBoolValue(xmlDoc, "/appSettings/radius/AllowPushApp", enableTracing);
                    config.AllowPushVoice = GetBoolValue(xmlDoc, "/appSettings/radius/AllowPushVoice", enableTracing);
                    config.AllowSms = GetBoolValue(xmlDoc, "/appSettings/radius/AllowSMS", enableTracing);
                    config.AllowPushSms = GetBoolValue(xmlDoc, "/appSettings/radius/AllowPushSMS", enableTracing);

                    // Port defaults to -1 when missing or not an integer, a value that matches no
                    // valid port. SendTimeout defaults to 5000 and ReceiveTimeout to 0.
                    config.Port = GetIntValue(xmlDoc, "/appSettings/radius/Port", -1, enableTracing);
                    config.SendTimeout = GetIntValue(xmlDoc, "/appSettings/radius/SendTimeout", 5000, enableTracing);
                    config.ReceiveTimeout = GetIntValue(xmlDoc, "/appSettings/radius/ReceiveTimeout", 0, enableTracing);
                    config.Trace = GetBoolValue(xmlDoc, "/appSettings/radius/Trace", enableTracing);
                    // Defaults to true when absent, matching ConfigurationWriter.ShouldEncrypt.
                    // The secret reads above call Decrypt whatever this flag says.
                    config.EncryptConfigSecrets = GetBoolValue(xmlDoc, "/appSettings/radius/EncryptConfigSecrets", enableTracing, defaultValue: true);
                    // ADEnable is kept as raw text. ParseDirectoryAuthType turns it into an enum,
                    // and GetEffectiveAdDomain uses it to choose between the two domain values.
                    config.ADEnable = GetStringValue(xmlDoc, "/appSettings/radius/ADEnable", enableTracing);
                    config.ADDomain = GetStringValue(xmlDoc, "/appSettings/radius/ADDomain", enableTracing);
                    config.ADLocalDomain = GetStringValue(xmlDoc, "/appSettings/radius/ADLocalDomain", enableTracing);

                    // Load client list
                    config.Clients = LoadClientList(xmlDoc, enableTracing);

                    // Load custom RADIUS attributes
                    config.CustomAttributes = LoadCustomAttributes(xmlDoc, enableTracing);

                    // Set only once every setting, client and custom attribute has been read
                    // without an exception.
                    config.LoadedSuccessfully = true;
                }
                catch (Exception ex)
                {
                    config.LoadedSuccessfully = false;
                    config.ErrorMessage = $"Error parsing configuration: {ex.Message}";
                }
            }

            // Each call builds a new object, so the caller is the only holder of the returned
            // configuration.
            return config;
        }

        /// <summary>
        /// Loads the raw XmlDocument, or returns null if it cannot be loaded.
        /// </summary>
        public static XmlDocument LoadXmlDocument(string configFilePath)
        {
            // Unlike LoadConfiguration, this takes no file lock and does not report why loading
            // failed; any exception yields null.
            var xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(configFilePath);
                return xmlDoc;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the folder of the executing assembly.
        /// </summary>
        private static string GetApplicationPath()
        {
            // A null directory becomes an empty string, which ResolveConfigFilePath then combines
            // into a relative file name.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty;
        }

        private static string GetStringValue(XmlDocument doc, string xpath, bool enableTracing, bool isSensitive = false)
        {
            // A missing node gives an empty string, never null, so callers can test the result
            // with IsNullOrEmpty alone.
            var node = doc.SelectSingleNode(xpath);
            if (node == null)
                return string.Empty;

            string value = node.InnerText?.Trim() ?? string.Empty;
            // Empty values are not traced, so a node that exists but is blank leaves no trace
            // line.
            if (enableTracing && !string.IsNullOrEmpty(value))
            {
                // The mask length passed is a third of the value length, rounded down; for
                // example, a 10-character secret passes 3 to MaskField.
                string traceValue = isSensitive
                    ? RadiusUtils.MaskField(value, value.Length / 3, '*')
                    : value;
                // Only the last XPath segment is logged; for example,
                // /appSettings/Authserver/Remote/LoginPW is traced as LoginPW.
                RadiusUtils.WriteTraceFile($"Reading Parameter: {GetParameterName(xpath)} = {traceValue}");
            }
            return value;
        }

        private static bool GetBoolValue(XmlDocument doc, string xpath, bool enableTracing, bool defaultValue = false)
        {
            var node = doc.SelectSingleNode(xpath);
            // Only a missing node falls back to the default; an empty node is still passed to
            // ParseBooleanValue.
            if (node == null)
                return defaultValue;

            bool value = RadiusUtils.ParseBooleanValue(node.InnerText);
            // The trace shows the raw node text upper-cased, not the parsed boolean, and it is
            // written even when the text is blank.
            if (enableTracing)
                RadiusUtils.WriteTraceFile($"Reading Parameter: {GetParameterName(xpath)} = {node.InnerText.ToUpper()}");
            return value;
        }

        private static int GetIntValue(XmlDocument doc, string xpath, int defaultValue, bool enableTracing)
        {
            var node = doc.SelectSingleNode(xpath);
            // A missing node, empty text and text that int.TryParse rejects all give the default.
            // For example, Port text abc yields -1 and, unlike a valid number, writes no trace
            // line.
            if (node == null || string.IsNullOrEmpty(node.InnerText))
                return defaultValue;

            // With its default style, int.TryParse accepts surrounding whitespace and a leading
            // sign but no separators or decimals, so 5000.0 falls back to the default.
            if (int.TryParse(node.InnerText, out int value))
            {
                if (enableTracing)
                    RadiusUtils.WriteTraceFile($"Reading Parameter: {GetParameterName(xpath)} = {value}");
                return value;
            }

            return defaultValue;
        }

        private static string GetParameterName(string xpath)
        {
            int lastSlash = xpath.LastIndexOf('/');
            // Returns the text after the last slash, or the whole string when it contains no
            // slash.
            return lastSlash >= 0 ? xpath.Substring(lastSlash + 1) : xpath;
        }

        private static List<ClientInfo> LoadClientList(XmlDocument doc, bool enableTracing)
        {
            var clients = new List<ClientInfo>();

            var clientListNode = doc.SelectSingleNode("/appSettings/radius/ClientList");
            // A ClientList with no children, or no ClientList at all, gives an empty list rather
            // than null.
            if (clientListNode == null || !clientListNode.HasChildNodes)
                return clients;

            var clientNodes = doc.SelectNodes("/appSettings/radius/ClientList/Client");
            if (clientNodes == null)
                return clients;

            // Counts only the clients actually added, so skipped empty Client elements leave no
            // gaps in the traced indexes.
            short clientCount = 0;
            foreach (XmlNode clientNode in clientNodes)
            {
                // A Client element with no children at all is skipped. One that has children but
                // lacks IP or SS is kept, with an empty string for the missing part.
                if (!clientNode.HasChildNodes)
                    continue;

                string ip = clientNode.SelectSingleNode("IP")?.InnerText?.Trim() ?? string.Empty;
                // The secret is decrypted before it is masked, so the trace shows a masked form of
                // the decrypted value.
                string secret = DpapiHelper.Decrypt(clientNode.SelectSingleNode("SS")?.InnerText?.Trim() ?? string.Empty);

                if (enableTracing)
                {
                    string maskedSecret = !string.IsNullOrEmpty(secret) ? RadiusUtils.MaskField(secret, secret.Length / 3, '*') : string.Empty;
                    RadiusUtils.WriteTraceFile("Reading Parameter: SS = " + maskedSecret);
                    RadiusUtils.WriteTraceFile($"Reading Parameter: Client IP[{clientCount}] = {ip}");
                }

                // Clients keep their document order, and duplicate IP entries are each added as
                // separate clients.
                clients.Add(new ClientInfo(ip, secret, 0));
                clientCount++;
            }

            return clients;
        }

        /// <summary>
        /// Loads custom RADIUS attributes from config.xml
        /// </summary>
        private static List<CustomRadiusAttribute> LoadCustomAttributes(XmlDocument doc, bool enableTracing)
        {
            var attributes = new List<CustomRadiusAttribute>();

            // Load standard attributes
            var standardNodes = doc.SelectNodes("/appSettings/radius/CustomAttributes/Attribute");
            // All standard attributes are added before any vendor attributes, however the two
            // kinds are interleaved in the file; within each group, document order is kept.
            if (standardNodes != null)
            {
                foreach (XmlNode node in standardNodes)
                {
                    var attr = ParseStandardAttribute(node, enableTracing);
                    // A null result means the node failed validation and has already been traced
                    // as skipped.
                    if (attr != null)
                        attributes.Add(attr);
                }
            }

            // Load vendor-specific attributes
            var vendorNodes = doc.SelectNodes("/appSettings/radius/CustomAttributes/VendorAttribute");
            if (vendorNodes != null)
            {
                foreach (XmlNode node in vendorNodes)
                {
                    var attr = ParseVendorAttribute(node, enableTracing);
                    if (attr != null)
                        attributes.Add(attr);
                }
            }

            // The count line is left out when nothing was loaded.
            if (enableTracing && attributes.Count > 0)
                RadiusUtils.WriteTraceFile($"Loaded {attributes.Count} custom RADIUS attribute(s)");

            return attributes;
        }

        /// <summary>
        /// Parses a standard (non-vendor-specific) custom attribute from XML node
        /// </summary>
        private static CustomRadiusAttribute ParseStandardAttribute(XmlNode node, bool enableTracing)
        {
            string typeStr = node.Attributes?["type"]?.Value;
            string value = node.Attributes?["value"]?.Value;
            string name = node.Attributes?["name"]?.Value ?? string.Empty;
            string dataTypeStr = node.Attributes?["dataType"]?.Value;

            // Both type and value are required; name and dataType are optional.
            if (string.IsNullOrEmpty(typeStr) || string.IsNullOrEmpty(value))
            {
                if (enableTracing)
                    RadiusUtils.WriteTraceFile("Skipping custom attribute: missing required 'type' or 'value' attribute");
                return null;
            }

            // Parse type - can be a byte OR attribute name (e.g., "Service-Type", "Filter-Id")
            byte typeByte;
            CustomRadiusAttribute.AttributeDataType defaultDataType = CustomRadiusAttribute.AttributeDataType.String;
            bool isInternalOnly = false;

            // byte.TryParse accepts only 0 through 255, so text such as 300 or -1 is not numeric
            // here and is then tried as an attribute name.
            if (!byte.TryParse(typeStr, out typeByte))
            {
                // Not a numeric type - check if it's a known attribute name
                if (CustomRadiusAttribute.TryGetAttributeInfo(typeStr, out typeByte, out defaultDataType, out isInternalOnly))
                {
                    // Successfully resolved attribute name to type
                    if (enableTracing)
                        RadiusUtils.WriteTraceFile($"Resolved attribute name '{typeStr}' to type {typeByte}");

                    // Apply the name if not explicitly specified
                    if (string.IsNullOrEmpty(name))
                        name = typeStr; // Use the original name from config
                }
                else
                {
                    // Unknown attribute name or invalid numeric type
                    if (enableTracing)
                        RadiusUtils.WriteTraceFile($"Skipping custom attribute: unknown attribute type or name '{typeStr}'. " +
                            "Use a numeric type (1-255) or a standard RADIUS attribute name (e.g., 'Service-Type', 'Filter-Id').");
                    // Names unknown to CustomRadiusAttribute drop the entry instead of raising an
                    // error, so a misspelt name shows up only in the trace.
                    return null;
                }
            }
            else
            {
                // Check if this type is in our info dictionary
                isInternalOnly = CustomRadiusAttribute.IsInternalOnlyType(typeByte);
                // A numeric type gets its default data type and internal-only flag from
                // CustomRadiusAttribute as well, so a number and its equivalent name are checked
                // the same way.
                defaultDataType = CustomRadiusAttribute.GetDefaultDataType(typeByte);
            }

            // Check if attribute is marked as internal-only
            if (isInternalOnly)
            {
                if (enableTracing)
                    RadiusUtils.WriteTraceFile($"Skipping custom attribute type {typeByte} ({name}): this attribute is handled internally by the RADIUS server and cannot be set via custom attributes.");
                // Internal-only types are rejected whether they are given as a number or as a
                // name.
                return null;
            }

            // Use explicit dataType from XML if provided, otherwise use default from info dictionary
            var finalDataType = string.IsNullOrEmpty(dataTypeStr) ? defaultDataType : ParseAttributeDataType(dataTypeStr);

            // An explicit dataType always wins, even an unrecognised one, which
            // ParseAttributeDataType turns into String rather than the type's default. Only a
            // missing or empty dataType uses the default.
            var attr = new CustomRadiusAttribute
            {
                Type = typeByte,
                Name = name,
                Value = value,
                DataType = finalDataType
            };

            // The trace marks the data type with (default) when no dataType attribute was given.
            if (enableTracing)
                RadiusUtils.WriteTraceFile($"Reading Custom Attribute: type={attr.Type} name={attr.Name} value={attr.Value} dataType={attr.DataType}{(string.IsNullOrEmpty(dataTypeStr) ? " (default)" : "")}");

            return attr;
        }

        /// <summary>
        /// Parses a vendor-specific attribute from XML node
        /// </summary>
        private static CustomRadiusAttribute ParseVendorAttribute(XmlNode node, bool enableTracing)
        {
            string vendorIdStr = node.Attributes?["vendorId"]?.Value;
            string vendorTypeStr = node.Attributes?["vendorType"]?.Value;
            string value = node.Attributes?["value"]?.Value;
            string name = node.Attributes?["name"]?.Value ?? string.Empty;
            string dataTypeStr = node.Attributes?["dataType"]?.Value;

            // vendorId, vendorType and value must all be present; name and dataType are optional.
            if (string.IsNullOrEmpty(vendorIdStr) || string.IsNullOrEmpty(vendorTypeStr) || string.IsNullOrEmpty(value))
            {
                if (enableTracing)
                    RadiusUtils.WriteTraceFile("Skipping vendor attribute: missing required 'vendorId', 'vendorType', or 'value' attribute");
                return null;
            }

            // vendorId accepts any Int32, including negative values, while vendorType must fit a
            // byte; for example, vendorType 256 drops the whole entry.
            if (!int.TryParse(vendorIdStr, out int vendorId) || !byte.TryParse(vendorTypeStr, out byte vendorType))
            {
                if (enableTracing)
                    RadiusUtils.WriteTraceFile($"Skipping vendor attribute: invalid vendorId '{vendorIdStr}' or vendorType '{vendorTypeStr}'");
                return null;
            }

            // The outer type is fixed to Vendor_Specific, and the vendor number and sub-type are
            // carried in their own properties. Without a dataType the value type is String,
            // because there is no per-vendor default.
            var attr = new CustomRadiusAttribute
            {
                Type = (byte)RadiusMessage.RequestResponseAttributeType.Vendor_Specific,
                VendorId = vendorId,
                VendorType = vendorType,
                Name = name,
                Value = value,
                DataType = ParseAttributeDataType(dataTypeStr)
            };

            if (enableTracing)
                RadiusUtils.WriteTraceFile($"Reading Vendor Attribute: vendorId={attr.VendorId} vendorType={attr.VendorType} name={attr.Name} value={attr.Value} dataType={attr.DataType}");

            return attr;
        }

        private static CustomRadiusAttribute.AttributeDataType ParseAttributeDataType(string value)
        {
            // Matching is case-insensitive through ToLower, and null, empty or unknown text falls
            // to String. The writer stores DataType.ToString(); for example, IPv4 lower-cases to
            // ipv4 and reads back as the same member.
            switch (value?.ToLower())
            {
                case "integer":
                    return CustomRadiusAttribute.AttributeDataType.Integer;
                case "ipv4":
                    return CustomRadiusAttribute.AttributeDataType.IPv4;
                case "octets":
                    return CustomRadiusAttribute.AttributeDataType.Octets;
                case "string":
                default:
                    return CustomRadiusAttribute.AttributeDataType.String;
            }
        }

        /// <summary>
        /// Maps an ADEnable string to the DirectoryAuthenticationType enum
        /// </summary>
        public static RadiusServerParams.DirectoryAuthenticationType ParseDirectoryAuthType(string value)
        {
            // ToUpper runs before Trim, and null becomes empty. Any value not listed below,
            // including empty, maps to SyleLio. Example: ' ldap ' gives AdLdap, and 'Local' gives
            // Ad.
            string upper = value?.ToUpper().Trim() ?? string.Empty;

            if (upper.Equals("TRUE") || upper.Equals("LDAP"))
                return RadiusServerParams.DirectoryAuthenticationType.AdLdap;
            if (upper.Equals("NONE"))
                return RadiusServerParams.DirectoryAuthenticationType.None;
            if (upper.Equals("LOCAL"))
                return RadiusServerParams.DirectoryAuthenticationType.Ad;
            if (upper.Equals("RADPROXY"))
                return RadiusServerParams.DirectoryAuthenticationType.RadProxy;

            // Default to SyleLio if no valid value
            return RadiusServerParams.DirectoryAuthenticationType.SyleLio;
        }

        /// <summary>
        /// Maps a ValidateMessageAuthenticatorOption string to the enum
        /// </summary>
        public static RadiusServerParams.ValidateMessageAuthenticatorOptions ParseMessageAuthenticatorOption(string value)
        {
            string upper = value?.ToUpper().Trim() ?? string.Empty;

            if (upper.Equals("IGNORE"))
                return RadiusServerParams.ValidateMessageAuthenticatorOptions.Ignore;
            // The digit 1 is an alias for Mandatory; any other text, including 0 and Optional,
            // gives Optional.
            if (upper.Equals("MANDATORY") || upper.Equals("1"))
                return RadiusServerParams.ValidateMessageAuthenticatorOptions.Mandatory;

            // Default is Optional
            return RadiusServerParams.ValidateMessageAuthenticatorOptions.Optional;
        }

        /// <summary>
        /// Gets the effective AD domain based on the configured auth type
        /// </summary>
        public static string GetEffectiveAdDomain(RadiusConfiguration config)
        {
            // Only LOCAL, which maps to Ad, selects ADLocalDomain; every other value, including
            // NONE and RADPROXY, returns ADDomain.
            var authType = ParseDirectoryAuthType(config.ADEnable);
            return authType == RadiusServerParams.DirectoryAuthenticationType.Ad
                ? config.ADLocalDomain
                : config.ADDomain;
        }
    }
}
