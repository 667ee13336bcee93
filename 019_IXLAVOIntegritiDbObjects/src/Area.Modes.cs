#region

using System.ComponentModel;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

#endregion

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Define an Area.
    /// </summary>
    public partial class Area : ControllerEntity, IControlNeedsConfirmation, ILocationBoundsProvider
    {
        /// <summary>
        /// The type of siren to use for this area.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum SirenMode
        {
            ///<Summary>ENTRY TYPE - 0 -- No Siren",</Summary>
            [IRDescription("No siren")] None,

            ///<Summary>ENTRY TYPE - 1 -- Instant Siren",</Summary>
            [IRDescription("Instant Siren")] Instant,

            /// <summary>ENTRY TYPE - 2 --Siren on 2nd Hit",</summary>
            [IRDescription("Siren on 2nd hit")] SecondHit,

            /// <summary>ENTRY TYPE - 3 --Siren if not confirmed",</summary>
            [IRDescription("Siren on backup")] Backup,

            /// <summary>ENTRY TYPE - 4 --Siren if got confirm pin",</summary>
            [IRDescription("Siren if got confirm pin")] Confirm
        }

        /// <summary>
        /// Determines the algorithm for counting pulses for an area
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum PulseCountMode
        {
            /// <summary>
            /// Members have no explicit values, so Normal is 0, Byte38 is 1 and Holdup is 2.
            /// Inserting or reordering a member changes the number of every member after it.
            /// </summary>
            [IRDescription("Normal pulse mode")] Normal,
            /// <summary>
            /// The IRDescription text, not the member name, is what EnumDescriptionTypeConverter
            /// shows, so renaming this member leaves the displayed text unchanged.
            /// </summary>
            [IRDescription("Special (see C3K byte 38)")] Byte38,
            /// <summary>
            /// New modes belong after this member so existing numbers keep their meaning.
            /// </summary>
            [IRDescription("Holdup")] Holdup
        }
    }
}
