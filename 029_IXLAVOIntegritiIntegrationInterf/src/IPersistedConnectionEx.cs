namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Provides extended Persisted Connection interface for persisting  
    /// connection between the integration host and a device.
    /// </summary>
    public interface IPersistedConnectionEx : IPluginDescription
    {
        /// <summary>
        /// Determines whether [is persisted connection supported].
        /// </summary>
        /// <returns></returns>
        bool IsPersistedConnectionSupported();
    }
}
