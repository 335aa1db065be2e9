namespace AlteRex.AuthService {
    
    
    /// <summary>
    /// Represents a client for the SyleLioAuthServerWCFService. This class extends System.ServiceModel.ClientBase to provide a strongly-typed interface
    /// for communicating with the WCF service.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SyleLioAuthServerWCFServiceClient : System.ServiceModel.ClientBase<ISyleLioAuthServerWCFService>, ISyleLioAuthServerWCFService {
        public SyleLioAuthServerWCFServiceClient() {
        }
        
        public SyleLioAuthServerWCFServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SyleLioAuthServerWCFServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SyleLioAuthServerWCFServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SyleLioAuthServerWCFServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Creates a new authentication transaction for the specified user with the provided message and reference code.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponseCreateTransaction CreateUserTransaction(string authServerPartnerLoginName, string authServerPartnerLoginPassword, string loginName, string transactionMessage, string referenceCode, bool sendSms, bool sendEmail) {
            return base.Channel.CreateUserTransaction(authServerPartnerLoginName, authServerPartnerLoginPassword, loginName, transactionMessage, referenceCode, sendSms, sendEmail);
        }
        
        /// <summary>
        /// Updates the status of a user transaction in the authentication server.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponse UpdateUserTransactionStatus(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string LoginName, string ApprovalCode, string ReferenceCode, bool SendSMS, bool SendEmail, bool Approve) {
            return base.Channel.UpdateUserTransactionStatus(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, LoginName, ApprovalCode, ReferenceCode, SendSMS, SendEmail, Approve);
        }
        
        /// <summary>
        /// Enrolls a new user in the authentication server using the specified user and device information.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponseEnrollUser EnrollUser(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string FirstName, string LastName, string LoginName, string LoginPassword, string Email, string CellPhone, short DeviceType, short OTPType, short OTPLength, short OTPWindow, string OTPPIN, string DeviceId, bool OnlyAddDevice, short NotificationMethod) {
            return base.Channel.EnrollUser(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, FirstName, LastName, LoginName, LoginPassword, Email, CellPhone, DeviceType, OTPType, OTPLength, OTPWindow, OTPPIN, DeviceId, OnlyAddDevice, NotificationMethod);
        }
        
        /// <summary>
        /// Retrieves the current system time from the authentication server.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponseGetSystemTime GetSystemTime() {
            return base.Channel.GetSystemTime();
        }
        
        /// <summary>
        /// Sends an OTP (One-Time Password) to the specified user using the provided delivery method and
        /// authentication credentials.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponse SendOTP(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string PrintedSerialNumber, string AlternateDeliveryLocation, short DeliveryMethod) {
            return base.Channel.SendOTP(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, AuthServerPartnerUserLoginName, PrintedSerialNumber, AlternateDeliveryLocation, DeliveryMethod);
        }
        
        /// <summary>
        /// Provisions a new device for a user using the specified login credentials and device identifiers.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponseProvisionDevice ProvisionDevice(string AuthServerPartnerUserLoginName, string AuthServerPartnerUserPassword, string DeviceID, string PhysicalDeviceId) {
            return base.Channel.ProvisionDevice(AuthServerPartnerUserLoginName, AuthServerPartnerUserPassword, DeviceID, PhysicalDeviceId);
        }
        
        /// <summary>
        /// Validates the credentials of a partner user and a user within the authentication server.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponseValidateUser ValidateUser(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string AuthServerPartnerUserPassword, bool noAuth) {
            return base.Channel.ValidateUser(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, AuthServerPartnerUserLoginName, AuthServerPartnerUserPassword, noAuth);
        }
        
        /// <summary>
        /// Sends a password recovery email to the specified user using the provided partner authentication credentials.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponse SendPasswordRecoveryEmail(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName) {
            return base.Channel.SendPasswordRecoveryEmail(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, AuthServerPartnerUserLoginName);
        }
        
        /// <summary>
        /// Validates a one-time password (OTP) for a specified user on behalf of a partner authentication server.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponseValidate ValidateOTP(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string AuthOTP, string PrintedSerialNumber) {
            return base.Channel.ValidateOTP(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, AuthServerPartnerUserLoginName, AuthOTP, PrintedSerialNumber);
        }
        
        /// <summary>
        /// Validates a one-time password (OTP) using PIN mode authentication.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponseValidate ValidateOTPPinMode(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string AuthOTP, string PrintedSerialNumber, string Pin) {
            return base.Channel.ValidateOTPPinMode(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, AuthServerPartnerUserLoginName, AuthOTP, PrintedSerialNumber, Pin);
        }
        
        /// <summary>
        /// Sends a push authentication message to the specified user's registered device.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponseSendPush SendPushMessage(string authServerPartnerLoginName, string authServerPartnerLoginPassword, string authServerPartnerUserLoginName, string printedSerialNumber, short deliveryMethod, string appName, string account, string reason, string relyingParty) {
            return base.Channel.SendPushMessage(authServerPartnerLoginName, authServerPartnerLoginPassword, authServerPartnerUserLoginName, printedSerialNumber, deliveryMethod, appName, account, reason, relyingParty);
        }
        
        /// <summary>
        /// Checks whether the specified user has completed push authentication for a given authentication request.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponse IsUserPushAuthenticated(string authServerPartnerLoginName, string authServerPartnerLoginPassword, string authServerPartnerUserLoginName, string authnReqId) {
            return base.Channel.IsUserPushAuthenticated(authServerPartnerLoginName, authServerPartnerLoginPassword, authServerPartnerUserLoginName, authnReqId);
        }
        
        /// <summary>
        /// Provisions a QR code for a device associated with the specified user and returns the result.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponseProvisionQRCode ProvisionQRCode(string AuthServerPartnerLoginName, string authServerPartnerLoginPassword, string authServerPartnerUserLoginName, string deviceID, string accountName) {
            return base.Channel.ProvisionQRCode(AuthServerPartnerLoginName, authServerPartnerLoginPassword, authServerPartnerUserLoginName, deviceID, accountName);
        }
        
        /// <summary>
        /// Creates a server challenge for the specified user on the authentication server using the provided
        /// credentials and printed serial number.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponseCreateServerChallenge CreateServerChallenge(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string PrintedSerialNumber) {
            return base.Channel.CreateServerChallenge(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, AuthServerPartnerUserLoginName, PrintedSerialNumber);
        }
        
        /// <summary>
        /// Activates a user's device using two one-time passwords (OTPs) and authentication credentials.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponse ActivateDevice(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string OTP1, string OTP2, string PrintedSerialNumber) {
            return base.Channel.ActivateDevice(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, AuthServerPartnerUserLoginName, OTP1, OTP2, PrintedSerialNumber);
        }
        
        /// <summary>
        /// Synchronizes a device with the authentication server using two one-time passwords.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponse SynchronizeDevice(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string OTP1, string OTP2, string PrintedSerialNumber) {
            return base.Channel.SynchronizeDevice(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, AuthServerPartnerUserLoginName, OTP1, OTP2, PrintedSerialNumber);
        }
    }
}
