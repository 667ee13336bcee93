/*
 * Maps a table of seventeen boolean pin flags for comms tasks onto a class derived from
 * ControllerFlagsBase, with each flag stored in its own column. The ORM finds the class through
 * the Table attribute and each flag through Column. IRDisplayName, and IRDescription for two
 * flags, supply the text shown for a flag.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Only a parameterless constructor is declared, so a new instance starts with every pin flag
    /// false, the default for bool.
    /// </summary>
    [Table]
    public class CommsTaskPinMap : ControllerFlagsBase
    {
        #region Constructors
        /// <summary>
        /// The default constructor, this should be used when creating new items
        /// </summary>
        public CommsTaskPinMap() : base()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each display name ends in a one-letter code in parentheses. Five pairs of codes differ
        /// only by case (F/f, H/h, I/i, S/s, A/a), so case alone tells FirePin's F from FaultPin's
        /// f.
        /// </summary>
        [Column]
        [IRDisplayName("Fire Pin (F)")]
        public bool FirePin { get; set; }

        [Column]
        [IRDisplayName("Holdup Pin (h)")]
        public bool HoldupPin { get; set; }

        [Column]
        [IRDisplayName("Intruder Pin (I)")]
        public bool IntruderPin { get; set; }

        [IRDisplayName("Open Pin (O)")]
        [Column]
        public bool OpenPin { get; set; }

        [IRDisplayName("Isolate Pin (i)")]
        [Column]
        public bool IsolatePin { get; set; }

        [IRDisplayName("Fault Pin (f)")]
        [Column]
        public bool FaultPin { get; set; }

        [Column]
        [IRDisplayName("Confirm Intruder Pin (C)")]
        public bool ConfirmIntruderPin { get; set; }

        [Column]
        [IRDisplayName("Confirm Holdup Pin (H)")]
        public bool ConfirmHoldupPin { get; set; }

        [IRDisplayName("Power Pin (p)")]
        [Column]
        public bool PowerPin { get; set; }

        [IRDisplayName("Tamper Pin (T)")]
        [Column]
        public bool TamperPin { get; set; }

        [IRDisplayName("Jam Pin (J)")]
        [Column]
        public bool JamPin { get; set; }

        [IRDisplayName("Battery Pin (B)")]
        [Column]
        public bool BattPin { get; set; }

        [IRDisplayName("Mask Pin (M)")]
        [Column]
        public bool MaskPin { get; set; }

        [IRDisplayName("Soak Fail Pin (S)")]
        [Column]
        public bool SoakFailPin { get; set; }

        [IRDisplayName("Soaking Pin (s)")]
        [Column]
        public bool SoakingPin { get; set; }

        /// <summary>
        /// Only the two ATS flags carry an IRDescription, which gives the expanded name alongside
        /// the short display text.
        /// </summary>
        [IRDescription("Primary Alarm Transmission System Pin")]
        [IRDisplayName("Primary ATS Pin (A)")]
        [Column]
        public bool PrimaryAtsPin { get; set; }

        [Column]
        [IRDisplayName("Secondary ATS Pin (a)")]
        [IRDescription("Secondary Alarm Transmission System Pin")]
        public bool SecondaryAtsPin { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Override ToString
        /// </summary>
        /// <returns>The string</returns>
        public override string ToString()
        {
            // Returns an empty string rather than the default type name or a summary of the flags.
            return string.Empty;
        }
        #endregion
    }
}
