/*
 * Collects the program's shared constants. These are display strings for installation types,
 * platforms and components, and the operation strings in the server API section. There is one int
 * code and three readonly arrays that gather the display strings. Nested enums fix the numbers for
 * roles, audit records, device states and types, OTP types, and notification and delivery options.
 * Nothing here runs logic, so the literal values matter, not the member names: a cast, a
 * comparison or a stored number depends only on them. Several enums give two names the same
 * number, and some carry an All member apart from their real codes.
 */
using System;

namespace QuariVo
{
    public static class Constants
    {
        // installation types
        public const string INSTALLATION_TYPE_SINGLE_TENANT = "Single Tenant Install";
        public const string INSTALLATION_TYPE_MULTI_TENANT = "Multi-Tenant Install";

        // platforms
        public const string PLATFORM_ON_PREMISES = "On-Premises";
        public const string PLATFORM_CLOUD = "Cloud";
        public const string PLATFORM_AIR_GAPPED = "Air-Gapped";

        // components
        public const string COMPONENT_MFA_SERVER = "Mfa Server";
        public const string COMPONENT_WEBAUTHN_FIDO2 = "WebAuthn (Fido2)";
        public const string COMPONENT_RADIUS = "Radius";
        public const string COMPONENT_RADIUS_ULTRA = "Radius Ultra";
        public const string COMPONENT_WLM_STANDARD = "WLM Standard";
        public const string COMPONENT_WLM_ADVANCED = "WLM Advanced";
        public const string COMPONENT_SAML2_IDP = "Saml2 IdP";
        public const string COMPONENT_OPENID_CONNECT_IDP = "OpenID Connect IdP";
        public const string COMPONENT_LDAP_GATEWAY = "Ldap Gateway";
        public const string COMPONENT_SERVICEPASS = "ServicePass";
        public const string COMPONENT_ADFS_ADAPTER = "ADFS Adapter";
        public const string COMPONENT_DESKTOP_AUTHENTICATOR = "Desktop Authenticator";
        public const string COMPONENT_SDK = "SDK";
        public const string COMPONENT_DIRECTORY_SYNCHRONIZATION = "Directory Synchronization";
        public const string COMPONENT_SIEM = "SIEM";
        public const string COMPONENT_ADAPTIVE_THREAT_MONITORING = "Adaptive Threat Monitoring";
        public const string COMPONENT_USER_CONTROL_CENTER = "User Control Center";
        public const string COMPONENT_ADVANCED_AUDIT_AND_MONITORING = "Advanced Audit and Monitoring";


