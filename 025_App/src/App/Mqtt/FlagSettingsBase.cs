/*
 * Renders a settings object made of bool properties as a readable list of the display names of
 * those set to true, joined by a resource-string separator.
 */
using System.Linq;
using System.Reflection;
using System.Text;
using IXLAVO.Util.Translation;

namespace App.Mqtt
{
    public abstract class FlagSettingsBase
    {
        protected FlagSettingsBase() { }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                // The cast requires every public property to be bool, and each true one must carry
                // IRDisplayNameAttribute or the next lines fail.
                if ((bool)property.GetValue(this, null))
                {
                    if (builder.Length > 0)
                        builder.Append(ResourceStrings.GetString(7152));
                    IRDisplayNameAttribute displayName = (IRDisplayNameAttribute)property.GetCustomAttributes(typeof(IRDisplayNameAttribute), true).FirstOrDefault();
                    builder.Append(displayName.DisplayName);
                }
            }
            return builder.ToString();
        }
    }
}
