/*
 * Shows the visits for one visitor-management configuration that have neither a check-in nor a
 * check-out time, and offers add, edit, remove and check-in actions on them. SetConfiguration
 * stores the configuration in _parent, and the grid's Load handler then builds its query from it,
 * so SetConfiguration has to run before the list loads. Each toolbar handler first checks an
 * operator permission and throws if it is missing. It then acts either on every selected grid row
 * or on the single selected object, and hands the work to VisitorManagerOperations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class ExpectedVisitsControl : XtraUserControl
    {
        /// <summary>
        /// Configuration whose visits are listed; read when the query is built on Load and passed
        /// to CreateNewVisit when a visit is added.
        /// </summary>
        private VisitorManagementConfiguration _parent;

        #region Constructors
        public ExpectedVisitsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only stores the reference; nothing here re-queries the grid, so a configuration set
        /// after Load does not change the rows already shown.
        /// </summary>
        public void SetConfiguration(VisitorManagementConfiguration vmConfiguration)
        {
            _parent = vmConfiguration;
        }
        #endregion

        /// <summary>
        /// A null SelectedObject gives null; an object of any other type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public VisitorManagerVisit GetSelectedVisit()
        {
            return (VisitorManagerVisit)this.ctlEntityListExpectedVisit.SelectedObject;
        }

        #region Event Handlers

        /// <summary>
        /// Throws when CanCreateVisits fails; otherwise hands creation to CreateNewVisit together
        /// with the current _parent.
        /// </summary>
        private void BtnAddVisit_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!VisitorManagerOperations.CanCreateVisits())
            {
                throw new Exception(TS.Translate("Operator missing permissions to edit Visit. Please check the Visitor Management Manual to view the required Operator Type Permissions."));
            }
            else
            {
                VisitorManagerOperations.CreateNewVisit(_parent, false);
            }
        }

        /// <summary>
        /// Checks the edit permission before reading the selection, so an operator without it gets
        /// the exception even with nothing selected.
        /// </summary>
        private void BtnEditVisit_ItemClick(object sender, ItemClickEventArgs e)
        {
            // If user does not have the correct operator type permissions throw error.
            if (!VisitorManagerOperations.CanEditVisits())
            {
                throw new Exception(TS.Translate("Operator missing permissions to edit Visit. Please check the Visitor Management Manual to view the required Operator Type Permissions."));
            }

            // GetSelectedRows returns row handles; with zero or one handle the code takes the
            // single-object path below.
            int[] selectedRows = this.ctlEntityListExpectedVisit.GridView.GetSelectedRows();
            List<VisitorManagerVisit> visitsList = new List<VisitorManagerVisit>();

            // With two or more rows, every row is read into visitsList before any edit starts, so
            // all edits run against the selection as it was at the click.
            if (selectedRows.Length > 1)
            {
                foreach (int rowHandle in selectedRows)
                {
                    DevExpress.XtraGrid.Views.Base.BaseView view = this.ctlEntityListExpectedVisit.GridView;

                    VisitorManagerVisit visit = (VisitorManagerVisit)view.GetRow(rowHandle);

                    visitsList.Add(visit);
                }

                foreach (VisitorManagerVisit visit in visitsList)
                {
                    VisitorManagerOperations.EditVisit(visit);
                }
            }
            else
            {
                // Single path: with no selection the user sees "Please select a Visit" and
                // EditVisit is not called.
                VisitorManagerVisit visit = (VisitorManagerVisit)this.ctlEntityListExpectedVisit.SelectedObject;

                if (visit == null)
                {
                    XtraMessageBox.Show(TS.Translate("Please select a Visit"), TS.Translate("Cannot Edit Visit"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                VisitorManagerOperations.EditVisit(visit);
            }
        }

        /// <summary>
        /// Same flow as editing, but gated by CanDeleteVisits and ending in RemoveVisit for each
        /// chosen visit.
        /// </summary>
        private void BtnRemoveVisit_ItemClick(object sender, ItemClickEventArgs e)
        {
            // If user does not have the correct operator type permissions throw error.
            if (!VisitorManagerOperations.CanDeleteVisits())
            {
                throw new Exception(TS.Translate("Operator missing permissions to edit Visit. Please check the Visitor Management Manual to view the required Operator Type Permissions."));
            }

            int[] selectedRows = this.ctlEntityListExpectedVisit.GridView.GetSelectedRows();
            List<VisitorManagerVisit> visitsList = new List<VisitorManagerVisit>();

            if (selectedRows.Length > 1)
            {
                foreach (int rowHandle in selectedRows)
                {
                    DevExpress.XtraGrid.Views.Base.BaseView view = this.ctlEntityListExpectedVisit.GridView;

                    VisitorManagerVisit visit = (VisitorManagerVisit)view.GetRow(rowHandle);

                    visitsList.Add(visit);
                }

                foreach (VisitorManagerVisit visit in visitsList)
                {
                    VisitorManagerOperations.RemoveVisit(visit);
                }
            }
            else
            {
                VisitorManagerVisit visit = (VisitorManagerVisit)this.ctlEntityListExpectedVisit.SelectedObject;

                if (visit == null)
                {
                    XtraMessageBox.Show(TS.Translate("Please select a Visit"), TS.Translate("Cannot Remove Visit"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                VisitorManagerOperations.RemoveVisit(visit);
            }
        }

        /// <summary>
        /// Same flow again, gated by CanManageVisits; each chosen visit goes to CheckInVisitor.
        /// </summary>
        private void BtnCheckInVisitor_ItemClick(object sender, ItemClickEventArgs e)
        {
            // If user does not have the correct operator type permissions throw error.
            if (!VisitorManagerOperations.CanManageVisits())
            {
                throw new Exception(TS.Translate("Operator missing permissions to edit Visit. Please check the Visitor Management Manual to view the required Operator Type Permissions."));
            }

            int[] selectedRows = this.ctlEntityListExpectedVisit.GridView.GetSelectedRows();
            List<VisitorManagerVisit> visitsList = new List<VisitorManagerVisit>();

            if (selectedRows.Length > 1)
            {
                foreach (int rowHandle in selectedRows)
                {
                    DevExpress.XtraGrid.Views.Base.BaseView view = this.ctlEntityListExpectedVisit.GridView;

                    VisitorManagerVisit visit = (VisitorManagerVisit)view.GetRow(rowHandle);

                    visitsList.Add(visit);
                }

                foreach (VisitorManagerVisit visit in visitsList)
                {
                    VisitorManagerOperations.CheckInVisitor(visit);
                }
            }
            else
            {
                VisitorManagerVisit visit = (VisitorManagerVisit)this.ctlEntityListExpectedVisit.SelectedObject;

                if (visit == null)
                {
                    XtraMessageBox.Show(TS.Translate("Please select a Visit"), TS.Translate("Cannot Check in Visitor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                VisitorManagerOperations.CheckInVisitor(visit);
            }
        }
        #endregion

        /// <summary>
        /// Builds the grid query, column visibility and sort order once the list control loads; in
        /// the designer it returns at once.
        /// </summary>
        private void CtlEntityListExpectedVisits_Load(object sender, EventArgs e)
        {
            // Stop code running when in Designer
            if (DesignMode)
            {
                return;
            }

            #region Setup Grid

            // Routes deletions started from the grid itself through the same delete-permission
            // check as the Remove button.
            this.ctlEntityListExpectedVisit.GridView.RowDeleting += GridView_RowDeleting;

            // The three filters are combined with And, so a row is shown only when CheckOutTime
            // and CheckInTime are both null and AssociatedVisitConfiguration equals _parent. For
            // example, a visit with a CheckInTime set, or one that belongs to another
            // configuration, does not match the query.
            var filter1 = Filter.IsNull("CheckOutTime");
            var filter2 = Filter.IsNull("CheckInTime");
            var filter3 = Filter.Equal("AssociatedVisitConfiguration", _parent);
            AggregateExpression expression = Filter.And(new FilterExpression[] { filter1, filter2, filter3 });
            this.ctlEntityListExpectedVisit.ApplyItemPermissions(new App.Grid.ListQuery(typeof(VisitorManagerVisit), expression));

            // Columns whose FieldName exactly equals one of these strings are hidden. The match is
            // ordinal and case-sensitive, so "Visitor State" hides only a column with that exact
            // name, space included.
            string[] desiredColumns = new string[]
            {
                "CheckInTime",
                "CheckOutTime",
                "VisitNotes",
                "Visitor State", 
                "Credentials"
            };

            var columns = this.ctlEntityListExpectedVisit.GridView.Columns.Cast<GridColumn>();
            foreach (GridColumn column in columns.Where(x => desiredColumns.Any(cf => cf.Equals(x.FieldName))))
            {
                column.Visible = false;
            }

            // Clears any sort from the saved layout so that Name descending is the only sort
            // order.
            this.ctlEntityListExpectedVisit.GridView.SortInfo.Clear();
            this.ctlEntityListExpectedVisit.GridView.SortInfo.Add(new GridColumnSortInfo(this.ctlEntityListExpectedVisit.GridView.Columns["Name"], ColumnSortOrder.Descending));
            this.ctlEntityListExpectedVisit.HideColumnFromLayout("ScheduledArrivalTime");
            #endregion
        }

        /// <summary>
        /// Runs on every row deletion the grid raises, and throws when the operator lacks the
        /// delete permission.
        /// </summary>
        void GridView_RowDeleting(object sender, DevExpress.Data.RowDeletingEventArgs e)
        {
            if (!VisitorManagerOperations.CanDeleteVisits())
            {
                throw new Exception(TS.Translate("Operator missing permissions to delete Visit. Please check the Visitor Management Manual to view the required Operator Type Permissions."));
            }
        }
    }
}
