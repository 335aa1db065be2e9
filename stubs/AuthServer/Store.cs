// STAND-IN: not the real MFA authentication server. A small in-memory stand-in that answers the
// requests QuariVo.AuthServerRestApi and the AlteRex SOAP proxy send, so the project can run here.
// State comes from the data file (AuthServer.json) and changes only in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;
using static QuariVo.Constants;

namespace AuthServer
{
    public class Settings
    {
        public string AccountLoginName { get; set; }
        public string AccountLoginKey { get; set; }
        public int PartnerId { get; set; }
        public int PushTimeoutSeconds { get; set; } = 60;
        public int OtpTimeoutSeconds { get; set; } = 300;
    }

    public class DeviceData
    {
        public int Id { get; set; }
        public string Psn { get; set; }
        public string TokenID { get; set; }
        public short DeviceType { get; set; }
        public int OtpType { get; set; } = (int)OTPTypes.Time;
        public int OtpLength { get; set; } = 6;
        public short DeviceStatus { get; set; } // DeviceEnabledStatus: 0 enabled, 1 disabled
        public short ActivationStatus { get; set; }
        public string TokenAlias { get; set; }
        public int Usage { get; set; } // DeviceUsage
        public string Secret { get; set; } // base32
        public int Drift { get; set; } // in 30 s steps
        public string PushToken { get; set; }
    }

    public class KeyData
    {
        public int Id { get; set; }
        public string KeyHandle { get; set; }
        public string AppId { get; set; }
        public string SecurityKeyName { get; set; }
        public string Version { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public int State { get; set; } // 0 in use, other values stale
    }

    public class UserData
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public string Pw { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public int UserStatus { get; set; } = 1; // 1 enabled, 0 disabled
        public string Role { get; set; } = "None";
        public bool BypassMFA { get; set; }
        public bool PinReset { get; set; }
        public List<DeviceData> Devices { get; set; } = new List<DeviceData>();
        public List<KeyData> Keys { get; set; } = new List<KeyData>();
    }

    public class Data
    {
        public Settings Settings { get; set; } = new Settings();
        public List<UserData> Users { get; set; } = new List<UserData>();
    }

    public partial class Store
    {
        class Pending { public string User; public string Code; public DateTime Until; public int State; } // push State: 0 pending, 1 approved, 2 denied

        readonly Data _data;
        readonly Random _rnd = new Random();
        readonly Dictionary<string, Pending> _sentOtps = new Dictionary<string, Pending>(); // by user
        readonly Dictionary<string, Pending> _pushes = new Dictionary<string, Pending>(); // by authnUserReqId
        readonly Dictionary<string, Pending> _sessions = new Dictionary<string, Pending>(); // by session token
        readonly Dictionary<string, Pending> _recoveries = new Dictionary<string, Pending>(); // by rid, Code = mid
        readonly Queue<JObject> _events = new Queue<JObject>();
        readonly Dictionary<string, Func<JObject, JObject>> _handlers;

        // QuariVo sends these without account credentials.
        static readonly HashSet<string> OpenTypes = new HashSet<string>
            { "get_system_time", "is_user_push_authenticated", "tap_auth_response", "delete_push_user_device", "directory_sync_start" };

        public Settings Settings => _data.Settings;

