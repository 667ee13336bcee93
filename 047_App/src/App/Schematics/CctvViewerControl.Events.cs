/*
 * Makes the camera viewer act as a single surface by passing mouse-enter, mouse-leave, drag-over
 * and drop events from other controls to its own base handlers. Small helpers show the device name
 * on the camera label, release the viewer, close it from the highlight path and check streaming
 * profiles. RefreshDeviceName turns the label's custom fore colour on and ReleaseViewer turns it
 * off again.
 */
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.SharedTypes;
using System;
using System.Timers;
using System.Windows.Forms;
using IXLAVO.Integriti.Integration.Client;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util;
using IXLAVO.Integriti.Client.Properties;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.Utils;
using DevExpress.XtraRichEdit.Utils;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;

namespace App.Schematics
{
    #region "Viewer Control"

    public partial class CctvViewerControl : DevExpress.XtraEditors.XtraUserControl, ICCTVViewerControl
    {
        #region "Events"

        /// <summary>
        /// Ignores the sender, so whichever control raised it, the viewer's own mouse-enter
        /// handling runs.
        /// </summary>
        void ForwardChildMouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter();
        }

        void ForwardChildMouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave();
        }

        /// <summary>
        /// Passes the drag arguments unchanged, so a drop handled here reaches the viewer's own
        /// DragDrop subscribers.
        /// </summary>
        void HandleDragDrop(object sender, DragEventArgs e)
        {
            // Propogate to base class
            OnDragDrop(e);
        }

        void HandleDragOver(object sender, DragEventArgs e)
        {
            // Propogate to base class
            OnDragOver(e);
        }
      
        #endregion


        #region "Methods"
     
        /// <summary>
        /// Update controls which reference device data (EG: Device Name, doesn't include control buttons)
        /// </summary>
        private void RefreshDeviceName()
        {
            this.lblCameraName.Text = DeviceData.Name;
            this.lblCameraName.Appearance.Options.UseForeColor = true;
        }

        private void ReleaseViewer()
        {
            this.lblCameraName.Appearance.Options.UseForeColor = false;
            // With no linked collection the capability update is skipped, but the flyout is still
            // repositioned.
            this.LinkedViewerCollection?.UpdateCapabilities();
            this.PositionFlyout();
        }

        private void ShowHighlight()
        {
            // All of the work is done by CloseViewer with true.
            this.CloseViewer(true);
        }

        private bool CanStreamProfile(StreamingProfileDetails profile)
        {
            // The support decision rests wholly on IsProfileSupported.
            return this.IsProfileSupported(profile);
        }

        #endregion
    }
    #endregion
}
