using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>
    /// Used to create settings that are not specific to any one connection,
    /// but are instead shared by all connections of the given type
    /// </summary>
    public interface IHasGlobalIntegrationSettings
    {
        /// <summary>
        /// Definitions of the settings shared by every connection of this type, as opposed to
        /// per-connection configuration.
        /// </summary>
        List<GlobalIntegrationSettingsDefinition> GetGlobalIntegrationSettingDefinitions();
        /// <summary>
        /// Values used for the shared settings before any have been stored. Keys are expected to
        /// match the setting definitions.
        /// </summary>
        Dictionary<string, string> DefaultGlobalIntegrationSettingValues();
        /// <summary>
        ///  Send settings to the driver from the database
        /// </summary>
        void SetGlobalIntegrationSettings(Dictionary<string, string> propertyKeyValuePairs);
    }
}
