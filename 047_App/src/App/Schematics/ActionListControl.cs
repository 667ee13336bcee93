using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM.Criteria;

namespace App.Schematics
{
    /// <summary>
    /// Grid list of entities of one type: a ListQuery names the type and filter, the rows come from
    /// the data services, and subclasses style rows through RowStyleInfo.
    /// </summary>
    public class ActionListControl : DevExpress.XtraEditors.XtraUserControl, App.Grid.ICountable
    {
        public GridControl GridControl;
        public GridView xColumnView1;

        public ActionListControl()
        {
            GridControl = new GridControl();
            xColumnView1 = new GridView(GridControl);
            GridControl.MainView = xColumnView1;
            GridControl.Dock = DockStyle.Fill;
            Controls.Add(GridControl);
            xColumnView1.RowStyle += (s, e) => ApplyStyle(GetRowAppearance(e), e.Appearance);
            xColumnView1.RowCellStyle += (s, e) => ApplyStyle(GetCellAppearance(e), e.Appearance);
        }

        App.Grid.ServerListBase refreshHost;

        /// <summary>The list server the rows come from; a subclass without one lists through GenericQuery.</summary>
        protected virtual App.Grid.ServerListBase CreateController()
        {
            return null;
        }

        public App.Grid.ServerListBase RefreshHost
        {
            get { return refreshHost ?? (refreshHost = CreateController()); }
        }

        /// <summary>The first row shown, where the list server starts fetching.</summary>
        int App.Grid.ICountable.Count
        {
            get { return xColumnView1.TopRowIndex; }
        }

        /// <summary>When set, the list server stops refreshing the rows.</summary>
        public virtual bool LiveRefreshPaused
        {
            get { return RefreshHost?.IsBusy ?? false; }
            set { if (RefreshHost != null) RefreshHost.IsBusy = value; }
        }

        protected virtual RowStyleInfo GetRowAppearance(RowStyleEventArgs e)
        {
            return null;
        }

        protected virtual RowStyleInfo GetCellAppearance(RowCellStyleEventArgs e)
        {
            return null;
        }

        static void ApplyStyle(RowStyleInfo info, DevExpress.Utils.AppearanceObject appearance)
        {
            if (info == null)
                return;
            if (!info.BackColour.IsEmpty)
                appearance.BackColor = info.BackColour;
            if (!info.ForeColour.IsEmpty)
                appearance.ForeColor = info.ForeColour;
            if (info.RowAppearanceType == RowAppearanceType.BoldRow)
                appearance.Font = new Font(appearance.Font ?? SystemFonts.DefaultFont, FontStyle.Bold);
        }

        public GridView GridView
        {
            get { return xColumnView1; }
        }

        public GridView View
        {
            get { return xColumnView1; }
        }

        public GridView gridView
        {
            get { return xColumnView1; }
        }

        public App.Grid.ListQuery Query { get; private set; }

        public Type AssignedType
        {
            get { return Query?.Type; }
        }

        public int FocusedRowIndex
        {
            get { return xColumnView1.FocusedRowHandle; }
        }

        public object CurrentEntity
        {
            get { return xColumnView1.GetFocusedRow(); }
        }

        /// <summary>Selected rows that are of type T, in selection order.</summary>
        public List<T> GetSelectedEntities<T>() where T : class
        {
            var list = new List<T>();
            foreach (int handle in xColumnView1.GetSelectedRows())
            {
                if (xColumnView1.GetRow(handle) is T item)
                    list.Add(item);
            }
            return list;
        }

        public List<T> GetSelectedRows<T>() where T : class
        {
            return GetSelectedEntities<T>();
        }

        public List<T> GetSelectedObjectsList<T>() where T : class
        {
            return GetSelectedEntities<T>();
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
            xColumnView1.RestoreLayoutFromStream(stream);
        }

        public void LoadLayout(Stream stream)
        {
            RestoreLayoutFromStream(stream);
        }

