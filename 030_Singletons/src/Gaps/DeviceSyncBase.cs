using IXLAVO.Integriti.Integration.Interface;

namespace Singletons
{
    /// <summary>
    /// Base of the server's per-device synchronisers (030's ThirdPartyDeviceSync): the loaded
    /// plug-in of the device, which the synchroniser asks for the sync interfaces it implements
    /// (IEntitySynchroniser, IExternalCredentialSyncProvider, IThirdPartyControllerSyncProvider).
    /// The server that creates the synchroniser sets it.
    /// </summary>
    public abstract class DeviceSyncBase
    {
        public IPluginDescription Integration { get; set; }
    }
}
