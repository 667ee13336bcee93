using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.ORM.Query;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity.Changes;

namespace IXLAVO.Integriti.DbObjects
{
    ///<summary>
    ///Dialler configuration
    ///</summary>
    [System.Serializable]
    [Table]
    [TypeId(CommsTask.CommsTaskType.Dialler)]
    [IRDisplayName("Dialler Options")]
    public partial class DiallerCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {
        ///<summary>
        ///Select a Telephone Number or Telephone Number List to use as the primary Telephone Number in this Comms Task.
        ///</summary>
        [Composition]
        [ManyToOne(ColumnName = "Phone1_ID")]
        [IRCategory("Advanced")]
        [IRDisplayName("Telephone number 1")]
        [IRDescription("Select a Telephone Number or Telephone Number List to use as the primary Telephone Number in this Comms Task.")]
        public TelephoneQPair QualifiedPhoneNumber1 { get; set; }

        ///<summary>
        ///Select a Telephone Number or Telephone Number List to use as the secondary Telephone Number in this Comms Task.
        ///</summary>
        [Composition]
        [ManyToOne(ColumnName = "Phone2_ID")]
        [IRCategory("Advanced")]
        [IRDisplayName("Telephone number 2")]
        [IRDescription("Select a Telephone Number or Telephone Number List to use as the secondary Telephone Number in this Comms Task.")]
        public TelephoneQPair QualifiedPhoneNumber2 { get; set; }

        ///<summary>
        ///Selects Pulse (“decadic”) dial when dialling, rather than tone (DTMF) dialing.
        ///</summary>
        [IRCategory("Advanced")]
        [IRDisplayName("Dial Decadic")]
        [Column]
        [IRDescription("Selects Pulse (“decadic”) dial when dialling, rather than tone (DTMF) dialing.")]
        public bool DialDecadic { get; set; }

        ///<summary>
        ///Selects Dumb dialling.  Normally the Comms Task will monitor the line for line faults, dial-tone, busy etc. and make dialling decisions accordingly.  When Dumb dialling is selected, the Comms Task does not make “smart” decisions based on sensed tones.   All tones sensed and dialer progress are still recorded to review.
        ///</summary>
        [IRCategory("Advanced")]
        [IRDisplayName("Dumb Dial")]
        [Column]
        [IRDescription("Selects Dumb dialling.  Normally the Comms Task will monitor the line for line faults, dial-tone, busy etc. and make dialling decisions accordingly.  When Dumb dialling is selected, the Comms Task does not make “smart” decisions based on sensed tones.   All tones sensed and dialer progress are still recorded to review.")]
        public bool DumbDial { get; set; }

        ///<summary>
        ///This option forces the Comms Task to wait 60 seconds between any redial attempt.
        ///</summary>
        [IRCategory("Advanced")]
        [IRDisplayName("Long Pace Dial")]
        [Column]
        [IRDescription("This option forces the Comms Task to wait 60 seconds between any redial attempt.")]
        public bool DialLongPace { get; set; }

        ///<summary>
        ///If required, program the time the task will wait for an initial handshake after dialling the Central Station.
        ///</summary>
        [IRCategory("Advanced")]
        [IRDisplayName("Handshake Wait Time (ms)")]
        [Column]
        [IRDescription("If required, program the time the task will wait for an initial handshake after dialling the Central Station.")]
        public ushort HandshakeWaitTimeMS { get; set; }

        ///<summary>
        ///The amount of time in ms that the panel will wait for the receiver to acknowledge an alarm.
        ///</summary>
        [IRCategory("Advanced")]
        [IRDisplayName("Acknowledgement Wait Time (ms)")]
        [Column]
        [IRDescription("The amount of time in ms that the panel will wait for the receiver to acknowledge an alarm.")]
        public ushort AckWaitTimeMS { get; set; }


        ///<summary>
        ///Select an Input to be used to indicate dialler failure. 
        ///An unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the “Ignore Physical” option enabled.
        ///</summary>
        [ManyToOne(ColumnName = "FailInput_ID")]
        [IRDisplayName("Fail Input")]
        [IRDescription("Select an Input to be used to indicate dialler failure. \r\nAn unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the “Ignore Physical” option enabled.")]
        public Input FailInput { get; set; }

        ///<summary>
        ///Select an Input to be used to indicate that status of the Backup Comms Task. 
        ///An unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the “Ignore Physical” option enabled.
        ///</summary>
        [IRDisplayName("Backup Input")]
        [ManyToOne(ColumnName = "BackupInput_ID")]
        [IRDescription("Select an Input to be used to indicate that status of the Backup Comms Task. \r\nAn unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the “Ignore Physical” option enabled.")]
        public Input BackupInput { get; set; }

        ///<summary>
        ///Select the Line Seize Action. 
        ///The selected Entity will be controlled when the line is seized / unseized.
        ///</summary>
        [IRCategory("Advanced")]
        [IRDisplayName("Seize Action")]
        [ManyToOne(ColumnName = "SeizeAction_ID")]
        [Composition]
        [IRDescription("Select the Line Seize Action. \r\nThe selected Entity will be controlled when the line is seized / unseized.")]
        public Action SeizeAction { get; set; }

        ///<summary>
        ///Select the Comms Pass Action. 
        ///The selected Entity will be controlled when the dialler successfully sends a report to the Central Station.
        ///</summary>
        [IRCategory("Advanced")]
        [IRDisplayName("Pass Action")]
        [ManyToOne(ColumnName = "PassAction_ID")]
        [Composition]
        [IRDescription("Select the Comms Pass Action. \r\nThe selected Entity will be controlled when the dialler successfully sends a report to the Central Station.")]
        public Action PassAction { get; set; }
    }
}
