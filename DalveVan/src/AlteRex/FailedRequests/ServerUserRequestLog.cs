using static QuariVo.Constants;
using System;

namespace AlteRex.FailedRequests
{
    public class ServerUserRequestLog
    {
        public ServerUserRequestLog() { }
        /// <summary>
        /// new entry for user
        /// </summary>
        /// <param name="resultCode">result code of the request</param>
        /// <param name="lastLoginAttempt">time of the request</param>
        public ServerUserRequestLog( AuditResultCode resultCode, DateTime lastLoginAttempt) 
        {
            ResultCode = resultCode;
            LastLoginAttempt = lastLoginAttempt;
            // A Success code leaves the count at 0; any other code starts it at 1.
            if( resultCode != AuditResultCode.Success )
                FailedLoginAttempts++;
        }

        /// <summary>
        /// Last login attempt
        /// </summary>
        public DateTime LastLoginAttempt { get; }

        /// <summary>
        /// Number of failed login attempts
        /// </summary>
        public Int16 FailedLoginAttempts { get; set; }

        public void IncrementFailedLoginAttempts()
        {
            // Int16 wraps: 32767 plus one gives -32768, which no longer satisfies the "greater
            // than 0" check in ProcessPolicy.
            FailedLoginAttempts++;
        }

        /// <summary>
        /// Result code of the logged request
        /// </summary>
        public AuditResultCode ResultCode { get; }
    }
}
