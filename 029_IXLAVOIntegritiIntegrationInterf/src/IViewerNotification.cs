/*
 * Four void notifications: a received frame's DateTime, a playback mode change, a click and a
 * double click.
 */
using System;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    public interface IViewerNotification
    {
        void NotifyReceivedFrame(DateTime frameTime);
        void NotifyPlaybackModeChange();
        void NotifyClick();
        void NotifyDoubleClick();
    }
}
