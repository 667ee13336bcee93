using IXLAVO.Skytunnel.Client;

namespace Singletons
{
    // Call proxies of the Skytunnel web forwarder; each makes the one call its callers show.

    /// <summary>Call proxy: the log the forwarder writes to; the callers only show an ILogProvider, the Skytunnel client's shared one is taken.</summary>
    internal static class InstanceHolder10911 { internal static ILogProvider Instance => LogProvider.Instance; }
}
