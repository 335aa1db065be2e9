// STAND-IN: not the real MFA authentication server. Hosts the SOAP contract
// AlteRex.AuthService.ISyleLioAuthServerWCFService and answers from the same state as the REST side.
using System.ServiceModel;
using AlteRex.AuthService;
using Newtonsoft.Json.Linq;

namespace AuthServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class SoapService : ISyleLioAuthServerWCFService
    {
        readonly Store _store;

        public SoapService(Store store) => _store = store;

        // Builds the REST request of the same meaning: type, account, then name/value pairs.
        JObject Run(string type, string account, string key, params object[] fields)
        {
            var r = new JObject { ["type"] = type, ["spAccountLoginName"] = account, ["spAccountLoginKey"] = key };
            for (int i = 0; i < fields.Length; i += 2) r[(string)fields[i]] = JToken.FromObject(fields[i + 1] ?? "");
            return _store.Handle(r);
        }

        static T Answer<T>(JObject o) where T : AuthServerResponse, new() =>
            new T { ErrorCode = (int)o["errorCode"], ErrorMessage = (string)o["errorMessage"] };

        public AuthServerResponseCreateTransaction CreateUserTransaction(string name, string key, string loginName, string transactionMessage, string referenceCode, bool sendSms, bool sendEmail) =>
            Answer<AuthServerResponseCreateTransaction>(Run("find_user", name, key, "username", loginName));

        public AuthServerResponse UpdateUserTransactionStatus(string name, string key, string loginName, string approvalCode, string referenceCode, bool sendSms, bool sendEmail, bool approve) =>
            Answer<AuthServerResponse>(Run("find_user", name, key, "username", loginName));

        public AuthServerResponseEnrollUser EnrollUser(string name, string key, string firstName, string lastName, string loginName, string loginPassword, string email, string cellPhone,
            short deviceType, short otpType, short otpLength, short otpWindow, string otpPin, string deviceId, bool onlyAddDevice, short notificationMethod)
        {
            var o = onlyAddDevice ? null : Run("add_user", name, key, "username", loginName, "pw", loginPassword, "firstName", firstName, "lastName", lastName, "email", email, "mobile", cellPhone);
            if (o == null || (int)o["errorCode"] == 0)
                o = Run("add_oath_device", name, key, "username", loginName, "psn", deviceId, "deviceType", deviceType, "OtpType", otpType, "deviceStatus", "enabled");
            return Answer<AuthServerResponseEnrollUser>(o);
        }

        public AuthServerResponseGetSystemTime GetSystemTime()
        {
            var o = Run("get_system_time", null, null);
            var answer = Answer<AuthServerResponseGetSystemTime>(o);
            answer.SystemTime = (long)o["systemTime"];
            return answer;
        }

        public AuthServerResponse SendOTP(string name, string key, string user, string psn, string alternateDeliveryLocation, short deliveryMethod) =>
            Answer<AuthServerResponse>(Run("send_oath_otp", name, key, "username", user, "deliveryMethod", deliveryMethod));

        public AuthServerResponseProvisionDevice ProvisionDevice(string user, string password, string deviceId, string physicalDeviceId)
        {
            var s = _store.Settings;
            var o = Run("validate_user", s.AccountLoginName, s.AccountLoginKey, "username", user, "pw", password);
            if ((int)o["errorCode"] == 0) o = Run("get_oath_device_qrcode", s.AccountLoginName, s.AccountLoginKey, "username", user, "deviceId", deviceId);
            return Answer<AuthServerResponseProvisionDevice>(o);
        }

        public AuthServerResponseValidateUser ValidateUser(string name, string key, string user, string password, bool noAuth) =>
            Answer<AuthServerResponseValidateUser>(noAuth ? Run("find_user", name, key, "username", user) : Run("validate_user", name, key, "username", user, "pw", password));

        public AuthServerResponse SendPasswordRecoveryEmail(string name, string key, string user)
        {
            var o = Run("find_user", name, key, "username", user);
            if ((int)o["errorCode"] == 0) o = Run("send_password_recovery", name, key, "email", (string)o["email"]);
            return Answer<AuthServerResponse>(o);
        }

        public AuthServerResponseValidate ValidateOTP(string name, string key, string user, string otp, string psn) =>
            Answer<AuthServerResponseValidate>(Run("validate_oath_otp", name, key, "username", user, "otp", otp, "psn", psn));

        public AuthServerResponseValidate ValidateOTPPinMode(string name, string key, string user, string otp, string psn, string pin) =>
            Answer<AuthServerResponseValidate>(Run("validate_otp_pin_mode", name, key, "username", user, "otp", otp, "psn", psn, "pin", pin));

        public AuthServerResponseSendPush SendPushMessage(string name, string key, string user, string psn, short deliveryMethod, string appName, string account, string reason, string relyingParty) =>
            Answer<AuthServerResponseSendPush>(Run("send_push_message", name, key, "username", user, "deliveryMethod", deliveryMethod, "authnReason", reason));

        public AuthServerResponse IsUserPushAuthenticated(string name, string key, string user, string authnReqId) =>
            Answer<AuthServerResponse>(Run("is_user_push_authenticated", name, key, "username", user, "authnUserReqId", authnReqId));

        public AuthServerResponseProvisionQRCode ProvisionQRCode(string name, string key, string user, string deviceId, string accountName) =>
            Answer<AuthServerResponseProvisionQRCode>(Run("get_oath_device_qrcode", name, key, "username", user, "deviceId", deviceId, "accountName", accountName));

        public AuthServerResponseCreateServerChallenge CreateServerChallenge(string name, string key, string user, string psn) =>
            Answer<AuthServerResponseCreateServerChallenge>(Run("create_server_challenge", name, key, "username", user, "psn", psn));

        public AuthServerResponse ActivateDevice(string name, string key, string user, string otp1, string otp2, string psn) =>
            Answer<AuthServerResponse>(Run("active_oath_device", name, key, "username", user, "otp1", otp1, "otp2", otp2, "psn", psn));

        public AuthServerResponse SynchronizeDevice(string name, string key, string user, string otp1, string otp2, string psn) =>
            Answer<AuthServerResponse>(Run("sync_oath_device", name, key, "username", user, "otp1", otp1, "otp2", otp2, "psn", psn));
    }
}
