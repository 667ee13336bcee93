// Stand-in for the DevExpress library (XtraGrid views): views over the rows that GridControl shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedCell, ShowForFocusedRow, ShowOnlyInEditor }
    public enum ScrollVisibility { Never, Always, Auto }

    public class BaseView : Component, ISupportInitialize
    {
        GridControl grid;
        public virtual GridControl GridControl { get => grid; set { grid = value; } }
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool IsLoading => false;
        public virtual int RowCount => GridControl?.Rows.Count ?? 0;
        public virtual int DataRowCount => RowCount;
        public virtual object GetRow(int rowHandle) => null;
        /// <summary>Drops the built print document so the next print builds it again (this stand-in builds it on each print).</summary>
        public void ClearDocument() { }
        public bool IsDetailView => false;
        public BaseView ParentView => null;
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
        public void BeginInit() { }
        public void EndInit() { }
        public virtual void BeginUpdate() => GridControl?.BeginUpdate();
        public virtual void EndUpdate() => GridControl?.EndUpdate();
        public virtual void BeginDataUpdate() => BeginUpdate();
        public virtual void EndDataUpdate() => EndUpdate();
        public virtual void RefreshData() => GridControl?.RefreshDataSource();
        public void LayoutChanged() => GridControl?.Invalidate();
        public void Focus() => GridControl?.Focus();
        public void Invalidate() => GridControl?.Invalidate();
        public virtual void PopulateColumns() { }
        public void SaveLayoutToStream(Stream stream) { }
        public void RestoreLayoutFromStream(Stream stream) { }
        public void SaveLayoutToXml(string path) { }
        public virtual bool IsEditing => GridControl?.IsCurrentCellInEditMode ?? false;
        public virtual bool PostEditor() { GridControl?.EndEdit(); return true; }
        public virtual void CloseEditor() => GridControl?.EndEdit();
        public virtual void ShowEditor() => GridControl?.BeginEdit(true);
        public virtual bool UpdateCurrentRow() { GridControl?.EndEdit(); return true; }
        /// <summary>The in-place editor when it is one of the stand-in's editors (the grid's own cell editors are not).</summary>
        public DevExpress.XtraEditors.BaseEdit ActiveEditor => GridControl?.EditingControl as DevExpress.XtraEditors.BaseEdit;
        public object EditingValue { get => GridControl?.CurrentCell?.EditedFormattedValue; set { if (GridControl?.CurrentCell != null) GridControl.CurrentCell.Value = value; } }
        public string ActiveFilterString { get; set; }
        public DevExpress.Data.Filtering.CriteriaOperator ActiveFilterCriteria { get; set; }
        public bool ActiveFilterEnabled { get; set; } = true;
        public string ViewCaption { get; set; }
        public int ViewCaptionHeight { get; set; }
        public int DetailHeight { get; set; }
        public int LevelIndent { get; set; }
        public int PreviewIndent { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get => GridControl?.BorderStyle ?? default; set { if (GridControl != null) GridControl.BorderStyle = value; } }
        public object GetViewInfo() => null;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event EventHandler Layout;
        public event EventHandler DataSourceChanged;
        public event EventHandler GotFocus;
        public event EventHandler LostFocus;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseWheel;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ColumnFilterChanged;
        public event EventHandler RowCountChanged;
        public event EventHandler TopRowChanged;

        internal void AttachGridEvents(GridControl g)
        {
            g.Click += (s, e) => Click?.Invoke(this, e);
            g.DoubleClick += (s, e) => DoubleClick?.Invoke(this, e);
            g.KeyDown += (s, e) => KeyDown?.Invoke(this, e);
            g.KeyUp += (s, e) => KeyUp?.Invoke(this, e);
            g.KeyPress += (s, e) => KeyPress?.Invoke(this, e);
            g.MouseDown += (s, e) => MouseDown?.Invoke(this, e);
            g.MouseUp += (s, e) => MouseUp?.Invoke(this, e);
            g.MouseMove += (s, e) => MouseMove?.Invoke(this, e);
            g.MouseWheel += (s, e) => MouseWheel?.Invoke(this, e);
            g.Scroll += (s, e) => { if (e.ScrollOrientation == ScrollOrientation.VerticalScroll && e.NewValue != e.OldValue) TopRowChanged?.Invoke(this, EventArgs.Empty); };
            g.GotFocus += (s, e) => GotFocus?.Invoke(this, e);
            g.LostFocus += (s, e) => LostFocus?.Invoke(this, e);
            g.CellBeginEdit += (s, e) => { var a = new CancelEventArgs(); ShowingEditor?.Invoke(this, a); e.Cancel = a.Cancel; };
            g.EditingControlShowing += (s, e) => ShownEditor?.Invoke(this, EventArgs.Empty);
            g.CellEndEdit += (s, e) => HiddenEditor?.Invoke(this, EventArgs.Empty);
            g.Resize += (s, e) => Layout?.Invoke(this, EventArgs.Empty);
        }
        protected void RaiseDataSourceChanged() { DataSourceChanged?.Invoke(this, EventArgs.Empty); RowCountChanged?.Invoke(this, EventArgs.Empty); }
        protected void RaiseColumnFilterChanged() => ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A view with columns: row handles are the grid's row indexes, in data-source order.</summary>
    public class ColumnView : BaseView
    {
        int lastFocused = GridControl.InvalidRowHandle;
        public ColumnView() { Columns = new GridColumnCollection(this); SortInfo = new GridColumnSortInfoCollection(); }
        public override GridControl GridControl
        {
            get => base.GridControl;
            set { if (base.GridControl == value) return; base.GridControl = value; if (value != null) { AttachGridEvents(value); if (value.MainView != this) value.ViewCollection.Add(this); } }
        }
        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; }
        public IReadOnlyList<GridColumn> SortedColumns => SortInfo.Select(s => s.Column).ToList();
        public ColumnViewOptionsBehavior OptionsBehavior { get; } = new ColumnViewOptionsBehavior();
        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
        public ColumnViewOptionsFind OptionsFind { get; } = new ColumnViewOptionsFind();
        public OptionsLayoutGrid OptionsLayout { get; } = new OptionsLayoutGrid();
        public DataControllerStandIn DataController => new DataControllerStandIn(this);
        public string GetRelationName(int rowHandle, int relationIndex) => null;

        internal IList List => GridControl?.DataList;
        public object DataSource => GridControl?.DataSource;
        public Rectangle CustomizationFormBounds { get; set; }
        public GridColumn AutoFillColumn { get; set; }
        public bool IsRowLoaded(int rowHandle) => true;
        public void EnsureRowLoaded(int rowHandle) { }
        public void BeginSelection() { }
        public void EndSelection() { }
        public void CopyToClipboard() { var g = GridControl; if (g != null && g.GetCellCount(DataGridViewElementStates.Selected) > 0) Clipboard.SetDataObject(g.GetClipboardContent()); }
        public int FindRow(object row) { var l = List; return l == null ? GridControl.InvalidRowHandle : l.IndexOf(row) is int i && i >= 0 ? i : GridControl.InvalidRowHandle; }
        protected virtual void VisualClientUpdateLayout() => GridControl?.Invalidate();
        protected virtual object CreateAutoFilterCriterion(GridColumn column, AutoFilterCondition condition, object value, string strVal) => null;
        /// <summary>Whether a restored layout fills the auto filter row from the column filters (the stand-in has no auto filter row).</summary>
        public static bool GuessAutoFilterRowValuesFromFilterAfterRestoreLayout { get; set; }
        /// <summary>The stand-in has no auto filter row editors to fill from the column filters.</summary>
        public void GuessAutoFilterRowValuesFromFilter() { }
        internal void PopulateColumnsIfEmpty() { }
        public override void PopulateColumns() => PopulateColumns(GridControl?.DataSource == null ? null : ListBindingHelper.GetList(GridControl.DataSource, GridControl.DataMember));
        /// <summary>One column per browsable property of the given list's items.</summary>
        public void PopulateColumns(object dataSource)
        {
            Columns.Clear();
            var props = dataSource == null ? null : ListBindingHelper.GetListItemProperties(dataSource);
            if (props == null) return;
            foreach (PropertyDescriptor p in props)
                if (p.IsBrowsable) Columns.AddVisible(p.Name, p.DisplayName);
        }
        internal virtual void OnDataRefreshed() => RaiseDataSourceChanged();

        public GridColumn FocusedColumn
        {
            get { var c = GridControl?.CurrentCell; return c == null ? null : GridControl.Columns[c.ColumnIndex].Tag as GridColumn; }
            set
            {
                var g = GridControl; if (g == null || value == null || g.CurrentCell == null) return;
                var dc = g.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == value);
                if (dc != null) g.CurrentCell = g.Rows[g.CurrentCell.RowIndex].Cells[dc.Index];
            }
        }
        public int FocusedRowHandle
        {
            get => GridControl?.CurrentCell?.RowIndex ?? GridControl.InvalidRowHandle;
            set
            {
                var g = GridControl; if (g == null) return;
                if (value < 0 || value >= g.Rows.Count) { if (value == GridControl.InvalidRowHandle) g.ClearSelection(); return; }
                int col = g.CurrentCell?.ColumnIndex ?? g.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible)?.Index ?? -1;
                if (col >= 0) g.CurrentCell = g.Rows[value].Cells[col];
                if (!OptionsSelectionMulti) { g.ClearSelection(); g.Rows[value].Selected = true; }
            }
        }
        internal virtual bool OptionsSelectionMulti => false;
        public int TopRowIndex { get => GridControl?.FirstDisplayedScrollingRowIndex ?? 0; set { if (GridControl != null && value >= 0 && value < GridControl.Rows.Count) GridControl.FirstDisplayedScrollingRowIndex = value; } }
        public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < RowCount;
        public bool IsDataRow(int rowHandle) => IsValidRowHandle(rowHandle);
        public bool IsGroupRow(int rowHandle) => false;
        public bool IsNewItemRow(int rowHandle) => rowHandle == GridControl.NewItemRowHandle;
        public bool IsFilterRow(int rowHandle) => rowHandle == GridControl.AutoFilterRowHandle;
        public DevExpress.XtraGrid.Views.Grid.RowVisibleState IsRowVisible(int rowHandle) => IsValidRowHandle(rowHandle) && GridControl.Rows[rowHandle].Visible ? (GridControl.Rows[rowHandle].Displayed ? DevExpress.XtraGrid.Views.Grid.RowVisibleState.Visible : DevExpress.XtraGrid.Views.Grid.RowVisibleState.Hidden) : DevExpress.XtraGrid.Views.Grid.RowVisibleState.Hidden;
        public void MakeRowVisible(int rowHandle, bool invalidate) { if (IsValidRowHandle(rowHandle) && GridControl.Rows[rowHandle].Visible) GridControl.FirstDisplayedScrollingRowIndex = rowHandle; }
        public void MakeRowVisible(int rowHandle) => MakeRowVisible(rowHandle, true);
        public int GetRowHandle(int dataSourceIndex) => dataSourceIndex >= 0 && dataSourceIndex < RowCount ? dataSourceIndex : GridControl.InvalidRowHandle;
        public int GetDataSourceRowIndex(int rowHandle) => IsValidRowHandle(rowHandle) ? rowHandle : -1;
        public int GetFocusedDataSourceRowIndex() => GetDataSourceRowIndex(FocusedRowHandle);
        public int GetVisibleIndex(int rowHandle) => rowHandle;
        public override object GetRow(int rowHandle) { var l = List; return l != null && rowHandle >= 0 && rowHandle < l.Count ? l[rowHandle] : null; }
        public object GetFocusedRow() => GetRow(FocusedRowHandle);
        public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row;
        public void MoveFirst() => FocusedRowHandle = 0;
        public void MoveLast() => FocusedRowHandle = RowCount - 1;
        public void MoveNext() => FocusedRowHandle = FocusedRowHandle + 1;

        public object GetRowCellValue(int rowHandle, GridColumn column) => column == null ? null : GetRowCellValue(rowHandle, column.FieldName);
        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            var row = GetRow(rowHandle);
            if (row == null || fieldName == null) return null;
            var col = Columns.ColumnByFieldName(fieldName);
            if (col != null && col.UnboundType != DevExpress.Data.UnboundColumnType.Bound)
            {
                var a = new CustomColumnDataEventArgs(col, rowHandle, row, null, true);
                OnCustomUnboundColumnData(a);
                return a.Value;
            }
            return FieldValue(row, fieldName);
        }
        public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(FocusedRowHandle, column);
        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(FocusedRowHandle, fieldName);
        public void SetRowCellValue(int rowHandle, GridColumn column, object value) { if (column != null) SetRowCellValue(rowHandle, column.FieldName, value); }
        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            var row = GetRow(rowHandle);
            if (row == null) return;
            var col = Columns.ColumnByFieldName(fieldName);
            if (col != null && col.UnboundType != DevExpress.Data.UnboundColumnType.Bound)
                OnCustomUnboundColumnData(new CustomColumnDataEventArgs(col, rowHandle, row, value, false));
            else
            {
                var p = TypeDescriptor.GetProperties(row)[fieldName];
                if (p == null) return;
                p.SetValue(row, value == null || p.PropertyType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType));
            }
            GridControl.InvalidateRow(rowHandle);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, col, value));
        }

        internal static object FieldValue(object row, string fieldName)
        {
            object cur = row;
            foreach (var part in fieldName.Split('.'))
            {
                if (cur == null) return null;
                var p = TypeDescriptor.GetProperties(cur)[part];
                if (p == null) return null;
                cur = p.GetValue(cur);
            }
            return cur;
        }

        // Selection: the grid's selected rows.
        public virtual int[] GetSelectedRows()
        {
            var g = GridControl; if (g == null) return new int[0];
            var rows = g.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index)
                .Concat(g.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex)).Distinct().OrderBy(i => i).ToArray();
            if (rows.Length == 0 && g.CurrentCell != null) rows = new[] { g.CurrentCell.RowIndex };
            return rows;
        }
        public int SelectedRowsCount => GetSelectedRows().Length;
        public void SelectRow(int rowHandle) { if (IsValidRowHandle(rowHandle)) GridControl.Rows[rowHandle].Selected = true; }
        public void SelectAll() => GridControl?.SelectAll();
        public void ClearSelection() => GridControl?.ClearSelection();
        public bool IsRowSelected(int rowHandle) => GetSelectedRows().Contains(rowHandle);

        public void DeleteRow(int rowHandle)
        {
            if (DeleteCore(rowHandle)) RefreshData();
        }
        public void DeleteSelectedRows()
        {
            bool any = false;
            foreach (var h in GetSelectedRows().OrderByDescending(h => h)) any |= DeleteCore(h);
            if (any) RefreshData();
        }
        /// <summary>Removes one row from the data source unless a RowDeleting handler cancels it.</summary>
        bool DeleteCore(int rowHandle)
        {
            var l = List;
            if (l == null || rowHandle < 0 || rowHandle >= l.Count) return false;
            var row = l[rowHandle];
            var a = new DevExpress.Data.RowDeletingEventArgs(rowHandle, row);
            RowDeleting?.Invoke(this, a);
            if (a.Cancel) return false;
            if (l is DataView dv) dv[rowHandle].Delete(); else l.RemoveAt(rowHandle);
            RowDeleted?.Invoke(this, new DevExpress.Data.RowDeletedEventArgs(rowHandle, row));
            return true;
        }
        public void RefreshRow(int rowHandle) { if (IsValidRowHandle(rowHandle)) GridControl.InvalidateRow(rowHandle); }
        public void RefreshRowCell(int rowHandle, GridColumn column) => RefreshRow(rowHandle);
        public void ClearColumnsFilter() { ActiveFilterString = null; RaiseColumnFilterChanged(); }
        public void ClearSorting() => SortInfo.Clear();
        public void BeginSort() { }
        public void EndSort() => EndSorting?.Invoke(this, EventArgs.Empty);
        public event EventHandler EndSorting;
        public void BestFitColumns() => GridControl?.AutoResizeColumns();
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public GridColumn GetColumn(int index) => Columns[index];

        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event RowFilterEventHandler CustomRowFilter;
        public event RowObjectEventHandler RowUpdated;
        public event DevExpress.Data.RowDeletedEventHandler RowDeleted;
        public event DevExpress.Data.RowDeletingEventHandler RowDeleting;
        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;
        public event DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler InitNewRow;

        protected virtual void OnCustomUnboundColumnData(CustomColumnDataEventArgs e) => CustomUnboundColumnData?.Invoke(this, e);

        internal void OnGridFocusMoved()
        {
            int now = FocusedRowHandle;
            if (now == lastFocused) return;
            int prev = lastFocused; lastFocused = now;
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, now));
            FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(now, GetRow(now)));
        }
        internal void OnGridSelectionChanged() => SelectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs(CollectionChangeAction.Refresh, FocusedRowHandle));
        internal void OnGridCellChanged(int rowHandle, GridColumn col)
        {
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, col, col == null ? null : GetRowCellValue(rowHandle, col)));
            RowUpdated?.Invoke(this, new RowObjectEventArgs(rowHandle, GetRow(rowHandle)));
        }
        internal virtual void OnGridCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            if (!(GridControl.Columns[e.ColumnIndex].Tag is GridColumn col)) return;
            object value = e.Value;
            if (col.UnboundType != DevExpress.Data.UnboundColumnType.Bound || col.FieldName.Contains("."))
                value = GetRowCellValue(e.RowIndex, col);
            string text = col.FormatValue(value);
            if (CustomColumnDisplayText != null)
            {
                var a = new CustomColumnDisplayTextEventArgs(col, value, text, e.RowIndex);
                CustomColumnDisplayText(this, a);
                text = a.DisplayText;
            }
            e.Value = text;
            e.FormattingApplied = true;
        }
    }

    public class DataControllerStandIn
    {
        readonly ColumnView view;
        internal DataControllerStandIn(ColumnView view) { this.view = view; }
        /// <summary>The fields of the grid's rows.</summary>
        public DataColumnInfoCollection Columns
        {
            get
            {
                var c = new DataColumnInfoCollection();
                if (view.GridControl?.DataSource != null)
                    foreach (PropertyDescriptor p in ListBindingHelper.GetListItemProperties(ListBindingHelper.GetList(view.GridControl.DataSource, view.GridControl.DataMember)))
                        c.Add(new DevExpress.Data.DataColumnInfo(p));
                return c;
            }
        }
        public int ListSourceRowCount => view.List?.Count ?? 0;
        public object GetRow(int rowHandle) => view.GetRow(rowHandle);
    }

    public class DataColumnInfoCollection : List<DevExpress.Data.DataColumnInfo>
    {
        public DevExpress.Data.DataColumnInfo this[string name] => this.FirstOrDefault(c => c.Name == name);
    }
    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowAddRows { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowDeleteRows { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowGroupExpandAnimation { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public bool FocusLeaveOnTab { get; set; }
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
        public bool AutoExpandAllGroups { get; set; }
        public DevExpress.XtraGrid.Views.Tile.TileViewEditingMode EditingMode { get; set; }
        public bool SmartVertScrollBar { get; set; } = true;
        public DevExpress.Utils.EditorShowMode EditorShowMode { get; set; }
        public bool CopyToClipboardWithColumnHeaders { get; set; }
    }
    public class OptionsLayoutGrid { public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout(); public bool StoreDataSettings { get; set; } = true; }
    public class OptionsColumnLayout { public bool AddNewColumns { get; set; } = true; public bool RemoveOldColumns { get; set; } = true; }
    public class ColumnViewOptionsFilter { public bool AllowFilterEditor { get; set; } = true; public bool AllowColumnMRUFilterList { get; set; } = true; public bool AllowMRUFilterList { get; set; } = true; public bool AllowFilterIncrementalSearch { get; set; } }
    public class ColumnViewOptionsFind { public bool AlwaysVisible { get; set; } public bool AllowFindPanel { get; set; } public DevExpress.XtraEditors.FindPanelBehavior Behavior { get; set; } public bool ShowFindButton { get; set; } = true; }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }
    public delegate void FocusedRowObjectChangedEventHandler(object sender, FocusedRowObjectChangedEventArgs e);
    public class FocusedRowObjectChangedEventArgs : EventArgs
    {
        public FocusedRowObjectChangedEventArgs(int rowHandle, object row) { FocusedRowHandle = rowHandle; Row = row; }
        public int FocusedRowHandle { get; }
        public object Row { get; }
    }
    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, object value, bool isGetData) { Column = column; ListSourceRowIndex = listSourceRowIndex; Row = row; Value = value; IsGetData = isGetData; }
        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public object Row { get; }
        public object Value { get; set; }
        public bool IsGetData { get; }
        public bool IsSetData => !IsGetData;
    }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, object value, string displayText, int rowHandle) { Column = column; Value = value; DisplayText = displayText; ListSourceRowIndex = rowHandle; }
        public GridColumn Column { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
        public int ListSourceRowIndex { get; }
        public int GroupRowHandle => 0;
        public bool IsForGroupRow => false;
    }
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
    public class CustomColumnSortEventArgs : EventArgs
    {
        public GridColumn Column { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public int ListSourceRowIndex1 { get; set; }
        public int ListSourceRowIndex2 { get; set; }
        public int Result { get; set; }
        public bool Handled { get; set; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
        public object RowObject1 { get; set; }
        public object RowObject2 { get; set; }
    }
    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);
    public class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRow, bool visible) { ListSourceRow = listSourceRow; Visible = visible; }
        public int ListSourceRow { get; }
        public bool Visible { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);
    public class RowObjectEventArgs : EventArgs
    {
        public RowObjectEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
    }
    public enum GridRowCellState { Default = 0, Focused = 1, Selected = 2, FocusedCell = 4, Dirty = 8, Even = 16, Odd = 32, Hot = 64, Pressed = 128, GridFocused = 256, FocusedAndGridFocused = 512 }
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(Graphics g, Rectangle bounds, int rowHandle, GridColumn column, object cellValue, string displayText) { Graphics = g; Bounds = bounds; RowHandle = rowHandle; Column = column; CellValue = cellValue; DisplayText = displayText; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public string DisplayText { get; set; }
        public bool Handled { get; set; }
        public object Cell { get; set; }
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.Drawing.GraphicsCache Cache => new DevExpress.Utils.Drawing.GraphicsCache(Graphics);
        public void DefaultDraw() { }
    }
}
