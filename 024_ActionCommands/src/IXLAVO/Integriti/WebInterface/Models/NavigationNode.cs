/*
 * Builds a navigation tree whose nodes are typed as root, item, separator or expansion. The
 * parameterless constructor makes a root with an empty child list, and the typed constructor runs
 * it first, so every node can take children. Each Add helper builds a child, appends it to this
 * node's ChildNodes and returns it for further building.
 */
using System.Collections.Generic;
using System.Web;

namespace IXLAVO.Integriti.WebInterface.Models
{
    public class NavigationNode
    {
        public enum NodeTypes { Root, Item, Separator, Expansion }
        /// <summary>
        /// Never left at Item, because both constructors overwrite this initial value.
        /// </summary>
        public NodeTypes NodeType = NodeTypes.Item;
        public NavigationNode()
        {
            NodeType = NodeTypes.Root;
            ChildNodes = new List<NavigationNode>();
        }
        public NavigationNode(NodeTypes type, string label, string to, string icon = null) : this()
        {
            NodeType = type;
            Label = label;
            Icon = icon;
            To = to;
        }
        public string Icon { get; set; }
        public string Label { get; set; }
        public string To { get; set; }
        public List<NavigationNode> ChildNodes { get; set; }
        public NavigationNode AddItemNode(string label, string to, string icon = null)
        {
            NavigationNode node = new NavigationNode(NodeTypes.Item, label, to, icon);
            ChildNodes.Add(node);
            return node;
        }
        public NavigationNode AddSeparatorNode()
        {
            NavigationNode node = new NavigationNode(NodeTypes.Separator, null,null, null);
            ChildNodes.Add(node);
            return node;
        }
        public NavigationNode AddExpansionNode(string label,string icon , List<NavigationNode> childNodes)
        {
            NavigationNode node = new NavigationNode(NodeTypes.Expansion, label, null, icon);
            ChildNodes.Add(node);
            // A null list keeps the new empty one; otherwise the node uses the caller's list
            // instance itself.
            if (childNodes != null)
                node.ChildNodes = childNodes;
            return node;
        }
        public void AddNode(NavigationNode node) {
            ChildNodes.Add(node);
        }
    }
}
