/*
 * Defines a stored OSDP reader record that extends NumberedReader with settings for area-status
 * display, door tones, LED colour, feedback mode and idle text. The attributes give each setting a
 * column, or for LCDMessage the LCDMessage_ID column, plus the category, display name and
 * description shown for it. Preconstructor sets the default LED colour to red. IsPropertyVisible
 * hides some settings by name, and shows LCDMessage only while IdleTextDisplayMode is Custom.
 */
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [TypeId(ReaderHardwareType.OSDP)]
    [EntityDisplayName("OSDP Reader", "OSDP Readers")]
    [Union]
    public partial class OSDPReader : NumberedReader
    {
        public OSDPReader()
        {
        }

        /// <summary>
        /// Always reports OSDP, the same type given in the TypeId attribute on the class.
        /// </summary>
        public override ReaderHardwareType ReaderType
        {
            get
            {
                return ReaderHardwareType.OSDP;
            }
        }

        protected override void Preconstructor()
        {
            // The base runs first, so red is set after any value the base assigns and takes
            // precedence.
            base.Preconstructor();
            MainLedColour = OSDPColour.RED;
        }

        /// <summary>
        /// Per their descriptions, the five area-status flags only take effect when FeedbackMode is
        /// an area-state type; nothing in this class checks that.
        /// </summary>
        [Column]
        [IRCategory("Area Status Display")]
        [IRDisplayName("Show Area Status Entry Delay")]
        [IRDescription("Slow flash green. Slow Chime sound.\nThis option only works if your 'Feedback Mode' is an 'area state' type.")]
        public bool AreaStatus_Entry { get; set; }

        [Column]
        [IRCategory("Area Status Display")]
        [IRDisplayName("Show Area Status Exit Delay")]
        [IRDescription("Slow flash green. Slow Chime sound.\nThis option only works if your 'Feedback Mode' is an 'area state' type.")]
        public bool AreaStatus_Exit { get; set; }

        [Column]
        [IRCategory("Area Status Display")]
        [IRDisplayName("Show Area Status Armed / Disarmed")]
        [IRDescription("Disarmed: green / Armed: red\nThis option only works if your 'Feedback Mode' is an 'area state' type.")]
        public bool AreaStatus_Arm_disarm { get; set; }

        [Column]
        [IRCategory("Area Status Display")]
        [IRDisplayName("Show Area Status Isolated")]
        [IRDescription("Isolated. Permanent solid amber.  No sound.\nThis option only works if your 'Feedback Mode' is an 'area state' type.")]
        public bool AreaStatus_Isolated { get; set; }

        [Column]
        [IRCategory("Area Status Display")]
        [IRDisplayName("Show Area Status Had Alarm")]
        [IRDescription("Fast flash red.  Continuous alarm sound.\nThis option only works if your 'Feedback Mode' is an 'area state' type.")]
        public bool AreaStatus_Had_alarm { get; set; }


        /// <summary>
        /// Stored like the other columns, but IsPropertyVisible always returns false for it, so it
        /// is never shown.
        /// </summary>
        [Column]
        [IRCategory("LED & Speaker")]
        [IRDisplayName("Suppress DOTL Tone")]
        [IRDescription("When selected, this reader will not beep during the Door-Open-Too-Long condition.")]
        public bool Suppress_DOTL_Tone { get; set; }

        [Column]
        [IRCategory("LED & Speaker")]
        [IRDisplayName("Enable Door Forced Tone")]
        [IRDescription("When selected, this reader will beep when door state is door forced")]
        public bool Enable_Door_Forced_Tone { get; set; }

        [Column]
        [IRCategory("LED & Speaker")]
        [IRDisplayName("Led Colour")]
        [IRDescription("")]
        public OSDPColour MainLedColour { get; set; }


        [Column]
        [IRCategory("LED & Speaker")]
        [IRDisplayName("Feedback Mode")]
        [IRDescription("Visual feedback using the LED")]
        public ReaderFeedbackMode FeedbackMode { get; set; }

        [Column]
        [IRCategory("Idle Text Display Mode")]
        [IRDisplayName("Idle Text Display Mode")]
        [IRDescription("The Idle Text Display Mode to use for displaying idle text on the Reader.")]
        public ReaderIdleTextDisplayMode IdleTextDisplayMode { get; set; }

        /// <summary>
        /// Stores the referenced message by its key in LCDMessage_ID rather than as its own column
        /// values.
        /// </summary>
        [ManyToOne(ColumnName = "LCDMessage_ID")]
        [IRCategory("Idle Text Display Mode")]
        [IRDisplayName("LCD Message")]
        [IRDescription("LCD Message to use for displaying custom text. This only applies when Idle Text Display Mode is set to Custom")]
        public LCDMessage LCDMessage { get; set; }

        /// <summary>
        /// Matches exact property names, for example "LCDMessage" with IdleTextDisplayMode set to
        /// Custom returns true and any other mode returns false.
        /// </summary>
        public override bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                case "Suppress_DOTL_Tone":
                    return false;
                case "LCDMessage":
                    return IdleTextDisplayMode == ReaderIdleTextDisplayMode.Custom;
            }
            // Every name not handled above falls through to the base rule.
            return base.IsPropertyVisible(propertyName);
        }
    }
}
