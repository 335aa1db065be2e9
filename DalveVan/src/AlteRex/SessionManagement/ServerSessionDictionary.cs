using System;

namespace AlteRex.SessionManagement
{
    /// <summary>
    /// A Hashtable-backed map from user names to the challenge state of their current login.
    /// </summary>
    public class ServerSessionDictionary : System.Collections.DictionaryBase
    {
        public ServerUserSessionState this[String key]
        {
            get
            {
                // A missing key returns null instead of throwing.
                return (ServerUserSessionState) Dictionary[key];
            }
            set
            {
                Dictionary[key] = value;
            }
        }

        public void Add(String key, ServerUserSessionState value)
        {
            // Throws ArgumentException when the key already exists.
            Dictionary.Add(key, value);
        }

        public void Remove(String key)
        {
            Dictionary.Remove(key);
        }
    }
}
