// Stand-in for the DevExpress library (DevExpress.XtraEditors, .Repository): a look-up editor whose
// drop-down is a tree list bound to the look-up's DataSource.
using System.Windows.Forms;
using DevExpress.XtraTreeList;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTreeListLookUpEdit : RepositoryItemLookUpEditBase
    {
        public override string EditorTypeName => "TreeListLookUpEdit";
        /// <summary>The tree shown in the drop-down; its key and parent fields shape the rows of DataSource.</summary>
        public TreeList TreeList { get; set; } = new TreeList();
        /// <summary>Expands the whole tree each time the drop-down opens.</summary>
        public bool AutoExpandAllNodes { get; set; }
        bool treeListInitialized;
        /// <summary>Sets up the drop-down tree; runs once, before the tree is first shown.</summary>
        protected virtual void InitTreeList(TreeList treeList) { }
        internal void EnsureTreeListInitialized()
        {
            if (treeListInitialized) return;
            treeListInitialized = true;
            InitTreeList(TreeList);
        }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.XtraEditors.Repository;

    /// <summary>Picks a row of Properties.DataSource from a tree; EditValue is the row's ValueMember (or the row).</summary>
    public class TreeListLookUpEdit : LookUpEditBase
    {
        public override string EditorTypeName => "TreeListLookUpEdit";
        public new RepositoryItemTreeListLookUpEdit Properties => (RepositoryItemTreeListLookUpEdit)base.Properties;

        protected override Control CreatePopupControl()
        {
            var tree = Properties.TreeList;
            Properties.EnsureTreeListInitialized();
            tree.DataSource = Properties.DataSource;
            if (Properties.AutoExpandAllNodes) tree.ExpandAll();
            tree.Width = System.Math.Max(Width, 200);
            tree.Height = 200;
            tree.DoubleClick += (s, e) => ClosePopup();
            return tree;
        }

        protected override object GetPopupValue()
        {
            var row = Properties.TreeList.GetDataRecordByNode(Properties.TreeList.FocusedNode);
            return row == null ? EditValue : RepositoryItemLookUpEditBase.GetMemberValue(row, Properties.ValueMember);
        }
    }
}