        // server api param_str constants 
        public const string PASSWORD_RECOVERY_CHANGE_PASSWORD = "password_recovery_change_password";
        public const string GET_LICENSE = "get_license";
        public const string GET_SYSTEM_TIME = "get_system_time";
        public const string SEND_PASSWORD_RECOVERY = "send_password_recovery";
        public const string CREATE_SESSION_TOKEN = "create_session_token";
        public const string SEND_DEVICE_ACTIVATION = "send_device_activation";
        public const string DELETE_SESSION_TOKEN = "expire_session_token";
        public const string FIND_ACCOUNT_BY_MOBILE_SESSION_TOKEN = "find_account_by_mobile_session_token";
        public const string FIND_DEVICE = "find_device";
        public const string FIND_USER = "find_user";
        public const string FIND_USERS = "find_users";
        public const string ASSIGN_DEVICE = "assign_device";
        public const string ENABLE_DEVICE = "enable_device";
        public const string DISABLE_DEVICE = "disable_device";
        public const string DELETE_DEVICE = "delete_device";
        public const string UNASSIGN_DEVICE = "unassign_device";
        public const string IS_USER_PUSH_AUTHENTICATED = "is_user_push_authenticated";
        public const string IS_SESSION_TOKEN_VALID = "is_session_token_valid";
        public const string PRE_ENROLL = "pre_enroll";
        public const string ADD_U2F_USER_ACCOUNT = "add_u2f_user";
        public const string VERIFY_U2F_USER_ACCOUNT = "validate_u2f_user";
        public const string VERIFY_USER_ACCOUNT = "validate_user";
        public const string ADD_U2F_USER_DEVICE = "add_u2f_device";
        public const string ADD_OATH_USER_ACCOUNT = "add_oath_user";
        public const string UPDATE_USER = "update_user";
        public const string ADD_USER = "add_user";
        public const string DELETE_USER = "delete_user";
        public const string GET_OATH_USER_DEVICE_QRCODE = "get_oath_device_qrcode";
        public const string PROVISION_OATH_DEVICE = "provision_oath_device";
        public const string PROVISION_PUSH_DEVICE = "provision_push_device";
        public const string ADD_OATH_USER_DEVICE = "add_oath_device";
        public const string DELETE_SECRET_KEY = "delete_key";
        public const string DELETE_ALL_SECRET_KEYS = "delete_all_keys";
        public const string VALIDATE_OTP = "validate_oath_otp";
        public const string SEND_OTP = "send_oath_otp";
        public const string SEND_PUSH_MESSAGE = "send_push_message";
        public const string RECEIVE_PUSH_RESPONSE = "receive_push_response";
        public const string TAP_AUTH_RESPONSE = "tap_auth_response";
        public const string ADD_PUSH_USER_DEVICE = "add_push_user_device";
        public const string DELETE_PUSH_USER_DEVICE = "delete_push_user_device";
        public const string ACTIVATE_OTP_DEVICE = "active_oath_device";
        public const string SYNC_OTP_DEVICE = "sync_oath_device";
        /// <summary>
        /// Pairs by name with PRE_ENROLL, just as PRE_SIGN_RESP pairs with PRE_SIGN. Both response
        /// values use a u2f_ prefix rather than pre_, so code matching on a prefix must allow for
        /// both.
        /// </summary>
        public const string PRE_ENROLL_RESP = "u2f_register_request";
        public const string CREATE_SERVER_CHALLENGE = "create_server_challenge";
        public const string VALIDATE_OTP_PIN_MODE = "validate_otp_pin_mode";
        public const string ENROLL = "enroll";
        public const string GENERIC = "generic";
        public const string PRE_SIGN = "pre_sign";
        public const string PRE_SIGN_RESP = "u2f_sign_request";
        public const string SIGN = "sign";
        public const string EVENT_LOG_SYNC_START = "event_log_sync_start";
        public const string DIRECTORY_SYNC_START = "directory_sync_start";
        public const string CHANGE_USER_PASSWORD = "change_user_password";
        public const string GET_VERIFIED_METHODS = "get_verified_methods";

        public const string UPDATE_FIDO_DEVICE_NAME = "update_fido_device_name";

        public const string DELETE_STALE_KEYS = "delete_stale_keys";
        public const string WRITE_TRACE = "trace";


        /// <summary>
        /// Kept as a plain int outside AuditResultCode, and no member of that enum has the value
        /// 9998. Casting it to AuditResultCode gives an unnamed value whose ToString is just the
        /// digits.
        /// </summary>
        public const int ServerConnectivityFailure = 9998;

        /// <summary>
        /// static readonly fixes only the array reference. Any code can still overwrite an element,
        /// and since the array is shared that change is seen everywhere it is read.
        /// </summary>
        public static readonly string[] InstallationTypes = { INSTALLATION_TYPE_SINGLE_TENANT, INSTALLATION_TYPE_MULTI_TENANT };
        public static readonly string[] PlatformNames = { PLATFORM_ON_PREMISES, PLATFORM_CLOUD, PLATFORM_AIR_GAPPED };
        /// <summary>
        /// Holds 18 entries, one per COMPONENT_ constant above and in the same order.
        /// </summary>
        public static readonly string[] ComponentNames = { COMPONENT_MFA_SERVER, COMPONENT_WEBAUTHN_FIDO2, COMPONENT_RADIUS, COMPONENT_RADIUS_ULTRA, COMPONENT_WLM_STANDARD, COMPONENT_WLM_ADVANCED, COMPONENT_SAML2_IDP, COMPONENT_OPENID_CONNECT_IDP, COMPONENT_LDAP_GATEWAY, COMPONENT_SERVICEPASS,
                    COMPONENT_ADFS_ADAPTER, COMPONENT_DESKTOP_AUTHENTICATOR, COMPONENT_SDK, COMPONENT_DIRECTORY_SYNCHRONIZATION, COMPONENT_SIEM, COMPONENT_ADAPTIVE_THREAT_MONITORING, COMPONENT_USER_CONTROL_CENTER, COMPONENT_ADVANCED_AUDIT_AND_MONITORING};

