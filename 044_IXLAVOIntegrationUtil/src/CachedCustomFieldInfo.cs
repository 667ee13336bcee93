using System.Collections.Generic;

namespace IXLAVO.Integration.Util
{
    public class CachedCustomFieldInfo
    {
        /// <summary>
        /// Holds the latest value seen for each keyname; UpdateValue overwrites it, so no history
        /// is kept.
        /// </summary>
        Dictionary<string, object> m_cfListenCache;

        public CachedCustomFieldInfo()
        {
            m_cfListenCache = new Dictionary<string, object>();
        }

        /// <summary>
        /// Update the internal keyname and value mapping we have quickly cached in this class.
        /// </summary>
        public void UpdateValue(string keyname, object value)
        {
            m_cfListenCache[keyname] = value;
        }

        /// <summary>
        /// a speedy way to get a cf value for listeners within this integration.
        /// </summary>
        public object GetValue(string keyname)
        {
            object value;
            // A missing keyname returns null, the same as a key stored with a null value.
            if (!m_cfListenCache.TryGetValue(keyname, out value))
            {
                return null;
            }
            return value;
        }

        /// <summary>The value of keyname, as GetValue.</summary>
        public object this[string keyname] => GetValue(keyname);
    }
}
