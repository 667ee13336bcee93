/*
 * Lists the AlertResponse records of the bound context's alert in an action list control. The list
 * loads when the control is created and reloads on every context change. A context that is not an
 * alert widget context, or that has no alert, leaves the list as it was.
 */
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using System;

namespace IXLAVO.Integriti.Client.UI.Modules.Widgets.Items
{
    public class ResponseHistoryItem : WidgetItem
    {
        protected App.Schematics.ActionListControl m_listControl;

        public ResponseHistoryItem() : base()
        {
        }

        public override System.Windows.Forms.Control CreateControl()
        {
            m_listControl = new App.Schematics.ActionListControl();

            //Unique name for control
            m_listControl.Name = $"Control_{UniqueNameId}";
            m_listControl.Enter += m_listControl_Enter;

            // Filtering is turned off for users.
            m_listControl.AllowFilter = false;

            // Loads straight away if a context is already bound, which needs ContextCache to be
            // set by Initialize first.
            ProcessListFilter();
            if (string.IsNullOrEmpty(DisplayText))
            {
                DisplayText = TS.Translate("Response History");
            }
            return m_listControl;
        }

        void m_listControl_Enter(object sender, EventArgs e)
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
            if (ContextCache.CurrentContext is IXLAVO.Integriti.DbObjects.Contexts.AlertWidgetContext ctx && ctx.Alert != null)
            {
                // The query keeps only responses whose Alert equals the context's alert.
                m_listControl.BeginLoad(new App.Grid.ListQuery(typeof(AlertResponse), Filter.Equal("Alert", ctx.Alert)));
            }
        }
    }
}
