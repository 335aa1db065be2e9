using System.Net;
using System.Net.Sockets;

namespace DalveVan.Radius
{
    /// <summary>
    /// Sends a built Access-Request to another RADIUS server over UDP and returns its parsed
    /// reply, or null when no reply comes before the timeout or the reply does not parse.
    /// </summary>
    public class RadiusClient
    {
        private const int ReceiveTimeoutMs = 5000;
        private readonly string _ip;
        private readonly int _port;

        public RadiusClient(string ip, int port)
        {
            _ip = ip;
            _port = port;
        }

        /// <summary>
        /// The request must already hold its byte stream (CreateByteStream).
        /// </summary>
        public RadiusMessage Authenticate(RadiusMessage request)
        {
            using (UdpClient udp = new UdpClient())
            {
                udp.Client.ReceiveTimeout = ReceiveTimeoutMs;
                udp.Send(request.RadiusPacket, request.RadiusPacket.Length, _ip, _port);

                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] reply;
                try
                {
                    reply = udp.Receive(ref remote);
                }
                catch (SocketException)
                {
                    return null;
                }

                return new RadiusServer().ParseServerRequest(reply, request.SharedSecret);
            }
        }
    }
}
