using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.SharedTypes.SupportData
{
    /// <summary>One integration of the system in the support data: an integrated device or a communication service.</summary>
    public class SupportDataIntegrationInfo
    {
        public SupportDataIntegrationInfo()
        {
        }

        public SupportDataIntegrationInfo(IntegratedDevice device)
        {
            ID = device.ID.ToString();
            Name = device.Name;
            IntegrationType = device.GetType().Name;
            Plugin = device.PluginNameAndVersion;
            Status = device.Status?.ToString();
        }

        public SupportDataIntegrationInfo(CommunicationService service)
        {
            ID = service.ID.ToString();
            Name = service.Name;
            IntegrationType = service.HandlerType.ToString();
            Status = service.Status?.ToString();
        }

        public string ID { get; set; }
        public string Name { get; set; }
        public string IntegrationType { get; set; }
        public string Plugin { get; set; }
        public string Status { get; set; }
    }
}
