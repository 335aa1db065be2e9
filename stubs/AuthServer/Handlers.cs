// STAND-IN: not the real MFA authentication server. Answers each request "type" that
// QuariVo.AuthServerRestApi sends, with errorCode/errorMessage and the fields QuariVo reads.
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using static QuariVo.Constants;

namespace AuthServer
{
    public partial class Store
    {
        static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        // ---- users ----
        JObject AddUser(JObject r)
        {
            var u = User(r);
            if (u == null)
            {
                if (r["pw"] == null) return NoUser((string)r["username"]);
                u = new UserData { Id = _data.Users.Select(x => x.Id).DefaultIfEmpty().Max() + 1, Username = (string)r["username"] };
                _data.Users.Add(u);
            }
            u.FirstName = (string)r["firstName"] ?? u.FirstName;
            u.LastName = (string)r["lastName"] ?? u.LastName;
            u.Mobile = (string)r["mobile"] ?? u.Mobile;
            u.Email = (string)r["email"] ?? u.Email;
            u.Pw = (string)r["pw"] ?? u.Pw;
            u.Role = (string)r["role"] ?? u.Role;
            if (r["userStatus"] != null) u.UserStatus = (int)r["userStatus"];
            return Ok();
        }

        JObject DeleteUser(JObject r)
        {
            var u = User(r);
            if (u == null) return NoUser((string)r["username"]);
            _data.Users.Remove(u);
            return Ok();
        }

        JObject ChangePassword(JObject r)
        {
            var u = User(r);
            if (u == null) return NoUser((string)r["username"]);
            u.Pw = (string)r["pw"];
            u.PinReset = false;
            Console.WriteLine("Password changed for {0}; e-mail \"{1}\" to {2}", u.Username, (string)r["emailSubject"], u.Email);
            return Ok();
        }

        static JObject DeviceJson(DeviceData d) => new JObject
        {
            ["psn"] = d.Psn, ["deviceType"] = d.DeviceType, ["otpType"] = d.OtpType, ["otpLength"] = d.OtpLength,
            ["deviceStatus"] = d.DeviceStatus, ["tokenID"] = d.TokenID, ["activationStatus"] = d.ActivationStatus,
            ["tokenAlias"] = d.TokenAlias
        };

        JObject FindUser(JObject r)
        {
            var u = User(r) ?? ((bool?)r["checkEmail"] == true ? _data.Users.FirstOrDefault(x => Same(x.Email, (string)r["username"])) : null);
            if (u == null) return NoUser((string)r["username"]);
            var o = Ok(new JObject
            {
                ["userStatus"] = u.UserStatus, ["role"] = u.Role, ["username"] = u.Username, ["firstName"] = u.FirstName,
                ["lastName"] = u.LastName, ["mobile"] = u.Mobile, ["email"] = u.Email, ["bypassMFA"] = u.BypassMFA ? "1" : "0",
                ["Devices"] = new JArray(u.Devices.Select(DeviceJson))
            });
            if (u.PinReset) o["pw"] = "{reset}";
            return o;
        }

        JObject FindUsers(JObject r)
        {
            var filter = (string)r["queryFilter"] ?? "";
            Func<UserData, bool> match;
            switch ((string)r["queryFilterType"])
            {
                case "all": match = u => new[] { u.Username, u.FirstName, u.LastName }.Any(s => s != null && s.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0); break;
                case "email": match = u => u.Email != null && u.Email.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0; break;
                default: return Err(AuditResultCode.BogusFindUserFilter, "Unsupported query filter type.");
            }
            return Ok(new JObject { ["Users"] = new JArray(_data.Users.Where(match).Select(u => new JObject { ["Login Name"] = u.Username, ["Id"] = u.Id })) });
        }

        // ---- devices and keys ----
        DeviceData Device(UserData u, JObject r) => u?.Devices.FirstOrDefault(d => d.Psn == (string)r["psn"]);

        static JObject NoDevice(JObject r) => Err(AuditResultCode.DeviceNotFound, "Device not found: " + (string)r["psn"]);

