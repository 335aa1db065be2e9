/*
 * Runs the LOCAL and LDAP directory modes end to end. Each test starts a new RadiusHost with its
 * own settings, sends one Access-Request and checks the reply code; reject cases also check the
 * Reply-Message. The static constructor writes an account file and publishes its path before any
 * instance, and so any host, is created. The class fixture's auth server handles the MFA step,
 * which appears as Access-Challenge once the first factor passes.
 */
using System;
using System.IO;
using System.Text;
using DalveVan.Radius;
using QuariVo;
using Xunit;
using static DalveVan.Radius.RadiusMessage.RequestResponseType;
using static QuariVo.Constants;

namespace Security.Tests
{
    /// <summary>
    /// Directory modes Ad (LOCAL) and AdLdap: the first factor is checked by the Windows domain
    /// stand-in (stubs/Directory), then the MFA step runs against the auth server stand-in.
    /// </summary>
    public class DirectoryModeTests : IClassFixture<AuthServerFixture>
    {
        private readonly AuthServerFixture _auth;

        static DirectoryModeTests()
        {
            // A GUID in the name gives each run its own file in the temp folder.
            string file = Path.Combine(Path.GetTempPath(), "domain-" + Guid.NewGuid().ToString("N") + ".txt");
            // The accounts the tests rely on: alice in VPN-MFA, frank in VPN-SFA, and bob with no
            // domain prefix.
            File.WriteAllText(file, "# stand-in domain of the tests\nCORP\\alice:alice-domain-pw:VPN-MFA\nCORP\\frank:frank-domain-pw:VPN-SFA\nbob:bob-local-pw:VPN-SFA\n");
            // The variable is process-wide, so hosts started later in this process see it.
            Environment.SetEnvironmentVariable("STANDIN_DOMAIN_FILE", file);
        }

        public DirectoryModeTests(AuthServerFixture auth)
        {
            _auth = auth;
        }

        private RadiusMessage Send(string settings, string user, string password)
        {
            // Every call adds AllowOtp and disposes the host after a single exchange.
            using (var host = new RadiusHost(settings + "<AllowOtp>TRUE</AllowOtp>", _auth.Root))
                return host.Send(user, password);
        }

        [Theory]
        [InlineData("alice-domain-pw", AccessChallenge)]
        [InlineData("wrong-pw", AccessReject)]
        public void AdModeChecksTheWindowsPasswordBeforeTheMfaStep(string password, RadiusMessage.RequestResponseType answer)
        {
            var reply = Send("<ADEnable>LOCAL</ADEnable>", @"CORP\alice", password);
            Assert.Equal(answer, reply.RequestResponseCode);
            if (answer == AccessReject)
                Assert.Equal(RadiusUtils.getSystemMessage("RADAPI_REPLY_INVALID_PASSWORD"), ReplyMessage(reply));
        }

        [Theory]
        [InlineData("alice", "VPN-MFA", "VPN-SFA", AccessChallenge)]
        [InlineData("frank", "VPN-MFA", "VPN-SFA", AccessAccept)]
        [InlineData("alice", "Finance", "Sales", AccessReject)]
        [InlineData("alice", "", "", AccessReject)]
        public void AdModeSecurityGroupsChooseMfaSingleFactorOrReject(string user, string mfaGroup, string sfaGroup, RadiusMessage.RequestResponseType answer)
        {
            // Cases: alice in VPN-MFA gets a challenge, frank in VPN-SFA gets a single-factor
            // accept, and a user outside both configured groups is rejected. The password is built
            // as user + "-domain-pw" to match the account file.
            var reply = Send("<ADEnable>LOCAL</ADEnable><ADLocalDomain>CORP</ADLocalDomain><UseSecurityGroups>TRUE</UseSecurityGroups>" +
                             "<MfaSecurityGroup>" + mfaGroup + "</MfaSecurityGroup><SfaSecurityGroup>" + sfaGroup + "</SfaSecurityGroup>",
                             user, user + "-domain-pw");
            Assert.Equal(answer, reply.RequestResponseCode);
        }

        [Fact]
        public void AdModeChecksTheGroupsOfALocalAccountOnThisMachine()
        {
            // No domain is configured and the name has none, yet bob is found as a local account
            // and his VPN-SFA group gives a single-factor accept.
            var reply = Send("<ADEnable>LOCAL</ADEnable><UseSecurityGroups>TRUE</UseSecurityGroups><MfaSecurityGroup>VPN-MFA</MfaSecurityGroup>" +
                             "<SfaSecurityGroup>VPN-SFA</SfaSecurityGroup>", "bob", "bob-local-pw");
            Assert.Equal(AccessAccept, reply.RequestResponseCode);
        }

        [Theory]
        [InlineData("alice@corp", "", AccessChallenge)]
        [InlineData("alice", "CORP", AccessChallenge)]
        [InlineData(@"OTHER\alice", "CORP", AccessReject)]
        [InlineData("alice", "", AccessReject)]
        public void AdModeTakesTheDomainFromTheUserNameElseFromTheConfig(string user, string configDomain, RadiusMessage.RequestResponseType answer)
        {
            // Cases: alice@corp carries its own domain, so it is challenged with nothing
            // configured; plain alice takes CORP from the config; OTHER\alice is rejected although
            // CORP is configured; plain alice with no domain from either source is rejected.
            var reply = Send("<ADEnable>LOCAL</ADEnable><ADLocalDomain>" + configDomain + "</ADLocalDomain>", user, "alice-domain-pw");
            Assert.Equal(answer, reply.RequestResponseCode);
        }

        [Theory]
        [InlineData("CORP", "alice-domain-pw", AccessChallenge, null)]
        [InlineData("CORP", "wrong-pw", AccessReject, "RADAPI_REPLY_INVALID_PASSWORD")]
        [InlineData("", "alice-domain-pw", AccessReject, "RADAPI_REPLY_INVALID_DOMAIN")]
        public void AdLdapModeBindsToTheConfiguredDomain(string domain, string password, RadiusMessage.RequestResponseType answer, string message)
        {
            // In LDAP mode a missing ADDomain gives an invalid-domain message, not an
            // invalid-password one.
            var reply = Send("<ADEnable>LDAP</ADEnable><ADDomain>" + domain + "</ADDomain>", "alice", password);
            Assert.Equal(answer, reply.RequestResponseCode);
            if (message != null)
                Assert.Equal(RadiusUtils.getSystemMessage(message), ReplyMessage(reply));
        }

        [Fact]
        public void AdLdapModeBindsAsTheUserOfAUpn()
        {
            // The UPN account must exist on the auth server before the request is sent.
            new AuthServerRestApi(AuthServerFixture.LoginName, AuthServerFixture.LoginKey, _auth.Root)
                .AddUser("alice@corp", "alice-pw1", "Alice", "Archer", "", "", "", "", 1, AdminRoleEnum.None, NotificationTransport.None);
            var reply = Send("<ADEnable>LDAP</ADEnable><ADDomain>CORP</ADDomain><UseUpn>TRUE</UseUpn><AllowSingleFactor>TRUE</AllowSingleFactor>",
                             "alice@corp", "alice-domain-pw");
            Assert.Equal(AccessAccept, reply.RequestResponseCode);
        }

        private static string ReplyMessage(RadiusMessage reply)
        {
            return Encoding.ASCII.GetString(reply.FindAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message).PacketData);
        }
    }
}