        /// <summary>
        /// HelpDeskManager and AAO are both 4, so they compare equal and a stored 4 cannot say
        /// which was meant. ToString or Enum.GetName on 4 may return either name. None (20) and All
        /// (99) sit well apart from the role numbers 0 to 4.
        /// </summary>
        public enum AdminRoleEnum
        {
            SuperAdministrator = 0,
            Administrator = 1,
            UserManager = 2,
            HelpDeskSupport = 3,
            HelpDeskManager = 4,
            AAO = 4, // deprecated 
            None = 20,
            All = 99
        }

        /// <summary>
        /// Uses numbers 0 to 12 with the same names as OTPTypes, except Validate stands where
        /// OTPTypes has Event, so a cast between the two keeps its meaning in that range. OTPTypes
        /// goes on to 25, so casting an OTPTypes value above 12 here gives an undefined ApiSecurity
        /// value.
        /// </summary>
        public enum ApiSecurity
        {
            Validate = 0,
            Time = 1,
            TimeAndPasssword = 2,
            OCRA = 3,
            OCRAAndPIN = 4,
            OCRAHiSense = 5,
            OCRAHiSenseAndPIN = 6,
            Matrix = 7,
            FIDOU2F = 8,
            FIDOUAF = 9,
            DynamicCvcEvent = 10,
            DynamicCvcTime = 11,
            DynamicCvcTimeAndPasssword = 12
        }
        /// <summary>
        /// All (-1) lies below every real action. Three pairs share a number: EnrollUser and
        /// AssignDevice are both 6, ReceiveSmsReply and PushAuthInvalidAuthId both 33, and
        /// PushAuthValidation and SendPushMessage both 34. A record stored by number cannot tell
        /// the two of a pair apart, and ToString may show either name. The numbers 36, 51 to 54, 60
        /// and 61 have no member.
        /// </summary>
        public enum AuditAction
        {
            All = -1,
            OTPValidation = 0,
            DeviceProvisioning = 1,
            GetServerTime = 2,
            SendOTP = 3,
            LoginFailed = 4,
            LoginWithoutOTP = 5,
            EnrollUser = 6,
            TransactionProcessing = 7,
            ForgotPassword = 8,
            ActivateDevice = 9,
            CreateServerChallenge = 10,
            AdminLogin = 11,
            ReSyncDevice = 12,
            ServerConfiguration = 13,
            GetDeviceInfo = 14,
            GetRadiusInfo = 15,
            TemporaryOTP = 16,
            UserSynchronization = 17,
            DirectoryAuthentication = 18,
            EventLogSynchronization = 19,
            IdentityProviderLogin = 20,
            EnrollCompany = 21,
            ActivateSSOAccount = 22,
            EnrollAppU2F = 23,
            EnrollAppUAF = 24,
            ValidateAppU2F = 25,
            ValidateAppUAF = 26,
            DeleteKeyU2F = 27,
            PasswordRecovery = 28,
            ChangePassword = 29,
            CreateSessionToken = 30,
            RenewSessionToken = 31,
            ExpireSessionToken = 32,
            ReceiveSmsReply = 33,
            PushAuthValidation = 34,
            PushAuthInvalidAuthId = 33,
            SendPushMessage = 34,
            AuthVerifyPushLogin = 35,
            AssignDevice = 6,
            FindDevice = 37,
            FindUser = 38,
            FindUsers = 39,
            DeleteUser = 40,
            UpdateUser = 41,
            SendDeviceActivation = 42,
            DeleteDevice = 43,
            UpdateDeviceStatus = 44,
            ChangeUserPassword = 45,
            CheckServerHeartBeat = 46,
            CancelPushMessage = 47,
            AddObject = 48,    // deprecated - Partner Notification
            UpdateObject = 49, // deprecated- Partner Notification
            DeleteObject = 50, // deprecated- Partner Notification
            AdminLogoff = 55,
            GetVerifiedMethods = 56,
            ApiAccessCheck = 57,
            BypassMfa = 58,
            LicenseAcknowledgment = 59,
            Trace = 62,
            AdminFidoPasswordlessLogin = 63,

        }
        //*************************************************************************
        // Audit Result Code
        //
        public enum AuditResultCode
        {
            /// <summary>
            /// Success is 0 and every other code lies from 9000 up, with NetworkError at 9999.
            /// Inside that range 9024 and 9133 have no member, so casting either gives an unnamed
            /// value. A check for success should compare with 0 rather than test for a range.
            /// </summary>
            Success = 0,

