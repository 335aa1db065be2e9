/*
 * Sends four kinds of requests to the auth server's REST endpoint: user search, device QR code
 * lookup, U2F key lookup for signing, and server time. Each method builds its JSON body by hand in
 * a StringBuilder, writes it to the trace file, and posts it to EndPoint through SendRestJson.
 * When the post succeeds, the reply is parsed with Newtonsoft into a dynamic object, and
 * GetReponseCode decides whether its data is read. A failed post is handed to
 * FormatSendRestRequestFailed. Exceptions raised inside the request step are caught and stored in
 * _errorMsg and ErrorCode, so callers must check those along with the returned fallback value.
 */
using System;
using System.Text;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuariVo {
    public partial class AuthServerRestApi {
        #region Public Methods

        /// <summary>
        /// Returns an empty array, never null, when the post fails, the server rejects the request,
        /// or the reply has no users.
        /// </summary>
        public UserListItem[] FindUsers(string filter, Constants.FindUserFilterType filterType)
        {
            //  Create empty list first...
            UserListItem[] items = new UserListItem[] { };

            //  Determine filter type string...
            string filterTypeString;
            // Name and LoginName both send "all", so the server cannot tell them apart. This
            // switch sits outside the try block, so an undefined enum value throws to the caller
            // before any request is made.
            switch (filterType)
            {
                case Constants.FindUserFilterType.Email:
                    filterTypeString = "email";
                    break;
                case Constants.FindUserFilterType.Name:
                    filterTypeString = "all";
                    break;
                case Constants.FindUserFilterType.LoginName:
                    filterTypeString = "all";
                    break;
                case Constants.FindUserFilterType.Raw:
                    filterTypeString = "rawQuery";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("filterType", filterType, null);
            }

            StringBuilder sb = new StringBuilder();
            try
            {
                //  Format json...
                sb.Append("{");
                AddServerAccountInfo(sb);
                // The last argument is true only for the final property before the closing brace,
                // and every earlier property passes false; keep that pattern when adding fields.
                sb.Append(CreateJsonStringProperty("type", "find_users", false));
                sb.Append(CreateJsonStringProperty("queryFilter", filter, false));
                sb.Append(CreateJsonStringProperty("queryFilterType", filterTypeString, true));
                sb.Append("}");

                // The trace entry is keyed by the request type, because there is no username to
                // key it by.
                WriteTraceFile("find_users", "[AuthServerRestApi] Request: {0}", sb);

                string resp;
                if (SendRestJson(sb.ToString(), out resp, EndPoint))
                {
                    //  Transform response to json object...
                    dynamic respObj = JsonConvert.DeserializeObject(resp);

                    //  validate the response code, if valid, carry on.
                    if (!GetReponseCode(respObj, "find_users"))
                    {
                        // A rejected response code yields the empty array created above.
                        return items;
                    }

                    //  Get the array of data in the Users element...
                    JArray dataObj = respObj["Users"];

                    //  if no objects, return empty item array...
                    if (dataObj == null || dataObj.Count < 1)
                    {
                        return items;
                    }

                    //  Load user info to be returned...
                    items = new UserListItem[dataObj.Count];
                    for (var i = 0; i < dataObj.Count; i++)
                    {
                        items[i] = new UserListItem();

                        // The reply's key contains a space ("Login Name"). Id goes through an
                        // explicit int cast, so a missing or non-numeric Id throws and ends up in
                        // the catch below.
                        items[i].LoginName = (string)dataObj[i]["Login Name"];
                        items[i].Id = (int)dataObj[i]["Id"];
                    }
                }
                else
                {
                    // The empty array is still returned after this.
                    FormatSendRestRequestFailed(resp, EndPoint);
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded instead of rethrown, so callers read _errorMsg and
                // ErrorCode to tell a failure from an empty result.
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
            }

            return items;
        }

        /// <summary>
        /// There are three outcomes: the QR code URL on success, an empty string if the post fails
        /// or the server rejects it, and null if an exception occurs. The out URI is set to empty
        /// first, so it is always assigned.
        /// </summary>
        public string GetDeviceQrCode(string username, string activationId, string accountName, string customChartUrl, out string spMobileActivationUri, bool base64Format = false)
        {
            string url = string.Empty;
            spMobileActivationUri = string.Empty;

            try
            {
                StringBuilder sb = new StringBuilder();

                //  Format json...
                sb.Append("{");
                AddServerAccountInfo(sb);
                sb.Append(CreateJsonStringProperty("type", "get_oath_device_qrcode", false));
                sb.Append(CreateJsonStringProperty("username", username, false));
                sb.Append(CreateJsonStringProperty("accountName", accountName, false));
                sb.Append(CreateJsonStringProperty("customChartUrl", customChartUrl, false));
                // The optional format property goes before deviceId, so that deviceId stays the
                // last property, the one that passes true.
                if (base64Format)
                {
                    sb.Append(CreateJsonStringProperty("format", "base64", false));
                }
                
                sb.Append(CreateJsonStringProperty("deviceId", activationId, true));
                sb.Append("}");

                // This trace is keyed by the username, unlike the user search and time requests.
                WriteTraceFile(username, "[AuthServerRestApi] Request: {0}", sb);

                string resp;
                if (SendRestJson(sb.ToString(), out resp, EndPoint))
                {
                    //  Transform response to json...
                    dynamic respObj = JsonConvert.DeserializeObject(resp);

                    //  validate the response code, if valid, extract the QRCode and SPMobileActivationUri data...
                    if (GetReponseCode(respObj, username))
                    {
                        // Both values come from the dynamic reply and are assigned only after
                        // GetReponseCode accepts it; otherwise they stay empty.
                        url = respObj["QRCodeURL"];
                        spMobileActivationUri = respObj["SPMobileInstantActivationUri"];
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
                // Returning null here, rather than the empty url, lets callers separate an
                // exception from a server rejection.
                return null;
            }

            return url;
        }

        /// <summary>
        /// Sends a "pre_sign" request for the given user, printed serial number and appId, and maps
        /// each SignRequest entry to a U2FKeys object. On any failure it returns an empty array.
        /// </summary>
        public U2FKeys[] GetKeys(string username, string printedSerialNumber, string appId)
        {
            //  Create empty list first...
            U2FKeys[] keys = new U2FKeys[] {};

            StringBuilder sb = new StringBuilder();

            try
            {
                //  Format json...
                sb.Append("{");
                AddServerAccountInfo(sb);
                sb.Append(CreateJsonStringProperty("type", "pre_sign", false));
                sb.Append(CreateJsonStringProperty("appId", appId, false));
                sb.Append(CreateJsonStringProperty("psn", printedSerialNumber, false));
                sb.Append(CreateJsonStringProperty("username", username, true));
                sb.Append("}");

                WriteTraceFile(username, "[AuthServerRestApi] Request: {0}", sb);

                string resp;
                if (SendRestJson(sb.ToString(), out resp, EndPoint))
                {
                    //  Transform response to json...
                    dynamic respObj = JsonConvert.DeserializeObject(resp);

                    //  validate the response code, if valid, carry on.
                    if (!GetReponseCode(respObj, username))
                    {
                        return keys;
                    }

                    //  Get the array of data in the SignRequest element...
                    JArray dataObj = respObj["SignRequest"];

                    //  If no data, return empty list
                    if (dataObj == null || dataObj.Count < 1)
                    {
                        return keys;
                    }

                    //  Load key info to be returned...
                    keys = new U2FKeys[dataObj.Count];
                    // keys.Length equals dataObj.Count here, so the loop visits each returned
                    // entry exactly once.
                    for (var i = 0; i < keys.Length; i++)
                    {
                        keys[i] = new U2FKeys();

                        keys[i].KeyHandle = (string)dataObj[i]["keyHandle"];
                        keys[i].AppId = (string)dataObj[i]["appId"];
                        keys[i].SecurityKeyName = (string)dataObj[i]["securityKeyName"];
                        keys[i].Version = (string)dataObj[i]["version"];
                        keys[i].Id = (int)dataObj[i]["id"];
                        // lastUpdateDate, id and state use explicit casts, so an entry missing one
                        // of them throws and is handled by the catch below.
                        keys[i].LastUpdateDate = (DateTime)dataObj[i]["lastUpdateDate"];
                        keys[i].State = (int)dataObj[i]["state"];
                    }
                }
                else
                {
                    // On a failed post, the empty keys array is returned.
                    FormatSendRestRequestFailed(resp, EndPoint);
                }
            }
            catch (Exception ex)
            {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
            }

            return keys;
        }

        /// <summary>
        /// Returns true only when the server accepts the request. systemTime starts at -1 and is
        /// overwritten only on success. This request carries no server account info, only its type.
        /// </summary>
        public bool GetSystemTime(out long systemTime)
        {
            bool success = false;

            StringBuilder sb = new StringBuilder();

            systemTime = -1;

            try
            {
                //  Format json...
                sb.Append("{");
                sb.Append(CreateJsonStringProperty("type", "get_system_time", true));
                sb.Append("}");

                WriteTraceFile("get_system_time", "[AuthServerRestApi] Request: {0}", sb);

                string resp;
                if(SendRestJson(sb.ToString(), out resp, EndPoint))
                {
                    //  Transform response to json...
                    dynamic respObj = JsonConvert.DeserializeObject(resp);

                    //  validate the response code, if valid, carry on.
                    success = GetReponseCode(respObj, "get_system_time");
                    // success holds the result of GetReponseCode, so a rejected reply returns
                    // false with systemTime still -1.
                    if (success)
                    {
                        //  Get the data in the systemTime element...
                        systemTime = (long)respObj["systemTime"];
                    }
                }
                else
                {
                    // success stays false, so the caller sees a failed post the same way as a
                    // rejected reply.
                    FormatSendRestRequestFailed(resp, EndPoint);
                }
            }
            catch(Exception ex)
            {
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
            }

            return success;
        }

        #endregion
    }
}
