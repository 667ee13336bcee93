// Stand-in for the DevExpress library (XtraGrid GridView, columns, hit info).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DXMouseEventArgs = DevExpress.Utils.DXMouseEventArgs;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>How a view shows that rows are being loaded.</summary>
    public enum WaitAnimationOptions { Default, Indicator, Panel, None }

    public enum NewItemRowPosition { None, Top, Bottom }
    public enum GroupDrawMode { Default, Standard, Office, Office2003 }
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
    public enum GridMenuType { User, Summary, Column, Group, Row, AutoFilter }
    public enum RowVisibleState { Hidden, Visible, Partially }
    public enum EditFormBindingMode { Default, Cached, Direct }
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum DetailMode { Default, Classic, Embedded }
    public enum DetailExpandButtonMode { Default, AlwaysEnabled, CheckDefaultDetail, CheckAllDetails }
    [Flags] public enum ScrollStyleFlags { None = 0, LiveHorzScroll = 1, LiveVertScroll = 2 }

    public class GridView : ColumnView
    {
        public GridView() { }
        public GridView(GridControl grid) { GridControl = grid; }
        public new GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsEditForm OptionsEditForm { get; } = new GridOptionsEditForm();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsClipboard OptionsClipboard { get; } = new GridOptionsClipboard();
        public GridGroupSummaryItemCollection GroupSummary { get; } = new GridGroupSummaryItemCollection();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public ScrollStyleFlags ScrollStyle { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public ScrollVisibility VertScrollVisibility { get; set; }
        public int RowHeight { get; set; } = -1;
        public int GroupRowHeight { get; set; }
        public int FooterPanelHeight { get; set; }
        public int ColumnPanelRowHeight { get; set; }
        public int FixedLineWidth { get; set; }
        public int IndicatorWidth { get; set; }
        public string PreviewFieldName { get; set; }
        public int GroupCount { get; set; }
        public string GroupFormat { get; set; }
        internal override bool OptionsSelectionMulti => OptionsSelection.MultiSelect;

        public override GridControl GridControl
        {
            get => base.GridControl;
            set
            {
                base.GridControl = value;
                if (value == null) return;
                value.CellMouseClick += (s, e) =>
                {
                    if (e.RowIndex < 0) return;
                    var col = e.ColumnIndex >= 0 ? value.Columns[e.ColumnIndex].Tag as GridColumn : null;
                    RowClick?.Invoke(this, new RowClickEventArgs(new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, 0), e.RowIndex));
                    RowCellClick?.Invoke(this, new RowCellClickEventArgs(new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, 0), e.RowIndex, col));
                };
                value.RowPrePaint += (s, e) =>
                {
                    if (RowStyle == null) return;
                    var a = new RowStyleEventArgs(e.RowIndex, DevExpress.XtraGrid.Views.Base.GridRowCellState.Default);
                    RowStyle(this, a);
                    var st = value.Rows[e.RowIndex].DefaultCellStyle;
                    if (!a.Appearance.BackColor.IsEmpty) st.BackColor = a.Appearance.BackColor;
                    if (!a.Appearance.ForeColor.IsEmpty) st.ForeColor = a.Appearance.ForeColor;
                };
                value.MouseUp += (s, e) =>
                {
                    if (e.Button != MouseButtons.Right || PopupMenuShowing == null) return;
                    var hi = CalcHitInfo(e.Location);
                    PopupMenuShowing(this, new PopupMenuShowingEventArgs(hi.InColumnPanel ? GridMenuType.Column : GridMenuType.Row, new DevExpress.XtraGrid.Menu.GridViewMenu(this), hi, e.Location));
                };
            }
        }

        internal override void OnGridCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnGridCellFormatting(e);
            if (RowCellStyle == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var a = new RowCellStyleEventArgs(e.RowIndex, GridControl.Columns[e.ColumnIndex].Tag as GridColumn);
            RowCellStyle(this, a);
            if (!a.Appearance.BackColor.IsEmpty) e.CellStyle.BackColor = a.Appearance.BackColor;
            if (!a.Appearance.ForeColor.IsEmpty) e.CellStyle.ForeColor = a.Appearance.ForeColor;
        }

        public GridHitInfo CalcHitInfo(Point pt)
        {
            var info = new GridHitInfo { HitPoint = pt };
            var g = GridControl; if (g == null) return info;
            var h = g.HitTest(pt.X, pt.Y);
            info.RowHandle = h.RowIndex >= 0 ? h.RowIndex : GridControl.InvalidRowHandle;
            info.Column = h.ColumnIndex >= 0 ? g.Columns[h.ColumnIndex].Tag as GridColumn : null;
            info.HitTest = h.Type == DataGridViewHitTestType.Cell ? GridHitTest.RowCell
                : h.Type == DataGridViewHitTestType.ColumnHeader ? GridHitTest.Column
                : h.Type == DataGridViewHitTestType.RowHeader ? GridHitTest.RowIndicator : GridHitTest.EmptyRow;
            return info;
        }
        public GridHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));

        public void ExpandMasterRow(int rowHandle) { }
        public void CollapseMasterRow(int rowHandle) { }
        public void SetMasterRowExpanded(int rowHandle, bool expanded) { }
        public bool GetMasterRowExpanded(int rowHandle) => false;
        public void CollapseAllDetails() { }
        public bool IsMasterRowEmpty(int rowHandle) => true;
        public void SetGroupLevelExpanded(int level, bool expanded, bool recursive) { }
        public void ClearGrouping() { }
        public void SetAutoFilterValue(GridColumn column, object value, DevExpress.XtraGrid.Columns.AutoFilterCondition condition) { }
        public void ShowCustomization() { }
        public void ColumnsCustomization(System.Drawing.Point location) => ShowCustomization();
        public GridCell[] GetSelectedCells() => GridControl == null ? new GridCell[0] :
            GridControl.SelectedCells.Cast<DataGridViewCell>().Select(c => new GridCell(c.RowIndex, GridControl.Columns[c.ColumnIndex].Tag as GridColumn)).ToArray();
        public GridOptionsScrollAnnotations OptionsScrollAnnotations { get; } = new GridOptionsScrollAnnotations();
        public BaseView GetDetailView(int rowHandle, int relationIndex) => null;
        protected GridViewInfo ViewInfo => GridControl == null ? null : new GridViewInfo(GridControl);
        public new object GetViewInfo() => ViewInfo;
        public bool IsCellSelected(int rowHandle, GridColumn column) => GetSelectedCells().Any(c => c.RowHandle == rowHandle && c.Column == column);

        public event RowStyleEventHandler RowStyle;
        public event RowCellStyleEventHandler RowCellStyle;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowClickEventHandler RowClick;
        public event RowCellClickEventHandler RowCellClick;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event MasterRowEmptyEventHandler MasterRowEmpty;
    }

    public class GridOptionsScrollAnnotations { public DevExpress.Utils.DefaultBoolean ShowFocusedRow { get; set; } }
    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);
    public class IndicatorObjectInfoArgs { public string DisplayText { get; set; } public int ImageIndex { get; set; } = -1; }
    public class RowIndicatorCustomDrawEventArgs : EventArgs { public IndicatorObjectInfoArgs Info { get; } = new IndicatorObjectInfoArgs(); public int RowHandle { get; set; } public bool Handled { get; set; } public Graphics Graphics { get; set; } public Rectangle Bounds { get; set; } }
    public class GridViewAppearances
    {
        public DevExpress.Utils.AppearanceObject GroupRow { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject Row { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject FocusedRow { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject SelectedRow { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject HeaderPanel { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject Empty { get; } = new DevExpress.Utils.AppearanceObject();
    }
    public class GridCell { public GridCell(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; } public int RowHandle { get; } public GridColumn Column { get; } }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public DevExpress.Utils.DefaultBoolean ShowVerticalLines { get; set; }
        public DevExpress.Utils.DefaultBoolean ShowHorizontalLines { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowFooter { get; set; }
        public bool ShowPreview { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowDetailButtons { get; set; } = true;
        public bool ColumnAutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool RowAutoHeight { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public GroupDrawMode GroupDrawMode { get; set; }
        public bool ShareLookAndFeelWithChildren { get; set; } = true;
        public bool UseParentAutoScaleFactor { get; set; }
        public bool ShowIndentAsRowStyle { get; set; }
        public bool RightToLeftMirroringApplied { get; set; }
        public WaitAnimationOptions WaitAnimationOptions { get; set; }
        public object BestFitMode { get; set; }
    }
    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool InvertSelection { get; set; }
        public bool ResetSelectionClickOutsideCheckboxSelector { get; set; }
        public string CheckBoxSelectorField { get; set; }
        public bool KeepSelectedOnClick { get; set; } = true;
    }
    public class GridOptionsCustomization
    {
        public bool AllowGroup { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowRowSizing { get; set; }
    }
    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
        public bool EnableDetailToolTip { get; set; }
        public bool AutoZoomDetail { get; set; }
        public bool AllowZoomDetail { get; set; } = true;
        public DetailMode DetailMode { get; set; }
        public DetailExpandButtonMode SmartDetailExpandButtonMode { get; set; }
    }
    public class GridOptionsMenu { public bool EnableColumnMenu { get; set; } = true; public bool EnableGroupPanelMenu { get; set; } = true; public bool EnableFooterMenu { get; set; } = true; public bool ShowAutoFilterRowItem { get; set; } = true; }
    public class GridOptionsEditForm { public DevExpress.Utils.DefaultBoolean ShowOnF2Key { get; set; } public DevExpress.Utils.DefaultBoolean ShowOnEnterKey { get; set; } public DevExpress.Utils.DefaultBoolean ShowOnDoubleClick { get; set; } public EditFormBindingMode BindingMode { get; set; } }
    public class GridOptionsNavigation { public bool AutoFocusNewRow { get; set; } public bool EnterMoveNextColumn { get; set; } }
    public class GridOptionsClipboard { public DevExpress.Utils.DefaultBoolean AllowCopy { get; set; } }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, DevExpress.XtraGrid.Views.Base.GridRowCellState state) { RowHandle = rowHandle; State = state; }
        public int RowHandle { get; }
        public DevExpress.XtraGrid.Views.Base.GridRowCellState State { get; }
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
        public bool HighPriority { get; set; }
    }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
        public object CellValue { get; set; }
    }
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, DevExpress.XtraEditors.Repository.RepositoryItem item) { RowHandle = rowHandle; Column = column; RepositoryItem = item; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public DevExpress.XtraEditors.Repository.RepositoryItem RepositoryItem { get; set; }
        public object CellValue { get; set; }
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, DevExpress.XtraGrid.Menu.GridViewMenu menu, GridHitInfo hitInfo, Point point) { MenuType = menuType; Menu = menu; HitInfo = hitInfo; Point = point; }
        public GridMenuType MenuType { get; }
        public DevExpress.XtraGrid.Menu.GridViewMenu Menu { get; set; }
        public GridHitInfo HitInfo { get; }
        public Point Point { get; }
        public bool Allow { get; set; } = true;
    }
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);
    public class RowClickEventArgs : DXMouseEventArgs
    {
        public RowClickEventArgs(DXMouseEventArgs me, int rowHandle) : base(me.Button, me.Clicks, me.X, me.Y, me.Delta) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }
    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);
    public class RowCellClickEventArgs : RowClickEventArgs
    {
        public RowCellClickEventArgs(DXMouseEventArgs me, int rowHandle, GridColumn column) : base(me, rowHandle) { Column = column; }
        public GridColumn Column { get; }
        public object CellValue { get; set; }
    }
    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);
    public class InitNewRowEventArgs : EventArgs { public InitNewRowEventArgs(int rowHandle) { RowHandle = rowHandle; } public int RowHandle { get; } }
    public delegate void MasterRowEmptyEventHandler(object sender, MasterRowEmptyEventArgs e);
    public class MasterRowEmptyEventArgs : EventArgs { public int RowHandle { get; set; } public int RelationIndex { get; set; } public bool IsEmpty { get; set; } }
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    /// <summary>Layout of a view: how high its header and rows really are.</summary>
    public abstract class BaseViewInfo
    {
        /// <summary>The height the header and rows take up within viewRect (at most its height).</summary>
        public abstract int CalcRealViewHeight(System.Drawing.Rectangle viewRect, bool includeHeader);
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridViewRects { public Rectangle Rows { get; set; } public Rectangle Client { get; set; } public int IndicatorWidth { get; set; } }
    public class GridRowInfo { public int RowHandle { get; set; } public int RowLineHeight { get; set; } public Rectangle RowSeparatorBounds { get; set; } }
    /// <summary>Where the grid draws its parts, read from the grid control.</summary>
    public class GridViewInfo : DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo
    {
        readonly int header, rowsHeight;
        internal GridViewInfo(GridControl g)
        {
            var client = g.ClientRectangle;
            header = g.ColumnHeadersVisible ? g.ColumnHeadersHeight : 0;
            rowsHeight = g.Rows.GetRowsHeight(System.Windows.Forms.DataGridViewElementStates.Visible);
            ViewRects = new GridViewRects { Client = client, Rows = new Rectangle(client.X, client.Y + header, client.Width, Math.Max(0, client.Height - header)), IndicatorWidth = g.RowHeadersVisible ? g.RowHeadersWidth : 0 };
            RowsInfo = new List<GridRowInfo> { new GridRowInfo { RowHandle = 0, RowLineHeight = g.RowTemplate.Height } };
        }
        public GridViewRects ViewRects { get; }
        public List<GridRowInfo> RowsInfo { get; }
        public override int CalcRealViewHeight(Rectangle viewRect, bool includeHeader) => Math.Min(viewRect.Height, (includeHeader ? header : 0) + rowsHeight);
    }
    public class GridCellInfo { public Rectangle CellButtonRect { get; set; } public DevExpress.XtraGrid.Views.Base.GridRowCellState State { get; set; } public int RowHandle { get; set; } public GridColumn Column { get; set; } }
    public enum GridHitTest { None, Column, ColumnEdge, ColumnPanel, Row, RowCell, RowIndicator, EmptyRow, GroupPanel, Footer, RowDetail, FilterPanel }
    public class GridHitInfo
    {
        public Point HitPoint { get; set; }
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; set; }
        public GridHitTest HitTest { get; set; }
        public bool InRow => RowHandle >= 0;
        public bool InRowCell => HitTest == GridHitTest.RowCell;
        public bool InDataRow => InRow;
        public bool InColumn => HitTest == GridHitTest.Column;
        public bool InColumnPanel => HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnPanel;
        public bool InGroupPanel => HitTest == GridHitTest.GroupPanel;
        public bool InGroupRow => false;
        public bool IsValid => true;
    }
}

