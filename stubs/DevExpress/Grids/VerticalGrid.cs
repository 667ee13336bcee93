// Stand-in for the DevExpress library (XtraVerticalGrid): a property grid over its selected object, built on
// the WinForms PropertyGrid; the rows model (categories and editor rows) decides which properties it shows. Unbound rows keep their own values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    public enum PropertySort { NoSort, Alphabetical, Categorized, CategorizedAlphabetical }
    public enum RowChangeTypeEnum { Add, Delete, Value, Expanded, Visible, Caption, FieldName, Selection, Index, PropertiesAdded, PropertiesDeleted }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedCell, ShowForFocusedRow, ShowOnlyInEditor }
    public enum LayoutViewStyle { BandsView, SingleRecordView, MultiRecordView }

    public class VGridOptionsBehavior { public PropertySort PropertySort { get; set; } = PropertySort.Categorized; public bool Editable { get; set; } = true; public bool UseEnterAsTab { get; set; } public bool ResizeRowHeaders { get; set; } = true; public bool AllowSortingBySummaryValue { get; set; } }
    public class VGridOptionsView { public bool ShowRootCategories { get; set; } = true; public bool ShowButtons { get; set; } = true; public bool ShowFocusedFrame { get; set; } = true; public ShowButtonModeEnum ShowButtonMode { get; set; } public bool AutoScaleBands { get; set; } public int MinRowAutoHeight { get; set; } }

    /// <summary>The grid of rows; the properties shown are those of the visible editor rows, in rows order.</summary>
    public class VGridControlBase : PropertyGrid, ISupportInitialize
    {
        int updateLock;
        object selected;
        object[] selectedMany;
        public VGridControlBase()
        {
            Rows = new VGridRows(this, null);
            RepositoryItems = new RepositoryItemCollection();
            PropertySort = System.Windows.Forms.PropertySort.Categorized;
            ToolbarVisible = false;
            PropertyValueChanged += (s, e) =>
            {
                var row = GetRowByFieldName(e.ChangedItem?.PropertyDescriptor?.Name);
                var a = new CellValueChangedEventArgs(row, 0, e.ChangedItem?.Value);
                CellValueChanging?.Invoke(this, a);
                CellValueChanged?.Invoke(this, a);
                if (row != null) OnRowChanged(row, row.ParentRows, row.Properties, RowChangeTypeEnum.Value);
            };
            SelectedGridItemChanged += (s, e) => FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(FocusedRow, null));
        }
        public VGridRows Rows { get; }
        public RepositoryItemCollection RepositoryItems { get; }
        public VGridOptionsBehavior OptionsBehavior { get; } = new VGridOptionsBehavior();
        public VGridOptionsView OptionsView { get; } = new VGridOptionsView();
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
        public int RowHeaderWidth { get; set; } = 100;
        public int RecordWidth { get; set; } = 100;
        public bool AutoGenerateRows { get; set; } = true;
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get => OptionsView.ShowButtonMode; set => OptionsView.ShowButtonMode = value; }
        public object MenuManager { get; set; }
        public LayoutViewStyle LayoutStyle { get; set; }
        public object EditingValue { get; set; }
        public BaseRow FocusedRow
        {
            get { var n = SelectedGridItem?.PropertyDescriptor?.Name; return n == null ? null : GetRowByFieldName(n); }
            set { }
        }
        public int FocusedRecord { get; set; }
        public bool IsUpdateLockedStandIn => updateLock > 0;

        public new virtual object SelectedObject
        {
            get => selected;
            set { selected = value; selectedMany = value == null ? null : new[] { value }; DataChanged(); }
        }
        public new virtual object[] SelectedObjects
        {
            get => selectedMany ?? new object[0];
            set { selectedMany = value; selected = value?.FirstOrDefault(); DataChanged(); }
        }
        void DataChanged()
        {
            ActivateDataSource();
            if (GenerateRowsOnDataManagerReset()) RetrieveFields(); else UpdateDataCore();
            Show();
        }
        protected virtual void ActivateDataSource() { }
        protected virtual bool GenerateRowsOnDataManagerReset() => true;
        protected virtual void UpdateDataCore() { }
        public void UpdateData() { UpdateDataCore(); Show(); }
        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();
        public virtual void BeginUpdate() => updateLock++;
        public virtual void EndUpdate() { if (updateLock > 0) updateLock--; if (updateLock == 0) Show(); }
        public virtual void CancelUpdate() { if (updateLock > 0) updateLock--; }
        public void BestFit() { }
        public void CloseEditor() { }
        public void ShowEditor() { }
        public bool PostEditor() => true;
        public void ExpandAllRows() { foreach (var r in AllRows()) r.Expanded = true; }
        public new void Refresh() { Show(); base.Refresh(); }
        public void RefreshDataSource() => DataChanged();

        /// <summary>Builds one category row per property category and an editor row per property of the selected object.</summary>
        public virtual void RetrieveFields()
        {
            ((CollectionBase)Rows).Clear();
            if (selected == null) return;
            RetrieveFieldsCore(Rows, selected);
        }
        protected void RetrieveFieldsCore(VGridRows rows, object source)
        {
            var byCategory = new Dictionary<string, CategoryRow>();
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(source))
            {
                if (!p.IsBrowsable) continue;
                var cat = p.Category ?? "Misc";
                if (!byCategory.TryGetValue(cat, out var crow))
                {
                    crow = new CategoryRow(cat);
                    byCategory[cat] = crow;
                    rows.Add(crow);
                }
                var row = CreateEditorRow(p);
                crow.ChildRows.Add(row);
            }
        }
        protected void RetrieveFieldsCore(VGridRows rows, bool recursive, string parentFieldName, bool b1, bool b2)
        {
            var parentRow = GetRowByFieldName(parentFieldName);
            var prop = parentRow == null ? null : GetPropertyDescriptor(parentRow, out var owner) is PropertyDescriptor pd ? pd.GetValue(owner) : null;
            if (prop == null) return;
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(prop))
                if (p.IsBrowsable && rows.GetRowByFieldName(parentFieldName + "." + p.Name) == null)
                    rows.Add(new PGridEditorRow(parentFieldName + "." + p.Name) { Properties = { Caption = p.DisplayName } });
        }
        PGridEditorRow CreateEditorRow(PropertyDescriptor p)
        {
            var row = new PGridEditorRow(p.Name);
            row.Properties.Caption = p.DisplayName;
            row.Properties.ReadOnly = p.IsReadOnly;
            row.Properties.RowEdit = CreateDefaultRowEdit(row.Properties);
            return row;
        }
        protected virtual RepositoryItem CreateDefaultRowEdit(RowProperties p) => null;
        protected virtual void OnRowChanged(BaseRow row, VGridRows rows, RowProperties rowProperties, RowChangeTypeEnum changeType)
            => RowChanged?.Invoke(this, new RowChangedEventArgs(row, rowProperties, changeType));
        internal void RaiseRowChanged(BaseRow row, RowChangeTypeEnum changeType) { if (updateLock == 0) OnRowChanged(row, row.ParentRows, row.Properties, changeType); }

        public IEnumerable<BaseRow> AllRows() { foreach (var r in Rows) foreach (var x in r.SelfAndDescendants()) yield return x; }
        public BaseRow GetRowByFieldName(string fieldName) => fieldName == null ? null : AllRows().FirstOrDefault(r => r.Properties.FieldName == fieldName);
        public PropertyDescriptor GetPropertyDescriptor(BaseRow row) => GetPropertyDescriptor(row, out _);
        public PropertyDescriptor GetPropertyDescriptor(BaseRow row, out object owner)
        {
            owner = null;
            var name = row?.Properties.FieldName;
            if (string.IsNullOrEmpty(name) || selected == null) return null;
            object cur = selected;
            var parts = name.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                var p = TypeDescriptor.GetProperties(cur)[parts[i]];
                if (p == null) return null;
                if (i == parts.Length - 1) { owner = cur; return p; }
                cur = p.GetValue(cur);
                if (cur == null) return null;
            }
            return null;
        }
        public object GetCellValue(BaseRow row, int recordIndex) { var p = GetPropertyDescriptor(row, out var owner); return p?.GetValue(owner); }
        public void SetCellValue(BaseRow row, int recordIndex, object value) { var p = GetPropertyDescriptor(row, out var owner); p?.SetValue(owner, value); Show(); }

        internal void Show()
        {
            if (updateLock > 0) return;
            if (selected == null)
            {
                // Unbound rows hold their own values; they are shown through the grid itself.
                var unbound = new List<PropertyDescriptor>();
                foreach (var r in Rows) Collect(r, null, unbound);
                base.SelectedObject = unbound.Count == 0 ? null : new RowsView(this, unbound);
                return;
            }
            if (Rows.Count == 0) { base.SelectedObjects = SelectedObjects; return; }
            var shown = new List<PropertyDescriptor>();
            foreach (var r in Rows) Collect(r, null, shown);
            base.SelectedObject = new RowsView(selected, shown);
        }
        void Collect(BaseRow row, string category, List<PropertyDescriptor> shown)
        {
            if (!row.Visible) return;
            if (row is CategoryRow) { foreach (var c in row.ChildRows) Collect(c, row.Properties.Caption, shown); return; }
            if (row.Properties.IsUnbound) { shown.Add(new UnboundRowDescriptor(row, category)); return; }
            var p = GetPropertyDescriptor(row, out var owner);
            if (p != null && !row.Properties.FieldName.Contains(".")) shown.Add(new RowDescriptor(p, category ?? p.Category, row));
        }

        /// <summary>The selected object seen through the visible rows.</summary>
        class RowsView : CustomTypeDescriptor
        {
            readonly object target; readonly PropertyDescriptorCollection props;
            public RowsView(object target, List<PropertyDescriptor> shown) : base(TypeDescriptor.GetProvider(target).GetTypeDescriptor(target)) { this.target = target; props = new PropertyDescriptorCollection(shown.ToArray()); }
            public override PropertyDescriptorCollection GetProperties() => props;
            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) => props;
            public override object GetPropertyOwner(PropertyDescriptor pd) => target;
        }
        class RowDescriptor : PropertyDescriptor
        {
            readonly PropertyDescriptor inner; readonly string category; readonly BaseRow row;
            public RowDescriptor(PropertyDescriptor inner, string category, BaseRow row) : base(inner) { this.inner = inner; this.category = category; this.row = row; }
            public override string Category => category;
            public override string DisplayName => row.Properties.Caption ?? inner.DisplayName;
            public override Type ComponentType => inner.ComponentType;
            public override bool IsReadOnly => inner.IsReadOnly || row.Properties.ReadOnly;
            public override Type PropertyType => inner.PropertyType;
            public override bool CanResetValue(object component) => inner.CanResetValue(Owner(component));
            public override object GetValue(object component) => inner.GetValue(Owner(component));
            public override void ResetValue(object component) => inner.ResetValue(Owner(component));
            public override void SetValue(object component, object value) => inner.SetValue(Owner(component), value);
            public override bool ShouldSerializeValue(object component) => inner.ShouldSerializeValue(Owner(component));
            static object Owner(object c) => c is RowsView v ? v.GetPropertyOwner(null) : c;
        }

        /// <summary>An unbound row as a property: its value is the row's own.</summary>
        class UnboundRowDescriptor : PropertyDescriptor
        {
            readonly BaseRow row; readonly string category;
            public UnboundRowDescriptor(BaseRow row, string category) : base("Row" + row.GetHashCode(), null) { this.row = row; this.category = category; }
            public override string Category => category ?? base.Category;
            public override string DisplayName => row.Properties.Caption;
            public override Type ComponentType => typeof(object);
            public override bool IsReadOnly => row.Properties.ReadOnly;
            public override Type PropertyType
            {
                get
                {
                    switch (row.Properties.UnboundType)
                    {
                        case DevExpress.Data.UnboundColumnType.String: return typeof(string);
                        case DevExpress.Data.UnboundColumnType.Boolean: return typeof(bool);
                        case DevExpress.Data.UnboundColumnType.Integer: return typeof(int);
                        case DevExpress.Data.UnboundColumnType.Decimal: return typeof(decimal);
                        case DevExpress.Data.UnboundColumnType.DateTime: return typeof(DateTime);
                        default: return typeof(object);
                    }
                }
            }
            public override bool CanResetValue(object component) => false;
            public override object GetValue(object component) => row.Properties.Value;
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) => row.Properties.Value = value;
            public override bool ShouldSerializeValue(object component) => false;
        }

        public event EventHandler<CellValueChangedEventArgs> CellValueChanged;
        public event EventHandler<CellValueChangedEventArgs> CellValueChanging;
        public event RowChangedEventHandler RowChanged;
        public event EventHandler<FocusedRowChangedEventArgs> FocusedRowChanged;
        public event EventHandler<GetCustomRowCellStyleEventArgs> RecordCellStyle;
        public event EventHandler<DevExpress.XtraVerticalGrid.Events.PopupMenuShowingEventArgs> PopupMenuShowing;
        public event EventHandler<GetCustomRowCellEditEventArgs> CustomRecordCellEdit;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
    }

    public class VGridControl : VGridControlBase { public object DataSource { get; set; } }
    public class PropertyGridControl : VGridControlBase { }

    public class VGridRows : CollectionBase, IEnumerable<BaseRow>
    {
        readonly VGridControlBase grid;
        readonly BaseRow owner;
        public VGridRows(VGridControlBase grid) : this(grid, null) { }
        internal VGridRows(VGridControlBase grid, BaseRow owner) { this.grid = grid; this.owner = owner; }
        public VGridControlBase Grid => grid ?? owner?.Grid ?? (this as PGridVirtualRows)?.ownerRow?.Grid;
        public BaseRow this[int index] => (BaseRow)List[index];
        public BaseRow this[string name] => this.FirstOrDefault(r => r.Name == name);
        public int VisibleRowsCount => this.Count(r => r.Visible);
        public void Add(BaseRow row) { row.ParentRows = this; List.Add(row); Grid?.RaiseRowChanged(row, RowChangeTypeEnum.Add); if (row.Properties.IsUnbound) Grid?.Show(); }
        public void AddRange(BaseRow[] rows) { foreach (var r in rows) Add(r); }
        public void Insert(int index, BaseRow row) { row.ParentRows = this; List.Insert(index, row); }
        public void Remove(BaseRow row) => List.Remove(row);
        public int IndexOf(BaseRow row) => List.IndexOf(row);
        public BaseRow GetRowByFieldName(string fieldName) => this.SelectMany(r => r.SelfAndDescendants()).FirstOrDefault(r => r.Properties.FieldName == fieldName);
        public BaseRow[] ToArray() => InnerList.Cast<BaseRow>().ToArray();
        public BaseRow ParentRow => owner;
        public new IEnumerator<BaseRow> GetEnumerator() => InnerList.Cast<BaseRow>().GetEnumerator();
        protected virtual void OnExpandedChanging(bool value) { }
        internal void ExpandedChanging(bool value) => OnExpandedChanging(value);
    }

    /// <summary>Child rows that are filled when their owner row expands.</summary>
    public class PGridVirtualRows : VGridRows
    {
        internal BaseRow ownerRow;
        bool expanded;
        public PGridVirtualRows(VGridControlBase grid) : base(grid, null) { }
        bool IsExpanded => expanded;
        protected override void OnExpandedChanging(bool value) { expanded = value; }
    }
}

