/*
 * Stores the control module's settings for feature switches, timer durations and PIN lengths as
 * plain auto-properties on this part of the partial class. Attributes on each property carry the
 * metadata that other code reads: display visibility and grouping, allowed ranges, the Siam
 * category and translatable help text. No logic runs here, so any range or visibility check
 * happens wherever those attributes are read.
 */
#region

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using PostSharp.Patterns.Model;
using TableAttribute = IXLAVO.ORM.Mapping.TableAttribute;

#endregion

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ControlModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        #region properties

        /// <summary>
        /// Unlike the other settings here, this flag carries no display, range or write attribute.
        /// </summary>
        public bool PreventKeypadEditing { get; set; }

        /// <summary>
        /// Advanced and Hidden are OR-ed into one visibility value, and GroupOrder 3 places this
        /// switch in the same display group as the four that follow.
        /// </summary>
        [BoolPropertyDisplay(Enums.PropertyVisibilities.Advanced | Enums.PropertyVisibilities.Hidden, GroupOrder = 3)]
        public bool OnlyEssentialHttp { get; set; }

        [BoolPropertyDisplay(Enums.PropertyVisibilities.Advanced | Enums.PropertyVisibilities.Hidden, GroupOrder = 3)]
        public bool SuppressTimePeriodReview { get; set; }

        [BoolPropertyDisplay(Enums.PropertyVisibilities.Advanced | Enums.PropertyVisibilities.Hidden, GroupOrder = 3)]
        public bool DisableEthernetLAN { get; set; }

        [BoolPropertyDisplay(Enums.PropertyVisibilities.Advanced | Enums.PropertyVisibilities.Hidden, GroupOrder = 3)]
        public bool DisableZeroconf { get; set; }

        [BoolPropertyDisplay(Enums.PropertyVisibilities.Advanced | Enums.PropertyVisibilities.Hidden, GroupOrder = 3)]
        [Translatable("Debounce input for AC fail Review on the Control Module.", GroupOrder = 0)]
        public bool ACHoldoffReview { get; set; }

        /// <summary>
        /// Range(0, 255) acts only as an upper bound, because a uint cannot go below zero. Values
        /// above 255 fail when the attribute is validated, even though the property type can hold
        /// more.
        /// </summary>
        [Range(0, 255)]
        [Category("Siam:")]
        [IntegerPropertyDisplay(Enums.PropertyVisibilities.Advanced | Enums.PropertyVisibilities.Hidden,
            "200ms", GroupOrder = 11)]
        [Translatable(
            "The time in between rings. Valid values for this are 0 to 255. The default value is 51. The value must be given in integer ticks (10ms).",
            GroupOrder = 11)]
        public uint RingCadence { get; set; }

        /// <summary>
        /// The property is a long, but Range(0, uint.MaxValue) means a validated value must be
        /// non-negative and fit in 32 unsigned bits, so it can be at most 4,294,967,295. The same
        /// pairing repeats on each tick timer below.
        /// </summary>
        [Range(0, uint.MaxValue)]
        [Category("Siam:")]
        [IntegerPropertyDisplay(Enums.PropertyVisibilities.Advanced | Enums.PropertyVisibilities.Hidden,
            "20min", GroupOrder = 11)]
        [Translatable(
            "The amount of time that there must be zero AC in between AC fails for it to be treated as a fresh AC fail event.",
            GroupOrder = 11)]
        public long AcHoldoffTicks { get; set; }

        [Range(0, uint.MaxValue)]
        [Category("Siam:")]
        [TimePropertyDisplay(Enums.PropertyVisibilities.Advanced | Enums.PropertyVisibilities.Hidden,
            "3s", GroupOrder = 11)]
        [Translatable(
            "The default doorbell time for areas that don't have it set.", GroupOrder = 11)]
        public long DefaultBatteryTestTimeTicks { get; set; }

        /// <summary>
        /// At 10ms per tick, the 15min display value equals 90,000 ticks (15 × 60 × 100).
        /// </summary>
        [Range(0, uint.MaxValue)]
        [Category("Siam:")]
        [TimePropertyDisplay(Enums.PropertyVisibilities.Advanced | Enums.PropertyVisibilities.Hidden,
            "15min", GroupOrder = 11)]
        [Translatable(
            "The time added onto the first wait time when using warn time access. This value must be given in integer ticks (10ms)",
            GroupOrder = 11)]
        public long WarnTimeTicks { get; set; }

        [Range(0, uint.MaxValue)]
        [Category("Siam:")]
        [TimePropertyDisplay(Enums.PropertyVisibilities.Advanced | Enums.PropertyVisibilities.Hidden,
            "10s", GroupOrder = 11)]
        [Translatable(
            "This this is the delay from the first badge is badged to the time the second badge is required when three badge is accessed triggered. This value must be given in integer ticks (10ms)",
            GroupOrder = 11)]
        public long ThreeBadgeWaitTicks { get; set; }

        /// <summary>
        /// The display hint gives a different value for P38A, so the expected duration can depend
        /// on the module model.
        /// </summary>
        [Range(0, uint.MaxValue)]
        [Category("Siam:")]
        [TimePropertyDisplay(Enums.PropertyVisibilities.Advanced | Enums.PropertyVisibilities.Hidden,
            "10s(5s on P38A)", GroupOrder = 11)]
        [Translatable(
            "This this is the delay from the first badge is badged to the time the second badge is required when dual  badge access is triggered. This value must be given in integer ticks (10ms)",
            GroupOrder = 11)]
        public long DualWaitTicks { get; set; }

        /// <summary>
        /// At 10ms per tick, the 3s display value equals 300 ticks and the 2s P38A value equals 200
        /// ticks.
        /// </summary>
        [Range(0, uint.MaxValue)]
        [Category("Siam:")]
        [TimePropertyDisplay(Enums.PropertyVisibilities.Advanced | Enums.PropertyVisibilities.Hidden,
            "3s(2s on P38A)", GroupOrder = 11)]
        [Translatable(
            "This is the time delay from a badge is badged to the time before the user must press the open door button. If they press the open door button in this time the door will open, otherwise they will be denied access. This value must be given in integer ticks (10ms).",
            GroupOrder = 11)]
        public long CardWaitTicks { get; set; }

        /// <summary>
        /// Only this property and EOLConfiguration are marked NullableWritable. The display
        /// attribute uses GroupOrder 11, while the help text uses GroupOrder 3.
        /// </summary>
        [NullableWritable]
        [EnumPropertyDisplay(Enums.PropertyVisibilities.Advanced | Enums.PropertyVisibilities.Hidden, GroupOrder = 11)]
        [Translatable(
            "Define the levels to include in a Health Issue Review. The Type Field is mandatory and cannot be Customer. If you create an Issue Review with Customer then this value will automatically after save be 64 (Need Attention).",
            GroupOrder = 3)]
        public ReviewBase.Levels ReviewLevel { get; set; }

        [NullableWritable]
        [EnumPropertyDisplay(Enums.PropertyVisibilities.Advanced | Enums.PropertyVisibilities.Hidden, GroupOrder = 11)]
        [Translatable("The type of End of Line resistor used in the module.", GroupOrder = 11)]
        public EndOfLine EOLConfiguration { get; set; }

        /// <summary>
        /// As a byte, the stored length is limited to 0–255. It is marked Writable rather than
        /// NullableWritable like the two enum settings above.
        /// </summary>
        [Writable]
        [IntegerPropertyDisplay(Enums.PropertyVisibilities.Advanced | Enums.PropertyVisibilities.Hidden, GroupOrder = 11)]
        [Translatable("The pin length for users that login on readers with strict length of 4 digits.",
            GroupOrder = 11)]
        public byte FixedPinLength { get; set; }

        /// <summary>
        /// Has no attributes, so no range, display or help metadata is attached to it here.
        /// </summary>
        public byte MaximumPinLength { get; set; }

        #endregion
    }
}
