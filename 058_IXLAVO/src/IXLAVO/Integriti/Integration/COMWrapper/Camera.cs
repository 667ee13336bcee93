using IXLAVO.Integriti.Integration.Interface;

namespace IXLAVO.Integriti.Integration.COMWrapper
{
    /// <summary>
    /// The device connection of an INSIGHT camera: the COM video viewer made for it by
    /// InsightPluginDescription.CreateDeviceConnection, connected through the viewer's camera connection.
    /// </summary>
    public class Camera : IDeviceConnection
    {
        private readonly InsightCCTVWrapperLib.VideoViewerWrapper mViewer;

        public Camera(InsightCCTVWrapperLib.VideoViewerWrapper viewer)
        {
            mViewer = viewer;
        }

        public bool Connect(bool wait)
        {
            var error = new InsightCCTVWrapperLib.DvrVideoErrorWrap();
            return mViewer.GetConnection().Connect(wait, ref error);
        }

        public bool IsConnected()
        {
            return mViewer.GetConnection().IsConnected();
        }

        public void DestroyConnection()
        {
            mViewer.DestroyViewer();
        }
    }
}
