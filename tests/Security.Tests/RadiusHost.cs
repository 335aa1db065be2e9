using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DalveVan.Radius;

namespace Security.Tests
{
    /// <summary>
    /// Runs the RADIUS service's ServerRequestManagerUdp on a thread, as RadiusServerService
    /// does, with a config.xml of its own in a temp folder and a free UDP port.
    /// </summary>
    public sealed class RadiusHost : IDisposable
    {
        public const string Secret = "testing123";
        private readonly ServerRequestManagerUdp _server = new ServerRequestManagerUdp();
        private readonly Thread _thread;

        public RadiusHost(string radiusSettings = "", string authServerRoot = "http://127.0.0.1:1", string clientIp = "127.0.0.1")
        {
            Port = FreePort();
            ConfigPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "config.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
            File.WriteAllText(ConfigPath, Config(Port, radiusSettings, authServerRoot, clientIp));
            _thread = new Thread(() => ExitCode = _server.ServerStart(ConfigPath)) { IsBackground = true };
            _thread.Start();
            Thread.Sleep(1500);
        }

        public int Port { get; }

        public string ConfigPath { get; }

        public int? ExitCode { get; private set; }

        public static string Config(int port, string radiusSettings, string authServerRoot = "http://127.0.0.1:1", string clientIp = "127.0.0.1")
        {
            return "<appSettings><radius><Enable>TRUE</Enable><Port>" + port + "</Port><ReceiveTimeout>200</ReceiveTimeout>" +
                   "<ClientList><Client><IP>" + clientIp + "</IP><SS>" + Secret + "</SS></Client></ClientList>" + radiusSettings +
                   "</radius><Authserver><Remote><EndPoint>" + authServerRoot + "</EndPoint><LoginName>radius-agent</LoginName>" +
                   "<LoginPW>agent-key-1234</LoginPW></Remote></Authserver></appSettings>";
        }

        public static int FreePort()
        {
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
        }

        /// <summary>
        /// Builds an Access-Request, optionally adds attributes, and sends it with the project's
        /// RadiusClient. Returns the parsed reply, or null when none came.
        /// </summary>
        public RadiusMessage Send(string user, string password, Action<RadiusMessage> before = null)
        {
            var request = Request(user, password, before);
            return new RadiusClient("127.0.0.1", Port).Authenticate(request);
        }

        public static RadiusMessage Request(string user, string password, Action<RadiusMessage> before = null, string secret = Secret)
        {
            var request = new RadiusMessage(RadiusMessage.RadiusServerMessageType.MessageFromClient, secret, user, password);
            before?.Invoke(request);
            request.CreateByteStream(null, 1);
            return request;
        }

        /// <summary>
        /// Sends raw bytes and returns the raw reply, or null after a short wait.
        /// </summary>
        public byte[] Exchange(byte[] packet, int timeoutMs = 1500)
        {
            using (var udp = new UdpClient())
            {
                udp.Client.ReceiveTimeout = timeoutMs;
                udp.Send(packet, packet.Length, "127.0.0.1", Port);
                var remote = new IPEndPoint(IPAddress.Any, 0);
                try { return udp.Receive(ref remote); }
                catch (SocketException) { return null; }
            }
        }

        public void Dispose()
        {
            _server.ServerStop();
        }
    }
}
