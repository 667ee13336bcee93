using System.ComponentModel;
using Support;
using IXLAVO.Util;

namespace SolriLin
{
    /// <summary>
    /// The converter shows each member's DescriptionText label in place of its name, so renaming a
    /// member leaves the displayed text unchanged.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum AnnunciationPattern
    {
        /// <summary>
        /// The names and labels have no value four, so Five sits at underlying value 3, not 5.
        /// </summary>
        [DescriptionText("1 flash/beep")]
        One,

        [DescriptionText("2 flashes/beeps")]
        Two,

        [DescriptionText("3 flashes/beeps")]
        Three,

        [DescriptionText("5 flashes/beeps")]
        Five
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum AnnunciationDuration
    {
        /// <summary>
        /// Minimum and Indefinite carry no length, so no member's underlying value gives a time.
        /// </summary>
        [DescriptionText("Minimum")]
        Minimum,
        [DescriptionText("1 second")]
        OneSecond,
        [DescriptionText("5 seconds")]
        FiveSeconds,
        [DescriptionText("10 seconds")]
        TenSeconds,
        [DescriptionText("30 seconds")]
        ThirtySeconds,
        [DescriptionText("1 minute")]
        OneMinute,
        [DescriptionText("5 minutes")]
        FiveMinutes,
        [DescriptionText("Indefinite")]
        Indefinite
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum AnnunciationPause
    {
        [DescriptionText("250 ms")]
        QuarterSecond,

        [DescriptionText("500 ms")]
        HalfSecond,

        [DescriptionText("1 second")]
        OneSecond,

        [DescriptionText("5 seconds")]
        FiveSeconds
    }
}
