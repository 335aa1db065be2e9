/*
 * Sends requests to an authentication server as JSON over HTTP POST and reports each outcome as a
 * bool. Each public request method builds a JSON body, either by hand with the CreateJson helpers
 * or by serializing DirectorySyncHeader. It writes that body to the trace file and passes it to
 * SendRestJson, which posts to EndPoint and returns the raw response text. After a successful post
 * the response is parsed into a dynamic object and GetReponseCode decides the result; after a
 * failed post the response text goes to FormatSendRestRequestFailed. Exceptions raised while
 * building or parsing are caught, stored in _errorMsg, and ErrorCode is set to
 * AuthServerApiRestError.
 */
namespace QuariVo
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Net;
    using System.IO;
    using System.Security.Cryptography;
    using System.Web;
    using Newtonsoft.Json;
    using QuariVo.Logger;

    public partial class AuthServerRestApi
    {
        /// <summary>
        /// Asks the server to send a password recovery email. All message content (sender, subject,
        /// body, reset URL) comes from the caller and is forwarded unchanged as string properties.
        /// Returns false on a failed post, a rejected response, or any exception.
        /// </summary>
        public bool SendRecoveryEmail(string email, string fromEmailAddress, string fromEmailName,
            string emailSubject, string emailBody, string resetPasswordUrl, bool html)
        {
            var retVal = false;
            var txBody = new StringBuilder();

            try
            {
                // Properties are appended in order, and the final CreateJson argument is false for
                // every one except the last, which passes true. A new property must keep that
                // pattern so the closing brace follows the last property.
                txBody.Append("{");
                AddServerAccountInfo(txBody);
                txBody.Append(CreateJsonStringProperty("type",
                    "send_password_recovery", false));
                txBody.Append(CreateJsonStringProperty("email", email, false));
                txBody.Append(CreateJsonStringProperty("fromEmailName", fromEmailName, false));
                txBody.Append(CreateJsonStringProperty("fromEmailAddress", fromEmailAddress, false));
                txBody.Append(CreateJsonStringProperty("emailSubject", emailSubject, false));
                txBody.Append(CreateJsonStringProperty("emailBody", emailBody, false));
                txBody.Append(CreateJsonStringProperty("resetPasswordUrl", resetPasswordUrl, false));
                // The flag travels as the string "1" or "0" through CreateJsonStringProperty, not
                // as a JSON boolean; for example, html = true gives the value "1".
                txBody.Append(CreateJsonStringProperty("html", html?"1":"0",true));
                txBody.Append("}");
                // The whole request, including the recipient and the email body, is written to the
                // trace file before sending.
                WriteTraceFile("", "[AuthServerRestApi] Request: {0}", txBody);
                if (SendRestJson(txBody.ToString(), out var response, EndPoint))
                {
                    // The response is parsed without a fixed type, so property access on oJResult
                    // is resolved at run time. Malformed JSON throws here and is handled by the
                    // catch below.
                    dynamic oJResult = JsonConvert.DeserializeObject<object>(response);

                    retVal = GetReponseCode(oJResult, "send_password_recovery");
                }
                else
                    FormatSendRestRequestFailed(response, EndPoint);
            }
            catch (Exception ex)
            {
                // Only exceptions from building the body or parsing the response reach this catch,
                // because SendRestJson catches its own. Failed posts are reported through
                // FormatSendRestRequestFailed instead.
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return retVal;
        }

        /// <summary>
        /// Posts inJson to endPoint and returns true once a response with a JSON content type has
        /// been read; response then holds the body text. On every false return, response holds a
        /// short message or the exception text instead, which callers hand to
        /// FormatSendRestRequestFailed.
        /// </summary>
        public bool SendRestJson(string inJson, out string response, string endPoint)
        {
            try
            {
                var httpWebRequest = (HttpWebRequest) WebRequest.Create(endPoint);
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = "POST";

                WriteTraceFile("proxy","AuthServerRestApi - _useHttpHeader {0}",_useHttpHeader);
                // Basic authorization is attached only when _useHttpHeader is set. Headers must be
                // set before the request stream is opened below.
                if (_useHttpHeader) SetBasicHttpAuthorizationHeader(httpWebRequest);
                if (!string.IsNullOrEmpty(ProxyAddress))
                {
                    WriteTraceFile("proxy", "AuthServerRestApi - Setting Proxy {0}", ProxyAddress);
                    // An address that WebProxy cannot parse as a URI throws here. The request is
                    // then abandoned with a generic message, and the detail goes only to the proxy
                    // trace.
                    try
                    {
                        httpWebRequest.Proxy = new WebProxy(ProxyAddress);
                    }
                    catch (Exception ex)
                    {
                        response = "Communications failure. See _log.";
                        WriteTraceFile("proxy", "AuthServerRestApi - Setting Proxy:{0} FAILED. Error={1}", 
                            ProxyAddress, ex.Message);
                        return false;
                    }
                }

                // Send the POST
                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    // Disposing the writer closes the request stream before GetResponse sends the
                    // request and waits for the reply.
                    streamWriter.Write(inJson);
                    streamWriter.Flush();
                    streamWriter.Close();
                }
                // GetResponse throws WebException for error HTTP statuses and connection failures.
                // The outer catch turns these into a false return, with the exception message as
                // response.
                using (var httpResponse = (HttpWebResponse) httpWebRequest.GetResponse())
                {
                    // The check is a case-sensitive substring test: "application/json;
                    // charset=utf-8" passes and "text/html" fails. A failure is logged together
                    // with the endpoint so that the endpoint can be checked.
                    if (!httpResponse.ContentType.Contains("json"))
                    {
                        response = "Bad request. See _log.";
                        WriteTraceFile("","Invalid Content-Type:{0}. Verify endpoint:{1} is valid",
                            httpResponse.ContentType, endPoint);
                        return false;
                    }
                    using (var responseStream = httpResponse.GetResponseStream())
                    {
                        // When no stream is available the method still returns true, with a fixed
                        // text in response instead of a body.
                        if (responseStream != null)
                        {
                            using (var streamReader = new StreamReader(responseStream))
                            {
                                // retrieve the response
                                response = streamReader.ReadToEnd();
                            }
                        }else response = "httpResponse.GetResponseStream() == null ";
                    }
                }
            }
            catch (Exception ex)
            {
                response = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        ///     RELAYING PARTY - Accept or Deny TAP Authorization Pending for userName
        /// </summary>
        /// <param name="appReqId">transactionId received in the TapAuthPushNotification</param>
        /// <param name="requestId">id received in the TapAuthPushNotification</param>
        /// <param name="errorCode">
        ///     0 == OK (Approve)
        ///     1700 == Backup Security Code is valid and application token matches (Approve)
		///     1401 == authentication failure or time out (Deny)
        ///     1 == General Failure (Deny)
        /// </param>
        /// <param name="errorMessage">String: the description message associated with errorCode</param>
        /// <returns>True if successful</returns>
        public bool SendTapAuthPushNotificationResponse(string appReqId, int requestId, int errorCode, string errorMessage)
        {
            var retVal = false;
            var txBody = new StringBuilder();

            try
            {
                txBody.Append("{");
                txBody.Append(CreateJsonStringProperty("type", "tap_auth_response", false));
                txBody.Append(CreateJsonIntProperty("requestId", requestId, false));
                // The request id is sent twice, under both "requestId" and "Id". errorCode is the
                // last property and closes the object; for example, 0 approves and 1401 denies, as
                // listed above.
                txBody.Append(CreateJsonIntProperty("Id", requestId, false));
                txBody.Append(CreateJsonStringProperty("appReqId", appReqId, false));
                txBody.Append(CreateJsonStringProperty("errorMessage", errorMessage, false));
                txBody.Append(CreateJsonIntProperty("errorCode", errorCode, true));
                txBody.Append("}");
                WriteTraceFile("", "[AuthServerRestApi] Request: {0}", txBody);

                if (SendRestJson(txBody.ToString(), out var response, EndPoint))
                {
                    dynamic oJResult = JsonConvert.DeserializeObject<object>(response);
                    retVal = GetReponseCode(oJResult, "tap_auth_response");
                }
                else
                    FormatSendRestRequestFailed(response, EndPoint);
            }
            catch (Exception ex)
            {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return retVal;
        }


        /// <summary>
        ///     Send Token Activation
        /// </summary>
        /// <param name="username">Username to send the token activation for</param>
        /// <param name="printedSerialNumber">Printed serial number of the hardware token</param>
        /// <param name="serverEndpoint">Endpoint which the token will be activated to</param>
        /// <param name="deliveryMethod">Delivery method</param>
        /// <returns>True if successful</returns>
        public bool SendTokenActivation(string username, string printedSerialNumber, string serverEndpoint,
            Constants.NotificationTransport deliveryMethod)
        {
            var retVal = false;
            var txBody = new StringBuilder();

            try
            {
                txBody.Append("{");
                AddServerAccountInfo(txBody);
                txBody.Append(CreateJsonStringProperty("type", "send_device_activation", false));
                txBody.Append(CreateJsonStringProperty("username", username, false));
                // A null serverEndpoint is replaced with an empty string so the property is always
                // present; for example, null and "" both send an empty value.
                txBody.Append(CreateJsonStringProperty("serverEndpoint",
                    string.IsNullOrEmpty(serverEndpoint) ? string.Empty : serverEndpoint, false));
                // Only NotificationTransport.Sms maps to "sms"; every other transport value is
                // sent as "email".
                txBody.Append(CreateJsonStringProperty("deliveryMethod",
                    deliveryMethod == Constants.NotificationTransport.Sms ? "sms" : "email", false));
                txBody.Append(CreateJsonStringProperty("psn", printedSerialNumber, true));
                txBody.Append("}");
                // The trace entry is tagged with username, while the other requests in this file
                // pass an empty tag.
                WriteTraceFile(username, "[AuthServerRestApi] Request: {0}", txBody);
                if (SendRestJson(txBody.ToString(), out var response, EndPoint))
                {
                    dynamic oJResult = JsonConvert.DeserializeObject<object>(response);

                    // GetReponseCode receives the username here rather than a request type name as
                    // in the other methods.
                    retVal = GetReponseCode(oJResult, username);
                }
                else
                    FormatSendRestRequestFailed(response, EndPoint);
            }
            catch (Exception ex)
            {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return retVal;
        }

        /// <summary>
        ///     Sync Directory
        /// </summary>
        /// <param name="adusers">Array of DirectorySyncUsers</param>
        /// <param name="group">AD GROUP ID</param>
        /// <param name="last">is last request</param>
        /// <param name="token">The optional token used to provide user creation configuration</param>
        /// <returns>True if successful</returns>
        public bool SyncDirectory(DirectorySyncUser[] adusers, int group, bool last, DirectorySyncHeaderToken token)
        {
            var retVal = false;

            try
            {
                // The header is serialized by Json.NET rather than assembled by hand, so its
                // property names come from DirectorySyncHeader's members, and adusers is written
                // as a JSON array. Per the parameter notes, last marks the final request of a
                // sync.
                var adSyncHeader = new DirectorySyncHeader
                {
                    adusers = adusers,
                    group = group,
                    last = last,
                    CreateToken = token != null
                };

                // TokenSettings is assigned only when a token was supplied. With a null token,
                // CreateToken is false and TokenSettings keeps whatever default
                // DirectorySyncHeader gives it.
                if (adSyncHeader.CreateToken) adSyncHeader.TokenSettings = token;

                var txBody = JsonConvert.SerializeObject(adSyncHeader, Formatting.Indented);
                WriteTraceFile("", "[AuthServerRestApi] Request: {0}", txBody);

                if (SendRestJson(txBody, out var response, EndPoint))
                {
                    dynamic oJResult = JsonConvert.DeserializeObject<object>(response);

                    retVal = GetReponseCode(oJResult, "event_log_sync_start");
                }
                else
                    FormatSendRestRequestFailed(response, EndPoint);
            }
            catch (Exception ex)
            {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return retVal;
        }

        /// <summary>
        ///     Sync Event Log
        /// </summary>
        /// <param name="syncItem">Returns the event sync item received from the server</param>
        /// <returns>True if successful</returns>
        public bool SyncEventLog(out EventSyncItem syncItem)
        {
            // syncItem is created before the try so the out parameter is set on every path,
            // including the exception path that returns false.
            syncItem = new EventSyncItem();
            var retVal = false;
            var txBody = new StringBuilder();

            try
            {
                txBody.Append("{");
                AddServerAccountInfo(txBody);
                txBody.Append(CreateJsonStringProperty("type", "event_log_sync_start",
                    false));
                txBody.Append("}");
                WriteTraceFile("", "[AuthServerRestApi] Request: {0}", txBody);
                if (SendRestJson(txBody.ToString(), out var response, EndPoint))
                {
                    dynamic oJResult = JsonConvert.DeserializeObject<object>(response);
                    retVal = GetReponseCode(oJResult, "event_log_sync_start");
                    if (retVal)
                    {
                        // These fields are read only after GetReponseCode accepts the response.
                        // message and severity are assigned from the parsed object directly, while
                        // resultCode is copied only when present, so a response without it leaves
                        // the EventSyncItem default.
                        syncItem.Message = oJResult["message"];
                        syncItem.Severity = oJResult["severity"];
                        if(oJResult["resultCode"] != null)
                            syncItem.ResultCode = oJResult["resultCode"];
                    }
                }
                else
                    FormatSendRestRequestFailed(response, EndPoint);
            }
            catch (Exception ex)
            {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return retVal;
        }
    }
}
