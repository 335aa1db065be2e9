/*
 * Sends account-maintenance and lookup commands to an auth server as hand-built JSON and
 * interprets the replies. Each method opens a JSON object, lets AddServerAccountInfo add the
 * server's own account fields, appends a "type" command and its arguments, traces the request, and
 * posts it to EndPoint through SendRestJson. If the send succeeds, the reply is parsed and passed
 * to GetReponseCode; if it fails, FormatSendRestRequestFailed is called. Exceptions are stored in
 * _errorMsg and set ErrorCode to AuthServerApiRestError. The boolean methods report false on any
 * failure, and the lookup returns null.
 */
using System;
using System.Text;
using Newtonsoft.Json;

namespace QuariVo
{
    public partial class AuthServerRestApi
    {

        #region -- Delete stale keys --

        //delete_stale_keys
        public bool DeleteStaleKeys(string username)
        {

            StringBuilder sb = new StringBuilder();

            try
            {

                sb.Append("{");
                AddServerAccountInfo(sb);
                sb.Append(CreateJsonStringProperty("type", "delete_stale_keys"));
                // The last property in every request here passes true as the third argument, while
                // earlier ones omit it.
                sb.Append(CreateJsonStringProperty("username", username, true));
                sb.Append("}");

                WriteTraceFile(username,
                    "[AuthServerRestApi] Request: {0}", sb);

                // The out json string is used on both branches, including as input to
                // FormatSendRestRequestFailed when the send fails.
                if (SendRestJson(sb.ToString(), out string json, EndPoint))
                {

                    dynamic o = JsonConvert.DeserializeObject(json);

                    // The outcome is whatever GetReponseCode decides from the parsed reply.
                    return GetReponseCode(o, username);

                }

                // After a failed send, control falls through to the final return false.
                FormatSendRestRequestFailed(json, EndPoint);

            }
            catch (Exception e)
            {
                // Exceptions from building, sending or parsing are caught here, so callers must
                // read the stored message and ErrorCode to learn why false came back.
                _errorMsg = e.Message;
                ErrorCode = AuthServerApiRestError;
            }

            return false;
        }


        #endregion

        #region -- Delete Token --

        public bool DeleteToken(string username, string printedSerialNumber)
        {
            StringBuilder sb = new StringBuilder();

            try
            {

                sb.Append("{");
                AddServerAccountInfo(sb);
                sb.Append(CreateJsonStringProperty("type", "delete_device"));
                sb.Append(CreateJsonStringProperty("username", username));
                sb.Append(CreateJsonStringProperty("psn", printedSerialNumber, true));
                sb.Append("}");

                WriteTraceFile(username,
                    "[AuthServerRestApi] Request: {0}", sb);

                if (SendRestJson(sb.ToString(), out string json, EndPoint))
                {

                    dynamic o = JsonConvert.DeserializeObject(json);
                    // Only a failed reply code returns early, so a successful reply reaches the
                    // final return true.
                    if (GetReponseCode(o, username) != true)
                        return false;

                }
                else
                {
                    FormatSendRestRequestFailed(json,EndPoint);
                    return false;
                }

            }
            catch (Exception e)
            {
                _errorMsg = e.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return true;
        }


        #endregion

        #region -- Delete User --

        public bool DeleteUser(string username, bool removeRelated = false)
        {
            var isSuccessful = false;
            
            StringBuilder sb = new StringBuilder();

            try
            {

                sb.Append("{");
                AddServerAccountInfo(sb);
                sb.Append(CreateJsonStringProperty("type", "delete_user"));
                sb.Append(CreateJsonStringProperty("username", username));
                // The flag is sent as the string "1" or "0", so passing true produces
                // "removeRelated":"1".
                sb.Append(CreateJsonStringProperty("removeRelated", removeRelated ? "1" : "0", true));
                sb.Append("}");

                WriteTraceFile(username,
                    "[AuthServerRestApi] Request: {0}", sb);

                if (SendRestJson(sb.ToString(), out string json, EndPoint))
                {

                    dynamic o = JsonConvert.DeserializeObject(json);

                    // isSuccessful starts false, so a failed send leaves it false and the method
                    // returns false after reporting the failure.
                    isSuccessful = GetReponseCode(o, username);

                }
                else
                {
                    FormatSendRestRequestFailed(json, EndPoint);
                }
            }
            catch (Exception e)
            {
                _errorMsg = e.Message;
                ErrorCode = AuthServerApiRestError;
                return false;
            }

            return isSuccessful;
        }


        #endregion -- Delete User --

        #region -- Find partner Account By Mobile Session Token --

        public Partner FindAccountByMobileSessionToken(string sessionToken)
        {
            // The Partner object is built before the request but is returned only when the reply
            // code succeeds and both fields are read.
            var ret = new Partner();
            StringBuilder sb = new StringBuilder();

            try
            {

                sb.Append("{");
                AddServerAccountInfo(sb);
                sb.Append(CreateJsonStringProperty("type", "find_account_by_mobile_session_token"));
                sb.Append(CreateJsonStringProperty("sessionToken", sessionToken, true));
                sb.Append("}");

                // No username exists for this lookup, so an empty string is used for tracing and
                // for the reply-code check.
                WriteTraceFile(string.Empty,
                    "[AuthServerRestApi] Request: {0}", sb);

                if (SendRestJson(sb.ToString(), out string json, EndPoint))
                {

                    dynamic o = JsonConvert.DeserializeObject(json);

                    if (GetReponseCode(o, string.Empty) != true)
                    {
                        return null;
                    }

                    // If partnerId is missing or not numeric, the cast throws, and the catch turns
                    // that into a null result.
                    ret.PartnerId = (int)o["partnerId"];
                    ret.Username = o["username"];

                }
                else
                {
                    FormatSendRestRequestFailed(json, EndPoint);
                    return null;
                }

            }
            catch (Exception e)
            {
                _errorMsg = e.Message;
                ErrorCode = AuthServerApiRestError;
                return null;
            }

            return ret;
        }


        #endregion
    }
}
