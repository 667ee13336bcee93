/*
 * Defines the settings for a page command sent to a tag, adding an optional custom LED and speaker
 * pattern to the tag-number command data. The three pattern objects are only shown in the editor
 * when CustomiseAnnunciationPattern is set. Each pattern packs itself into one integer with
 * ToBinary and shows a short summary with ToString.
 */
using IntegritiIntegration.Integration.GuardRfidPlugin.Properties;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;
using Annotations;
using Support;
using SolriLin;
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace GuardRfidPlugin
{
    public class GuardRfidPageCommandData : GuardRfidTagNumberCommandData
    {
        [IRCategory("Command Details"), IRDisplayName("Customise Annunciation Pattern"), IRDescription("Select whether to use the default page signal or a custom pattern.")]
        public bool CustomiseAnnunciationPattern { get; set; }

        [IRCategory("Command Details"), IRDisplayName("Red LED Annunciation Pattern"), IRDescription("Customise the annunciation pattern for the red LED on the tag."), TypeConverter(typeof(ExpandableObjectConverter))]
        public GuardRfidCustomAnnunciationPattern RedLedPattern { get; set; } = new GuardRfidCustomAnnunciationPattern();

        [IRCategory("Command Details"), IRDisplayName("Green LED Annunciation Pattern"), IRDescription("Customise the annunciation pattern for the green LED on the tag."), TypeConverter(typeof(ExpandableObjectConverter))]
        public GuardRfidCustomAnnunciationPattern GreenLedPattern { get; set; } = new GuardRfidCustomAnnunciationPattern();

        [IRCategory("Command Details"), IRDisplayName("Speaker Annunciation Pattern"), IRDescription("Customise the annunciation pattern for the speaker on the tag."), TypeConverter(typeof(ExpandableObjectConverter))]
        public GuardRfidCustomAnnunciationPattern SpeakerPattern { get; set; } = new GuardRfidCustomAnnunciationPattern();

        /// <summary>
        /// The three pattern properties are shown only when customisation is on; every other name
        /// is decided by the base class.
        /// </summary>
        public override bool IsPropertyVisible(string propertyName)
        {
            return propertyName == nameof(RedLedPattern) || propertyName == nameof(GreenLedPattern) || propertyName == nameof(SpeakerPattern) ? CustomiseAnnunciationPattern : base.IsPropertyVisible(propertyName);
        }
    }

    /// <summary>
    /// One output element's pattern (red LED, green LED or speaker); expanded inline in the editor
    /// through ExpandableObjectConverter.
    /// </summary>
    public class GuardRfidCustomAnnunciationPattern
    {
        [IRDisplayName("Enabled"), IRDescription("Specify whether to use this annunciation pattern.")]
        public bool Enabled { get; set; }

        [IRDisplayName("Duration"), IRDescription("The total duration to flash or beep this element.")]
        public AnnunciationDuration Duration { get; set; }

        [IRDisplayName("Pause"), IRDescription("The duration to pause between flash or beep sequences.")]
        public AnnunciationPause Pause { get; set; }

        [IRDisplayName("Pattern"), IRDescription("How many times to flash or beep in sequence.")]
        public AnnunciationPattern Pattern { get; set; }

        /// <summary>
        /// Packs the fields by shifting without masking: Pattern at bit 0, Pause at bit 2, Duration
        /// at bit 4, and Enabled as 0x80. For example, with Pattern 1, Pause 2, Duration 3 and
        /// Enabled set, the result is 1 | 8 | 48 | 128 = 185 (0xB9).
        /// </summary>
        public int ToBinary()
        {
            var value = 0;
            value |= (int)Pattern;
            value |= (int)Pause << 2;
            value |= (int)Duration << 4;
            value |= Enabled ? 0x80 : 0;

            return value;
        }

        /// <summary>
        /// When enabled, shows the enum descriptions as "(duration, pause, pattern)"; otherwise it
        /// shows a localised disabled text from the resources.
        /// </summary>
        public override string ToString()
        {
            return Enabled
                       ? string.Format("({0}, {1}, {2})", Duration.GetDescription(), Pause.GetDescription(), Pattern.GetDescription())
                       : Resources.GuardRfidCustomAnnunciationPattern_ToString_Disabled_;
        }
    }
}
