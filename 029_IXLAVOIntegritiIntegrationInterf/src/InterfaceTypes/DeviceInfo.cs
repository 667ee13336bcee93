using System;

namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    /// <summary>
    /// Describes one integrated device as the host hands it to a plugin: its Integriti id, the id
    /// the third-party system knows it by, its name, type, serialised attributes and parent.
    /// </summary>
    public partial class DeviceInfo
    {
        public DeviceInfo()
        {
        }

        /// <summary>
        /// The id of the device inside Integriti.
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// The id the third-party system gives the device (a number or a string).
        /// </summary>
        public object Id { get; set; }

        public string Name { get; set; }

        public DeviceType DeviceType { get; set; }

        /// <summary>
        /// The device's settings, serialised by the plugin (see IPluginDescription.SerializePluginObject).
        /// </summary>
        public string Attributes { get; set; }

        public DeviceInfo ParentDevice { get; set; }

        // Names that plugins use for the same values.
        public DeviceType Type { get => DeviceType; set => DeviceType = value; }
        public Guid DeviceId { get => ID; set => ID = value; }
        public Guid Guid { get => ID; set => ID = value; }
        public Guid UID { get => ID; set => ID = value; }
        public DeviceInfo Parent { get => ParentDevice; set => ParentDevice = value; }
        public object EndpointId { get => Id; set => Id = value; }
        public Guid UniqueId { get => ID; set => ID = value; }
        public string InUseName => Name;
        public Guid GetDeviceKey() => ID;
        [System.Xml.Serialization.XmlIgnore]
        public string SerialisedDeviceData { get => Attributes; set => Attributes = value; }
        public string CommunicationsSettings { get => Attributes; set => Attributes = value; }
        public string FullName { get => Name; set => Name = value; }
        public Guid ObjectID { get => ID; set => ID = value; }

        // What the plugin reports about the device, which the server copies onto its stored device
        // (IntegrationBridge.UpdateChildDevice / DoRefreshDevice); null where the plugin says nothing.
        public string Description { get; set; }
        public string DeviceDescription { get; set; }
        public bool SupportsPersistedConnectionMode { get; set; }
        public bool? AutoDoorStrike { get; set; }
        public bool? IsLock { get; set; }

        /// <summary>
        /// The keyname of each Integriti custom field the device uses, by custom field id.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.Dictionary<int, string> CustomFieldIdToKeyname { get; } = new System.Collections.Generic.Dictionary<int, string>();

        /// <summary>
        /// The devices under this one (a system's endpoints), each with this device as its parent.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.List<DeviceInfo> ChildDevices { get; set; } = new System.Collections.Generic.List<DeviceInfo>();

        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.List<DeviceInfo> Children { get => ChildDevices; set => ChildDevices = value; }

        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.List<DeviceInfo> ChildrenDevices { get => ChildDevices; set => ChildDevices = value; }

        /// <summary>
        /// The ids (natural keys) of the Integriti entities the device is associated with.
        /// </summary>
        public System.Collections.Generic.List<long> EntityIds { get; set; } = new System.Collections.Generic.List<long>();

        public DeviceType RetrieveDeviceType()
        {
            return DeviceType;
        }

        public DeviceType GetDeviceType() => RetrieveDeviceType();

        public string RetrieveName()
        {
            return Name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
