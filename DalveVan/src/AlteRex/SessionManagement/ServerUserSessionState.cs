using System;
using DalveVan.Radius;

namespace AlteRex.SessionManagement
{
    /// <summary>
    /// What the server remembers of a user between an Access-Challenge and the next request.
    /// </summary>
    public class ServerUserSessionState
    {
        public string UserName { get; set; }

        public DateTime LastLoginAttempt { get; set; }

        public Business.SendOtpDeliveryMethods Sm { get; set; }
    }
}
