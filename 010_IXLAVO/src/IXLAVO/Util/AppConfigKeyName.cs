/*
 * Base for named configuration keys that carry a description and a URL flag; ToString returns the
 * key name, so an instance formats as the key string itself.
 */
using System.Diagnostics.CodeAnalysis;

namespace IXLAVO.Util
{
   public abstract class AppConfigKeyName
   {
      protected string m_KeyName;

      public string Description { get; protected set; }

      public bool IsUrl { get; protected set; }

      protected AppConfigKeyName()
      {}

      protected AppConfigKeyName(string keyName, string description = null, bool isUrl = false)
      {
         m_KeyName = keyName;
         Description = description;
         IsUrl |= isUrl;
      }

      public override string ToString()
      {
         return m_KeyName;
      }
   }
}
