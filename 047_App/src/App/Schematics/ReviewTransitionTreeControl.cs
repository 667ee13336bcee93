/*
 * Shows review transitions as a checkable tree grouped by category, so a user can pick which
 * transitions a review filter should match. A static constructor builds one shared node set from
 * the permitted transitions and their ReviewCategoryAttribute paths. Each instance copies that set
 * into _allNodesCopy and binds it to the TreeList through bindingSource1. ApplyFilter narrows the
 * copy and rebinds; SetCheckedTransitions and SelectTransitions push check states in, while
 * GetCheckedTransitions, BuildFilterExpression and GetSelectionSummary read them out. One
 * transition can sit under several categories, so a check on one of its leaves is copied to its
 * other nodes through _allTransitionMap.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace App.Schematics
{
    public class ReviewTransitionTreeControl : XtraUserControl
    {
        /// <summary>
        /// Row record bound to the tree. ID is the slash-joined path from the root, for example
        /// "root/A/X", and ParentID is the parent's path. Nodes are looked up with FindNodeByKeyID
        /// using ID.
        /// </summary>
        public class ReviewTransitionNode
        {
            public ReviewTransitionNode(string id, string parentId, ReviewBase.Transitions? transition, string displayText)
            {
                ID = id;
                ParentID = parentId;
                Transition = transition;
                DisplayText = displayText;
            }

            public string ID { get; set; }
            public string ParentID { get; set; }
            public ReviewBase.Transitions? Transition { get; set; }
            public string DisplayText { get; set; }
            /// <summary>
            /// Position of the item in the category sort attribute, or int.MaxValue when it is not
            /// listed there. Ordered entries therefore come first, and ties are sorted by
            /// DisplayText.
            /// </summary>
            public int ManualSortOrder { get; set; }

            public override string ToString()
            {
                return DisplayText;
            }
        }

        /// <summary>
        /// Shared by all instances and filled once by LoadTreeData, keyed by full path. Instances
        /// copy it and never remove entries from it.
        /// </summary>
        private static readonly Dictionary<string, ReviewTransitionNode> _allNodes;
        /// <summary>
        /// Maps each transition to every node that shows it, one node per category path under which
        /// it appears.
        /// </summary>
        private static readonly Dictionary<ReviewBase.Transitions, List<ReviewTransitionNode>> _allTransitionMap;
        private static readonly List<ReviewBase.Transitions> _permittedTransitions;
        private static readonly Dictionary<object, int> _TabOrder;
        static ReviewTransitionTreeControl()
        {
            _allNodes = new Dictionary<string, ReviewTransitionNode>();
            _allTransitionMap = new Dictionary<ReviewBase.Transitions, List<ReviewTransitionNode>>();
            _TabOrder = new Dictionary<object, int>();
            // Falls back to every enum value when any link in the session, operator or permission
            // chain is null. It is evaluated once, when the type is first used.
            _permittedTransitions = (ClientContext.ClientSession?.CurrentOperator
                ?.OperatorType?.FeaturePermissions?.PermittedReviewTransitions) ??
                Enum.GetValues(typeof(ReviewBase.Transitions)).OfType<ReviewBase.Transitions>().ToList();
            
            // Maps each category value to its position in the attribute's order, e.g. the third
            // listed value gets 2.
            var sortOrder = AttributeHelper.GetFirstCustomAttribute<CustomEnumSortAttribute>(typeof(ReviewBase.Categories), true).ValuesInOrder;
            for (int i = 0; i < sortOrder.Length; i++)
            {
                _TabOrder.Add(sortOrder[i], i);
            }
            // Must run after _TabOrder is filled, because CreateNode reads it to set
            // ManualSortOrder.
            LoadTreeData();
        }

        //needed so to rebuild the tree after a change to the to and/or from collections
        private Dictionary<string, ReviewTransitionNode> _allNodesCopy = new Dictionary<string, ReviewTransitionNode>();

        //so we can quickly remove the minus state if there is no limitations
        private IEnumerable<ReviewBase.Transitions> _Lastfilter = new List<ReviewBase.Transitions> { ReviewBase.Transitions.None };

        //so we can rebuild the children that has been permitted
        private List<ReviewBase.Transitions> _filterTransitions;

        /// <summary>
        /// Set by AfterCheckNode and cleared only by ConsumeUserCheck. While it is set,
        /// SetCheckedTransitions does not overwrite the user's choices.
        /// </summary>
        private bool _TreeModified;
        /// <summary>
        /// True after Expand All, so the next button click collapses instead.
        /// </summary>
        private bool _IsContracting;

        /// <summary>
        /// Cache for GetSelectionSummary, rebuilt only when ReloadDisplayText is true.
        /// </summary>
        private string _CachedCheckText = string.Empty;
        private bool _ReloadDisplayText = true;

        private IContainer components;
        private TreeList treeList1;
        private BindingSource bindingSource1;
        private TreeListColumn ColTransition;
        private TreeListColumn ColDisplayText;
        private TreeListColumn ColManualSortOrder;
        private TreeListColumn ColCount;
        private SimpleButton btnExpandCollapseAllNodes;

        public ReviewTransitionTreeControl()
        {
            InitializeComponent();

            // Sort first by category order, then alphabetically by display text.
            ColManualSortOrder.SortIndex = 0;
            ColDisplayText.SortIndex = 1; 

            ConfigureForPermittedTransition();
        }


        /// <summary>
        /// Set to force a reload instead of using caching
        /// </summary>
        public bool ReloadDisplayText
        {
            get { return _ReloadDisplayText; }
            set
            {
                _ReloadDisplayText = value;  
            }
        }

        /// <summary>
        /// intended to be used when a control is loaded but there isn't a data record yet
        /// </summary>
        private void ConfigureForPermittedTransition()
        {
            // Refers to the shared static list itself. ApplyFilter replaces this reference rather
            // than changing the list.
            _filterTransitions = _permittedTransitions;
            // A per-instance copy, so later removals leave the shared _allNodes intact.
            _allNodesCopy = new Dictionary<string, ReviewTransitionNode>(_allNodes);
            bindingSource1.DataSource = _allNodesCopy.Values;
            treeList1.ForceInitialize();
            
            // Expands top-level nodes and any node with at most one sibling. Larger groups stay
            // collapsed.
            treeList1.NodesIterator.Do(item => item.Expanded = item.ParentNode == null || item.ParentNode.Nodes.Count <= 2);
            treeList1.CheckAll();
        }
         
        static void LoadTreeData()
        {
            // Every node hangs under this root, which GetSelectionSummary reads as
            // treeList1.Nodes.FirstNode.
            var rootNode = CreateNode("root", TS.Translate("Select All"), null, null);

            // Fallback category for transitions with no category path. It is removed at the end if
            // nothing was placed in it.
            var temp = CreateNode(ReviewBase.Categories.AllReviewTransitions.ToString(),
                EnumDescriptionTypeConverter.GetEnumDescription(ReviewBase.Categories.AllReviewTransitions), rootNode, 
                ReviewBase.Categories.AllReviewTransitions);

            var anyItemFound = false;
            foreach (var item in _permittedTransitions)
            {
                var categories = GetReviewCategories(item);

                // True when the transition has no ReviewCategoryAttribute, or only ones with an
                // empty Category path.
                if (!categories.Any(a => a.Category.Any()))
                {
                    //if there was no matching categories for the item then put it in the "All Reviews" category
                    CreateNode(item.ToString(),
                       EnumDescriptionTypeConverter.GetEnumDescription(item), temp, item);
                    anyItemFound = true;

                    //move onto the next item
                    continue;
                }

                // Each attribute adds one path. CreateNode returns existing nodes for known paths,
                // so shared prefixes merge: [A, B] for X gives "root/A", "root/A/B" and
                // "root/A/B/X".
                foreach (var cat in categories)
                {
                    var categoryNode = rootNode;
                    foreach (var parent in cat.Category)
                    {
                        categoryNode = CreateNode(parent.ToString(),
                            EnumDescriptionTypeConverter.GetEnumDescription(parent), categoryNode, parent);
                    }

                    CreateNode(item.ToString(),
                        EnumDescriptionTypeConverter.GetEnumDescription(item), categoryNode, item);
                }

            }

            if (!anyItemFound) _allNodes.Remove(temp.ID);
        }

        /// <summary>
        /// Builds the full path from the parent's ID and returns the existing node when that path
        /// is already known. A path is therefore created and registered in _allTransitionMap once.
        /// </summary>
        private static ReviewTransitionNode CreateNode(string id, string displayText, ReviewTransitionNode parent, object item)
        {
            var fullId = parent != null ? parent.ID + "/" + id : id;

            if (_allNodes.TryGetValue(fullId, out ReviewTransitionNode node))
                return node;

            // Only a Transitions value gives a non-null Transition; category values and the null
            // item leave it null. Items not in _TabOrder, including null, sort last.
            node = new ReviewTransitionNode(fullId, parent?.ID, item as ReviewBase.Transitions?, displayText)
            { ManualSortOrder = item != null && _TabOrder.ContainsKey(item) ? _TabOrder[item] : int.MaxValue };
            _allNodes[fullId] = node;

            if (node.Transition != null)
            {
                if (_allTransitionMap.TryGetValue(node.Transition.Value, out var nodeList))
                    nodeList.Add(node);
                else
                    _allTransitionMap[node.Transition.Value] = new List<ReviewTransitionNode>() { node };
            }

            return _allNodes[fullId];
        }

        /// <summary>
        /// Keeps the tree's left coordinate in line with the horizontal scroll position
        /// </summary>
        private void treeList1_Resize(object sender, EventArgs e)
        {
            // Reads the TreeList's non-public scrollInfo field by reflection. If the value is not
            // a ScrollInfo, nothing changes.
            var scrollInfo = typeof(TreeList).GetField("scrollInfo", System.Reflection.BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(treeList1) as DevExpress.XtraTreeList.Scrolling.ScrollInfo;
            if (scrollInfo != null)
            {
                treeList1.LeftCoord = scrollInfo.HScrollPos;
            }
        }

        /// <summary>
        /// Returns a null if anything can come and an empty array if nothing can come.
        /// </summary>
        public ReviewBase.Transitions[] GetCheckedTransitions()
        {
            var all = treeList1.GetAllCheckedNodes();
            // Everything checked means no restriction, signalled by null.
            if (all.Count == treeList1.AllNodesCount) return null;

            if (!all.Any()) return new ReviewBase.Transitions[0];

            // Only leaves carry transitions. Distinct collapses a transition that is checked under
            // several categories.
            return all.Where(item => item.HasChildren == false)
                        .Select(item => treeList1.GetDataRecordByNode(item) as ReviewTransitionNode)
                        .Where(item => item != null && item.Transition != null)
                        .Select(item => item.Transition.Value)
                        .Distinct()
                        .ToArray();
        }

        /// <summary>
        /// Builds the display text that will be displayed in the filter grid/window
        /// </summary>
        public string GetSelectionSummary()
        {
            // Returns the cached text until a check change or SetCheckedTransitions sets
            // ReloadDisplayText again.
            if (!ReloadDisplayText) return _CachedCheckText;
            ReloadDisplayText = false;

            var all = treeList1.GetAllCheckedNodes();

            if (!all.Any()) { _CachedCheckText = TS.Translate("No Categories"); return _CachedCheckText; }

            if (all.Count == treeList1.AllNodesCount) { _CachedCheckText = TS.Translate("All Categories"); return _CachedCheckText; }

            //Shows the named tags of each transition if the categories are a few (this is a nice to have)
            if (all.Count <= 2)
            {
                // With one or two checked nodes, their display texts are joined, e.g. "A, X".
                _CachedCheckText = string.Join(", ", all.Select(item => item.GetDisplayText(ColDisplayText.AbsoluteIndex)).Distinct());
                return _CachedCheckText;
            }

            // Top-level categories under the root that are fully or partly checked. When exactly
            // one qualifies, the count is limited to it and its name is appended, giving e.g. "3
            // of 5 A Categories".
            var children = treeList1.Nodes.FirstNode.Nodes.Where(item => item.CheckState == CheckState.Checked
                                || item.CheckState == CheckState.Indeterminate);
            TreeListNode category = children.Count() == 1 ? children.First() : null;
            var nodes = category != null ? category.Nodes : treeList1.Nodes;
            var index = 0;
            var checkedCount = 0;
            // Counts leaves only. Index is the leaf total and checkedCount the checked leaves.
            treeList1.NodesIterator.DoLocalOperation((item) => { if (!item.HasChildren) { index++; if (item.Checked) checkedCount++; } }, nodes);
            _CachedCheckText = TS.TranslateFS("{0} of {1}{2} Categories", checkedCount, index, 
                category != null ? (" " + category.GetDisplayText(ColDisplayText.AbsoluteIndex)) : string.Empty);
            return _CachedCheckText;
        }

        /// <summary>
        /// Builds a filter expression from the checked transitions
        /// if every node is checked, null will be returned
        /// </summary>
        public FilterExpression BuildFilterExpression()
        {
            if (treeList1.GetAllCheckedNodes().Count == treeList1.AllNodesCount)
            {
                return null;
            }
            else
            {
                // When nothing is checked, GetCheckedTransitions gives an empty array, so the
                // expression lists no transitions.
                return Filter.AnyOf("Transition", GetCheckedTransitions());
            }
        }

        /// <summary>
        /// Read-and-clear: reports whether the user toggled a box since the last call, then
        /// re-enables SetCheckedTransitions.
        /// </summary>
        public bool ConsumeUserCheck()
        {
            var ret = _TreeModified;
            _TreeModified = false;
            return ret;
        }

        public void ApplyFilter(FilterExpression expression)
        {
            if (expression == null) return;

            // The visitor pulls the transition list out of the expression. Any other result leaves
            // the tree unchanged.
            var transition = expression.Accept(new App.Mqtt.ReviewTransitionVisitor()) as IEnumerable<ReviewBase.Transitions>;
            if (transition == null || !transition.Any()) return; //this control doesn't allow filtering - can't process this filter

            //only use the transitions the user is allowed to view/use
            var output = transition == null ? _permittedTransitions : _permittedTransitions.Intersect(transition);

            //only update if this is different to the current settings
            if (_filterTransitions.SequenceEqual(output)) return;

            // Intersect keeps the order of _permittedTransitions, so the SequenceEqual check above
            // compares in that order.
            _filterTransitions = output.ToList();
            // Starts again from the full shared set, so nodes removed by an earlier filter return.
            _allNodesCopy = new Dictionary<string, ReviewTransitionNode>(_allNodes);
            
            //so the ones to be removed are any nodes that are in the all map (not contain set) and that match the filter
            //on the last filter
            foreach (var item in _allTransitionMap.Where(item => !_filterTransitions.Contains(item.Key)).ToList())
            {
                //this list that contains the trasitions in the nodes such as (Alarm in "All Review Transitions/Cameras/Events" etc
                foreach (var successNode in item.Value)
                {
                    // Removes every node of a transition outside the filter, under all of its
                    // categories.
                    _allNodesCopy.Remove(successNode.ID);
                }
            }

            // Must run after the leaf removals, because it keeps a category only while some
            // transition node lies beneath it.
            CreateFilteredTreeInformation();

            // Clearing the source first makes the TreeList rebuild from the new collection.
            bindingSource1.DataSource = null;
            bindingSource1.DataSource = _allNodesCopy.Values;
            treeList1.ForceInitialize();

            treeList1.NodesIterator.Do(item => item.Expanded = item.ParentNode == null || item.ParentNode.Nodes.Count <= 2);
            // After any accepted filter, every remaining node starts checked.
            treeList1.CheckAll();
        }

        /// <summary>
        /// Applies the node's check state to every node of the same transition
        /// </summary>
        private void CheckNecessaryParentNodes(TreeListNode node)
        {
            // The root is skipped. Checking it cascades through AllowRecursiveNodeChecking and
            // reaches leaves that way.
            if (node.ParentNode == null) return; //parent - can't process

            if (node.HasChildren)
            {
                foreach (TreeListNode child in node.Nodes)
                {
                    CheckNecessaryParentNodes(child);
                }
            }
            else
            {
                var change = treeList1.GetDataRecordByNode(node) as ReviewTransitionNode;
                if (change == null || change.Transition == null || !_allTransitionMap.TryGetValue(change.Transition.Value, out var parentsList)) return;

                // Gives every node of this leaf's transition the same state, so copies under other
                // categories stay in step.
                SetItemCheckState(parentsList.Select(item => item.ID), node.CheckState);
            }
        }

        public void SetCheckedTransitions(IEnumerable<ReviewBase.Transitions> transitions)
        {
            //indicate the text changed
            ReloadDisplayText = true;

            // Returns without changes if the user has edited the tree, if both values are null, or
            // if the same sequence was applied last time. ReloadDisplayText was already set above.
            if (_TreeModified || _Lastfilter == null && transitions == null || (_Lastfilter != null && transitions != null && transitions.SequenceEqual(_Lastfilter))) return;
            
            //removes the "-" check box because all nodes are now checked
            if (transitions == null || transitions.Count() == _filterTransitions.Count())
            {
                //fully check
                treeList1.CheckAll();
                // Null records the fully checked state. A list whose count matches
                // _filterTransitions is treated as all, e.g. 4 of 4.
                _Lastfilter = null;
                return;
            }
            
            _Lastfilter = transitions;

            // Starts from nothing checked, then checks each node of the listed transitions. When
            // none of them is in the map, the tree stays unchecked.
            treeList1.UncheckAll();

            var updateList = new List<ReviewTransitionNode>();

            foreach (var item in transitions)
            {
                if (_allTransitionMap.TryGetValue(item, out var items))
                    updateList.AddRange(items);
            }
            if (!updateList.Any()) return;
            SetItemCheckState(updateList.Select(item => item.ID), CheckState.Checked);
        }

        
        /// <summary>
        /// Works in the opposite direction to SetCheckedTransitions: the listed transitions are
        /// unchecked and other check states are kept. An empty tree is first fully checked.
        /// </summary>
        public void SelectTransitions(IEnumerable<ReviewBase.Transitions> transitions)
        {
            //if nothing is checked make it so all is checked
            if(!treeList1.GetAllCheckedNodes().Any())
                treeList1.CheckAll();

            var updateList = new List<ReviewTransitionNode>();
            foreach (var item in transitions)
            {
                if (_allTransitionMap.TryGetValue(item, out var items))
                    updateList.AddRange(items);
            }

            if (!updateList.Any()) return;
            SetItemCheckState(updateList.Select(item => item.ID), CheckState.Unchecked);
        }

        private void SetItemCheckState(IEnumerable<string> dataItem, CheckState state)
        {
            // Nodes removed by ApplyFilter are not found and are skipped.
            foreach (var node in dataItem.Select(item => treeList1.FindNodeByKeyID(item)))
            {
                if (node != null)
                    treeList1.SetNodeCheckState(node, state, true);
            }
            ReloadDisplayText = true;
            // Redraws so the Count column and the check boxes show the new states.
            treeList1.Refresh();
        }

        private void treeList1_GetNodeDisplayValue(object sender, DevExpress.XtraTreeList.GetNodeDisplayValueEventArgs e)
        {
            // Fills only the Count cell of parent nodes; leaves get no value from here.
            if (e.Node == null || !e.Node.HasChildren || e.Column != ColCount) return;

            var count = 0;
            var total = 0;
            // Shows checked leaves over total leaves beneath the node, e.g. "2/5".
            treeList1.NodesIterator.DoLocalOperation((item) => { if (!item.HasChildren) { total++; if (item.Checked) count++; } }, e.Node.Nodes);
                    e.Value = string.Format("{0}/{1}", count, total);
        }

        private void treeList1_AfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            //if the user has toggled a checkbox - then something has changed
            _TreeModified = true;

            //indicate the text changed
            ReloadDisplayText = true;

            // Copies the new state to the transition's other nodes.
            CheckNecessaryParentNodes(e.Node);
        }

        private void btnExpandCollapseAllNodes_Click(object sender, EventArgs e)
        {
            if (_IsContracting)
            {
                // Collapses the tree back to level 1 and resets the button for the next expand.
                treeList1.CollapseToLevel(1);
                btnExpandCollapseAllNodes.Text = TS.Translate("Expand All Categories");
                _IsContracting = false;
                return;
            }
            treeList1.ExpandAll();
            btnExpandCollapseAllNodes.Text = TS.Translate("Collapse All Categories");
            _IsContracting = true;
        }

        private void treeList1_ColumnFilterChanged(object sender, EventArgs e)
        {
            //no more text of that is shown when filtering - collapsing the list could confuse the user without seeing
            //the filter content
            btnExpandCollapseAllNodes.Enabled = string.IsNullOrWhiteSpace(treeList1.FilterPanelText);
        }

        private static IEnumerable<ReviewCategoryAttribute> GetReviewCategories(ReviewBase.Transitions transition)
        {
            // Reads the ReviewCategoryAttribute instances on the enum field named after the
            // transition. Each attribute supplies one category path.
            return typeof(ReviewBase.Transitions).GetField(
                transition.ToString()).GetCustomAttributes<ReviewCategoryAttribute>();
        }

        private bool IsValidFilter(string item, ReviewBase.Transitions s)
        {
            // True when the path ends in the transition's name, e.g. "root/A/X" for X.
            return item != null && item.EndsWith("/" + s.ToString());
        }

        private void CreateFilteredTreeInformation()
        {
            //remove the categories that no longer hold any transitions
            foreach (var item in _allNodesCopy.Where(item => item.Value.Transition == null 
            && !_allNodesCopy.Any(a => a.Value.Transition.HasValue && a.Key.StartsWith(item.Key))).ToList())
            {
                _allNodesCopy.Remove(item.Key);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a read-only tree with recursive checking and the expand button. ColTransition and
        /// ColManualSortOrder are hidden, and ManualSortOrder is used only for sorting. ColCount is
        /// unbound and filled by GetNodeDisplayValue.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            treeList1 = new TreeList();
            ColTransition = new TreeListColumn();
            ColDisplayText = new TreeListColumn();
            ColManualSortOrder = new TreeListColumn();
            ColCount = new TreeListColumn();
            bindingSource1 = new BindingSource(components);
            btnExpandCollapseAllNodes = new SimpleButton();
            ((ISupportInitialize)treeList1).BeginInit();
            ((ISupportInitialize)bindingSource1).BeginInit();
            SuspendLayout();
            // 
            // treeList1
            // 
            treeList1.Columns.AddRange(new TreeListColumn[] { ColTransition, ColDisplayText, ColManualSortOrder, ColCount });
            treeList1.DataSource = bindingSource1;
            treeList1.Dock = DockStyle.Fill;
            treeList1.FixedLineWidth = 3;
            treeList1.HorzScrollStep = 4;
            treeList1.Location = new Point(0, 0);
            treeList1.Margin = new Padding(4);
            treeList1.MinWidth = 30;
            treeList1.Name = "treeList1";
            treeList1.OptionsBehavior.AllowRecursiveNodeChecking = true;
            treeList1.OptionsBehavior.ReadOnly = true;
            treeList1.OptionsFilter.AllowAutoFilterConditionChange = DevExpress.Utils.DefaultBoolean.False;
            treeList1.OptionsFilter.ExpandNodesOnFiltering = true;
            treeList1.OptionsFilter.FilterMode = FilterMode.Extended;
            treeList1.OptionsFilter.ShowAllValuesInCheckedFilterPopup = false;
            treeList1.OptionsFind.AllowIncrementalSearch = true;
            treeList1.OptionsFind.ExpandNodesOnIncrementalSearch = true;
            treeList1.OptionsView.BestFitMode = TreeListBestFitMode.Fast;
            treeList1.OptionsView.CheckBoxStyle = DefaultNodeCheckBoxStyle.Check;
            treeList1.OptionsView.EnableAppearanceOddRow = true;
            treeList1.OptionsView.ShowAutoFilterRow = true;
            treeList1.OptionsView.ShowColumns = false;
            treeList1.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            treeList1.RootValue = "";
            treeList1.Size = new Size(440, 397);
            treeList1.TabIndex = 0;
            treeList1.TreeLevelWidth = 27;
            treeList1.GetNodeDisplayValue += treeList1_GetNodeDisplayValue;
            treeList1.AfterCheckNode += treeList1_AfterCheckNode;
            treeList1.ColumnFilterChanged += treeList1_ColumnFilterChanged;
            treeList1.Resize += treeList1_Resize;
            // 
            // ColTransition
            // 
            ColTransition.FieldName = "Transition";
            ColTransition.MinWidth = 30;
            ColTransition.Name = "colTransition";
            ColTransition.Width = 138;
            // 
            // ColDisplayText
            // 
            ColDisplayText.FieldName = "DisplayText";
            ColDisplayText.MinWidth = 48;
            ColDisplayText.Name = "colDisplayText";
            ColDisplayText.Visible = true;
            ColDisplayText.VisibleIndex = 0;
            ColDisplayText.Width = 162;
            // 
            // ColManualSortOrder
            // 
            ColManualSortOrder.FieldName = "ManualSortOrder";
            ColManualSortOrder.MinWidth = 30;
            ColManualSortOrder.Name = "colManualSortOrder";
            ColManualSortOrder.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            ColManualSortOrder.Width = 136;
            // 
            // ColCount
            // 
            ColCount.Caption = TS.Translate("Count");
            ColCount.MinWidth = 30;
            ColCount.Name = "colCount";
            ColCount.OptionsColumn.AllowEdit = false;
            ColCount.OptionsColumn.AllowFocus = false;
            ColCount.OptionsColumn.AllowSort = false;
            ColCount.OptionsFilter.AllowAutoFilter = false;
            ColCount.OptionsFilter.AllowFilter = false;
            ColCount.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            ColCount.Visible = true;
            ColCount.VisibleIndex = 1;
            ColCount.Width = 30;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(ReviewTransitionNode);
            // 
            // btnExpandCollapseAllNodes
            // 
            btnExpandCollapseAllNodes.Dock = DockStyle.Bottom;
            btnExpandCollapseAllNodes.Location = new Point(0, 397);
            btnExpandCollapseAllNodes.Margin = new Padding(4);
            btnExpandCollapseAllNodes.Name = "btnExpandCollapseAllNodes";
            btnExpandCollapseAllNodes.Size = new Size(440, 34);
            btnExpandCollapseAllNodes.TabIndex = 1;
            btnExpandCollapseAllNodes.Text = TS.Translate("Expand All Categories");
            btnExpandCollapseAllNodes.Click += btnExpandCollapseAllNodes_Click;
            // 
            // ReviewTransitionTreeControl
            // 
            AutoScaleDimensions = new SizeF(9F, 19F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(treeList1);
            Controls.Add(btnExpandCollapseAllNodes);
            Margin = new Padding(4);
            Name = "ctlReviewTransitionTree";
            Size = new Size(440, 431);
            ((ISupportInitialize)treeList1).EndInit();
            ((ISupportInitialize)bindingSource1).EndInit();
            ResumeLayout(false);
        }
    }
}
