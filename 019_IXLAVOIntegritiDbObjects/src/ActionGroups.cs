/*
 * Holds sixteen boolean action-group flags for one record, each stored as its own column through
 * the ORM mapping attributes and labelled for display under the "Action Groups" category. SetAll
 * writes one value into every flag at once. ToString reads the flags back through reflection and
 * lists the numbers of those that are set. The two methods share no state beyond the sixteen
 * properties themselves.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text;
using IXLAVO.Util.Translation;
using PostSharp.Aspects;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// The class maps to a table, and each flag property below maps to one column of it.
    /// </summary>
    [IXLAVO.ORM.Mapping.Table]
    public class ActionGroups : ControllerFlagsBase
    {

        #region Overrides
        #endregion


        #region Properties
        /// <summary>
        /// The column attribute stores the flag. The two translation attributes carry the category
        /// heading and the label text shared by the sixteen flags.
        /// </summary>
        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Action Groups")]
        [IXLAVO.Util.Translation.IRDisplayName("Group 1")]
        public bool Group1
        {
            get;
            set;
        }

        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Action Groups")]
        [IXLAVO.Util.Translation.IRDisplayName("Group 2")]
        public bool Group2
        {
            get;
            set;
        }

        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Action Groups")]
        [IXLAVO.Util.Translation.IRDisplayName("Group 3")]
        public bool Group3
        {
            get;
            set;
        }

        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Action Groups")]
        [IXLAVO.Util.Translation.IRDisplayName("Group 4")]
        public bool Group4
        {
            get;
            set;
        }

        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Action Groups")]
        [IXLAVO.Util.Translation.IRDisplayName("Group 5")]
        public bool Group5
        {
            get;
            set;
        }

        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Action Groups")]
        [IXLAVO.Util.Translation.IRDisplayName("Group 6")]
        public bool Group6
        {
            get;
            set;
        }

        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Action Groups")]
        [IXLAVO.Util.Translation.IRDisplayName("Group 7")]
        public bool Group7
        {
            get;
            set;
        }

        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Action Groups")]
        [IXLAVO.Util.Translation.IRDisplayName("Group 8")]
        public bool Group8
        {
            get;
            set;
        }

        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Action Groups")]
        [IXLAVO.Util.Translation.IRDisplayName("Group 9")]
        public bool Group9
        {
            get;
            set;
        }

        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Action Groups")]
        [IXLAVO.Util.Translation.IRDisplayName("Group 10")]
        public bool Group10
        {
            get;
            set;
        }

        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Action Groups")]
        [IXLAVO.Util.Translation.IRDisplayName("Group 11")]
        public bool Group11
        {
            get;
            set;
        }

        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Action Groups")]
        [IXLAVO.Util.Translation.IRDisplayName("Group 12")]
        public bool Group12
        {
            get;
            set;
        }

        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Action Groups")]
        [IXLAVO.Util.Translation.IRDisplayName("Group 13")]
        public bool Group13
        {
            get;
            set;
        }

        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Action Groups")]
        [IXLAVO.Util.Translation.IRDisplayName("Group 14")]
        public bool Group14
        {
            get;
            set;
        }

        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Action Groups")]
        [IXLAVO.Util.Translation.IRDisplayName("Group 15")]
        public bool Group15
        {
            get;
            set;
        }

        [ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Action Groups")]
        [IXLAVO.Util.Translation.IRDisplayName("Group 16")]
        public bool Group16
        {
            get;
            set;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Assigns bNewValue to each of the sixteen flags by name. For example, SetAll(false)
        /// clears every group. A new Group property would need its own line here, because nothing
        /// enumerates the flags automatically.
        /// </summary>
        public void SetAll(bool bNewValue)
        {
            Group1 = bNewValue;
            Group2 = bNewValue;
            Group3 = bNewValue;
            Group4 = bNewValue;
            Group5 = bNewValue;
            Group6 = bNewValue;
            Group7 = bNewValue;
            Group8 = bNewValue;
            Group9 = bNewValue;
            Group10 = bNewValue;
            Group11 = bNewValue;
            Group12 = bNewValue;
            Group13 = bNewValue;
            Group14 = bNewValue;
            Group15 = bNewValue;
            Group16 = bNewValue;
        }

        /// <summary>
        /// Builds a comma-separated list of the numbers of the flags that are true.
        /// </summary>
        override public string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // GetProperties returns the public properties of the runtime type, including inherited
            // ones. The list follows the order that reflection yields them in.
            foreach (System.Reflection.PropertyInfo property in this.GetType().GetProperties())
            {
                // Only properties whose names begin with "Group" are considered. The value is cast
                // to bool, and only true flags contribute to the result.
                if(property.Name.StartsWith("Group") && (bool)property.GetValue(this,null))
                {
                    // The separator is written before every entry except the first, so the result
                    // has no leading or trailing comma.
                    if(sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    // Substring(5) drops the five letters of "Group" and keeps the number. With
                    // Group2 and Group10 set, the result is "2, 10". With no flags set, the
                    // builder stays empty and an empty string is returned.
                    sb.Append(property.Name.Substring(5));
                }
            }
            return sb.ToString();
        }
        #endregion    
    }
}
