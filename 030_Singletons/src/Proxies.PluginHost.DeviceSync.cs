using IXLAVO.Integriti.Integration.IntegritiInterface;

namespace Singletons
{
    /// <summary>Call proxy: the server's device sync service (IntegrationServerContext.DeviceSyncService), told of a device disabled or reset.</summary>
    internal static class SingletonHolder059 { internal static IntegratedDeviceSyncService Invoke(IntegrationServerContext context) => context.DeviceSyncService; }

    /// <summary>Call proxy: the key that identifies a plug-in's integration (IIntegritiPluginDescription.RetrieveIntegrationKey), its licence looked up by it.</summary>
    internal static class SharedHolder1132 { internal static string Invoke(IIntegritiPluginDescription driver) => driver.RetrieveIntegrationKey(); }

    /// <summary>Call proxy: the server's device sync service (IntegrationServerContext.DeviceSyncService), taking a parent's child endpoints.</summary>
    internal static class SharedHolder100
    {
        internal static IntegratedDeviceSyncService Invoke(IntegrationServerContext context) => context.DeviceSyncService;
        internal static IntegratedDeviceSyncService cb0e0a2ef5edde80d05008e5d2bce0aad(IntegrationServerContext context) => context.DeviceSyncService;
    }
}
