using DevExpress.XtraTreeList.Nodes;
using IXLAVO.Integriti.Client.UI.Modules.Navigation;

namespace App.Schematics
{
    public partial class NavigationTreeControl
    {
        /// <summary>Shows or hides the node's item and every item under it (the "check all" box).</summary>
        private void SetNodeVisibilityRecursively(TreeListNode node, bool visible)
        {
            if (treeList.GetDataRecordByNode(node) is NavigationTreeItem item)
                item.Visible = visible;
            foreach (TreeListNode child in node.Nodes)
                SetNodeVisibilityRecursively(child, visible);
        }
    }
}
