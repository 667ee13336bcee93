using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Any plugin that wishes to provide the ability to simulate VOIP PTT button presses
    /// should implement this interface.
    /// </summary>
    public interface IIntercomButtonSimulationCommandProvider : IPluginDescription
    {
        /// <summary>
        /// Simulates the PTT button press.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="state">if set to <c>true</c> [state].</param>
        /// <returns></returns>
        bool SimulatePTTButtonPress(DeviceInfo device, bool state);
        bool SimulateButton(DeviceInfo device, int button);
    }
}
