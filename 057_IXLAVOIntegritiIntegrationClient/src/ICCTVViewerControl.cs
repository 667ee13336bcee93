/*
 * Declares the members a CCTV viewer control exposes so other code can query its validity and
 * playback command and pass it frame times, playback mode changes, clicks, drops and mouse events.
 */
namespace IXLAVO.Integriti.Integration.Client
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
    using IXLAVO.ORM;

    public interface ICCTVViewerControl
    {
        bool IsValid();

        void NotifyFrameReceived(DateTime frameTime);

        PlaybackCommand GetCurrentPlaybackCommand();

        void NotifyPlaybackModeChange(PlaybackCommand newPlaybackMode);

        void OnClick(MouseButtons button);

        /// <summary>
        /// Dropped items come as a list of typed identifiers plus the handle of the window that
        /// received the drop.
        /// </summary>
        void NotifyDroppedItem(List<TypedIdentifier> itemIds, IntPtr droppedWindowHandle);

        void OnMouseEnter();

        void OnMouseLeave();

        void OnMouseWheel(int delta, Point mousePos);
    }
}