        int NextDeviceId() => _data.Users.SelectMany(u => u.Devices).Select(d => d.Id).DefaultIfEmpty().Max() + 1;

        JObject AddDevice(JObject r)
        {
            var u = User(r);
            if (u == null) return NoUser((string)r["username"]);
            if (_data.Users.Any(x => Device(x, r) != null)) return Err(AuditResultCode.DeviceInUse, "Device already assigned: " + (string)r["psn"]);
            var status = (string)r["deviceStatus"];
            var d = new DeviceData
            {
                Id = NextDeviceId(), Psn = (string)r["psn"] ?? "PSN" + RandomDigits(8), TokenID = NewToken(),
                DeviceType = (short)r["deviceType"], OtpType = (int)r["OtpType"], TokenAlias = (string)r["softTokenAlias"],
                DeviceStatus = (short)(status == null || status == "enabled" ? (int)DeviceEnabledStatus.Enabled : status == "disabled" ? (int)DeviceEnabledStatus.Disabled : int.Parse(status)),
                Usage = (int?)r["mobileUsage"] ?? (int)DeviceUsage.AllowOathOnly, Drift = ((int?)r["timeDrift"] ?? 0) / 30
            };
            if ((string)r["type"] == "add_oath_device")
            {
                var hex = (string)r["secretKeyHex"];
                var key = new byte[20];
                if (hex != null) key = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
                else new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(key);
                d.Secret = Base32Encode(key);
                Console.WriteLine("Device {0} added for {1}: secret {2}", d.Psn, u.Username, d.Secret);
            }
            u.Devices.Add(d);
            return Ok();
        }

        JObject DeleteDevice(JObject r)
        {
            var u = User(r);
            var d = Device(u, r);
            if (d == null) return NoDevice(r);
            u.Devices.Remove(d);
            return Ok();
        }

        JObject SetDeviceStatus(JObject r, short status)
        {
            var d = Device(User(r), r);
            if (d == null) return NoDevice(r);
            d.DeviceStatus = status;
            return Ok();
        }

        JObject FindDevice(JObject r)
        {
            foreach (var u in _data.Users)
                foreach (var d in u.Devices.Where(d => d.Psn == (string)r["psn"] || d.TokenID == (string)r["tokenID"]))
                {
                    var o = Ok(DeviceJson(d));
                    o["username"] = u.Username;
                    o["email"] = u.Email;
                    return o;
                }
            return NoDevice(r);
        }

        JObject RenameDevice(JObject r)
        {
            var d = _data.Users.SelectMany(u => u.Devices).FirstOrDefault(x => x.Id == (int)r["deviceId"]);
            if (d == null) return Err(AuditResultCode.DeviceNotFound, "Device not found: " + (string)r["deviceId"]);
            d.TokenAlias = (string)r["userDefinedName"];
            return Ok();
        }

        // Activation and sync: otp1 and otp2 are two consecutive codes of the device.
        JObject SyncDevice(JObject r, bool activate)
        {
            var d = Device(User(r), r);
            if (d == null) return NoDevice(r);
            int window = (int?)r["syncSize"] ?? 20; // steps searched each way
            for (int drift = -window; drift <= window; drift++)
                if (Totp(d.Secret, Step + drift, d.OtpLength) == (string)r["otp1"] && Totp(d.Secret, Step + drift + 1, d.OtpLength) == (string)r["otp2"])
                {
                    d.Drift = drift;
                    if (activate) d.ActivationStatus = (short)DeviceActivationStatus.Activated;
                    return Ok();
                }
            return Err(AuditResultCode.OTPInvalid, "The two one-time passwords do not match the device.");
        }

        static string OtpAuthUri(string account, string user, DeviceData d) =>
            string.Format("otpauth://totp/{0}?secret={1}&issuer={2}&digits={3}",
                Uri.EscapeDataString(account + ":" + user), d.Secret, Uri.EscapeDataString(account ?? ""), d.OtpLength);