            PartnerLoginFailed = 9000,
            PartnerUserLoginFailed = 9001,
            OTPAlreadyUsed = 9002,
            OTPInvalid = 9003,
            DeviceInvalid = 9004,
            UpdateDeviceCounterFailed = 9005,
            MaximumCardUsesExceeded = 9006,
            PartnerUserLoginDisabled = 9007,
            DeviceTypeInvalid = 9008,
            DeviceNotSpecified = 9009,
            DatabaseError = 9010,
            OTPTypeInvalid = 9011,
            SMSSendError = 9012,
            InvalidDeviceConfig = 9013,
            NoAdminDeviceDefined = 9014,
            MaximumFailedOTPRequestsExceeded = 9015,
            CreateTransactionFailed = 9016,
            PartnerUserSendPasswordEmailFailed = 9017,
            DeviceAssignedToDifferentPartner = 9018,
            DeviceInUse = 9019,
            SerialNumberNotSpecified = 9020,
            DeviceNotFound = 9021,
            UpdateTransactionStatusFailed = 9022,
            UpdateTransactionStatusInvalid = 9023,
            UpdateTransactionReferenceCodeNotSpecified = 9025,
            UpdateTransactionReferenceCodeNotFound = 9026,
            UpdateTransactionApprovalCodeMissmatch = 9027,
            DeviceDiabled = 9028,
            BogusSerialNumber = 9029,
            BogusOTP = 9030,
            EmailSendError = 9031,
            AccountExpired = 9032,

            PartnerUserLoginFailedNotAdmin = 9033,
            PartnerUserLoginFailedInvalidOTP = 9034,
            TimeDriftInvalid = 9035,

            NoDevicesDefined = 9036,
            NoChallengeDevicesDefined = 9037,
            PartnerUserLoginFailedInvalidDomain = 9038,
            DeviceIsNotAChallengeDevice = 9039,
            SystemKeyProviderEnpointNotSet = 9040,
            SystemTwoFactorNotSet = 9041,
            GetRadiusServerClientList = 9042,
            SendOTPExpired = 9043,
            SendOTPInvalidDeliveryMethod = 9044,
            Provisioned = 9045,
            Reprovisioned = 9046,
            DeviceAlreadyProvisioned = 9047,
            // active directory activity result code
            SyncUserFailed = 9048,
            // event log synchronization result codes
            SyncEventLogFailed = 9049,
            SyncEventLogNothingToSync = 9050,

            // partner user authentication with otp by-pass developer parameter 
            PartnerUserLoginAttepmtedOTPByPass = 9051,

            PartnerUserForgetPasswordFailed = 9052,

            PartnerUserChangedPassword = 9053,

            // enroll partners and partner users
            EnrollPartnerFailed = 9054,
            EnrollPartnerUserFailed = 9055,
            EnrollPartnerSendNotoficationFailed = 9056,

            // enroll user
            EnrollUserFailed = 9057,
            EnrollUserSendNotoficationFailed = 9058,

            //  codes for security token service
            SSOInternalError = 9059,
            SSOCertificateError = 9060,

            SSOPolicyNoDailyAccess = 9061,
            SSOPolicyNoDailyAccessIgnored = 9062,
            SSOPolicyNoDailyAccessLogged = 9063,
            SSOPolicyNoDailyAccessRestriction = 9064,

            SSOPolicyTimeRestriction = 9065,
            SSOPolicyTimeRestrictionIgnored = 9066,

            SSOPolicyExceptionIgnored = 9067,
            SSOPolicyException = 9068,

            SSOPolicyClientIPInvalid = 9069,
            SSOPolicyClientIPInvalidIgnored = 9070,

            PartnerUserLoginFailedInvalidToken = 9071,

            SSOActivationAccountDisabled = 9072,
            SSOAccountActivationAccountAlreadyProvisioned = 9073,
            SSOActivationAccountAssignedToDifferentPartner = 9074,
            SSOAccountActivationIdInvalid = 9075,
            SSOAccountProvisionApps = 9076,
            SSOAccountActivationIdNotSpecified = 9077,

