using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Provides an interface for for PTZ control
    /// </summary>
    public interface ICCTVPtzControl
    {
        /// <summary>
        /// Sends the PTZ command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="argument">The argument.</param>
        void SendPtzCommand(PtzCommand command, int argument);
        /// <summary>
        /// Gotoes the PTZ preset.
        /// </summary>
        /// <param name="preset">The preset.</param>
        void GotoPtzPreset(int preset);
    }
}
