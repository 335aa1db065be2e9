/*
 * Sends RADIUS Access-Requests to a RadiusHost, which is started from a settings XML fragment and
 * points at the fixture's auth server, and checks the reply code and Reply-Message. Settings
 * fragments are built from the constants below; ADEnable chooses whether the first factor is a
 * SyleLio password ("password,suffix") or nothing. Send builds each request, optionally copies the
 * State of an earlier challenge, and parses the reply. Expect compares the code and the localized
 * message. SentCode reads the codes the fixture prints as sent, and ShortPushServer is a second
 * fixture whose pushes expire after 2 s.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using DalveVan.Radius;
using Xunit;
using static DalveVan.Radius.RadiusMessage.RequestResponseAttributeType;
using static DalveVan.Radius.RadiusMessage.RequestResponseType;

namespace Security.Tests
{
    /// <summary>
    /// Every way of logging in through the RADIUS service (ServerRequestManagerUdp as the service runs it)
    /// against the MFA auth server stand-in.
    /// </summary>
    public class AuthenticationPathTests : IClassFixture<AuthServerFixture>
    {
        const string AliceSecret = "63RQHQLX50JP4DVZOIUNVGFYEZENK9QW";
        /// <summary>
        /// ADEnable None sends the OTP alone as the password; SyleLio expects the password first
        /// and then, after a comma, the OTP or a method letter.
        /// </summary>
        const string None = "<ADEnable>None</ADEnable>", SyleLio = "<ADEnable>SyleLio</ADEnable>";
        /// <summary>
        /// Turns on all five second-factor methods; several tests append extra options after it.
        /// </summary>
        const string Methods = "<AllowOtp>TRUE</AllowOtp><AllowSMS>TRUE</AllowSMS><AllowEmail>TRUE</AllowEmail><AllowCall>TRUE</AllowCall><AllowPushApp>TRUE</AllowPushApp>";
        readonly AuthServerFixture _server;

        public AuthenticationPathTests(AuthServerFixture server) => _server = server;

        /// <summary>
        /// A test can pass a different fixture, such as ShortPushServer; otherwise the class's
        /// shared server is used.
        /// </summary>
        RadiusHost Host(string settings, AuthServerFixture server = null) => new RadiusHost(settings, (server ?? _server).Root);

        /// <summary>
        /// step shifts the code by that many time steps, so Alice(10) gives a code far from the
        /// current one.
        /// </summary>
        static string Alice(int step = 0) => AuthServerFixture.Totp(AliceSecret, step);

        [Theory]
        [InlineData(None + Methods, "")]
        [InlineData(SyleLio + Methods, "alice-pw1,")]
        public void OtpInTheSameRequestIsCheckedByTheServer(string settings, string prefix)
        {
            using (var host = Host(settings))
            {
                // A code 10 steps away is rejected with the invalid-OTP message, and the current
                // code is accepted.
                Expect(Send(host, "alice", prefix + Alice(10)), AccessReject, "RADAPI_REPLY_INVALID_OTP");
                Expect(Send(host, "alice", prefix + Alice()), AccessAccept);
            }
        }

        [Theory]
        [InlineData(None + Methods, null)]
        [InlineData(SyleLio + Methods, "alice-pw1")]
        public void PasswordAloneIsChallengedForTheOtp(string settings, string password)
        {
            using (var host = Host(settings))
            {
                // A null password sends no User-Password at all (see Send), which in None mode
                // still draws the OTP challenge.
                var challenge = Send(host, "alice", password);
                Expect(challenge, AccessChallenge, "RADAPI_REPLY_OTP_CHALLENGE_QUESTION_PROMPT");
                // The challenge's State carries the four bytes 0,0,0,1; the follow-up request must
                // send it back.
                Assert.Equal(new byte[] { 0, 0, 0, 1 }, challenge.FindAttribute(State).PacketData);
                Expect(Send(host, "alice", Alice(), challenge), AccessAccept);
            }
        }

        [Theory]
        [InlineData(SyleLio + Methods, "alice-pw1,s", "Sms")]
        [InlineData(SyleLio + Methods, "alice-pw1,m", "Email")]
        [InlineData(None + Methods, "v", "Call")]
        public void RequestedCodeIsSentThenChallenged(string settings, string password, string method)
        {
            using (var host = Host(settings))
            {
                // Remembering how many output lines already exist lets SentCode ignore codes sent
                // before this request.
                int seen = _server.Output.Length;
                var challenge = Send(host, "alice", password);
                // The suffixes map s to Sms, m to Email and v to Call, as in the InlineData rows;
                // the challenge reply is then answered with that sent code.
                Expect(challenge, AccessChallenge, "RADAPI_REPLY_SENDOTP_CHALLENGE_QUESTION_PROMPT");
                Expect(Send(host, "alice", SentCode(seen, method), challenge), AccessAccept);
            }
        }

        [Theory]
        [InlineData(SyleLio + "<AllowOtp>TRUE</AllowOtp>", "alice", "alice-pw1,s", AccessReject)]
        [InlineData(SyleLio + "<SyleLioUseVerifyMethods>TRUE</SyleLioUseVerifyMethods>", "alice", "alice-pw1,s", AccessChallenge)]
        [InlineData(SyleLio + "<SyleLioUseVerifyMethods>TRUE</SyleLioUseVerifyMethods>" + Methods, "frank", "frank-pw1,?", AccessReject)]
        public void MethodsAreLimitedByConfigOrTheServersVerifyMethods(string settings, string user, string password, RadiusMessage.RequestResponseType code)
        {
            using (var host = Host(settings))
                Expect(Send(host, user, password), code, code == AccessReject ? "RADAPI_REPLY_INVALID_AUTH_METHOD" : null);
        }

        [Theory]
        [InlineData(SyleLio + Methods, "alice-pw1,?", true)]
        [InlineData(SyleLio + Methods, "alice-pw1,?", false)]
        [InlineData(SyleLio + Methods + "<AutoSendPushAuth>TRUE</AutoSendPushAuth>", "alice-pw1", true)]
        [InlineData(SyleLio + Methods + "<RDGatewayMode>TRUE</RDGatewayMode>", null, true)]
        public async Task PushWaitsForTheAnswer(string settings, string password, bool approve)
        {
            using (var host = Host(settings))
            {
                // Send blocks until the push is answered or times out, so it runs on another task
                // while the fixture answers the push.
                var reply = Task.Run(() => Send(host, "alice", password));
                // The fixture must find a pending push for alice; the rows send one through "?",
                // through AutoSendPushAuth with the password alone, and through RDGatewayMode with
                // no password.
                Assert.NotNull(approve ? _server.ApprovePush("alice") : _server.DenyPush("alice"));
                Expect(await reply, approve ? AccessAccept : AccessReject);
            }
        }

        [Fact]
        public void UnansweredPushExpires()
        {
            using (var server = new ShortPushServer())
            using (var host = Host(SyleLio + Methods, server))
            {
                var reply = Send(host, "alice", "alice-pw1,?");
                // With a 2 s push timeout the push expires inside Send's 10 s wait, and the reject
                // text says so.
                Expect(reply, AccessReject);
                Assert.Contains("expired", Text(reply, Reply_Message));
            }
        }

        [Fact]
        public void PinResetIsChallengedAndTakesTheNewPin()
        {
            string dave = AuthServerFixture.Totp("XXFMU2I24ZHPX5C6MCDEBEJOPCRANMJG");
            using (var host = Host(SyleLio + Methods))
            {
                // dave's reset flag turns a correct password into a PIN-reset challenge.
                var challenge = Send(host, "dave", "dave-pw1");
                Expect(challenge, AccessChallenge, "RADAPI_REPLY_PIN_RESET_CHALLENGE_QUESTION_PROMPT");
                // A new PIN with a wrong code keeps the reset challenge open instead of rejecting.
                Expect(Send(host, "dave", "dave-pin2,000000", challenge), AccessChallenge, "RADAPI_REPLY_PIN_RESET_CHALLENGE_QUESTION_PROMPT");
                Expect(Send(host, "dave", "dave-pin2," + dave, challenge), AccessAccept);
                // Without any State, the new PIN plus a code is accepted, showing the PIN was
                // stored.
                Expect(Send(host, "dave", "dave-pin2," + dave), AccessAccept);
            }
        }

        [Theory]
        [InlineData(SyleLio, "bob", "bob-pw1", AccessAccept, null)]
        [InlineData(SyleLio, "carol", "carol-pw1", AccessReject, "RADAPI_REPLY_INVALID_PASSWORD")]
        [InlineData(SyleLio + "<AllowSingleFactor>TRUE</AllowSingleFactor>", "carol", "carol-pw1", AccessAccept, null)]
        [InlineData(SyleLio, "alice", "alice-pw2,123456", AccessReject, "RADAPI_REPLY_INVALID_PASSWORD")]
        [InlineData(None, "nobody", "123456", AccessReject, "RADAPI_REPLY_NO_USER_FOR_CLIENT")]
        public void UsersAnsweredOnTheFirstFactor(string settings, string user, string password, RadiusMessage.RequestResponseType code, string message)
        {
            using (var host = Host(settings + Methods))
                Expect(Send(host, user, password), code, message);
        }

        [Fact]
        public void LocalPolicyRejectsTheSecondTryOfAnUnknownUser()
        {
            using (var host = Host(SyleLio + Methods + "<EnforceLocalPolicies>TRUE</EnforceLocalPolicies>"))
            {
                // The first try of the unknown user gets the normal no-user reply; only the repeat
                // trips the local policy.
                Expect(Send(host, "mallory", "x"), AccessReject, "RADAPI_REPLY_NO_USER_FOR_CLIENT");
                var reply = Send(host, "mallory", "x");
                // The policy message has %1 replaced by the user name.
                Assert.Equal(RadiusUtils.getSystemMessage("RADAPI_REPLY_LOCAL_POLICY_VIOLATION").Replace("%1", "mallory"), Text(reply, Reply_Message));
            }
        }

        [Theory]
        [InlineData("alice", "alice-pw1", AliceSecret, 6)]
        [InlineData("frank", "frank-pw1", "D6P34PUEJKMDGT5CE52YU2P2QRICB4V4", 8)]
        public void OldStylePasswordFollowedByTheOtp(string user, string password, string secret, int digits)
        {
            using (var host = Host(SyleLio + Methods + "<UseOldStylePasswordOtp>TRUE</UseOldStylePasswordOtp>"))
                Expect(Send(host, user, password + AuthServerFixture.Totp(secret, 0, digits)), AccessAccept);
        }

        [Theory]
        [InlineData("", 6)]
        [InlineData("<Attribute type=\"Service-Type\" value=\"2\" />", 2)]
        public void AcceptCarriesCustomAttributesServiceTypeAndProxyState(string serviceType, byte expectedServiceType)
        {
            string custom = "<CustomAttributes><Attribute type=\"Filter-Id\" value=\"vpn-users\" />" + serviceType +
                            "<VendorAttribute vendorId=\"9\" vendorType=\"1\" value=\"shell:roles=vpn\" />" +
                            "<VendorAttribute vendorId=\"9\" vendorType=\"1\" value=\"shell:priv-lvl=15\" /></CustomAttributes>";
            using (var host = Host(SyleLio + Methods + custom))
            {
                // The raw reply bytes are kept so that attributes can be counted, since parsing
                // yields a message that looks up attributes by type.
                byte[] raw = host.Exchange(RadiusHost.Request("alice", "alice-pw1," + Alice(), r => r.SetAttribute(Proxy_State, new byte[] { 7, 8, 9 })).RadiusPacket, 10000);
                var reply = new RadiusServer().ParseServerRequest(raw, RadiusHost.Secret);
                Expect(reply, AccessAccept);
                int vendorAttributes = 0;
                // RADIUS attributes start after the 20-byte header, and each attribute's second
                // byte is its full length, so pos jumps from one attribute to the next.
                for (int pos = 20; pos < raw.Length; pos += raw[pos + 1]) if (raw[pos] == (byte)Vendor_Specific) vendorAttributes++;
                Assert.Equal(2, vendorAttributes);
                Assert.Equal("vpn-users", Text(reply, Filter_Id));
                // The data is the 4-byte vendor id 9, vendor type 1 and vendor length 19 (2 bytes
                // plus the 17 characters of "shell:priv-lvl=15"), which matches the second
                // configured vendor attribute.
                Assert.Equal(new byte[] { 0, 0, 0, 9, 1, 19 }.Concat(Encoding.ASCII.GetBytes("shell:priv-lvl=15")), reply.FindAttribute(Vendor_Specific).PacketData);
                Assert.Equal(new byte[] { 0, 0, 0, expectedServiceType }, reply.FindAttribute(Service_Type).PacketData);
                // Proxy-State from the request comes back unchanged in the accept.
                Assert.Equal(new byte[] { 7, 8, 9 }, reply.FindAttribute(Proxy_State).PacketData);
            }
        }

        /// <summary>
        /// Sends an Access-Request (with the challenge's State, if any; a null password sends none at all)
        /// and waits up to 10 s for the reply, long enough for a push to be answered on a busy machine.
        /// </summary>
        static RadiusMessage Send(RadiusHost host, string user, string password, RadiusMessage challenge = null)
        {
            Action<RadiusMessage> state = null;
            if (challenge != null) state = r => r.SetAttribute(State, challenge.FindAttribute(State).PacketData);
            // A null password is first sent as "-" so the builder creates a User-Password
            // attribute, which the block below then cuts out.
            byte[] p = RadiusHost.Request(user, password ?? "-", state).RadiusPacket;
            if (password == null)
            {
                // The scan for the attribute assumes the packet contains a User-Password, which
                // the "-" placeholder ensures.
                int pos = 20;
                while (p[pos] != (byte)User_Password) pos += p[pos + 1];
                p = p.Take(pos).Concat(p.Skip(pos + p[pos + 1])).ToArray();
                // Byte 3 is the low byte of the header's two-byte length; updating only it holds
                // while the packet stays under 256 bytes.
                p[3] = (byte)p.Length;
            }
            return new RadiusServer().ParseServerRequest(host.Exchange(p, 10000), RadiusHost.Secret);
        }

        static void Expect(RadiusMessage reply, RadiusMessage.RequestResponseType code, string messageKey = null)
        {
            Assert.NotNull(reply);
            Assert.Equal(code, reply.RequestResponseCode);
            // The expected text comes from the same message table the service uses, so a changed
            // wording does not break the test.
            if (messageKey != null) Assert.Equal(RadiusUtils.getSystemMessage(messageKey), Text(reply, Reply_Message));
        }

        /// <summary>
        /// Throws if the reply lacks the attribute, which fails the test at that point.
        /// </summary>
        static string Text(RadiusMessage reply, RadiusMessage.RequestResponseAttributeType type) => Encoding.ASCII.GetString(reply.FindAttribute(type).PacketData);

        /// <summary>The code the stand-in printed as sent to alice by the method after the first `seen` lines.</summary>
        string SentCode(int seen, string method)
        {
            // Polls every 100 ms for up to 5 s because the code is printed asynchronously; on
            // timeout it returns null, and the following request then fails.
            for (var until = DateTime.UtcNow.AddSeconds(5); ; Thread.Sleep(100))
            {
                // Takes the last matching line for this method, so an earlier code sent within the
                // same window is not used.
                var sent = _server.Output.Skip(seen).Select(l => Regex.Match(l, $@"^OTP for alice by {method} to .*: (\d+)$")).LastOrDefault(m => m.Success);
                if (sent != null || DateTime.UtcNow > until) return sent?.Groups[1].Value;
            }
        }

        /// <summary>The stand-in with pushes expiring after 2 s.</summary>
        sealed class ShortPushServer : AuthServerFixture
        {
            public ShortPushServer() : base(DataFile()) { }

            static string DataFile()
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "Security.sln"))) dir = dir.Parent;
                string file = Path.GetTempFileName();
                // The replace needs the exact text with one space after the colon; any other
                // spelling leaves the 60 s timeout.
                File.WriteAllText(file, File.ReadAllText(Path.Combine(dir.FullName, "stubs", "AuthServer", "AuthServer.json"))
                    .Replace("\"pushTimeoutSeconds\": 60", "\"pushTimeoutSeconds\": 2"));
                return file;
            }
        }
    }
}
