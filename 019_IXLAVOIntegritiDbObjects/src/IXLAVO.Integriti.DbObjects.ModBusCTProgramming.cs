/*
 * Holds the stored settings of a ModBus comms task: network address and port, the input raised
 * when the link drops, an owned RS-232 serial interface, two timing values and the master/slave
 * mode. The attributes map each setting to a database column and tell the property editor how to
 * label, group and bound it. The two timings are stored as raw tick counts, and TimeSpan wrappers
 * convert to and from them. Preconstructor runs the base setup first, then gives every new
 * instance its own Rs232 object.
 */
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// The TypeId value matches what the Type property returns, so both identify the same comms
    /// task kind.
    /// </summary>
    [Table, TypeId(CommsTask.CommsTaskType.ModBus)]
    public class ModBusCTProgramming : CommsTaskProgramming
    {
        [Column]
        [IRDisplayName("IP Address")]
        [IpAddress]
        [IRDescription("View or Enter the IP Address of the ModBus system.")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Configuration")]
        public string IPAddress { get; set; }

        [IRDisplayName("Port")]
        [IRDescription("View or Enter the Server TCP Port Number of the ModBus system.")]
        [Column]
        [IRCategory("Configuration")]
        public ushort Port { get; set; }

        [IRDescription("Input to alarm when not online")]
        [IRDisplayName("Online Input")]
        [ManyToOne(ColumnName = "OnlineInput_ID")]
        [IRCategory("Configuration")]
        public Input OnlineInput { get; set; }

        [IRDescription("Select the Port that the Modem is connected to.")]
        [ManyToOne(ColumnName = "SerialInterface_ID"), Composition]
        [IRCategory("Configuration")]
        [IRDisplayName("RS-232 Serial Interface")]
        public Rs232 Rs232 { get; set; }

        public ModBusCTProgramming()
        {
        }

        public override CommsTask.CommsTaskType Type
        {
            get { return CommsTask.CommsTaskType.ModBus; }
        }

        /// <summary>
        /// Runs the base setup before anything else, then creates the Rs232 so it is not null on a
        /// new object; Composition marks it as owned by this task.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();

            Rs232 = new Rs232();
        }

        /// <summary>
        /// The tick count is the stored value; PollTime only wraps it, so setting PollTime to 1.5
        /// seconds stores 15,000,000 ticks.
        /// </summary>
        [Column]
        public long PollTimeTicks { get; set; }
        /// <summary>
        /// The editor's upper bound is 65535 * 100 = 6,553,500 ms, about 1 h 49 min 13.5 s.
        /// </summary>
        [IRDescription("Sets the maximum time allowed between received packets before" +
                           " the Comms Task considers the link to have failed and triggers the 'Online Input'.")]
        [PersistedProperty(nameof(PollTimeTicks))]
        [IRDisplayName("Poll Time")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535 * 100, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        [IRCategory("Configuration")]
        public TimeSpan PollTime
        {
            get
            {
                return TimeSpan.FromTicks(PollTimeTicks);
            }
            set
            {
                PollTimeTicks = value.Ticks;
            }
        }

        /// <summary>
        /// This is stored the same way as PollTimeTicks: SlaveTimeOut reads and writes this tick
        /// count.
        /// </summary>
        [Column]
        public long SlaveTimeOutTicks { get; set; }
        [IRDisplayName("Slave Timeout")]
        [PersistedProperty(nameof(SlaveTimeOutTicks))]
        [IRDescription("Triggers the  online input, and disconnect TCP if no message is received within this time")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535 * 100, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        [IRCategory("Configuration")]
        public TimeSpan SlaveTimeOut
        {
            get
            {
                return TimeSpan.FromTicks(SlaveTimeOutTicks);
            }
            set
            {
                SlaveTimeOutTicks = value.Ticks;
            }
        }
        
        /// <summary>
        /// The chosen CommsMode enum member is persisted in its own column.
        /// </summary>
        [IRCategory("Configuration")]
        [Column]
        [IRDisplayName("Comms Mode")]
        [IRDescription("")]
        public CommsMode CommMode { get; set; }
        
        /// <summary>
        /// The type converter shows each member's IRDescription text, such as "TCP Master", in the
        /// editor.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum CommsMode
        {
            [IRDescription("Rtu Master")]
            RtuMaster,
            [IRDescription("Rtu Slave")]
            RtuSlave,
            [IRDescription("TCP Master")]
            TcpMaster,
            [IRDescription("TCP Slave")]
            TcpSlave
        }
    }
}
