using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.LegacyData.AttributeDetails;

namespace IXLAVO.Integriti.Integration.LegacyData
{
    /// <summary>
    /// Describes a legacy Insight recorder plugin together with the attribute schema its devices
    /// are edited with in ctlEditInsightRecorderAttributes.
    /// </summary>
    public class InsightEditingPluginDescription : IPluginDescription
    {
        private readonly List<CCTVAttributeDetail> attributes;

        public InsightEditingPluginDescription(Guid pluginId, string pluginName, IEnumerable<CCTVAttributeDetail> attributes)
        {
            PluginId = pluginId;
            PluginName = pluginName;
            this.attributes = new List<CCTVAttributeDetail>(attributes);
        }

        public Guid PluginId { get; }

        public string PluginName { get; }

        public IEnumerable<CCTVAttributeDetail> GetAttributes()
        {
            return attributes;
        }

        public void Initialize(IHostInterface hostInterface) { }

        public void Unload() { }

        public DeviceType RetrieveNewDeviceType()
        {
            return DeviceType.Recorder;
        }

        public Type RetrieveEditorType(DeviceInfo context)
        {
            return typeof(ctlEditInsightRecorderAttributes);
        }

        public string SerializePluginObject(object data)
        {
            return "";
        }

        public IDeviceConnection CreateDeviceConnection(DeviceInfo deviceInfo)
        {
            return null;
        }

        public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo)
        {
            return null;
        }
    }
}
