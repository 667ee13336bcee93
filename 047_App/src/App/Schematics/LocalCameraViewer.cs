/*
 * Hosts a camera viewer wrapper inside a DevExpress user control. StartViewer creates and starts
 * the wrapper for this control. The other public methods forward streaming profiles, capability
 * queries, PTZ commands and frame capture to it, and do nothing or return null while it is absent.
 * CloseViewer, also run from Dispose, destroys the wrapper.
 */
using IXLAVO.Integriti.Integration.Client;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace App.Schematics
{
    public class LocalCameraViewer : XtraUserControl
    {
        /// <summary>
        /// Null before StartViewer and after CloseViewer.
        /// </summary>
        private DSLRCameraViewerWrapper m_ocViewer;
        private IContainer components;

        /// <inheritdoc />
        public LocalCameraViewer()
        {
            InitializeComponent();
        }

        public void StartViewer()
        {
            m_ocViewer = new DSLRCameraViewerWrapper(this);
            m_ocViewer.Start();
        }

        public void ApplyStreamingProfile(string i_strProfileId)
        {
            m_ocViewer?.SetStreamingProfile(i_strProfileId);
        }

        public IXLAVO.Integriti.Integration.Interface.DeviceCapabilities GetCapabilities()
        {
            return m_ocViewer?.GetDeviceCapabilities();
        }

        public void SendPtz(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PtzCommand i_ePtzCommand,
            bool i_blnTurnOn)
        {
            // Only the command and its on/off state vary; the other three arguments are always
            // zero.
            m_ocViewer?.SendPtzCommand(i_ePtzCommand, i_blnTurnOn, 0, 0, 0);
        }

        public Image CaptureFrame()
        {
            return m_ocViewer?.ExportCurrentFrame();
        }

        public void ClearStreamingProfile()
        {
            // Clears by passing null to the same setter that ApplyStreamingProfile uses.
            m_ocViewer?.SetStreamingProfile(null);
        }

        public void CloseViewer()
        {
            m_ocViewer?.DestroyViewer();
            // Clearing the field turns later calls into no-ops and lets a repeated close skip
            // DestroyViewer.
            m_ocViewer = null;
        }

        protected override void Dispose(bool disposing)
        {
            // Runs whether or not disposing is true.
            CloseViewer();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(9F, 19F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ctlLocalCameraViewer";
            Size = new Size(506, 422);
            ResumeLayout(false);
        }
    }
}