        public bool AllowFilter
        {
            get { return xColumnView1.OptionsCustomization.AllowFilter; }
            set { xColumnView1.OptionsCustomization.AllowFilter = value; }
        }

        public bool AllowSort
        {
            get { return xColumnView1.OptionsCustomization.AllowSort; }
            set { xColumnView1.OptionsCustomization.AllowSort = value; }
        }

        public bool AllowModifyColumns
        {
            get { return xColumnView1.OptionsCustomization.AllowColumnMoving; }
            set
            {
                xColumnView1.OptionsCustomization.AllowColumnMoving = value;
                xColumnView1.OptionsCustomization.AllowQuickHideColumns = value;
            }
        }

        public string ListEmptyText { get; set; }

        /// <summary>When set, rows are fetched only once the control is shown.</summary>
        public bool LoadOnDemand { get; set; }

        public void SetDataSource(App.Grid.ListQuery query)
        {
            Query = query;
            if (!LoadOnDemand || Visible)
                LoadData();
        }

        /// <summary>Lists the query's rows, with filtering, sorting and column changes as the operator's
        /// feature permissions allow; subclasses add their own item permissions.</summary>
        public virtual void ApplyItemPermissions(App.Grid.ListQuery query)
        {
            AllowFilter = ClientContext.ClientSession.Permissions.IsFeaturePermitted(p => p.CanFilterLists);
            AllowSort = ClientContext.ClientSession.Permissions.IsFeaturePermitted(p => p.CanSortLists);
            AllowModifyColumns = ClientContext.ClientSession.Permissions.IsFeaturePermitted(p => p.CanModifyListColumns);
            SetDataSource(query);
        }

        /// <summary>Called each time the rows have been loaded or shown anew.</summary>
        protected virtual void OnDataLoaded()
        {
        }

        public void SetQuery(App.Grid.ListQuery query)
        {
            SetDataSource(query);
        }

        public void LoadType(App.Grid.ListQuery query)
        {
            SetDataSource(query);
        }

        public void BeginLoad(App.Grid.ListQuery query)
        {
            SetDataSource(query);
        }

        public void AddFilterCards(App.Grid.ListQuery query)
        {
            SetDataSource(query);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && LoadOnDemand && Query != null && GridControl.DataSource == null)
                LoadData();
        }

        bool loadingData;

        /// <summary>
        /// Lists the query's rows through OnLoadData; a subclass's OnLoadData that sets a new data
        /// source has its rows listed at once, without OnLoadData being called again.
        /// </summary>
        void LoadData()
        {
            if (loadingData)
            {
                LoadRows();
                return;
            }
            loadingData = true;
            try
            {
                OnLoadData();
            }
            finally
            {
                loadingData = false;
            }
        }

        protected virtual void OnLoadData()
        {
            LoadRows();
        }

        void LoadRows()
        {
            if (Query == null)
                return;
            xColumnView1.ActiveFilterCriteria = Query.Filter;
            if (RefreshHost != null)
            {
                RefreshHost.ElementType = Query.Type;
                RefreshHost.Changed -= OnRefreshHostChanged;
                RefreshHost.Changed += OnRefreshHostChanged;
                if (GridControl.DataSource != RefreshHost)
                    SubscribeToProgress();
                GridControl.DataSource = RefreshHost;
                return;
            }
            GridControl.DataSource = ClientContext.ClientSession.Services.DataServices.GenericQuery(Query.Type, Query.AdditionalFilter, null);
            OnDataLoaded();
            ListChanged?.Invoke(this, EventArgs.Empty);
        }