            //**** FIDO U2F CODES
            PartnerUserFIDOU2FInvalidAppID = 9078,
            PartnerUserFIDOU2FInvalidChallenge = 9079,

            PartnerUserFIDOU2FInvalidRegData = 9080,
            PartnerUserFIDOU2FInvalidSessionIdData = 9081,
            PartnerUserFIDOU2FInvalidPubKey = 9082,

            NoDevicesAvailable = 9083,

            PartnerUserFIDOU2FPrepareSignDataError = 9084,
            PartnerUserFIDOU2FInvalidSignData = 9085,
            PartnerUserFIDOU2FInvalidSignDataInvalid = 9086,

            BogusFIDOAppId = 9087,

            PartnerUserFIDOU2FInvalidAttestationSig = 9088,
            PartnerUserFIDOU2FInvalidAttestationError = 9089,

            InvalidPartnerUserLogin = 9090,

            PartnerUserFIDOU2FNoEnrolledDevices = 9091,

            BogusPhysicalDeviceId = 9092,
            BogusUniqueDeviceId = 9093,

            PartnerUserFIDOU2FInvalidVersion = 9094,

            MaximumLoginPartnerAttempsExceeded = 9095,
            MaximumLoginPartnerUserAttempsExceeded = 9096,

            PartnerUserFIDOU2FNoUserPresence = 9097,

            //**** Delete security key
            PartnerUserFIDOU2FDeleteSecurityKeyFailed = 9098,

            SystemTrace = 9099,

            // password recovery 
            PartnerUserPasswordChangedEmailFailed = 9100,

            PartnerUserPasswordRecoveryInvalidorMissingRid = 9101,
            PartnerUserPasswordRecoveryExpiredToken = 9102,
            PartnerUserPasswordRecoveryInvalidorMissingMid = 9103,
            PartnerUserPasswordRecoveryTokenNotFound = 9104,
            PartnerUserLoginFailedPasswordExpired = 9105,

            // session tokens
            SessionTokenInvalid = 9106,
            SessionTokenCreationFailed = 9107,
            SessionTokenDeleteFailed = 9108,

            SmsReceiveFailure = 9109,

            PushAuthIdFailure = 9110,
            PushExpiredFailure = 9111,
            PushFailure = 9112,

            SendPushInvalidDeliveryMethod = 9113,

            AuthnReqIdInvalid = 9114,

            // new push actions
            PushBadTokenTypeFailure = 9115,
            PushBadTooEarly = 9116,
            PushBadInvalid = 9117,

            DeleteUserFailed = 9118,

            UpdateUserFailed = 9119,

            BogusFindUserFilter = 9120,
            FindUsersFailed = 9121,

            PinResetMode = 9122,

            PushRejectByUser = 9123,

