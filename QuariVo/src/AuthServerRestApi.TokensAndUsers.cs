using System;
using System.Linq;
using System.Text;
using System.Web;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using static QuariVo.Constants;

namespace QuariVo {
    /// <summary>
    /// The Auth Server RESTful Client API class.
    /// </summary>
    public partial class AuthServerRestApi {

        #region Device Methods
        /// <summary>
        /// Activates a OATH soft token on a remote device.
        /// </summary>
        /// <param name="username">The user to whom to activate the soft token to.</param>
        /// <param name="deviceType">The device OS type.</param>
        /// <param name="otpType">The type of token OTP type; ex. TOTP HOTP.</param>
        /// <param name="windowSize">The TOTP window size.</param>
        /// <param name="timeDrift">The current delta between could server time and device time.</param>
        /// <param name="deviceStatus">The device status; ex. enabled disabled.</param>
        /// <param name="usage">The device usage; PASSCODE/PUSH/BOTH.</param>
        /// <param name="auth">Type type(s) of PUSH authentication; TAP/PIN/BOTH.</param>
        /// <param name="notification">The Push notification transport method.</param>
        /// <returns>True if soft token was added.</returns>
        public bool AddOathToken( string username, short deviceType, short otpType, short windowSize, short timeDrift, 
                                  short deviceStatus, DeviceUsage usage, DevicePushAuthentication auth, NotificationTransport notification )
        {
            bool fRc = false;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append( "{" );
                // Server account properties are appended directly after the opening brace, ahead
                // of the request type and user fields.
                AddServerAccountInfo( sb );
                // Every property but the last is passed false, and only the final property before
                // the closing brace is passed true. Keep that pattern when adding, removing or
                // reordering properties.
                sb.Append( CreateJsonStringProperty( "type", "add_oath_device", false ) );
                sb.Append( CreateJsonStringProperty( "username", username, false ) );
                // Short values are sent as their decimal string form, so a drift of -30 becomes
                // "-30", a quoted string rather than a JSON number.
                sb.Append( CreateJsonStringProperty( "timeDrift", timeDrift.ToString(), false ) );
                sb.Append( CreateJsonStringProperty( "deviceType", deviceType.ToString(), false ) );
                sb.Append( CreateJsonIntProperty     ( "mobileUsage",          (int) usage, false ) );
                sb.Append( CreateJsonIntProperty     ( "mobileAuth",           (int) auth, false ) );
                sb.Append( CreateJsonStringProperty( "windowSize", windowSize.ToString(), false ) );
                // Enums are sent in two ways here. usage and auth are cast to int and sent as JSON
                // numbers, while notification.ToString() sends the enum member name as a string.
                // Changing either form changes what the server receives.
                sb.Append( CreateJsonStringProperty( "notificationMethod", notification.ToString(), false ) );
                sb.Append( CreateJsonStringProperty( "deviceStatus", deviceStatus.ToString(), false ) );
                // OtpType is the last property here and the one passed true.
                sb.Append( CreateJsonStringProperty( "OtpType", otpType.ToString(), true ) );
                sb.Append( "}" );

                // The full request body is traced, so every field appended above is written to the
                // trace file.
                WriteTraceFile( username, "[AuthServerRestApi] Request: {0}", sb );

                string jsonResponse;
                // On a failed send, fRc stays false and the failure is formatted from whatever
                // SendRestJson returned in jsonResponse.
                if ( SendRestJson( sb.ToString(), out jsonResponse, EndPoint ) ) {
                    // The response is parsed as dynamic, so any field lookups inside
                    // GetReponseCode are resolved at run time. A missing or malformed field
                    // surfaces as an exception that the catch below turns into false.
                    var response = JsonConvert.DeserializeObject<dynamic>( jsonResponse );
                    // Success depends only on the server's response code. A successful send with a
                    // failing code still returns false.
                    fRc = GetReponseCode(response, username);
                }
                else {
                    FormatSendRestRequestFailed( jsonResponse, EndPoint );
                }
            }
            catch ( Exception ex ) {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return fRc;
        }

