using IXLAVO.Integration.Util;
using System;

namespace AzureADPlugin
{
    public class AzureSystemData
    {
        /// <summary>
        /// Starts with an empty map so callers can add entries without a null check.
        /// </summary>
        public AzureSystemData() => this.AzureGroupNameToIDMap = new XmlDictionary<Guid, string>();
        public AzureDeviceData DeviceData { get; set; }
        /// <summary>
        /// Keyed by group GUID with the name as value.
        /// </summary>
        public XmlDictionary<Guid, string> AzureGroupNameToIDMap { get; set; }

        /// <summary>Takes the edited settings; the group map stays as it is.</summary>
        public void EditingSettings(AzureDeviceData deviceData) => DeviceData = deviceData;
    }
}
