/*
 * Holds the settings the RADIUS server runs with as one flat set of properties. Two enums sit
 * alongside them: one names how users are checked against a directory, the other how strictly the
 * Message-Authenticator is validated. Several names differ from RadiusConfiguration's for the same
 * setting (RadiusUseUpn, RadiusSendTimeOut, AdLocalDomain), and some defaults differ too.
 */
using System.Collections.Generic;

namespace DalveVan.Radius
{
    public class RadiusServerParams
    {
        public enum DirectoryAuthenticationType
        {
            SyleLio,
            AdLdap,
            RadProxy,
            Ad,
            None
        }

        public enum ValidateMessageAuthenticatorOptions
        {
            Optional,
            Mandatory,
            Ignore
        }

        /// <summary>
        /// Sets values equal to their type defaults; every other member takes its initializer or
        /// its type default.
        /// </summary>
        public RadiusServerParams()
        {
            RadiusReceiveTimeOut = 0;
            RadiusProxyPort = 0;
            PasswordResetAllowed = false;
            AllowSingleFactor = false;
            RadiusTrace = false;
            OutboundHttpConnections = 0;
        }

        /// <summary>
        /// Defaults to SyleLio, the zero member, not None.
        /// </summary>
        public DirectoryAuthenticationType DirAuthType { get; set; }
        /// <summary>
        /// A public field rather than a property, unlike every other setting here.
        /// </summary>
        public bool IsServerEnabled;
        public bool AllowSingleFactor { get; set; }
        public string MfaSecurityGroup { get; set; }
        public string SfaSecurityGroup { get; set; }
        public bool UseSecurityGroups { get; set; }
        public string PushRelyingParty { get; set; } = string.Empty;
        /// <summary>
        /// Push text defaults to "Remote Access" and "Login", while RadiusConfiguration starts both
        /// empty.
        /// </summary>
        public string PushAppName { get; set; } = "Remote Access";
        public string PushAction { get; set; } = "Login";
        public string AdLocalDomain { get; set; } = string.Empty;
        public string Database { get; set; } = string.Empty;
        public string LoginName { get; set; } = string.Empty;
        public string LoginPw { get; set; } = string.Empty;
        public int Port { get; set; } = 1812;
        public bool PasswordResetAllowed { get; set; }
        public string RadiusProxySecret { get; set; } = string.Empty;
        public int RadiusProxyPort { get; set; }
        public int RadiusSendTimeOut { get; set; } = 5000;
        public int RadiusReceiveTimeOut { get; set; }
        public bool RadiusTrace { get; set; }
        public int OutboundHttpConnections { get; set; }
        public string Server { get; set; } = string.Empty;
        public string SyleLioEndPoint { get; set; } = string.Empty;
        public string SyleLioEndPointBinding { get; set; } = string.Empty;
        public bool UseOldStylePasswordOtp { get; set; }
        public bool SendServiceTypeAdministrativeStateOnAccessAccept { get; set; }
        /// <summary>
        /// Starts false here, though RadiusConfiguration defaults it and
        /// SendServiceTypeAdministrativeStateOnAccessAccept to true.
        /// </summary>
        public bool SetMessageAuthenticator { get; set; }
        /// <summary>
        /// Defaults to Optional, the zero member.
        /// </summary>
        public ValidateMessageAuthenticatorOptions ValidateMessageAuthenticatorOption { get; set; }
        public bool AutoSendPushAuth { get; set; }
        public bool RdGatewayMode { get; set; }
        public string RadiusProxyIp { get; set; } = string.Empty;
        public bool RadiusUseUpn { get; set; }
        public bool AllowSms { get; set; }
        public bool AllowEmail { get; set; }
        public bool AllowCall { get; set; }
        public bool AllowPushApp { get; set; }
        public bool AllowPushSms { get; set; }
        public bool AllowPushVoice { get; set; }
        public bool SyleLioUseVerifyMethods { get; set; }
        public bool AllowOtp { get; set; }
        public bool EnforceLocalPolicies { get; set; }
        public int PolicyFindUserExclusionDictionarySize { get; set; } = 5000;
        /// <summary>
        /// Starts as an empty list, so it is null only if a caller assigns null.
        /// </summary>
        public List<CustomRadiusAttribute> CustomAttributes { get; set; } = new List<CustomRadiusAttribute>();
    }
}
