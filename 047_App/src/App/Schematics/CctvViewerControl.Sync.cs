using IXLAVO.Integriti.Integration.Client;
using PtzCommand = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PtzCommand;

namespace App.Schematics
{
    public partial class CctvViewerControl
    {
        // Run on a pool task (see SendPtzCommand3/SendPtzCommand2); a viewer not loaded yet drops the command.
        private void SendPtzCommandSync(PtzCommand command, bool startTilt)
        {
            lock (viewerLock)
            {
                viewerWrapper?.SendPtzCommand(command, startTilt);
            }
        }

        private void SendPtzCommandSync(PtzCommand command, bool startTilt, int pan, int tilt, int zoom)
        {
            lock (viewerLock)
            {
                viewerWrapper?.SendPtzCommand(command, startTilt, pan, tilt, zoom);
            }
        }
    }
}
