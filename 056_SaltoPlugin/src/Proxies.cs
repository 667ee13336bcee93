using IXLAVO.Integriti.Integration.Interface;

namespace SaltoPlugin
{
    /// <summary>The plug-in host's call for its description (SaltoPluginHost.GetPluginDescriptors).</summary>
    internal static class InstanceHolder093
    {
        internal static IPluginDescription GetWorkingPluginDescriptor() => new SaltoPluginDescription();
    }
}
