using System.Text;
using AlteRex.SessionManagement;
using DalveVan.Radius;
using Xunit;

namespace Security.Tests
{
    public class RadiusPacketTests
    {
        [Fact]
        public void AccessRequestParsesBackWithItsPapPassword()
        {
            var request = new RadiusMessage(RadiusMessage.RadiusServerMessageType.MessageFromClient, "s3cret", "alice", "a-password-over-16-chars");
            Assert.True(request.CreateByteStream(null, 7) > 20);

            var parsed = new RadiusServer().ParseServerRequest(request.RadiusPacket, "s3cret");

            Assert.Equal(RadiusMessage.RequestResponseType.AccessRequest, parsed.RequestResponseCode);
            Assert.Equal(7, parsed.ClientIdentifier);
            Assert.Equal("alice", Encoding.ASCII.GetString(parsed.FindAttribute(RadiusMessage.RequestResponseAttributeType.User_Name).PacketData));
            byte[] hidden = parsed.FindAttribute(RadiusMessage.RequestResponseAttributeType.User_Password).PacketData;
            Assert.Equal("a-password-over-16-chars", RadiusCrypto.DecryptPAP_PW(hidden, "s3cret", parsed.Ra));
        }

        [Fact]
        public void SessionDictionaryAnswersNullForAMissingUser()
        {
            var sessions = new ServerSessionDictionary();
            sessions.Add("alice", new ServerUserSessionState { UserName = "alice", Sm = Business.SendOtpDeliveryMethods.PushOtp });

            Assert.Equal(Business.SendOtpDeliveryMethods.PushOtp, sessions["alice"].Sm);
            Assert.Null(sessions["bob"]);
            sessions.Remove("alice");
            Assert.Empty(sessions);
        }

        [Fact]
        public void SystemMessagesComeFromTheResource()
        {
            Assert.Equal("The one-time password is not valid.", RadiusUtils.getSystemMessage("RADAPI_REPLY_INVALID_OTP"));
            Assert.StartsWith("Internal Error! resource id=NO_SUCH_KEY", RadiusUtils.getSystemMessage("NO_SUCH_KEY"));
        }
    }
}
