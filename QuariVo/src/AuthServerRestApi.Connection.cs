/*
 * Builds what a REST call to the authentication server needs: it turns a configured endpoint value
 * into a full service URL, adds Basic credentials to a request, sets the TLS protocols, and
 * records a connectivity failure in the shared error message and code fields.
 */
namespace QuariVo
{
    using System;
    using System.Text;
    using System.Web;
    using System.Net;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public partial class AuthServerRestApi
    {
        /// <summary>
        /// Overwrites any earlier error text and code, so only the latest connection failure is
        /// kept.
        /// </summary>
        private void FormatSendRestRequestFailed(string message, string endpoint)
        {
            _errorMsg = "Error connecting to endpoint:" + endpoint + ". Are you sure you specified the correct endpoint and it can be reached. Error:" + message;
            ErrorCode = Constants.ServerConnectivityFailure;
        }

        private static string GetServerRestEndpoint(string endpointRoot)
        {
            if (string.IsNullOrEmpty(endpointRoot))
            {
                // Null or empty input gives an empty string rather than an exception.
                return string.Empty;
            }

            string restEndpoint = endpointRoot;

            // The checks run in order: an address ending in .aspx is kept as is, then any address
            // containing /api/ loses its trailing slashes, then case-insensitive aliases map to
            // fixed hosts.
            if (endpointRoot.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase))
            {
                return endpointRoot;
            }
            if (endpointRoot.Contains("/api/"))
            {
                return endpointRoot.TrimEnd('/');
            }
            if (endpointRoot.Equals("sandbox", StringComparison.OrdinalIgnoreCase))
            {
                restEndpoint = "https://mfa-sandbox.mfaprovider.example/AuthServer/REST/OATH/OATHServer.aspx";
            }
            else if (endpointRoot.Equals("prod", StringComparison.OrdinalIgnoreCase)
                    ||
                    endpointRoot.Equals("production", StringComparison.OrdinalIgnoreCase))
            {
                restEndpoint = "https://mfa.mfaprovider.example/AuthServer/REST/OATH/OATHServer.aspx";
            }
            else if (endpointRoot.Equals("legacy", StringComparison.OrdinalIgnoreCase))
            {
                restEndpoint = "https://cloud.mfaprovider.example/AuthServer/REST/OATH/OATHServer.aspx";
            }
            else
            {
                // Any other value is treated as a host root, so "srv/" becomes
                // "srv/AuthServer/REST/OATH/OATHServer.aspx".
                restEndpoint = endpointRoot.TrimEnd('/') + "/AuthServer/REST/OATH/OATHServer.aspx";
            }

            return restEndpoint;
        }

        private void SetBasicHttpAuthorizationHeader(WebRequest request)
        {
            WriteTraceFile("","[AuthServerRestApi] Setting Basic Auth Headers");
            // A blank login name is only traced, and the header is still added.
            if (string.IsNullOrEmpty(LoginName))
            {
                WriteTraceFile("","[AuthServerRestApi] Basic Auth Header has some blank credentials");
            }
            // Encodes "name:key" as ASCII, so "a:b" gives "YTpi", and characters outside ASCII
            // turn into '?'.
            string svcCredentials = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(string.Format("{0}:{1}", LoginName, LoginKey)));
            request.Headers.Add("Authorization", "Basic " + svcCredentials);
        }

        /// <summary>
        /// ServicePointManager.SecurityProtocol is process-wide and is replaced rather than merged,
        /// so this affects every later connection in the application.
        /// </summary>
        private void SetTls()
        {
            // enable TLS 1.2 and 1.3
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls13;
        }
    }
}
