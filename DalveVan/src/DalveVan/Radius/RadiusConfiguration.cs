/*
 * Holds the RADIUS server's settings as plain get/set properties with no logic of its own. They
 * cover the SyleLio connection, server behaviour, allowed authentication and verify methods,
 * proxying, Message-Authenticator handling, AD and security groups, push text, clients and custom
 * attributes. Every string starts empty rather than null and both lists start empty, so readers
 * can test or iterate them without null checks. ErrorMessage and LoadedSuccessfully let whatever
 * fills the object report whether loading worked.
 */
using System.Collections.Generic;

namespace DalveVan.Radius
{
    /// <summary>
    /// Top-level configuration for the RADIUS server.
    /// </summary>
    public class RadiusConfiguration
    {
        // ─── SyleLio connection ─────────────────────────────────
        public string SyleLioEndPoint { get; set; } = string.Empty;
        public string LoginName { get; set; } = string.Empty;
        public string LoginPw { get; set; } = string.Empty;
        public string SyleLioEndPointBinding { get; set; } = string.Empty;

        // ─── Server behavior ─────────────────────────────────────
        public bool IsServerEnabled { get; set; }
        /// <summary>
        /// Defaults to 1812, the same default RadiusServerParams.Port uses.
        /// </summary>
        public int Port { get; set; } = 1812;
        public bool Trace { get; set; }
        /// <summary>
        /// Defaults to 5000, with ReceiveTimeout at 0, matching RadiusSendTimeOut and
        /// RadiusReceiveTimeOut in RadiusServerParams.
        /// </summary>
        public int SendTimeout { get; set; } = 5000;
        public int ReceiveTimeout { get; set; } = 0;
        public int OutboundHttpConnections { get; set; }

        // ─── Authentication ──────────────────────────────────────
        public bool AllowSingleFactor { get; set; }
        public bool UseUpn { get; set; }
        public bool PasswordResetAllowed { get; set; }
        public bool EnforceLocalPolicies { get; set; }
        public bool UseOldStylePasswordOtp { get; set; }

        // ─── Security groups ─────────────────────────────────────
        public bool UseSecurityGroups { get; set; }

        // ─── SyleLio push & verify ──────────────────────────────
        public bool AutoSendPushAuth { get; set; }
        public bool RdGatewayMode { get; set; }
        public bool SyleLioUseVerifyMethods { get; set; }
        public bool AllowOtp { get; set; }
        public bool AllowCall { get; set; }
        public bool AllowEmail { get; set; }
        public bool AllowPushApp { get; set; }
        public bool AllowPushVoice { get; set; }
        public bool AllowSms { get; set; }
        public bool AllowPushSms { get; set; }

        // ─── RADIUS proxy ────────────────────────────────────────
        public string RadiusProxyIp { get; set; } = string.Empty;
        public int RadiusProxyPort { get; set; }
        public string RadiusProxySecret { get; set; } = string.Empty;

        // ─── Validation / Access modes ───────────────────────────
        public string ValidateMessageAuthenticatorOption { get; set; } = "Optional";
        public bool SetMessageAuthenticator { get; set; } = true;
        public bool SendServiceTypeAdministrativeStateOnAccessAccept { get; set; } = true;

        // ─── AD configuration ────────────────────────────────────
        public string ADEnable { get; set; } = string.Empty;
        public string ADDomain { get; set; } = string.Empty;
        public string ADLocalDomain { get; set; } = string.Empty;
        public string MfaSecurityGroup { get; set; } = string.Empty;
        public string SfaSecurityGroup { get; set; } = string.Empty;

        // ─── Push notification settings ──────────────────────────
        public string PushRelyingParty { get; set; } = string.Empty;
        public string PushAction { get; set; } = string.Empty;
        public string PushAppName { get; set; } = string.Empty;

        // ─── Clients ─────────────────────────────────────────────
        public List<ClientInfo> Clients { get; set; } = new List<ClientInfo>();

        // ─── Encryption ──────────────────────────────────────────
        public bool EncryptConfigSecrets { get; set; } = true;

        // ─── Internal ────────────────────────────────────────────
        public string ErrorMessage { get; set; } = string.Empty;
        public bool LoadedSuccessfully { get; set; }
        public List<CustomRadiusAttribute> CustomAttributes { get; set; } = new List<CustomRadiusAttribute>();
    }
}
