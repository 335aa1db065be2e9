/*
 * Holds one RADIUS client's address, port, shared secret and optional remote login credentials,
 * with a copy method, a display form that hides the secret, and an IPv4 check on the address.
 */
using System.Net;
using System.Net.Sockets;

namespace DalveVan.Radius
{
    public class ClientInfo
    {
        public string Ip { get; set; }
        public int Port { get; set; }
        public string Secret { get; set; }
        public string RemoteLoginName { get; set; }
        public string RemoteLoginPw { get; set; }

        /// <summary>
        /// Sets the address and secret to empty and the port to zero; the login name and password
        /// stay null, as they also do with the three-argument constructor.
        /// </summary>
        public ClientInfo()
        {
            Ip = string.Empty;
            Secret = string.Empty;
            Port = 0;
        }

        public ClientInfo(string ip, string secret, int port)
        {
            Ip = ip;
            Secret = secret;
            Port = port;
        }

        public ClientInfo(string ip, string secret, int port, string remoteLoginName, string remoteLoginPw)
        {
            Ip = ip;
            Secret = secret;
            Port = port;
            RemoteLoginName = remoteLoginName;
            RemoteLoginPw = remoteLoginPw;
        }

        public ClientInfo Clone()
        {
            // Copies all five properties into a new instance, so later changes to the copy leave
            // the original unchanged.
            return new ClientInfo
            {
                Ip = Ip,
                Secret = Secret,
                Port = Port,
                RemoteLoginName = RemoteLoginName,
                RemoteLoginPw = RemoteLoginPw
            };
        }

        public string ToDisplayString()
        {
            // Never prints the secret: any non-empty secret shows as eight asterisks, while null
            // or empty shows a placeholder instead.
            var maskedSecret = string.IsNullOrEmpty(Secret) ? "(no secret)" : "********";
            return Ip + " - Secret: " + maskedSecret;
        }

        public bool IsValidIpAddress()
        {
            if (string.IsNullOrWhiteSpace(Ip))
                return false;

            IPAddress address;
            // Only IPv4 passes: an IPv6 literal parses but fails the family check, and a null or
            // blank address returns false before parsing.
            return IPAddress.TryParse(Ip, out address) && address.AddressFamily == AddressFamily.InterNetwork;
        }
    }
}
