/*
 * Holds the persisted dialler options of a comms task: reporting flags, call limits, timing, the
 * inputs that signal online, failure and backup states, two qualified phone numbers and a seize
 * action. Each property is tagged for data-contract serialization and ORM column mapping, and
 * carries a display name, several with %{...} translation markers.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using IXLAVO.ORM.Mapping;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [IRDisplayName("Dialler Options")]
    [Table]
    [TypeId(CommsTask.CommsTaskType.Dialler)]
    public partial class DiallerCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {
        [DataMember]
        [IRDisplayName("%{SIA Brief Text}")]
        [DefaultValue(false)]
        [Column]
        public virtual bool SiaBriefText { get; set; }

        [DataMember]
        [IRDisplayName("%{Review Filter}")]
        [DefaultValue(CTReviewFilter.AllTransmissionsReview)]
        [Column]
        public virtual CTReviewFilter ReviewFilter { get; set; }

        /// <summary>
        /// Stored as a raw long; DefaultValue only records the default as metadata and does not
        /// assign it.
        /// </summary>
        [DataMember]
        [IRDisplayName("%{Delayed Report}")]
        [DefaultValue(0)]
        [Column]
        public virtual long DelayReportTicks { get; set; }

        [DataMember]
        [IRDisplayName("%{Lookahead DSC}")]
        [DefaultValue(false)]
        [Column]
        public virtual bool LookAhead { get; set; }

        [DataMember]
        [IRDisplayName("%{Use general O/C transmissions?}")]
        [DefaultValue(true)]
        [Column]
        public virtual bool GeneralOC { get; set; }

        [DataMember]
        [IRDisplayName("%{Continue to log historic messages}")]
        [DefaultValue(false)]
        [Column]
        public virtual bool XmitHistoric { get; set; }
        /// <summary>
        /// A ushort limits the timeout to 0–65535 ms, so about 65.5 seconds at most; the recorded
        /// default is 4500 ms.
        /// </summary>
        [DataMember]
        [IRDisplayName("Online Timeout ms")]
        [DefaultValue( (ushort)4500)]
        [Column]
        public virtual ushort MaxOnlineTimeMS { get; set; }

        [DataMember]
        [IRDisplayName("%{Max Events Per Call}")]
        [DefaultValue((ushort)0)]
        [Column]
        public virtual ushort MaxEventsPerCall { get; set; }

        /// <summary>
        /// A byte caps attempts at 255.
        /// </summary>
        [DataMember]
        [IRDisplayName("%{Max Dial Attempts}")]
        [DefaultValue(3)]
        [Column]
        public virtual byte MaxDialAttempts { get; set; }

        /// <summary>
        /// The display name joins the translation marker and the literal into one compile-time
        /// constant, so the attribute argument stays valid.
        /// </summary>
        [DataMember]
        [IRDisplayName("%{Signifier for ARC is online.}" + "Online")]
        [Column]
        public virtual Input OnlineInput { get; set; }

        [DataMember]
        [IRDisplayName("%{Signifier for ARC Failure}" + "General Call Failed")]
        [Column]
        public virtual Input FailInput { get; set; }

        [DataMember]
        [IRDisplayName("%{Input for signalling a failover to the backup ARC.}" + "Backup Call")]
        [Column]
        public virtual Input BackupInput { get; set; }

        /// <summary>
        /// Phone 1 and Phone 2 are held as separate columns rather than a collection.
        /// </summary>
        [DataMember]
        [IRDisplayName("%{Phone 1}")]
        [Column]
        public virtual TelephoneQPair QualifiedPhoneNumber1 { get; set; }

        [DataMember]
        [IRDisplayName("%{Phone 2}")]
        [Column]
        public virtual TelephoneQPair QualifiedPhoneNumber2 { get; set; }

        [DataMember]
        [IRDisplayName("Seize")]
        [Column]
        public virtual Action SeizeAction { get; set; }
    }
}
