/*
 * Pairs a plugin name with an AttributeDetails instance; both start as null until assigned.
 */
using IXLAVO.Integriti.Integration.LegacyData.AttributeDetails;

namespace IXLAVO.Integriti.Integration.LegacyData
{
    public class PluginData
    {
        /// <summary>
        /// Fully qualified because, inside LegacyData, a bare AttributeDetails resolves to the
        /// namespace, not the class.
        /// </summary>
        private AttributeDetails.AttributeDetails _details;
        private string _pluginName;

        public AttributeDetails.AttributeDetails Details
        {
            get => _details;
            set => _details = value;
        }

        public string PluginName
        {
            get => _pluginName;
            set => _pluginName = value;
        }
    }
}
