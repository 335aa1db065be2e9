/*
 * Stores failed-request logs under string keys in a DictionaryBase, and every add, set and remove
 * goes through the hooks below. ServerRequestAnalysis reads and adds username-and-request-type
 * keys here, and each hook throws ArgumentException when a key is not exactly a String or a value
 * not exactly a ServerUserRequestLog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;

namespace AlteRex.FailedRequests
{
    public class ServerUserRequestDictionary : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Reading an absent key returns null instead of throwing, which is how
        /// ServerRequestAnalysis tells an unlogged user from a logged one.
        /// </summary>
        public ServerUserRequestLog this[String key]
        {
            get
            {
                return (ServerUserRequestLog) Dictionary[key];
            }
            set
            {
                Dictionary[key] = value;
            }
        }

        /// <summary>
        /// Keys and Values come straight from the inner hashtable, in no set order.
        /// </summary>
        public ICollection Keys
        {
            get
            {
                return Dictionary.Keys;
            }
        }

        public ICollection Values
        {
            get
            {
                return Dictionary.Values;
            }
        }

        /// <summary>
        /// A key that is already present makes the hashtable throw ArgumentException, so callers
        /// that must not overwrite check the indexer first, as LogUserAuthenticationRequest does.
        /// </summary>
        public void Add(String key, ServerUserRequestLog value)
        {
            Dictionary.Add(key, value);
        }

        public Boolean Contains( String key )
        {
            return Dictionary.Contains( key );
        }

        /// <summary>
        /// Removing an absent key does nothing, and OnRemove runs only when the key is present.
        /// </summary>
        public void Remove(String key)
        {
            Dictionary.Remove(key);
        }

        /// <summary>
        /// Runs after OnValidate on each Add; the checks compare exact runtime types, so a subclass
        /// of ServerUserRequestLog is rejected as well.
        /// </summary>
        protected override void OnInsert( Object key, Object value)
        {
            if ( key.GetType() != System.Type.GetType("System.String"))
            {
                throw new ArgumentException("key must be of type String.", "key");
            }
            else if ( value.GetType() != System.Type.GetType( "AlteRex.FailedRequests.ServerUserRequestLog"))
            {
                throw new ArgumentException("value must be of type ServerUserRequestLog.", "value");
            }
        }

        protected override void OnRemove(Object key, Object value)
        {
            if ( key.GetType() != System.Type.GetType("System.String"))
            {
                throw new ArgumentException("key must be of type String.", "key");
            }
        }

        /// <summary>
        /// A new key set through the indexer arrives with a null oldValue.
        /// </summary>
        protected override void OnSet(Object key, Object oldValue, Object newValue)
        {
            if ( key.GetType() != System.Type.GetType("System.String"))
            {
                throw new ArgumentException("key must be of type String.", "key");
            }
            else if ( oldValue != null && oldValue.GetType() != System.Type.GetType("AlteRex.FailedRequests.ServerUserRequestLog"))
            {
                throw new ArgumentException("value must be of type ServerUserRequestLog.", "key");
            }
            else if ( newValue.GetType() != System.Type.GetType("AlteRex.FailedRequests.ServerUserRequestLog"))
            {
                throw new ArgumentException("value must be of type ServerUserRequestLog.", "key");
            }
        }
        /// <summary>
        /// Runs first on each add, set and remove, before the matching hook; a null key or value
        /// reaches GetType and throws NullReferenceException rather than ArgumentException.
        /// </summary>
        protected override void OnValidate(Object key, Object value)
        {
            if ( key.GetType() != System.Type.GetType("System.String"))
            {
                throw new ArgumentException("key must be of type String.", "key");
            }
            else if ( value.GetType() != System.Type.GetType("AlteRex.FailedRequests.ServerUserRequestLog"))
            {
                throw new ArgumentException("value must be of type ServerUserRequestLog " + value.GetType(), "value");
            }
        }

        public ServerUserRequestDictionary()
        {

        }

    }
}
