/*
 * Holds eight boolean message-category flags, mapped as table columns and labelled for display
 * under one shared group, and turns the flags that are set into text. ToString finds the flags by
 * reflection, so it reads every public property on the runtime type whose name starts with
 * "Category", and each of those must hold a bool or the cast fails.
 */
using IXLAVO.Util.Translation;
using System;
using System.Linq;
using System.Text;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    public class MessageCategory : ControllerFlagsBase
    {

        [Column]
        [IRDisplayName("Category 1")]
        [IRCategory("Message Categories")]
        public bool Category1 { get; set; }
        [Column]
        [IRCategory("Message Categories")]
        [IRDisplayName("Category 2")]
        public bool Category2 { get; set; }
        [Column]
        [IRDisplayName("Category 3")]
        [IRCategory("Message Categories")]
        public bool Category3 { get; set; }
        [Column]
        [IRDisplayName("Category 4")]
        [IRCategory("Message Categories")]
        public bool Category4 { get; set; }
        [Column]
        [IRDisplayName("Category 5")]
        [IRCategory("Message Categories")]
        public bool Category5 { get; set; }
        [Column]
        [IRCategory("Message Categories")]
        [IRDisplayName("Category 6")]
        public bool Category6 { get; set; }
        [Column]
        [IRDisplayName("Category 7")]
        [IRCategory("Message Categories")]
        public bool Category7 { get; set; }
        [Column]
        [IRDisplayName("Category 8")]
        [IRCategory("Message Categories")]
        public bool Category8 { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            // GetProperties does not promise declaration order, so the numbers come out in
            // whatever order reflection returns them.
            foreach (var prop in this.GetType().GetProperties())
            {
                if (prop.Name.StartsWith("Category"))
                {
                    if ((bool)prop.GetValue(this, null))
                    {
                        // A separator goes only before the second and later entries, so Category2
                        // and Category5 set gives "2, 5".
                        if (sb.Length > 0)
                        {
                            sb.Append(", ");
                        }
                        sb.Append(prop.Name.Substring(8)); // the part of the property name after "Category"
                    }
                }
            }
            // Returns an empty string when no flag is set.
            return sb.ToString();
        }
    }
}