namespace DevExpress.XtraGrid.Menu
{
    public class GridViewMenu
    {
        public GridViewMenu(DevExpress.XtraGrid.Views.Grid.GridView view) { View = view; }
        public DevExpress.XtraGrid.Views.Grid.GridView View { get; }
        public List<DevExpress.Utils.Menu.DXMenuItem> Items { get; } = new List<DevExpress.Utils.Menu.DXMenuItem>();
    }
    public class GridViewColumnMenu : GridViewMenu { public GridViewColumnMenu(DevExpress.XtraGrid.Views.Grid.GridView view) : base(view) { } public GridColumn Column { get; set; } }
}

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId { MenuColumnRemoveColumn, MenuColumnColumnCustomization, MenuColumnBestFitAllColumns, MenuColumnBestFit }
}

namespace DevExpress.XtraGrid.Columns
{
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith, DoesNotContain, DoesNotEqual, Greater, GreaterOrEqual, Less, LessOrEqual }

    public class GridColumn : Component
    {
        string caption;
        public GridColumn() { }
        public ColumnView View { get; internal set; }
        public string Name { get; set; }
        public string FieldName { get; set; } = "";
        public string Caption { get => caption; set => caption = value; }
        public string CustomizationCaption { get; set; }
        public string ToolTip { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get => visibleIndex; set { visibleIndex = value; Visible = value >= 0; } }
        int visibleIndex = -1;
        public int AbsoluteIndex => View?.Columns.IndexOf(this) ?? -1;
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public int SortIndex { get; set; } = -1;
        public int GroupIndex { get; set; } = -1;
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public ColumnFilterMode FilterMode { get; set; }
        public object Tag { get; set; }
        /// <summary>The type of the field in the grid's data source.</summary>
        public Type ColumnType
        {
            get
            {
                var g = View?.GridControl;
                var list = g?.DataSource == null ? null : ListBindingHelper.GetList(g.DataSource, g.DataMember);
                var p = list == null ? null : ListBindingHelper.GetListItemProperties(list).Find(FieldName ?? "", false);
                return p?.PropertyType ?? typeof(object);
            }
        }
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }
        public DevExpress.Utils.FormatInfo DisplayFormat { get; } = new DevExpress.Utils.FormatInfo();
        public DevExpress.Utils.AppearanceObject AppearanceCell { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject AppearanceHeader { get; } = new DevExpress.Utils.AppearanceObject();
        public ColumnFilterInfo FilterInfo { get; set; } = new ColumnFilterInfo();
        public DevExpress.XtraGrid.Columns.FixedStyle Fixed { get; set; }
        public DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum ShowButtonMode { get; set; }
        public string FieldNameSortGroup { get; set; }
        public string GetCaption() => string.IsNullOrEmpty(caption) ? FieldName : caption;
        public void BestFit() { }
        internal string FormatValue(object value)
        {
            var fs = DisplayFormat.FormatString;
            if (value == null) return "";
            if (!string.IsNullOrEmpty(fs) && value is IFormattable f) return fs.Contains("{") ? string.Format(fs, value) : f.ToString(fs, null);
            return Convert.ToString(value);
        }
    }
    public enum FixedStyle { None, Left, Right }
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; } = true;
        public DevExpress.Utils.DefaultBoolean AllowSort { get; set; }
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public DevExpress.Utils.DefaultBoolean AllowGroup { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowMerge { get; set; }
        public bool AllowShowHide { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
    }
    public class OptionsColumnFilter { public DevExpress.Utils.DefaultBoolean AllowFilterModeChanging { get; set; } public bool AllowFilter { get; set; } = true; public bool AllowAutoFilter { get; set; } = true; public AutoFilterCondition AutoFilterCondition { get; set; } }

    public class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
    {
        readonly ColumnView view;
        public GridColumnCollection(ColumnView view) { this.view = view; }
        public GridColumn this[int index] => (GridColumn)List[index];
        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);
        public GridColumn Add() { var c = new GridColumn(); Add(c); return c; }
        public void Add(GridColumn column) { column.View = view; List.Add(column); }
        public GridColumn AddField(string fieldName) { var c = new GridColumn { FieldName = fieldName }; Add(c); return c; }
        public GridColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.VisibleIndex = Count - 1; return c; }
        public GridColumn AddVisible(string fieldName, string caption) { var c = AddVisible(fieldName); c.Caption = caption; return c; }
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }
        public void Insert(int index, GridColumn column) { column.View = view; List.Insert(index, column); }
        public void Remove(GridColumn column) => List.Remove(column);
        public int IndexOf(GridColumn column) => List.IndexOf(column);
        public bool Contains(GridColumn column) => List.Contains(column);
        public void ForEach(Action<GridColumn> action) { foreach (GridColumn c in InnerList.Cast<GridColumn>().ToList()) action(c); }
        public GridColumn ColumnByFieldName(string fieldName) => this.FirstOrDefault(c => c.FieldName == fieldName);
        public new IEnumerator<GridColumn> GetEnumerator() => InnerList.Cast<GridColumn>().GetEnumerator();
        protected override void OnClearComplete() => view?.GridControl?.RefreshDataSource();
    }

    public class ColumnFilterInfo { public ColumnFilterInfo() { } public ColumnFilterInfo(object filterCriteria) { FilterCriteria = filterCriteria; } public object FilterCriteria { get; } public string FilterString => FilterCriteria?.ToString() ?? ""; }
    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, DevExpress.Data.ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get; }
    }
    public class GridColumnSortInfoCollection : List<GridColumnSortInfo>
    {
        public void AddRange(GridColumnSortInfo[] items) => base.AddRange(items);
        public void ClearAndAddRange(GridColumnSortInfo[] items) { Clear(); base.AddRange(items); }
        public void ClearSorting() => Clear();
    }
}
