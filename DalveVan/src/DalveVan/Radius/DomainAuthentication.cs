/*
 * Checks a Windows account's password with the Win32 LogonUser call. When group checks are on, it
 * first uses membership in an MFA or SFA security group to decide whether the user is rejected,
 * let in directly or sent on to a second factor. The string overload splits a combined account
 * name and hands off to the domain/user overload. That overload builds a running log that it
 * returns through errorMsg on every path. Group lookups go through IsUserMemberOfGroup, which
 * picks a machine or domain PrincipalContext, and the logon token is only used to prove the
 * password and is closed before returning.
 */
using System;
using System.DirectoryServices.AccountManagement;
using System.Text;
using System.Runtime.InteropServices;

namespace DalveVan.Radius
{
    public class DomainAuthentication
    {
        /// <summary>
        /// Zero selects the system's default logon provider for LogonUser.
        /// </summary>
        private const Int32 LOGON32_PROVIDER_DEFAULT = 0;
        private const Int32 LOGON32_LOGON_INTERACTIVE = 2;
        /// <summary>
        /// Network logon type: LogonUser checks the credentials and returns a token without
        /// starting an interactive session.
        /// </summary>
        private const Int32 LOGON32_LOGON_NETWORK = 3;

        /// <summary>
        /// Success means the password is valid and the user passed the SFA group check;
        /// SuccessChallengeMfa means the password is valid but a second factor must follow;
        /// FailedNotInGroup is returned before any password is tried.
        /// </summary>
        public enum AuthenticateUserResponse
        {
            Success,
            Failed,
            FailedNotInGroup,
            SuccessChallengeMfa
        };

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error read the failure code after LogonUser
        /// returns false.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool LogonUser(
            string pszUsername, 
            string pszDomain, 
            string pszPassword, 
            Int32 dwLogonType, 
            Int32 dwLogonProvider, 
            ref IntPtr phToken);

        [DllImport("kernel32.dll",CharSet = CharSet.Auto)]
        public static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Splits the combined account string with RadiusUtils.SplitDomain and delegates; if the
        /// resulting domain is null or empty, the other overload falls back to the machine name.
        /// </summary>
        public static AuthenticateUserResponse AuthenticateUser(string domainUser, string password, bool useSecurityGroups, string mfaSecurityGroup, string sfaSecurityGroup, out string errorMsg)
        {
            // split and validate user string
            RadiusUtils.SplitDomain(domainUser, out string domain, out string user);
            
            return AuthenticateUser(domain, user, password, useSecurityGroups, mfaSecurityGroup, sfaSecurityGroup, out errorMsg);
        }

