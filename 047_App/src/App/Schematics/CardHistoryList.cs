using System;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM.Criteria;

namespace App.Schematics
{
    /// <summary>
    /// Entity list with selection helpers: the grid view under two names, the refresh kinds asked
    /// of the server, and an event once rows are loaded.
    /// </summary>
    public class CardHistoryList : ActionListControl
    {
        public event EventHandler DataRefreshed;

        public GridView EntityList
        {
            get { return xColumnView1; }
        }

        public GridView gridView1
        {
            get { return xColumnView1; }
        }

        public EntityRefreshTypes RefreshTypes { get; set; }

        public EntityRefreshTypes RefreshRequest
        {
            get { return RefreshTypes; }
            set { RefreshTypes = value; }
        }

        public bool AutoRefresh { get; set; }

        public bool ShowAutoFilterRow
        {
            get { return xColumnView1.OptionsView.ShowAutoFilterRow; }
            set { xColumnView1.OptionsView.ShowAutoFilterRow = value; }
        }

        /// <summary>Shows the filter row and searches the field's text by pattern.</summary>
        public void FilterRegExSearch(string fieldName)
        {
            ShowAutoFilterRow = true;
            var column = xColumnView1.Columns[fieldName];
            if (column != null)
                column.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Like;
        }

        public int RowCount
        {
            get { return xColumnView1.RowCount; }
        }

        public object SelectedObject
        {
            get { return xColumnView1.GetFocusedRow(); }
        }

        public List<object> GetSelectedObjects()
        {
            var list = new List<object>();
            foreach (int handle in xColumnView1.GetSelectedRows())
                list.Add(xColumnView1.GetRow(handle));
            return list;
        }

        public List<T> GetSelectedObjects<T>() where T : class
        {
            return GetSelectedEntities<T>();
        }

        public List<T> GetSelected<T>() where T : class
        {
            return GetSelectedEntities<T>();
        }

        /// <summary>The server changes the rows follow.</summary>
        public EntityRefreshTypes EntityRefreshType
        {
            get { return RefreshTypes; }
            set { RefreshTypes = value; }
        }

        /// <summary>The server filter of the listed rows; setting it lists them anew.</summary>
        public FilterExpression FilterCriteria
        {
            get { return FilterExpression; }
            set { FilterExpression = value; }
        }

        /// <summary>Takes the field's column out of the list and out of the column chooser.</summary>
        public void HideColumnFromLayout(string fieldName)
        {
            var column = xColumnView1.Columns[fieldName];
            if (column == null)
                return;
            column.Visible = false;
            column.OptionsColumn.ShowInCustomizationForm = false;
        }

        public void SetFilters(App.Grid.ListQuery query)
        {
            SetDataSource(query);
        }

        /// <summary>The grid view of the list.</summary>
        public GridView Grid
        {
            get { return xColumnView1; }
        }

        /// <summary>Entity lists page through the server's query of the type.</summary>
        protected override App.Grid.ServerListBase CreateController()
        {
            return new App.Grid.RpcServerModeSource(this, this);
        }

        /// <summary>The server query the rows are paged from: type, criteria, live refresh and row positions.</summary>
        protected App.Grid.RpcServerModeSource DisplayThemePageParams
        {
            get { return RefreshHost as App.Grid.RpcServerModeSource; }
        }

        /// <summary>The filter the list was given, before any navigation restriction.</summary>
        protected FilterExpression InitialGridCriteria
        {
            get { return Query?.AdditionalFilter; }
        }

        protected object FocusedObject
        {
            get { return xColumnView1.GetFocusedRow(); }
        }

        protected List<object> GetFocusedObjects()
        {
            return GetSelectedEntities<object>();
        }

        protected List<T> GetFocusedObjects<T>() where T : class
        {
            return GetSelectedEntities<T>();
        }

        protected void ReloadData()
        {
            RefreshVisibility();
        }

        /// <summary>Puts back the columns of the listed type.</summary>
        protected void ResetLayout()
        {
            xColumnView1.PopulateColumns();
        }

        /// <summary>Fits the columns to their contents.</summary>
        protected void ApplyLayout()
        {
            xColumnView1.BestFitColumns();
        }

        protected override void OnLoadData()
        {
            if (Query != null && DisplayThemePageParams != null)
                DisplayThemePageParams.Criteria = Query.AdditionalFilter;
            base.OnLoadData();
            DataRefreshed?.Invoke(this, EventArgs.Empty);
        }
    }
}
