using System;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace Singletons
{
    // Proxies of PluginHost that need the server's state saver (WriteBehindCache) and the
    // plug-ins' Api: kept apart so the rest builds while those wait.

    /// <summary>Call proxy: the server context's queue of device states to save.</summary>
    internal static partial class SingletonHolder1402
    {
        internal static StateUpdateTransaction Invoke(IntegrationServerContext context) => context.StateUpdates;
    }

    /// <summary>Call proxy: PluginHost.SetSensorValue with a name.</summary>
    internal static partial class SingletonToken127
    {
        internal static void Call(PluginHost host, Guid deviceId, int sensorNumber, string name, double value) => host.SetSensorValue(deviceId, sensorNumber, name, value);
    }

    /// <summary>Call proxy: the plug-ins' Api over the server's database (new Api(manager, stateSaver)).</summary>
    internal static partial class ApiFactory
    {
        internal static IXLAVO.Integriti.ServerCommon.Api Call(DatabaseManager manager, WriteBehindCache stateSaver) => new IXLAVO.Integriti.ServerCommon.Api(manager, stateSaver);
    }
}
