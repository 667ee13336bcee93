using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Used to mark a plugin as an intercom integration.
    /// </summary>
    public interface IIntercomIntegration : IIntegrationSummary, ICallCommandProvider, IAdvancedCallCommandProvider
    {
        /// <summary>
        /// Gets the supported intercom commands.
        /// </summary>
        /// <returns></returns>
        IntercomCommand GetSupportedIntercomCommands(DeviceType deviceType);
    }
}
