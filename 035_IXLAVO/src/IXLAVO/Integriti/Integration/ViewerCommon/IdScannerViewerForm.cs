/*
 * Connects to an ID scanner supplied by a plugin and exposes its data and capabilities.
 * Initialisation asks the plugin description for a device connection, keeps it as ViewerInterface
 * only if it is an IIdScannerDeviceConnection, and connects it. Any failure is shown in the status
 * text and logged. The scan and capability methods forward to that connection and return null when
 * it is missing.
 */
using System;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Integration.ViewerCommon
{
    public class IdScannerViewerForm : IntegrationViewerForm
    {
        public IdScannerViewerForm(int viewerId, IntPtr parentWindowHandle)
            : base(viewerId, parentWindowHandle)
        {
        }

        /// <summary>
        /// Returns null when the base ViewerInterface holds anything other than an
        /// IIdScannerDeviceConnection.
        /// </summary>
        public IIdScannerDeviceConnection IdScannerConnection
        {
            get { return ViewerInterface as IIdScannerDeviceConnection; }
            private set { ViewerInterface = value; }
        }

        protected override void InitialiseViewer()
        {
            IdScannerConnection = m_pluginDescription.CreateDeviceConnection(DeviceInfo) as IIdScannerDeviceConnection;
            if (IdScannerConnection == null)
            {
                UpdateStatusText(TS.TranslateFS("Error occurred while creating a Viewer for '{0}'", DeviceInfo));
                Log.Write(LogLevel.DEBUG, "Unable to create Viewer, null returned from the plugin description");
                return;
            }

            Log.Write(LogLevel.DEBUG, "Created new viewer. ID = {0}", m_viewerId);

            try
            {
                IdScannerConnection.Connect(true);
            }
            catch (Exception ex)
            {
                UpdateStatusText(TS.TranslateFS("Error occurred while initializing the Id scanner Viewer for '{0}':\r\n{1}", DeviceInfo, ex.Message));
                Log.WriteException(LogLevel.ERROR, ex, "Error occurred while initializing the Id scanner Viewer");
            }
        }

        /// <summary>
        /// The connection reference is left in place after DestroyConnection.
        /// </summary>
        protected override void DestroyViewer()
        {
            IdScannerConnection?.DestroyConnection();
        }

        /// <summary>
        /// Returns null when there is no connection; otherwise whatever the scanner connection
        /// returns for the given parameters.
        /// </summary>
        public ScanIdRequestResult GetIdScannerData(ScanIdRequestParams requestParams)
        {
            return IdScannerConnection?.GetDataFromIdScanner(requestParams);
        }

        public ScannerDeviceCapabilities GetScannerDeviceCapabilities()
        {
            return IdScannerConnection?.GetScannerCapabilities();
        }
    }
}