        /// <summary>
        /// Activates a OATH soft token (TOTP) on a remote device using info collected off of a 3DES secure QR code. 
        /// </summary>
        /// <param name="username">The user to whom to activate the soft token to.</param>
        /// <param name="printedSerialNumber">The physical label from the token.</param>
        /// <param name="pin">Hotp token pin</param>
        /// <param name="secretKeyHex">The token Secret Key.</param>
        /// <param name="deviceType">The device OS type.</param>
        /// <param name="otpType">The type of token OTP type; ex. TOTP HOTP.</param>
        /// <param name="windowSize">The TOTP window size.</param>
        /// <param name="timeDrift">The current delta between could server time and device time.</param>
        /// <param name="usage">The device usage; PASSCODE/PUSH/BOTH.</param>
        /// <param name="auth">Type type(s) of PUSH authentication; TAP/PIN/BOTH.</param>
        /// <param name="notification">The Push notification transport method.</param>
        /// <returns>True if soft token was added.</returns>
        public bool AddOathTokenEx( string username, string printedSerialNumber, string pin, string secretKeyHex, short deviceType, short otpType, short windowSize, short timeDrift,
                                  DeviceUsage usage, DevicePushAuthentication auth, NotificationTransport notification )
        {
            bool fRc = false;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append( "{" );
                AddServerAccountInfo( sb );
                sb.Append( CreateJsonStringProperty( "type", "add_oath_device", false ) );
                sb.Append( CreateJsonStringProperty( "username", username, false ) );
                sb.Append( CreateJsonStringProperty( "psn", printedSerialNumber, false) );
                sb.Append( CreateJsonStringProperty( "OtpPin", pin, false) );
                sb.Append( CreateJsonStringProperty( "secretKeyHex", secretKeyHex, false ) );
                sb.Append( CreateJsonStringProperty( "timeDrift", timeDrift.ToString(), false ) );
                sb.Append( CreateJsonStringProperty( "deviceType", deviceType.ToString(), false ) );
                sb.Append( CreateJsonIntProperty( "mobileUsage", (int)usage, false ) );
                sb.Append( CreateJsonIntProperty( "mobileAuth", (int)auth, false ) );
                sb.Append( CreateJsonStringProperty( "windowSize", windowSize.ToString(), false ) );
                sb.Append( CreateJsonStringProperty( "notificationMethod", notification.ToString(), false ) );
                // OtpType is the last property here and the one passed true.
                sb.Append( CreateJsonStringProperty( "OtpType", otpType.ToString(), true ) );
                sb.Append( "}" );

                // Only the user name and request type are traced, so the PIN and secretKeyHex in
                // this request body do not reach the trace file.
                WriteTraceFile( username, "[AuthServerRestApi] Request:{0}:{1}", username, "add_oath_device" );

                string jsonResponse;
                // The endpoint is the same for every request, and the server tells requests apart
                // by the "type" property.
                if ( SendRestJson( sb.ToString(), out jsonResponse, EndPoint ) ) {
                    var response = JsonConvert.DeserializeObject<dynamic>( jsonResponse );

                    fRc = GetReponseCode(response, username);
                }
                else {
                    FormatSendRestRequestFailed( jsonResponse, EndPoint );
                }
            }
            catch ( Exception ex ) {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return fRc;
        }

