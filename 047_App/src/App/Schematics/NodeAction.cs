/*
 * Callback that receives the data of a filter tree node.
 */
namespace App.Schematics
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.SharedTypes;

    internal delegate void NodeAction(FilterTreeNode.FilterNodeInfo nodeData);
}
