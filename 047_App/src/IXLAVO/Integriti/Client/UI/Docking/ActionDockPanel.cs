/*
 * Hosts an ActionStatusControl in a dockable panel titled with the translated word "Actions" and
 * shows the NamedAction entity's icon. CreatePanel has to run before the panel closes, because
 * OnPanelClosed disposes the control that CreatePanel creates.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class ActionDockPanel : ManagedDockPanel
    {
        private const string PanelType = "ActionStatus";

        public ActionDockPanel()
        {

        }

        protected override object Icon
        {
            get
            {
                var entityInfo = EntityInfo.Registry.GetTypeInfo(typeof(NamedAction));
                if (entityInfo == null) return null;

                // The cast to object lets ?? combine the SVG icon and the bitmap, which have
                // different types. The bitmap is used only when no SVG is registered.
                return (object)entityInfo.IconSvg ?? entityInfo.SmallIconImage;
            }
        }

        [XmlIgnore]
        public ActionStatusControl ActionStatusControl { get; private set; }

        public override void CreatePanel()
        {
            base.CreatePanel();

            ActionStatusControl = new ActionStatusControl();
            ActionStatusControl.Dock = DockStyle.Fill;
            ParentControl.Controls.Add(ActionStatusControl);
            UpdatePanelTextAndHeader("Actions".Translate());
        }

        protected override void OnPanelClosed()
        {
            base.OnPanelClosed();

            ActionStatusControl.Dispose();

            DisposePanel();
            RaiseClosed();
        }
    }
}
