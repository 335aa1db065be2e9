using DalveVan.Radius;
using static QuariVo.Constants;
using System;
using System.Linq;

namespace AlteRex.FailedRequests
{
    /// <summary>
    /// Represents an analysis engine for evaluating authentication and user lookup requests,
    /// rejecting user lookups for users that have recent failed requests logged.
    /// </summary>
    /// <remarks>All updates to the exclusion dictionary are performed under RequestDictionaryLock.</remarks>
    public class ServerRequestAnalysis
    {
        /// <summary>
        /// policies to enforce before allowing an authentication or user lookup request.
        /// </summary>
        private ServerRequestAnalysisPolicy[] _policies;

        /// <summary>
        /// User exclusion dictionary used to determine which users will receive special handling when processing 
        /// sylelio authentication or user lookup request. The key is the username combined with the request type,
        /// the value is the ServerUserRequestLog of the failed request.
        /// Whenever there is an insert into the user exclusion dictionary a lock on RequestDictionaryLock is held.
        /// </summary>
        private ServerUserRequestDictionary _userExclusionDictionary;

        /// <summary>
        /// Identify the method the thread safety block of statements always use to protect against threading issues when
        /// accessing the exclusion dictionary.
        /// </summary>
        public static readonly object RequestDictionaryLock = new object();

        /// <summary>
        /// Sylelio radius sever parameters
        /// </summary>
        private RadiusServerParams _serverParams;

        /// <summary>
        /// Radius Server analysis request types to score out whether an new or failed attempt requests should be accepted.
        /// </summary>
        public enum RequestType
        {
            /// <summary>
            /// Zero is the first value, so a default RequestType is FindUser, the only type
            /// ProcessPolicy can reject.
            /// </summary>
            FindUser = 0,   /// Request to find user, existence of user is verified
            ValidateUser,   /// Request to validate username and password for login
            ValidateOtp     /// Request to validate otp (yk) or totp for login.
        }

        /// <summary>
        /// Radius Server analysis result, accept or reject request
        /// </summary>
        public enum RequestScoring
        {
            /// <summary>
            /// Accept is zero, so an unset RequestScoring reads as Accept.
            /// </summary>
            Accept = 0, /// A new request is accepted for radius
            Reject      /// A new request is rejected.
        }

        /// <summary>
        /// true once PolicyFindUserExclusionDictionarySize has been reached; checked again before
        /// every new entry.
        /// </summary>
        private Boolean _isExclusionDictionaryFull = false;

        /// <summary>
        /// Constructor for intializing Radius server analysis with a set of policies only.
        /// </summary>
        /// <param name="policies">Set of policies to enforce</param>
        public ServerRequestAnalysis( ServerRequestAnalysisPolicy[] policies )
        {
            // This constructor leaves the dictionary and server parameters null. Until
            // SetUserExclusionDictionary is called, lookups throw inside the try blocks and are
            // handled there.
            _policies = policies;
        }

        /// <summary>
        /// Constructor for intializing Radius server analysis.
        /// </summary>
        /// <param name="dictionary">User exclusion dictionary</param>
        /// <param name="serverParams">Radius Server Parameters.</param>
        /// <param name="policies">Set of policies to enforce</param>
        /// <param name="requestDictionaryLock">thread safe object for updates to dictionary</param>
        public ServerRequestAnalysis( ServerUserRequestDictionary dictionary, RadiusServerParams serverParams, ServerRequestAnalysisPolicy[] policies, Object requestDictionaryLock)
        {
            _policies = policies;
            _userExclusionDictionary = dictionary;
            _serverParams = serverParams;
            _isExclusionDictionaryFull = dictionary.Count >= _serverParams.PolicyFindUserExclusionDictionarySize;
        }

        /// <summary>
        /// The server request analysis tracks whether certain users should be subject to policies and how they should
        /// be handled in the event a policy or policies have been activated.  This data structure (dictionary) works
        /// on key value pairs like all dictionaries: The key is the username and request type and value is ServerUserRequestLog.
        /// </summary>
        /// <param name="dictionary">User exclusion dictionary</param>
        public void SetUserExclusionDictionary(ServerUserRequestDictionary dictionary)
        {
            _userExclusionDictionary = dictionary;
        }

