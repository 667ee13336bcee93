using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>
    /// One entry in the global settings of an integration. PropertyName doubles as the key within
    /// the collection, so renaming it detaches any stored value; IsEncrypted only flags storage,
    /// and this type holds no value itself.
    /// </summary>
    public class GlobalIntegrationSettingsDefinition
    {
        /// <summary>
        /// Name whitch will be shown on the settings page under the appropriate tab
        /// This is also used internally to identify this property within the collection
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// If false then you do not need to show it in the UI
        /// </summary>
        public bool IsEditable { get; set; }

        /// <summary>
        /// If this property should be stored ecrypted on the PC
        /// </summary>
        public bool IsEncrypted { get; set; }

        /// <summary>A new value takes effect after the server restarts (the mobile credential key).</summary>
        public bool RequiresReboot { get; set; }

        /// <summary>The plug-in's devices start again by themselves after that restart.</summary>
        public bool AutoStartOnReboot { get; set; }
    }
}
