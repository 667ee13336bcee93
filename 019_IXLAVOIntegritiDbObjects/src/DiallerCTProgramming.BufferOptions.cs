using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

using IXLAVO.ORM.Mapping;
using PostSharp.Patterns.Recording;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class DiallerCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {
        /// <summary>
        /// The type converter shows each option by its IRDescription text instead of the member
        /// name, so property grids and drop-downs list readable choices.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ReportBufferOption
        {
            /// <summary>
            /// Explicit values 0 and 1 are likely what gets stored, so renumbering would change the
            /// meaning of saved programming.
            /// </summary>
            [IRDescription("Maximum Timeout")]
            MaxTimeout = 0,
            [IRDescription("Specific Timeout")]
            SpecificTimeout = 1,

            // 031's names for the report-buffering flag (set: Disabled, clear: Global); no caller pins which stored value each is
            Global = MaxTimeout,
            Disabled = SpecificTimeout
        }
    }
}