        JObject QrCode(JObject r)
        {
            var u = User(r);
            if (u == null) return NoUser((string)r["username"]);
            DeviceData d = u.Devices.FirstOrDefault(x => x.Psn == (string)r["deviceId"]);
            if (r["pw"] != null) // push device provisioning (ProvisionPushDevice)
            {
                if (u.Pw != (string)r["pw"]) return Err(AuditResultCode.PartnerUserLoginFailed, "The password is not valid.");
                if (d == null)
                {
                    var key = new byte[20];
                    new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(key);
                    d = new DeviceData { Id = NextDeviceId(), Psn = (string)r["deviceId"] ?? "PSN" + RandomDigits(8), TokenID = NewToken(),
                        DeviceType = (short)DeviceTypes.PelreZaAuthenticatorMobile, Usage = (int)DeviceUsage.AllowPushAndOath, Secret = Base32Encode(key) };
                    u.Devices.Add(d);
                }
                d.TokenAlias = (string)r["deviceName"];
                d.PushToken = (string)r["token"];
                d.ActivationStatus = (short)DeviceActivationStatus.Provisioned;
                var uri = OtpAuthUri((string)r["relyingPartner"], u.Username, d);
                return Ok(new JObject { ["provisionToken"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(uri)) });
            }
            if (d == null) return Err(AuditResultCode.DeviceNotFound, "Device not found: " + (string)r["deviceId"]);
            d.ActivationStatus = (short)DeviceActivationStatus.Provisioned;
            var otpauth = OtpAuthUri((string)r["accountName"], u.Username, d);
            return Ok(new JObject { ["QRCodeURL"] = (string)r["customChartUrl"] + Uri.EscapeDataString(otpauth), ["SPMobileInstantActivationUri"] = otpauth });
        }

        JObject SendActivation(JObject r)
        {
            var u = User(r);
            var d = Device(u, r);
            if (d == null) return NoDevice(r);
            Console.WriteLine("Activation of {0} for {1} by {2} to {3}: {4}", d.Psn, u.Username, (string)r["deliveryMethod"],
                (string)r["deliveryMethod"] == "sms" ? u.Mobile : u.Email, OtpAuthUri((string)r["serverEndpoint"], u.Username, d));
            return Ok();
        }

        JObject DeletePushDevice(JObject r)
        {
            var u = User(r);
            var d = u?.Devices.FirstOrDefault(x => x.PushToken != null && (x.PushToken == (string)r["token"] || x.TokenAlias == (string)r["deviceName"]));
            if (d == null) return Err(AuditResultCode.DeviceNotFound, "Push device not found: " + (string)r["deviceName"]);
            u.Devices.Remove(d);
            return Ok();
        }

        JObject PreSign(JObject r)
        {
            var u = User(r);
            if (u == null) return NoUser((string)r["username"]);
            return Ok(new JObject { ["SignRequest"] = new JArray(u.Keys.Where(k => k.AppId == (string)r["appId"]).Select(k => new JObject
            {
                ["keyHandle"] = k.KeyHandle, ["appId"] = k.AppId, ["securityKeyName"] = k.SecurityKeyName, ["version"] = k.Version,
                ["id"] = k.Id, ["lastUpdateDate"] = k.LastUpdateDate, ["state"] = k.State
            })) });
        }

        JObject DeleteKey(JObject r)
        {
            var u = User(r);
            if (u == null) return NoUser((string)r["username"]);
            if (u.Keys.RemoveAll(k => k.AppId == (string)r["appId"] && k.SecurityKeyName == (string)r["securityKeyName"]) == 0)
                return Err(AuditResultCode.PartnerUserFIDOU2FDeleteSecurityKeyFailed, "Security key not found.");
            return Ok();
        }

        JObject DeleteStaleKeys(JObject r)
        {
            var u = User(r);
            if (u == null) return NoUser((string)r["username"]);
            u.Keys.RemoveAll(k => k.State != 0);
            return Ok();
        }

