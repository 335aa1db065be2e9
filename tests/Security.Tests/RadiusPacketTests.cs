/*
 * Tests packet encoding and helper classes directly, with no running service. The password-hiding
 * and reply-signing tests compute the expected bytes independently with MD5 and compare them with
 * the project's output. The rest check the failed-request log cap, session lookup and the resource
 * messages.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using AlteRex.FailedRequests;
using AlteRex.SessionManagement;
using DalveVan.Radius;
using Xunit;
using static QuariVo.Constants;

namespace Security.Tests
{
    public class RadiusPacketTests
    {
        [Fact]
        public void AccessRequestParsesBackWithItsPapPassword()
        {
            var request = new RadiusMessage(RadiusMessage.RadiusServerMessageType.MessageFromClient, "s3cret", "alice", "a-password-over-16-chars");
            // The 20-byte header alone would give 20, so a larger length shows that attributes
            // were written; 7 becomes the packet identifier.
            Assert.True(request.CreateByteStream(null, 7) > 20);

            // Parsing with the same secret lets the hidden password be recovered from the parsed
            // Request Authenticator.
            var parsed = new RadiusServer().ParseServerRequest(request.RadiusPacket, "s3cret");

            Assert.Equal(RadiusMessage.RequestResponseType.AccessRequest, parsed.RequestResponseCode);
            Assert.Equal(7, parsed.ClientIdentifier);
            Assert.Equal("alice", Encoding.ASCII.GetString(parsed.FindAttribute(RadiusMessage.RequestResponseAttributeType.User_Name).PacketData));
            byte[] hidden = parsed.FindAttribute(RadiusMessage.RequestResponseAttributeType.User_Password).PacketData;
            Assert.Equal("a-password-over-16-chars", RadiusCrypto.DecryptPAP_PW(hidden, "s3cret", parsed.Ra));
            // Comparing against Rfc2865Hide checks the encoding itself, not only that decrypt
            // reverses the project's encrypt.
            Assert.Equal(Rfc2865Hide("a-password-over-16-chars", "s3cret", parsed.Ra), hidden);
        }

        /// <summary>
        /// User-Password hiding as RFC 2865 5.2 gives it, on raw bytes.
        /// </summary>
        private static byte[] Rfc2865Hide(string password, string secret, byte[] authenticator)
        {
            // The password is zero-padded to whole 16-byte blocks. For the 24-character password,
            // (24 + 15) / 16 * 16 = 32 bytes.
            byte[] clear = new byte[(password.Length + 15) / 16 * 16];
            Encoding.ASCII.GetBytes(password).CopyTo(clear, 0);
            // The first block is keyed with the Request Authenticator.
            byte[] chain = authenticator;
            using (var md5 = MD5.Create())
                for (int i = 0; i < clear.Length; i += 16)
                {
                    // The key for each block is MD5(secret followed by the previous link).
                    byte[] key = md5.ComputeHash(Encoding.ASCII.GetBytes(secret).Concat(chain).ToArray());
                    for (int j = 0; j < 16; j++) clear[i + j] ^= key[j];
                    // The next link is the ciphertext block just written, not the clear text.
                    chain = clear.Skip(i).Take(16).ToArray();
                }
            return clear;
        }

        [Fact]
        public void ReplyIsSignedWithTheSecretGivenToCreateByteStream()
        {
            var request = RadiusHost.Request("alice", "123456");
            var reply = new RadiusMessage(RadiusMessage.RadiusServerMessageType.MessageFromServer) { RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject };

            // A reply with no attributes is exactly the 20-byte header.
            Assert.Equal(20, reply.CreateByteStream(request.Ra, 1, RadiusHost.Secret));
            // Response Authenticator = MD5(code, identifier, length, Request Authenticator,
            // attributes, secret). There are no attributes here, so the first four bytes, the
            // request's authenticator and the secret make up the whole input.
            byte[] signed = reply.RadiusPacket.Take(4).Concat(request.Ra).Concat(Encoding.ASCII.GetBytes(RadiusHost.Secret)).ToArray();
            using (var md5 = MD5.Create())
                Assert.Equal(md5.ComputeHash(signed), reply.RadiusPacket.Skip(4).ToArray());
        }

        [Fact]
        public void FailedRequestLogKeepsItsCapAndTakesNewKeysThroughTheIndexer()
        {
            // With no dictionary or parameters, the check answers Accept.
            var withoutParams = new ServerRequestAnalysis(new ServerRequestAnalysisPolicy[0]);
            Assert.Equal(ServerRequestAnalysis.RequestScoring.Accept,
                withoutParams.CheckAuthenticationRequestPolicy("u1", ServerRequestAnalysis.RequestType.FindUser, AuditResultCode.InvalidPartnerUserLogin, true));

            var dictionary = new ServerUserRequestDictionary();
            var analysis = new ServerRequestAnalysis(dictionary, new RadiusServerParams { PolicyFindUserExclusionDictionarySize = 2 }, new ServerRequestAnalysisPolicy[0], new object());
            foreach (var user in new[] { "u1", "u2", "u3" })
                analysis.LogUserAuthenticationRequest(user, ServerRequestAnalysis.RequestType.FindUser, AuditResultCode.InvalidPartnerUserLogin, false);
            // Three users were logged but the cap of 2 keeps only two entries.
            Assert.Equal(2, dictionary.Count);

            // The key is the user name, an underscore and the request type. Writing through the
            // indexer adds u3 even at the cap, and that entry then makes the policy reject.
            dictionary["u3_FindUser"] = new ServerUserRequestLog(AuditResultCode.InvalidPartnerUserLogin, DateTime.Now);
            Assert.Equal(ServerRequestAnalysis.RequestScoring.Reject,
                analysis.CheckAuthenticationRequestPolicy("u3", ServerRequestAnalysis.RequestType.FindUser, AuditResultCode.InvalidPartnerUserLogin, false));
        }

        [Fact]
        public void SessionDictionaryAnswersNullForAMissingUser()
        {
            var sessions = new ServerSessionDictionary();
            sessions.Add("alice", new ServerUserSessionState { UserName = "alice", Sm = Business.SendOtpDeliveryMethods.PushOtp });

            Assert.Equal(Business.SendOtpDeliveryMethods.PushOtp, sessions["alice"].Sm);
            // A missing user gives null rather than throwing.
            Assert.Null(sessions["bob"]);
            sessions.Remove("alice");
            Assert.Empty(sessions);
        }

        [Fact]
        public void SystemMessagesComeFromTheResource()
        {
            Assert.Equal("The one-time password is not valid.", RadiusUtils.getSystemMessage("RADAPI_REPLY_INVALID_OTP"));
            // An unknown key gives an internal-error text that names the requested id.
            Assert.StartsWith("Internal Error! resource id=NO_SUCH_KEY", RadiusUtils.getSystemMessage("NO_SUCH_KEY"));
        }
    }
}
