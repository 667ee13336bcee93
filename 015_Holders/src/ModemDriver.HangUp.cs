using System.Threading;

namespace Holders
{
    public sealed partial class ModemDriver
    {
        /// <summary>
        /// Hangs the line up by dropping DTR for a second, then reports the modem disconnected.
        /// </summary>
        private void HangUp()
        {
            if (serialPort != null && serialPort.IsOpen)
            {
                serialPort.DtrEnable = false;
                Thread.Sleep(1000);
                serialPort.DtrEnable = true;
            }
            HandleStateChangingEvents(ModemState.Disconnected);
        }
    }
}
