// Stand-in for a Windows domain: the users, passwords and groups of the stand-in domain file, read
// by the stand-in System.DirectoryServices.AccountManagement and System.DirectoryServices.Protocols
// assemblies (logon.c reads the same file for LogonUser).
// The file is named by the environment variable STANDIN_DOMAIN_FILE, else it is domain.txt beside the
// program. One user a line: [domain\]user:password[:group,group...]; a line starting with '#' is a
// comment. No domain, "." or the machine name is the local domain.
using System;
using System.IO;
using System.Linq;

namespace System.DirectoryServices
{
    internal class StandInDomainUser
    {
        public string Name;
        public string Password;
        public string[] Groups;
    }

    internal static class StandInDomain
    {
        private static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("STANDIN_DOMAIN_FILE");
                return string.IsNullOrEmpty(path) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "domain.txt") : path;
            }
        }

        internal static bool IsLocal(string domain)
        {
            return string.IsNullOrEmpty(domain) || domain == "." ||
                   string.Equals(domain, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
        }

        private static bool SameDomain(string a, string b)
        {
            if (IsLocal(a) || IsLocal(b))
                return IsLocal(a) && IsLocal(b);
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        public static StandInDomainUser[] Users(string domain)
        {
            if (!File.Exists(FilePath))
                return new StandInDomainUser[0];

            return File.ReadAllLines(FilePath)
                .Where(line => !line.StartsWith("#") && line.Contains(":"))
                .Select(line => line.Split(':'))
                .Select(f => new
                {
                    Domain = f[0].Contains("\\") ? f[0].Substring(0, f[0].IndexOf('\\')) : "",
                    User = new StandInDomainUser
                    {
                        Name = f[0].Substring(f[0].IndexOf('\\') + 1),
                        Password = f[1],
                        Groups = f.Length > 2 ? f[2].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(g => g.Trim()).ToArray() : new string[0]
                    }
                })
                .Where(e => SameDomain(e.Domain, domain))
                .Select(e => e.User)
                .ToArray();
        }

        public static StandInDomainUser FindUser(string domain, string name)
        {
            return Users(domain).FirstOrDefault(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
