/*
 * Two concrete managers that differ only in the viewer executable file name they return.
 */
namespace IXLAVO.Integriti.Integration.Client
{
    public class ViewerProcessManager32bit : ViewerProcessManager
    {
        public override string FileName { get { return "IXLAVO.Integriti.Integration.Viewer32.exe"; } }
    }

    public class ViewerProcessManager64bit : ViewerProcessManager
    {
        public override string FileName { get { return "IXLAVO.Integriti.Integration.Viewer64.exe"; } }
    }
}
