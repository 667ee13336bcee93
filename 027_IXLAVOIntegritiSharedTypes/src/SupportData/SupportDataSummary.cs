using System.Collections.Generic;

namespace IXLAVO.Integriti.SharedTypes.SupportData
{
    /// <summary>The support data the server gathers; the client adds its own part before saving.</summary>
    public class SupportDataSummary
    {
        public string IssueDescription { get; set; }
        public SupportDataSystemInfo ClientSystemInfo { get; set; }
        public List<string> InstalledPluginsServer { get; set; }
        public List<string> InstalledPluginsClient { get; set; }
    }
}
