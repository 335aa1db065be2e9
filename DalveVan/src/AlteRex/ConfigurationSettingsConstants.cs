/*
 * Holds the file name, folder names and XPath expressions that both proxy and server code use to
 * find settings in the XML configuration file, so both sides read the same layout. Every element
 * path is absolute and starts at /appSettings. Most server options sit under /appSettings/radius,
 * remote auth server details under /appSettings/Authserver/Remote, and the agent switches under
 * /appSettings/adagent. Because these are const fields, each value is compiled into every assembly
 * that uses it, so a changed value only takes effect in code rebuilt against it.
 */
namespace AlteRex
{
    /// <summary>
    /// Shared configuration file constants used by both proxy and server code.
    /// </summary>
    public static class ConfigurationSettingsConstants
    {
        /// <summary>
        /// File name only, with no folder part.
        /// </summary>
        public const string ConfigFileName = "config.xml";

        /// <summary>
        /// Canonical folder name for PelreZa configuration.
        /// </summary>
        public const string CurrentConfigFolder = "PelreZa";

        /// <summary>
        /// Legacy folder name used by earlier releases.
        /// </summary>
        public const string LegacyConfigFolder = "SyleLio";

        /// <summary>
        /// Each expression begins with a slash, so under XPath rules it selects from the document
        /// root whatever node it is evaluated against. XPath is case-sensitive, so the mixed casing
        /// (Authserver, RDGatewayMode, AllowSMS) must match the element names in the file exactly.
        /// </summary>
        public const string XPathRoot = "/appSettings";
        public const string XPathRadius = "/appSettings/radius";
        public const string XPathAuthServerRemote = "/appSettings/Authserver/Remote";
        public const string XPathAuthServerLocal = "/appSettings/Authserver/Local";
        /// <summary>
        /// ClientList is the container element. XPathClientListClient selects every Client element
        /// inside it, so a caller iterating the result gets one node per configured client.
        /// </summary>
        public const string XPathClientList = "/appSettings/radius/ClientList";
        public const string XPathClientListClient = "/appSettings/radius/ClientList/Client";

        /// <summary>
        /// Single settings, each selecting one element by name directly beneath
        /// /appSettings/radius.
        /// </summary>
        public const string XPathEnable = "/appSettings/radius/Enable";
        public const string XPathPort = "/appSettings/radius/Port";
        public const string XPathTrace = "/appSettings/radius/Trace";
        public const string XPathSendTimeout = "/appSettings/radius/SendTimeout";
        public const string XPathReceiveTimeout = "/appSettings/radius/ReceiveTimeout";
        public const string XPathOutboundHttpConnections = "/appSettings/radius/OutboundHttpConnections";
        public const string XPathADEnable = "/appSettings/radius/ADEnable";
        public const string XPathADDomain = "/appSettings/radius/ADDomain";
        public const string XPathADLocalDomain = "/appSettings/radius/ADLocalDomain";
        public const string XPathAllowSingleFactor = "/appSettings/radius/AllowSingleFactor";
        public const string XPathUseUpn = "/appSettings/radius/UseUpn";
        public const string XPathPasswordResetAllowed = "/appSettings/radius/PasswordResetAllowed";
        public const string XPathEnforceLocalPolicies = "/appSettings/radius/EnforceLocalPolicies";
        public const string XPathUseOldStylePasswordOtp = "/appSettings/radius/UseOldStylePasswordOtp";
        public const string XPathUseSecurityGroups = "/appSettings/radius/UseSecurityGroups";
        public const string XPathMfaSecurityGroup = "/appSettings/radius/MfaSecurityGroup";
        public const string XPathSfaSecurityGroup = "/appSettings/radius/SfaSecurityGroup";
        public const string XPathPushRelyingParty = "/appSettings/radius/PushRelyingParty";
        public const string XPathPushAction = "/appSettings/radius/PushAction";
        public const string XPathPushAppName = "/appSettings/radius/PushAppName";
        public const string XPathAutoSendPushAuth = "/appSettings/radius/AutoSendPushAuth";
        public const string XPathRdGatewayMode = "/appSettings/radius/RDGatewayMode";
        public const string XPathSyleLioUseVerifyMethods = "/appSettings/radius/SyleLioUseVerifyMethods";
        public const string XPathAllowOtp = "/appSettings/radius/AllowOtp";
        public const string XPathAllowCall = "/appSettings/radius/AllowCall";
        public const string XPathAllowEmail = "/appSettings/radius/AllowEmail";
        public const string XPathAllowPushApp = "/appSettings/radius/AllowPushApp";
        public const string XPathAllowPushVoice = "/appSettings/radius/AllowPushVoice";
        public const string XPathAllowSms = "/appSettings/radius/AllowSMS";
        public const string XPathAllowPushSms = "/appSettings/radius/AllowPushSMS";
        public const string XPathValidateMessageAuthenticatorOption = "/appSettings/radius/ValidateMessageAuthenticatorOption";
        public const string XPathSetMessageAuthenticator = "/appSettings/radius/SetMessageAuthenticator";
        /// <summary>
        /// The underscore is part of the element name and must appear exactly so in the XML.
        /// </summary>
        public const string XPathSendServiceTypeAdministrativeStateOnAccessAccept = "/appSettings/radius/SendServiceType_AdministrativeStateOnAccessAccept";
        public const string XPathRadProxyIP = "/appSettings/radius/RadProxyIP";
        public const string XPathRadProxyPort = "/appSettings/radius/RadProxyPort";
        public const string XPathRadProxySecret = "/appSettings/radius/RadProxySecret";
        /// <summary>
        /// These four sit under Authserver/Remote, a sibling branch of the radius element, not
        /// beneath it.
        /// </summary>
        public const string XPathEndPoint = "/appSettings/Authserver/Remote/EndPoint";
        public const string XPathLoginName = "/appSettings/Authserver/Remote/LoginName";
        public const string XPathLoginPW = "/appSettings/Authserver/Remote/LoginPW";
        public const string XPathBinding = "/appSettings/Authserver/Remote/Binding";

        /// <summary>
        /// Plain element names, not XPath paths. They are meant to be looked up relative to each
        /// Client node selected by XPathClientListClient, so they carry no leading slash.
        /// </summary>
        public const string ClientElementIP = "IP";
        public const string ClientElementSS = "SS";
        public const string ClientElementLN = "LN";
        public const string ClientElementLP = "LP";

        public const string XPathEncryptConfigSecrets = "/appSettings/radius/EncryptConfigSecrets";

        /// <summary>
        /// adagent is a separate branch directly under /appSettings, outside the radius element.
        /// </summary>
        public const string XPathAdAgentEnable = "/appSettings/adagent/Enable";
        public const string XPathAdAgentMode = "/appSettings/adagent/Mode";

        /// <summary>
        /// CustomAttributes is the container. Attribute and VendorAttribute select its two kinds of
        /// child element, so one query returns every entry of one kind.
        /// </summary>
        public const string XPathCustomAttributes = "/appSettings/radius/CustomAttributes";
        public const string XPathCustomAttribute = "/appSettings/radius/CustomAttributes/Attribute";
        public const string XPathVendorAttribute = "/appSettings/radius/CustomAttributes/VendorAttribute";
    }
}
