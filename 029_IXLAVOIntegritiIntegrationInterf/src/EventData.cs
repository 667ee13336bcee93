using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// An event that a plugin raises for Integriti to record as a review (IHostInterface.RaiseEvent).
    /// </summary>
    public partial class EventData
    {
        public EventData(string message, DeviceInfo device, DeviceInfo parentDevice, Transitions transition, Levels level, DateTimeOffset dateTimeGenerated)
            : this(message, device, parentDevice, transition, level, dateTimeGenerated, null)
        {
        }

        public EventData(string message, DeviceInfo device, DeviceInfo parentDevice, Transitions transition, Levels level, DateTimeOffset dateTimeGenerated, EventSnapshot snapshot)
        {
            Message = message;
            Device = device;
            ParentDevice = parentDevice;
            Transition = transition;
            Level = level;
            DateTimeGenerated = dateTimeGenerated;
            Snapshot = snapshot;
        }

        public string Message { get; set; }
        public DeviceInfo Device { get; set; }
        public DeviceInfo ParentDevice { get; set; }
        public Transitions Transition { get; set; }
        public Levels Level { get; set; }
        public DateTimeOffset DateTimeGenerated { get; set; }
        public EventSnapshot Snapshot { get; set; }

        /// <summary>
        /// The review transition number of the event.
        /// </summary>
        public int EventCode => (int)Transition;

        /// <summary>
        /// The devices the event names: the device first, then its parent.
        /// </summary>
        public List<DeviceInfo> DetailInfo
        {
            get
            {
                var devices = new List<DeviceInfo>();
                if (Device != null) devices.Add(Device);
                if (ParentDevice != null) devices.Add(ParentDevice);
                return devices;
            }
        }

        /// <summary>
        /// The Integriti user the event concerns, 0 if none.
        /// </summary>
        public long UserID { get; set; }

        /// <summary>
        /// The Integriti id of the device the event concerns when no device is given, Guid.Empty if none.
        /// </summary>
        public Guid DeviceId { get; set; }

        public object Object1 { get; set; }
        public object Object2 { get; set; }
        public long Associate1 { get; set; }
        public long Associate2 { get; set; }
        public long Associate3 { get; set; }
        public long Associate4 { get; set; }
        public long Associate5 { get; set; }
        public bool ContainsUserStateChange { get; set; }

        // What the lock plug-in (077) tells of its events: the lock system's id of the event, its
        // reference number, and the Integriti door a granted access concerns (its area: AreaID).
        public string PersistentId { get; set; }
        public string UserDefinedField1 { get; set; }
        public long DoorId { get; set; }

        // Name that plugins use for the same value.
        public Transitions EventTransition { get => Transition; set => Transition = value; }
        public long UserId { get => UserID; set => UserID = value; }
    }

    /// <summary>
    /// An image taken by a camera when an event happened, sent along with the event.
    /// </summary>
    public class EventSnapshot
    {
        public EventSnapshot()
        {
        }

        public byte[] ImageData { get; set; }

        /// <summary>
        /// The image format as a file extension, e.g. ".jpg".
        /// </summary>
        public string FileExtension { get; set; }

        public DateTimeOffset SnapshotTime { get; set; }

        public byte[] GetEventSnapshotImageData()
        {
            return ImageData;
        }
    }
}
