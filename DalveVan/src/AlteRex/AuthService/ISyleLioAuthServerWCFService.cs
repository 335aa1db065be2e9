namespace AlteRex.AuthService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AuthService.ISyleLioAuthServerWCFService")]
    public interface ISyleLioAuthServerWCFService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/CreateUserTransaction", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/CreateUserTransactionResponse")]
        AlteRex.AuthService.AuthServerResponseCreateTransaction CreateUserTransaction(string authServerPartnerLoginName, string authServerPartnerLoginPassword, string loginName, string transactionMessage, string referenceCode, bool sendSms, bool sendEmail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/UpdateUserTransactionStatus", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/UpdateUserTransactionStatusResponse")]
        AlteRex.AuthService.AuthServerResponse UpdateUserTransactionStatus(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string LoginName, string ApprovalCode, string ReferenceCode, bool SendSMS, bool SendEmail, bool Approve);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/EnrollUser", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/EnrollUserResponse")]
        AlteRex.AuthService.AuthServerResponseEnrollUser EnrollUser(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string FirstName, string LastName, string LoginName, string LoginPassword, string Email, string CellPhone, short DeviceType, short OTPType, short OTPLength, short OTPWindow, string OTPPIN, string DeviceId, bool OnlyAddDevice, short NotificationMethod);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/GetSystemTime", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/GetSystemTimeResponse")]
        AlteRex.AuthService.AuthServerResponseGetSystemTime GetSystemTime();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/SendOTP", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/SendOTPResponse")]
        AlteRex.AuthService.AuthServerResponse SendOTP(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string PrintedSerialNumber, string AlternateDeliveryLocation, short DeliveryMethod);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/ProvisionDevice", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/ProvisionDeviceResponse")]
        AlteRex.AuthService.AuthServerResponseProvisionDevice ProvisionDevice(string AuthServerPartnerUserLoginName, string AuthServerPartnerUserPassword, string DeviceID, string PhysicalDeviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/ValidateUser", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/ValidateUserResponse")]
        AlteRex.AuthService.AuthServerResponseValidateUser ValidateUser(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string AuthServerPartnerUserPassword, bool noAuth);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/SendPasswordRecoveryEmail", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/SendPasswordRecoveryEmailResponse")]
        AlteRex.AuthService.AuthServerResponse SendPasswordRecoveryEmail(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/ValidateOTP", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/ValidateOTPResponse")]
        AlteRex.AuthService.AuthServerResponseValidate ValidateOTP(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string AuthOTP, string PrintedSerialNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/ValidateOTPPinMode", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/ValidateOTPPinModeResponse")]
        AlteRex.AuthService.AuthServerResponseValidate ValidateOTPPinMode(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string AuthOTP, string PrintedSerialNumber, string Pin);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/SendPushMessage", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/SendPushMessageResponse")]
        AlteRex.AuthService.AuthServerResponseSendPush SendPushMessage(string authServerPartnerLoginName, string authServerPartnerLoginPassword, string authServerPartnerUserLoginName, string printedSerialNumber, short deliveryMethod, string appName, string account, string reason, string relyingParty);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/IsUserPushAuthenticated", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/IsUserPushAuthenticatedResponse")]
        AlteRex.AuthService.AuthServerResponse IsUserPushAuthenticated(string authServerPartnerLoginName, string authServerPartnerLoginPassword, string authServerPartnerUserLoginName, string authnReqId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/ProvisionQRCode", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/ProvisionQRCodeResponse")]
        AlteRex.AuthService.AuthServerResponseProvisionQRCode ProvisionQRCode(string AuthServerPartnerLoginName, string authServerPartnerLoginPassword, string authServerPartnerUserLoginName, string deviceID, string accountName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/CreateServerChallenge", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/CreateServerChallengeResponse")]
        AlteRex.AuthService.AuthServerResponseCreateServerChallenge CreateServerChallenge(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string PrintedSerialNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/ActivateDevice", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/ActivateDeviceResponse")]
        AlteRex.AuthService.AuthServerResponse ActivateDevice(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string OTP1, string OTP2, string PrintedSerialNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleLioAuthServerWCFService/SynchronizeDevice", ReplyAction="http://tempuri.org/ISyleLioAuthServerWCFService/SynchronizeDeviceResponse")]
        AlteRex.AuthService.AuthServerResponse SynchronizeDevice(string AuthServerPartnerLoginName, string AuthServerPartnerLoginPassword, string AuthServerPartnerUserLoginName, string OTP1, string OTP2, string PrintedSerialNumber);
    }
}