        // ---- authentication ----
        JObject ValidateUser(JObject r)
        {
            var u = User(r);
            if (u == null) return NoUser((string)r["username"]);
            var code = u.UserStatus != 1 ? AuditResultCode.PartnerUserLoginDisabled
                : u.Pw != (string)r["pw"] ? AuditResultCode.PartnerUserLoginFailed : AuditResultCode.Success;
            var o = Result(code, "validate_user", u);
            if (code == AuditResultCode.Success)
            {
                o["sessionToken"] = NewSession(u, 60);
                o["userRole"] = u.Role;
            }
            return o;
        }

        JObject ValidateOtp(JObject r)
        {
            var u = User(r);
            if (u == null) return NoUser((string)r["username"]);
            var otp = (string)r["otp"] ?? "";
            if (_pushes.TryGetValue(otp, out var p) && Same(p.User, u.Username)) return PushAnswer(otp, p, u);
            return Result(CheckOtp(u, otp, (string)r["psn"]), "validate_oath_otp", u);
        }

        JObject ValidateOtpPinMode(JObject r)
        {
            var u = User(r);
            if (u == null) return NoUser((string)r["username"]);
            var code = CheckOtp(u, (string)r["otp"], (string)r["psn"]);
            if (code == AuditResultCode.Success)
            {
                u.Pw = (string)r["pin"];
                u.PinReset = false;
            }
            return Result(code, "validate_otp_pin_mode", u);
        }

        JObject SendOtp(JObject r)
        {
            var u = User(r);
            if (u == null) return NoUser((string)r["username"]);
            if (u.UserStatus != 1) return Result(AuditResultCode.PartnerUserLoginDisabled, "send_oath_otp", u);
            int method = (int)r["deliveryMethod"];
            if (!Enum.IsDefined(typeof(SendOtpDeliveryMethods), method))
                return Err(AuditResultCode.SendOTPInvalidDeliveryMethod, "Unknown delivery method: " + method);
            if ((bool?)r["allowNoTokens"] != true && u.Devices.Count == 0)
                return Result(AuditResultCode.NoDevicesDefined, "send_oath_otp", u);
            var to = method == (int)SendOtpDeliveryMethods.Email ? u.Email : u.Mobile;
            if (string.IsNullOrEmpty(to))
                return Result(method == (int)SendOtpDeliveryMethods.Email ? AuditResultCode.EmailSendError : AuditResultCode.SMSSendError, "send_oath_otp", u);
            var code = RandomDigits(6);
            _sentOtps[u.Username] = new Pending { User = u.Username, Code = code, Until = DateTime.UtcNow.AddSeconds(_data.Settings.OtpTimeoutSeconds) };
            Console.WriteLine("OTP for {0} by {1} to {2}: {3}", u.Username, (SendOtpDeliveryMethods)method, to, code);
            return Result(AuditResultCode.Success, "send_oath_otp", u);
        }

        static bool PushCapable(DeviceData d) => d.DeviceStatus == (short)DeviceEnabledStatus.Enabled && d.Usage != (int)DeviceUsage.AllowOathOnly;

        JObject SendPush(JObject r)
        {
            var u = User(r);
            if (u == null) return NoUser((string)r["username"]);
            if (u.UserStatus != 1) return Result(AuditResultCode.PartnerUserLoginDisabled, "send_push_message", u);
            int method = (int)r["deliveryMethod"];
            if (!Enum.IsDefined(typeof(SendPushMessageDeliveryMethods), method))
                return Err(AuditResultCode.SendPushInvalidDeliveryMethod, "Unknown delivery method: " + method);
            var bySms = method == (int)SendPushMessageDeliveryMethods.PushSmsQuestion || method == (int)SendPushMessageDeliveryMethods.PushVoice;
            if (bySms ? string.IsNullOrEmpty(u.Mobile) : !u.Devices.Any(PushCapable))
                return Result(bySms ? AuditResultCode.SMSSendError : AuditResultCode.NoPushTokenForUser, "send_push_message", u);
            var id = NewToken();
            _pushes[id] = new Pending { User = u.Username, Until = DateTime.UtcNow.AddSeconds(_data.Settings.PushTimeoutSeconds) };
            Console.WriteLine("Push {0} for {1} by {2} ({3}): approve with GET /push/approve?user={1}, deny with GET /push/deny?user={1}",
                id, u.Username, (SendPushMessageDeliveryMethods)method, (string)r["authnReason"]);
            return Ok(new JObject { ["authnUserReqId"] = id });
        }

