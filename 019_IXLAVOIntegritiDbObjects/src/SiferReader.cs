/*
 * Describes a SIFER-type access reader as a persisted entity with one column per property, built
 * on the shared Reader base. New instances get their LED, sound, area-status, Wiegand and feedback
 * defaults in Preconstructor. The serial number is the reader's identity: it decides whether two
 * reader records refer to one physical device and is the text shown to identify the reader. The
 * reader type is fixed to Sifer, matching the TypeId attribute on the class.
 */
using IXLAVO.ORM.Mapping;
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util;
using IXLAVO.ORM;
using PostSharp.Aspects;
using IXLAVO.Util.Translation;
using System.Linq.Expressions;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
    [IntegritiValidation]
    [TypeId(ReaderHardwareType.Sifer)]
    [EntityDisplayName("SIFER Reader", "SIFER Readers")]
    [Union]
    [Serializable]
    public partial class SiferReader : Reader
    {

        #region Constructors
        public SiferReader() { }
        
        /// <summary>
        /// Runs base.Preconstructor first, so these assignments win over any the base makes to the
        /// same properties. Properties not set here keep their type defaults, so Isolated and Had
        /// Alarm display, DOTL tone suppression and the door forced tone start off.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            this.MainLedColour = DbObjects.IROSDPColour.CYAN;
            this.SmallLedColour = DbObjects.IROSDPColour.MAGENTA;
            // Volume and MaximumBrightness are bytes, so 255 is the top of their 0–255 range.
            this.Volume = 255;
            this.MaximumBrightness = 255;
            this.AreaStatus_Entry = true;
            this.AreaStatus_Exit = true;
            this.AreaStatus_Arm_disarm = true;
            this.WiegPinMode = WiegandPinMode.Moto;
            this.FeedbackMode = ReaderFeedbackMode.DoorState;
        }

        #endregion Constructors 

        #region IntegritiObject Specific

        public override ReaderHardwareType ReaderType
        {
            get { return ReaderHardwareType.Sifer; }
        }

        /// <summary>
        /// Matches only another SiferReader with an equal serial: a reader of another type returns
        /// false even with the same serial. The string comparison is ordinal and case-sensitive, so
        /// "ab12" and "AB12" differ. Two readers whose serials are both null count as the same.
        /// </summary>
        public override bool IsSamePhysicalReader(Reader lhs)
        {
            SiferReader sifer = lhs as SiferReader;

            if (sifer == null)
                return false;

            return sifer.SerialNumber == this.SerialNumber;
        }

        #endregion IntegritiObject Specific

        #region Properties

        /// <summary>
        /// Holds the identity used by IsSamePhysicalReader and UIIdentifier, and is therefore a
        /// reader's only link to its physical device.
        /// </summary>
        [Column]
        [SiferSerial]
        [IRCategory("Reader Setup")]
        [VisibilityAttribute(VisLevel.Default_WithAutoExpand)]
        [IRDescription("Serial Number of this reader")]
        [IRDisplayName("Serial Number")]
        public string SerialNumber { get; set; }

        [Column]
        [IRCategory("LED & Speaker")]
        [IRDisplayName("Volume")]
        [IRDescription("")]
        public byte Volume { get; set; }

        [Column]
        [IRCategory("LED & Speaker")]
        [IRDisplayName("Maximum Brightness")]
        [IRDescription("")]
        public byte MaximumBrightness { get; set; }

        /// <summary>
        /// Set to DoorState by default. The area-status display options below say they only take
        /// effect when this is an area-state mode.
        /// </summary>
        [Column]
        [IRCategory("LED & Speaker")]
        [IRDisplayName("Feedback Mode")]
        [IRDescription("Visual feedback is using the small LED")]
        public ReaderFeedbackMode FeedbackMode { get; set; }

        [Column]
        [IRCategory("LED & Speaker")]
        [IRDisplayName("Main Led Colour")]
        [IRDescription("")]
        public IROSDPColour MainLedColour { get; set; }

        [Column]
        [IRCategory("LED & Speaker")]
        [IRDisplayName("Small Led Colour")]
        [IRDescription("")]
        public IROSDPColour SmallLedColour { get; set; }

        //AreaStatus_Entry
        [Column]
        [IRCategory("Area Status Display")]
        [IRDisplayName("Show Area Status Entry Delay")]
        [IRDescription("Slow flash green. Slow Chime sound.\nThis option only works if your 'Feedback Mode' is an 'area state' type.")]
        public bool AreaStatus_Entry { get; set; }

        //AreaStatus_Exit
        [Column]
        [IRCategory("Area Status Display")]
        [IRDisplayName("Show Area Status Exit Delay")]
        [IRDescription("Slow flash green. Slow Chime sound.\nThis option only works if your 'Feedback Mode' is an 'area state' type.")]
        public bool AreaStatus_Exit { get; set; }

        //AreaStatus_Arm_disarm
        [Column]
        [IRCategory("Area Status Display")]
        [IRDisplayName("Show Area Status Armed / Disarmed")]
        [IRDescription("Disarmed: green / Armed: red\nThis option only works if your 'Feedback Mode' is an 'area state' type.")]
        public bool AreaStatus_Arm_disarm { get; set; }

        //AreaStatus_Isolated
        [Column]
        [IRCategory("Area Status Display")]
        [IRDisplayName("Show Area Status Isolated")]
        [IRDescription("Isolated. Permanent solid amber.  No sound.\nThis option only works if your 'Feedback Mode' is an 'area state' type.")]
        public bool AreaStatus_Isolated { get; set; }

        //AreaStatus_Had_alarm
        [Column]
        [IRCategory("Area Status Display")]
        [IRDisplayName("Show Area Status Had Alarm")]
        [IRDescription("Fast flash red.  Continuous alarm sound.\nThis option only works if your 'Feedback Mode' is an 'area state' type.")]
        public bool AreaStatus_Had_alarm { get; set; }

        //Suppress_DOTL_Tone
        [Column]
        [IRCategory("LED & Speaker")]
        [IRDisplayName("Suppress DOTL Tone")]
        [IRDescription("When selected, this reader will not beep during the Door-Open-Too-Long condition.")]
        public bool Suppress_DOTL_Tone { get; set; }

        /// <summary>
        /// Independent of Suppress_DOTL_Tone: one mutes the Door-Open-Too-Long beep, this one adds
        /// a beep for a forced door.
        /// </summary>
        [Column]
        [IRCategory("LED & Speaker")]
        [IRDisplayName("Enable Door Forced Tone")]
        [IRDescription("When selected, this reader will beep when door state is door forced")]
        public bool Enable_Door_Forced_Tone { get; set; }

        #endregion Properties

        #region External Access

        /// <summary>
        /// Returns the serial unchanged, so a reader with no serial set yields null here.
        /// </summary>
        public override string UIIdentifier()
        {
            return SerialNumber;
        }

        #endregion External Access
    }
}