        /// <summary>
        /// Concatenate the username and request type.  Key used to insert in the ServerUserRequestDictionary
        /// </summary>
        /// <param name="username">radius username</param>
        /// <param name="requestType">findUser, validateUser, validateOtp</param>
        /// <returns>the dictionary key</returns>
        private string CreateDictionaryKey( string username, RequestType requestType )
        {
            // The enum formats as its name, so user "u1" with FindUser gives "u1_FindUser". Each
            // request type keeps its own entry for the same user.
            return string.Format( "{0}_{1}", username, requestType);
        }

        /// <summary>
        /// Determines whether a given user request is allowed according to the configured authentication request
        /// policy.
        /// </summary>
        /// <remarks>Exceptions encountered during policy evaluation are handled internally, and the method defaults
        /// to Accept to avoid blocking requests due to unexpected errors.</remarks>
        /// <param name="username">The username associated with the request.</param>
        /// <param name="requestType">The type of request being evaluated: find user, validate user or validate otp.</param>
        /// <param name="code">The final authentication result code for the request.</param>
        /// <param name="trace">A value indicating whether trace logging should be enabled for policy evaluation.</param>
        /// <returns>A value indicating whether the request is Accepted or Rejected based on the configured policy.</returns>
        public RequestScoring CheckAuthenticationRequestPolicy( String username, RequestType requestType, AuditResultCode code, Boolean trace )
        {
            if( trace )
            {
                // EnforceLocalPolicies only changes the trace text; the lookup and policy below
                // run whether or not it is set. Without server parameters none are enforced.
                DalveVan.Radius.RadiusUtils.WriteTraceFile( _serverParams?.EnforceLocalPolicies == true ? 
                       string.Format( "CheckAuthenticationRequestPolicy() Processing {0} RequestType: {1} ResultCode: {2} ",
                            username,
                            requestType,
                            code ) :
                       "CheckAuthenticationRequestPolicy() Policies not being enforced"
                   );
            }

            // Any exception in the lookup or policy, including a null dictionary, falls through to
            // Accept. An error never blocks a request.
            try
            {
                // create key and lookup user.
                ServerUserRequestLog logItem = _userExclusionDictionary[CreateDictionaryKey( username, requestType )];

                // If user is subject to special handling because of a logged failed request then process policy now.
                if( logItem != null )
                {
                    if( trace )
                    {
                        RadiusUtils.WriteTraceFile( "LogUserAuthenticationRequest() for:" + username + " found. Checking local policy." );
                    }
                    // Only an entry for the same username and request type reaches the policy, so
                    // a failed ValidateOtp never affects FindUser.
                    return ProcessPolicy( username, requestType, logItem, code, trace ) ? RequestScoring.Accept : RequestScoring.Reject;
                }

                if( trace )
                {
                    RadiusUtils.WriteTraceFile( "LogUserAuthenticationRequest() for:" + username + " NOT found. Allowing transaction to proceed. ." );
                }
            }
            catch( Exception ex )
            {
                if( trace )
                {
                    RadiusUtils.WriteTraceFile( "CheckAuthenticationRequestPolicy() for:" + username + ". Returned" + ex.Message + ". Allowing transaction to proceed. " );
                }
                // never obstruct processing due to incorect value or exceptions thrown.
            }
            // With no entry for the key, the request is accepted. Entries are only ever added for
            // failures.
            return RequestScoring.Accept;
        }

