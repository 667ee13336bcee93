using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using IXLAVO.Integriti.Design.Elements;

namespace DesignTools
{
	public class FindNodeByTagOperation : TreeListOperation
	{
		public FindNodeByTagOperation(object tag)
		{
			this.foundNode = null;
			this.tag = tag;
		}
		public override void Execute(TreeListNode node)
		{
			// Matches by reference, so an equal but different tag object is not found.
			if (node.Tag == this.tag)
			{
				// we found the node !!
				this.foundNode = node;
			}
		}

		/// <summary>
		/// Once a node is found, children are no longer visited, which cuts short the walk.
		/// </summary>
		public override bool NeedsVisitChildren(TreeListNode node)
		{
			// we found the node, we wont need anymore branching in case the tree
			// has areas that have many children !
			return (this.foundNode == null);
		}
		public TreeListNode FoundNode { get { return this.foundNode; } }
		private TreeListNode foundNode;
		private object tag;
	}
}
