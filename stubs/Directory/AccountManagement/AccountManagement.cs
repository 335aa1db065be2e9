// Stand-in for System.DirectoryServices.AccountManagement, which Mono lacks: only the members
// DomainAuthentication calls, answering from the stand-in domain file (StandInDomain.cs).
using System.Linq;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Domain = 1
    }

    public class PrincipalContext
    {
        internal readonly string Name;

        public PrincipalContext(ContextType contextType, string name)
        {
            Name = name;
        }
    }

    public class GroupPrincipal
    {
        internal string Name;

        public static GroupPrincipal FindByIdentity(PrincipalContext context, string identityValue)
        {
            bool exists = StandInDomain.Users(context.Name)
                .Any(u => u.Groups.Contains(identityValue, StringComparer.OrdinalIgnoreCase));
            return exists ? new GroupPrincipal { Name = identityValue } : null;
        }
    }

    public class UserPrincipal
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
    }
}
