namespace QuariVo {
    using System;
    using System.Text;
    using System.Web;
    using Newtonsoft.Json;

    /// <summary>
    /// Wraps all of the REST API calls to authenticate users.
    /// </summary>
    public partial class AuthServerRestApi {
        /// <summary>
        /// Validate that a given session token is still valid for a given user.
        /// </summary>
        public bool CheckMobileSessionToken(string sessionToken) {
            Boolean result = false;
            StringBuilder sendBuffer = new StringBuilder();

            try {
                sendBuffer.Append("{");
                // Account info goes in straight after the opening brace, ahead of the request
                // properties, in every request except the push device deletion.
                AddServerAccountInfo(sendBuffer);
                // Across these requests, the last argument is true only for the property written
                // just before the closing brace. Keep that pattern when adding or reordering
                // properties.
                sendBuffer.Append(CreateJsonStringProperty("type", "is_session_token_valid", false));
                sendBuffer.Append(CreateJsonStringProperty("sessionToken", sessionToken, true));
                sendBuffer.Append("}");
                WriteTraceFile("is_session_token_valid",
                    "[AuthServerRestApi] Request: {0}", sendBuffer);

                if (SendRestJson(sendBuffer.ToString(),
                    out string recvBuffer, EndPoint)) {
                    dynamic jsonObj = JsonConvert.DeserializeObject(recvBuffer);
                    // A false return covers both a token the server reports as invalid and a call
                    // that never completed. The return value alone does not tell them apart.
                    result = GetReponseCode(jsonObj,
                        "is_session_token_valid");
                }
                else {
                    // On a failed send, result is left false and the failure is recorded from the
                    // received buffer and the endpoint.
                    FormatSendRestRequestFailed(recvBuffer, EndPoint);
                }
            }
            catch (Exception ex) {
                // Any exception ends the call with false and AuthServerApiRestError. This includes
                // serialization, transport, JSON parsing, or a dynamic member lookup on an
                // unexpected response shape.
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return result;
        }

        /// <summary>
        /// On success it is expected that a new SessionToken value will be in the sessionToken output variable.
        /// This should be returned from an Ajax call and stored in the HTML in a hidden variable. It will be
        /// used to authenticate single fido actions without the user having to enter their password each time.
        /// </summary>
        /// <param name="username">Username of the end user.</param>
        /// <param name="pw">Password to authenticate the user with.</param>
        /// <param name="tokenDurationMins">Total number of minutes the sessionToken will be valid for.</param>
        /// <param name="sessionToken">On success this will have the session token value.</param>
        /// <param name="errorCode">Set to an empty string; errors are reported through the ErrorCode property.</param>
        /// <param name="errorMessage">Set to an empty string.</param>
        /// <returns>True if ok, false if failed.</returns>
        public bool CreateMobileSessionToken(string username, string pw, int tokenDurationMins,
                                          out string sessionToken,
                                          out string errorCode,
                                          out string errorMessage) {
            Boolean result = false;
            StringBuilder sendBuffer = new StringBuilder();

            // The outputs are cleared before anything can fail, so every return path leaves them
            // defined. errorCode and errorMessage are never filled in by this method.
            sessionToken = string.Empty;
            errorCode = string.Empty;
            errorMessage = string.Empty;

            try {
                sendBuffer.Append("{");
                AddServerAccountInfo(sendBuffer);
                sendBuffer.Append(CreateJsonStringProperty("type", "create_session_token", false));
                sendBuffer.Append(CreateJsonStringProperty("username", username, false));
                sendBuffer.Append(CreateJsonStringProperty("pw", pw, false));
                sendBuffer.Append(CreateJsonIntProperty("sessionTokenDurationMinutes",
                    tokenDurationMins, true));

                sendBuffer.Append("}");
                WriteTraceFile(username,
                    "[AuthServerRestApi] Request: {0}",
                    sendBuffer.ToString().Replace(CreateJsonStringProperty("pw", pw, false),
                        CreateJsonStringProperty("pw", "********", false)));

                if (SendRestJson(sendBuffer.ToString(), out string recvBuffer, EndPoint)) {
                    dynamic jsonObj = JsonConvert.DeserializeObject(recvBuffer);
                    result = GetReponseCode(jsonObj, username);
                    // The token is copied only when the server reports success and the response
                    // carries a sessionToken property. Otherwise the caller gets an empty string.
                    if (result &&
                        (jsonObj["sessionToken"] != null)) {
                        sessionToken = jsonObj["sessionToken"];
                    }
                }
                else {
                    FormatSendRestRequestFailed(recvBuffer, EndPoint);
                }

                return result;
            }
            catch (Exception ex) {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }
        }


        /// <summary>
        /// Sends to the SyleLio servers a request for a challenge code for a specific user and printed serial number.
        /// </summary>
        /// <param name="username">Username of the person that will eventually be authenticating. </param>
        /// <param name="printedSerialNumber">Printed serial number of the Server MFA Token that will be authenticating.</param>
        /// <param name="serverChallengeCode">The server challenge code that will be returned.</param>
        /// <returns>True if ok, false otherwise.</returns>
        public bool CreateServerChallenge(string username, string printedSerialNumber,
                                       out string serverChallengeCode) {
            Boolean result = false;
            StringBuilder sendBuffer = new StringBuilder();


            // The challenge code is empty unless the response code reports success.
            serverChallengeCode = string.Empty;

            try {
                sendBuffer.Append("{");
                AddServerAccountInfo(sendBuffer);
                sendBuffer.Append(CreateJsonStringProperty("type", "create_server_challenge", false));
                sendBuffer.Append(CreateJsonStringProperty("username", username, false));
                sendBuffer.Append(CreateJsonStringProperty("psn", printedSerialNumber, true));
                sendBuffer.Append("}");
                WriteTraceFile(username,
                    "[AuthServerRestApi] Request: {0}", sendBuffer);

                if (SendRestJson(sendBuffer.ToString(),
                    out string recvBuffer, EndPoint)) {
                    dynamic jsonObj = JsonConvert.DeserializeObject(recvBuffer);
                    result = GetReponseCode(jsonObj, username);

                    if (result) {
                        // The explicit cast is needed because jsonObj is dynamic and the out
                        // parameter is typed string.
                        serverChallengeCode = (string)jsonObj["serverChallengeCode"];
                    }
                }
                else {
                    FormatSendRestRequestFailed(recvBuffer, EndPoint);
                }
            }
            catch (Exception ex) {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return result;
        }

        /// <summary>
        /// Some BIOMETRIC FIDO servers might allow the ability to delete the local security keys on a fingerprint device.
        /// </summary>
        /// <param name="username">Username of a person that will have their keys deleted on all brands of the acquired fingerprint device.</param>
        /// <param name="keyname">Name of the key that was set at registration.</param>
        /// <param name="appId">Original appid value the keys were generated with.</param>
        /// <returns>True if ok, false if failed.</returns>
        public bool DeleteKey(string username, string keyname, string appId) {
            Boolean result = false;
            StringBuilder sendBuffer = new StringBuilder();

            try {
                // This check runs before any request is built, so a missing appId never reaches
                // the server. The caller sees the configuration message through the error fields.
                if (string.IsNullOrEmpty(appId)) {
                    _errorMsg = "Server.AppId is not set in configuration file. It should be the url of this site. Do not forget https://";
                    ErrorCode = AuthServerApiRestError;
                    return false;
                }

                sendBuffer.Append("{");
                AddServerAccountInfo(sendBuffer);
                sendBuffer.Append(CreateJsonStringProperty("type", "delete_key", false));
                sendBuffer.Append(CreateJsonStringProperty("username", username, false));
                sendBuffer.Append(CreateJsonStringProperty("appId", appId, false));
                // securityKeyName is written last, so it alone carries the closing flag.
                sendBuffer.Append(CreateJsonStringProperty("securityKeyName", keyname, true));
                sendBuffer.Append("}");
                WriteTraceFile(username,
                    "[AuthServerRestApi] Request: {0}", sendBuffer);

                if (SendRestJson(sendBuffer.ToString(),
                    out string recvBuffer, EndPoint)) {
                    dynamic jsonObj = JsonConvert.DeserializeObject(recvBuffer);
                    result = GetReponseCode(jsonObj, username);
                }
                else {
                    FormatSendRestRequestFailed(recvBuffer, EndPoint);
                }
            }
            catch (Exception ex) {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return result;
        }


        /// <summary>
        /// Some Mobile Apps that work with BIOMETRIC FIDO server will push biometrics at a device using PUSH messages.
        /// Use this method to remove that device from the list of push destinations. Device is basically an alias to a
        /// device token.
        /// </summary>
        /// <param name="username">Username of a person to delete the push device from.</param>
        /// <param name="pushType">GCM or ANPS push type messaging.</param>
        /// <param name="url">URL or package name of the RP app that push messages are registered for.</param>
        /// <param name="device">device name of the property to delete from list of push destination.</param>
        /// <param name="token">Originally acquired PUSH token. Helps make this number unique.</param>
        /// <returns>True if ok, false if failed.</returns>
        public bool DeletePushMobileUserDevice(string username,
            Constants.PushMobileOsType pushType,
            string url,
            string device,
            string token) {
            Boolean result = false;
            StringBuilder sendBuffer = new StringBuilder();

            try {
                sendBuffer.Append("{");
                sendBuffer.Append(CreateJsonStringProperty("type", "delete_push_user_device", false));
                // pushType is sent as the enum's integer value. Renumbering
                // Constants.PushMobileOsType changes what the server receives.
                sendBuffer.Append(CreateJsonIntProperty("pushType", (int)pushType, false));
                sendBuffer.Append(CreateJsonStringProperty("relyingPartner", url, false));
                sendBuffer.Append(CreateJsonStringProperty("username", username, false));
                sendBuffer.Append(CreateJsonStringProperty("token", token, false));
                sendBuffer.Append(CreateJsonStringProperty("deviceName", device, true));
                sendBuffer.Append("}");
                // An empty string is passed as the first trace argument here, even though a
                // username is available.
                WriteTraceFile(string.Empty,
                    "[AuthServerRestApi] Request: {0}", sendBuffer);

                if (SendRestJson(sendBuffer.ToString(),
                    out string recvBuffer, EndPoint)) {
                    dynamic jsonObj = JsonConvert.DeserializeObject(recvBuffer);
                    // The operation name, not the username, is passed to the response check.
                    result = GetReponseCode(jsonObj,
                        "delete_push_user_device");
                }
                else {
                    FormatSendRestRequestFailed(recvBuffer, EndPoint);
                }
            }
            catch (Exception ex) {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return result;
        }

        /// <summary>
        /// Deletes a given session token. Use this on the server to expire a session id if the end user has successfully logged out.
        /// This will prevent someone else from trying to reuse this session id and authenticate. It will eliminate the auto login feature.
        /// </summary>
        /// <param name="sessionToken">SessionID to be deleted.</param>
        public bool DeleteSessionToken(string sessionToken) {
            Boolean result = false;
            StringBuilder sendBuffer = new StringBuilder();

            try {
                sendBuffer.Append("{");
                AddServerAccountInfo(sendBuffer);
                sendBuffer.Append(CreateJsonStringProperty("type", "expire_session_token", false));
                sendBuffer.Append(CreateJsonStringProperty("sessionToken", sessionToken, false));
                // isFullDeletion is always sent as true, so this method has no way to request a
                // partial expiry.
                sendBuffer.Append(CreateJsonBoolProperty("isFullDeletion", true, true));
                sendBuffer.Append("}");
                WriteTraceFile(string.Empty, "[AuthServerRestApi] Request: {0}", sendBuffer);

                if (SendRestJson(sendBuffer.ToString(),
                    out string recvBuffer, EndPoint)) {
                    dynamic jsonObj = JsonConvert.DeserializeObject(recvBuffer);
                    result = GetReponseCode(jsonObj, string.Empty);
                }
                else {
                    FormatSendRestRequestFailed(recvBuffer, EndPoint);
                }
            }
            catch (Exception ex) {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                // result can only be set by a completed GetReponseCode call, so it is still false
                // whenever this catch runs.
                return result;
            }

            return result;
        }
    }
}
