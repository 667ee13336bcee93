/*
 * Hosts a lift view control in a managed dock panel and loads the lift view selected by LiftViewId
 * into it. The id can be set before or after CreatePanel. Before, it is only stored and
 * CreatePanel loads it; after, a changed id reloads the control at once. The panel title follows
 * the control's lift view name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using App.Schematics;
using DevExpress.XtraBars.Docking;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Client.UI.Docking
{
	public class LiftViewDockPanel : ManagedDockPanel
	{
		private Guid m_liftViewId;

		[XmlIgnore]
		public LiftViewControl LiftViewControl { get; private set; }

		public Guid LiftViewId
		{
			get
			{
				return m_liftViewId;
			}
			set
			{
				// Assigning the same id again does not reload the view.
				if (m_liftViewId != value)
				{
					m_liftViewId = value;
					ProcessLiftView();
				}
			}
		}

		protected override object Icon
		{
			get
			{

                EntityInfo entityInfo = EntityInfo.Registry.GetTypeInfo(typeof(LiftView));
				if (entityInfo == null)
				{
					return null;
				}
				return (object)entityInfo.IconSvg ?? entityInfo.SmallIconImage;
			}
		}

		public LiftViewDockPanel()
		{
		}

		public override void CreatePanel()
		{
			base.CreatePanel();
			LiftViewControl = new LiftViewControl();
			LiftViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
			ParentControl.Controls.Add(LiftViewControl);
			Panel.AllowDrop = true;
			LiftViewControl.LiftViewChanged += LiftViewControl_ViewerLiftViewChanged;
			ProcessLiftView();
		}

		private void LiftViewControl_ViewerLiftViewChanged(object sender, System.EventArgs e)
		{
			if (LiftViewControl != null)
			{
				// Invoke runs the title update on the thread that owns the panel's handle, so the
				// control may raise this event from another thread.
				Panel.Invoke(new System.Windows.Forms.MethodInvoker(delegate
				{
					UpdatePanelTextAndHeader(LiftViewControl.LiftViewName);
				}));
			}
		}

		private void ProcessLiftView()
		{
			// Before CreatePanel or after close the control is null, and the id is only kept.
			if (LiftViewControl != null)
			{
				LiftViewControl.LoadLiftView(LiftViewId);
			}
		}

		protected override void OnPanelClosed()
		{
			if (LiftViewControl != null)
			{
				LiftViewControl.Dispose();
				LiftViewControl = null;
			}
			DisposePanel();
			RaiseClosed();
		}
	}
}
