/*
 * Both grids show the same BindingList of ListMember wrappers through bindingSource1, and each
 * grid hides rows with a custom row filter on the member's InList flag, so moving an item only
 * flips that flag. Setting Entities rebuilds the wrappers with every item out of the list.
 * InListEntities then marks members by matching IDs, so Entities must be set first. After any flag
 * change, UpdateInfo resets the bindings so both grids re-filter, then refreshes the side labels
 * and the status bar text. The in-list grid's column layout and filter are copied to the other
 * grid on each layout pass, and filter changes in the not-in-list grid are copied back.
 */
using DevExpress.Utils.Extensions;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using IXLAVO.Integriti.DbObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;

namespace App.Schematics
{
    /// <summary>
    /// Control that allows management of two lists of Entities. One list
    /// is edited, the other list is the source. Items can be added or
    /// removed from the edited list.
    /// </summary>
    public partial class EditListControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Registry info for the runtime type of the first entity, used only for PluralName in the
        /// status text. Assigning an empty list does not clear it, so it keeps the earlier type.
        /// </summary>
        private EntityInfo _companionType;
        /// <summary>
        /// The caller's list as given; its Count is the total in the status text.
        /// </summary>
        private IList _allItems;

        /// <summary>
        /// One wrapper per entity, in Entities order; CustomRowFilter indexes it directly with
        /// ListSourceRow.
        /// </summary>
        private BindingList<ListMember> _data = new BindingList<ListMember>();

        public EditListControl()
        {
            InitializeComponent();
            // Replaces the designer's type-only data source with the live list both grids share.
            bindingSource1.DataSource = _data;
        }

        /// <summary>
        /// All entities that can be put into the list. Setting it starts with
        /// every entity out of the list.
        /// </summary>
        public IList Entities
        {
            get { return _allItems; }
            set
            {
                // Binding is suspended while clearing and refilling so the grids do not react to
                // each Add; the finally block resumes it and refreshes counts even on the null
                // return.
                bindingSource1.SuspendBinding();
                try
                {
                    _allItems = value;
                    _data.Clear();

                    // A null list leaves both grids empty; UpdateCounts then skips, so the labels
                    // keep their previous text.
                    if (_allItems == null)
                    {
                        return;
                    }

                    // First determine what kind of companion list we have.
                    if (_allItems.Count > 0)
                    {
                        // Only the first item is inspected, so the list is treated as holding one
                        // type.
                        _companionType = EntityInfo.Registry.GetTypeInfo(_allItems[0].GetType());
                    }

                    // The foreach casts every element to Entity; any other element throws
                    // InvalidCastException.
                    foreach (Entity item in _allItems)
                    {
                        ListMember member = new ListMember(item);
                        _data.Add(member);
                    }
                }
                finally
                {
                    bindingSource1.ResumeBinding();
                    UpdateInfo();
                }
            }
        }

        public IList InListEntities
        {
            get
            {
                // Returns a new list in Entities order, not the grid's sort order.
                ArrayList ret = new ArrayList();

                foreach (ListMember member in _data)
                {
                    if (member.InList)
                    {
                        ret.Add(member.Entity);
                    }
                }

                return ret;
            }
            set
            {
                // Members are matched by ID, not by reference; a null value leaves all flags
                // unchanged. Example: Entities with IDs 1, 2, 3 and a value with IDs 2 and 5 puts
                // only 2 in the list; 5 is ignored and 1 and 3 go out.
                if (value != null)
                {
                    HashSet<Object> lst = new HashSet<object>();

                    foreach (Entity entity in value)
                    {
                        lst.Add(entity.ID);
                    }

                    foreach (ListMember entity in _data)
                    {
                        entity.InList = lst.Contains(entity.Entity.ID);
                    }
                }

                UpdateInfo();
            }
        }

        #region EntitySearch
        /// <summary>
        /// Row wrapper; grid columns bind to its properties by FieldName, and the Entity column
        /// shows the entity through the hyperlink editor.
        /// </summary>
        class ListMember
        {
            public ListMember(Entity entity)
            {
                Entity = entity;
            }

            public Entity Entity
            {
                get;
                set;
            }

            public string ControllerName
            {
                get
                {
                    // Entities without a controller get an empty string, so they sort first under
                    // the ascending ControllerName sort.
                    if (Entity is IControllerEntity controllerEntity)
                    {
                        return controllerEntity.Controller.Name;
                    }
                    return "";
                }
            }

            public string Address
            {
                get { return Entity.Address; }
            }

            public string Name
            {
                get { return Entity.Name; }
            }

            /// <summary>
            /// The sole state deciding which grid shows the row; setting it raises no change
            /// notification, so callers must follow with UpdateInfo.
            /// </summary>
            public bool InList { get; set; }
        }
        #endregion

