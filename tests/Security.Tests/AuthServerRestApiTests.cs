/*
 * Exercises the QuariVo REST client, AuthServerRestApi, against the HTTP auth server that
 * AuthServerFixture runs: users, OATH tokens, U2F keys, push devices, OTP and push validation,
 * session tokens, password recovery, system time, licence, directory sync, the event log and
 * tracing. Every test goes through one client built in the constructor from the fixture's login
 * name, login key and root URL, except the header and tracing tests, which build their own. After
 * a failed call, each assertion reads the client's ErrorCode or ErrorMsg. IClassFixture gives all
 * tests in the class one shared server, so a change one test makes to the seeded accounts, such as
 * deleting alice's keys or renaming her device, stays visible to the tests that run after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using QuariVo;
using Xunit;
using static QuariVo.Constants;

namespace Security.Tests
{
    /// <summary>QuariVo's REST calls, group by group, against the auth server stand-in.</summary>
    public class AuthServerRestApiTests : IClassFixture<AuthServerFixture>
    {
        /// <summary>
        /// Base32 TOTP secret of the seeded alice account; AuthServerFixture.Totp turns it into
        /// alice's current code.
        /// </summary>
        const string AliceSecret = "63RQHQLX50JP4DVZOIUNVGFYEZENK9QW";
        readonly AuthServerFixture _server;
        readonly AuthServerRestApi _api;

        public AuthServerRestApiTests(AuthServerFixture server)
        {
            _server = server;
            // The fixture credentials sign every call this client makes, so a failure here points
            // at the request rather than at the login.
            _api = new AuthServerRestApi(AuthServerFixture.LoginName, AuthServerFixture.LoginKey, server.Root);
        }

        [Fact]
        public void UsersAreAddedUpdatedFoundAndDeleted()
        {
            // The error message is passed as the assertion text so a refused call shows the
            // server's reason.
            Assert.True(_api.AddUser("gina", "gina-pw1", "Gina", "Green", "gina@example.test", "+15550107", "", "", 1, AdminRoleEnum.UserManager, NotificationTransport.Email), _api.ErrorMsg);
            Assert.True(_api.UpdateUser("gina", "Gina", "Gray", "gina.gray@example.test", "+15550108"), _api.ErrorMsg);
            // Status 0 disables the user; the status is set back to 1 at the next UpdateUserStatus
            // call, before ValidateUser is tried.
            Assert.True(_api.UpdateUserStatus("gina", 0));
            var user = _api.FindUser("gina");
            Assert.Equal(("Gray", "gina.gray@example.test", 0, "UserManager"), (user.LastName, user.Email, user.Status, user.Role));
            // A partial address with the Email filter finds only gina, which shows the earlier
            // UpdateUser changed the address the server searches on.
            Assert.Equal(new[] { "gina" }, _api.FindUsers("gina.gray@", FindUserFilterType.Email).Select(u => u.LoginName));
            Assert.True(_api.ChangeUserPassword("gina", "gina-pw2", "it@example.test", "IT", "New password", "", false));
            Assert.True(_api.UpdateUserStatus("gina", 1));
            Assert.True(_api.ValidateUser("gina", "gina-pw2", out _, out var role));
            Assert.Equal(AdminRoleEnum.UserManager, role);
            // AddUser takes an AdminRoleEnum, so a raw JSON post to the OATH endpoint is the way
            // to store the role as the free text "Auditor".
            using (var web = new WebClient())
                web.UploadString(_server.Root + "/AuthServer/REST/OATH/OATHServer.aspx", "{\"spAccountLoginName\":\"" + AuthServerFixture.LoginName +
                    "\",\"spAccountLoginKey\":\"" + AuthServerFixture.LoginKey + "\",\"type\":\"add_user\",\"username\":\"ida\",\"pw\":\"ida-pw1\",\"role\":\"Auditor\"}");
            Assert.True(_api.ValidateUser("ida", "ida-pw1", out _, out role));
            // ValidateUser hands back None for the Auditor role stored by the raw request, rather
            // than failing.
            Assert.Equal(AdminRoleEnum.None, role);
            Assert.True(_api.DeleteUser("gina"));
            Assert.Null(_api.FindUser("gina"));
            // After the delete, the lookup returns null and leaves the server's "invalid partner
            // user login" code in ErrorCode.
            Assert.Equal((int)AuditResultCode.InvalidPartnerUserLogin, _api.ErrorCode);
        }

        [Fact]
        public void OathTokenIsAddedActivatedDisabledAndDeleted()
        {
            // RFC 6238's test key "12345678901234567890", as hex and as base32.
            const string hex = "3132333435363738393031323334353637383930", secret = "GEZDGNBVGY3TQOJQGEZDGNBVGY3TQOJQ";
            Assert.True(_api.AddUser("hank", "hank-pw1", "Hank", "Hill", "hank@example.test", "+15550109", "", "", 1, AdminRoleEnum.None, NotificationTransport.Sms));
            // The hex form of the key goes to the server, and the base32 form is used locally to
            // compute the codes the token should produce.
            Assert.True(_api.AddOathTokenEx("hank", "HANK-1", "", hex, (short)DeviceTypes.GoogleAuthenticator, (short)OTPTypes.Time, 1, 0, DeviceUsage.AllowOathOnly, DevicePushAuthentication.None, NotificationTransport.None), _api.ErrorMsg);
            // A pair of codes for steps 5 and 6 is refused; only the pair for the current and the
            // next step, on the following line, activates the token.
            Assert.False(_api.ActivateOtpDevice("hank", AuthServerFixture.Totp(secret, 5), AuthServerFixture.Totp(secret, 6), 2, "HANK-1"));
            Assert.True(_api.ActivateOtpDevice("hank", AuthServerFixture.Totp(secret), AuthServerFixture.Totp(secret, 1), 2, "HANK-1"), _api.ErrorMsg);
            Assert.True(_api.SyncOtp("hank", AuthServerFixture.Totp(secret), AuthServerFixture.Totp(secret, 1), 2, "HANK-1"));
            // Looking up by token id confirms both the owner and that the activation was stored.
            var device = _api.FindDeviceByTokenId("HANK-1", null);
            Assert.Equal(("hank", (short)DeviceActivationStatus.Activated), (device.Username, device.ActivationStatus));

            Assert.True(_api.UpdateDeviceStatus("hank", "HANK-1", false));
            // While the device is disabled, alice's valid current code is still rejected.
            Assert.False(_api.ValidateOtp("hank", AuthServerFixture.Totp(secret), null));
            Assert.True(_api.UpdateDeviceStatus("hank", "HANK-1", true));
            Assert.True(_api.ValidateOtp("hank", AuthServerFixture.Totp(secret), "HANK-1"));

            // The chart prefix is prepended to the otpauth URI, and activationUri returns the bare
            // URI, which must carry the same base32 secret.
            var url = _api.GetDeviceQrCode("hank", "HANK-1", "VPN", "https://chart.example.test/?d=", out var activationUri);
            Assert.StartsWith("https://chart.example.test/?d=otpauth", url);
            Assert.Contains("secret=" + secret, activationUri);
            Assert.True(_api.SendTokenActivation("hank", "HANK-1", "https://vpn.example.test", NotificationTransport.Sms));
            Assert.True(_api.DeleteToken("hank", "HANK-1"));
            // Deleting the only token leaves hank with an empty device list.
            Assert.Empty(_api.FindUser("hank").Devices);
        }

        [Fact]
        public void U2FKeysAndPushDevicesAreManaged()
        {
            const string appId = "https://vpn.example.test";
            // The seeded alice account has exactly these two keys for this app id, in this order.
            Assert.Equal(new[] { "Alice key", "Alice old key" }, _api.GetKeys("alice", "", appId).Select(k => k.SecurityKeyName));
            Assert.True(_api.DeleteStaleKeys("alice"));
            Assert.True(_api.DeleteKey("alice", "Alice key", appId));
            // Only "Alice key" was deleted by name, so the empty list shows DeleteStaleKeys
            // removed "Alice old key".
            Assert.Empty(_api.GetKeys("alice", "", appId));

            Assert.True(_api.AddU2FToken("alice", (short)DeviceTypes.Fido2, NotificationTransport.None, OTPTypes.FIDOU2F, "Alice fido"));
            Assert.Contains(_api.FindUser("alice").Devices, d => d.TokenAlias == "Alice fido");
            // Index 1 addresses the ALICE-TOTP device, as the lookup on the next line checks by
            // its token id.
            Assert.True(_api.UpdateDeviceUserDefinedName("alice", 1, "Alice work phone"));
            Assert.Equal("Alice work phone", _api.FindDeviceByTokenId("ALICE-TOTP", null).TokenAlias);

            var provision = _api.ProvisionPushDevice("alice", "alice-pw1", "ALICE-PUSH", PushMobileOsType.Android, "Pixel", "push-token-1", appId);
            Assert.StartsWith("otpauth://totp/", Encoding.UTF8.GetString(Convert.FromBase64String(provision)));
            Assert.True(_api.DeletePushMobileUserDevice("alice", PushMobileOsType.Android, appId, "Pixel", "push-token-1"));
            Assert.DoesNotContain(_api.FindUser("alice").Devices, d => d.PrintedSerialNumber == "ALICE-PUSH");
        }

        [Fact]
        public void PasswordOtpAndSentOtpAreValidated()
        {
            // A password login returns a non-empty session token; the role is ignored here.
            Assert.True(_api.ValidateUser("alice", "alice-pw1", out var sessionToken, out _));
            Assert.NotEmpty(sessionToken);
            Assert.False(_api.ValidateUser("alice", "wrong", out _, out _));
            // A wrong password leaves PartnerUserLoginFailed in ErrorCode.
            Assert.Equal((int)AuditResultCode.PartnerUserLoginFailed, _api.ErrorCode);
            Assert.True(_api.ValidateOtp("alice", AuthServerFixture.Totp(AliceSecret), null));

            Assert.True(_api.SendOtp("alice", SendOtpDeliveryMethods.Sms));
            // LastOtp reads the code the fixture recorded as sent to alice by SMS.
            var sent = _server.LastOtp("alice");
            Assert.True(_api.ValidateOtp("alice", sent, null));
            // A sent code is accepted once; the second try with the same code fails.
            Assert.False(_api.ValidateOtp("alice", sent, null));

            Assert.True(_api.CreateServerChallenge("alice", "ALICE-TOTP", out var challenge));
            // The server challenge comes back as an 8-character string.
            Assert.Equal(8, challenge.Length);
            Assert.True(_api.GetVerifyMethods("alice", "", out var methods), _api.ErrorMsg);
            // With no extra argument the server lists all five methods in this order for alice.
            Assert.Equal(new[] { "otp", "push", "sms", "voice", "email" }, methods);
        }

        [Fact]
        public void PinModeOtpSetsTheNewPin()
        {
            // dave starts with PasswordReset set, which is what puts ValidateOtpPinMode into
            // setting a new PIN.
            Assert.True(_api.FindUser("dave").PasswordReset);
            Assert.True(_api.ValidateOtpPinMode("dave", AuthServerFixture.Totp("XXFMU2I24ZHPX5C6MCDEBEJOPCRANMJG"), "4321", ""), _api.ErrorMsg);
            Assert.False(_api.FindUser("dave").PasswordReset);
            // After the reset the new PIN "4321" works as dave's password.
            Assert.True(_api.ValidateUser("dave", "4321", out _, out _));
        }

        [Fact]
        public void PushIsPendingUntilApprovedOrDenied()
        {
            Assert.True(_api.SendPushMessage("alice", SendPushMessageDeliveryMethods.PushAppQuestion, "alice", "alice", "VPN", "Login", "https://vpn.example.test", out var id));
            // Asking before anyone answers the push returns false with PushBadTooEarly rather than
            // waiting.
            Assert.False(_api.IsPushUserAuthenticated("alice", id));
            Assert.Equal((int)AuditResultCode.PushBadTooEarly, _api.ErrorCode);
            // ApprovePush answers alice's pending push and returns its id, which must be the one
            // SendPushMessage produced.
            Assert.Equal(id, _server.ApprovePush("alice"));
            Assert.True(_api.IsPushUserAuthenticated("alice", id));

            Assert.True(_api.SendPushMessage("alice", SendPushMessageDeliveryMethods.PushAppQuestion, "alice", "alice", "VPN", "Login", "https://vpn.example.test", out id));
            // The push is denied through the client's own response call rather than through the
            // fixture.
            Assert.True(_api.SendTapAuthPushNotificationResponse(id, 1, 1401, "Denied"));
            // The push id is passed where an OTP goes; a denied push fails with PushRejectByUser.
            Assert.False(_api.ValidateOtp("alice", id, null));
            Assert.Equal((int)AuditResultCode.PushRejectByUser, _api.ErrorCode);
        }

        [Fact]
        public void MobileSessionTokenLivesUntilDeleted()
        {
            Assert.True(_api.CreateMobileSessionToken("alice", "alice-pw1", 5, out var token, out _, out _));
            Assert.True(_api.CheckMobileSessionToken(token));
            var partner = _api.FindAccountByMobileSessionToken(token);
            // The token resolves to alice's partner record, with the id and user name the test
            // expects.
            Assert.Equal((1001, "alice"), (partner.PartnerId, partner.Username));
            Assert.True(_api.DeleteSessionToken(token));
            Assert.False(_api.CheckMobileSessionToken(token));
            // A deleted token fails the check with SessionTokenInvalid.
            Assert.Equal((int)AuditResultCode.SessionTokenInvalid, _api.ErrorCode);
        }

        [Fact]
        public void PasswordIsChangedOnceByTheRecoveryLink()
        {
            Assert.True(_api.SendRecoveryEmail("bob@example.test", "it@example.test", "IT", "Reset", "Click the link", "https://vpn.example.test/reset", false));
            // LastLine matches the fixture's log line for the recovery mail; group 1 captures rid
            // and group 2 captures mid from the link.
            var link = _server.LastLine(@"^Recovery e-mail to bob@example\.test: \S+\?rid=(\w+)&mid=(\w+)$");
            string rid = link.Groups[1].Value, mid = link.Groups[2].Value;
            Assert.True(_api.PasswordRecoveryChangePassword(rid, mid, "bob-pw2", "", "", "", "", false));
            Assert.True(_api.ValidateUser("bob", "bob-pw2", out _, out _));
            // The same rid and mid pair fails a second time with
            // PartnerUserPasswordRecoveryTokenNotFound, so a recovery link changes the password
            // only once.
            Assert.False(_api.PasswordRecoveryChangePassword(rid, mid, "bob-pw3", "", "", "", "", false));
            Assert.Equal((int)AuditResultCode.PartnerUserPasswordRecoveryTokenNotFound, _api.ErrorCode);
        }

        [Fact]
        public void SystemTimeIsNowAndNoLicenceIsGranted()
        {
            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Assert.True(_api.GetSystemTime(out var time));
            // A 60-second window on each side allows for request time and small clock differences.
            Assert.InRange(time, now - 60, now + 60);
            // The call itself succeeds, but the licence it returns is not valid.
            Assert.True(_api.GetLicense(out var licence), _api.ErrorMsg);
            Assert.False(licence.IsValid());
        }

        [Fact]
        public void DevicesAreFoundByTypeAndAnUnknownOneKeepsTheServerCode()
        {
            // The null-conditional keeps the failure an assertion on the serial number rather than
            // a NullReferenceException when no device matches.
            Assert.Equal("ALICE-TOTP", _api.FindDeviceByType("alice", (int)DeviceTypes.PelreZaAuthenticatorMobile)?.PrintedSerialNumber);
            Assert.Null(_api.FindDeviceByType("alice", (int)DeviceTypes.SmartCard));
            Assert.Null(_api.FindDeviceByTokenId("NO-SUCH-PSN", null));
            // An unknown serial returns null, and ErrorCode keeps the server's DeviceNotFound
            // code.
            Assert.Equal((int)AuditResultCode.DeviceNotFound, _api.ErrorCode);
        }

        [Fact]
        public void DirectorySyncAddsAndUpdatesUsersAndShowsUpInTheEventLogSync()
        {
            var users = new[]
            {
                new DirectorySyncUser { Username = "ivy", GivenName = "Ivy", SirName = "Irwin", Email = "ivy@example.test", MobileNumber = "+15550110", Enabled = false },
                new DirectorySyncUser { Username = "carol", GivenName = "Carol", SirName = "Cole", Email = "carol.cole@example.test", MobileNumber = "+15550111" },
            };
            // Group 3 is the directory group the sync reports; the event-log message checked below
            // names it.
            Assert.True(_api.SyncDirectory(users, 3, true, null), _api.ErrorMsg);
            var ivy = _api.FindUser("ivy");
            // Enabled = false on the synced user becomes status 0.
            Assert.Equal(("Ivy", "Irwin", "ivy@example.test", "+15550110", 0), (ivy.FirstName, ivy.LastName, ivy.Email, ivy.CellPhone, ivy.Status));
            var carol = _api.FindUser("carol");
            // carol keeps status 1 while the sync replaces her last name and e-mail.
            Assert.Equal(("Cole", "carol.cole@example.test", 1), (carol.LastName, carol.Email, carol.Status));
            var messages = new List<string>();
            while (_api.SyncEventLog(out var item)) messages.Add(item.Message);
            // The call that ends the loop leaves SyncEventLogNothingToSync in ErrorCode.
            Assert.Equal((int)AuditResultCode.SyncEventLogNothingToSync, _api.ErrorCode);
            Assert.Contains("Directory sync of group 3 finished", messages);
        }

        [Fact]
        public void AccountCanTravelInTheHttpHeader()
        {
            // useHttpHeader sends the account login in an HTTP header instead of in the request
            // data.
            var api = new AuthServerRestApi(AuthServerFixture.LoginName, AuthServerFixture.LoginKey, _server.Root, useHttpHeader: true);
            Assert.Equal("Alice", api.FindUser("alice")?.FirstName);
            // Changing LoginKey after construction applies to the next call, which then fails and
            // returns null.
            api.LoginKey = "wrong-key";
            Assert.Null(api.FindUser("alice"));
        }

        [Fact]
        public void TracingWritesTheRequestsToTheRestLog()
        {
            // A fresh GUID makes the marker unique, so lines from other runs or tests in the same
            // log files cannot be counted.
            var marker = "trace" + Guid.NewGuid().ToString("N");
            var api = new AuthServerRestApi(AuthServerFixture.LoginName, AuthServerFixture.LoginKey, _server.Root) { TracingOn = true };
            api.FindUser(marker);
            // Forty concurrent writes check that WriteTraceFile loses no line under parallel use.
            Parallel.For(0, 40, i => api.WriteTraceFile(marker, "line {0}", i));
            // Log files are searched under the working directory and all its subdirectories,
            // wherever the client puts them.
            var logs = Directory.GetFiles(Environment.CurrentDirectory, "REST_Api_Log_*.log", SearchOption.AllDirectories);
            Assert.Contains(logs, f => File.ReadAllText(f).Contains(marker));
            // Each write shows up as the marker, a "|", then the formatted text, and exactly 40
            // such lines must exist.
            Assert.Equal(40, logs.SelectMany(File.ReadAllLines).Count(l => l.Contains(marker + "|line ")));
        }
    }
}
