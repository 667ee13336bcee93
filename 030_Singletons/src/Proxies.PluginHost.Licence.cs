using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;

namespace Singletons
{
    // Proxies of PluginHost over the server's licence, its event dispatcher and the plug-ins' Api:
    // kept apart so the rest builds while those wait.

    /// <summary>Call proxy: the server's event dispatcher (IntegrationServerContext.EventRelay).</summary>
    internal static partial class EventRelayGetter { internal static IntercomQueueSync Invoke(IntegrationServerContext context) => context.EventRelay; }

    /// <summary>Call proxy: the server's licence (LicenseManager2.Instance).</summary>
    internal static partial class LicenseSourceGetter { internal static LicenseManager2 Invoke(IntegrationServerContext context) => LicenseManager2.Instance; }

    /// <summary>Call proxy: the licence details handed to plug-ins (LicenseManager2.BuildFeatureBox).</summary>
    internal static partial class LicenseFeatureLookup { internal static FeatureBox GetFeature(LicenseManager2 manager) => LicenseManager2.BuildFeatureBox(manager); }

    /// <summary>Call proxy: binds the plug-in's Api to an operator (Api.AssignOperator).</summary>
    internal static partial class ApiScopeSetter { internal static void Invoke(IXLAVO.Integriti.ServerCommon.Api api, Operator op) => api.AssignOperator(op); }

    /// <summary>Call proxy: the Api's only flag (Api.IsThirdParty), set from the plug-in's many-devices licence.</summary>
    internal static partial class ApiMultiDeviceSetter { internal static void Invoke(IXLAVO.Integriti.ServerCommon.Api api, bool value) => api.IsThirdParty = value; }

    public partial class IntegrationServerContext
    {
        /// <summary>Hands plug-in events to the registered handlers (PluginHost.RaiseEvent).</summary>
        public IntercomQueueSync EventRelay { get; set; }
    }
}
