/*
 * Walks a tree list and selects each node whose Tag is one of the given elements. Each match is
 * removed from the caller's list, which this operation changes. Once the list is empty, child
 * nodes are no longer visited.
 */
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using IXLAVO.Integriti.Design.Elements;
using System.Collections.Generic;

namespace DesignTools
{
    public class SelectNodesOperation : TreeListOperation
    {
        List<Element> _selectionToRemove;

        public SelectNodesOperation(List<Element> selectionToRemove)
        {
            this._selectionToRemove = selectionToRemove;
        }

        public override void Execute(TreeListNode node)
        {
            if (node.Tag == null)
                return;

            // If Tag is not an Element, the cast gives null, so Remove matches only when the list
            // holds a null.
            if (this._selectionToRemove.Remove(node.Tag as Element))
                node.Selected = true;
        }

        public override bool NeedsVisitChildren(TreeListNode node)
        {
            return this._selectionToRemove.Count > 0;
        }
    }
}
