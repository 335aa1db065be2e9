namespace AlteRex.AuthService {
    using System.Runtime.Serialization;

    /// <summary>
    /// Data contracts of the authentication server's SOAP answers. Every answer carries the
    /// server's error code and message; the derived answers are named after the operations
    /// that return them.
    /// </summary>
    [DataContract]
    public class AuthServerResponse {
        [DataMember]
        public int ErrorCode { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }
    }

    [DataContract]
    public class AuthServerResponseCreateTransaction : AuthServerResponse {
    }

    [DataContract]
    public class AuthServerResponseEnrollUser : AuthServerResponse {
    }

    [DataContract]
    public class AuthServerResponseGetSystemTime : AuthServerResponse {
        /// <summary>The server's clock in seconds since 1970-01-01 UTC.</summary>
        [DataMember]
        public long SystemTime { get; set; }
    }

    [DataContract]
    public class AuthServerResponseProvisionDevice : AuthServerResponse {
    }

    [DataContract]
    public class AuthServerResponseValidateUser : AuthServerResponse {
    }

    [DataContract]
    public class AuthServerResponseValidate : AuthServerResponse {
    }

    [DataContract]
    public class AuthServerResponseSendPush : AuthServerResponse {
    }

    [DataContract]
    public class AuthServerResponseProvisionQRCode : AuthServerResponse {
    }

    [DataContract]
    public class AuthServerResponseCreateServerChallenge : AuthServerResponse {
    }
}
