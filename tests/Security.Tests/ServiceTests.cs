/*
 * Tests the UDP service as RadiusHost runs it. The tests cover startup and shutdown, the client
 * list, refusal to start with the reason written to the newest trace log, config reload,
 * Message-Authenticator handling and protected client secrets. Tests that rewrite the config wait
 * 1500 ms so the service can pick up the change. A null from Exchange means the service sent no
 * reply.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using DalveVan.Radius;
using Xunit;

namespace Security.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// These hosts use the default auth server root, so the tests only require one of the three
        /// valid answer codes.
        /// </summary>
        private static readonly RadiusMessage.RequestResponseType[] Answers =
            { RadiusMessage.RequestResponseType.AccessAccept, RadiusMessage.RequestResponseType.AccessReject, RadiusMessage.RequestResponseType.AccessChallenge };

        [Fact]
        public void AnswersAWhitelistedClientAndStopsOnRequest()
        {
            // The limit is reset first, so the check below sees the value from
            // OutboundHttpConnections.
            ServicePointManager.DefaultConnectionLimit = ServicePointManager.DefaultPersistentConnectionLimit;
            var host = new RadiusHost("<OutboundHttpConnections>25</OutboundHttpConnections>");
            var reply = host.Send("alice", "123456");

            Assert.Contains(reply.RequestResponseCode, Answers);
            Assert.Equal(25, ServicePointManager.DefaultConnectionLimit);
            host.Dispose();
            // Waits up to 80 × 100 ms for ServerStart to return on the host thread and set
            // ExitCode.
            for (int i = 0; i < 80 && host.ExitCode == null; i++) Thread.Sleep(100);
            Assert.Equal(0, host.ExitCode);
        }

        [Fact]
        public void IgnoresAClientNotInTheList()
        {
            using (var host = new RadiusHost(clientIp: "127.0.0.2"))
                Assert.Null(host.Exchange(RadiusHost.Request("alice", "123456").RadiusPacket));
        }

        [Theory]
        [InlineData("<Enable>FALSE</Enable>", "Radius Server Is DISABLED")]
        [InlineData("<Port></Port>", "Invalid Port")]
        [InlineData("<ClientList />", "No clients defined")]
        [InlineData(null, "Could not find")]
        public void RefusesToStartWithTheReasonInTheTrace(string change, string reason)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            // When change is null nothing is written, so ServerStart gets a path with no file.
            if (change != null)
            {
                // The tag is the text before the first '>' or space, without the '<'. For example,
                // "<ClientList />" gives ClientList and "<Port></Port>" gives Port.
                string tag = change.Substring(0, change.IndexOfAny(new[] { '>', ' ' })).TrimStart('<');
                string config = RadiusHost.Config(RadiusHost.FreePort(), "");
                int start = config.IndexOf("<" + tag + ">");
                // Moves past the closing tag, which is tag.Length + 3 characters long ("</", tag,
                // ">").
                int end = config.IndexOf("</" + tag + ">") + tag.Length + 3;
                // Replaces that whole element of a generated config with the given change.
                File.WriteAllText(path, config.Substring(0, start) + change + config.Substring(end));
            }

            // ServerStart returns -1 when it refuses to start.
            Assert.Equal(-1, new ServerRequestManagerUdp().ServerStart(path));
            Assert.Contains(reason, Trace());
        }

        [Fact]
        public void ReloadsTheConfigAndStopsAnsweringWhileItIsBroken()
        {
            using (var host = new RadiusHost())
            {
                string good = File.ReadAllText(host.ConfigPath);
                // Removing the root's closing tag breaks the XML; while it stays broken, requests
                // get no reply.
                File.WriteAllText(host.ConfigPath, good.Replace("</appSettings>", ""));
                Thread.Sleep(1500);
                Assert.Null(host.Exchange(RadiusHost.Request("alice", "123456").RadiusPacket));

                // Restoring the file brings replies back without a restart.
                File.WriteAllText(host.ConfigPath, good);
                Thread.Sleep(1500);
                Assert.NotNull(host.Exchange(RadiusHost.Request("alice", "123456").RadiusPacket));
            }
        }

        [Fact]
        public void MessageAuthenticatorPolicyDropsMissingOrWrongOnesAndSignsReplies()
        {
            using (var host = new RadiusHost("<ValidateMessageAuthenticatorOption>Mandatory</ValidateMessageAuthenticatorOption>"))
            {
                // Mandatory policy: a request with no Message-Authenticator gets no reply.
                Assert.Null(host.Exchange(RadiusHost.Request("alice", "123456").RadiusPacket));

                var wrong = RadiusHost.Request("alice", "123456", WithMessageAuthenticator);
                // Byte 22 is the first value byte of the first attribute after the 20-byte header;
                // flipping it leaves the request with a bad signature.
                wrong.RadiusPacket[22] ^= 0xFF;
                Assert.Null(host.Exchange(wrong.RadiusPacket));

                var request = RadiusHost.Request("alice", "123456", WithMessageAuthenticator);
                byte[] reply = host.Exchange(request.RadiusPacket);
                Assert.NotNull(reply);
                Assert.True(ReplyIsSigned(reply, request.Ra));
            }
        }

        [Fact]
        public void OptionalPolicyDropsAWrongMessageAuthenticator()
        {
            using (var host = new RadiusHost())
            {
                var wrong = RadiusHost.Request("alice", "123456", WithMessageAuthenticator);
                wrong.RadiusPacket[22] ^= 0xFF;
                // The default policy still drops a bad Message-Authenticator, but it answers a
                // request that has none.
                Assert.Null(host.Exchange(wrong.RadiusPacket));
                Assert.NotNull(host.Exchange(RadiusHost.Request("alice", "123456").RadiusPacket));
            }
        }

        [Fact]
        public void ReadsAProtectedClientSecret()
        {
            using (var host = new RadiusHost())
            {
                // The clear secret is replaced with its DPAPI form. The reload must decrypt it, or
                // the signed request below would go unanswered.
                File.WriteAllText(host.ConfigPath, File.ReadAllText(host.ConfigPath)
                    .Replace("<SS>" + RadiusHost.Secret, "<SS>" + DpapiHelper.Encrypt(RadiusHost.Secret)));
                Thread.Sleep(1500);
                Assert.NotNull(host.Exchange(RadiusHost.Request("alice", "123456", WithMessageAuthenticator).RadiusPacket));
            }
        }

        private static void WithMessageAuthenticator(RadiusMessage request)
        {
            request.SetAttribute(RadiusMessage.RequestResponseAttributeType.Message_Authenticator, new byte[16]);
        }

        /// <summary>
        /// RFC 3579: the reply's HMAC-MD5 is taken with the request authenticator in place and the
        /// attribute's value zeroed.
        /// </summary>
        private static bool ReplyIsSigned(byte[] reply, byte[] requestAuthenticator)
        {
            // Walks the attributes after the header, moving by each attribute's length byte.
            for (int pos = 20; pos < reply.Length; pos += reply[pos + 1])
            {
                if (reply[pos] != (byte)RadiusMessage.RequestResponseAttributeType.Message_Authenticator) continue;
                byte[] received = reply.Skip(pos + 2).Take(16).ToArray();
                byte[] copy = (byte[])reply.Clone();
                // The request authenticator takes the place of the response authenticator before
                // the HMAC is recomputed.
                Array.Copy(requestAuthenticator, 0, copy, 4, 16);
                Array.Clear(copy, pos + 2, 16);
                return received.SequenceEqual(RadiusUtils.CalculateMessageAuthenticator(RadiusHost.Secret, copy));
            }
            return false;
        }

        private static string Trace()
        {
            string folder = Path.Combine(Path.GetDirectoryName(typeof(RadiusUtils).Assembly.Location), "Trace");
            // Picks the log file written most recently.
            string file = Directory.GetFiles(folder, "*.log").OrderBy(File.GetLastWriteTime).Last();
            // FileShare.ReadWrite allows reading while the service may still have the log open for
            // writing.
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }
    }
}
