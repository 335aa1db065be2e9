// Stand-in for System.DirectoryServices.AccountManagement, which Mono lacks: only the members
// DomainAuthentication calls, answering from the stand-in domain file (StandInDomain.cs).
using System.Linq;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine = 0,
        Domain = 1
    }

    public class PrincipalContext : IDisposable
    {
        internal readonly string Name;

        /// <summary>The machine's own accounts (the domain file's local users).</summary>
        public PrincipalContext(ContextType contextType) : this(contextType, null) { }

        public PrincipalContext(ContextType contextType, string name)
        {
            // As on a host that is no domain controller: no domain is found under the machine's name.
            if (contextType == ContextType.Domain && StandInDomain.IsLocal(name))
                throw new InvalidOperationException("The server could not be contacted.");
            Name = name;
        }

        public void Dispose() { }
    }

    public class GroupPrincipal : IDisposable
    {
        internal string Name;

        public static GroupPrincipal FindByIdentity(PrincipalContext context, string identityValue)
        {
            bool exists = StandInDomain.Users(context.Name)
                .Any(u => u.Groups.Contains(identityValue, StringComparer.OrdinalIgnoreCase));
            return exists ? new GroupPrincipal { Name = identityValue } : null;
        }

        public void Dispose() { }
    }

    public class UserPrincipal : IDisposable
    {
        private string[] _groups;

        public static UserPrincipal FindByIdentity(PrincipalContext context, string identityValue)
        {
            StandInDomainUser user = StandInDomain.FindUser(context.Name, identityValue);
            return user == null ? null : new UserPrincipal { _groups = user.Groups };
        }

        public bool IsMemberOf(GroupPrincipal group)
        {
            return _groups.Contains(group.Name, StringComparer.OrdinalIgnoreCase);
        }

        public void Dispose() { }
    }
}
