/*
 * Dock panel with no icon whose close handler runs the base handling, then disposes the panel and
 * raises Closed.
 */
using IXLAVO.Util;
using System.Drawing;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class TaskProgressDockPanel : ManagedDockPanel
    {
        public TaskProgressDockPanel()
        {

        }

		protected override object Icon
		{
			get { return null; }
		}

		protected override void OnPanelClosed()
		{
			base.OnPanelClosed();
			DisposePanel();
			RaiseClosed();
		}
	}
}
