/*
 * Hosts a muster view inside a dockable panel. Setting MusterViewId and running CreatePanel both
 * lead to ProcessMusterView, which loads the view only once an id and the control both exist, so
 * the id may be set before or after the panel is created. The control's DataRefreshed event
 * updates the panel header on the panel's thread, and closing disposes the control before
 * disposing the panel and raising Closed.
 */
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using System;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class MusterViewDockPanel : ManagedDockPanel
    {
        private Guid m_musterViewId;

        protected override object Icon
        {
            get
            {
                return (object)EntityInfo.Registry.GetTypeInfo(typeof(MusterView))?.IconSvg ?? EntityInfo.Registry.GetTypeInfo(typeof(MusterView))?.SmallIconImage;
            }
        }

        [XmlIgnore]
        public MusterViewControl MusterViewControl { get; private set; }
        public override bool HasDefaultPanel { get { return true; } }
        public Guid MusterViewId 
        { 
            get { return m_musterViewId; }
            set
            {
                // Assigning the same id does nothing, so the view is not reloaded. A new id is
                // stored even before the control exists and is loaded later by CreatePanel.
                if (m_musterViewId != value)
                {
                    m_musterViewId = value;
                    ProcessMusterView();
                }
            }
        }

        public override void CreatePanel()
        {
            base.CreatePanel();
            MusterViewControl = new MusterViewControl();
            MusterViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            ParentControl.Controls.Add(MusterViewControl);
            Panel.AllowDrop = true;
            // The handler switches to the panel's thread with Invoke before it touches the header.
            MusterViewControl.DataRefreshed += MusterViewControl_ViewerMusterViewChanged;
            ProcessMusterView();
        }

        private void MusterViewControl_ViewerMusterViewChanged(object sender, EventArgs e)
        {
            if (MusterViewControl != null)
            {
                Panel.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    UpdatePanelTextAndHeader(MusterViewControl.MusterViewName);
                }));
            }
        }

        private void ProcessMusterView()
        {
            // Guid.Empty means no view has been chosen. A null control means CreatePanel has not
            // run yet or the panel has closed.
            if (MusterViewId == Guid.Empty || MusterViewControl == null)
                return;
            MusterViewControl.LoadView(MusterViewId);
        }

        protected override void OnPanelClosed()
        {
            if (MusterViewControl != null)
            {
                MusterViewControl.Dispose();
                MusterViewControl = null;
            }
            DisposePanel();
            RaiseClosed();
        }
    }
}