        void OnRefreshHostChanged(object sender, EventArgs e)
        {
            UpdateSelectedReview();
            GridControl.RefreshDataSource();
            RefreshRowSelection();
            OnDataLoaded();
            ListChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Raised each time the rows have been loaded or shown anew.</summary>
        public event EventHandler ListChanged;

        /// <summary>Filter a subclass adds to its own query (a filtered panel's filter).</summary>
        public FilterExpression ExtraFilter { get; set; }

        /// <summary>The server filter of the current query; setting it lists the rows anew.</summary>
        public FilterExpression FilterExpression
        {
            get { return Query?.AdditionalFilter; }
            set
            {
                if (Query == null)
                    return;
                Query.AdditionalFilter = value;
                LoadData();
            }
        }

        /// <summary>The rows listed now.</summary>
        public IList Entities
        {
            get { return GridControl.DataSource as IList ?? new object[0]; }
        }

        public int DisplayedCount
        {
            get { return xColumnView1.DataRowCount; }
        }

        IDataQuery refreshQuery;
        EntityRefreshTypes refreshType;

        /// <summary>The server changes that list the rows anew; None follows no changes.</summary>
        public EntityRefreshTypes RefreshType
        {
            get { return refreshType; }
            set
            {
                if (refreshType == value)
                    return;
                refreshType = value;
                if (refreshQuery != null)
                    refreshQuery.DataChanged -= OnServerDataChanged;
                refreshQuery = value == EntityRefreshTypes.None ? null : ClientContext.ClientSession.DataServices.CreateRefreshQuery(value);
                if (refreshQuery != null)
                    refreshQuery.DataChanged += OnServerDataChanged;
            }
        }

        void OnServerDataChanged(object sender, EventArgs e)
        {
            if (IsHandleCreated && !LiveRefreshPaused)
                BeginInvoke((MethodInvoker)LoadData);
        }

        /// <summary>Lists the rows anew.</summary>
        public virtual void RefreshVisibility()
        {
            LoadData();
        }

        /// <summary>A hidden list stops following live changes; shown again it follows them.</summary>
        public virtual void UpdateVisibility(bool visible)
        {
            LiveRefreshPaused = !visible;
        }

        /// <summary>When set, several rows can be selected at once.</summary>
        public bool AllowSelection
        {
            get { return xColumnView1.OptionsSelection.MultiSelect; }
            set { xColumnView1.OptionsSelection.MultiSelect = value; }
        }

        /// <summary>Orders the rows by the field, largest first; the list server reads the sort.</summary>
        public void SortByDescending(string fieldName)
        {
            xColumnView1.SortInfo.ClearAndAddRange(new[] { new DevExpress.XtraGrid.Columns.GridColumnSortInfo(xColumnView1.Columns[fieldName], DevExpress.Data.ColumnSortOrder.Descending) });
        }

        /// <summary>The display theme the rows are coloured by; null where none applies.</summary>
        public IXLAVO.Integriti.DbObjects.DisplayTheme ActiveDisplayTheme { get; set; }

        /// <summary>Paints the rows again in the colours of the active display theme.</summary>
        public virtual void UpdateActiveDisplayTheme()
        {
            xColumnView1.LayoutChanged();
        }

        /// <summary>Remembers the selected row before the list server's rows are shown anew.</summary>
        protected virtual void UpdateSelectedReview()
        {
        }

        /// <summary>Selects the remembered row again once the rows are shown anew.</summary>
        protected virtual void RefreshRowSelection()
        {
        }

        /// <summary>Called once a list server is bound, so a subclass can follow its progress.</summary>
        protected virtual void SubscribeToProgress()
        {
        }

        /// <summary>The row under the mouse pointer; null where the pointer is on no row.</summary>
        public object HoveredObject
        {
            get
            {
                var hit = xColumnView1.CalcHitInfo(GridControl.PointToClient(Control.MousePosition));
                return hit.InRow ? xColumnView1.GetRow(hit.RowHandle) : null;
            }
        }

        public enum RowAppearanceType
        {
            None,
            Row,
            BoldRow,
            Yellow,
            Cell,
            DisabledRow,
        }

        /// <summary>Colours and font weight a subclass gives a row or cell.</summary>
        public class RowStyleInfo
        {
            public RowAppearanceType RowAppearanceType { get; set; }
            public Color BackColour { get; set; }
            public Color ForeColour { get; set; }
        }
    }
}
