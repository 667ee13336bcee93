using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Provides an interface for audio control
    /// </summary>
    public interface ICCTVAudioControl
    {
        /// <summary>
        /// Sends the audio command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="argument">The argument.</param>
        void SendAudioCommand(AudioCommand command, int argument);
    }
}