        // Pending (9116) until approved or denied; the final answer is given once.
        JObject PushAnswer(string id, Pending p, UserData u)
        {
            PushStateCode(p, out var code);
            if (code == AuditResultCode.PushBadTooEarly) return Err(code, "The push has not been answered yet.");
            _pushes.Remove(id);
            return Result(code, "push", u);
        }

        JObject PushStatus(JObject r)
        {
            var u = User(r);
            var id = (string)r["authnUserReqId"] ?? "";
            if (u == null || !_pushes.TryGetValue(id, out var p) || !Same(p.User, u.Username))
                return Err(AuditResultCode.AuthnReqIdInvalid, "Unknown push request.");
            return PushAnswer(id, p, u);
        }

        JObject TapAuthResponse(JObject r)
        {
            var id = (string)r["appReqId"] ?? "";
            if (!_pushes.TryGetValue(id, out var p) || p.State != 0) return Err(AuditResultCode.AuthnReqIdInvalid, "Unknown push request.");
            var answer = (int)r["errorCode"];
            p.State = answer == 0 || answer == 1700 ? 1 : 2;
            Console.WriteLine("Push {0} for {1} {2} by the app", id, p.User, p.State == 1 ? "approved" : "denied");
            return Ok();
        }

        JObject ServerChallenge(JObject r)
        {
            var u = User(r);
            if (u == null) return NoUser((string)r["username"]);
            if (!string.IsNullOrEmpty((string)r["psn"]) && Device(u, r) == null) return NoDevice(r);
            return Ok(new JObject { ["serverChallengeCode"] = RandomDigits(8) });
        }

        JObject VerifiedMethods(JObject r)
        {
            var u = User(r);
            if (u == null) return NoUser((string)r["username"]);
            var methods = new JArray();
            if (u.Devices.Any(d => d.DeviceStatus == (short)DeviceEnabledStatus.Enabled && d.Secret != null && d.Usage != (int)DeviceUsage.AllowPushOnly)) methods.Add("otp");
            if (u.Devices.Any(PushCapable)) methods.Add("push");
            if (!string.IsNullOrEmpty(u.Mobile)) { methods.Add("sms"); methods.Add("voice"); }
            if (!string.IsNullOrEmpty(u.Email)) methods.Add("email");
            return Ok(new JObject { ["methods"] = methods });
        }

        // ---- mobile session tokens ----
        string NewSession(UserData u, int minutes)
        {
            var token = NewToken();
            _sessions[token] = new Pending { User = u.Username, Until = DateTime.UtcNow.AddMinutes(minutes) };
            return token;
        }

        Pending Session(JObject r) =>
            _sessions.TryGetValue((string)r["sessionToken"] ?? "", out var s) && s.Until > DateTime.UtcNow ? s : null;

        JObject CreateSession(JObject r)
        {
            var u = User(r);
            if (u == null) return NoUser((string)r["username"]);
            if (u.UserStatus != 1 || u.Pw != (string)r["pw"]) return Err(AuditResultCode.SessionTokenCreationFailed, "The user name or password is not valid.");
            return Ok(new JObject { ["sessionToken"] = NewSession(u, (int)r["sessionTokenDurationMinutes"]) });
        }

        JObject CheckSession(JObject r) =>
            Session(r) != null ? Ok() : Err(AuditResultCode.SessionTokenInvalid, "The session token is not valid.");