        /// <summary>
        /// Set a user up for "special handling" later when a request fails.
        ///  Successful requests are not logged, and an existing entry is never overwritten.
        ///  The return value is ignored by the caller.
        /// </summary>
        /// <param name="username">sylelio username</param>
        /// <param name="requestType">Find user, validateUser, validateOtp</param>
        /// <param name="code">Authentication result</param>
        /// <param name="trace">used for debugging purposes</param>
        /// <returns>false only when adding the entry failed</returns>
        public bool LogUserAuthenticationRequest( String username, RequestType requestType, AuditResultCode code, Boolean trace )
        {
            if( trace )
            {
                RadiusUtils.WriteTraceFile( _serverParams?.EnforceLocalPolicies == true ?
                                            string.Format( "LogUserAuthenticationRequest() Processing {0} RequestType: {1} ResultCode: {2} RequestDictionarySize: {3} ", username, requestType, code, _userExclusionDictionary.Count ) :
                                            "LogUserAuthenticationRequest() Policies not being enforced" );
            }

            // If the authentication succeed, no need to proceed. Log the failure code.
            if( code == AuditResultCode.Success )
                return true;

            // pre-emptive step: if user is already excluded, we do not want to overwrite the data in the
            // dictionary.  In this case we want to preserve the existing data.
            try
            {
                // The indexer returns null for a missing key rather than throwing. This read is
                // made without holding RequestDictionaryLock.
                if( _userExclusionDictionary[CreateDictionaryKey( username, requestType )] != null )
                {
                    if( trace )
                    {
                        RadiusUtils.WriteTraceFile( "CheckAuthenticationRequestPolicy() for:" + username + ". User found." );
                    }
                    // The first failure stays recorded: its code, time and count of 1 are kept,
                    // and later failures for the same key change nothing.
                    return true;                      // user already exists so return here we don't want to overwrite.
                }
            }
            catch( Exception ex )
            {
                // if we end up here we can log the failure.  
                if( trace )
                {
                    RadiusUtils.WriteTraceFile( "CheckAuthenticationRequestPolicy() for:" + username + ". Returned: " + ex.Message + ". Adding user." );
                }
            }

            // Once the cap is met, no new key is added, and true is still returned.
            _isExclusionDictionaryFull = _serverParams != null && _userExclusionDictionary.Count >= _serverParams.PolicyFindUserExclusionDictionarySize;
            if( _isExclusionDictionaryFull )
            {
                RadiusUtils.WriteTraceFile( string.Format( "LogUserAuthenticationRequest() PolicyFindUserExclusionDictionarySize of {0} has been reached. No new usernames will be added to UserExclusionDictionary.", _serverParams.PolicyFindUserExclusionDictionarySize ) );
                return true;        // Exceeding max exclusion times mean new entries are no longer accepted
            }

            // If we are here, the username had not been found so create a ne item.
            try
            {                
                // The lock covers only the Add, not the earlier lookup. Two threads may both find
                // no entry. The second Add then throws on the duplicate key and takes the false
                // path below.
                lock( RequestDictionaryLock )
                {
                    // Per ServerUserRequestLog's constructor, a non-Success code starts
                    // FailedLoginAttempts at 1.
                    _userExclusionDictionary.Add( CreateDictionaryKey( username, requestType ), new ServerUserRequestLog( code, DateTime.Now ) );
                }
            }
            catch( Exception ex )
            {
                if( trace )
                {
                    RadiusUtils.WriteTraceFile( "CheckAuthenticationRequestPolicy() adding user:" + username + ". Returned: " + ex.Message + ". FAILED" );
                }
                return false;   // An unlikely scenario.  We most likely will never see this happen.
            }

            return true;
        }

        /// <summary>
        /// Process the policy in the case the user is being filtered out as a policy subject.
        /// </summary>
        /// <param name="username">the radius or sylelio login name</param>
        /// <param name="requestType">findUser, validateUser, validateOtp</param>
        /// <param name="logItem">the dictionary entry for the username</param>
        /// <param name="code">Sylelio current authentication result code.</param>
        /// <param name="trace">used for debugging purposes.</param>
        /// <returns>false when a find user request is rejected, otherwise true</returns>
        private bool ProcessPolicy( String username, RequestType requestType, ServerUserRequestLog logItem, AuditResultCode code, Boolean trace )
        {
            if( trace )
            {
                RadiusUtils.WriteTraceFile(
                    string.Format( "ProcessPolicy() for:{0}.RequestType: {1}",
                        username,
                        requestType.ToString() )
                        );
            }

            // Find user requests are rejected while failed login attempts are logged for the user.
            if( requestType == RequestType.FindUser && logItem.FailedLoginAttempts > 0 )
            {
                if (trace)
                {
                    RadiusUtils.WriteTraceFile(
                        string.Format( "ProcessPolicy() Failed login attempts: {0}. Rejecting request due to policy.",
                                        logItem.FailedLoginAttempts ) );
                }
                return false;
            }

            if( trace )
            {
                RadiusUtils.WriteTraceFile(
                        string.Format("ProcessPolicy() Failed login attempts: {0}. Accepting request.",
                                        logItem.FailedLoginAttempts));
            }

            // ValidateUser and ValidateOtp are always accepted here, whatever the count.
            return true;
        }

        /// <summary>
        /// Saving the dictionary is not implemented; does nothing.
        /// </summary>
        public void SaveDictionary()
        {
        }

        /// <summary>
        /// Loading the dictionary is not implemented; does nothing.
        /// </summary>
        public void LoadDictionary()
        {
        }
    }
}