            DeviceNotAssigned = 9124,
            CheckServerHeartBeatFailed = 9125,
            NoPushTokenForUser = 9126,
            PushAutoCanceled = 9127,
            DeviceExpired = 9128,
            RoleViolation = 9129,
            DeviceNotEnabled = 9130,
            ApiAccessViolation = 9131,
            PushTokenAlreadyExistsForDevice = 9132,
            PartnerNotFound = 9134,
            // generic network error
            NetworkError = 9999
        }
        //***********************************************************************
        // Audit Severity
        //
        public enum AuditSeverity
        {
            /// <summary>
            /// Numbers grow from Success (0) to Severe (4), so a test such as &gt;= Warning matches
            /// Warning, ActionRequired and Severe. All (-1) lies below them and passes any &lt;=
            /// test, so it must be handled before such comparisons.
            /// </summary>
            All = -1,
            Success = 0,
            Information = 1,
            Warning = 2,
            ActionRequired = 3,
            Severe = 4
        }
        //***********************************************************************
        // Audit Type
        //
        public enum AuditType
        {
            /// <summary>
            /// All (-1) sits beside the real types 0 to 3, so a filter that accepts All must treat
            /// it before comparing types one for one.
            /// </summary>
            All = -1,
            ManufacturingAdmin = 0,
            ServerAdmin = 1,
            ServerPartnerAdmin = 2,
            ServerAuth = 3
        }
        public enum AuthServerAuditStatus
        {
            /// <summary>
            /// Here All is 0, the default value of any enum. An unset field of this type therefore
            /// reads as All, unlike the -1 All members of the audit enums above.
            /// </summary>
            All = 0,
            ResolvedOnly = 1,
            OpenOnly = 2
        }
        /*
      //*************************************************************************
      // Authentication Directory
      //
      */
        public enum AuthenticationDirectory
        {
            /// <summary>
            /// An unset field of this type is 0, which is SyleLio. Directory values from stored
            /// numbers outside 0 to 3 have no name.
            /// </summary>
            SyleLio = 0,
            ActiveDirectory = 1,
            Ldap = 2,
            AzureActiveDirectory = 3
        }
        public enum DeviceActivationStatus
        {
            /// <summary>
            /// Numbers rise 0, 1, 2 from New through Activated. An unset field reads as New.
            /// </summary>
            New = 0,
            Provisioned = 1,
            Activated = 2
        }
        public enum DeviceEnabledStatus
        {
            /// <summary>
            /// Enabled is 0, so default(DeviceEnabledStatus) and any unset field read as Enabled,
            /// not New. New (-1) and All (-2) are the only negative members.
            /// </summary>
            All = -2,
            New = -1,
            Enabled = 0,
            Disabled = 1,
            TestMode = 2
        }
        /*
         * None=0
         * USERSCREDS=1 (Assumes FrontEnd will colelct username and password) 
         */
        public enum DevicePushAuthentication
        {
            None = 0,
            UserCreds = 1
        }
        /*
         * FOB				-------0 
         * DesktopAuthenticator			-------1  
         * RESERVED_2			  ------2  
         * RESERVED_3			-------3  
         * ElectronicCard	(#4)		-------4
         * SmartCard		(#5)		-------5
         * MatrixCard		(#6)		-------6
         * Cell Phone SMS	(#7)		-------7
         * Google Authenticator (#8)	-------8  
         * Mobile Device (#9)	-------9 
         * Cell Phone Voice (#10) ------10
         * Cell Phone VoiceNoOTP (#11) ------11
         * Fido Yubikey-NEO (#12)--------12
         * NymiBand	(#13)	Jump ball auth 13
         * Treo	(#14) 14
        Fido=12  fido is outdated name
        Fido2=12  replaced by Fido2 
        */
        public enum DeviceTypes
        {
            /// <summary>
            /// Fido and Fido2 are the same value 12, so either name matches a stored 12 and
            /// ToString may give either. The numbers 2 and 3 have no member. None is -1, so
            /// default(DeviceTypes) is FOB (0), not None.
            /// </summary>
            None = -1,
            FOB = 0,
            DesktopAuthenticator = 1,
            ElectronicCard = 4,
            SmartCard = 5,
            MatrixCard = 6,
            CellPhoneSMS = 7,
            GoogleAuthenticator = 8,
            PelreZaAuthenticatorMobile = 9,
            CellPhoneVoice = 10,
            CellPhoneVoiceNoOTP = 11,
            Fido = 12,
            Fido2 = 12,
            NymiBand = 13,
            Treo = 14
        }
        /*
        //*************************************************************************
        // Device USAGE
        //
        */
        public enum DeviceUsage
        {
            /// <summary>
            /// An unset field is AllowPushOnly (0). The five values are separate numbers, not bit
            /// flags, so they cannot be combined with |.
            /// </summary>
            AllowPushOnly = 0,
            AllowOathOnly = 1,
            AllowPushAndOath = 2,
            AllowPushFidoAndOath = 3,
            AllowPushFidoOnly = 4
        }
        /*
        //*************************************************************************
        // Enroll User
        //
        */
        public enum EnrollUserOptions
        {
            /// <summary>
            /// UserAndDevice is its own value 2, not UserOnly | DeviceOnly, which would be 1.
            /// </summary>
            UserOnly = 0,
            DeviceOnly = 1,
            UserAndDevice = 2
        }
        public enum EnrollUserReturnCode
        {
            /// <summary>
            /// SuccessEmailFailed (2) is a separate value from Success, so a check for == Success
            /// alone treats that outcome as a failure.
            /// </summary>
            Success = 0,
            Failure = 1,
            SuccessEmailFailed = 2
        }
        /*
        //*************************************************************************
        // Find user 
        //
        */
        public enum FindUserFilterType
        {
            /// <summary>
            /// Numbering starts at 1, so default(FindUserFilterType) is 0, which has no name here.
            /// </summary>
            LoginName = 1,
            Email = 2,
            Name = 3,
            Raw = 4
        }
        /*
        //*************************************************************************
        // Import partner users
        //
        */
        public enum ImportPartnerUserImportType
        {
            /// <summary>
            /// An unset field is Text (0).
            /// </summary>
            Text = 0,
            ActiveDirectory = 1
        }
        /*
        //*************************************************************************
        // Login User
        //
        */
        public enum LoginUserType
        {
            /// <summary>
            /// An unset field is LoginByUser (0).
            /// </summary>
            LoginByUser = 0,
            LoginByEmail = 1
        }
        /*
        //*************************************************************************
        // Notitfication Tranportation Method (NTM) lookup table
        //
        */
        public enum NotificationTemplate
        {
            Enroll = 0,
            ActivateDevice = 1
        }
        /*
        //*************************************************************************
        // Notification Transport 
        //
        */
        public enum NotificationTransport
        {
            /// <summary>
            /// None is 0, so an unset transport means no notification.
            /// </summary>
            None = 0,
            Email = 1,
            Sms = 2
        }
        /*
        //*************************************************************************
        // OTP Types
        //
        // Lookup Description
        // EVENT - synchronized with client's events
        // TIME  - synchronized with the server time
        //
        */
        public enum OTPTypes
        {
            /// <summary>
            /// Values 0 to 12 match ApiSecurity by number. FIDO_20 (13) and FIDO2 (23) carry
            /// [Obsolete], so code that names them builds with a warning, while a stored 13 or 23
            /// still casts to them. From 14 to 21 the Event, Time, DynamicCvcEvent and
            /// DynamicCvcTime types each get a 256 and a 512 variant.
            /// </summary>
            Event = 0,
            Time = 1,
            TimeAndPasssword = 2,
            OCRA = 3,
            OCRAAndPIN = 4,
            OCRAHiSense = 5,
            OCRAHiSenseAndPIN = 6,
            Matrix = 7,
            FIDOU2F = 8,
            FIDOUAF = 9,
            DynamicCvcEvent = 10,
            DynamicCvcTime = 11,
            DynamicCvcTimeAndPasssword = 12,
            [Obsolete]
            FIDO_20 = 13,// Removed from database 
            Event256 = 14,
            Time256 = 15,
            DynamicCvcEvent256 = 16,
            DynamicCvcTime256 = 17,
            Event512 = 18,
            Time512 = 19,
            DynamicCvcEvent512 = 20,
            DynamicCvcTime512 = 21,
            OffLine = 22,
            [Obsolete]
            FIDO2 = 23,// Removed from database 
            FIDO2_UV = 24,
            FIDO2_2FA = 25
        }
        public enum PushMobileOsType
        {
            /// <summary>
            /// An unset field reads as iOs (0).
            /// </summary>
            iOs = 0,
            Android = 1
        }
        /*
        //*************************************************************************
        // Send OTP delivery methods constants
        //
        */
        public enum SendOtpDeliveryMethods
        {
            /// <summary>
            /// Sms is 0 and Email 1 here, while NotificationTransport uses Email 1 and Sms 2, so
            /// numbers cannot be cast between the two enums.
            /// </summary>
            Sms = 0,
            Email = 1,
            Call = 2
        }
        public enum SendPushMessageDeliveryMethods
        {
            /// <summary>
            /// An unset field reads as PushSmsQuestion (0).
            /// </summary>
            PushSmsQuestion = 0,
            PushAppFidoU2F = 1,
            PushAppQuestion = 2,
            PushOtp = 3,
            PushVoice = 4
        }
        /*
        //*************************************************************************
        // Send SMS Auth Types
        //
        */
        public enum SendSmsAuthType
        {
            /// <summary>
            /// Call is 2 here as in SendOtpDeliveryMethods, but 0 means Otp here and Sms there.
            /// </summary>
            Otp = 0,
            Push = 1,
            Call = 2
        }
        /*
        //*************************************************************************
        // SMS providers lookup table
        //
        */
        public enum SmsProviders
        {
            /// <summary>
            /// The number 1 has no member. None is -1, so default(SmsProviders) is CellTrust (0),
            /// not None.
            /// </summary>
            None = -1,
            CellTrust = 0,
            Twilio = 2
        }
    }
}
