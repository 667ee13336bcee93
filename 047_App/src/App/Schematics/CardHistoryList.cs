using System;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;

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

        public int RowCount
        {
            get { return xColumnView1.RowCount; }
        }

        public object SelectedObject
        {
            get { return xColumnView1.GetFocusedRow(); }
        }

        public IEnumerable<object> GetSelectedObjects()
        {
            foreach (int handle in xColumnView1.GetSelectedRows())
                yield return xColumnView1.GetRow(handle);
        }

        public void SetFilters(App.Grid.ListQuery query)
        {
            SetDataSource(query);
        }

        protected override void OnLoadData()
        {
            base.OnLoadData();
            DataRefreshed?.Invoke(this, EventArgs.Empty);
        }
    }
}
