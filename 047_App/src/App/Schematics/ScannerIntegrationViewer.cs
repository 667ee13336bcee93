/*
 * Hosts a scanner integration viewer inside a DevExpress user control. StartViewer stores the
 * scanner system, then builds and starts a wrapper from the device info, processor type and
 * database connection id. ReadScannerId later passes that stored scanner system, with the caller's
 * options page, to the wrapper. The queries return null while no viewer exists, and HasViewer
 * reports whether one does. CloseViewer, also called from Dispose, destroys and releases the
 * viewer.
 */
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.IntegritiInterface;

namespace App.Schematics
{
    public class ScannerIntegrationViewer : XtraUserControl
    {
        private ScannerIntegrationViewerWrapper m_ocViewer;
        /// <summary>
        /// Set by StartViewer and left in place by CloseViewer.
        /// </summary>
        private ScannerSystem m_ocScannerSystem;
        private IContainer components;

        /// <inheritdoc />
        public ScannerIntegrationViewer()
        {
            InitializeComponent();
        }

        public void StartViewer(ScannerSystem i_ocScannerSystem, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo i_ocDeviceInfo, Guid i_gDbConnectionId,
            ProcessorType i_eProcessorType)
        {
            m_ocScannerSystem = i_ocScannerSystem;
            m_ocViewer = new ScannerIntegrationViewerWrapper(this, i_ocDeviceInfo, i_eProcessorType, i_gDbConnectionId);
            m_ocViewer.Start();
        }

        public ScanIdRequestResult ReadScannerId(object i_ocOptionsPage)
        {
            // Yields null instead of throwing when no viewer is running.
            return m_ocViewer?.GetIdDataFromScanner(m_ocScannerSystem, i_ocOptionsPage);
        }

        public ScannerDeviceCapabilities GetScannerCapabilities()
        {
            return m_ocViewer?.GetScannerDeviceCapabilities();
        }

        public void CloseViewer()
        {
            m_ocViewer?.DestroyViewer();
            m_ocViewer = null;
        }

        public bool HasViewer()
        {
            // True from StartViewer until CloseViewer.
            return m_ocViewer != null;
        }

        protected override void Dispose(bool disposing)
        {
            CloseViewer();
            // Components are disposed only on explicit disposal, but the viewer is closed either
            // way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ctlScannerIntegrationViewer";
            Size = new Size(277, 219);
            ResumeLayout(false);
        }
    }
}