        public Store(Data data)
        {
            _data = data;
            _handlers = new Dictionary<string, Func<JObject, JObject>>
            {
                ["add_user"] = AddUser, ["add_u2f_user"] = AddUser, ["delete_user"] = DeleteUser,
                ["change_user_password"] = ChangePassword, ["find_user"] = FindUser, ["find_users"] = FindUsers,
                ["add_oath_device"] = AddDevice, ["add_u2f_device"] = AddDevice, ["delete_device"] = DeleteDevice,
                ["enable_device"] = r => SetDeviceStatus(r, (short)DeviceEnabledStatus.Enabled), ["disable_device"] = r => SetDeviceStatus(r, (short)DeviceEnabledStatus.Disabled),
                ["find_device"] = FindDevice, ["update_fido_device_name"] = RenameDevice,
                ["active_oath_device"] = r => SyncDevice(r, true), ["sync_oath_device"] = r => SyncDevice(r, false),
                ["get_oath_device_qrcode"] = QrCode, ["send_device_activation"] = SendActivation,
                ["delete_push_user_device"] = DeletePushDevice, ["pre_sign"] = PreSign, ["delete_key"] = DeleteKey,
                ["delete_stale_keys"] = DeleteStaleKeys,
                ["validate_user"] = ValidateUser, ["validate_oath_otp"] = ValidateOtp, ["validate_otp_pin_mode"] = ValidateOtpPinMode,
                ["send_oath_otp"] = SendOtp, ["send_push_message"] = SendPush, ["is_user_push_authenticated"] = PushStatus,
                ["tap_auth_response"] = TapAuthResponse, ["create_server_challenge"] = ServerChallenge,
                ["get_verified_methods"] = VerifiedMethods,
                ["create_session_token"] = CreateSession, ["is_session_token_valid"] = CheckSession,
                ["expire_session_token"] = ExpireSession, ["find_account_by_mobile_session_token"] = FindAccountBySession,
                ["send_password_recovery"] = SendRecovery, ["password_recovery_change_password"] = RecoveryChangePassword,
                ["get_system_time"] = r => Ok(new JObject { ["systemTime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() }),
                ["get_license"] = License, ["event_log_sync_start"] = EventLogSync, ["directory_sync_start"] = DirectorySync,
            };
        }

        public JObject Handle(JObject req)
        {
            lock (this)
            {
                var type = (string)req["type"] ?? "";
                JObject resp;
                if (!_handlers.TryGetValue(type, out var handler))
                    resp = Err(AuditResultCode.ApiAccessViolation, "Unknown request type: " + type);
                else if (!OpenTypes.Contains(type) && ((string)req["spAccountLoginName"] != _data.Settings.AccountLoginName
                         || (string)req["spAccountLoginKey"] != _data.Settings.AccountLoginKey))
                    resp = Err(AuditResultCode.PartnerLoginFailed, "The account login name or key is not valid.");
                else
                    resp = handler(req);
                Console.WriteLine("{0} {1} -> {2}", type, (string)req["username"] ?? "", resp["errorCode"]);
                return resp;
            }
        }

        static JObject Ok(JObject fields = null)
        {
            var o = new JObject { ["errorCode"] = 0, ["errorMessage"] = "" };
            if (fields != null) o.Merge(fields);
            return o;
        }

        static JObject Err(AuditResultCode code, string message) =>
            new JObject { ["errorCode"] = (int)code, ["errorMessage"] = message };

        static JObject NoUser(string name) => Err(AuditResultCode.InvalidPartnerUserLogin, "User not found: " + name);

        UserData User(JObject r, string field = "username") =>
            _data.Users.FirstOrDefault(u => string.Equals(u.Username, (string)r[field], StringComparison.OrdinalIgnoreCase));

        void Event(string message, int severity, AuditResultCode code) =>
            _events.Enqueue(new JObject { ["message"] = message, ["severity"] = severity, ["resultCode"] = (int)code });

        string RandomDigits(int n)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < n; i++) sb.Append((char)('0' + _rnd.Next(10)));
            return sb.ToString();
        }

        static string NewToken() => Guid.NewGuid().ToString("N");

        // RFC 6238 TOTP: HMAC-SHA1, 30 s steps, OtpLength digits.
        public static string Totp(string base32Secret, long step, int digits)
        {
            var msg = BitConverter.GetBytes(step);
            if (BitConverter.IsLittleEndian) Array.Reverse(msg);
            byte[] h;
            using (var hmac = new HMACSHA1(Base32Decode(base32Secret))) h = hmac.ComputeHash(msg);
            int o = h[h.Length - 1] & 15;
            int bin = (h[o] & 0x7f) << 24 | h[o + 1] << 16 | h[o + 2] << 8 | h[o + 3];
            return (bin % (int)Math.Pow(10, digits)).ToString(new string('0', digits));
        }

        static long Step => DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 30;

        const string B32 = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        static byte[] Base32Decode(string s)
        {
            var bytes = new List<byte>();
            int buffer = 0, bits = 0;
            foreach (var c in s.TrimEnd('=').ToUpperInvariant())
            {
                buffer = buffer << 5 | B32.IndexOf(c);
                bits += 5;
                if (bits >= 8) { bytes.Add((byte)(buffer >> (bits - 8))); bits -= 8; }
            }
            return bytes.ToArray();
        }

        static string Base32Encode(byte[] data)
        {
            var sb = new StringBuilder();
            int buffer = 0, bits = 0;
            foreach (var b in data)
            {
                buffer = buffer << 8 | b;
                bits += 8;
                while (bits >= 5) { sb.Append(B32[(buffer >> (bits - 5)) & 31]); bits -= 5; }
            }
            if (bits > 0) sb.Append(B32[(buffer << (5 - bits)) & 31]);
            return sb.ToString();
        }

        // Checks an OTP against the code sent by send_oath_otp (once) and the user's enabled devices.
        AuditResultCode CheckOtp(UserData u, string otp, string psn)
        {
            if (u.UserStatus != 1) return AuditResultCode.PartnerUserLoginDisabled;
            if (_sentOtps.TryGetValue(u.Username, out var sent) && sent.Code == otp)
            {
                _sentOtps.Remove(u.Username);
                return sent.Until > DateTime.UtcNow ? AuditResultCode.Success : AuditResultCode.SendOTPExpired;
            }
            var devices = u.Devices.Where(d => d.Secret != null && (string.IsNullOrEmpty(psn) || d.Psn == psn)).ToList();
            if (devices.Count == 0) return string.IsNullOrEmpty(psn) ? AuditResultCode.NoDevicesDefined : AuditResultCode.DeviceNotFound;
            devices = devices.Where(d => d.DeviceStatus == (short)DeviceEnabledStatus.Enabled).ToList();
            if (devices.Count == 0) return AuditResultCode.DeviceDiabled;
            foreach (var d in devices)
                for (int w = -1; w <= 1; w++)
                    if (Totp(d.Secret, Step + d.Drift + w, d.OtpLength) == otp) return AuditResultCode.Success;
            return AuditResultCode.OTPInvalid;
        }

        JObject Result(AuditResultCode code, string what, UserData u)
        {
            Event(string.Format("{0} for {1}: {2}", what, u.Username, code), code == AuditResultCode.Success ? (int)AuditSeverity.Success : (int)AuditSeverity.Warning, code);
            return code == AuditResultCode.Success ? Ok() : Err(code, what + " failed: " + code);
        }

        static string PushStateCode(Pending p, out AuditResultCode code)
        {
            if (p.State == 1) code = AuditResultCode.Success;
            else if (p.State == 2) code = AuditResultCode.PushRejectByUser;
            else if (p.Until < DateTime.UtcNow) code = AuditResultCode.PushExpiredFailure;
            else code = AuditResultCode.PushBadTooEarly;
            return code.ToString();
        }

        public string AnswerPush(string user, bool approve)
        {
            lock (this)
            {
                var id = _pushes.Where(kv => kv.Value.State == 0 && kv.Value.Until > DateTime.UtcNow
                        && string.Equals(kv.Value.User, user, StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(kv => kv.Value.Until).Select(kv => kv.Key).FirstOrDefault();
                if (id == null) return null;
                _pushes[id].State = approve ? 1 : 2;
                Console.WriteLine("Push {0} for {1} {2}", id, user, approve ? "approved" : "denied");
                return id;
            }
        }
    }
}
