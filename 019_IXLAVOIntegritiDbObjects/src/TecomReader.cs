/*
 * Models a Tecom reader, which is addressed by its LAN Address, the inherited reader number shown
 * under a new label. It adds stored settings for LED feedback and for two area-status indications.
 * The area-status flags only take effect when the feedback mode is an area-state type.
 */
using System;
using IXLAVO.Util;
using IXLAVO.ORM;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;




namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [EntityDisplayName("Tecom Reader", "Tecom Readers")]
    [TypeId(ReaderHardwareType.Tecom)]
    [Union]
    public partial class TecomReader : NumberedReaderBase
    {
        public TecomReader()
        {
       
        }

        public override ReaderHardwareType ReaderType
        {
            get { return ReaderHardwareType.Tecom; }
        }

        /// <summary>
        /// Hides the base property only to attach Tecom labels and descriptions. Get and set pass
        /// straight through to base.ReaderNumber, so storage is unchanged.
        /// </summary>
        [IRCategory("Reader Setup")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("The 'LAN Address' of this reader in the Tecom LAN")]
        [IRDisplayName("LAN Address")]
        public new int ReaderNumber
        {
            get { return base.ReaderNumber; }
            set { base.ReaderNumber = value; }
        }


        /// <summary>
        /// This stored choice controls how the LED gives visual feedback. It also decides whether
        /// the two area-status flags below have any effect.
        /// </summary>
        [Column]
        [IRDisplayName("Feedback Mode")]
        [IRCategory("LED & Speaker")]
        [IRDescription("Visual feedback using the LED")]
        public ReaderFeedbackMode_Tecom FeedbackMode
        {
            get;
            set;
        }


        /// <summary>
        /// When set, an isolated area shows as solid amber with no sound. This works only if
        /// FeedbackMode is an area-state type.
        /// </summary>
        [IRCategory("Area Status Display")]
        [Column]
        [IRDisplayName("Show Area Status Isolated")]
        [IRDescription("Isolated. Permanent solid amber.  No sound.\nThis option only works if your 'Feedback Mode' is an 'area state' type.")]
        public bool AreaStatus_Isolated
        {
            get;
            set;
        }



        /// <summary>
        /// When set, an area that had an alarm shows as fast-flashing red with a continuous sound.
        /// This works only if FeedbackMode is an area-state type.
        /// </summary>
        [Column]
        [IRCategory("Area Status Display")]
        [IRDisplayName("Show Area Status Had Alarm")]
        [IRDescription("Fast flash red.  Continuous alarm sound.\nThis option only works if your 'Feedback Mode' is an 'area state' type.")]
        public bool AreaStatus_Had_alarm
        {
            get;
            set;
        }

        public override string UIIdentifier()
        {
            // LAN address 7 gives "LAN Address: 7".
            return String.Format("LAN Address: {0}", ReaderNumber);
        }
    };
}
