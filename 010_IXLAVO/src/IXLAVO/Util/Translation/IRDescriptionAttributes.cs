/*
 * Attributes for ComponentModel display metadata that pass their constructor strings through
 * TS.Translate, or TS.TranslateHtml for the HTML description, and hand the results to the base
 * attribute, so the call runs each time an attribute instance is created. Parameterless
 * constructors skip the call and keep the base defaults.
 */
using System;
using System.ComponentModel;

namespace IXLAVO.Util.Translation
{
    public class IRDisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
    {
        public IRDisplayNameAttribute()
        {
        }

        public IRDisplayNameAttribute(string displayName) : base(TS.Translate(displayName))
        {
        }
    }

    public class IRCategoryAttribute : System.ComponentModel.CategoryAttribute
    {
        public IRCategoryAttribute()
        {
        }

        public IRCategoryAttribute(string category) : base(TS.Translate(category))
        {
        }
    }

    public class IRDescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
        public IRDescriptionAttribute()
        {
        }

        public IRDescriptionAttribute(string description) : base(TS.Translate(description))
        {
        }
    }

    public class IRDescriptionHtmlAttribute : System.ComponentModel.DescriptionAttribute
    {
        public IRDescriptionHtmlAttribute()
        {
        }

        public IRDescriptionHtmlAttribute(string description) : base(TS.TranslateHtml(description))
        {
        }
    }

    public class EntityDisplayNameAttribute : System.Attribute
    {
        public EntityDisplayNameAttribute()
        {
        }

        /// <summary>
        /// Both names go through TS.Translate here; the private setters mean only this constructor
        /// sets them, and the parameterless one leaves them null.
        /// </summary>
        public EntityDisplayNameAttribute(string displayName, string pluralName)
        {
            this.DisplayName = TS.Translate(displayName);
            this.PluralName = TS.Translate(pluralName);
        }

        public string PluralName
        {
            get;
            private set;
        }

        public string DisplayName
        {
            get;
            private set;
        }
    }
}