namespace DevExpress.XtraVerticalGrid.Rows
{
    public enum RowTypeStandIn { }
    public class RowProperties
    {
        internal BaseRow RowCore;
        public BaseRow Row => RowCore;
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool ReadOnly { get; set; }
        public bool AllowEdit { get; set; } = true;
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        object unboundValue;
        internal bool IsUnbound => UnboundType != DevExpress.Data.UnboundColumnType.Bound;
        /// <summary>A bound row reads and writes the selected object's property; an unbound row keeps its own value.</summary>
        public object Value
        {
            get => IsUnbound ? unboundValue : Row?.Grid?.GetCellValue(Row, 0);
            set { if (!IsUnbound) { Row?.Grid?.SetCellValue(Row, 0, value); return; } unboundValue = value; Row?.Grid?.Show(); }
        }
        public Type RowType => Row?.Grid?.GetPropertyDescriptor(Row)?.PropertyType ?? typeof(object);
        public RepositoryItem RowEdit { get; set; }
        public string ToolTip { get; set; }
        public object Format { get; set; }
        public object ImageOptions { get; set; }
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
    }
    public class BaseRow
    {
        VGridRows childRows;
        bool expanded = true, visible = true;
        protected BaseRow() { Properties = new RowProperties { RowCore = this }; }
        public string Name { get; set; }
        public RowProperties Properties { get; protected set; }
        public VGridRows ChildRows => childRows ?? (childRows = AttachChildRows(CreateChildRows()));
        VGridRows AttachChildRows(VGridRows rows) { if (rows is PGridVirtualRows v) v.ownerRow = this; return rows; }
        protected virtual VGridRows CreateChildRows() => new VGridRows(null, this);
        internal VGridRows ParentRows { get; set; }
        public BaseRow ParentRow => ParentRows?.ParentRow;
        public VGridControlBase Grid => ParentRows?.Grid;
        public bool HasChildren => childRows != null && childRows.Count > 0;
        public bool Visible { get => visible; set { if (visible == value) return; visible = value; Grid?.RaiseRowChanged(this, RowChangeTypeEnum.Visible); } }
        public bool Expanded
        {
            get => expanded;
            set { if (expanded == value) return; ChildRows.ExpandedChanging(value); expanded = value; Grid?.RaiseRowChanged(this, RowChangeTypeEnum.Expanded); }
        }
        public int Index => ParentRows?.IndexOf(this) ?? -1;
        public int Height { get; set; } = -1;
        public bool OptionsRowAllowFocus { get; set; } = true;
        public object Tag { get; set; }
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
        internal IEnumerable<BaseRow> SelfAndDescendants() { yield return this; if (childRows != null) foreach (var c in childRows) foreach (var x in c.SelfAndDescendants()) yield return x; }
    }
    public class CategoryRow : BaseRow { public CategoryRow() { } public CategoryRow(string caption) { Properties.Caption = caption; } }
    public class EditorRow : BaseRow { public EditorRow() { } public EditorRow(string fieldName) { Properties.FieldName = fieldName; Properties.Caption = fieldName; } }
    public class PGridEditorRow : EditorRow { public PGridEditorRow() { } public PGridEditorRow(string fieldName) : base(fieldName) { } }
    public class MultiEditorRow : BaseRow { }
}

