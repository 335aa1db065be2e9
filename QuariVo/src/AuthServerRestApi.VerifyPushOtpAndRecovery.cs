/*
 * Wraps authentication-server operations: looking up a user's verify methods, checking push
 * status, changing a password during recovery, provisioning a push device, sending an OTP and
 * sending a push message. Each method builds a JSON body by hand from the CreateJson*Property
 * helpers, writes it to the trace file, posts it to EndPoint through SendRestJson and parses the
 * reply with Newtonsoft into a dynamic object. GetReponseCode then decides whether the call
 * succeeded. A failed send goes to FormatSendRestRequestFailed, and a caught exception stores its
 * message in _errorMsg and sets ErrorCode to AuthServerApiRestError. MaskSecret keeps passwords
 * out of the traced request text.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Web;


namespace QuariVo
{
    public partial class AuthServerRestApi
    {
        /// <summary>
        /// On failure the caller still receives methods as the one-element array {"NA"}. It is
        /// replaced only after GetReponseCode accepts the reply, by converting the reply's
        /// "methods" array with ToObject&lt;string[]&gt;.
        /// </summary>
        public bool GetVerifyMethods(string username, string printedSerialNumber, out string[] methods)
        {
            bool success = false;
            methods = new string[] { "NA" };
            try
            {
                StringBuilder json = new StringBuilder();
                json.Append("{");
                AddServerAccountInfo(json);
                // The "type" value selects the server operation. In every request built in this
                // class, only the last property passes true and the earlier ones pass false, so a
                // new field added at the end must take over the true flag.
                json.Append(CreateJsonStringProperty("type", "get_verified_methods", false));
                json.Append(CreateJsonStringProperty("psn", printedSerialNumber, false));
                json.Append(CreateJsonStringProperty("username", username, true));
                json.Append("}");
                WriteTraceFile(username, "[AuthServerRestApi] Request: {0}", json);

                string resp;
                if (SendRestJson(json.ToString(), out resp, EndPoint))
                {
                    dynamic getMethodResult = Newtonsoft.Json.JsonConvert.DeserializeObject(resp);
                    success = GetReponseCode(getMethodResult, username);
                    if (success)
                        methods = getMethodResult["methods"].ToObject<string[]>();
                }
                else
                {
                    FormatSendRestRequestFailed(resp, EndPoint);
                }
            }
            catch (Exception ex)
            {
                // A caught exception returns false at once, so any value already assigned to
                // success is discarded.
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }
            return success;
        }

        /// <summary>
        /// Asks whether a pending push request has been approved, using the authnUserReqId that
        /// SendPushMessage hands back as pushToken. Unlike the other requests, this body carries no
        /// AddServerAccountInfo fields.
        /// </summary>
        public bool IsPushUserAuthenticated(string username, string authnUserReqId)
        {
            bool success = false;
            StringBuilder json = new StringBuilder();
            try
            {
                json.Append("{");
                json.Append(CreateJsonStringProperty("type", "is_user_push_authenticated", false));
                json.Append(CreateJsonStringProperty("username", username, false));
                json.Append(CreateJsonStringProperty("authnUserReqId", authnUserReqId, true));
                json.Append("}");
                WriteTraceFile("", "[AuthServerRestApi] Request: {0}", json);

                string resp;
                if (SendRestJson(json.ToString(), out resp, EndPoint))
                {
                    dynamic queryPushAuthnStatusResult = Newtonsoft.Json.JsonConvert.DeserializeObject(resp);
                    // The request type label, not the username, is passed as GetReponseCode's
                    // second argument. The method's result is exactly that call's verdict.
                    success = GetReponseCode(queryPushAuthnStatusResult, "is_user_push_authenticated");
                }
                else
                {
                    FormatSendRestRequestFailed(resp, EndPoint);
                }
            }
            catch (Exception ex)
            {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }
            return success;
        }

        /// <summary>
        /// Sends recovery identifiers rid and mid together with the new password and the text of
        /// the confirmation email. The html flag is sent as the string "1" or "0". Nothing in this
        /// method catches exceptions, so errors from sending or parsing reach the caller.
        /// </summary>
        public bool PasswordRecoveryChangePassword(string rid, string mid, string newPassword, string fromEmailAddress, 
            string fromEmailName, string emailSubject, string emailBody, bool html)
        {
            bool success = false;
           
	        StringBuilder json = new StringBuilder();
	        json.Append("{");
	        AddServerAccountInfo(json);

            json.Append(CreateJsonStringProperty("type", "password_recovery_change_password", false));
            json.Append(CreateJsonStringProperty("rid", rid, false));
            json.Append(CreateJsonStringProperty("mid", mid, false));
            json.Append(CreateJsonStringProperty("pw", newPassword, false));
            json.Append(CreateJsonStringProperty("fromEmailName", fromEmailName, false));
            json.Append(CreateJsonStringProperty("fromEmailAddress", fromEmailAddress, false));
            json.Append(CreateJsonStringProperty("emailSubject", emailSubject, false));
            json.Append(CreateJsonStringProperty("emailBody", emailBody, false));
            json.Append(CreateJsonStringProperty("html", html ? "1" : "0", true));
            json.Append("}");
            // The trace gets a copy with every occurrence of newPassword masked, while the
            // unmasked json is what gets sent.
            WriteTraceFile("password_recovery_change_password", "[AuthServerRestApi] Request: {0}", MaskSecret(json.ToString(), newPassword));

            string resp;
	        if (SendRestJson(json.ToString(), out resp, EndPoint))
	        {
                dynamic passwordRecoveryChangePasswordResult = Newtonsoft.Json.JsonConvert.DeserializeObject(resp);
                success = GetReponseCode(passwordRecoveryChangePasswordResult, "password_recovery_change_password");
			}
	        else
	        {
                FormatSendRestRequestFailed(resp, EndPoint);
			}
	        return success;
        }

        // Return encoded provisioning (QR Code) data.  null if it fails
        public string ProvisionPushDevice(string username, string password, string activationId, Constants.PushMobileOsType pushType, 
            string deviceName,  string token, string relyingPartner)
        {
            string otpProvisioning = string.Empty;
            try
            {
                StringBuilder json = new StringBuilder();
                json.Append("{");
                AddServerAccountInfo(json);
                json.Append(CreateJsonStringProperty("type", "get_oath_device_qrcode", false));
                json.Append(CreateJsonStringProperty("username", username, false));
                json.Append(CreateJsonStringProperty("pw", password, false));
                // pushType is written as the enum's integer through CreateJsonIntProperty, and
                // activationId is sent under the name "deviceId".
                json.Append(CreateJsonIntProperty("pushType", (int)pushType, false));
                json.Append(CreateJsonStringProperty("deviceName", deviceName, false));
                json.Append(CreateJsonStringProperty("token", token, false));
                json.Append(CreateJsonStringProperty("relyingPartner", relyingPartner, false));
                json.Append(CreateJsonStringProperty("deviceId", activationId, true));

                json.Append("}");
                // The password is masked in the trace only. The request itself carries it in the
                // "pw" field.
                WriteTraceFile(username, "[AuthServerRestApi] Request: {0}", MaskSecret(json.ToString(), password));

                string resp;
                if (SendRestJson(json.ToString(), out resp, EndPoint))
                {
                    dynamic provisionPushDeviceResult = Newtonsoft.Json.JsonConvert.DeserializeObject(resp);
                    if (GetReponseCode(provisionPushDeviceResult, username))
                    {
                        // Reads "provisionToken" from the dynamic reply. This happens only after
                        // GetReponseCode has accepted the response.
                        otpProvisioning = provisionPushDeviceResult["provisionToken"];
                    }
                }
                else
                {
                    FormatSendRestRequestFailed(resp, EndPoint);
                }
            }
            catch (Exception ex)
            {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return null;
            }
            return otpProvisioning;
        }

        /// <summary>
        /// allowNoTokens defaults to false and is written as a JSON boolean.
        /// </summary>
        public bool SendOtp(string username, Constants.SendOtpDeliveryMethods deliveryMethod, bool allowNoTokens = false)
        {
            bool success = false;
            StringBuilder json = new StringBuilder();
            try
            {
                json.Append("{");
                AddServerAccountInfo(json);
                json.Append(CreateJsonStringProperty("type", "send_oath_otp", false));
                json.Append(CreateJsonStringProperty("username", username, false));
                json.Append(CreateJsonBoolProperty("allowNoTokens", allowNoTokens, false));
                // The delivery method enum is sent as its integer in string form, so an enum value
                // of 2 becomes "2". This differs from ProvisionPushDevice, which writes pushType
                // as a JSON number.
                json.Append(CreateJsonStringProperty("deliveryMethod", ((int)deliveryMethod).ToString(), true));
                json.Append("}");
                WriteTraceFile(username, "[AuthServerRestApi] Request: {0}", json);

                string resp;
                if (SendRestJson(json.ToString(), out resp, EndPoint))
                {
                    dynamic sendOtpResp = Newtonsoft.Json.JsonConvert.DeserializeObject(resp);
                    success = GetReponseCode(sendOtpResp, username);
                }
                else
                {
                    FormatSendRestRequestFailed(resp, EndPoint);
                }
            }
            catch (Exception ex)
            {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }
            return success;
        }

        // Authenticate user via push 
        public bool SendPushMessage(string username, Constants.SendPushMessageDeliveryMethods sendMethod, string account,
                    string displayLoginName, string appName, string action, string rp, out string pushToken)
        {
            pushToken = string.Empty;
            bool success = false;
            StringBuilder json = new StringBuilder();
            try
            {
                json.Append("{");
                AddServerAccountInfo(json);
                json.Append(CreateJsonStringProperty("type", "send_push_message", false));
                json.Append(CreateJsonStringProperty("username", username, false));
                json.Append(CreateJsonStringProperty("authnAccount", displayLoginName, false));
                json.Append(CreateJsonStringProperty("authnReason", action, false));
                json.Append(CreateJsonStringProperty("relyingPartyUrl", rp, false));
                json.Append(CreateJsonStringProperty("appName", appName, false));
                json.Append(CreateJsonStringProperty("deliveryMethod", ((int)sendMethod).ToString(), true));
                json.Append("}");
                WriteTraceFile(username, "[AuthServerRestApi] Request: {0}", json);

                string resp;
                if (SendRestJson(json.ToString(), out resp, EndPoint))
                {
                    dynamic sendMessageResp = Newtonsoft.Json.JsonConvert.DeserializeObject(resp);
                    success = GetReponseCode(sendMessageResp, username);
                    if (success)
                    {
                        // The returned "authnUserReqId" is the value later passed to
                        // IsPushUserAuthenticated to poll whether the user approved the push.
                        pushToken = sendMessageResp["authnUserReqId"];
                    }
                }
                else
                {
                    FormatSendRestRequestFailed(resp, EndPoint);
                }
            }
            catch (Exception ex)
            {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }
            return success;
        }

        // Hide a secret value in text written to the trace file
        private static string MaskSecret(string text, string secret)
        {
            // String.Replace throws on a null or empty old value, so this guard returns the text
            // unchanged in those cases; a null text also comes back as null.
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(secret))
                return text;
            return text.Replace(secret, "********");
        }
    }
}
