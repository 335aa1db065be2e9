namespace QuariVo
{
    using System;
    using System.Linq;
    using Newtonsoft.Json.Linq;
    using System.Net;
    using System.Text;
    using Newtonsoft.Json;

    /// <summary>
    /// Provides functions to invoke AuthServer APIs using REST
    /// </summary>
    public partial class AuthServerRestApi
    {
        /// <summary>
        /// Find A device by Identifier
        /// </summary>
        /// <param name="printedSerialNumber"> PSN of the device</param>
		/// <param name="tokenId"> Token Id of the device</param>
        /// <returns>The device found, or null</returns>

        public Device FindDeviceByTokenId(string printedSerialNumber, string tokenId)
        {
            StringBuilder sbRequest = new StringBuilder();
            Device oDevice = null;
            try
            {
                sbRequest.Append("{");
                AddServerAccountInfo(sbRequest); // Add server account information 
                sbRequest.Append(CreateJsonStringProperty("type", "find_device", false));
                sbRequest.Append(CreateJsonStringProperty("psn", printedSerialNumber, false));
                // The true flag appears only on the final property; keep that pattern when adding
                // or reordering properties.
                sbRequest.Append(CreateJsonStringProperty("tokenID", tokenId, true));
                sbRequest.Append("}");
                WriteTraceFile("find_device", "[AuthServerRestApi] Request: {0}", sbRequest);

                string responseStr;
                if (!SendRestJson(sbRequest.ToString(), out responseStr, EndPoint))
                {
                    // A failed send is reported as a connection error and returns null before any
                    // response is parsed.
                    FormatSendRestRequestFailed(responseStr, EndPoint);
                    return null;
                }

                dynamic results = JsonConvert.DeserializeObject(responseStr);
                // A server-reported failure keeps the server's code and message from
                // GetReponseCode and leaves oDevice null, so null is returned.
                if (GetReponseCode(results, "find_device"))
                {
                    oDevice = new Device();
                    oDevice.PrintedSerialNumber = (string)results["psn"];
                    // Each numeric field must be present; a missing or null value throws here and
                    // is handled by the catch below.
                    oDevice.DeviceType = (short)results["deviceType"];
                    oDevice.OtpType = (int)results["otpType"];
                    oDevice.Status = (short)results["deviceStatus"];
                    oDevice.TokenID = (string)results["tokenID"];
                    oDevice.Username = (string)results["username"];
                    oDevice.Email = (string)results["email"];
                    oDevice.ActivationStatus = (short)results["activationStatus"];
                    oDevice.TokenAlias = (string)results["tokenAlias"];
                }
            }
            catch (Exception ex)
            {
                // Failures reach the caller only through _errorMsg and ErrorCode, never as an
                // exception.
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
            }
            return oDevice;
        }

        /// <summary>
        /// The user's first device of the given type, found through FindUser, or null when the user
        /// or such a device isn't there.
        /// </summary>
        public Device FindDeviceByType(string username, int devType)
        {
            User user = FindUser(username);
            return user?.Devices.FirstOrDefault(d => d.DeviceType == devType);
        }
    }
}
