/*
 * Shows the detail records of the alert held by the current widget context in a list control.
 * CreateControl builds the list, names it from the item's unique id and gives it a default caption
 * if none is set. After that, each context change queries the list again for AlertDetail rows
 * whose Alert equals the bound alert.
 */
using System;
using System.Windows.Forms;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace IXLAVO.Integriti.Client.UI.Modules.Widgets.Items
{
    public class AlertDetailsViewItem : WidgetItem
    {

        protected ActionListControl m_listControl;
        public AlertDetailsViewItem()
        {
        }

        public override Control CreateControl()
        {
            m_listControl = new ActionListControl();
            m_listControl.Name = string.Format("Control_{0}", UniqueNameId.ToString());
            // When the list is entered, the owning widget is told it has focus through OnGotFocus.
            m_listControl.Enter += m_listControl_Enter;
            m_listControl.AllowFilter = false;
            if (string.IsNullOrEmpty(DisplayText))
                DisplayText = TS.Translate("Alert Details");
            return m_listControl;
        }

        private void m_listControl_Enter(object sender, EventArgs e)
        {
            OnGotFocus();
        }

        protected override void OnBoundContextChanged()
        {
            base.OnBoundContextChanged();
            ProcessListFilter();
        }

        private void ProcessListFilter()
        {
            // A data source is set only for an alert context with a non-null alert. Any other
            // context leaves the list showing its previous contents.
            if (ContextCache.CurrentContext is AlertWidgetContext alertContext)
            {
                if (alertContext.Alert != null)
                {
                    m_listControl.SetDataSource(new App.Grid.ListQuery(typeof(AlertDetail), Filter.Equal("Alert", alertContext.Alert)));
                }
            }
        }
    }
}
