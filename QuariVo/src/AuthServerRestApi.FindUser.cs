/*
 * Looks up one user on the authentication server over REST and maps the JSON reply into a User
 * with its Device array. The request JSON is built by hand, written to the trace file, and posted
 * to EndPoint, and the reply's response code is checked before any field is read. A failed send, a
 * rejected response code or any exception returns null; exceptions also set _errorMsg and
 * ErrorCode.
 */
using System;
using System.Net;
using System.Text;
using System.Web;
using System.IO.Compression;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace QuariVo
{
    public partial class AuthServerRestApi
    {
        public User FindUser(string username, bool checkEmail = false)
        {
            User user = new User();
            StringBuilder builder = new StringBuilder();
            try
            {
                builder.Append("{");
                this.AddServerAccountInfo(builder);
                builder.Append(this.CreateJsonStringProperty("type", "find_user", false));
                builder.Append(this.CreateJsonBoolProperty("checkEmail", checkEmail, false));
                builder.Append(this.CreateJsonStringProperty("username", username, true));
                builder.Append("}");
                this.WriteTraceFile(username, "[AuthServerRestApi] Request: {0}", builder);
                if (this.SendRestJson(builder.ToString(), out string str, this.EndPoint))
                {
                    // Deserializing to object yields a JSON token read dynamically, so a missing
                    // key reads as null rather than throwing.
                    dynamic apiresponse = JsonConvert.DeserializeObject<object>(str);
                    if (!this.GetReponseCode(apiresponse, username))
                    {
                        return null;
                    }
                    // The int cast throws when userStatus is absent, which the catch below turns
                    // into a null result.
                    user.Status = (int)apiresponse["userStatus"];
                    user.Role = apiresponse["role"];
                    user.LoginName = apiresponse["username"];
                    user.FirstName = apiresponse["firstName"];
                    user.LastName = apiresponse["lastName"];
                    user.CellPhone = apiresponse["mobile"];
                    user.Email = apiresponse["email"];
                    user.PasswordReset = false;
                    if (apiresponse["pw"] != null)
                    {
                        // Matching is case-insensitive through ToLower, so "{RESET}" also sets
                        // PasswordReset to true.
                        user.PasswordReset = apiresponse["pw"].ToString().ToLower() == "{reset}";
                    }
                    if (apiresponse["bypassMFA"] != null)
                    {
                        // Only the exact text "1" enables bypass; "true" or "yes" leave it false,
                        // and an absent key leaves it at its default.
                        user.BypassMFA = apiresponse["bypassMFA"].ToString() == "1";
                    }
                    // Set before the early return so callers get an empty array, not null, when
                    // the reply lists no devices.
                    user.Devices = new Device[0];
                    JArray devices = apiresponse["Devices"];
                    if ((devices == null) || (devices.Count < 1))
                    {
                        return user;
                    }
                    user.Devices = new Device[devices.Count];
                    for (int idx = 0; idx < devices.Count; idx++)
                    {
                        user.Devices[idx] = new Device();
                        user.Devices[idx].PrintedSerialNumber = (string)devices[idx]["psn"];
                        // The numeric casts throw if a device lacks that key, failing the whole
                        // lookup, while the string casts just give null.
                        user.Devices[idx].DeviceType = (short)devices[idx]["deviceType"];
                        user.Devices[idx].OtpType = (int)devices[idx]["otpType"];
                        user.Devices[idx].OtpLength = (int)devices[idx]["otpLength"];
                        user.Devices[idx].Status = (short)devices[idx]["deviceStatus"];
                        user.Devices[idx].TokenID = (string)devices[idx]["tokenID"];
                        user.Devices[idx].ActivationStatus = (short)devices[idx]["activationStatus"];
                        user.Devices[idx].TokenAlias = (string)devices[idx]["tokenAlias"];
                    }
                }
                else
                {
                    this.FormatSendRestRequestFailed(str, this.EndPoint);
                    return null;
                }
            }
            catch (Exception ex)
            {
                this._errorMsg = ex.Message;
                this.ErrorCode = AuthServerApiRestError;
                return null;
            }
            return user;
        }
    }
}
