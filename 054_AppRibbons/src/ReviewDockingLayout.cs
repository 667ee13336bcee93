/*
 * Keeps one shared docking layout bound to the main form's dock manager, tabbed view and ribbon,
 * and Instance stays null until Initialize runs. Whenever a saved layout is restored, it rebuilds
 * a default arrangement: a general review panel along the bottom, with the audit panel docked
 * beside it and the interactive review panel tabbed into it, plus a navigation panel on the left.
 * ShowObject sends database objects on to entity editing.
 */
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.Ribbon;
using IXLAVO.Integriti.Client.UI.Docking;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.ORM;
using App.Schematics;

namespace App.Ribbons
{
    public sealed class ReviewDockingLayout : DockPanelFactory
    {
        /// <summary>
        /// Set only by Initialize, so each call replaces the shared instance with a newly attached
        /// one.
        /// </summary>
        private static ReviewDockingLayout instance;

        public ReviewDockingLayout()
        {
        }

        public static ReviewDockingLayout Instance => instance;

        public static void Initialize(DockManager dockManager, TabbedView tabbedView, Form mainForm, RibbonControl ribbon)
        {
            instance = new ReviewDockingLayout();
            instance.Attach(dockManager, tabbedView, mainForm, ribbon);
            ClientMetadataHolder.Initialize(instance);
        }

        protected override void OnLayoutRestored()
        {
            base.OnLayoutRestored();
            // The base restore runs first, and then these panels are created and docked over it.
            var reviewPanel = CreateReviewPanel(false, Categories.General, null);
            reviewPanel.Panel.Visibility = DockVisibility.Visible;
            // Sized from the main form, so a 1200x800 form gives a 600x200 panel.
            reviewPanel.Panel.Size = new System.Drawing.Size(base.MainForm.Width / 2, base.MainForm.Height / 4);
            reviewPanel.Panel.DockTo(DockingStyle.Bottom);
            var auditPanel = OpenAuditInvestigationPanel(false);
            auditPanel.Panel.Visibility = DockVisibility.Visible;
            // The audit panel docks against the review panel rather than against a form edge, so
            // the two share the bottom area.
            auditPanel.Panel.DockTo(reviewPanel.Panel);
            var interactivePanel = CreateReviewPanel(false, Categories.Interactive, null);
            interactivePanel.Panel.Visibility = DockVisibility.Visible;
            // Index 0 makes the interactive panel the first tab in the review panel's group.
            interactivePanel.Panel.DockAsTab(reviewPanel.Panel, 0);
            var controlPanel = CreateNavigationPanel(false);
            controlPanel.Panel.Visibility = DockVisibility.Visible;
            // For a 1200x800 form this gives a 200x400 navigation panel.
            controlPanel.Panel.Size = new System.Drawing.Size(base.MainForm.Width / 6, base.MainForm.Height / 2);
            controlPanel.Panel.DockTo(DockingStyle.Left);
        }

        public ManagedDockPanel CreatePanel(bool visible, string configType)
        {
            return null;
        }

        public override void ShowObject(object item)
        {
            // Any item that is not a DBObject is ignored without error.
            var dbObject = item as DBObject;
            if (dbObject == null)
            {
                return;
            }

            var permissions = EntityInfo.Registry.GetTypeInfo(item.GetType());
            if (permissions != null && permissions.CanModifyItem.HasFlag(ModifyItemEnum.AllowUpdate))
            {
                return;
            }

            // When there is no type info, the list is not shown while editing.
            EditEntityItem(item.GetType(), dbObject.GetIdentity(), permissions?.ShowListWhenEditing ?? false);
        }

        public override void HandlePuppetMasterMessage(PuppetMasterMessage message)
        {
        }
    }
}
