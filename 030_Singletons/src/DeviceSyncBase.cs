using IXLAVO.Integriti.Integration.Interface;

namespace Singletons
{
    /// <summary>
    /// Base of the server's per-device synchronisers (030's ThirdPartyDeviceSync): the loaded
    /// plug-in of the device, which the synchroniser asks for the sync interfaces it implements
    /// (IEntitySynchroniser, IExternalCredentialSyncProvider, IThirdPartyControllerSyncProvider).
    /// A plug-in's description is its own integration summary (PluginManager), so the plug-in is the
    /// summary the synchroniser is made with; its constructor asks for it right after setting that.
    /// </summary>
    public abstract class DeviceSyncBase
    {
        public IPluginDescription Integration => (this as ThirdPartyDeviceSync)?.IntegrationSummary as IPluginDescription;
    }
}