        JObject ExpireSession(JObject r) =>
            _sessions.Remove((string)r["sessionToken"] ?? "") ? Ok() : Err(AuditResultCode.SessionTokenDeleteFailed, "Unknown session token.");

        JObject FindAccountBySession(JObject r)
        {
            var s = Session(r);
            if (s == null) return Err(AuditResultCode.SessionTokenInvalid, "The session token is not valid.");
            return Ok(new JObject { ["partnerId"] = _data.Settings.PartnerId, ["username"] = s.User });
        }

        // ---- password recovery ----
        JObject SendRecovery(JObject r)
        {
            var u = _data.Users.FirstOrDefault(x => Same(x.Email, (string)r["email"]));
            if (u == null) return NoUser((string)r["email"]);
            string rid = NewToken(), mid = NewToken(), url = (string)r["resetPasswordUrl"] ?? "";
            _recoveries[rid] = new Pending { User = u.Username, Code = mid, Until = DateTime.UtcNow.AddHours(1) };
            Console.WriteLine("Recovery e-mail to {0}: {1}{2}rid={3}&mid={4}", u.Email, url, url.Contains("?") ? "&" : "?", rid, mid);
            return Ok();
        }

        JObject RecoveryChangePassword(JObject r)
        {
            string rid = (string)r["rid"], mid = (string)r["mid"];
            if (string.IsNullOrEmpty(rid)) return Err(AuditResultCode.PartnerUserPasswordRecoveryInvalidorMissingRid, "rid is missing.");
            if (string.IsNullOrEmpty(mid)) return Err(AuditResultCode.PartnerUserPasswordRecoveryInvalidorMissingMid, "mid is missing.");
            if (!_recoveries.TryGetValue(rid, out var p) || p.Code != mid)
                return Err(AuditResultCode.PartnerUserPasswordRecoveryTokenNotFound, "Recovery token not found.");
            _recoveries.Remove(rid);
            if (p.Until < DateTime.UtcNow) return Err(AuditResultCode.PartnerUserPasswordRecoveryExpiredToken, "Recovery token expired.");
            var u = _data.Users.FirstOrDefault(x => x.Username == p.User);
            if (u == null) return NoUser(p.User);
            u.Pw = (string)r["pw"];
            u.PinReset = false;
            return Ok();
        }

        // ---- system: licence (never granted), event-log and directory sync ----
        JObject License(JObject r) => Ok(new JObject
        {
            ["licenseVersion"] = 1, ["licenseStatus"] = "Unlicensed", ["expirationDate"] = "", ["hasExpirationDate"] = false,
            ["maxUsers"] = 0, ["hostedInstall"] = false, ["communityEdition"] = false, ["evaluation"] = false,
            ["evaluationExpired"] = false, ["daysUsed"] = 0, ["maxDays"] = 0
        });

        JObject EventLogSync(JObject r) =>
            _events.Count == 0 ? Err(AuditResultCode.SyncEventLogNothingToSync, "No events to sync.") : Ok(_events.Dequeue());

        // Each received directory user is added when unknown, else updated; Enabled false disables.
        JObject DirectorySync(JObject r)
        {
            foreach (var a in r["adusers"] as JArray ?? new JArray())
            {
                var u = User((JObject)a, "Username");
                if (u == null)
                {
                    u = new UserData { Id = _data.Users.Select(x => x.Id).DefaultIfEmpty().Max() + 1, Username = (string)a["Username"] };
                    _data.Users.Add(u);
                }
                u.FirstName = (string)a["GivenName"];
                u.LastName = (string)a["SirName"];
                u.Email = (string)a["Email"];
                u.Mobile = (string)a["MobileNumber"];
                var enabled = (bool?)a["Enabled"];
                if (enabled.HasValue) u.UserStatus = enabled.Value ? 1 : 0;
            }
            Event(string.Format("Directory sync of group {0}{1}", (int)r["group"], (bool)r["last"] ? " finished" : ""), (int)AuditSeverity.Information, AuditResultCode.Success);
            return Ok();
        }
    }
}
