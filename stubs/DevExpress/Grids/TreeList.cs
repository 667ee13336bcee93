// Stand-in for the DevExpress library (XtraTreeList): a TreeList built on the WinForms TreeView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum DragNodesMode { None, Single, Multiple, Standard }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum FilterMode { Default, Standard, Smart, Extended, ParentBranch, EntireBranch, Matches }
    public enum DefaultNodeCheckBoxStyle { Default, Check, Radio }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedCell, ShowForFocusedRow, ShowOnlyInEditor }
    public enum TreeListState { Regular, Normal = Regular, Editing, NodePressed, ColumnDragging, ColumnSizing, NodeDragging, OuterDragging, IncrementalSearch }
    public enum TreeListBestFitMode { Default, Fast, Smart, Full }

    /// <summary>A data source that hands the tree its nodes' children and cell values itself.</summary>
    public interface IVirtualTreeListData
    {
        void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info);
        void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info);
        void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info);
    }
    public class VirtualTreeGetChildNodesInfo { public VirtualTreeGetChildNodesInfo(object node) { Node = node; } public object Node { get; } public IList Children { get; set; } }
    public class VirtualTreeGetCellValueInfo { public VirtualTreeGetCellValueInfo(object node, TreeListColumn column) { Node = node; Column = column; } public object Node { get; } public TreeListColumn Column { get; } public object CellData { get; set; } }
    public class VirtualTreeSetCellValueInfo { public VirtualTreeSetCellValueInfo(object node, TreeListColumn column, object oldData, object newData) { Node = node; Column = column; OldCellData = oldData; NewCellData = newData; } public object Node { get; } public TreeListColumn Column { get; } public object OldCellData { get; } public object NewCellData { get; } public bool Cancel { get; set; } }

    public enum HitInfoType { None, Cell, Button, StateImage, SelectImage, Column, Row, Empty, RowIndicator, Check }

    /// <summary>Nodes with values per column, children, check state and focus; bound mode builds them from
    /// DataSource rows through KeyFieldName and ParentFieldName.</summary>
    public class TreeList : TreeView, ISupportInitialize, DevExpress.XtraPrinting.IPrintable
    {
        int updateLock;
        object dataSource;
        readonly Dictionary<TreeNode, TreeListNode> map = new Dictionary<TreeNode, TreeListNode>();
        internal int NextId;

        public TreeList() : this(null) { }
        public TreeList(object ignore)
        {
            scrollInfo = new DevExpress.XtraTreeList.Scrolling.ScrollInfo(this);
            HideSelection = false;
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this, null);
            NodesIterator = new TreeListNodesIterator(this);
            RepositoryItems = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
            AfterSelect += (s, e) => OnFocusChanged(e.Node);
            AfterCheck += (s, e) => { if (Lookup(e.Node) is TreeListNode n) AfterCheckNode?.Invoke(this, new NodeEventArgs(n)); };
            base.BeforeExpand += (s, e) => { if (Lookup(e.Node) is TreeListNode n) { var a = new BeforeExpandEventArgs(n); BeforeExpandNode?.Invoke(this, a); e.Cancel = !a.CanExpand; if (!e.Cancel) n.LoadVirtualChildren(); } };
            base.BeforeCollapse += (s, e) => { if (Lookup(e.Node) is TreeListNode n) { var a = new BeforeCollapseEventArgs(n); BeforeCollapseNode?.Invoke(this, a); e.Cancel = !a.CanCollapse; } };
        }

        public TreeListColumnCollection Columns { get; }
        public new TreeListNodes Nodes { get; }
        public TreeListNodesIterator NodesIterator { get; }
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; }
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        public TreeListOptionsCustomization OptionsCustomization { get; } = new TreeListOptionsCustomization();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsDragAndDrop OptionsDragAndDrop { get; } = new TreeListOptionsDragAndDrop();
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
        public object MenuManager { get; set; }
        public int MinWidth { get; set; }
        public TreeListState State => IsEditHidden ? TreeListState.Regular : TreeListState.Editing;
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }
        DevExpress.XtraTreeList.Scrolling.ScrollInfo scrollInfo;
        protected virtual void RaiseFocusedNodeChanged(TreeListNode oldNode, TreeListNode newNode) => FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(oldNode, newNode));
        protected virtual void RaiseFocusedColumnChanged(int newVisibleIndex, int oldVisibleIndex) { }
        /// <summary>Hides the nodes that CustomRowFilter rejects.</summary>
        protected void FilterNodes()
        {
            if (CustomRowFilter == null) return;
            NodesIterator.DoOperation(n => { var a = new CustomRowFilterEventArgs(n); CustomRowFilter(this, a); if (a.Handled) n.Visible = a.Visible; });
        }
        public event CustomRowFilterEventHandler CustomRowFilter;
        public object StateImageList { get; set; }
        public object SelectImageList { get; set; }
        public int TreeLevelWidth { get; set; } = 18;
        public int HorzScrollStep { get; set; }
        public int FixedLineWidth { get; set; }
        public int LeftCoord { get; set; }
        public object ActiveFilterCriteria { get; set; }
        public string FilterPanelText => "";
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        public string CheckBoxFieldName { get; set; }
        public string ImageIndexFieldName { get; set; }
        public string PreviewFieldName { get; set; }
        public object RootValue { get; set; } = 0;
        public string DataMember { get; set; }
        public TreeListColumn TreeViewColumn { get; set; }
        public string TreeViewFieldName { get; set; }
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
        {
            get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Default;
            set => base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
        }
        public bool IsUnboundMode => dataSource == null;
        public int AllNodesCount { get { int c = 0; NodesIterator.DoOperation(n => c++); return c; } }

        public object DataSource
        {
            get => dataSource;
            set { dataSource = value; if (value is BindingSource bs) bs.ListChanged += (s, e) => RefreshDataSource(); RefreshDataSource(); }
        }

        public void BeginInit() => updateLock++;
        public void EndInit() => EndUpdate();
        public new void BeginUpdate() { updateLock++; base.BeginUpdate(); }
        public new void EndUpdate() { if (--updateLock <= 0) { updateLock = 0; base.EndUpdate(); RefreshDataSource(); } }
        public void BeginUnboundLoad() => BeginUpdate();
        public void EndUnboundLoad() => EndUpdate();
        public void ForceInitialize() => RefreshDataSource();
        public void ClearNodes() { Nodes.Clear(); }
        protected virtual void OnStartSorting() { }
        protected virtual void OnEndSorting(bool makeFocusedNodeVisible) { }

        /// <summary>Rebuilds the nodes from the data source rows (bound mode only).</summary>
        public virtual void RefreshDataSource()
        {
            if (updateLock > 0 || dataSource == null) return;
            if (dataSource is IVirtualTreeListData virtualData)
            {
                Nodes.Clear();
                foreach (var item in (dataSource as IEnumerable) ?? new object[0]) TreeListNode.AddVirtual(this, virtualData, Nodes, item);
                return;
            }
            var list = ListBindingHelper.GetList(dataSource, DataMember) as IEnumerable;
            object focused = FocusedNode?.Record;
            var expanded = new HashSet<object>();
            NodesIterator.DoOperation(n => { if (n.Expanded && n.Record != null) expanded.Add(KeyOf(n.Record)); });
            Nodes.Clear();
            if (list == null) return;
            var rows = list.Cast<object>().ToList();
            var byKey = new Dictionary<object, TreeListNode>();
            var pending = new List<(object row, TreeListNode node)>();
            foreach (var row in rows)
            {
                var node = new TreeListNode(this) { Record = row };
                var key = KeyOf(row);
                if (key != null && !byKey.ContainsKey(key)) byKey[key] = node;
                pending.Add((row, node));
            }
            foreach (var (row, node) in pending)
            {
                var parent = Field(row, ParentFieldName);
                if (parent != null && !Equals(parent, RootValue) && byKey.TryGetValue(parent, out var p) && p != node) p.Nodes.Add(node);
                else Nodes.Add(node);
            }
            NodesIterator.DoOperation(n =>
            {
                n.RefreshText();
                if (CheckBoxFieldName != null && Field(n.Record, CheckBoxFieldName) is bool b) n.Checked = b;
                if (ImageIndexFieldName != null && Field(n.Record, ImageIndexFieldName) is IConvertible ix) n.ImageIndex = Convert.ToInt32(ix);
                if (n.Record != null && expanded.Contains(KeyOf(n.Record))) n.Expanded = true;
                if (focused != null && ReferenceEquals(n.Record, focused)) FocusedNode = n;
            });
        }

        internal object KeyOf(object row) => Field(row, KeyFieldName) ?? row;
        internal static object Field(object row, string name)
        {
            if (row == null || string.IsNullOrEmpty(name)) return null;
            var p = TypeDescriptor.GetProperties(row)[name];
            return p?.GetValue(row);
        }
        internal TreeListNode Lookup(TreeNode tn) => tn != null && map.TryGetValue(tn, out var n) ? n : null;
        internal void Register(TreeListNode n) => map[n.Inner] = n;
        internal void Unregister(TreeListNode n) => map.Remove(n.Inner);
        internal TreeNodeCollection RootTreeNodes => base.Nodes;

        public TreeListNode FocusedNode
        {
            get => Lookup(SelectedNode);
            set => SelectedNode = value?.Inner;
        }
        public TreeListColumn FocusedColumn { get; set; }
        public TreeListMultiSelection Selection => new TreeListMultiSelection(FocusedNode);
        public void SetFocusedNode(TreeListNode node) => FocusedNode = node;
        public void SelectNode(TreeListNode node) => FocusedNode = node;
        public void SelectNodes(TreeListNode start, TreeListNode end) => FocusedNode = end;
        public virtual int MakeNodeVisible(TreeListNode node) { node?.Inner.EnsureVisible(); return node == null ? -1 : GetVisibleIndexByNode(node); }
        public object GetDataRecordByNode(TreeListNode node) => node?.Record;
        public object GetRow(int nodeId) => FindNodeByID(nodeId)?.Record;
        public object GetFocusedRow() => FocusedNode?.Record;
        public TreeListNode FindNodeByID(int id) => FindNode(n => n.Id == id);
        public TreeListNode FindNodeByKeyID(object key) => FindNode(n => n.Record != null && Equals(Field(n.Record, KeyFieldName), key));
        public TreeListNode FindNodeByFieldValue(string fieldName, object value) => FindNode(n => Equals(n.GetValue(fieldName), value));
        public TreeListNode FindNode(Predicate<TreeListNode> match) { TreeListNode found = null; NodesIterator.DoOperation(n => { if (found == null && match(n)) found = n; }); return found; }
        List<TreeListNode> VisibleNodes() { var l = new List<TreeListNode>(); void Walk(TreeListNodes ns) { foreach (TreeListNode n in ns) { if (!n.Visible) continue; l.Add(n); if (n.Expanded) Walk(n.Nodes); } } Walk(Nodes); return l; }
        public TreeListNode GetNodeByVisibleIndex(int index) { var l = VisibleNodes(); return index >= 0 && index < l.Count ? l[index] : null; }
        public int GetVisibleIndexByNode(TreeListNode node) => VisibleNodes().IndexOf(node);
        public List<TreeListNode> GetNodeList() { var l = new List<TreeListNode>(); NodesIterator.DoOperation(n => l.Add(n)); return l; }
        public event EventHandler Load;
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Load?.Invoke(this, EventArgs.Empty); }
        public List<TreeListNode> GetAllCheckedNodes() { var l = new List<TreeListNode>(); NodesIterator.DoOperation(n => { if (n.Checked) l.Add(n); }); return l; }
        public void CheckAll() => NodesIterator.DoOperation(n => n.Checked = true);
        public void UncheckAll() => NodesIterator.DoOperation(n => n.Checked = false);
        public void SetNodeCheckState(TreeListNode node, CheckState state, bool recursive = false)
        {
            node.CheckState = state;
            if (recursive) foreach (TreeListNode c in node.Nodes) SetNodeCheckState(c, state, true);
        }
        public void ExpandToLevel(int level) => NodesIterator.DoOperation(n => { if (n.Level < level) n.Expanded = true; });
        public void CollapseToLevel(int level) => NodesIterator.DoOperation(n => { if (n.Level >= level) n.Expanded = false; });
        public void DeleteNode(TreeListNode node) => (node.ParentNode?.Nodes ?? Nodes).Remove(node);
        public void DeleteSelectedNodes() { var n = FocusedNode; if (n != null) DeleteNode(n); }
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) => AppendNode(nodeData, parentNode, null);
        public TreeListNode AppendNode(object nodeData, int parentNodeId) => AppendNode(nodeData, FindNodeByID(parentNodeId), null);
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var node = new TreeListNode(this) { Tag = tag };
            if (nodeData is object[] values)
                for (int i = 0; i < values.Length && i < Columns.Count; i++) node.SetValue(Columns[i], values[i]);
            else if (nodeData is DataRowLike) { }
            (parentNode?.Nodes ?? Nodes).Add(node);
            node.RefreshText();
            return node;
        }
        class DataRowLike { }
        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            var h = HitTest(pt);
            var hi = new TreeListHitInfo { Node = Lookup(h.Node), MousePoint = pt };
            hi.HitInfoType = h.Location == TreeViewHitTestLocations.StateImage ? HitInfoType.Check
                : h.Node != null ? HitInfoType.Cell : HitInfoType.Empty;
            hi.Column = h.Node != null ? Columns.FirstOrDefault(c => c.Visible) : null;
            return hi;
        }
        public void CloseEditor() { }
        public void ShowEditor() { }
        public bool PostEditor() => true;
        public bool IsEditHidden => true;
        public void ResetAutoFilterConditions() { }
        public void BestFitColumns() { }
        public void ClearDocument() { }

        void OnFocusChanged(TreeNode tn)
        {
            var node = Lookup(tn);
            RaiseFocusedNodeChanged(lastFocused, node);
            lastFocused = node;
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
        TreeListNode lastFocused;
        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e) { base.OnNodeMouseClick(e); if (e.Button == MouseButtons.Right) SelectedNode = e.Node; }

        internal string DisplayText(TreeListNode node)
        {
            var cols = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            if (cols.Count == 0) return Convert.ToString(node.Record ?? node.Tag);
            var parts = cols.Select(c =>
            {
                var v = node.GetValue(c);
                if (CustomColumnDisplayText != null) { var a = new CustomColumnDisplayTextEventArgs(node, c, v, Convert.ToString(v)); CustomColumnDisplayText(this, a); return a.DisplayText; }
                return Convert.ToString(v);
            });
            return string.Join("  ", parts.Where(p => !string.IsNullOrEmpty(p)));
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event EventHandler SelectionChanged;
        public event NodeEventHandler AfterCheckNode;
        public event BeforeExpandEventHandler BeforeExpandNode;
        public new event BeforeExpandEventHandler BeforeExpand { add => BeforeExpandNode += value; remove => BeforeExpandNode -= value; }
        public event BeforeCollapseEventHandler BeforeCollapseNode;
        public new event BeforeCollapseEventHandler BeforeCollapse { add => BeforeCollapseNode += value; remove => BeforeCollapseNode -= value; }
        public event CellValueChangedEventHandler CellValueChanged;
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event GetStateImageEventHandler GetStateImage;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event BeforeDragNodeEventHandler BeforeDragNode;
        public event BeforeDropNodeEventHandler BeforeDropNode;
        public event AfterDropNodeEventHandler AfterDropNode;
        public event GetNodeDisplayValueEventHandler GetNodeDisplayValue;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler HiddenEditor;
        public event EventHandler ColumnFilterChanged;
        internal void RaiseCellValueChanged(TreeListNode n, TreeListColumn c, object v) => CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(n, c, v));
    }

    public class TreeListMultiSelection : IEnumerable<TreeListNode>
    {
        public void UnselectAll() => nodes.Clear();
        readonly List<TreeListNode> nodes = new List<TreeListNode>();
        internal TreeListMultiSelection(TreeListNode focused) { if (focused != null) nodes.Add(focused); }
        public int Count => nodes.Count;
        public TreeListNode this[int index] => nodes[index];
        public void Clear() => nodes.Clear();
        public void Add(TreeListNode node) => nodes.Add(node);
        public IEnumerator<TreeListNode> GetEnumerator() => nodes.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TreeListOptionsView
    {
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumns { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowRoot { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
        public bool ShowCheckBoxes { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowFilterPanel { get; set; }
        public bool ShowPreview { get; set; }
        public bool ShowIndentAsRowStyle { get; set; }
        public TreeListBestFitMode BestFitMode { get; set; }
        public bool AutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool UseDefaultDragAndDropRendering { get; set; }
        public DefaultNodeCheckBoxStyle CheckBoxStyle { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
    }
    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowRecursiveNodeChecking { get; set; }
        public bool AllowExpandOnDblClick { get; set; } = true;
        public bool AutoPopulateColumns { get; set; } = true;
        public bool PopulateServiceColumns { get; set; }
        public bool EnableFiltering { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool ImmediateEditor { get; set; } = true;
        public bool KeepSelectedOnClick { get; set; } = true;
        public DevExpress.Utils.EditorShowMode EditorShowMode { get; set; }
    }
    public class TreeListOptionsSelection { public bool KeepSelectedOnClick { get; set; } = true; public bool MultiSelect { get; set; } public bool EnableAppearanceFocusedCell { get; set; } = true; public bool EnableAppearanceFocusedRow { get; set; } = true; public bool SelectNodesOnRightClick { get; set; } public bool InvertSelection { get; set; } }
    public class TreeListOptionsFilter { public bool AllowFilterEditor { get; set; } = true; public FilterMode FilterMode { get; set; } public bool ExpandNodesOnFiltering { get; set; } public DevExpress.Utils.DefaultBoolean AllowAutoFilterConditionChange { get; set; } = DevExpress.Utils.DefaultBoolean.True; public bool ShowAllValuesInCheckedFilterPopup { get; set; } public bool AllowFilterModeChanging { get; set; } }
    public class TreeListOptionsFind { public bool AllowFindPanel { get; set; } public bool AlwaysVisible { get; set; } public bool AllowIncrementalSearch { get; set; } public bool ExpandNodesOnIncrementalSearch { get; set; } }
    public class TreeListOptionsCustomization { public bool AllowColumnMoving { get; set; } = true; public bool AllowQuickHideColumns { get; set; } = true; }
    public class TreeListOptionsMenu { public bool EnableColumnMenu { get; set; } = true; public bool EnableFooterMenu { get; set; } = true; public bool EnableNodeMenu { get; set; } = true; }
    public class TreeListOptionsDragAndDrop { public DragNodesMode DragNodesMode { get; set; } }

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; set; }
        public TreeListColumn Column { get; set; }
        public HitInfoType HitInfoType { get; set; }
        public Point MousePoint { get; set; }
        public bool InRow => Node != null;
        public bool InRowCell => Node != null && HitInfoType == HitInfoType.Cell;
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public class NodeEventArgs : EventArgs { public NodeEventArgs(TreeListNode node) { Node = node; } public TreeListNode Node { get; } }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public class FocusedNodeChangedEventArgs : NodeEventArgs { public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; } public TreeListNode OldNode { get; } }
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);
    public class BeforeExpandEventArgs : NodeEventArgs { public BeforeExpandEventArgs(TreeListNode node) : base(node) { } public bool CanExpand { get; set; } = true; }
    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);
    public class BeforeCollapseEventArgs : NodeEventArgs { public BeforeCollapseEventArgs(TreeListNode node) : base(node) { } public bool CanCollapse { get; set; } = true; }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class CellValueChangedEventArgs : NodeEventArgs { public CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value) : base(node) { Column = column; Value = value; } public TreeListColumn Column { get; } public object Value { get; } public object OldValue { get; set; } }
    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);
    public class GetCustomNodeCellEditEventArgs : NodeEventArgs { public GetCustomNodeCellEditEventArgs(TreeListNode node, TreeListColumn column) : base(node) { Column = column; } public TreeListColumn Column { get; } public DevExpress.XtraEditors.Repository.RepositoryItem RepositoryItem { get; set; } }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);
    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs { public GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column) : base(node) { Column = column; } public TreeListColumn Column { get; } public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject(); }
    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);
    public class GetStateImageEventArgs : NodeEventArgs { public GetStateImageEventArgs(TreeListNode node) : base(node) { } public int NodeImageIndex { get; set; } = -1; }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
    public class CustomColumnDisplayTextEventArgs : EventArgs { public CustomColumnDisplayTextEventArgs(TreeListNode node, TreeListColumn column, object value, string text) { Node = node; Column = column; Value = value; DisplayText = text; } public TreeListNode Node { get; } public TreeListColumn Column { get; } public object Value { get; } public string DisplayText { get; set; } }
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
    public class CustomColumnSortEventArgs : EventArgs { public object RowObject1 { get; set; } public object RowObject2 { get; set; } public TreeListNode Node1 { get; set; } public TreeListNode Node2 { get; set; } public object NodeValue1 { get; set; } public object NodeValue2 { get; set; } public TreeListColumn Column { get; set; } public int Result { get; set; } public System.Windows.Forms.SortOrder SortOrder { get; set; } }
    public delegate void BeforeDragNodeEventHandler(object sender, BeforeDragNodeEventArgs e);
    public class BeforeDragNodeEventArgs : NodeEventArgs { public BeforeDragNodeEventArgs(TreeListNode node) : base(node) { } public bool CanDrag { get; set; } = true; }
    public delegate void BeforeDropNodeEventHandler(object sender, BeforeDropNodeEventArgs e);
    public class BeforeDropNodeEventArgs : EventArgs { public TreeListNode SourceNode { get; set; } public TreeListNode DestinationNode { get; set; } public bool Cancel { get; set; } public bool IsCopy { get; set; } }
    public delegate void AfterDropNodeEventHandler(object sender, AfterDropNodeEventArgs e);
    public class AfterDropNodeEventArgs : NodeEventArgs { public AfterDropNodeEventArgs(TreeListNode node, TreeListNode destination) : base(node) { DestinationNode = destination; } public TreeListNode DestinationNode { get; } public bool IsSuccess { get; set; } = true; }
    public delegate void CustomRowFilterEventHandler(object sender, CustomRowFilterEventArgs e);
    public class CustomRowFilterEventArgs : NodeEventArgs { public CustomRowFilterEventArgs(TreeListNode node) : base(node) { Visible = node.Visible; } public object Row => Node.Record; public bool Visible { get; set; } public bool Handled { get; set; } }
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith }
    public delegate void GetNodeDisplayValueEventHandler(object sender, GetNodeDisplayValueEventArgs e);
    public class GetNodeDisplayValueEventArgs : NodeEventArgs { public GetNodeDisplayValueEventArgs(TreeListNode node, TreeListColumn column) : base(node) { Column = column; } public TreeListColumn Column { get; } public object Value { get; set; } }
}

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn : Component
    {
        public TreeList TreeList { get; internal set; }
        public string Name { get; set; }
        public string FieldName { get; set; } = "";
        public string Caption { get; set; }
        public bool Visible { get; set; }
        int visibleIndex = -1;
        public int VisibleIndex { get => visibleIndex; set { visibleIndex = value; Visible = value >= 0; } }
        public int AbsoluteIndex => TreeList?.Columns.IndexOf(this) ?? -1;
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public string ToolTip { get; set; }
        public DevExpress.XtraGrid.ColumnFilterMode FilterMode { get; set; }
        public int SortIndex { get; set; } = -1;
        public System.Windows.Forms.SortOrder SortOrder { get; set; }
        public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }
        public DevExpress.XtraTreeList.Data.UnboundColumnType UnboundType { get; set; }
        public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }
        public DevExpress.Utils.FormatInfo Format { get; } = new DevExpress.Utils.FormatInfo();
        public DevExpress.Utils.AppearanceObject AppearanceCell { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject AppearanceHeader { get; } = new DevExpress.Utils.AppearanceObject();
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public TreeListOptionsColumnFilter OptionsFilter { get; } = new TreeListOptionsColumnFilter();
        public object Tag { get; set; }
        public string GetCaption() => string.IsNullOrEmpty(Caption) ? FieldName : Caption;
    }
    public class TreeListOptionsColumn { public bool AllowMoveToCustomizationForm { get; set; } = true; public bool AllowEdit { get; set; } = true; public bool ReadOnly { get; set; } public bool AllowFocus { get; set; } = true; public bool AllowSort { get; set; } = true; public bool AllowMove { get; set; } = true; public bool AllowSize { get; set; } = true; public bool FixedWidth { get; set; } public bool ShowInCustomizationForm { get; set; } = true; }
    public class TreeListOptionsColumnFilter { public bool AllowFilter { get; set; } = true; public bool AllowAutoFilter { get; set; } = true; public AutoFilterCondition AutoFilterCondition { get; set; } }
    public class TreeListColumnCollection : CollectionBase, IEnumerable<TreeListColumn>
    {
        readonly TreeList tree;
        public TreeListColumnCollection(TreeList tree) { this.tree = tree; }
        public TreeListColumn this[int index] => (TreeListColumn)List[index];
        public TreeListColumn this[string fieldName] => ColumnByFieldName(fieldName);
        public TreeListColumn Add() { var c = new TreeListColumn(); Add(c); return c; }
        public void Add(TreeListColumn c) { c.TreeList = tree; List.Add(c); }
        public TreeListColumn AddField(string fieldName) { var c = new TreeListColumn { FieldName = fieldName }; Add(c); return c; }
        public TreeListColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.VisibleIndex = Count - 1; return c; }
        public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) Add(c); }
        public int IndexOf(TreeListColumn c) => List.IndexOf(c);
        public TreeListColumn ColumnByFieldName(string fieldName) => this.FirstOrDefault(c => c.FieldName == fieldName);
        public new IEnumerator<TreeListColumn> GetEnumerator() => InnerList.Cast<TreeListColumn>().GetEnumerator();
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        readonly Dictionary<object, object> values = new Dictionary<object, object>();
        internal TreeNode Inner { get; } = new TreeNode();
        internal object Record { get; set; }
        public TreeListNode(TreeList treeList)
        {
            TreeList = treeList;
            Id = treeList.NextId++;
            Nodes = new TreeListNodes(treeList, this);
            treeList.Register(this);
        }
        public TreeList TreeList { get; }
        public int Id { get; }
        public TreeListNodes Nodes { get; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNode RootNode => ParentNode == null ? this : ParentNode.RootNode;
        public object Tag { get; set; }
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        bool hasChildren;
        /// <summary>Set true to mark a node whose children are loaded later; it then counts as having children.</summary>
        public bool HasChildren { get => hasChildren || Nodes.Count > 0; set => hasChildren = value; }
        public bool HasAsParent(TreeListNode node) => ParentNode != null && (ParentNode == node || ParentNode.HasAsParent(node));
        public bool Expanded { get => Inner.IsExpanded; set { if (value) Inner.Expand(); else Inner.Collapse(); } }
        public void Expand() => Expanded = true;
        public void Collapse() => Expanded = false;
        public void ExpandAll() => Inner.ExpandAll();
        public void CollapseAll() => Inner.Collapse(false);
        public bool Checked { get => Inner.Checked; set => Inner.Checked = value; }
        public CheckState CheckState { get => Checked ? CheckState.Checked : CheckState.Unchecked; set => Checked = value != CheckState.Unchecked; }
        public bool Selected { get => TreeList.SelectedNode == Inner; set { if (value) TreeList.SelectedNode = Inner; } }
        public bool Focused => Selected;
        public bool Visible { get; set; } = true;
        public int StateImageIndex { get; set; } = -1;
        public int ImageIndex { get => Inner.ImageIndex; set => Inner.ImageIndex = value; }
        public int SelectImageIndex { get => Inner.SelectedImageIndex; set => Inner.SelectedImageIndex = value; }
        public TreeListNode NextNode => ParentNodes.Count > Index + 1 ? ParentNodes[Index + 1] : null;
        public TreeListNode PrevNode => Index > 0 ? ParentNodes[Index - 1] : null;
        public TreeListNode FirstNode => Nodes.Count > 0 ? Nodes[0] : null;
        public TreeListNode LastNode => Nodes.Count > 0 ? Nodes[Nodes.Count - 1] : null;
        TreeListNodes ParentNodes => ParentNode?.Nodes ?? TreeList.Nodes;
        public int Index => ParentNodes.IndexOf(this);

        public object GetValue(TreeListColumn column) => column == null ? null : GetValue(column.FieldName, column);
        public object GetValue(string fieldName) => GetValue(fieldName, TreeList.Columns.ColumnByFieldName(fieldName));
        public object GetValue(int columnIndex) => GetValue(TreeList.Columns[columnIndex]);
        object GetValue(string fieldName, TreeListColumn column)
        {
            if (virtualData != null && column != null) { var info = new VirtualTreeGetCellValueInfo(Record, column); virtualData.VirtualTreeGetCellValue(info); return info.CellData; }
            if (column != null && values.TryGetValue(column, out var v)) return v;
            if (fieldName != null && values.TryGetValue(fieldName, out v)) return v;
            return TreeList.Field(Record, fieldName);
        }
        public string GetDisplayText(TreeListColumn column) => Convert.ToString(GetValue(column));
        public string GetDisplayText(string fieldName) => Convert.ToString(GetValue(fieldName));
        public string GetDisplayText(int columnIndex) => Convert.ToString(GetValue(columnIndex));
        public void SetValue(TreeListColumn column, object value)
        {
            if (column == null) return;
            if (virtualData != null)
            {
                var info = new VirtualTreeSetCellValueInfo(Record, column, GetValue(column), value);
                virtualData.VirtualTreeSetCellValue(info);
                RefreshText();
                if (!info.Cancel) TreeList.RaiseCellValueChanged(this, column, value);
                return;
            }
            var p = Record == null ? null : TypeDescriptor.GetProperties(Record)[column.FieldName];
            if (p != null && !p.IsReadOnly) p.SetValue(Record, value); else values[column] = value;
            RefreshText();
            TreeList.RaiseCellValueChanged(this, column, value);
        }
        public void SetValue(string fieldName, object value) { var c = TreeList.Columns.ColumnByFieldName(fieldName); if (c != null) SetValue(c, value); else { values[fieldName] = value; RefreshText(); } }
        public void SetValue(int columnIndex, object value) => SetValue(TreeList.Columns[columnIndex], value);
        public void CheckAll() { Checked = true; foreach (TreeListNode n in Nodes) n.CheckAll(); }
        public void UncheckAll() { Checked = false; foreach (TreeListNode n in Nodes) n.UncheckAll(); }
        internal void RefreshText() => Inner.Text = TreeList.DisplayText(this);

        IVirtualTreeListData virtualData;
        bool childrenLoaded;
        internal static void AddVirtual(TreeList tree, IVirtualTreeListData data, TreeListNodes into, object item)
        {
            var n = new TreeListNode(tree) { Record = item, virtualData = data };
            into.Add(n);
            n.Inner.Nodes.Add(new TreeNode());
            n.RefreshText();
        }
        /// <summary>Asks a virtual data source for this node's children the first time it expands.</summary>
        internal void LoadVirtualChildren()
        {
            if (virtualData == null || childrenLoaded) return;
            childrenLoaded = true;
            Inner.Nodes.Clear();
            var info = new VirtualTreeGetChildNodesInfo(Record);
            virtualData.VirtualTreeGetChildNodes(info);
            if (info.Children != null) foreach (var child in info.Children) AddVirtual(TreeList, virtualData, Nodes, child);
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly List<TreeListNode> items = new List<TreeListNode>();
        readonly TreeList tree;
        readonly TreeListNode owner;
        internal TreeListNodes(TreeList tree, TreeListNode owner) { this.tree = tree; this.owner = owner; }
        TreeNodeCollection Inner => owner?.Inner.Nodes ?? tree.RootTreeNodes;
        public int Count => items.Count;
        public TreeListNode this[int index] => items[index];
        public TreeListNode FirstNode => items.FirstOrDefault();
        public TreeListNode LastNode => items.LastOrDefault();
        public TreeList TreeList => tree;
        public TreeListNode ParentNode => owner;
        public int IndexOf(TreeListNode node) => items.IndexOf(node);
        public TreeListNode Add(object nodeData) => tree.AppendNode(nodeData, owner);
        internal void Add(TreeListNode node) { node.ParentNode = owner; items.Add(node); Inner.Add(node.Inner); }
        public void Remove(TreeListNode node) { if (items.Remove(node)) { Inner.Remove(node.Inner); tree.Unregister(node); } }
        public void Clear() { foreach (var n in items.ToList()) Remove(n); Inner.Clear(); }
        public IEnumerator<TreeListNode> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListAutoFilterNode : TreeListNode { public TreeListAutoFilterNode(TreeList treeList) : base(treeList) { } }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
        public virtual bool NeedsVisitChildren(TreeListNode node) => true;
        public virtual bool CanContinueIteration(TreeListNode node) => true;
        public virtual void FinalizeOperation() { }
    }
    public class TreeListOperationAccumulateNodes : TreeListOperation
    {
        public List<TreeListNode> Nodes { get; } = new List<TreeListNode>();
        public override void Execute(TreeListNode node) => Nodes.Add(node);
    }
    public class TreeListNodesIterator
    {
        readonly TreeList tree;
        public TreeListNodesIterator(TreeList tree) { this.tree = tree; }
        public void DoOperation(TreeListOperation operation) { DoOperation(tree.Nodes, operation); operation.FinalizeOperation(); }
        public void DoOperation(Action<TreeListNode> operation) => Walk(tree.Nodes, operation);
        public void Do(Action<TreeListNode> operation) => Walk(tree.Nodes, operation);
        public IEnumerable<TreeListNode> All { get { var l = new List<TreeListNode>(); Walk(tree.Nodes, l.Add); return l; } }
        public void DoLocalOperation(TreeListOperation operation, TreeListNodes nodes) { DoOperation(nodes, operation); operation.FinalizeOperation(); }
        public void DoLocalOperation(Action<TreeListNode> operation, TreeListNodes nodes) => Walk(nodes, operation);
        static void Walk(TreeListNodes nodes, Action<TreeListNode> op) { foreach (var n in nodes.ToList()) { op(n); Walk(n.Nodes, op); } }
        static bool DoOperation(TreeListNodes nodes, TreeListOperation op)
        {
            foreach (var n in nodes.ToList())
            {
                if (!op.CanContinueIteration(n)) return false;
                op.Execute(n);
                if (op.NeedsVisitChildren(n) && !DoOperation(n.Nodes, op)) return false;
            }
            return true;
        }
    }
}

namespace DevExpress.XtraTreeList.Scrolling
{
    public class ScrollInfo
    {
        readonly TreeList tree;
        public ScrollInfo(TreeList tree) { this.tree = tree; }
        public int HScrollPos => tree.LeftCoord;
    }
}
namespace DevExpress.XtraTreeList.ViewInfo { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraTreeList.StyleFormatConditions { internal static class NamespaceAnchor { } }
