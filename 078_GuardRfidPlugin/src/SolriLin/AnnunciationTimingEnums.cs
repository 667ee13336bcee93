/*
 * Three enums hold the choices for an annunciation: how many flashes or beeps, how long it runs,
 * and a pause length. Each member carries a readable label in an IRDescription attribute.
 */
using System.ComponentModel;
using Support;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace SolriLin
{
    /// <summary>
    /// TypeConverterAttribute sends component-model conversions of this enum, such as to and from
    /// text, through EnumDescriptionTypeConverter.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum AnnunciationPattern
    {
        /// <summary>
        /// Members take implicit values 0 to 3, so Five is stored as 3.
        /// </summary>
        [IRDescription("1 flash/beep")]
        One,

        [IRDescription("2 flashes/beeps")]
        Two,

        [IRDescription("3 flashes/beeps")]
        Three,

        [IRDescription("5 flashes/beeps")]
        Five
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum AnnunciationDuration
    {
        /// <summary>
        /// Minimum and Indefinite name no fixed time.
        /// </summary>
        [IRDescription("Minimum")]
        Minimum,
        [IRDescription("1 second")]
        OneSecond,
        [IRDescription("5 seconds")]
        FiveSeconds,
        [IRDescription("10 seconds")]
        TenSeconds,
        [IRDescription("30 seconds")]
        ThirtySeconds,
        [IRDescription("1 minute")]
        OneMinute,
        [IRDescription("5 minutes")]
        FiveMinutes,
        [IRDescription("Indefinite")]
        Indefinite
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum AnnunciationPause
    {
        [IRDescription("250 ms")]
        QuarterSecond,

        [IRDescription("500 ms")]
        HalfSecond,

        [IRDescription("1 second")]
        OneSecond,

        [IRDescription("5 seconds")]
        FiveSeconds
    }
}
