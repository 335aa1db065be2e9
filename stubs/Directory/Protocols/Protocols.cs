// Stand-in for System.DirectoryServices.Protocols, whose LdapConnection.Bind Mono does not implement:
// only the members Business.AuthenticateLdapUser calls. Bind checks the credential against the
// stand-in domain file (StandInDomain.cs); the server name is taken as the domain's name.
using System.Net;

namespace System.DirectoryServices.Protocols
{
    public enum AuthType
    {
        Negotiate = 2
    }

    public class SessionOptions
    {
        internal SessionOptions()
        {
        }

        public bool SecureSocketLayer { get; set; }
    }

    public class LdapException : Exception
    {
        public LdapException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }

    public class LdapConnection : IDisposable
    {
        private readonly string _server;

        public LdapConnection(string server)
        {
            _server = server;
        }

        public SessionOptions SessionOptions { get; } = new SessionOptions();

        public AuthType AuthType { get; set; } = AuthType.Negotiate;

        public void Bind(NetworkCredential newCredential)
        {
            string domain = string.IsNullOrEmpty(newCredential.Domain) ? _server : newCredential.Domain;
            if (StandInDomain.Users(domain).Length == 0)
                throw new LdapException(81, "The LDAP server is unavailable.");

            StandInDomainUser user = StandInDomain.FindUser(domain, newCredential.UserName);
            if (user == null || user.Password != newCredential.Password)
                throw new LdapException(49, "The supplied credential is invalid.");
        }

        public void Dispose()
        {
        }
    }
}