        /// <summary>
        /// Activates a U2F FIDO authenticator device (AKA security token) for the specified user.
        /// </summary>
        /// <param name="username">The user name</param>
        /// <param name="deviceType">The type of the soft token (FCM, APNS, WNS).</param>
        /// <param name="notification">The type of push notification transport.</param>
        /// <param name="otpType">The type of OTP - can be either {OtpSoftTokenHOTP} or {OtpSoftTokenTOTP}.</param>
        /// <param name="tokenName">User friendly label 'alias' for the added device.</param>
        /// <returns>'false' if method failed</returns>
        public bool AddU2FToken( string username, short deviceType, NotificationTransport notification, OTPTypes otpType, string tokenName = null) {
            bool fRc = false;
            // The builder is created outside the try, so only the appends and the send are covered
            // by the catch.
            StringBuilder sb = new StringBuilder();
            try {
                sb.Append( "{" );
                AddServerAccountInfo( sb );
                sb.Append( CreateJsonStringProperty( "type", "add_u2f_device", false ) );
                sb.Append( CreateJsonStringProperty( "username", username, false ) );
                sb.Append( CreateJsonStringProperty( "deviceType", deviceType.ToString(), false ) );
                // The OTP type is cast to int before ToString, so the enum's number goes out as a
                // string (a value of 1 is sent as "1"). Dropping the cast would send the member
                // name instead.
                sb.Append( CreateJsonStringProperty( "OtpType", ((int)otpType).ToString(), false ) );
                // Status and drift are fixed at "enabled" and "0" for this device type, and the
                // caller cannot set them.
                sb.Append( CreateJsonStringProperty( "deviceStatus", "enabled", false ) );
                sb.Append( CreateJsonStringProperty( "timeDrift", "0", false ) );
                // The alias is sent only when tokenName is non-null and non-empty. Otherwise the
                // property is left out of the request entirely rather than sent blank.
                if ( !string.IsNullOrEmpty( tokenName ) ) {
                    sb.Append( CreateJsonStringProperty( "softTokenAlias", tokenName, false ) );
                }
                // notificationMethod stays last and is the one passed true, so the optional alias
                // above can be left out without changing which property ends the object.
                sb.Append( CreateJsonStringProperty( "notificationMethod", notification.ToString(), true ) );
                sb.Append( "}" );

                // The full request body is traced, so every field appended above is written to the
                // trace file.
                WriteTraceFile( username, "[AuthServerRestApi] Request: {0}", sb );

                string jsonResponse;
                if ( SendRestJson( sb.ToString(), out jsonResponse, EndPoint ) ) {
                    dynamic response = JsonConvert.DeserializeObject<dynamic>( jsonResponse );
                    fRc = GetReponseCode(response, username);
                }
                else {
                    FormatSendRestRequestFailed( jsonResponse, EndPoint );
                }
            }
            catch ( Exception ex ) {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return fRc;
        }

        /// <summary>
        /// Adds a new U2F user. This is an administrator function and requires that
        /// the Realm was configured to allow this.
        /// </summary>
        /// <param name="username">The user name</param>
        /// <param name="pw">Password for the new user</param>
        /// <param name="firstName">The user given name</param>
        /// <param name="lastName">The user sur name</param>
        /// <param name="email">A valid email address for the new user</param>
        /// <param name="mobile">A mobile number where we can reach the user</param>
        /// <param name="notification">The type of push notification transport.</param>
        /// <returns></returns>
        public bool AddU2FUser( string username, string pw, string firstName, string lastName, string email, string mobile, NotificationTransport notification ) {
            bool fRc = false;
            StringBuilder sb = new StringBuilder();
            try {
                sb.Append( "{" );
                AddServerAccountInfo( sb );
                sb.Append( CreateJsonStringProperty( "type", "add_u2f_user", false ) );
                sb.Append( CreateJsonStringProperty( "username", username, false ) );
                sb.Append( CreateJsonStringProperty( "firstName", firstName, false ) );
                sb.Append( CreateJsonStringProperty( "lastName", lastName, false ) );
                sb.Append( CreateJsonStringProperty( "mobile", mobile, false ) );
                sb.Append( CreateJsonStringProperty( "email", email, false ) );
                sb.Append( CreateJsonStringProperty( "pw", pw, false ) );
                // notificationMethod is sent as the enum name and is the final property of the
                // object.
                sb.Append( CreateJsonStringProperty( "notificationMethod", notification.ToString(), true ) );
                sb.Append( "}" );

                // Only the user name and request type are traced here, so the request body with
                // the password is not written to the trace file.
                WriteTraceFile( username, "[AuthServerRestApi] Request:{0}:{1}", username, "add_u2f_user" );

                string jsonResponse;
                if ( SendRestJson( sb.ToString(), out jsonResponse, EndPoint ) ) {
                    dynamic response = JsonConvert.DeserializeObject<dynamic>( jsonResponse );
                    fRc = GetReponseCode(response, username);
                }
                else {
                    FormatSendRestRequestFailed( jsonResponse, EndPoint );
                }
            }
            catch ( Exception ex ) {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return fRc;
        }
        #endregion

        #region API for Users
        /// <summary>
        /// Adds the user.
        /// </summary>
        /// <param name='username'>Username.</param>
        /// <param name='pw'>Password.</param>
        /// <param name='firstName'>First name of the user.</param>
        /// <param name='lastName'>Last name of the user.</param>
        /// <param name='email'>E-mail of the user.</param>
        /// <param name='mobile'>Telephone number of the user.</param>
        /// <param name='group'>Directory group of the user.</param>
        /// <param name='ssoId'>Single Sign-on Identity of the user.</param>
        /// <param name='userStatus'>User status, where 1=enabled, 0=disabled.</param>
        /// <param name="role">Role for this user.</param>
        /// <param name="notification">The type of push notification transport.</param>
        public bool AddUser( string username, string pw, string firstName, string lastName, string email, string mobile, string group,
                string ssoId, int userStatus, AdminRoleEnum role, NotificationTransport notification ) {
            bool fRc = false;
            StringBuilder sb = new StringBuilder();
            try {
                sb.Append( "{" );
                AddServerAccountInfo( sb );
                sb.Append( CreateJsonStringProperty( "type", "add_user", false ) );
                sb.Append( CreateJsonStringProperty( "username", username, false ) );
                sb.Append( CreateJsonStringProperty( "firstName", firstName, false ) );
                sb.Append( CreateJsonStringProperty( "lastName", lastName, false ) );
                sb.Append( CreateJsonStringProperty( "mobile", mobile, false ) );
                sb.Append( CreateJsonStringProperty( "email", email, false ) );
                sb.Append( CreateJsonStringProperty( "pw", pw, false ) );
                sb.Append( CreateJsonStringProperty( "ssoIdentity", ssoId, false ) );
                // The status is sent as a string, so 1 becomes "1" and 0 becomes "0".
                sb.Append( CreateJsonStringProperty( "userStatus", userStatus.ToString(), false ) );
                sb.Append( CreateJsonStringProperty( "group", group, false ) );
                // The role is sent as the enum member name.
                sb.Append( CreateJsonStringProperty( "role", role.ToString(), false ) );
                sb.Append( CreateJsonStringProperty( "notificationMethod", notification.ToString(), true ) );
                sb.Append( "}" );

                // Only the user name and request type are traced here, so the request body with
                // the password is not written to the trace file.
                WriteTraceFile( username, "[AuthServerRestApi] Request:{0}:{1}", username, "add_user" );

                string jsonResponse;
                if ( SendRestJson( sb.ToString(), out jsonResponse, EndPoint ) ) {
                    var response = JsonConvert.DeserializeObject<dynamic>( jsonResponse );
                    fRc = GetReponseCode(response, username);
                }
                else {
                    FormatSendRestRequestFailed( jsonResponse, EndPoint );
                }
            }
            catch ( Exception ex ) {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return fRc;
        }

        /// <summary>
        /// Updates the users first name, last name, email, mobile in the user directory.
        /// </summary>
        /// <param name='username'>Username.</param>
        /// <param name='firstName'>First name of the user.</param>
        /// <param name='lastName'>Last name of the user.</param>
        /// <param name='email'>E-mail of the user.</param>
        /// <param name='mobile'>Telephone number of the user.</param>
        public bool UpdateUser( string username, string firstName, string lastName, string email, string mobile) {
            bool fRc = false;
            StringBuilder sb = new StringBuilder();
            try {
                sb.Append( "{" );
                AddServerAccountInfo( sb );
                // The request type is "add_user", the same as AddUser, and only name, mobile and
                // e-mail are sent. email is the last property and the one passed true.
                sb.Append( CreateJsonStringProperty( "type", "add_user", false ) );
                sb.Append( CreateJsonStringProperty( "username", username, false ) );
                sb.Append( CreateJsonStringProperty( "firstName", firstName, false ) );
                sb.Append( CreateJsonStringProperty( "lastName", lastName, false ) );
                sb.Append( CreateJsonStringProperty( "mobile", mobile, false ) );
                sb.Append( CreateJsonStringProperty( "email", email, true ) );
                sb.Append( "}" );

                // The full request body is traced, including name, mobile and e-mail.
                WriteTraceFile( username, "[AuthServerRestApi] Request: {0}", sb );

                string jsonResponse;
                if ( SendRestJson( sb.ToString(), out jsonResponse, EndPoint ) ) {
                    var response = JsonConvert.DeserializeObject<dynamic>( jsonResponse );
                    fRc = GetReponseCode(response, username);
                }
                else {
                    FormatSendRestRequestFailed( jsonResponse, EndPoint );
                }
            }
            catch ( Exception ex ) {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return fRc;
        }

        /// <summary>
        /// Updates the users status in the user directory.
        /// </summary>
        /// <param name='username'>Username.</param>
        /// <param name='userStatus'>User status, where 1=enabled, 0=disabled.</param>
        public bool UpdateUserStatus( string username, int userStatus) {
            bool fRc = false;
            StringBuilder sb = new StringBuilder();
            try {
                sb.Append( "{" );
                AddServerAccountInfo( sb );
                // The request type is "add_user", with only the user name and status as payload.
                // userStatus is the last property and the one passed true.
                sb.Append( CreateJsonStringProperty( "type", "add_user", false ) );
                sb.Append( CreateJsonStringProperty( "username", username, false ) );
                // The status is sent as a string, so 1 becomes "1" and 0 becomes "0".
                sb.Append( CreateJsonStringProperty( "userStatus", userStatus.ToString(), true ) );
                sb.Append( "}" );

                WriteTraceFile( username, "[AuthServerRestApi] Request: {0}", sb );

                string jsonResponse;
                if ( SendRestJson( sb.ToString(), out jsonResponse, EndPoint ) ) {
                    var response = JsonConvert.DeserializeObject<dynamic>( jsonResponse );
                    fRc = GetReponseCode(response, username);
                }
                else {
                    FormatSendRestRequestFailed( jsonResponse, EndPoint );
                }
            }
            catch ( Exception ex ) {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return fRc;
        }

        /// <summary>
        /// The ChangeUserPassword method updates the password of an existing user.
        /// </summary>
        /// <returns><c>true</c>, if user password was updated., <c>false</c> otherwise.</returns>
        /// <param name="username">Username.</param>
        /// <param name="newPassword">New user password.</param>
        /// <param name="fromEmailAddress">From address of the email.</param>
        /// <param name="fromEmailName">From name of the email.</param>
        /// <param name="emailSubject">Email subject.</param>
        /// <param name="emailBody">Email body.</param>
        /// <param name="html">If set to <c>true</c> meails will be sent in HTML otherwise plain text.</param>
        /// <param name="authenticationDirectory">If set to <c>Local</c> the user will be authenticated locally in the SyleLio realm otherwise <c>SyleLio</c> the user will be authenticated using the selected username directory document.</param>
        public bool ChangeUserPassword(string username, string newPassword, string fromEmailAddress, string fromEmailName,
            string emailSubject, string emailBody, bool html, AuthenticationDirectory authenticationDirectory = Constants.AuthenticationDirectory.SyleLio) {
            // This method has no try/catch. Exceptions from building, sending or deserializing
            // propagate to the caller, and _errorMsg and ErrorCode are not set by this method.
            bool fRc = false;
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            AddServerAccountInfo( sb );
            sb.Append(CreateJsonStringProperty("type", "change_user_password", false));
            sb.Append(CreateJsonStringProperty("username", username, false));
            sb.Append(CreateJsonStringProperty("pw", newPassword, false));
            sb.Append(CreateJsonStringProperty("fromEmailName", fromEmailName, false));
            sb.Append(CreateJsonStringProperty("fromEmailAddress", fromEmailAddress, false));
            sb.Append(CreateJsonStringProperty("emailSubject", emailSubject, false));
            sb.Append(CreateJsonStringProperty("emailBody", emailBody, false));
            // The flag is sent as the string "1" or "0", not as a JSON boolean.
            sb.Append(CreateJsonStringProperty("html", html ? "1" : "0", false));
            // The directory enum is sent as its numeric value, and it defaults to SyleLio when
            // the argument is omitted.
            sb.Append(CreateJsonIntProperty("directory", (int)authenticationDirectory, true));
            sb.Append("}");

            // Only the user name and request type are traced here, so the new password and the
            // e-mail fields are not written to the trace file. The first argument is an empty
            // string, unlike the other methods, which pass the user name.
            WriteTraceFile( "", "[AuthServerRestApi] Request:{0}:{1}", username, "change_user_password" );

            string jsonResponse;
            if (SendRestJson(sb.ToString(), out jsonResponse, EndPoint)) {
                dynamic response = JsonConvert.DeserializeObject<dynamic>( jsonResponse );
                // The response is checked with a fixed label instead of the user name, unlike the
                // other methods in this class.
                fRc = GetReponseCode(response, "password_recovery_change_password");
            }
            else {
                FormatSendRestRequestFailed( jsonResponse, EndPoint );
            }

            return fRc;
        }
        #endregion
    }
}
