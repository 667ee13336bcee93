/*
 * Shows a guard tour's step hierarchy in a DevExpress TreeList and lets callers move, add and
 * delete steps. Setting DataSource deserializes the group's XML step list and flattens it into
 * StepNode records in a BindingList. Each record holds a parent ID and a rank, and the list is
 * bound through a BindingSource. The tree rebuilds nesting from the StepId key and its ParentID
 * parent field, and orders siblings by the hidden Rank column. Edits change only ParentID and Rank
 * on these flat records, then renumber and refresh. Reading DataSource walks the records back into
 * nested lists and re-serializes every group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using IXLAVO.Integriti.Scheduler;

namespace App.Schematics
{
    /// <summary>
    /// User Control that displays the steps that make up a Guard Tour, and the ordered by groups that that they are part of.
    /// </summary>
    public class GuardTourStepsGridView : XtraUserControl
    {
        /// <summary>
        /// Class definition for the nodes that make up the tree.
        /// </summary>
        private class StepNode
        {
            /// <summary>
            /// StepId is taken from the step's ID once, as a string, so parent lookups elsewhere
            /// compare strings. The rank passed in comes from m_RankTag, so newly built nodes sort
            /// in creation order.
            /// </summary>
            public StepNode(AbstractGuardTourStep step, int rank, string parentId) {
                Step = step;
                Rank = rank;
                StepId = Step.ID.ToString();
                ParentID = parentId;
            }
            /// <summary>
            /// ID for this node. Corresponds to the step represented by this node's ID.
            /// </summary>
            public string StepId { get; }
            /// <summary>
            /// ID for the group (if any) that this node resides under. Can be null if the node resides at the root level.
            /// </summary>
            public string ParentID { get; set; }
            /// <summary>
            /// The rank of this step, within it's parent's container. Used to order the tree.
            /// </summary>
            public int Rank { get; set; }
            /// <summary>
            /// The string denomination used to reference this step within the tour, based on it's placement within the tour hierarchy.
            /// </summary>
            public string StepNumber { get; set; }
            /// <summary>
            /// The step that this node represents.
            /// </summary>
            public AbstractGuardTourStep Step { get; set; }
        }

        /// <summary>
        /// Contains all the generated tree nodes for display.
        /// </summary>
        private BindingList<StepNode> m_nodes = new BindingList<StepNode>();

        /// <summary>
        /// Current step group that is represented by this control.
        /// </summary>
        private GuardTourStepGroup m_dataSource;
        /// <summary>
        /// ID of the root node in this control. Acts as the container for all top level tour steps.
        /// </summary>
        private string m_rootStepId;
        /// <summary>
        /// Helper to keep track of the rank for generating node.
        /// </summary>
        private int m_RankTag = 0;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource m_bindingSource;
        private TreeList m_treeList;
        private TreeListColumn colNumber;
        private TreeListColumn colName;
        private TreeListColumn colDescription;
        private TreeListColumn colExpectedTime;
        private TreeListColumn colAggregateTime;
        /// <summary>
        /// colRank is never made visible, but its ascending sort order is what orders siblings in
        /// the tree, so every reorder below works by changing Rank values.
        /// </summary>
        private TreeListColumn colRank;

        /// <summary>
        /// Constructs a new control.
        /// </summary>
        public GuardTourStepsGridView()
        {
            // The binding must come after InitializeComponent creates m_bindingSource. m_nodes
            // stays the same instance for the control's lifetime and is only cleared and refilled.
            InitializeComponent();

            m_bindingSource.DataSource = m_nodes;
        }

        /// <summary>
        /// Getter for the tree list control used in this control.
        /// </summary>
        public TreeList StepTreeList => m_treeList;

        /// <summary>
        /// Setter for the group to be displayed by this control.
        /// </summary>
        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        IRCategory("Data"), RefreshProperties(RefreshProperties.All)]
        public GuardTourStepGroup DataSource
        {
            get
            {
                // Before the group is returned, the current tree state is written back into it.
                // Reading this property also rewrites Rank on every step through getHierarchy.
                m_dataSource.XMLSerialisedSteps = SerializeHelper.SerializeItem(m_tourSteps);

                return m_dataSource;
            }

            set
            {
                m_dataSource = value;
                // m_dataSource must be assigned first, because the flattening step wraps it as the
                // root node. With the two lines swapped, the root would be the previously shown
                // group.
                m_tourSteps = SerializeHelper.DeserializeItem<List<AbstractGuardTourStep>>(m_dataSource.XMLSerialisedSteps);
            }
        }

        /// <summary>
        /// Getter/setter for the steps in this control, and the groups that contain them.
        /// </summary>
        private List<AbstractGuardTourStep> m_tourSteps
        {
            get
            {
                // Rebuilds nested step lists from the flat records, starting under the root node
                // that wraps m_dataSource.
                return getHierarchy(m_rootStepId);
            }
            set
            {
                // Binding is suspended so the tree does not react to each record added while the
                // list is rebuilt.
                m_bindingSource.SuspendBinding();
                try
                {
                    List<AbstractGuardTourStep> stepList = value;
                    // Clearing first keeps nodes from a previously shown group out of the rebuilt
                    // list.
                    m_nodes.Clear();
                    getFlattenedHierarchy(stepList);
                }
                finally
                {
                    m_bindingSource.ResumeBinding();
                    // false refreshes only the items, not the list's schema, so the tree re-reads
                    // the rebuilt records.
                    m_bindingSource.ResetBindings(false);
                    // The BeforeCollapse handler cancels every collapse, so the tree stays fully
                    // expanded from here on. The visible-index arithmetic in the move, add and
                    // aggregate code relies on this.
                    m_treeList.ExpandAll();
                }
            }
        }

        /// <summary>
        /// Builds up a hierarchy of steps, starting at the provided step ID.
        /// </summary>
        private List<AbstractGuardTourStep> getHierarchy(string parentId)
        {
            // Ranks can have gaps and be out of insertion order after moves, so only their
            // relative order counts here. For example, siblings with ranks 7, 3 and 12 come out in
            // the order 3, 7, 12 and are then renumbered 1, 2 and 3.
            var childNodes = m_nodes.Where(n => n.ParentID == parentId).OrderBy(n => n.Rank);
            int rank = 1;
            List<AbstractGuardTourStep> toReturn = new List<AbstractGuardTourStep>();
            foreach (StepNode node in childNodes)
            {
                AbstractGuardTourStep step = node.Step;
                // This writes into the step object held by the node, so the node and the returned
                // list share the same step.
                step.Rank = rank;
                rank++;
                if (step is GuardTourStepGroup group)
                {
                    // Children are serialized before the group is added to its parent's list. Each
                    // group's XML therefore already holds its whole subtree when the parent level
                    // is serialized in turn.
                    group.XMLSerialisedSteps = SerializeHelper.SerializeItem(getHierarchy(node.StepId));
                }
                toReturn.Add(step);
            }
            return toReturn;
        }

        /// <summary>
        /// Flattens the provided hierarchy into a list of nodes that can be displayed in a data bound tree.
        /// </summary>
        private void getFlattenedHierarchy(List<AbstractGuardTourStep> sl) {
            // The root record wraps the data source group itself and has a null ParentID.
            // m_RankTag is never reset, so ranks keep growing across reloads, which is harmless
            // because only relative order matters.
            var node = new StepNode(m_dataSource, m_RankTag++, null);
            m_rootStepId = node.StepId;
            m_nodes.Add(node);
            // With no step list, only the root record exists and numbering is not applied.
            if (sl == null) {
                return;
            }
            getFlattenedHierarchy(sl, m_rootStepId);
            setStepDisplayNumbering();
        }

        /// <summary>
        /// Flattens the hierarchy, and applies a parent ID to each node.
        /// </summary>
        private void getFlattenedHierarchy(List<AbstractGuardTourStep> sl, string parentId)
        {
            foreach (var step in sl)
            {
                // The walk is pre-order, so a group gets its rank before its children. Ranks are
                // distinct across the whole list, and each sibling set keeps its original order.
                var node = new StepNode(step, m_RankTag++, parentId);
                m_nodes.Add(node);
                if (step is GuardTourStepGroup) {
                    // Children get the group's ID string as their parent ID, which matches the
                    // group record's StepId.
                    getFlattenedHierarchy(((GuardTourStepGroup)step).StepList, step.ID.ToString());
                }
            }
        }

        /// <summary>
        /// Moves the selected step into the following sibling if applicable.
        /// </summary>
        public void MoveStepDown()
        {
            //Get the current nodes selection.
            var currentNode = m_treeList.FocusedNode;
            // The root is at visible index 0 and the first top-level step at 1. A negative index
            // means no node is focused.
            int currentNodeIndex = m_treeList.GetVisibleIndexByNode(currentNode);
            //Nothing to move if no node is focused.
            if (currentNodeIndex < 0) {
                return;
            }
            var selectedNodeToMove = m_treeList.GetDataRecordByNode(m_treeList.GetNodeByVisibleIndex(currentNodeIndex)) as StepNode;
            //Can't move the root node.
            if (selectedNodeToMove == null || selectedNodeToMove.ParentID == null)
            {
                return;
            }
            // The last row at top level has nothing below it to swap with or to leave.
            if (currentNodeIndex >= m_treeList.AllNodesCount - 1 && selectedNodeToMove.ParentID == m_rootStepId) {
                return;
            }

            try
            {
                //Get the total branches up/down from this node to move up/down to the next appropriate location.
                int childCount = getChildrenCount(currentNode);
                //Get the next step down from the currently selected step.
                int nextStepIndex = currentNodeIndex + 1 + childCount;
                // The row after the selected node's whole subtree is its next sibling, or a node
                // outside its parent. For example, a node at index 2 with 3 descendants gives
                // nextStepIndex 6.
                var nodeToMoveInto = m_treeList.GetDataRecordByNode(m_treeList.GetNodeByVisibleIndex(nextStepIndex)) as StepNode;
                //If the parent node of the above step matches the parent node of our current step, we can simply swap the order, ignoring any child steps the target node may have.
                if (nodeToMoveInto != null && selectedNodeToMove.ParentID == nodeToMoveInto.ParentID) {
                    // This rotates the ranks of the selected node, its descendants and the next
                    // sibling, so the sibling takes the lowest rank. For example, ranks [4, 9, 10]
                    // become [9, 10, 4], which puts the sibling (now 4) above the selected node
                    // (now 9).
                    reorderTourSteps(currentNodeIndex, 2 + childCount);
                    //If it's a group node, move into the group
                    if (nodeToMoveInto.Step is GuardTourStepGroup)
                    {
                        // When the sibling passed over is a group, the selected step also moves
                        // inside that group.
                        selectedNodeToMove.ParentID = nodeToMoveInto.StepId;
                    }
                    return;
                }
                //As we're swapping with a child node of another parent, we only need to check one level up to find the parent.
                var newParentNode = m_nodes.Where(n => n.StepId == selectedNodeToMove.ParentID).FirstOrDefault();
                // The next row has a different parent, so the selected step is the last child of
                // its group. It moves out one level to its grandparent with its rank unchanged,
                // and sorts among the grandparent's children by that rank.
                if (newParentNode != null)
                {
                    //Re-assign the current step's parent, to be the step's grandparent.
                    selectedNodeToMove.ParentID = newParentNode.ParentID;
                }
            }
            finally {
                // The finally block also runs on the early returns inside try, so every path that
                // changed a parent or rank gets renumbered, refreshed and refocused.
                setStepDisplayNumbering();

                m_treeList.RefreshDataSource();

                // The node is found again by its StepId key, so focus follows the moved step after
                // the refresh.
                var restoreNode = m_treeList.FindNodeByKeyID(selectedNodeToMove.StepId);
                m_treeList.SetFocusedNode(restoreNode);
            }
        }

        /// <summary>
        /// Moves the selected step into the it's preceeding sibling if applicable.
        /// </summary>
        public void MoveStepUp()
        {
            //Get the current nodes selection.
            var currentNode = m_treeList.FocusedNode;
            int currentNodeIndex = m_treeList.GetVisibleIndexByNode(currentNode);
            //Can't move up the root node or the first step.
            if (currentNodeIndex <= 1) {
                // Index 0 is the root and index 1 is the first step directly under it, so neither
                // can move up.
                return;
            }
            var currentStep = m_treeList.GetDataRecordByNode(m_treeList.GetNodeByVisibleIndex(currentNodeIndex)) as StepNode;
            if (currentStep == null) {
                return;
            }

            //Get the first node from the currently selected step.
            var prevStepNode = m_treeList.GetDataRecordByNode(m_treeList.GetNodeByVisibleIndex(currentNodeIndex - 1)) as StepNode;
            if (prevStepNode == null) {
                return;
            }
            try
            {
                var prevGroupStep = prevStepNode.Step as GuardTourStepGroup;
                //If the parent node of the above step matches the parent node of our current step, we can simply swap the order, ignoring any child steps the target node may have.
                if (currentStep.ParentID == prevStepNode.ParentID)
                {
                    //If we are moving into any branch above us, move into it
                    if (prevGroupStep != null)
                    {
                        // Every node is kept expanded, so a sibling group directly above must have
                        // no children. The step becomes that group's child with no rank change.
                        currentStep.ParentID = prevStepNode.StepId;
                        return;
                    }
                }
                //As we're swapping with a child node of another parent, we only need to check one level up to find the parent..
                else
                {
                    // A different parent on the row above means that row is either the current
                    // parent group or the last descendant of the preceding sibling's subtree.
                    if (prevGroupStep == null)
                    {
                        //We're up a few levels, and we got to a node that isnt a container, we need to figure out what its grandparent is
                        var prevNodeParent = getParents(prevStepNode);
                        // Both ancestor lists run root-first, so the index equal to the current
                        // depth picks the previous row's ancestor at the current step's own level.
                        // For example, C under root ([root]) with X above it under root→G→H
                        // ([root, G, H]): index 1 picks G, and C moves into G.
                        var currentNodeParent = getParents(currentStep);

                        //The new parent of the node is the parent for the branch that has the same index as the current branch
                        //we are looking for a parent with the same parent count
                        //one of this node's parents should then be the new parent
                        currentStep.ParentID = prevNodeParent[currentNodeParent.Count].StepId;
                        return;
                    }
                    else
                    {
                        //Move the node into the parent of the group above it
                        currentStep.ParentID = prevStepNode.ParentID;
                    }
                }
                // The row above is either a plain sibling or the former parent group (after the
                // step moved out to its grandparent). Rotating the range from that row through the
                // end of the selected subtree puts the selected step before it.
                int childCount = getChildrenCount(currentNode);
                // Rotating moves the last rank to the front. For example, ranks [3, 8, 9] for the
                // previous row, the selected node and its child become [9, 3, 8], so the selected
                // node now sorts first.
                reorderTourStepUp(currentNodeIndex - 1, 2 + childCount);
            }
            finally
            {
                setStepDisplayNumbering();

                m_treeList.RefreshDataSource();
                var restoreNode = m_treeList.FindNodeByKeyID(currentStep.StepId);
                m_treeList.SetFocusedNode(restoreNode);
            }
        }

        /// <summary>
        /// Gets the number of descendant nodes of the provided node.
        /// </summary>
        private int getChildrenCount(TreeListNode node) {
            int childCount = 0;
            // Counts every descendant, not just direct children. For example, a group with two
            // steps, one of which is a group of three, gives 2 + 3 = 5.
            foreach (TreeListNode node2 in node.Nodes)
            {
                childCount++;
                if (node2.HasChildren)
                {
                    childCount += getChildrenCount(node2);
                }
            }
            return childCount;
        }

        /// <summary>
        /// Rotates the ranks of a range of visible steps, moving the first rank to the end.
        /// </summary>
        private void reorderTourSteps(int startingIndex, int countToRank)
        {
            var selectedNodes = getStepsFromGridIndex(startingIndex, countToRank);
            var tempOrder = selectedNodes.Select(sn => sn.Rank).ToList();
            int firstRank = tempOrder.First();
            // Ranks come from m_RankTag and are only ever permuted, so they are distinct and
            // Remove takes out the first element.
            tempOrder.Remove(firstRank);
            tempOrder.Add(firstRank);
            //now we have the correct order
            for (int i = 0; i < selectedNodes.Count; i++)
            {
                selectedNodes[i].Rank = tempOrder[i];
            }
        }

        /// <summary>
        /// Rotates the ranks of a range of visible steps, moving the last rank to the start.
        /// </summary>
        private void reorderTourStepUp(int startingIndex, int countToRank)
        {
            var selectedNodes = getStepsFromGridIndex(startingIndex, countToRank);
            var tempOrder = selectedNodes.Select(sn => sn.Rank).ToList();
            int lastRank = tempOrder.Last();
            // Ranks are distinct, so this removes the last element before it is reinserted at the
            // front.
            tempOrder.Remove(lastRank);
            tempOrder.Insert(0, lastRank);
            //now we have the correct order
            for (int i = 0; i < selectedNodes.Count; i++)
            {
                selectedNodes[i].Rank = tempOrder[i];
            }
        }

        /// <summary>
        /// Gets the tree list steps, bound to each node of a given range of nodes.
        /// </summary>
        private List<StepNode> getStepsFromGridIndex(int startingIndex, int countToRank)
        {
            var toReturn = new List<StepNode>();
            for (int i = 0; i < countToRank; i++)
            {
                // The indexes are visible rows, which match tree order only because every node
                // stays expanded.
                var node = m_treeList.GetNodeByVisibleIndex(startingIndex + i);
                var step = m_treeList.GetDataRecordByNode(node) as StepNode;
                toReturn.Add(step);
            }
            return toReturn;
        }

        /// <summary>
        /// Gets the list of steps above, starting at the provided step.
        /// </summary>
        private List<StepNode> getParents(StepNode step)
        {
            // The recursion reaches the root first and appends on the way back, so ancestors come
            // out root-first. For example, root→G→S gives [root, G] for S, and the root gives an
            // empty list.
            var currentStep = m_nodes.Where(n => n.StepId == step.ParentID).FirstOrDefault();
            if (currentStep == null)
            {
                return new List<StepNode>();
            }
            var parents = getParents(currentStep);
            parents.Add(currentStep);
            return parents;
        }

        /// <summary>
        /// Focused node change event handler.
        /// </summary>
        public event EventHandler<GuardTourStepEventArgs> FocusedStepChanged;

        /// <summary>
        /// Fires the focused step changed event for the newly focused node.
        /// </summary>
        private void m_treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            var focusedNode = m_treeList.GetDataRecordByNode(m_treeList.FocusedNode) as StepNode;
            AbstractGuardTourStep activeStep = focusedNode?.Step;
            // A null focused record also counts as the root, because ParentID then reads as null.
            bool IsRootNode = focusedNode?.ParentID == null;
            // The parent group's IsOrdered is used; for top-level steps that parent is the data
            // source group. With no parent group, as for the root, this defaults to true.
            bool IsCurrentStepOrdered = ((m_nodes.Where(n => n.StepId == focusedNode?.ParentID).Select(n => n.Step).FirstOrDefault() as GuardTourStepGroup)?.IsOrdered) ?? true;
            FocusedStepChanged?.Invoke(this, new GuardTourStepEventArgs(activeStep, IsRootNode, IsCurrentStepOrdered));
        }

        /// <summary>
        /// Handles the cancellation of any collapse event by the user.
        /// </summary>
        private void m_treeList_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            // Collapse is always cancelled, so the tree stays fully expanded and visible indexes
            // cover every node.
            e.CanCollapse = false;
        }

        /// <summary>
        /// Generates cell text for columns other than bound columns.
        /// </summary>
        private void m_treeList_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            try
            {
                var node = (StepNode)m_treeList.GetDataRecordByNode(e.Node);
                int visibleIndex = m_treeList.GetVisibleIndexByNode(e.Node);
                var step = node.Step;
                var group = step as GuardTourStepGroup;

                if (e.Column == colDescription)
                {
                    // Number and Name are bound columns. Description, Expected Time and Aggregate
                    // Time have no field name, so their text is filled in here.
                    e.DisplayText = App.Mqtt.GuardTourExtensions.GetDescription(node.Step);
                }
                else if (e.Column == colExpectedTime)
                {
                    e.DisplayText = Misc.formatTimeSpan(node.Step.ExpectedTime);
                }
                else if (e.Column == colAggregateTime)
                {
                    if (group != null)
                    {
                        e.DisplayText = "-";
                    }
                    else
                    {
                        // The value is the sum of the expected times of this row and every
                        // non-group row above it in visible order, whatever their nesting. For
                        // example, rows root, A (5 min), group G and B (3 min) give B an aggregate
                        // of 8 min.
                        e.DisplayText = Misc.formatTimeSpan(getPreviousStepsAggregateTime(visibleIndex));
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Styles tree nodes based on the underlying step.
        /// </summary>
        private void m_treeList_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // Groups, including the root row, are shown in bold.
            if (((StepNode)m_treeList.GetDataRecordByNode(e.Node)).Step is GuardTourStepGroup) {
                e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
            }
        }

        /// <summary>
        /// Sets the display numbering for each step in the hierarchy.
        /// </summary>
        private void setStepDisplayNumbering() {
            var rootStep = m_nodes.Where(n => n.ParentID == null).FirstOrDefault();
            if (string.IsNullOrWhiteSpace(rootStep.StepNumber)) {
                // The root gets its label only once and never passes it on as a prefix, because an
                // empty prefix is passed down.
                rootStep.StepNumber = "Tour";
            }
            // Top-level steps are always numbered as ordered, whatever the data source's IsOrdered
            // says.
            setStepDisplayNumbering(rootStep.StepId, "", true);
        }

        /// <summary>
        /// Recurisve function to set the display number of each step.
        /// </summary>
        /// <param name="parentId">ID of the parent this node resides under.</param>
        /// <param name="numberPrefix">Number to use as the prefix of this step.</param>
        private void setStepDisplayNumbering(string parentId, string numberPrefix, bool isOrdered) {
            int nextStepNumber = 1;
            var siblings = m_nodes.Where(n => n.ParentID == parentId).OrderBy(n => n.Rank);
            foreach (var sibling in siblings)
            {
                // Ordered groups number their children 1, 2, 3. Unordered groups use the value
                // returned by ActionHelpers.ToColumnName for the same counter.
                string suffix = isOrdered ? nextStepNumber.ToString() : ActionHelpers.ToColumnName(nextStepNumber);
                // A child's number is its parent's number, a dot and its own suffix. For example,
                // the children of step "2" in an ordered group become "2.1" and "2.2".
                sibling.StepNumber = string.IsNullOrWhiteSpace(numberPrefix) ? suffix : string.Format("{0}.{1}", numberPrefix, suffix);
                if (sibling.Step is GuardTourStepGroup group) {
                    setStepDisplayNumbering(sibling.StepId, sibling.StepNumber, group.IsOrdered);
                }
                nextStepNumber++;
            }
        }

        /// <summary>
        /// Calculates the aggregate time of the step at the provided visible index, plus all the steps above it.
        /// </summary>
        private TimeSpan getPreviousStepsAggregateTime(int visibleIndex) {
            // The recursion climbs one visible row per call, so its depth equals the visible
            // index.
            var node = m_treeList.GetNodeByVisibleIndex(visibleIndex);
            var record = (StepNode)m_treeList.GetDataRecordByNode(node);
            if (record.Step is GuardTourStepGroup) {
                if (visibleIndex == 0) {
                    // Index 0 is the root, which is a group, so the sum starts at zero there.
                    return new TimeSpan();
                }
                else {
                    return getPreviousStepsAggregateTime(visibleIndex - 1);
                }
            }
            else {
                if (visibleIndex == 0)
                {
                    return record.Step.ExpectedTime;
                }
                else
                {
                    return record.Step.ExpectedTime + getPreviousStepsAggregateTime(visibleIndex - 1);
                }
            }
        }

        /// <summary>
        /// Attempts to insert a new step into the currently selected node's parent.
        /// </summary>
        public void AddStep(AbstractGuardTourStep newItem) {
            var selectedNode = m_treeList.FocusedNode;
            // This is the row just below the focused node, where the new step should end up.
            int visibleIndex = m_treeList.GetVisibleIndexByNode(selectedNode) + 1;
            var currentStep = m_treeList.GetDataRecordByNode(selectedNode) as StepNode;
            // The node starts with no parent, so for a moment it sits at root level after
            // everything else, because its rank is the highest. That makes it the last visible
            // row.
            var node = new StepNode(newItem, m_RankTag++, null);
            m_bindingSource.Add(node);
            if (m_bindingSource.Count - visibleIndex > 1) {
                // Rotating the ranks from the insertion row to the end hands the new last row the
                // rank of the row that followed the focused node. For example, with the new node
                // at row 6 and insertion at row 3, ranks [r3, r4, r5, new] become [r4, r5, new,
                // r3].
                reorderTourSteps(visibleIndex, m_bindingSource.Count - visibleIndex);
            }
            var currentNode = m_treeList.FindNodeByKeyID(node.StepId);
            var currentStepNode = (m_treeList.GetDataRecordByNode(currentNode) as StepNode);
            // A focused group receives the new step as a child; otherwise the new step becomes a
            // sibling of the focused step.
            currentStepNode.ParentID = (currentStep.Step is GuardTourStepGroup) ? currentStep.StepId : currentStep.ParentID;

            setStepDisplayNumbering();
            m_treeList.SetFocusedNode(currentNode);
            m_treeList.RefreshDataSource();
            // The tree is re-expanded and the new node is looked up again after the refresh before
            // it is focused.
            FocusNode(currentNode);
        }

        /// <summary>
        /// Deletes the selected node, and all items contained within, pending user agreement if the selected node is a non empty group.
        /// </summary>
        public void DeleteSelectedStep() {
            var selecedNode = m_treeList.Selection.FirstOrDefault();
            //Can't delete the root node
            if (selecedNode == null || selecedNode.ParentNode == null)
            {
                return;
            }

            //If this is a group, and its non empty, confirm deletion
            if (selecedNode.HasChildren)
            {
                // The count in the prompt includes all nested descendants, not just direct
                // children.
                if (MessageBox.Show(TS.TranslateFS("Deleting this group will also delete the {0} step/s it contains. Are you sure you want to delete this group?", getChildrenCount(selecedNode)), 
                    "Deleting Group Containing Steps", 
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }
            }

            // Deletion goes through the tree, which edits its bound list. Numbering is then
            // rebuilt from the records that remain.
            m_treeList.DeleteSelectedNodes();
            m_treeList.CloseEditor();

            setStepDisplayNumbering();
            m_treeList.RefreshDataSource();
        }

        /// <summary>
        /// Restores the expanded state to all nodes, and refocus onto the provided node.
        /// </summary>
        public void FocusNode(TreeListNode node = null) {
            m_treeList.ExpandAll();
            // A passed node may be replaced by the refresh, so it is found again by Id. The first
            // node, which is the root, is used when it is missing or null.
            var focusNode = node == null ? m_treeList.Nodes.FirstNode : m_treeList.FindNodeByID(node.Id) ?? m_treeList.Nodes.FirstNode;
            m_treeList.SetFocusedNode(focusNode);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the BindingSource, so disposing it also releases the binding.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_treeList = new TreeList();
            this.colNumber = new TreeListColumn();
            this.colName = new TreeListColumn();
            this.colDescription = new TreeListColumn();
            this.colExpectedTime = new TreeListColumn();
            this.colAggregateTime = new TreeListColumn();
            this.colRank = new TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_treeList)).BeginInit();
            this.SuspendLayout();
            // 
            // m_treeList
            // 
            this.m_treeList.Columns.AddRange(new TreeListColumn[] {
            this.colNumber,
            this.colName,
            this.colDescription,
            this.colExpectedTime,
            this.colAggregateTime,
            this.colRank});
            this.m_treeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_treeList.DataSource = this.m_bindingSource;
            this.m_treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_treeList.KeyFieldName = "StepId";
            this.m_treeList.Location = new System.Drawing.Point(0, 0);
            this.m_treeList.Name = "m_treeList";
            this.m_treeList.OptionsBehavior.Editable = false;
            this.m_treeList.OptionsView.ShowButtons = false;
            this.m_treeList.Size = new System.Drawing.Size(523, 366);
            this.m_treeList.TabIndex = 0;
            this.m_treeList.NodeCellStyle += new GetCustomNodeCellStyleEventHandler(this.m_treeList_NodeCellStyle);
            this.m_treeList.BeforeCollapse += new BeforeCollapseEventHandler(this.m_treeList_BeforeCollapse);
            this.m_treeList.FocusedNodeChanged += new FocusedNodeChangedEventHandler(this.m_treeList_FocusedNodeChanged);
            this.m_treeList.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.m_treeList_CustomColumnDisplayText);
            // 
            // colNumber
            // 
            this.colNumber.Caption = TS.Translate("No.");
            this.colNumber.FieldName = "StepNumber";
            this.colNumber.Name = "colNumber";
            this.colNumber.Visible = true;
            this.colNumber.VisibleIndex = 0;
            this.colNumber.Width = 35;
            // 
            // colName
            // 
            this.colName.Caption = TS.Translate("Name");
            this.colName.FieldName = "Step.Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            // 
            // colDescription
            // 
            this.colDescription.Caption = TS.Translate("Description");
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 2;
            this.colDescription.Width = 199;
            // 
            // colExpectedTime
            // 
            this.colExpectedTime.Caption = TS.Translate("Expected Time");
            this.colExpectedTime.Name = "colExpectedTime";
            this.colExpectedTime.Visible = true;
            this.colExpectedTime.VisibleIndex = 3;
            this.colExpectedTime.Width = 97;
            // 
            // colAggregateTime
            // 
            this.colAggregateTime.Caption = TS.Translate("Aggregate Time");
            this.colAggregateTime.Name = "colAggregateTime";
            this.colAggregateTime.Visible = true;
            this.colAggregateTime.VisibleIndex = 4;
            this.colAggregateTime.Width = 99;
            // 
            // colRank
            // 
            this.colRank.Caption = TS.Translate("Rank");
            this.colRank.FieldName = "Rank";
            this.colRank.Name = "colRank";
            this.colRank.OptionsColumn.ShowInCustomizationForm = false;
            this.colRank.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            // 
            // GuardTourStepsGridView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_treeList);
            this.Name = "ctlGuardTourStepsGridView";
            this.Size = new System.Drawing.Size(523, 366);
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_treeList)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
