/*
 * Declares the two policy kinds, FindUser and ValidateSyleLioUser, with a setter for each; the
 * class holds no fields to set.
 */
namespace AlteRex.FailedRequests
{
    public class ServerRequestAnalysisPolicy
    {
        public enum PolicyType
        {
            FindUser = 0,
            ValidateSyleLioUser
        }

        public ServerRequestAnalysisPolicy()
        {

        }

        public void SetFindUserPolicy( int maxConsecutiveFailures )
        {

        }
        public void SetValidateSyleLioUserPolicy()
        {

        }
    }
}
