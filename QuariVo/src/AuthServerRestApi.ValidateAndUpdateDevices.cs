/*
 * Builds JSON request bodies for an authentication server's REST endpoint to resynchronize and
 * validate OTP devices, enable or disable a device, rename a FIDO device and validate a user's
 * password. Each public call appends "{", then the account credentials from AddServerAccountInfo,
 * then a "type" property naming the operation, then its own fields and finally "}". It traces the
 * request type and posts the body through SendRestJson to EndPoint. A successful send is
 * deserialized into a dynamic object and judged by GetReponseCode; a failed send is passed to
 * FormatSendRestRequestFailed and leaves the result false. Exceptions are caught and recorded in
 * _errorMsg and ErrorCode (AuthServerApiRestError) instead of propagating.
 */
using Newtonsoft.Json;
using QuariVo.Logger;
using System;
using System.IO.Compression;
using System.Net;
using System.Text;
using static QuariVo.Constants;

namespace QuariVo
{
    public partial class AuthServerRestApi
    {
        /// <summary>
        /// Sends two codes from the device identified by printedSerialNumber so the server can
        /// resynchronize it; true only when GetReponseCode accepts the server's reply.
        /// </summary>
        public bool SyncOtp( string username,  string otp1,  string otp2, int syncSize, string printedSerialNumber)
        {
            var result = false;            
            var sb = new StringBuilder();
            try
            {
                sb.Append("{");
                AddServerAccountInfo(sb);
                sb.Append(CreateJsonStringProperty("type", "sync_oath_device", false));                
                sb.Append(CreateJsonStringProperty("username", username, false));
                sb.Append(CreateJsonStringProperty("otp1", otp1, false));
                sb.Append(CreateJsonStringProperty("otp2", otp2, false));                
                // syncSize is converted with ToString and passed as a string value, so 20 is sent
                // as the text "20".
                sb.Append(CreateJsonStringProperty("syncSize", syncSize.ToString(), false));
                // Only the final property before the closing brace is passed true; every earlier
                // property in each request is passed false.
                sb.Append(CreateJsonStringProperty("psn", printedSerialNumber, true));
                sb.Append("}");

                WriteTraceFile(username, "[AuthServerRestApi] Request: {0}", "sync_oath_device");

                // jsonString is used on both branches: it is parsed on success and handed to
                // FormatSendRestRequestFailed on failure.
                if (SendRestJson(sb.ToString(), out var jsonString, EndPoint))
                {

                    var response = JsonConvert.DeserializeObject<dynamic>(jsonString);
                    // A send that succeeds can still yield false, because the outcome is whatever
                    // GetReponseCode decides from the parsed response.
                    result =  GetReponseCode(response, username);
                }
                else
                {
                    FormatSendRestRequestFailed(jsonString, EndPoint);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failure to parse jsonString, becomes the stored
                // message and the generic REST error code; callers read _errorMsg and ErrorCode to
                // tell an error from a plain rejection.
                this._errorMsg = ex.Message;
                this.ErrorCode = AuthServerApiRestError;

                return false;
            }

            return result;
        }                
                                
        /// <summary>
        /// One method covers both directions: enabled picks "enable_device" or "disable_device",
        /// and the same choice is repeated for the trace entry.
        /// </summary>
        public bool UpdateDeviceStatus(string username, string printedSerialNumber, bool enabled)
        {
            var result = false;              
            var sb = new StringBuilder();

            try
            {                
                sb.Append("{");
                AddServerAccountInfo(sb);                          
                sb.Append(CreateJsonStringProperty("type", enabled ? "enable_device" : "disable_device", false));
                sb.Append(CreateJsonStringProperty("username", username, false));                 
                sb.Append(CreateJsonStringProperty("psn", printedSerialNumber, true));                                
                sb.Append("}");
                
                WriteTraceFile(username, "[AuthServerRestApi] Request: {0}", enabled ? "enable_device" : "disable_device");

                if (SendRestJson(sb.ToString(), out var jsonString, EndPoint))
                {

                    var response = JsonConvert.DeserializeObject<dynamic>(jsonString);
                    result =  GetReponseCode(response, username);
                }
                else
                {
                    FormatSendRestRequestFailed(jsonString, EndPoint);
                }                
            }
            catch (Exception ex)
            {
                this._errorMsg = ex.Message;
                this.ErrorCode = AuthServerApiRestError;
                
                return false;
            }

            return result;
        }

        /// <summary>
        /// Unlike the other requests, no username property is sent; the device is addressed by
        /// deviceId alone, and username only labels the trace entry.
        /// </summary>
        public bool UpdateDeviceUserDefinedName(string username, int deviceId, string userDefinedName)
        {
            var result = false;            
            var sb = new StringBuilder();
            try
            {
                sb.Append("{");
                AddServerAccountInfo(sb);
                sb.Append(CreateJsonStringProperty("type", "update_fido_device_name", false));
                // deviceId is sent as text, so 42 goes out as "42".
                sb.Append(CreateJsonStringProperty("deviceId", deviceId.ToString(), false));
                sb.Append(CreateJsonStringProperty("userDefinedName", userDefinedName, true));
                sb.Append("}");

                WriteTraceFile(username, "[AuthServerRestApi] Request: {0}", "update_fido_device_name");

                if (SendRestJson(sb.ToString(), out var jsonString, EndPoint))
                {

                    var response = JsonConvert.DeserializeObject<dynamic>(jsonString); 
                    result =  GetReponseCode(response, username);
                }
                else
                {
                    FormatSendRestRequestFailed(jsonString, EndPoint);
                }
            }
            catch (Exception ex)
            {
                this._errorMsg = ex.Message;
                this.ErrorCode = AuthServerApiRestError;
                
                return false;
            }

            return result;
        }

        /// <summary>
        /// Validates a single OTP for the device with printedSerialNumber; true only when the
        /// server's response passes GetReponseCode.
        /// </summary>
        public bool ValidateOtp(string username, string otp, string printedSerialNumber)
        {

            var result = false;                      
            var sb = new StringBuilder();

            try
            {
                sb.Append("{");
                AddServerAccountInfo(sb);
                sb.Append(CreateJsonStringProperty("type", "validate_oath_otp", false));                
                sb.Append(CreateJsonStringProperty("username", username, false));
                sb.Append(CreateJsonStringProperty("otp", otp, false));
                sb.Append(CreateJsonStringProperty("psn", printedSerialNumber, true));
                sb.Append("}");               

                WriteTraceFile(username, "[AuthServerRestApi] Request: {0}", "validate_oath_otp");

                if (SendRestJson(sb.ToString(), out var jsonString, EndPoint))
                {

                    var response = JsonConvert.DeserializeObject<dynamic>(jsonString);
                    result =  GetReponseCode(response, username);                    
                }
                else
                {
                    FormatSendRestRequestFailed(jsonString, EndPoint);
                }
            }
            catch (Exception ex)
            {
                this._errorMsg = ex.Message;
                this.ErrorCode = AuthServerApiRestError;
                
                return false;
            }

            return result;
        }

        /// <summary>
        /// The PIN travels in the same body as the OTP, so both are checked by one request.
        /// </summary>
        public bool ValidateOtpPinMode(string username, string otp, string pin, string printedSerialNumber)
        {
            var result = false;            
            var sb = new StringBuilder();

            try
            {
                sb.Append("{");
                AddServerAccountInfo(sb);
                sb.Append(CreateJsonStringProperty("type", "validate_otp_pin_mode", false));
                sb.Append(CreateJsonStringProperty("username", username, false));
                sb.Append(CreateJsonStringProperty("otp", otp, false));                
                sb.Append(CreateJsonStringProperty("pin", pin, false));
                sb.Append(CreateJsonStringProperty("psn", printedSerialNumber, true));
                sb.Append("}");               

                // Here the username goes into the format arguments instead of the prefix, so for
                // user1 the entry reads "|[AuthServerRestApi]
                // Request:user1:validate_otp_pin_mode".
                WriteTraceFile("", "[AuthServerRestApi] Request:{0}:{1}", username, "validate_otp_pin_mode");

                if (SendRestJson(sb.ToString(), out var jsonString, EndPoint))
                {

                    var response = JsonConvert.DeserializeObject<dynamic>(jsonString);
                    result =  GetReponseCode(response, username);
                    
                }
                else
                {
                    FormatSendRestRequestFailed(jsonString, EndPoint);
                }
            }
            catch (Exception ex)
            {
                this._errorMsg = ex.Message;
                this.ErrorCode = AuthServerApiRestError;

                return false;
            }

            return result;
        }

        public bool ValidateUser(string username, string password, out string sessionToken, out AdminRoleEnum userRole)
        {
            var result = false;            
            var sb = new StringBuilder();
            // Both out values are set before the try, so every path has defined values: an empty
            // token and None on send failure or exception.
            sessionToken = string.Empty;
            userRole = AdminRoleEnum.None;

            try
            {
                sb.Append("{");
                AddServerAccountInfo(sb);
                sb.Append(CreateJsonStringProperty("type", "validate_user", false));
                sb.Append(CreateJsonStringProperty("username", username, false));
                sb.Append(CreateJsonStringProperty("pw", password, true));                
                sb.Append("}");

                WriteTraceFile("", "[AuthServerRestApi] Request:{0}:{1}", username, "validate_user");

                if (SendRestJson(sb.ToString(), out var jsonString, EndPoint))
                {

                    var response = JsonConvert.DeserializeObject<dynamic>(jsonString);
                    result =  GetReponseCode(response, username);

                    if (result)
                    {
                        // The token is read only after GetReponseCode accepts the response.
                        sessionToken = response["sessionToken"];
                        try
                        {
                            // Enum.Parse matches the role text against AdminRoleEnum member names,
                            // case-sensitively, or accepts a numeric string. An unknown value
                            // throws, and the inner catch keeps None without changing result.
                            if (response["userRole"] != null)
                                userRole = (AdminRoleEnum)Enum.Parse(typeof(AdminRoleEnum), (string)response["userRole"]);
                        }
                        catch (Exception)
                        {
                            //the role stays None when the server's value can't be read.
                        }
                    }

                }
                else
                {
                    FormatSendRestRequestFailed(jsonString, EndPoint);
                }
            }
            catch (Exception ex)
            {
                this._errorMsg = ex.Message;
                this.ErrorCode = AuthServerApiRestError;
            }

            return result;
        }

        /// <summary>
        /// Does nothing unless tracing is on. Username and message are joined first, so a
        /// placeholder in message survives untouched for _log.Trace with args. For example,
        /// ("user1", "[AuthServerRestApi] Request: {0}", "validate_oath_otp") gives the format
        /// "user1|[AuthServerRestApi] Request: {0}" plus one argument.
        /// </summary>
        public void WriteTraceFile(string username, string message, params object[] args)
        {
            if (!_log.TraceOn)
                return;

            var formattedMessage = string.Format("{0}|{1}", username, message);
            _log.Trace("REST_Api_Log", formattedMessage, args);
        }

        /// <summary>
        /// Both account properties are passed false because every caller appends the type property
        /// next. When _useHttpHeader is set nothing is appended, and the body begins directly with
        /// "type".
        /// </summary>
        private void AddServerAccountInfo(StringBuilder sb)
        {
            //Account credentials go into the JSON body unless they are sent by the HTTP header.
            if(_useHttpHeader)            
                return;            

            WriteTraceFile("", "[AuthServerRestApi] Setting Json Account Info");

            // A blank LoginName only produces a trace entry; both properties are still appended
            // with whatever LoginName and LoginKey hold.
            if (String.IsNullOrEmpty(LoginName))
                WriteTraceFile("", "[AuthServerRestApi] Setting Json Account has some blank credentials");

            sb.Append(CreateJsonStringProperty("spAccountLoginName", LoginName, false));
            sb.Append(CreateJsonStringProperty("spAccountLoginKey", LoginKey, false));
        }
    }
}