namespace DevExpress.XtraVerticalGrid.Events
{
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(BaseRow row, int recordIndex, object value) { Row = row; RecordIndex = recordIndex; Value = value; }
        public BaseRow Row { get; }
        public int RecordIndex { get; }
        public object Value { get; }
        public int CellIndex => 0;
    }
    public delegate void RowChangedEventHandler(object sender, RowChangedEventArgs e);
    public class RowChangedEventArgs : EventArgs
    {
        public RowChangedEventArgs(BaseRow row, RowProperties properties, RowChangeTypeEnum changeType) { Row = row; Properties = properties; ChangeType = changeType; }
        public BaseRow Row { get; }
        public RowProperties Properties { get; }
        public RowChangeTypeEnum ChangeType { get; }
    }
    public class FocusedRowChangedEventArgs : EventArgs { public FocusedRowChangedEventArgs(BaseRow row, BaseRow oldRow) { Row = row; OldRow = oldRow; } public BaseRow Row { get; } public BaseRow OldRow { get; } }
    public class GetCustomRowCellStyleEventArgs : EventArgs
    {
        public GetCustomRowCellStyleEventArgs(BaseRow row, int recordIndex) { Row = row; RecordIndex = recordIndex; }
        public BaseRow Row { get; }
        public int RecordIndex { get; }
        public int CellIndex => 0;
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
    }
    public class GetCustomRowCellEditEventArgs : EventArgs { public BaseRow Row { get; set; } public int RecordIndex { get; set; } public RepositoryItem RepositoryItem { get; set; } }
    public class PopupMenuShowingEventArgs : EventArgs { public BaseRow Row { get; set; } public DevExpress.Utils.Menu.DXPopupMenu Menu { get; set; } public bool Allow { get; set; } = true; public Point Point { get; set; } }
}
