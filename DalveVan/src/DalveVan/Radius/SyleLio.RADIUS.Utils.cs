/*
 * Shared static helpers for the RADIUS code: UTF-8 and hex conversions, field masking, build text,
 * user and domain splitting, localized resource messages, attribute and error code names, and the
 * HMAC-MD5 Message-Authenticator. It also writes a daily trace file and Windows event log entries,
 * each behind its own lock, and passes configuration path and load requests through to
 * ConfigurationReader.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Security.Principal;
using System.Security.Cryptography;

namespace DalveVan.Radius
{
    public static class RadiusUtils
    {
        /// <summary>
        /// Encodes as UTF-8; a null string throws.
        /// </summary>
        public static byte[] StrToByteArray(string str)
        {
            var encoding = new UTF8Encoding();
            return encoding.GetBytes(str);
        }

        public static int getWorkerThreadId()
        {
            return Thread.CurrentThread.ManagedThreadId;
        }

        public static string ByteArrayToString(byte[] b)
        {
            var enc = new UTF8Encoding();
            return enc.GetString(b);
        }

        /// <summary>
        /// charToShow is the number of trailing characters left visible; for example "123456" with
        /// 4 and '*' gives "**3456". Null or empty input returns null.
        /// </summary>
        public static string MaskField(string dataToMask, int charToShow, char maskChar)
        {
            if (string.IsNullOrEmpty(dataToMask))
            {
                return null;
            }
            StringBuilder sb = new StringBuilder(dataToMask.Length);
            charToShow = dataToMask.Length - charToShow;
            // When as many characters are to be shown as the string holds, or more, nothing is
            // masked.
            if (charToShow <= 0)
            {
                return dataToMask;
            }
            for (int idx = 0; idx < dataToMask.Length; idx++)
                sb.Append(idx < charToShow ? maskChar : dataToMask[idx]);
            return sb.ToString();
        }

        public static string GetBuildText()
        {
            var ver = Assembly.GetExecutingAssembly().GetName().Version;
            // Combines the assembly version with a date derived from it by GetBuildDate.
            return string.Format("Build: {0}", ver) + " [" + GetBuildDate(ver.ToString()) + "]";
        }

        public static string GetBuildDate(string build)
        {
            var szConvDate = string.Empty;
            try
            {
                // Only a four-part version yields a date: the third part is added as days to the
                // fixed base date, and any other shape or parse failure gives an empty string.
                var versions = build.Split('.');

                if (versions.Length == 4)
                {
                    DateTime convDate = new DateTime(2000, 1, 1, 0, 0, 0);
                    convDate = convDate.AddDays(Convert.ToDouble(versions[2]));
                    szConvDate = convDate.ToString("MM-dd-yy");
                }
            }
            catch (Exception)
            { }

            return szConvDate;
        }

        public static void SplitDomain(string fqdn, out string domain, out string username)
        {
            var tmp = fqdn.Split(new[] { '@' });
            if (tmp.Length == 2)
            {
                domain = tmp[1];
                username = tmp[0];
                return;
            }

            tmp = fqdn.Split(new[] { '\\' });
            if (tmp.Length == 2)
            {
                domain = tmp[0];
                username = tmp[1];
                return;
            }

            domain = string.Empty;
            username = fqdn;
        }

        public static byte[] concatByteArrayWithString(byte[] array1, string data)
        {
            // The string is appended as UTF-8 after the array; {1,2} plus "ab" gives
            // {1,2,0x61,0x62}.
            var array2 = StrToByteArray(data);

            // Create a byte array for the result
            var result = new byte[array1.Length + array2.Length];

            // Copy the first array into the result
            Array.Copy(array1, 0, result, 0, array1.Length);

            // Copy the second array after the end of the first
            Array.Copy(array2, 0, result, array1.Length, array2.Length);
            return result;
        }

        // get IP
        public static IPAddress GetCurrentIp()
        {
            // get host ip is based on the following web site
            // http://msdn.microsoft.com/en-us/library/system.net.dns.gethostbyname.aspx
            IPHostEntry hostInfo = Dns.GetHostEntry(Dns.GetHostEntry("127.0.0.1").HostName);
            byte[] iPAddress;

            if (hostInfo.AddressList.Length > 0)
            {
                iPAddress = hostInfo.AddressList[0].GetAddressBytes();
            }
            else
            {
                iPAddress = IPAddress.Loopback.GetAddressBytes();
            }

            return new IPAddress(iPAddress);
        }

        /// <summary>
        /// Gets system message for a given key id from the specified resource file
        /// </summary>
        /// <param name="sMessageName"></param>
        /// <returns>Value</returns>
        public static string getSystemMessage(string sMessageName)
        {
            string sErrorMsg = "";
            var oCurrCult = Thread.CurrentThread.CurrentCulture;

            // If the lookup yields an empty string, the error text is returned instead, so callers
            // get either the message or a description of why it is missing.
            string sRes = getSystemMessage("AlteRex.SyleLioRadiusMessages", sMessageName, oCurrCult, out sErrorMsg);
            if (sRes.Length == 0)
                sRes = sErrorMsg;
            return sRes;
        }

        /// <summary>
        /// Gets system message for a given key id from the specified resource file
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="searchValue"></param>
        /// <param name="oCI"></param>
        /// <param name="sErrorMsg"></param>
        /// <returns>Value</returns>
        private static string getSystemMessage(string resourceName, string searchValue, CultureInfo oCI, out string sErrorMsg)
        {

            string sSysMsg = "";
            sErrorMsg = "";

            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                var oRM = new ResourceManager(resourceName, assembly);
                // GetString returns null for a missing key, which leads to the not-found message
                // below.
                sSysMsg = oRM.GetString(searchValue, oCI);
            }
            catch (Exception e)
            {
                sErrorMsg = e.ToString();
            }

            if (sSysMsg != null)
                return sSysMsg;

            if (sErrorMsg.Length == 0)
                sErrorMsg = "Internal Error! resource id=" + searchValue + " resource name=" + resourceName + " could not be found";

            // Both not-found and exception cases return empty, leaving the reason in sErrorMsg.
            return string.Empty;

        }



        public static string ToHexString(byte[] bytes)
        {
            var hex = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
            // Two upper-case hex digits per byte with no separators; for example 0xA7 becomes
            // "A7". A null array throws.
            var hexVal = new char[bytes.Length * 2];
            for (var i = 0; i < bytes.Length; i++)
            {
                var unit = bytes[i];
                hexVal[i * 2] = hex[unit >> 4];
                hexVal[i * 2 + 1] = hex[unit & 0x0F];
            }
            return new string(hexVal);
        }

        public static byte[] intToByteArray(int value)
        {
            // For attribute TypeOfService attrib length should be two bytes (note that BitConverter.GetBytes returns little-endian value)
            var bytes = BitConverter.GetBytes((short)value);
            return new[] { bytes[1], bytes[0] };
        }

        public static string Code2Message(int MessageCode)
        {
            var msg = "";
            switch (MessageCode)
            {
                case 0:
                    msg = "Authentication successful";
                    break;
                case -1:
                    msg = "Communication trouble. Is the server reachable? Maybe the shared secret is wrong";
                    break;
                case -2:
                    msg = "Communication trouble. The remote host refused the connection (maybe a timeout)";
                    break;
                case -3:
                    msg = "Paket length from the server is too small. Minimum is 20 bytes";
                    break;
                case -4:
                    msg = "The server rejected you authentication request";
                    break;
                case -5:
                    msg = "The response identifier does not match the request identifier";
                    break;
                case -6:
                    msg = "The paket length from the server is incorrect";
                    break;
                // Unknown codes map to an empty string.
                default:
                    msg = "";
                    break;
            }
            return msg;
        }

        /// <summary>
        /// Returns the Attribute Type name
        /// </summary>
        public static string TypeToString(byte Type)
        {
            string name = null;

            switch (Type)
            {
                case 1:
                    name = "User-Name";
                    break;
                case 2:
                    name = "User-Password";
                    break;
                case 3:
                    name = "CHAP-Password";
                    break;
                case 4:
                    name = "NAS-IP-Address";
                    break;
                case 5:
                    name = "NAS-Port";
                    break;
                case 6:
                    name = "Service-Type";
                    break;
                case 7:
                    name = "Framed-Protocol";
                    break;
                case 8:
                    name = "Framed-IP-Address";
                    break;
                case 9:
                    name = "Framed-IP-Netmask";
                    break;
                case 10:
                    name = "Framed-Routing";
                    break;
                case 11:
                    name = "Filter-Id";
                    break;
                case 18:
                    name = "Reply-Message";
                    break;
                case 20:
                    name = "Callback-Id";
                    break;
                case 24:
                    name = "State";
                    break;
                case 31:
                    name = "Calling-Station-Id";
                    break;
                case 32:
                    name = "NAS-Identifier";
                    break;
                case 80:
                    name = "Message-Authenticator";
                    break;
                case 87:
                    name = "NAS-Port-ID";
                    break;
                default:
                    // Types not listed give "unknown: val=" followed by the number, for example
                    // "unknown: val=99".
                    name = "unknown: val=" + Type;
                    break;
            }
            return name;
        }

        //Returns specified endpoint or trims endpoint of hyphen
        public static string GetRealEndPoint(string endpoint)
        {
            if (!string.IsNullOrEmpty(endpoint))
            {
                endpoint = endpoint.Trim();
                // The prefix match ignores case; for example "Prod-East" returns "Prod", while any
                // other value gets a trailing slash, so "abc" becomes "abc/". Null or empty input
                // is returned unchanged.
                if (endpoint.ToLower().StartsWith("prod") || endpoint.ToLower().StartsWith("production") || endpoint.ToLower().StartsWith("legacy")
                    || endpoint.ToLower().StartsWith("sandbox"))
                {
                    var parts = endpoint.Split('-');
                    if (parts.Length > 0)
                        return parts[0].Trim();
                }
                else
                {
                    if (!endpoint.EndsWith("/"))
                        endpoint += "/";
                }
            }
            return endpoint;
        }

        public static byte[] CalculateMessageAuthenticator(string sharedSecret, byte[] packetData)
        {
            // The key is the ASCII encoding of the secret, so a non-ASCII character becomes '?'
            // and changes the key; the result is 16 bytes.
            using (var hmac = new HMACMD5(Encoding.ASCII.GetBytes(sharedSecret)))
            {
                return hmac.ComputeHash(packetData);
            }
        }

        /// <summary>
        /// WriteLogEntry takes EventLogLocker and then, through WriteTraceFile, TraceFileLocker;
        /// WriteTraceFile never takes EventLogLocker, so the two are always acquired in the same
        /// order.
        /// </summary>
        static readonly object TraceFileLocker = new object();
        static readonly object EventLogLocker = new object();

        public static string WriteTraceFile(string message)
        {
            var retmessage = string.Empty;
            // One lock serializes every trace write within the process. The file is named after
            // the event source plus the local date, for example SyleLioRadiusServer20240105.log,
            // while each line carries a UTC timestamp.
            lock (TraceFileLocker)
            {
                // The trace folder sits next to the executing assembly and is created on each call
                // if it is missing.
                var traceDirectory = new StringBuilder(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

                traceDirectory.Append("\\Trace\\");

                Directory.CreateDirectory(traceDirectory.ToString());

                var currentTime = DateTime.Now;

                traceDirectory.Append(GetEventSourceName());
                traceDirectory.Append(currentTime.Year.ToString());

                // Pads the month and day to two digits; March becomes "03".
                if (currentTime.Month < 10)
                {
                    traceDirectory.Append("0");
                }

                traceDirectory.Append(currentTime.Month.ToString());

                if (currentTime.Day < 10)
                {
                    traceDirectory.Append("0");
                }

                traceDirectory.Append(currentTime.Day.ToString());
                traceDirectory.Append(".log");

                var fileEntry = new StringBuilder();

                // Each line reads timestamp|managed thread id|message.
                fileEntry.Append(currentTime.ToUniversalTime().ToString("MM/dd/yyyy HH:mm:ss.fffZ"));
                fileEntry.Append("|").Append(RadiusUtils.getWorkerThreadId().ToString());
                fileEntry.Append("|");

                fileEntry.Append(message);
                // Only the file write is guarded: a write failure comes back as text, while errors
                // from building the path or creating the folder propagate to the caller.
                try
                {
                    using (var outputFile = new StreamWriter(traceDirectory.ToString(), true))
                    {
                        outputFile.WriteLine(fileEntry.ToString());
                    }
                }
                catch (Exception ex)
                {
                    retmessage = "TRACE FILE ERROR: " + ex.Message;
                }
            }
            return retmessage;
        }

        public static string WriteLogEntry(string source, string message, EventLogEntryType eventType, int eventId = 0, short category = 0, byte[] rawData = null)
        {
            var sRetMsg = string.Empty;

            lock (EventLogLocker)
            {
                var logger = new EventLog();

                try
                {
                    logger.Source = source;
                    // The message goes to the event log and then to the trace file; a trace write
                    // error is recorded as an Error event with the same id and category.
                    logger.WriteEntry(message, eventType, eventId, category, rawData);

                    var ret = WriteTraceFile(message);
                    if (!string.IsNullOrEmpty(ret))
                        logger.WriteEntry(ret, EventLogEntryType.Error, eventId, category, rawData);

                }
                catch (Exception ex)
                {
                    // Returns the exception text on failure and an empty string on success; the
                    // logger is disposed either way.
                    sRetMsg = ex.ToString();
                }
                logger.Dispose();
            }
            return sRetMsg;
        }

        /// <summary>
        /// Returns the Event Source
        /// </summary>
        public static string GetEventSourceName()
        {
            return "SyleLioRadiusServer";
        }

        /// <summary>
        /// Returns the Event Log
        /// </summary>
        public static string GetEventLogName()
        {
            return "SyleLio";
        }

        /// <summary>
        /// Parses boolean config values with flexible input support.
        /// Accepts: true/false, TRUE/FALSE, True/False, 1/0, yes/no, on/off (case insensitive)
        /// </summary>
        /// <param name="value">The string value to parse</param>
        /// <returns>true for true-like values, false for all other values</returns>
        public static bool ParseBooleanValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            // Upper-cased and trimmed, so " yes " is true, while "y" or "2" is false.
            string normalizedValue = value.ToUpper().Trim();
            return normalizedValue.Equals("TRUE") || normalizedValue.Equals("1") ||
                   normalizedValue.Equals("ON") || normalizedValue.Equals("YES");
        }

        /// <summary>
        /// Gets the path to the config file.
        /// </summary>
        /// <param name="configFileOverride">Optional explicit path override.</param>
        public static string GetConfigFilePath(string configFileOverride = null, bool performLegacyMigration = true)
        {
            // Passes through to ConfigurationReader; by default it also asks for the legacy
            // migration step.
            return ConfigurationReader.ResolveConfigFilePath(configFileOverride, performLegacyMigration);
        }

        public static DateTime GetConfigFileLastModified(string configFilePath)
        {
            return ConfigurationReader.GetConfigFileLastModified(configFilePath);
        }

        public static RadiusConfiguration LoadRadiusConfiguration(string configFilePath, bool enableTracing = true)
        {
            return ConfigurationReader.LoadConfiguration(configFilePath, enableTracing);
        }

        public static RadiusConfiguration LoadRadiusConfiguration(bool enableTracing = true, string configFileOverride = null)
        {
            // Resolves the path, with the default migration flag, and then loads the configuration
            // from it.
            return LoadRadiusConfiguration(
                GetConfigFilePath(configFileOverride),
                enableTracing);
        }
    }
}
