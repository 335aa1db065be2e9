/*
 * Declares a WCF service contract for a remote authentication server and a client proxy that
 * implements it. Each of the thirteen operations is a synchronous request/reply SOAP call. The
 * client forwards every call unchanged to the channel that ClientBase builds, either from the
 * application configuration or from a binding and address passed in. The caller picks the endpoint
 * through the constructor and then calls operations; the channel opens on first use, and the proxy
 * should be closed when done, or aborted after a fault. Most operations take a partner login name
 * and password as their first two arguments.
 */
namespace ConfigurationManager.AuthServerEndPoint {
    /// <summary>
    /// ConfigurationName is the contract name that a client endpoint element in the configuration
    /// file must name for the string-based constructors to find it. Changing it without also
    /// changing the configuration breaks that lookup.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(ConfigurationName="AuthServerEndPoint.ISyleLioAuthServerWCFService")]
    public interface ISyleLioAuthServerWCFService {
        
        /// <summary>
        /// Action and ReplyAction must match the SOAP action URIs the server dispatches on. The
        /// reply URI is split across two literals that join into the action name plus "Response".
        /// Parameter names become message element names, so renaming a parameter changes what is
        /// sent on the wire.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/CreateUserTransaction", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/CreateUserTransactionRespons" +
            "e")]
        AlteRex.AuthService.AuthServerResponseCreateTransaction CreateUserTransaction(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string LoginName, string TransactionMessage, string ReferenceCode, bool SendSMS, bool SendEmail);
        
        /// <summary>
        /// Takes the same reference code as CreateUserTransaction, plus an approval code. The
        /// Approve flag travels in this same message; there is no separate operation for the
        /// opposite outcome.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/UpdateUserTransactionStatus", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/UpdateUserTransactionStatusRespon" +
            "se")]
        AlteRex.AuthService.AuthServerResponse UpdateUserTransactionStatus(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string LoginName, string ApprovalCode, string ReferenceCode, bool SendSMS, bool SendEmail, bool Approve);
        
        /// <summary>
        /// Sends sixteen values in this fixed order. The short parameters are serialized as plain
        /// integers with no range or enum check on this side, so any limits on them can only be
        /// enforced by the server.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/EnrollUser", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/EnrollUserResponse")]
        AlteRex.AuthService.AuthServerResponseEnrollUser EnrollUser(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string FirstName, string LastName, string LoginName, string LoginPassword, string Email, string CellPhone, short DeviceType, short OTPType, short OTPLength, short OTPWindow, string OTPPIN, string DeviceId, bool OnlyAddDevice, short NotificationMethod);
        
        /// <summary>
        /// This is the only operation without arguments, so it carries no credentials at all.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/GetSystemTime", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/GetSystemTimeResponse")]
        AlteRex.AuthService.AuthServerResponseGetSystemTime GetSystemTime();
        
        /// <summary>
        /// DeliveryMethod is a bare short passed through unchecked, the same way as the short
        /// parameters of EnrollUser.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/SendOTP", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/SendOTPResponse")]
        AlteRex.AuthService.AuthServerResponse SendOTP(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string PrintedSerialNumber, string AlternateDeliveryLocation, short DeliveryMethod);
        
        /// <summary>
        /// Unlike the other operations, its first two arguments are a user login name and password
        /// rather than the partner credentials. The partner-first argument pattern does not apply
        /// here.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/ProvisionDevice", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/ProvisionDeviceResponse")]
        AlteRex.AuthService.AuthServerResponseProvisionDevice ProvisionDevice(string AuthServerPartnerUserLoginName, string AuthServerPartnerUserPassword, string DeviceID, string PhysicalDeviceId);
        
        /// <summary>
        /// Sends both the partner credentials and the user's own login name and password. The
        /// noAuth flag is forwarded as given.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/ValidateUser", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/ValidateUserResponse")]
        AlteRex.AuthService.AuthServerResponseValidateUser ValidateUser(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string AuthServerPartnerUserPassword, bool noAuth);
        
        /// <summary>
        /// Identifies the user by login name alone, after the partner credentials.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/SendPasswordRecoveryEmail", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/SendPasswordRecoveryEmailRespo" +
            "nse")]
        AlteRex.AuthService.AuthServerResponse SendPasswordRecoveryEmail(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName);
        
        /// <summary>
        /// The OTP is sent as a string, so any formatting or leading zeros are kept exactly as the
        /// caller passes them.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/ValidateOTP", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/ValidateOTPResponse")]
        AlteRex.AuthService.AuthServerResponseValidate ValidateOTP(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string AuthOTP, string PrintedSerialNumber);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/ProvisionQRCode", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/ProvisionQRCodeResponse")]
        AlteRex.AuthService.AuthServerResponseProvisionQRCode ProvisionQRCode(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string DeviceName);
        
        /// <summary>
        /// Takes the same four string arguments as ProvisionQRCode, except that the fourth is a
        /// printed serial number rather than a device name.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/CreateServerChallenge", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/CreateServerChallengeResponse" +
            "")]
        AlteRex.AuthService.AuthServerResponseCreateServerChallenge CreateServerChallenge(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string PrintedSerialNumber);
        
        /// <summary>
        /// ActivateDevice and SynchronizeDevice have identical parameter lists and differ only in
        /// their action URI. The attribute alone routes a call to the right server operation, so
        /// swapping the two would still compile but would call the other operation.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/ActivateDevice", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/ActivateDeviceResponse")]
        AlteRex.AuthService.AuthServerResponse ActivateDevice(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string OTP1, string OTP2, string PrintedSerialNumber);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/SynchronizeDevice", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/SynchronizeDeviceResponse" +
            "")]
        AlteRex.AuthService.AuthServerResponse SynchronizeDevice(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string OTP1, string OTP2, string PrintedSerialNumber);
    }
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these forwarding members instead of into
    /// them. Because the class implements the contract interface itself, callers can hold it
    /// through the interface and substitute another implementation.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SyleLioAuthServerWCFServiceClient : System.ServiceModel.ClientBase<ConfigurationManager.AuthServerEndPoint.ISyleLioAuthServerWCFService>, ConfigurationManager.AuthServerEndPoint.ISyleLioAuthServerWCFService {
        
        /// <summary>
        /// Uses the one client endpoint in configuration whose contract matches the
        /// ConfigurationName above. ClientBase throws if there is no such endpoint or more than
        /// one.
        /// </summary>
        public SyleLioAuthServerWCFServiceClient() {
        }
        
        /// <summary>
        /// Selects a configuration endpoint by its name attribute. This is needed when several
        /// endpoints share this contract and the parameterless constructor would fail.
        /// </summary>
        public SyleLioAuthServerWCFServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Takes the binding and behaviors from the named endpoint but replaces its address with
        /// the given URI string. An invalid URI string makes construction throw.
        /// </summary>
        public SyleLioAuthServerWCFServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Same as the string overload, but the EndpointAddress object can also carry identity and
        /// headers along with the URI.
        /// </summary>
        public SyleLioAuthServerWCFServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Builds the channel from the given binding and address without reading the configuration
        /// file, so no endpoint element is required.
        /// </summary>
        public SyleLioAuthServerWCFServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Every member forwards its arguments in the same order to base.Channel, which ClientBase
        /// creates on first access. The call blocks until the reply arrives or the binding's
        /// timeout expires. SOAP faults surface as FaultException, not inside the returned object.
        /// </summary>
        public AlteRex.AuthService.AuthServerResponseCreateTransaction CreateUserTransaction(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string LoginName, string TransactionMessage, string ReferenceCode, bool SendSMS, bool SendEmail) {
            return base.Channel.CreateUserTransaction(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, LoginName, TransactionMessage, ReferenceCode, SendSMS, SendEmail);
        }
        
        public AlteRex.AuthService.AuthServerResponse UpdateUserTransactionStatus(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string LoginName, string ApprovalCode, string ReferenceCode, bool SendSMS, bool SendEmail, bool Approve) {
            return base.Channel.UpdateUserTransactionStatus(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, LoginName, ApprovalCode, ReferenceCode, SendSMS, SendEmail, Approve);
        }
        
        public AlteRex.AuthService.AuthServerResponseEnrollUser EnrollUser(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string FirstName, string LastName, string LoginName, string LoginPassword, string Email, string CellPhone, short DeviceType, short OTPType, short OTPLength, short OTPWindow, string OTPPIN, string DeviceId, bool OnlyAddDevice, short NotificationMethod) {
            // All sixteen arguments are passed positionally, so inserting or reordering a
            // parameter here must match the interface exactly, or values land in the wrong fields.
            return base.Channel.EnrollUser(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, FirstName, LastName, LoginName, LoginPassword, Email, CellPhone, DeviceType, OTPType, OTPLength, OTPWindow, OTPPIN, DeviceId, OnlyAddDevice, NotificationMethod);
        }
        
        public AlteRex.AuthService.AuthServerResponseGetSystemTime GetSystemTime() {
            // Forwards nothing, since the operation takes no arguments.
            return base.Channel.GetSystemTime();
        }
        
        public AlteRex.AuthService.AuthServerResponse SendOTP(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string PrintedSerialNumber, string AlternateDeliveryLocation, short DeliveryMethod) {
            return base.Channel.SendOTP(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, AuthServerPartnerUserLoginName, PrintedSerialNumber, AlternateDeliveryLocation, DeliveryMethod);
        }
        
        public AlteRex.AuthService.AuthServerResponseProvisionDevice ProvisionDevice(string AuthServerPartnerUserLoginName, string AuthServerPartnerUserPassword, string DeviceID, string PhysicalDeviceId) {
            // Forwards user credentials in the partner-credential positions, as the interface
            // declares.
            return base.Channel.ProvisionDevice(AuthServerPartnerUserLoginName, AuthServerPartnerUserPassword, DeviceID, PhysicalDeviceId);
        }
        
        public AlteRex.AuthService.AuthServerResponseValidateUser ValidateUser(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string AuthServerPartnerUserPassword, bool noAuth) {
            return base.Channel.ValidateUser(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, AuthServerPartnerUserLoginName, AuthServerPartnerUserPassword, noAuth);
        }
        
        public AlteRex.AuthService.AuthServerResponse SendPasswordRecoveryEmail(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName) {
            return base.Channel.SendPasswordRecoveryEmail(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, AuthServerPartnerUserLoginName);
        }
        
        public AlteRex.AuthService.AuthServerResponseValidate ValidateOTP(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string AuthOTP, string PrintedSerialNumber) {
            return base.Channel.ValidateOTP(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, AuthServerPartnerUserLoginName, AuthOTP, PrintedSerialNumber);
        }
        
        public AlteRex.AuthService.AuthServerResponseProvisionQRCode ProvisionQRCode(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string DeviceName) {
            return base.Channel.ProvisionQRCode(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, AuthServerPartnerUserLoginName, DeviceName);
        }
        
        public AlteRex.AuthService.AuthServerResponseCreateServerChallenge CreateServerChallenge(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string PrintedSerialNumber) {
            return base.Channel.CreateServerChallenge(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, AuthServerPartnerUserLoginName, PrintedSerialNumber);
        }
        
        public AlteRex.AuthService.AuthServerResponse ActivateDevice(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string OTP1, string OTP2, string PrintedSerialNumber) {
            // Forwards both OTP values in the order given; swapping OTP1 and OTP2 at the call site
            // would send them to the server reversed.
            return base.Channel.ActivateDevice(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, AuthServerPartnerUserLoginName, OTP1, OTP2, PrintedSerialNumber);
        }
        
        public AlteRex.AuthService.AuthServerResponse SynchronizeDevice(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string OTP1, string OTP2, string PrintedSerialNumber) {
            // Identical forwarding to ActivateDevice. Only the channel method called differs, and
            // that choice decides which action URI goes out.
            return base.Channel.SynchronizeDevice(AuthServerPartnerLoginName, AuthServerPartnerLoginPassword, AuthServerPartnerUserLoginName, OTP1, OTP2, PrintedSerialNumber);
        }
    }
}
