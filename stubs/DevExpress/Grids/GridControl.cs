// Stand-in for the DevExpress library (XtraGrid): a GridControl built on the WinForms DataGridView.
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
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
    public enum ColumnFilterMode { Value, DisplayText }

    /// <summary>Shows the rows of DataSource (a list or a DataTable) through MainView's columns.</summary>
    public class GridControl : DataGridView, ISupportInitialize, DevExpress.XtraPrinting.IPrintable
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int AutoFilterRowHandle = -2147483646;
        public const int NewItemRowHandle = -2147483647;
        /// <summary>Drawing through DirectX; this stand-in always draws through GDI.</summary>
        public DevExpress.Utils.DefaultBoolean UseDirectXPaint { get; set; }
        BaseView mainView;
        object dataSource;
        int updateLock;

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            RowHeadersVisible = false;
            BackgroundColor = SystemColors.Window;
            ViewCollection = new ViewCollection(this);
            LevelTree = new GridLevelNode();
            RepositoryItems = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
            EmbeddedNavigator = new ControlNavigator();
            CurrentCellChanged += (s, e) => (mainView as ColumnView)?.OnGridFocusMoved();
            base.SelectionChanged += (s, e) => (mainView as ColumnView)?.OnGridSelectionChanged();
            CellValueChanged += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0) (mainView as ColumnView)?.OnGridCellChanged(e.RowIndex, (GridColumn)Columns[e.ColumnIndex].Tag); };
            CellFormatting += (s, e) => (mainView as ColumnView)?.OnGridCellFormatting(e);
            CellDoubleClick += (s, e) => OnDoubleClick(EventArgs.Empty);
            DataError += (s, e) => e.ThrowException = false;
        }

        public new object DataSource
        {
            get => dataSource;
            set
            {
                if (dataSource is BindingSource old) old.ListChanged -= OnBindingSourceListChanged;
                dataSource = value;
                if (value is BindingSource bs) bs.ListChanged += OnBindingSourceListChanged;
                RefreshDataSource();
            }
        }
        // The grid reads a binding source's list itself, as the real grid does, so that it does not depend on the
        // binding source's currency manager (which its owner may leave suspended); a reset of the list shows anew.
        void OnBindingSourceListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.Reset) RefreshDataSource();
        }

        public BaseView MainView
        {
            get
            {
                if (mainView == null) { mainView = new GridView(); mainView.GridControl = this; }
                return mainView;
            }
            set
            {
                mainView = value;
                if (value != null && value.GridControl != this) value.GridControl = this;
                RefreshDataSource();
            }
        }
        public BaseView DefaultView => MainView;
        public BaseView FocusedView { get => MainView; set { } }
        public ViewCollection ViewCollection { get; }
        public ViewCollection Views => ViewCollection;
        public GridLevelNode LevelTree { get; }
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; }
        public ControlNavigator EmbeddedNavigator { get; }
        public bool UseEmbeddedNavigator { get; set; }
        public object MenuManager { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public DevExpress.Utils.DefaultBoolean AllowRestoreSelectionAndFocusedRow { get; set; }
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
        {
            get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Default;
            set => base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
        }
        public event EventHandler Load;
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Load?.Invoke(this, EventArgs.Empty); }
        public bool IsUpdateLocked => updateLock > 0;

        public void BeginUpdate() => updateLock++;
        public void EndUpdate() { if (--updateLock <= 0) { updateLock = 0; RefreshDataSource(); } }
        public void BeginInit() { updateLock++; }
        public void EndInit() { EndUpdate(); }
        public void ForceInitialize() => RefreshDataSource();

        /// <summary>The rows of DataSource as a list (a DataTable gives its DataView).</summary>
        public IList DataList => dataSource == null ? null : ListBindingHelper.GetList(dataSource, DataMember) as IList;

        public void RefreshDataSource()
        {
            if (updateLock > 0) return;
            var view = mainView as ColumnView;
            view?.PopulateColumnsIfEmpty();
            Columns.Clear();
            if (view != null)
                foreach (var col in view.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex))
                {
                    var dc = new DataGridViewTextBoxColumn
                    {
                        DataPropertyName = col.FieldName,
                        HeaderText = col.GetCaption(),
                        Name = col.Name ?? col.FieldName,
                        ReadOnly = !col.OptionsColumn.AllowEdit || col.OptionsColumn.ReadOnly,
                        Tag = col,
                    };
                    if (col.Width > 0) dc.Width = col.Width;
                    Columns.Add(dc);
                }
            // A list without column descriptions still shows its rows through auto-generated columns.
            AutoGenerateColumns = Columns.Count == 0;
            base.DataSource = null;
            base.DataSource = (dataSource as BindingSource)?.List ?? dataSource;
            view?.OnDataRefreshed();
        }


    }

    /// <summary>A split container holding a grid in its first panel.</summary>
    public class GridSplitContainer : SplitContainer { public GridControl Grid { get; set; } }

    public class ControlNavigator : Control
    {
        public ControlNavigator() { Visible = false; }
        public NavigatorButtons Buttons { get; } = new NavigatorButtons();
        public event EventHandler<NavigatorButtonClickEventArgs> ButtonClick;
    }
    public class NavigatorButtons
    {
        public NavigatorButton Append { get; } = new NavigatorButton();
        public NavigatorButton Remove { get; } = new NavigatorButton();
        public NavigatorButton Edit { get; } = new NavigatorButton();
        public NavigatorButton EndEdit { get; } = new NavigatorButton();
        public NavigatorButton CancelEdit { get; } = new NavigatorButton();
    }
    public class NavigatorButton { public bool Visible { get; set; } = true; public bool Enabled { get; set; } = true; }
    public class NavigatorButtonClickEventArgs : EventArgs { public bool Handled { get; set; } public NavigatorButton Button { get; set; } }

    public class ViewCollection : CollectionBase
    {
        readonly GridControl grid;
        public ViewCollection(GridControl grid) { this.grid = grid; }
        public BaseView this[int index] => (BaseView)List[index];
        public void Add(BaseView view) { List.Add(view); if (view.GridControl == null) view.GridControl = grid; }
        public void AddRange(BaseView[] views) { foreach (var v in views) Add(v); }
        public void Remove(BaseView view) => List.Remove(view);
    }

    public class GridLevelNode
    {
        public GridLevelNode() { Nodes = new GridLevelNodeCollection(); }
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get; }
    }
    public class GridLevelNodeCollection : List<GridLevelNode>
    {
        public void AddRange(GridLevelNode[] nodes) => base.AddRange(nodes);
        public GridLevelNode Add(string relationName, BaseView template) { var n = new GridLevelNode { RelationName = relationName, LevelTemplate = template }; Add(n); return n; }
    }

    public class GridSummaryItem
    {
        public GridSummaryItem() { }
        public GridSummaryItem(DevExpress.Data.SummaryItemType type, string fieldName, string format) { SummaryType = type; FieldName = fieldName; DisplayFormat = format; }
        public DevExpress.Data.SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
        public object Tag { get; set; }
    }
    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem() { }
        public GridGroupSummaryItem(DevExpress.Data.SummaryItemType type, string fieldName, GridColumn showInColumn, string format) : base(type, fieldName, format) { ShowInGroupColumnFooter = showInColumn; }
        public GridGroupSummaryItem(DevExpress.Data.SummaryItemType type, string fieldName, GridColumn showInColumn, string format, object tag) : this(type, fieldName, showInColumn, format) { Tag = tag; }
        public GridColumn ShowInGroupColumnFooter { get; set; }
    }
    public class GridGroupSummaryItemCollection : List<GridSummaryItem>
    {
        public void AddRange(GridSummaryItem[] items) => base.AddRange(items);
    }
}
