/*
 * Defines the persisted expander module entity, a LAN module whose module and entity type both
 * report Expander. It stores four end-of-line references, one per block of eight zones, plus
 * analog hysteresis and temperature sensing mode. The AC hold-off time is stored as a raw tick
 * count, and a TimeSpan property converts to and from that stored value for editing.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using static IXLAVO.Util.Extensions;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [EntityDisplayName("Expander Module", "Expander Modules")]
    [TypeId(EntityType.Expander)]
    [Table]
    public class ExpanderModule : LANModuleBase
    {
        /// <summary>
        /// Hands controller and number straight to the base class and adds no state of its own.
        /// </summary>
        public ExpanderModule(Controller controller, int number) : base(controller, number)
        {
        }

        /// <summary>
        /// Implicitly calls the base parameterless constructor, so controller and number stay as
        /// that constructor leaves them.
        /// </summary>
        public ExpanderModule() { }

        public override ModuleType ModuleType
        {
            get { return ModuleType.Expander; }
        }

        /// <summary>
        /// Must stay in step with ModuleType above, since both identify this class as an expander.
        /// </summary>
        protected override EntityType EntityType
        {
            get { return EntityType.Expander; }
        }

        /// <summary>
        /// Each EOL property is a many-to-one reference stored in a column named after the
        /// property, so renaming a property renames its column.
        /// </summary>
        [ManyToOne(ColumnName = nameof(EOLRange1))]
        [IRDisplayName("EOL for Zones 1 to 8")]
        [IRDescription("Select End of Line Configuration for zones 1 to 8 inclusive.")]
        [IRCategory("Inputs")]
        public EndOfLine EOLRange1 { get; set; }

        [ManyToOne(ColumnName = nameof(EOLRange2))]
        [IRDisplayName("EOL for Zones 9 to 16")]
        [IRDescription("Select End of Line Configuration for zones 9 to 16 inclusive.")]
        [IRCategory("Inputs")]
        public EndOfLine EOLRange2 { get; set; }

        [ManyToOne(ColumnName = nameof(EOLRange3))]
        [IRDisplayName("EOL for Zones 17 to 24")]
        [IRDescription("Select End of Line Configuration for zones 17 to 24 inclusive.")]
        [IRCategory("Inputs")]
        public EndOfLine EOLRange3 { get; set; }

        [ManyToOne(ColumnName = nameof(EOLRange4))]
        [IRDisplayName("EOL for Zones 25 to 32")]
        [IRDescription("Select End of Line Configuration for zones 25 to 32 inclusive.")]
        [IRCategory("Inputs")]
        public EndOfLine EOLRange4 { get; set; }

        /// <summary>
        /// As a byte, the setting ranges from 0 to 255.
        /// </summary>
        [Column]
        [IRDisplayName("Analog Hysteresis")]
        [IRDescription("Sensitivity to changes in analog values to initiate transmission\nLegacy Modules only - For new expanders this is set in the relevant input")]
        [IRCategory("Advanced Settings")]
        public byte AnalogHysteresis { get; set; }

        [Column]
        [IRDisplayName("C3K Analog Mode")]
        [IRDescription("Only Applicable to analog modules, this sets the mode for all attached serial temperature sensors.\n\n  Standard --> 0 - 5 volt input (or irtemp if digital (0 - 127deg, 1/2deg/bit)\n  Freezer --> temp only (-55 - 70 deg C, 1/2 degC/bit) CONCEPT - 4 by IXLAVO temp sensors, 2 triggers per sensor")]
        [IRCategory("Advanced Settings")]
        public AnalogModuleInputMode TemperatureSenseMode { get; set; }

        /// <summary>
        /// This is the persisted form of ACHoldOffTime, since that property has no Column
        /// attribute.
        /// </summary>
        [Column]
        public long ACHoldOffTimeTicks { get; set; }

        [IRDisplayName("Obsolete AC Hold-Off Time")]
        [IRDescription("Only for Control Module firmware versions 3.0 and older. \nThis option is now set via the control module general programming.")]
        [TimeEditor(MinimumValueMS = 0L, MaximumValueMS = 65535000L, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        [IRCategory("Obsolete")]
        public TimeSpan ACHoldOffTime
        {
            get
            {
                // TimeSpan is built directly from ticks, so a value round-trips through the setter
                // without loss.
                return TimeSpan.FromTicks(ACHoldOffTimeTicks);
            }
            set
            {
                ACHoldOffTimeTicks = value.Ticks;
            }
        }
    }
}
