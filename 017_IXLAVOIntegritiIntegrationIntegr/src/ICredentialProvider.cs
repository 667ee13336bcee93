using System;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>
    /// Be very careful about changing anything this interface.  There is a bytes bit of inheritance with this interface
    /// and it will cause all sorts of problems to backwards compatibility if it is changed.
    /// </summary>
    public interface ICredentialProvider : Interface.IPluginDescription
    {
        string PluginDisplayName { get; }

        /// <summary>
        /// Returns a type rather than an instance, so the host creates the editor itself.
        /// </summary>
        Type RetrieveCredentialEditorType();

        int FeatureType { get; }

        /// <summary>
        /// Compared by the host against its own version before the plug-in is loaded.
        /// </summary>
        int RequiredIntegritiVersion { get; }

        object RetrieveIntegrationIcon();
    }
}
