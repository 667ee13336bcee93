/*
 * Builds a tree of filter entries, each pairing a FilterExpression with the Control that edits it.
 * Each node holds one FilterNodeInfo, and the info keeps back-references to its own node (Owner)
 * and to the node above it (Parent). Pre-order walks over the tree drive searches such as finding
 * the node for a control.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM.Criteria;

namespace App.Schematics
{
    internal class FilterTreeNode
    {
        internal FilterTreeNode.FilterNodeInfo Data;  //Current Object
        internal LinkedList<FilterTreeNode> Children; //Child Objects
        /// <summary>
        /// Sets Owner so that code holding only the info, such as the search visitor, can get back
        /// to the node.
        /// </summary>
        public FilterTreeNode(FilterTreeNode.FilterNodeInfo info)
        {
            this.Data = info;
            Data.Owner      = this;
            Children = new LinkedList<FilterTreeNode>();
        }

        /// <summary>
        /// Parent must be set before wrapping, because IsLastChild relies on it.
        /// </summary>
        public void AddChild(FilterTreeNode.FilterNodeInfo info)
        {
            info.Parent = this;
            this.Children.AddLast(new FilterTreeNode(info));
        }

        public void RemoveChild(FilterTreeNode node)
        {
            Children.Remove(node);
        }

        /// <summary>
        /// Checks the root first, then walks the whole tree. If several entries share the control,
        /// the last one visited wins. Returns null when nothing matches.
        /// </summary>
        internal FilterTreeNode FindNodeByControl(Control target)
        {
            if (target == Data.Control) return this;
            FilterTreeNode result = null;
            VisitNodeData(this, nodeInfo =>
                                                            {
                                                                if (nodeInfo.Control == target)
                                                                    result = nodeInfo.Owner;
                                                            });
            return result;
        }

        internal bool IsLastChildData(FilterTreeNode.FilterNodeInfo info)
        {
            // Needs at least one child. This holds when the info was added through AddChild, since
            // its own node is then in the list.
            return this.Children.Last.Value.Data == info;
        }

        internal int ChildCount()
        {
            return this.Children.Count();
        }

        /// <summary>
        /// Visits depth-first, each parent before its children.
        /// </summary>
        public static void VisitAll(FilterTreeNode node,
                                                                                       Action<FilterTreeNode> action)
        {
            action(node);
            foreach (var c in node.Children)
                FilterTreeNode.VisitAll(c, action);
        }

        public static void VisitNodeData(FilterTreeNode node,
                                                                                       NodeAction action)
        {
            action(node.Data);
            foreach (var c in node.Children)
                FilterTreeNode.VisitNodeData(c, action);
        }

        internal class FilterNodeInfo
        {
            internal FilterExpression Filter;
            internal System.Windows.Forms.Control Control;
            internal bool IsActive;
            internal FilterTreeNode Parent;
            internal FilterTreeNode Owner;
            public FilterNodeInfo(){}
            internal bool IsLastChild()
            {
                // A root has no Parent, so it reports false.
                return this.Parent?.IsLastChildData(this) ?? false;
            }

        }
    }
}
