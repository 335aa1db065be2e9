/*
 * Calls the auth server through the generated WCF proxy over a basic HTTP binding at the fixture's
 * SOAP address. A login with the right password returns error code 0, a wrong password returns
 * QuariVo's PartnerUserLoginFailed code, and the reported system time must lie within a minute of
 * the local UTC clock.
 */
using System;
using System.ServiceModel;
using AlteRex.AuthService;
using Xunit;

namespace Security.Tests
{
    public class AuthServiceSoapTests : IClassFixture<AuthServerFixture>
    {
        readonly AuthServerFixture _server;

        public AuthServiceSoapTests(AuthServerFixture server) => _server = server;

        [Fact]
        public void ProxyValidatesUserAndReadsTheSystemTime()
        {
            // The binding and endpoint are built in code, so the test needs no client section in
            // the app configuration.
            var client = new SyleLioAuthServerWCFServiceClient(new BasicHttpBinding(), new EndpointAddress(_server.SoapAddress));
            Assert.Equal(0, client.ValidateUser(AuthServerFixture.LoginName, AuthServerFixture.LoginKey, "alice", "alice-pw1", false).ErrorCode);
            var refused = client.ValidateUser(AuthServerFixture.LoginName, AuthServerFixture.LoginKey, "alice", "wrong", false);
            Assert.Equal((int)QuariVo.Constants.AuditResultCode.PartnerUserLoginFailed, refused.ErrorCode);
            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Assert.InRange(client.GetSystemTime().SystemTime, now - 60, now + 60);
            client.Close();
        }
    }
}