        /// <summary>
        /// Copy the column layout of the in-list grid to the not-in-list grid
        /// and reposition the count labels.
        /// </summary>
        private void m_gridViewInList_Layout(object sender, EventArgs e)
        {
            // Both views define the same field names, so ColumnByFieldName finds a match for each
            // column.
            foreach (GridColumn column in m_gridViewInList.Columns)
            {
                GridColumn col = m_gridViewNotInList.Columns.ColumnByFieldName(column.FieldName);

                col.Width = column.Width;
                col.VisibleIndex = column.VisibleIndex;
                col.SortIndex = column.SortIndex;
                col.SortOrder = column.SortOrder;

                // Use transferable filters for consistency.
                col.FilterInfo = column.FilterInfo;
            }

            // Labels are re-placed after every layout pass because the row area and indicator
            // width may change.
            AdjustInListSummaryControlPosition();
        }

        /// <summary>
        /// Rows that are in the list are left unhandled, so the grid's own column filter still
        /// applies to them.
        /// </summary>
        private void m_gridViewInList_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            // if this item is not in the list...
            if (!_data[e.ListSourceRow].InList)
            {
                // stop it being shown.
                e.Visible = false;
                e.Handled = true;
            }
        }

        private void gridViewNotInList_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            // if this item is in the list...
            if (_data[e.ListSourceRow].InList)
            {
                e.Visible = false;
                e.Handled = true;
            }
        }

        private void btnAdd_ItemClick(object sender, ItemClickEventArgs e)
        {
            MoveItemsToInList();
        }

        private void btnRemove_ItemClick(object sender, ItemClickEventArgs e)
        {
            RemoveItemsFromInList();
        }

        private List<ListMember> GetSelectedListMembers(GridView view)
        {
            int[] selectedRows = view.GetSelectedRows();
            List<ListMember> ret = new List<ListMember>();

            foreach (int row in selectedRows)
            {
                // The type check skips handles that do not map to a ListMember.
                if (view.GetRow(row) is ListMember item)
                {
                    ret.Add(item);
                }
            }

            return ret;
        }

        private void MoveItemsToInList()
        {
            // After UpdateInfo the moved rows disappear, so this handle then points at the row
            // that slid into that position. Example: with handle 3 moved, handle 3 becomes the
            // next remaining row, letting repeated Add walk down the grid.
            int savedHandle = m_gridViewNotInList.FocusedRowHandle;
            foreach (ListMember member in GetSelectedListMembers(m_gridViewNotInList))
            {
                // move this item to the companion list.
                member.InList = true;
            }
            UpdateInfo();

            m_gridViewNotInList.FocusedRowHandle = savedHandle;
            m_gridViewInList.ClearSelection();
            m_gridViewNotInList.SelectRow(savedHandle);
        }

        private void RemoveItemsFromInList()
        {
            // store selected row for later.
            int savedHandle = m_gridViewInList.FocusedRowHandle;

            foreach (ListMember member in GetSelectedListMembers(m_gridViewInList))
            {
                member.InList = false;
            }

            UpdateInfo();

            m_gridViewInList.FocusedRowHandle = savedHandle;
            m_gridViewInList.ClearSelection();
            m_gridViewInList.SelectRow(savedHandle);
        }

        /// <summary>
        /// While the IN LIST grid has focus only the Remove button applies.
        /// </summary>
        private void m_gridInList_Enter(object sender, EventArgs e)
        {
            btnAdd.Visibility = BarItemVisibility.Never;
            btnRemove.Visibility = BarItemVisibility.Always;
        }

        /// <summary>
        /// While the NOT IN LIST grid has focus only the Add button applies.
        /// </summary>
        private void m_gridNotInList_Enter(object sender, EventArgs e)
        {
            btnAdd.Visibility = BarItemVisibility.Always;
            btnRemove.Visibility = BarItemVisibility.Never;
        }

        private void m_gridViewInList_ColumnFilterChanged(object sender, EventArgs e)
        {
            // RowCount depends on the filter, so the labels must be recalculated.
            UpdateCounts();
        }

        /// <summary>
        /// Sync the filter between the two grid views. I.e. if the user filters on the column
        /// they will still see what they expect to when switching between views.
        /// </summary>
        private void m_gridViewNotInList_ColumnFilterChanged(object sender, EventArgs e)
        {
            m_gridViewInList.ActiveFilterCriteria = m_gridViewNotInList.ActiveFilterCriteria;
        }

        private void m_gridViewInList_KeyDown(object sender, KeyEventArgs e)
        {
            // Shared by both views. Return or Delete moves the selection to the other list; Tab
            // and Shift+Tab step between the two grids and leave the control through the parent
            // only from the outer grid.
            GridView view = sender as GridView;
            if (view == null)
            {
                return;
            }

            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Delete)
            {
                GridView_ProcessKeyDown(view);
            }

            if (e.KeyCode == Keys.Tab && (e.Modifiers & Keys.Shift) == 0)
            {
                // swap grids.
                if (view == m_gridViewInList)
                {
                    m_gridNotInList.Select();
                }
                else
                {
                    Parent.SelectNextControl(this, forward: true, tabStopOnly: true, nested: true, wrap: false);
                }
            }
            else if (e.KeyCode == Keys.Tab && (e.Modifiers & Keys.Shift) != 0)
            {
                if (view == m_gridViewNotInList)
                {
                    m_gridInList.Select();
                }
                else
                {
                    Parent.SelectNextControl(this, forward: false, tabStopOnly: true, nested: true, wrap: false);
                }
            }
        }

        private void m_gridViewInList_DoubleClick(object sender, EventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null)
            {
                return;
            }

            GridView gridView = (GridView)sender;
            // Hit-testing keeps double-clicks on the header, auto filter row or empty space
            // (negative handles) from moving items.
            var pt = gridView.GridControl.PointToClient(Control.MousePosition);
            var info = gridView.CalcHitInfo(pt);
            if (info.RowHandle < 0)
            {
                return;
            }

            GridView_ProcessKeyDown(view);
        }

        /// <summary>
        /// When new items are added or the whole thing is reset, recalulate
        /// how many items are in/out of the list.
        /// </summary>
        private void UpdateInfo()
        {
            // force repaint of grids.
            bindingSource1.ResetBindings(false);

            UpdateCounts();
        }

        private void UpdateCounts()
        {
            if (_companionType != null && _allItems != null)
            {
                // RowCount counts rows left after both the custom and column filters. Example: 10
                // entities, 3 in list, a filter hiding 2 of the rest gives "8 of 10 ... (3 in list
                // / 5 not in list)".
                m_lblInList.Text = IXLAVO.Util.TS.TranslateFS("In List ({0})", m_gridViewInList.RowCount);
                m_lblNotInList.Text = IXLAVO.Util.TS.TranslateFS("Not In List ({0})", m_gridViewNotInList.RowCount);

                lblListDetail.Caption = $"{m_gridViewInList.RowCount + m_gridViewNotInList.RowCount} of {_allItems.Count} {_companionType.PluralName} shown ({m_gridViewInList.RowCount} in list / {m_gridViewNotInList.RowCount} not in list)";
            }
        }

        /// <summary>
        /// Place the count labels over the row indicator area of each grid.
        /// </summary>
        private void AdjustInListSummaryControlPosition()
        {
            // The ViewInfo property is not public, so it is read via reflection.

            PropertyInfo propertyInfo = Array.Find(typeof(GridView).GetProperties(BindingFlags.Instance | BindingFlags.NonPublic), candidate => candidate.Name.Equals("ViewInfo"));
            // ViewInfo is read from the in-list view through the non-public property found above.
            GridViewInfo viewInfo = propertyInfo.GetValue(m_gridViewInList, null) as GridViewInfo;
            GridViewRects viewRects = viewInfo.ViewRects;
            // The in-list grid shows an auto filter row, so the first row's height plus its
            // separator is skipped; the not-in-list grid has none, so its label covers the whole
            // rows area.
            int HeaderHeight = viewInfo.RowsInfo[0].RowLineHeight + viewInfo.RowsInfo[0].RowSeparatorBounds.Height;
            // Width is the indicator column width, so the label sits over the row indicators.
            m_lblInList.SetBounds(viewRects.Rows.X, viewRects.Rows.Y + HeaderHeight, viewRects.IndicatorWidth, viewRects.Rows.Height - HeaderHeight);


            viewInfo = propertyInfo.GetValue(m_gridViewNotInList, null) as GridViewInfo;
            viewRects = viewInfo.ViewRects;
            m_lblNotInList.SetBounds(viewRects.Rows.X, viewRects.Rows.Y, viewRects.IndicatorWidth, viewRects.Rows.Height);
        }

        /// <summary>
        /// Move items between grids.
        /// </summary>
        private void GridView_ProcessKeyDown(GridView gridView)
        {
            // Views other than these two are ignored.
            if (gridView == m_gridViewNotInList)
            {
                MoveItemsToInList();
            }
            else if (gridView == m_gridViewInList)
            {
                RemoveItemsFromInList();
            }
        }

        /// <summary>
        /// Properly position context menu.
        /// </summary>
        private void GridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            GridView view = sender as GridView;
            // Selecting the grid first fires its Enter handler, so the right Add or Remove button
            // is visible before the menu opens.
            view.GridControl.Select();
            // The menu appears only over data rows; e.Point is in grid coordinates and is
            // converted to screen coordinates.
            if (e.HitInfo.RowHandle >= 0)
            {
                m_contextMenu.ShowPopup(view.GridControl.PointToScreen(e.Point));
            }
        }

        private void m_gridNotInList_Load(object sender, EventArgs e)
        {
            // Shared by both grids so the labels show counts once data is first loaded.
            UpdateCounts();
        }
    }
}