        public static AuthenticateUserResponse AuthenticateUser(string domain, string user, string password, bool useSecurityGroups, string mfaSecurityGroup, string sfaSecurityGroup, out string errorMsg)
        {
            IntPtr loginTokenPtr = IntPtr.Zero;
            errorMsg = string.Empty;
            // Stays Failed unless LogonUser succeeds, so a wrong password or any exception ends as
            // Failed.
            AuthenticateUserResponse response = AuthenticateUserResponse.Failed;

            // Set only after the user passes the SFA group check; after logon it chooses Success
            // over SuccessChallengeMfa.
            bool inSfaGroup = false;
            
            var log = new StringBuilder();

            try
            {
                // An empty domain is treated as a local account: using the machine name makes
                // LogonUser and IsUserMemberOfGroup look in the local account database.
                if (string.IsNullOrEmpty(domain))
                {
                    domain = Environment.MachineName;
                }

                log.Append($"Domain is {domain}.");

                // Validate group membership if enabled
                if (useSecurityGroups)
                {
                    // User must be in either the SFA or MFA security group (if both are blank, all users are rejected).
                    if (!string.IsNullOrEmpty(mfaSecurityGroup))
                    {
                        // MFA membership is checked first and wins: a user in both groups is never
                        // tested against the SFA group and so always gets the MFA challenge.
                        if (!IsUserMemberOfGroup(user, mfaSecurityGroup, domain))
                        {
                            log.Append($" User {user} is not in MFA security group {mfaSecurityGroup}.");

                            // A user outside the MFA group can still get in through the SFA group;
                            // with no SFA group configured there is no way in.
                            if (!string.IsNullOrEmpty(sfaSecurityGroup))
                            {
                                if (!IsUserMemberOfGroup(user, sfaSecurityGroup, domain))
                                {
                                    log.Append($" User {user} is not a member of SFA security group {sfaSecurityGroup} and is rejected.");
                                    errorMsg = log.ToString();
                                    return AuthenticateUserResponse.FailedNotInGroup;
                                }
                                else
                                {
                                    log.Append($" User {user} is a member of the SFA security group {sfaSecurityGroup}.");
                                    inSfaGroup = true;
                                    
                                }
                            }
                            else
                            {

                                log.Append($" SFA security group is blank. User is rejected.");
                                errorMsg = log.ToString();
                                return AuthenticateUserResponse.FailedNotInGroup;
                            }
                        }
                        else
                        {
                            log.Append($" User {user} is a member of MFA security group {mfaSecurityGroup}.");
                        }
                    }
                    else
                    {
                        // With no MFA group, SFA membership is the only way in; for example, with
                        // mfa "" and sfa "VPN-SFA", a member goes on to Success and anyone else
                        // gets FailedNotInGroup without a logon attempt.
                        if (!string.IsNullOrEmpty(sfaSecurityGroup))
                        {
                            if (!IsUserMemberOfGroup(user, sfaSecurityGroup, domain))
                            {
                                log.Append($" User {user} is not a member of SFA security group {sfaSecurityGroup} and is rejected.");
                                errorMsg = log.ToString();
                                return DomainAuthentication.AuthenticateUserResponse.FailedNotInGroup;
                            }
                            else
                            {
                                log.Append($" User {user} is a member of SFA security group {sfaSecurityGroup}.");
                                inSfaGroup = true;
                            }
                        }
                        else
                        {
                            log.Append($" SFA & MFA security groups are blank. User is rejected. You should update your security groups if you want users to be able to access the system.");
                            errorMsg = log.ToString();
                            return DomainAuthentication.AuthenticateUserResponse.FailedNotInGroup;
                        }
                    }
                }

                errorMsg = log.ToString();
                // Group checks run before the password is tried, so a rejected user never causes a
                // logon attempt.
                if (LogonUser(user, domain, password, LOGON32_LOGON_NETWORK, LOGON32_PROVIDER_DEFAULT, ref loginTokenPtr))
                {
                    // When group checks are off, inSfaGroup stays false, so every successful logon
                    // asks for MFA.
                    response = inSfaGroup ? AuthenticateUserResponse.Success : AuthenticateUserResponse.SuccessChallengeMfa;
                    log.Append($" User AD authenticated.");
                    errorMsg = log.ToString();
                }
                else
                {
                    log.Append($" Error logging in user, error code: {Marshal.GetLastWin32Error()}");
                    errorMsg = log.ToString();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from directory lookups or the logon call end up here; response is
                // still Failed and the message keeps the log gathered so far.
                log.Append($" Error authenticating user: {ex.Message}");
                errorMsg = log.ToString();
            }
            finally
            {
                // The token is only needed to prove the password, so it is closed on every path
                // that obtained one.
                if (loginTokenPtr != IntPtr.Zero)
                {
                    CloseHandle(loginTokenPtr);
                }
            }

            return response;
        }

        /// <summary>
        /// Returns false rather than throwing when either the user or the group cannot be found in
        /// the chosen context; creating the context or a lookup can still throw, and the caller
        /// catches that.
        /// </summary>
        private static bool IsUserMemberOfGroup(string username, string groupName, string domain)
        {
            // A local account ("." or this machine's name) is looked up in the machine's own
            // account database; a domain context cannot be built against a machine name.
            bool local = domain == "." || string.Equals(domain, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
            using (var context = local ? new PrincipalContext(ContextType.Machine) : new PrincipalContext(ContextType.Domain, domain))
            using (var user = UserPrincipal.FindByIdentity(context, username))
            {
                if (user == null)
                    return false;

                using (var group = GroupPrincipal.FindByIdentity(context, groupName))
                {
                    if (group == null)
                        return false;

                    return user.IsMemberOf(group);
                }
            }
        }
   }
}
