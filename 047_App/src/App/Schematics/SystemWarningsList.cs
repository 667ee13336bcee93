/*
 * Shows system warnings in a grouped, multi-select grid and filters them through a checkable
 * category/type tree held in a popup on the toolbar. SetWarnings rebinds the grid to a new list,
 * remembering the selected warnings so gridViewWarnings_Layout can reselect them, then recomputes
 * tree counts. The grid's CustomRowFilter handler hides rows by the show-suppressed toggle and the
 * checked tree types, and tree checks, toggle flips and the context-menu type actions each re-run
 * that filter and schedule UpdateVisibleCounts through one shared throttle, which fills
 * VisibleWarningCounts and raises VisibleWarningsChanged. Toolbar and context-menu buttons delete,
 * suppress or restore the selected warnings through the client session's data services, and the
 * pause button raises Paused or Resumed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using DevExpress.XtraTreeList.Nodes;
using System.Drawing;

namespace App.Schematics
{
    /// <summary>
    /// Component that shows a list of <see cref="SystemWarning"/> object.
    /// </summary>
    public partial class SystemWarningsList : XtraUserControl
    {
        #region Private Fields

        /// <summary>
        /// Sorted collection of warning instances we are originally given
        /// </summary>
        private List<SystemWarning> m_fetchedWarnings = new List<SystemWarning>();

        /// <summary>
        /// Whether we are paused from getting new warnings
        /// </summary>
        private bool m_IsPaused;

        /// <summary>
        /// Each warning type whose category is not None maps to its leaf node in the filter tree;
        /// every value here has a non-null WarningType.
        /// </summary>
        private Dictionary<WarningType, WarningCategoryTypeTreeItem> m_warningTypeNodeMap = new Dictionary<WarningType, WarningCategoryTypeTreeItem>();
        /// <summary>
        /// Each category except None maps to its root node; a category's Count is the sum of its
        /// types' counts, rebuilt in UpdateCounts.
        /// </summary>
        private Dictionary<WarningCategory, WarningCategoryTypeTreeItem> m_categoryNodeMap = new Dictionary<WarningCategory, WarningCategoryTypeTreeItem>();

        /// <summary>
        /// The warnings that were selected before the data was replaced, to be selected again after the next layout.
        /// </summary>
        private List<SystemWarning> m_boundWarnings = new List<SystemWarning>();

        /// <summary>
        /// Shared by UpdateCounts and the tree check handler, so both paths schedule
        /// UpdateVisibleCounts through the same one-second throttle.
        /// </summary>
        private ThrottledAction m_throttledUpdateCounts = new ThrottledAction(TimeSpan.FromSeconds(1));

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes the component.
        /// </summary>
        public SystemWarningsList()
        {
            // Must run first, because the group summary and InitTypeTree both use controls created
            // by the designer code.
            this.InitializeComponent();

            // Counts rows per group by ID and formats the number as "(n)"; the designer's
            // GroupFormat "[#image]{1} {2}" puts this summary text after the group value.
            this.gridViewWarnings.GroupSummary.Add(new DevExpress.XtraGrid.GridGroupSummaryItem() { FieldName = "ID", SummaryType = DevExpress.Data.SummaryItemType.Count, ShowInGroupColumnFooter = null, DisplayFormat = "({0})" });

            // Builds the tree and checks every node, so at start every listed type passes the
            // filter.
            InitTypeTree();
        }

        #endregion Public Constructors

        /// <summary>
        /// Gets or sets the counts of warnings for each category.
        /// </summary>
        /// <value>
        /// The visible warning counts.
        /// </value>
        public Dictionary<WarningCategory, int> VisibleWarningCounts { get; private set; } = new Dictionary<WarningCategory, int>();

        /// <summary>
        /// May be called from a background thread; Invoke re-enters on the UI thread and the caller
        /// waits for it to finish.
        /// </summary>
        public void SetWarnings(List<SystemWarning> warnings)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => SetWarnings(warnings)));
                return;
            }

            // The list is bound as is, so rows later removed through the binding source are
            // removed from this same list.
            m_fetchedWarnings = warnings;

            // The selection is captured before rebinding because replacing the data source
            // invalidates row handles; group rows are skipped since they carry no warning.
            m_boundWarnings = gridViewWarnings.GetSelectedRows().Where(i => !gridViewWarnings.IsGroupRow(i))
                                                                .Select(gridViewWarnings.GetRow)
                                                                .OfType<SystemWarning>()
                                                                .ToList();

            // Wrapping the rebind in Begin/EndDataUpdate makes the view rebuild once rather than
            // on each change.
            gridViewWarnings.BeginDataUpdate();
            systemWarningBindingSource.DataSource = m_fetchedWarnings;
            gridViewWarnings.EndDataUpdate();

            // Tree counts are rebuilt from the new list straight away.
            UpdateCounts();
        }

        // Select the rows the user had previously selected, if possible
        private void gridViewWarnings_Layout(object sender, EventArgs e)
        {
            // Copying and then clearing restores the selection only once, on the first layout
            // after SetWarnings; later layouts find the list empty and leave the user's selection
            // alone.
            var oldBoundWarnings = m_boundWarnings.ToList();
            m_boundWarnings.Clear();

            if (!oldBoundWarnings.Any())
            {
                return;
            }

            // Batching between BeginSelection and EndSelection makes SelectionChanged fire once
            // for the whole reselection.
            gridViewWarnings.BeginSelection();
            gridViewWarnings.ClearSelection();

            foreach (var warning in oldBoundWarnings)
            {
                var row = gridViewWarnings.FindRow(warning);
                // FindRow gives a negative handle when the warning is not in the current rows, so
                // warnings that are gone or hidden are just not reselected.
                if (row >= 0)
                {
                    gridViewWarnings.SelectRow(row);
                }
            }

            gridViewWarnings.EndSelection();
        }

        /// <summary>
        /// Calculates the counts of warnings from the filters from the last filtered list of warnings.
        /// </summary>
        private void UpdateCounts()
        {
            // Should suppressed warnings be counted as real, or removed from the UI/counts?
            var countSuppressed = toggleSwitchShowSuppressed.Checked;
            // Each count is reset to zero before being incremented (during a refresh)
            foreach (var position in m_categoryNodeMap.Values)
            {
                // Category counts are zeroed because the loop below adds to them; type counts are
                // assigned outright.
                position.Count = 0;
            }

            // For each type that was rendered in the category tree...
            foreach (var position in this.m_warningTypeNodeMap.Values)
            {
                // Calculate how many warnings it applies to, with user suppressed warnings removed if the toggle switch is off
                position.Count = m_fetchedWarnings.Where
                (
                    w =>
                        w.WarningType == position.WarningType
                     && (countSuppressed || !w.IsSuppressed)
                ).Count();

                // Example: types in one category counted at 3 and 2 give that category node a
                // Count of 5, shown as "Description (5)".
                if (m_categoryNodeMap.TryGetValue(SystemWarning.GetWarningCategory(position.WarningType.Value), out var categoryNode))
                {
                    categoryNode.Count += position.Count;
                }
            }

            // The tree counts ignore the type checks, while VisibleWarningCounts honour them;
            // those are refreshed later through the throttle.
            m_throttledUpdateCounts.Debounce(() => UpdateVisibleCounts(), false);
        }

        /// <summary>
        /// Builds a flat node list that the tree nests by ID and ParentID, categories first, then
        /// types.
        /// </summary>
        private void InitTypeTree()
        {
            var nodes = new List<WarningCategoryTypeTreeItem>();

            foreach (WarningCategory category in Enum.GetValues(typeof(WarningCategory)).OfType<WarningCategory>())
            {
                // A key is added for every category, None included, because UpdateVisibleCounts
                // only rewrites keys that already exist.
                VisibleWarningCounts[category] = 0;
                if (category == WarningCategory.None)
                {
                    continue;
                }
                // An empty ParentID matches the tree's RootValue "", so category nodes are roots;
                // a null WarningType marks them as categories.
                var node = new WarningCategoryTypeTreeItem($"{category}", "", null, category.Description());
                nodes.Add(node);
                m_categoryNodeMap[category] = node;
            }

            foreach (WarningType warningType in Enum.GetValues(typeof(WarningType)).OfType<WarningType>())
            {
                var category = SystemWarning.GetWarningCategory(warningType);
                if (category == WarningCategory.None)
                {
                    continue;
                }
                // A type node's ParentID is its category name, which is that category node's ID,
                // so it nests under it; types of category None get no node.
                var node = new WarningCategoryTypeTreeItem($"{category}/{warningType}", $"{category}", warningType, warningType.Description());
                nodes.Add(node);
                m_warningTypeNodeMap[warningType] = node;
            }

            // Set the data we want to show
            warningCategoryTypeTreeItemBindingSource.DataSource = nodes;

            // Ensure it gets fully initialized so we can check all, expand all, etc.
            treeListTypeFilter.ForceInitialize();

            // Check everything by default
            treeListTypeFilter.CheckAll();

            // Only type nodes are counted, as GetSelectedTypes drops category nodes.
            barItemFilter.EditValue = "{0} Types Selected".TranslateFS(GetSelectedTypes().Count);
        }

        /// <summary>
        /// One row of the filter tree: a category when WarningType is null, otherwise a single
        /// warning type.
        /// </summary>
        private class WarningCategoryTypeTreeItem
        {
            public WarningCategoryTypeTreeItem(string id, string parentId, WarningType? warningType, string description)
            {
                this.ID = id;
                this.ParentID = parentId;
                this.WarningType = warningType;
                this.Description = description;
            }

            public string ID { get; set; }

            public string ParentID { get; set; }

            public WarningType? WarningType { get; set; }

            public string Description { get; set; }

            /// <summary>
            /// Computed on each read, so new counts appear once the tree refreshes; this is the
            /// tree's displayed column.
            /// </summary>
            public string DisplayText => $"{Description} ({Count})";

            public int ManualSortOrder { get; set; }

            /// <summary>
            /// Count of warnings of this type, or of all types in this category
            /// </summary>
            public int Count { get; set; }

            /// <summary>
            /// This is the tree's CheckBoxFieldName, so check state lives on the item and can be
            /// set directly before RefreshDataSource.
            /// </summary>
            public bool Checked { get; set; }

            public override string ToString()
            {
                return DisplayText;
            }
        }

        /// <summary>
        /// Runs for each row whenever the grid re-filters, for example after RefreshData.
        /// </summary>
        private void FilterResults(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
        {
            // Rows already hidden stay hidden, and rows that are not warnings are left to the
            // default filter.
            if (!e.Visible || !(systemWarningBindingSource[e.ListSourceRow] is SystemWarning w))
            {
                return;
            }

            //Apply toggle filter
            if (!toggleSwitchShowSuppressed.Checked && w.IsSuppressed)
                e.Visible = false;

            // Apply type filter
            var types = GetSelectedTypes();
            // Only types that have a tree node can be hidden this way; a warning whose type maps
            // to category None stays visible whatever is checked.
            if (m_warningTypeNodeMap.ContainsKey(w.WarningType) && !types.Contains(w.WarningType))
                e.Visible = false;
            // Handled is set only when hiding, so for kept rows the grid's own filtering still
            // decides.
            e.Handled = !e.Visible;
        }

        /// <summary>
        /// Hooked to CheckedChanged in the designer, so it runs on each flip of the toggle: counts
        /// first, then the grid re-filters with the new toggle state.
        /// </summary>
        private void toggleSwitchShowSuppressed_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UpdateCounts();
            gridViewWarnings.RefreshData();
        }

        #region Rendering Functionality

        /// <summary>
        /// Justs update the counts <see cref="VisibleWarningCounts"/>
        /// </summary>
        private void UpdateVisibleCounts()
        {
            // Unlike the tree counts, these honour both the checked types and the suppression
            // toggle.
            var showSuppressed = toggleSwitchShowSuppressed.Checked;
            var selectedTypes = GetSelectedTypes();

            // Warnings of types with no tree node are never in selectedTypes, so they are left out
            // of these counts.
            var visibleEntries = m_fetchedWarnings.Where(v => selectedTypes.Contains(v.WarningType) && (showSuppressed || !v.IsSuppressed)).ToList();


            // Iterates a copy because assigning to the dictionary while enumerating it would
            // throw.
            foreach(var kvp in VisibleWarningCounts.ToList())
            {
                VisibleWarningCounts[kvp.Key] = visibleEntries.Where(e=>e.WarningCategory == kvp.Key).Count();
            }

            // Raised after every category has been rewritten, so handlers see a complete set.
            VisibleWarningsChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Handles the drawing of an item row in the grid list control.
        /// </summary>
        private void OnItemDataRowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            // Group rows take the view's GroupRow appearance; HighPriority makes it override other
            // appearance settings.
            if (gridViewWarnings.IsGroupRow(e.RowHandle))
            {
                e.Appearance.Assign(gridViewWarnings.Appearance.GroupRow);
                e.HighPriority = true;
                return;
            }

            var warning = gridViewWarnings.GetRow(e.RowHandle) as SystemWarning;
            if (warning == null)
                return;

            // A warning suppressed into the future gets a grey background, otherwise its priority
            // colour.
            if (warning.SuppressedUntil > DateTimeOffset.Now)
            {
                e.Appearance.BackColor = Color.LightGray;
            }
            else
            {
                e.Appearance.BackColor = SystemWarningsControl2.GetPriorityColor(warning.Priority);
            }

            e.Appearance.ForeColor = Color.Black;
        }

        #endregion Rendering Functionality

        #region Events

        /// <summary>
        /// Event for indicating when the selection on the warning list has changed
        /// </summary>
        public event EventHandler<EventArgs<SystemWarning>> WarningSelected;

        private void OnDataSelected(SystemWarning warning)
        {
            WarningSelected?.Invoke(this, new EventArgs<SystemWarning>(warning));
        }

        /// <summary>
        /// Handles the event when the selection on the list control has changed.
        /// </summary>
        private void OnListSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            var warnings = GetSelectedWarnings();

            // Remove and Suppress need one selected warning; Restore needs at least one that is
            // suppressed.
            btnRemoveWarning.Enabled = warnings.Any();
            btnSuppress.Enabled = warnings.Any();
            btnRestore.Enabled = warnings.Any(i => i.IsSuppressed);

            // Exactly one selected warning is reported; zero or several report null.
            OnDataSelected(warnings.Count() == 1 ? warnings.First() : null);
        }

        public event EventHandler<EventArgs> Resumed;
        public event EventHandler<EventArgs> Paused;
        public event EventHandler<EventArgs> VisibleWarningsChanged;

        /// <summary>
        /// View Playback Started/Paused event;
        /// </summary>
        private void OnStatusPlaybackChange(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Flips the pause state and raises the matching event; the icon then shows Play while
            // paused and Pause while running.
            if (m_IsPaused)
            {
                Resumed?.Invoke(this, new EventArgs());
                m_IsPaused = false;
            }
            else
            {
                Paused?.Invoke(this, new EventArgs());
                m_IsPaused = true;
            }

            btnPause.ImageOptions.Image = m_IsPaused ? ImageResources.DBEdit_Play_16x16 : ImageResources.DBEdit_Pause_16x16;
        }

        private void btnCollapseAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            gridViewWarnings.CollapseAllGroups();
        }

        private void btnExpandAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            gridViewWarnings.ExpandAllGroups();
        }

        /// <summary>
        /// Each warning leaves the grid through the binding source, which also removes it from
        /// m_fetchedWarnings, and is then deleted through the data services.
        /// </summary>
        private void OnRemoveWarning(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var warnings = GetSelectedWarnings();

            if (!warnings.Any())
                return;

            // ToList snapshots the lazy selection, since removing rows changes what the grid
            // reports as selected.
            foreach (var warning in warnings.ToList())
            {
                systemWarningBindingSource.Remove(warning);
                ClientContext.ClientSession.DataServices.DeleteObject(warning);
            }
        }

        private void OnSuppressWarning(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var warnings = GetSelectedWarnings();

            if (!warnings.Any())
                return;

            // A MinValue result is taken as no time chosen, and nothing is changed.
            DateTimeOffset suppressTime = SelectFutureTimeForm.SelectFutureTime("Suppress Until".Translate(), "Select the time to suppress the selected warning until.".Translate(), DateTimeOffset.MinValue, out string suppressionNote);

            if (suppressTime == DateTimeOffset.MinValue)
                return;

            foreach (var warning in warnings.ToList())
            {
                // Every selected warning gets the same operator, time and note, and each is saved
                // separately.
                warning.SuppressedBy = ClientContext.ClientSession.CurrentOperator.Actor;
                warning.SuppressedUntil = suppressTime;
                warning.SuppressionNotes = suppressionNote;

                ClientContext.ClientSession.DataServices.SaveEntity(warning);
            }

            // Update the UI to show suppression
            gridViewWarnings.RefreshData();
        }

        private void OnUnsuppressWarning(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var warnings = GetSelectedWarnings();

            if (!warnings.Any())
                return;

            foreach (var warning in warnings.ToList())
            {
                // MinValue is never after now, so the row styling then treats the warning as not
                // suppressed.
                warning.SuppressedUntil = DateTimeOffset.MinValue;

                ClientContext.ClientSession.DataServices.SaveEntity(warning);
            }
        }

        /// <summary>
        /// Unchecks the types of the selected warnings, then calls the check handler directly,
        /// which ignores its arguments, to update the caption, counts and grid.
        /// </summary>
        private void OnExcludeType(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            foreach (var type in gridViewWarnings.GetSelectedRows().Where(r => !gridViewWarnings.IsGroupRow(r)).Select(r => gridViewWarnings.GetRow(r)).OfType<SystemWarning>().Select(w => w.WarningType).Distinct().ToList())
            {
                // Uncheck the type filter
                if (m_warningTypeNodeMap.TryGetValue(type, out var checkedType))
                {
                    checkedType.Checked = false;
                }

                // The parent category is unchecked too, so its check box does not stay checked
                // over a child that is now unchecked.
                if (m_categoryNodeMap.TryGetValue(SystemWarning.GetWarningCategory(type), out var category))
                {
                    category.Checked = false;
                }
            }

            // Let user know that types have changed
            treeListTypeFilter.RefreshDataSource();

            // Re-apply category counts
            treeListTypeFilter_AfterCheckNode(null, null);
        }

        /// <summary>
        /// Narrows the tree to exactly the types of the selected warnings; with no warning
        /// selected, every type node ends up unchecked.
        /// </summary>
        private void OnFilterResultsToSelectedTypes(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var selection = gridViewWarnings.GetSelectedRows().Where(r => !gridViewWarnings.IsGroupRow(r)).Select(r => gridViewWarnings.GetRow(r)).OfType<SystemWarning>().Select(w => w.WarningType).Distinct().ToHashSet();

            foreach (var node in m_categoryNodeMap.Values)
            {
                node.Checked = false;
            }

            // Check only the types that we have selected
            foreach (var node in m_warningTypeNodeMap.Values)
            {
                // Value cannot be null here, since only type nodes are stored in this map.
                node.Checked = selection.Contains(node.WarningType.Value);
            }

            // Let user know that types have changed
            treeListTypeFilter.RefreshDataSource();

            // Re-apply category counts
            treeListTypeFilter_AfterCheckNode(null, null);
        }

        private HashSet<WarningType> GetSelectedTypes()
        {
            // Checked category nodes are returned too; the null-WarningType filter below drops
            // them, so a category with 3 checked types yields 3 types.
            var nodes = treeListTypeFilter.GetAllCheckedNodes();

            var types = nodes.Select(node => treeListTypeFilter.GetDataRecordByNode(node) as WarningCategoryTypeTreeItem).Where(i => i != null && i.WarningType != null).Select(i=>i.WarningType.Value).ToHashSet();

            return types;

        }

        private IEnumerable<SystemWarning> GetSelectedWarnings()
        {
            // The result is lazy, so each enumeration queries the grid again; callers that change
            // rows while looping take a ToList copy first.
            return gridViewWarnings.GetSelectedRows()
                                   .Where(i => !gridViewWarnings.IsGroupRow(i))
                                   .Select(gridViewWarnings.GetRow)
                                   .OfType<SystemWarning>();
        }

        /// <summary>
        /// Also called directly with null arguments after the type actions set Checked values
        /// themselves.
        /// </summary>
        private void treeListTypeFilter_AfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            barItemFilter.EditValue = "{0} Types Selected".TranslateFS(GetSelectedTypes().Count);

            // Update the counts, but only slightly delayed to smooth UI changes if repeatedly checking/unchecking
            m_throttledUpdateCounts.Debounce(() => UpdateVisibleCounts(), false);

            // The grid re-filters now with the new checked types, while VisibleWarningCounts catch
            // up once the throttle runs.
            gridViewWarnings.RefreshData();
        }

        private void gridViewWarnings_RowClick(object sender, DevExpress.XtraGrid.Views.Grid.RowClickEventArgs e)
        {
            // A right click opens the context menu at the cursor, offering remove, suppress,
            // restore and the two type actions.
            if (e.Button == MouseButtons.Right)
            {
                popupMenu1.ShowPopup(Control.MousePosition);
            }
        }
        #endregion Events
    }
}
