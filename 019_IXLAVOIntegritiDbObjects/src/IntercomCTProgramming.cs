/*
 * Defines the stored programming record for an intercom communications task, mapped to a table and
 * tagged with the intercom task type. It holds a composed serial-port record, an intercom type, an
 * online input reference and a list of per-call-location door and lift mappings that is deleted
 * with its parent. It also holds three durations. Each duration is stored as a long tick-count
 * column and shown through a TimeSpan property for the editor, so both views read and write one
 * backing value. Preconstructor fills in the serial record and the mapping list so that a new
 * record starts with both populated.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM;
    using IXLAVO.ORM.Entity;
    using IXLAVO.ORM.Entity.Changes;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;
    using PostSharp.Aspects;
    using PostSharp.Aspects.Configuration;
    using PostSharp.Reflection;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using static IXLAVO.Integriti.DbObjects.CommsTask;
    [Table, TypeId(CommsTaskType.Intercom)]
    public partial class IntercomCTProgramming : CommsTaskProgramming
    {
        #region Properties
        /// <summary>
        /// Because this is a composition, Preconstructor gives every new record its own Rs232
        /// instance rather than leaving it null.
        /// </summary>
        [IRCategory("Connectivity"), IRDisplayName("RS-232 Serial Interface"), IRDescription("Select the Port that the Modem is connected to."), ManyToOne(ColumnName = "SerialInterface_ID"), Composition, VisibilityAttribute(VisLevel.Default_WithAutoExpand)]
        public Rs232 Rs232
        {
            get;
            set;
        }
        [Column, IRCategory("Options"), IRDisplayName("Intercom Type"), IRDescription("Selects the type of Intercom to be connected.")]
        public IntercomType IntercomType
        {
            get;
            set;
        }
        [IRCategory("Door / Lift Options"), IRDisplayName("Door / Lift Mappings"), IRDescription("Each Intercom Call Location can be mapped to a Door and/or up to 4 Lifts to allow the nominated Door to be temporarily unlocked and/or the nominated Lift/s to be temporarily De-secured.  The Unlock and Desecure times are programmable."), VisibilityAttribute(VisLevel.Default_WithAutoExpand), TypeConverter(typeof(ListConverter)), OneToMany(ColumnName = "IntercomMappings_ID", CascadeDelete = CascadeType.Cascade), Composition]
        public List<IntercomLiftDoorMapping> Mappings
        {
            get;
            set;
        }
        /// <summary>
        /// This is the stored column behind DoorTime; DoorTime's PersistedProperty names it by
        /// string, so renaming this property means changing that string too.
        /// </summary>
        [Column]
        public long DoorTimeTicks
        {
            get;
            set;
        }
        [PersistedProperty("DoorTimeTicks"), IRCategory("Door / Lift Options"), IRDisplayName("Door Time"), IRDescription("Time the door will be unlocked for. (0 means use the door's time)"), TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535 * 1000, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        public TimeSpan DoorTime
        {
            get
            {
                // The conversion round-trips exactly through Ticks. For example, 90 seconds is
                // stored as 900,000,000 ticks and read back as 00:01:30.
                return TimeSpan.FromTicks(DoorTimeTicks);
            }
            set
            {
                DoorTimeTicks = value.Ticks;
            }
        }
        [Column]
        public long FloorTimeTicks
        {
            get;
            set;
        }
        /// <summary>
        /// This property uses the same tick wrapping as DoorTime, but the editor caps it at 255
        /// seconds, which is 4 min 15 s and fits the minutes-and-seconds mask.
        /// </summary>
        [PersistedProperty("FloorTimeTicks"), IRCategory("Door / Lift Options"), IRDisplayName("Floor Time"), IRDescription("Time the Floor(s) will be unsecured for. (0 means use the Floor's time)"), TimeEditor(MinimumValueMS = 0, MaximumValueMS = 255 * 1000, EditMask = "m 'mins' ss 'secs'")]
        public TimeSpan FloorTime
        {
            get
            {
                return TimeSpan.FromTicks(FloorTimeTicks);
            }
            set
            {
                FloorTimeTicks = value.Ticks;
            }
        }
        [Column]
        public long HeartbeatTimeoutTicks
        {
            get;
            set;
        }
        /// <summary>
        /// This property follows the same wrapper pattern, with an editor range of 0 to 65535
        /// seconds like DoorTime.
        /// </summary>
        [PersistedProperty("HeartbeatTimeoutTicks"), IRCategory("Door / Lift Options"), IRDisplayName("Heartbeat Time"), IRDescription(""), TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535 * 1000, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        public TimeSpan HeartbeatTimeout
        {
            get
            {
                return TimeSpan.FromTicks(HeartbeatTimeoutTicks);
            }
            set
            {
                HeartbeatTimeoutTicks = value.Ticks;
            }
        }
        [IRDisplayName("Online Input"), IRDescription("Select an Input to be used to indicate the status of the intercom communications. \r\nAn unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the “Ignore Physical” option enabled."), ManyToOne(ColumnName = "OnlineInput_ID")]
        public Input OnlineInput
        {
            get;
            set;
        }
        #endregion Properties
        #region Construction
        public IntercomCTProgramming() : 
                base()
        {
        }
        protected override void Preconstructor()
        {
            // The base step runs before this class assigns its own members.
            base.Preconstructor();
            Rs232 = new Rs232();
            // Create 32 records initially for the Call Locations
            Mappings = new List<IntercomLiftDoorMapping>();
            for (byte i = 0; i < 32; i++)
            {
                IntercomLiftDoorMapping call = new IntercomLiftDoorMapping();
                // Call locations are numbered from one, so the loop index 0 to 31 becomes
                // locations 1 to 32.
                call.CallLocation = (byte)(i + 1);
                Mappings.Add(call);
            }
        }
        public override CommsTaskType Type
        {
            get
            {
                // This returns the same value given in the class's TypeId attribute, so the two
                // should stay in step.
                return CommsTaskType.Intercom;
            }
        }
        #endregion Construction
    }
}
