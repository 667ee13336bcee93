using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.SharedTypes.SupportData
{
    /// <summary>One custom enhancement of the system in the support data.</summary>
    public class SupportDataCustomEnhancementInfo
    {
        public SupportDataCustomEnhancementInfo()
        {
        }

        public SupportDataCustomEnhancementInfo(CustomEnhancement enhancement)
        {
            ID = enhancement.ID.ToString();
            Name = enhancement.Name;
            TriggerType = enhancement.TriggerType.ToString();
            Status = enhancement.Status.ToString();
            Disabled = enhancement.Disabled;
        }

        public string ID { get; set; }
        public string Name { get; set; }
        public string TriggerType { get; set; }
        public string Status { get; set; }
        public bool Disabled { get; set; }
    }
}
