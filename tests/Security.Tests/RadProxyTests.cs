/*
 * Tests the RADPROXY mode, where the host sends the first factor to the freeradius process of the
 * UpstreamRadius fixture and then runs MFA against the auth server fixture. Host builds a host
 * configured with the given proxy address and port. The tests cover the full two-round login,
 * rejects with their Reply-Message, and an upstream port that nothing listens on.
 */
using System.Text;
using DalveVan.Radius;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Directory mode RadProxy: the first factor is checked by freeradius through RadiusClient,
    /// then the MFA step runs against the auth server stand-in.
    /// </summary>
    public class RadProxyTests : IClassFixture<AuthServerFixture>, IClassFixture<UpstreamRadius>
    {
        /// <summary>
        /// TOTP seed for alice's account; Totp derives the current code from it.
        /// </summary>
        private const string AliceSecret = "63RQHQLX50JP4DVZOIUNVGFYEZENK9QW";
        private readonly AuthServerFixture _auth;
        private readonly UpstreamRadius _upstream;

        public RadProxyTests(AuthServerFixture auth, UpstreamRadius upstream)
        {
            _auth = auth;
            _upstream = upstream;
        }

        private RadiusHost Host(string proxyIp, int proxyPort)
        {
            // The proxy secret has the same value as RadiusHost.Secret, but it is written
            // DPAPI-encrypted.
            return new RadiusHost("<ADEnable>RADPROXY</ADEnable><RadProxyIP>" + proxyIp + "</RadProxyIP><RadProxyPort>" + proxyPort +
                                  "</RadProxyPort><RadProxySecret>" + DpapiHelper.Encrypt(RadiusHost.Secret) + "</RadProxySecret>" +
                                  "<AllowOtp>TRUE</AllowOtp>", _auth.Root);
        }

        [Fact]
        public void UpstreamAcceptanceLeadsToTheMfaStep()
        {
            using (var host = Host("127.0.0.1", _upstream.Port))
            {
                // First round: only the domain password. The upstream accepts it, so the host asks
                // for the second factor.
                Assert.Equal(RadiusMessage.RequestResponseType.AccessChallenge, host.Send("alice", "alice-domain-password").RequestResponseCode);
                // Second round: the password, then a comma, then the current TOTP code. This
                // completes MFA.
                var reply = host.Send("alice", "alice-domain-password," + AuthServerFixture.Totp(AliceSecret));
                Assert.Equal(RadiusMessage.RequestResponseType.AccessAccept, reply.RequestResponseCode);
            }
        }

        [Theory]
        [InlineData("", "alice", "wrong-password", "RADAPI_REPLY_INVALID_RADIUS_PROXY")]
        [InlineData("127.0.0.1", "alice", "wrong-password", "RADAPI_REPLY_INVALID_PASSWORD")]
        [InlineData("127.0.0.1", "frank", "frank-domain-pw", "RADAPI_REPLY_INVALID_PASSWORD")]
        public void RejectsWithoutAProxyOrOnUpstreamRejectionOrChallenge(string proxyIp, string user, string password, string message)
        {
            // An empty proxy IP fails as an invalid proxy. The frank case has a correct password,
            // yet it still returns invalid-password.
            using (var host = Host(proxyIp, _upstream.Port))
            {
                var reply = host.Send(user, password);
                Assert.Equal(RadiusMessage.RequestResponseType.AccessReject, reply.RequestResponseCode);
                Assert.Equal(RadiusUtils.getSystemMessage(message), ReplyMessage(reply));
            }
        }

        [Fact]
        public void RejectsWhenTheUpstreamServerIsDown()
        {
            // FreePort returns a port that nothing listens on, so the upstream is unreachable.
            using (var host = Host("127.0.0.1", RadiusHost.FreePort()))
            {
                // The 9000 ms wait gives the host time to give up on the upstream and answer. Only
                // byte 0, the RADIUS code, is checked.
                byte[] reply = host.Exchange(RadiusHost.Request("alice", "alice-domain-password").RadiusPacket, 9000);
                Assert.Equal((byte)RadiusMessage.RequestResponseType.AccessReject, reply[0]);
            }
        }

        private static string ReplyMessage(RadiusMessage reply)
        {
            return Encoding.ASCII.GetString(reply.FindAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message).PacketData);
        }
    }
}
