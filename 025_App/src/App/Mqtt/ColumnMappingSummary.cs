/*
 * Supplies the type name and one-line summary shown for two import-settings types. Each returns a
 * fixed resource string as its type name and builds its summary from the mapped-column count, plus
 * an extra resource phrase for each flag that is off.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;

namespace App.Mqtt
{
    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    public class ColumnMappingSummary : ColumnMappingBase
    {
        public override string TypeName
        {
            get { return ResourceStrings.GetString(10270); }
            // The setter discards any value, so the type name always comes from the resource
            // string.
            set { }
        }

        public override string ToString()
        {
            // Example: three mappings with SkipBlankColumns false fill the format with 3 and the
            // extra phrase; when true, the second argument is empty.
            return string.Format(ResourceStrings.GetString(10279), ColumnMappings.Count, SkipBlankColumns ? "" : ResourceStrings.GetString(10378));
        }
    }

    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    public class ColumnMappingResyncSummary : IntegritiImportSettings
    {
        public override string TypeName
        {
            get { return ResourceStrings.GetString(10270); }
            set { }
        }

        public override string ToString()
        {
            // Each of the two flag arguments gets the same resource phrase, and only when its flag
            // is false.
            return string.Format(ResourceStrings.GetString(10387), ColumnMappings.Count, ResynchroniseNavigationGroup ? "" : ResourceStrings.GetString(10378), SkipBlankColumns ? "" : ResourceStrings.GetString(10378));
        }
    }
}
