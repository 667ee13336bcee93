using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace SaltoPlugin
{
    /// <summary>
    /// Plug-in-wide switches. disableEntityForwarding (set by the importer while a full import runs) skips loading
    /// the card templates and credential pool that entity forwarding uses when a connection starts.
    /// </summary>
    public class SaltoIntegration
    {
        public static SaltoIntegration Integration { get; } = new SaltoIntegration();

        public bool disableEntityForwarding;
    }

    /// <summary>
    /// The importer switches entity forwarding off before a full import (true) and on again when an import ends (false).
    /// </summary>
    internal static class InitialiseInstance
    {
        internal static void SwitchEventHandlers(bool disableForwarding, DeviceInfo device)
        {
            SaltoIntegration.Integration.disableEntityForwarding = disableForwarding;
        }
    }
}
