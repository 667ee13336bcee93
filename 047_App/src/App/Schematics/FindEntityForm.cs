/*
 * A modal picker that lists database entities in a filterable grid, lets the user pick one or
 * several, and can create a new entity from a drop-down menu. The static
 * SelectObject/SelectObjects helpers build the form, set Controller and PartitionScope, and fill
 * categories through LoadCategories before ShowDialog. The Shown handler then turns each category
 * into a nav-bar link, wires the grid events, builds the Create New menu and fills the site
 * lookup. RefreshList is where each query is built: it merges controller, partition, category and
 * site filters into one expression and rebinds the grid. m_isLoading defers refreshes until Shown
 * finishes, and m_selectedFilter lets later check-box and site changes reload the current
 * category.
 */
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraNavBar;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class FindEntityForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// One sort key that RefreshList applies: the grid column is looked up by this field name
        /// and sorted ascending or descending.
        /// </summary>
        public class SortSpec
        {
            public string ColumnFieldName;
            public bool SortAscending;
        }

        /// <summary>
        /// A list-filter entry shown as a nav-bar link; selecting it makes RefreshList query
        /// BaseType, add Filter if set, and apply SortInfo in array order.
        /// </summary>
        public class EntityCategory
        {
            public EntityCategory(string category, object icon, Type baseType, IXLAVO.ORM.Criteria.FilterExpression filter = null, SortSpec[] sortInfo = null)
            {
                CategoryName = category;
                // The icon is tested against both image kinds. The matching property is set and
                // the other stays null, so a value of any other type leaves the link without an
                // image.
                SmallImage = icon as Image;
                SvgImage = icon as SvgImage;
                BaseType = baseType;
                Filter = filter;
                SortInfo = sortInfo;
            }
            public string CategoryName { get; set; }
            public SvgImage SvgImage { get; set; }
            public Image SmallImage { get; set; }
            public Type BaseType { get; set; }
            public IXLAVO.ORM.Criteria.FilterExpression Filter { get; set; }
            public SortSpec[] SortInfo { get; set; }
        }

        /// <summary>
        /// Written only by btnOK_Click, so it stays null when the dialog is cancelled.
        /// </summary>
        private object m_selectedObject;
        public object SelectedObject { get { return m_selectedObject; } private set { m_selectedObject = value; } }
        private object[] m_selectedObjects;
        public object[] SelectedObjects { get { return m_selectedObjects; } private set { m_selectedObjects = value; } }
        /// <summary>
        /// Extra types offered in the Create New menu besides the categories' base types; the menu
        /// is built once in Shown, so this must be set before the dialog is shown.
        /// </summary>
        List<Type> m_creatableTypes = new List<Type>();
        public List<Type> CreatableTypes { get { return m_creatableTypes; } set { m_creatableTypes = value; } }
        /// <summary>
        /// Filled by LoadCategories/BuildCategories before Shown. Its order becomes the nav-bar
        /// order, and the first entry is the category loaded first.
        /// </summary>
        public List<EntityCategory> categories = new List<EntityCategory>();
        /// <summary>
        /// How LoadCategories orders categories: Initial puts type categories before the custom
        /// ones, Combined puts custom ones first, and Exclusive matches neither branch, so only the
        /// custom ones are added.
        /// </summary>
        public enum CategoryLoadMode
        {
            Initial,
            Combined,
            Exclusive,

            // Names the filter controls use: the default order, and the custom categories alone.
            Default = Combined,
            /// <summary>
            /// Aliases share the underlying values, so Default compares equal to Combined and Lock
            /// to Exclusive.
            /// </summary>
            Lock = Exclusive,
        }

        /// <summary>
        /// Setting Controller also re-syncs the scope check box, which is checked only when the
        /// value is a Controller rather than another ControllerBase. Writing Controller2 directly
        /// skips that sync.
        /// </summary>
        public IXLAVO.Integriti.DbObjects.ControllerBase Controller { get { return Controller2; } set { Controller2 = value; UpdateControllerScopeCheckBox(); } }
        public IXLAVO.Integriti.DbObjects.ControllerBase Controller2 = null;
        /// <summary>
        /// Zero means no partition scope; any other value narrows the site tree and the entity
        /// query to that partition and to sites without one.
        /// </summary>
        public int PartitionScope { get { return m_partitionScope; } set { m_partitionScope = value; } }
        int m_partitionScope = 0;
        /// <summary>
        /// Snapshot of the navigation tree's site items taken in the constructor; an empty list
        /// when no navigation state exists.
        /// </summary>
        private List<SiteItem> m_siteItems;
        private IXLAVO.ORM.DBObject m_filterObject;
        /// <summary>
        /// Set by each PopulateSiteTreeList call; M_list_LoadingComplete reads it to fall back to
        /// the whole site tree once, if the defaulted site gives no rows.
        /// </summary>
        private bool m_siteFilterDefaulted;
        /// <summary>
        /// The type the form was opened for; it decides whether site filtering applies and which
        /// derived types BuildCategories finds.
        /// </summary>
        private Type m_gridType;
        /// <summary>
        /// Last category passed to RefreshList, recorded even while loading. It is null until a
        /// category is chosen, and the change handlers skip reloading while it is null.
        /// </summary>
        private EntityCategory m_selectedFilter;

        /// <summary>
        /// Initializes the form based on the type of object we are trying to find
        /// </summary>
        /// <param name="type">The type of entity to filter by in the list.</param>
        /// <param name="filterObject">Optional object the search is made for, used for the title and the default site.</param>
        public FindEntityForm(Type type, IXLAVO.ORM.DBObject filterObject = null)
        {
            CreatableTypes = new List<Type>();
            m_gridType = type;
            m_filterObject = filterObject;
            InitializeComponent();
            // Set after InitializeComponent so that the computed title replaces the designer's
            // fixed caption.
            this.Text = GetFormTitle(type);
            m_list.ListEmptyText = TS.Translate("No Items Found... \r\n\r\nPress 'Create New'");

            // Site items come from the shared navigation state's tree when an instance exists.
            m_siteItems = NavigationState.HasInstance ? NavigationState.Instance.TreeModel.TreeItems.OfType<SiteItem>().ToList() : new List<SiteItem>();
            // The site filter row is shown only with navigation state present and a grid type that
            // passes the same assignability test GetSiteFilter uses; otherwise it is hidden.
            layoutGroupSiteFilter.Visibility = NavigationState.HasInstance && typeof(AbstractIntegritiObject).IsAssignableFrom(m_gridType) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        /// <summary>
        /// Builds the caption from the registry's plural name, falling back to the CLR type name. A
        /// generic type whose first argument is a DBObject is titled by that argument instead, so a
        /// list of items reads as a search for those items.
        /// </summary>
        private string GetFormTitle(Type type)
        {
            string result;
            if (type.IsGenericType && typeof(IXLAVO.ORM.DBObject).IsAssignableFrom(type.GetGenericArguments()[0]))
            {
                result = GetFormTitle(type.GetGenericArguments()[0]);
            }
            else
            {
                result = TS.TranslateFS("Search for {0}", EntityInfo.Registry.GetTypeInfo(type)?.PluralName ?? type.Name);
            }
            // When a named filter object was given, its name is appended after the plural name,
            // for example "Search for Doors" plus " of Level 2".
            if (m_filterObject is AbstractIntegritiObject selectedItem)
            {
                result += TS.TranslateFS(" of {0}", selectedItem.Name);
            }
            return result;
        }


        private void UpdateControllerScopeCheckBox()
        {
            // A plain type test: a ControllerBase that is not a Controller leaves the box
            // unchecked.
            chkControllerScopeFilter.Checked = Controller2 is IXLAVO.Integriti.DbObjects.Controller;
        }

        #region Loading

        /// <summary>
        /// Runs the deferred setup once the dialog appears. m_isLoading stays true throughout, so
        /// any RefreshList fired here, directly or by check-box and site lookup events, only
        /// records the category. The single real query runs at the end.
        /// </summary>
        private void frmFindEntity_Shown(object sender, EventArgs e)
        {
            m_isLoading = true;
            // BeginUpdate/EndUpdate batch the link additions into one repaint.
            m_navFilterPanel.BeginUpdate();
            foreach (EntityCategory group in categories)
            {
                NavBarItem item = new NavBarItem(group.CategoryName);
                // The Tag carries the category back to M_navFilterPanel_LinkClicked.
                item.Tag = group;
                item.ImageOptions.SvgImage = group.SvgImage;
                item.ImageOptions.LargeImageSize = item.ImageOptions.SmallImageSize = new System.Drawing.Size(16, 16);
                item.ImageOptions.SmallImage = group.SmallImage;
                grpPresets.ItemLinks.Add(item);
            }
            m_navFilterPanel.EndUpdate();

            // Subscribed only after the links exist, so no click can arrive against an empty
            // category list.
            m_navFilterPanel.LinkClicked += M_navFilterPanel_LinkClicked;

            m_list.EntityList.SelectionChanged += m_gridView_SelectionChanged;
            m_list.EntityList.DoubleClick += m_gridView_DoubleClick;
            m_list.EntityList.KeyDown += m_gridView_KeyDown;
            m_list.EntityList.EndSorting += m_gridView_EndSorting;

            // DataRefreshed drives the empty-result fallback in M_list_LoadingComplete.
            m_list.DataRefreshed += M_list_LoadingComplete;

            m_list.AutoRefresh = chkAutoRefresh.Checked;
            m_list.RefreshRequest = IXLAVO.Integriti.SharedTypes.RPCInterfaces.EntityRefreshTypes.None;

            PopulateCreateNewEntityDropDown();

            // The scope check box is hidden at design time and becomes visible only when a
            // controller or partition scope was supplied.
            if (Controller != null || PartitionScope != 0)
                itemControllerScopeFilter.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;


            // While loading, this call only records the first category as m_selectedFilter.
            if (categories.Count() > 0)
            {
                RefreshList(categories.First());
            }

            // Runs after a category is recorded, so the EditValueChanged it raises finds
            // m_selectedFilter set but is still deferred by m_isLoading.
            PopulateSiteTreeList();

            // Focuses the Name cell of the auto-filter row and opens its editor, so the user can
            // type a filter at once.
            m_list.EntityList.FocusedRowHandle = DevExpress.XtraGrid.GridControl.AutoFilterRowHandle;
            m_list.EntityList.FocusedColumn = m_list.EntityList.Columns["Name"];
            m_list.EntityList.ShowEditor();
            m_isLoading = false;
            // The one real load, using whichever category was recorded last during setup.
            if (m_selectedFilter != null)
                RefreshList(m_selectedFilter);
        }


        /// <summary>
        /// Sets the types to search by and adds the custom categories
        /// </summary>
        /// <param name="searchForTypes">The types to find</param>
        /// <param name="myCustomFolders">Custom categories to show in the list filters</param>
        /// <param name="loadMode">Whether the type categories come before the custom ones, after them, or not at all</param>
        public void LoadCategories(IEnumerable<Type> searchForTypes, IEnumerable<EntityCategory> myCustomFolders, CategoryLoadMode loadMode)
        {
            // Appends to categories, so a second call adds duplicates. With type A and custom C:
            // Initial gives A, any "Everything" entry, then C; Combined gives C, A, then
            // "Everything"; Exclusive gives only C.
            if (loadMode == CategoryLoadMode.Initial)
            {
                BuildCategories(searchForTypes);
            }
            if (myCustomFolders != null)
            {
                categories.AddRange(myCustomFolders);
            }
            if (loadMode == CategoryLoadMode.Combined)
            {
                BuildCategories(searchForTypes);
            }
        }

        /// <summary>
        /// Derived types are looked up only when the grid type is in the domain assembly. For
        /// navigation-group grid types they become categories themselves; for any other type they
        /// only decide whether the "Everything" entry is added.
        /// </summary>
        public void BuildCategories(IEnumerable<Type> types)
        {
            List<Type> allTypes = new List<Type>();
            if (m_gridType.Assembly.Equals(IXLAVO.Integriti.DbObjects.DomainAssemblyIdentifier.Assembly))
            {
                allTypes = IXLAVO.Util.ReflectionHelper.GetDerivedTypes(m_gridType);
            }
            List<Type> availableTypes = new List<Type>(types);
            if (typeof(IXLAVO.Integriti.DbObjects.NavigationGroup).IsAssignableFrom(m_gridType))
            {
                // If we Nav type anything is ok, nav groups are a super set of any other type.
                availableTypes.Remove(typeof(IXLAVO.Integriti.DbObjects.NavigationGroup));
                availableTypes.AddRange(allTypes);
            }
            foreach (Type type in availableTypes)
            {
                EntityInfo iconAttr = EntityInfo.Registry.GetTypeInfo(type);
                // Registry info supplies the plural caption and icon; types without it use their
                // CLR name and the generic 16x16 image.
                string name = iconAttr != null ? iconAttr.PluralName : type.Name;
                Image image = iconAttr != null ? iconAttr.SmallIconImage : ImageResources.DBEdit_Generic_16x16;
                categories.Add(new EntityCategory(name, image, type));
            }
            // "Everything" queries the grid type itself with no extra filter and is added only
            // when derived types were found.
            if (allTypes.Any())
                categories.Add(new EntityCategory(IXLAVO.Util.TS.Translate("Everything"), ImageResources.DBEdit_Generic_16x16, m_gridType));
        }

        private void PopulateSiteTreeList()
        {
            // Marks the coming site selection as a default, arming the one-shot fallback in
            // M_list_LoadingComplete.
            m_siteFilterDefaulted = true;
            // With the scope box checked and a partition set, the lookup shows only sites passing
            // IsInPartitionScope; otherwise it shows every site.
            List<SiteItem> siteItems = chkControllerScopeFilter.Checked && PartitionScope != 0 ?
                m_siteItems.Where(IsInPartitionScope).ToList() : m_siteItems;
            irSiteTreeLookupEdit1.SiteItems = siteItems;

            // Try to cache/preserve the site selection
            List<IXLAVO.ORM.TypedIdentifier> prevSelections = NavigationState.HasInstance ? NavigationState.Instance.TypedIdentifiers : null;
            if (prevSelections != null)
            {
                IXLAVO.Integriti.DbObjects.AbstractIntegritiObject selectedObject = m_filterObject as IXLAVO.Integriti.DbObjects.AbstractIntegritiObject;

                // The current pick is kept only when every clause holds; otherwise the
                // navigation's focused site is used. For example, with a filter object whose site
                // is in the navigation selection, or an empty selection, the first clause fails
                // and the focused site is chosen. Likewise if the focused site is in the partition
                // scope, or the current pick is not in the narrowed list.
                bool keepSelection = (selectedObject is null || (prevSelections.Any() && !prevSelections.Contains(new IXLAVO.ORM.TypedIdentifier(selectedObject.Site))))
                    && (this.Controller is null || (prevSelections.Any() && !prevSelections.Contains(new IXLAVO.ORM.TypedIdentifier(Controller.Site))))
                    && (PartitionScope == 0 || NavigationState.Instance.FocussedSite.PartitionID != PartitionScope)
                    && (!(irSiteTreeLookupEdit1.EditValue is SiteItem selected) || siteItems.Contains(selected));
                if (!keepSelection)
                {
                    // A focused site not in the narrowed list gives null here, leaving the lookup
                    // showing its NullText.
                    irSiteTreeLookupEdit1.EditValue = siteItems.FirstOrDefault(x => (int)x.ItemID.ID == ((IXLAVO.Integriti.DbObjects.NavigationGroup)NavigationState.Instance.FocussedSite).ID);
                    // Early return so we dont overide the above
                    return;
                }
            }

            // We also check for default fallback values
            if (!(irSiteTreeLookupEdit1.EditValue is SiteItem))
            {
                // Fallback when no site is selected: the item with ID 1, the same one
                // btnUnfiltered_Click chooses.
                irSiteTreeLookupEdit1.EditValue = siteItems.FirstOrDefault(x => (int)x.ItemID.ID == 1);
            }
        }

        /// <summary>
        /// Sites with no partition are always kept. With PartitionScope 3, a site in partition 3 is
        /// kept, one in partition 5 is dropped, and one with none is kept.
        /// </summary>
        private bool IsInPartitionScope(SiteItem site)
        {
            long? partitionId = site.GetPartitionId();
            if (partitionId.HasValue)
            {
                return partitionId.Value == PartitionScope;
            }
            return true;
        }

        #endregion

        #region Form Events

        /// <summary>
        /// When the defaulted site gives zero rows, Show All is simulated, which selects site ID 1
        /// with subsites. The flag is then cleared, so later empty results, for example from user
        /// typing, keep the chosen site.
        /// </summary>
        private void M_list_LoadingComplete(object sender, EventArgs e)
        {
            // If the default site selection gave no results, we fall back to showing everything
            if (!m_siteFilterDefaulted || m_list.RowCount > 0)
            {
                return;
            }
            btnUnfiltered_Click(null, null);
            m_siteFilterDefaulted = false;
        }

        private bool m_isLoading;
        /// <summary>
        /// Reloads the list for the given category, unless the form is still loading
        /// </summary>
        private void RefreshList(EntityCategory cfg)
        {
            // Recorded before the loading check so Shown can replay the latest choice afterwards.
            m_selectedFilter = cfg;
            if (m_isLoading)
            {
                return;
            }

            List<IXLAVO.ORM.Criteria.FilterExpression> filters = new List<IXLAVO.ORM.Criteria.FilterExpression>();
            // Scope filters apply only to Entity-based categories with the scope box checked: rows
            // must have no controller or this controller's ID.
            if (Controller != null && typeof(Entity).IsAssignableFrom(cfg.BaseType) && chkControllerScopeFilter.Checked)
            {
                filters.Add(IXLAVO.ORM.Filter.Or(IXLAVO.ORM.Filter.IsNull("^Entity.Controller_ID"), IXLAVO.ORM.Filter.Equal("^Entity.Controller_ID", Controller.ID)));
            }
            if (PartitionScope != 0 && typeof(Entity).IsAssignableFrom(cfg.BaseType) && chkControllerScopeFilter.Checked)
            {
                // Keeps rows whose site has no partition, partition 0, or the scoped partition.
                filters.Add(IXLAVO.ORM.Filter.Or(
                    IXLAVO.ORM.Filter.IsNull("Site.PartitionID"),
                    IXLAVO.ORM.Filter.Equal("Site.PartitionID", 0),
                    IXLAVO.ORM.Filter.Equal("Site.PartitionID", PartitionScope)
                    ));
            }
            if (cfg.Filter != null)
            {
                filters.Add(cfg.Filter);
            }
            var siteFilter = GetSiteFilter();
            if (siteFilter != null)
            {
                filters.Add(siteFilter);
            }

            // Only allow creation of a new item if that is allowed.
            EntityInfo iconAttr = EntityInfo.Registry.GetTypeInfo(cfg.BaseType);
            if (iconAttr is null || iconAttr.CanModifyItem.HasFlag(ModifyItemEnum.WriteModify))
                this.m_createNewEntity.Enabled = false;
            else
                this.m_createNewEntity.Enabled = true;

            // Saves the visible columns' filter strings by field name, so the user's column
            // filters can be reapplied after the new data source is set.
            Dictionary<string, string> filterFields = new Dictionary<string, string>();
            foreach (GridColumn column in m_list.EntityList.Columns)
            {
                if (column.Visible && !string.IsNullOrEmpty(column.FilterInfo.FilterString))
                {
                    filterFields.Add(column.FieldName, column.FilterInfo.FilterString);
                }
            }

            // No filters give an always-true raw SQL expression; a single filter is used as is;
            // more are ANDed. For example, controller, category and site filters give And of
            // three.
            IXLAVO.ORM.Criteria.FilterExpression filter = IXLAVO.ORM.Filter.RawSQL("(1 = 1)");
            if (filters.Count == 1)
            {
                filter = filters.First();
            }
            else if (filters.Count > 1)
            {
                filter = IXLAVO.ORM.Filter.And(filters);
            }

            m_list.SetDataSource(new App.Grid.ListQuery(cfg.BaseType, filter));
            // Sorting is reset, then the category's sort keys are added in array order.
            m_list.EntityList.SortInfo.ClearSorting();
            if (cfg.SortInfo != null)
            {
                foreach (var field in cfg.SortInfo)
                {
                    m_list.EntityList.SortInfo.Add(new GridColumnSortInfo(m_list.EntityList.Columns[field.ColumnFieldName], field.SortAscending ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.Descending));
                }
            }

            foreach (GridColumn column in m_list.EntityList.Columns)
            {
                string filterString;
                // Columns are matched by field name, so a saved Name filter is restored on the
                // Name column.
                if (filterFields.TryGetValue(column.FieldName, out filterString))
                {
                    column.FilterInfo = new ColumnFilterInfo(filterString);
                }
            }

            // Copies the restored column filters into the auto-filter row cells so they show what
            // is applied.
            m_list.EntityList.GuessAutoFilterRowValuesFromFilter();
        }

        /// <summary>
        /// Turns auto refresh on when the list is sorted by state, and off otherwise
        /// </summary>
        private void m_gridView_EndSorting(object sender, EventArgs e)
        {
            // Auto refresh follows sorting: on when the first sorted column's Name contains
            // "State" (case-sensitive), off otherwise. Changing Checked raises CheckedChanged,
            // which pushes the value to the list.
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (view == null) { return; }

            bool isStateSorted = false;
            if (view.SortedColumns.Count > 0 && view.SortedColumns[0].Name.Contains("State"))
            {
                isStateSorted = true;
            }

            if (this.chkAutoRefresh.Checked != isStateSorted)
            {
                this.chkAutoRefresh.Checked = isStateSorted;
            }
        }
        
        private void m_gridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape cancels and Return confirms, matching the dialog buttons.
            if (e.KeyCode == Keys.Escape)
            {
                m_btnCancel_Click();
            }
            else if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                this.btnOK_Click();
            }
        }

        private void m_gridView_DoubleClick(object sender, EventArgs e)
        {
            // Hit-tests the current mouse position. Only non-negative row handles, which are data
            // rows, confirm; header and auto-filter row clicks do not.
            DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            Point pt = view.GridControl.PointToClient(MousePosition);
            int rowHandle = view.CalcHitInfo(pt).RowHandle;

            if (rowHandle >= 0)
            {
                this.btnOK_Click();
            }
        }

        private void m_gridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // OK starts disabled in the designer and is enabled only while the list reports a
            // selected object.
            m_btnOK.Enabled = m_list.SelectedObject != null;
        }
        #endregion

        #region Methods
        private void M_navFilterPanel_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // Reads the category stored in the link's Tag during Shown.
            RefreshList(((NavElement)e.Link.Item).Tag as EntityCategory);
        }
 
        private void m_btnCancel_Click()
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// OK button, handles setting up the form to return a value when closed.
        /// </summary>
        private void btnOK_Click()
        {
            // With nothing selected, the method returns and the dialog stays open. An
            // OperationCanceledException while reading the selection also keeps the dialog open.
            try
            {
                SelectedObject = m_list.SelectedObject;
                if (SelectedObject == null) { return; }

                // All selected rows are captured for the multi-select helpers, along with the
                // single SelectedObject.
                SelectedObjects = m_list.GetSelectedObjects().ToArray();
                DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (OperationCanceledException)
            {
            }
        }

        #endregion

        #region Events
        private void m_chkAutoRefresh_CheckedChanged(object sender, EventArgs e)
        {
            if (m_list != null)
            {
                m_list.AutoRefresh = chkAutoRefresh.Checked;
            }
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            btnOK_Click();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            m_btnCancel_Click();
        }

        private void m_frmFindEntity_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unbinds the grid's data source as the form closes.
            m_list.EntityList.GridControl.DataSource = null;
        }

        private void chkControllerScopeFilter_CheckedChanged(object sender, EventArgs e)
        {
            if (m_selectedFilter != null)
            {
                RefreshList(m_selectedFilter);
            }
        }

        private void irSiteTreeLookupEdit1_EditValueChanged(object sender, EventArgs e)
        {
            if (m_selectedFilter != null)
            {
                RefreshList(m_selectedFilter);
            }
            // A new site resets the mode to include subsites. Because both check buttons share
            // GroupIndex 1, this can raise btnSiteFilter_CheckedChanged and run a second refresh.
            btnFilterToSubsites.Checked = true;
        }

        private void btnSiteFilter_CheckedChanged(object sender, EventArgs e)
        {
            if (m_selectedFilter != null)
            {
                RefreshList(m_selectedFilter);
            }
        }

        /// <summary>
        /// Show All means subsites mode on the site with ID 1. It is looked up in the full site
        /// list rather than the partition-narrowed one, and the EditValue change triggers the
        /// refresh.
        /// </summary>
        private void btnUnfiltered_Click(object sender, EventArgs e)
        {
            btnFilterToSubsites.Checked = true;
            irSiteTreeLookupEdit1.EditValue = m_siteItems.FirstOrDefault(x => (int)x.ItemID.ID == 1);
        }

        #endregion

        /// <summary>
        /// Returns null when the grid type cannot carry a site or no site is selected. In subsites
        /// mode, site 5 with children 7 and 9 gives AnyOf Site {5, 7, 9}; in single-site mode, Site
        /// = 5.
        /// </summary>
        private IXLAVO.ORM.Criteria.FilterExpression GetSiteFilter()
        {
            if (!typeof(AbstractIntegritiObject).IsAssignableFrom(m_gridType) || !(irSiteTreeLookupEdit1.EditValue is SiteItem site))
            {
                return null;
            }

            if (btnFilterToSubsites.Checked)
            {
                // The HashSet keeps each ID once if GetChildrenOfType repeats a site.
                HashSet<object> siteIds = new HashSet<object>() { site.ItemID.ID };
                foreach (object childId in site.GetChildrenOfType<SiteItem>().Select(x => (object)x.ItemID.ID))
                {
                    siteIds.Add(childId);
                }
                return IXLAVO.ORM.Filter.AnyOf("Site", siteIds);
            }
            if (btnFilterToSite.Checked)
            {
                return IXLAVO.ORM.Filter.Equal("Site", site.ItemID.ID);
            }
            return null;
        }

        /// <summary>
        /// Offers CreatableTypes plus each category's base type, each once. Abstract types,
        /// integrated devices, and types without registry info or with WriteModify are skipped.
        /// Each button's Tag carries its EntityInfo to OnEntityButtonPress.
        /// </summary>
        private void PopulateCreateNewEntityDropDown()
        {
            List<Type> derivedControllerList = new List<Type>();
            derivedControllerList.AddRange(CreatableTypes);
            foreach (EntityCategory navGroupItem in categories)
            {
                if (!derivedControllerList.Contains(navGroupItem.BaseType))
                    derivedControllerList.Add(navGroupItem.BaseType);
            }

            // BeginInit/EndInit wrap the rebuild, and the finally resumes the manager even if a
            // registry lookup throws.
            m_addEntityMenu.Manager.BeginInit();
            m_addEntityMenu.Manager.Images = EntityInfo.Registry.Images16x16;
            try
            {
                // Clearing first means any earlier buttons are dropped before the current list is
                // added.
                m_addEntityMenu.Manager.Items.Clear();

                // Create all types which have an attribute to indicate they are allowed to created.
                foreach (var type in derivedControllerList.Where(x => !x.IsAbstract)
                                                                .Distinct())
                {
                    if (typeof(IntegratedDevice).IsAssignableFrom(type))
                        continue;

                    var entityInfoAtrr = EntityInfo.Registry.GetTypeInfo(type);
                    if (entityInfoAtrr is null || entityInfoAtrr.CanModifyItem.HasFlag(ModifyItemEnum.WriteModify))
                        continue;

                    BarButtonItem entityButton = new BarButtonItem(m_addEntityMenu.Manager, entityInfoAtrr.DisplayName, entityInfoAtrr.ImageIndex);
                    entityButton.Tag = entityInfoAtrr;
                    entityButton.ItemPress += new ItemClickEventHandler(OnEntityButtonPress);
                    m_addEntityMenu.AddItem(entityButton);
                }
            }
            finally { m_addEntityMenu.Manager.EndInit(); }
        }

        private void btnCreateNewEntity_Click(object sender, EventArgs e)
        {
            // A click on the button body opens the same menu as its arrow.
            m_createNewEntity.ShowDropDown();
        }

        /// <summary>
        /// Handles creating the new entity
        /// </summary>
        private void OnEntityButtonPress(object sender, ItemClickEventArgs e)
        {
            // Get the button tag, we need the EntityInfo
            EntityInfo attr = e.Item.Tag as EntityInfo;
            if (attr == null)
            {//Shouldn't happen, but defend against it anyway.
                return;
            }

            using (ItemEditorForm entityConfig = new ItemEditorForm(new ObjectEditorProvider()))
            {
                // Selects the form's controller in navigation first, when both exist, before the
                // entity is created.
                if (NavigationState.HasInstance && Controller != null)
                    NavigationState.Instance.SelectControllerById(Controller.ID);

                object entityConfigType = ClientMetadataHolder.Instance.CreateEntity(attr.EntityType, 0);

                if (entityConfigType == null)
                    return;
                entityConfig.DataSource = entityConfigType;
                entityConfig.ShowDialog();
                //successfully saved entity
                if ((entityConfigType as IXLAVO.Integriti.DbObjects.AbstractIntegritiObject) is not null
                    && !(entityConfigType as IXLAVO.Integriti.DbObjects.AbstractIntegritiObject).IsNew())
                {
                    // Make sure the new item is shown by filtering the list to it
                    ApplyFilterToDataSource(entityConfigType as IXLAVO.Integriti.DbObjects.AbstractIntegritiObject);

                    // Sort by modified date so the new item comes first
                    GridColumn modifiedColumn = m_list.EntityList.Columns.ColumnByFieldName("ModifiedDate");
                    // Newest-first by modified date, when that column exists, so the saved item
                    // tops the list.
                    if (modifiedColumn != null)
                    {
                        m_list.EntityList.SortInfo.ClearAndAddRange(new[] { new GridColumnSortInfo(modifiedColumn, DevExpress.Data.ColumnSortOrder.Descending) });
                    }
                    // Applying our filters to the data query directly
                    m_list.EntityList.GuessAutoFilterRowValuesFromFilter();
                }
            }
        }


        /// <summary>
        /// When there are several links and the current category's base type cannot hold the new
        /// entity, the first category that can is loaded. Then all column filters are cleared and
        /// Name is set to equal the new name, for example Name = 'Door 12'. An empty or blank name
        /// leaves the filters as they are.
        /// </summary>
        private void ApplyFilterToDataSource(AbstractIntegritiObject newEntity)
        {
            // Switch to a category that can show the new item if the current one can't
            if (grpPresets.ItemLinks.Count > 1 && !m_selectedFilter.BaseType.IsAssignableFrom(newEntity.GetType()))
            {
                EntityCategory category = grpPresets.ItemLinks.Cast<NavBarItemLink>()
                    .Select(link => link.Item.Tag)
                    .OfType<EntityCategory>()
                    .Where(z => z.BaseType.IsAssignableFrom(newEntity.GetType()))
                    .FirstOrDefault();
                if (category != null)
                {
                    RefreshList(category);
                }
            }

            // Update our Filter to this exact name, to update what item to Focus
            var column = m_list.EntityList.Columns.ColumnByFieldName("Name");
            if (column is not null && !string.IsNullOrWhiteSpace(newEntity.Name))
            {
                m_list.EntityList.ClearColumnsFilter();
                column.FilterInfo = new ColumnFilterInfo(new DevExpress.Data.Filtering.BinaryOperator(column.FieldName, newEntity.Name));
            }
        }

        #region Static Helpers

        /// <summary>
        /// The as-cast yields null both on cancel and when the selection is not a T.
        /// </summary>
        public static T SelectObject<T>(IEnumerable<EntityCategory> myCustomFolders = null, CategoryLoadMode loadMode = CategoryLoadMode.Combined, IXLAVO.Integriti.DbObjects.ControllerBase associatedController = null, int associatedPartitionScope = 0) where T : IXLAVO.ORM.DBObject
        {
            return SelectObject(typeof(T), myCustomFolders, loadMode, associatedController, associatedPartitionScope) as T;
        }

        /// <summary>
        /// Creates the form with no filter object, so its title has no " of" suffix. Categories
        /// come from the requested type and any custom folders; the form is disposed by the using
        /// block after the result is read.
        /// </summary>
        public static object SelectObject(Type type, IEnumerable<EntityCategory> myCustomFolders = null, CategoryLoadMode loadMode = CategoryLoadMode.Combined, IXLAVO.Integriti.DbObjects.ControllerBase associatedController = null, int associatedPartitionScope=0)
        {
            using (FindEntityForm frmFind = new FindEntityForm(type))
            {
                frmFind.Controller = associatedController;
                frmFind.PartitionScope = associatedPartitionScope;
                frmFind.LoadCategories(new Type[] { type }, myCustomFolders, loadMode);
                if (DialogResult.OK == frmFind.ShowDialog())
                {
                    return frmFind.SelectedObject;
                }
                return null;
            }
        }

        /// <summary>
        /// The parent form will show a modal dialog of item type.
        /// </summary>
        public static IEnumerable<T> SelectObjects<T>(IEnumerable<EntityCategory> myCustomFolders = null, CategoryLoadMode loadMode = CategoryLoadMode.Combined, IXLAVO.Integriti.DbObjects.ControllerBase associatedController = null, int associatedPartitionScope = 0) where T : IXLAVO.ORM.DBObject
        {
            // Null means cancelled; otherwise results are narrowed to T, dropping any others.
            IEnumerable<object> resutls = SelectObjects(typeof(T), myCustomFolders, loadMode, associatedController, associatedPartitionScope);

            if (resutls == null)
            {
                return null;
            }
            else
            {
                return resutls.OfType<T>();
            }
        }

        /// <summary>
        /// The parent form will show a modal dialog of type.
        /// </summary>
        public static IEnumerable<object> SelectObjects(Type type, IEnumerable<EntityCategory> myCustomFolders = null, CategoryLoadMode loadMode = CategoryLoadMode.Combined, IXLAVO.Integriti.DbObjects.ControllerBase associatedController = null, int associatedPartitionScope = 0)
        {
            // Same setup as SelectObject(Type, ...), but returns every selected row on OK.
            using (FindEntityForm frmFind = new FindEntityForm(type))
            {
                frmFind.Controller = associatedController;
                frmFind.PartitionScope = associatedPartitionScope;
                frmFind.LoadCategories(new Type[] { type }, myCustomFolders, loadMode);
                if (DialogResult.OK == frmFind.ShowDialog())
                {
                    return frmFind.SelectedObjects;
                }
                return null;
            }
        }

        /// <summary>
        /// Shows a modal dialog to pick a value for the given property.
        /// </summary>
        public static bool SelectObject(PropertyDescriptor pd, out object selectedObject, IXLAVO.ORM.DBObject filterObject = null, IXLAVO.Integriti.DbObjects.ControllerBase entityController = null, int defaultPartitionScope = 0, IEnumerable<EntityCategory> myCustomFolders = null, CategoryLoadMode loadMode = CategoryLoadMode.Combined)
        {
            // Returns whether OK was pressed; the out value is null otherwise.
            using (FindEntityForm find = BuildFindEntityResults(pd, filterObject, entityController, defaultPartitionScope, myCustomFolders, loadMode))
            {
                DialogResult result = find.ShowDialog();
                selectedObject = result == DialogResult.OK ? find.SelectedObject : null;
                return result == DialogResult.OK;
            }
        }

        /// <summary>
        /// Shows a modal dialog to pick several values for the given property.
        /// </summary>
        public static bool SelectObjects(PropertyDescriptor pd, out object[] selectedObjects, IXLAVO.ORM.DBObject filterObject = null, IEnumerable<EntityCategory> myCustomFolders = null, CategoryLoadMode loadMode = CategoryLoadMode.Combined)
        {
            // Unlike the single-pick overload, no controller or partition scope is passed.
            using (FindEntityForm find = BuildFindEntityResults(pd, filterObject, null, 0, myCustomFolders, loadMode))
            {
                DialogResult result = find.ShowDialog();
                selectedObjects = result == DialogResult.OK ? find.SelectedObjects : null;
                return result == DialogResult.OK;
            }
        }

        /// <summary>
        /// Unwraps a one-argument generic property type (Nullable&lt;T&gt; becomes T) and keeps
        /// only allowed types assignable to it, falling back to the field type if none remain.
        /// Controller and partition come from the filter object first, then from the arguments. For
        /// example, a filter object's site in partition 4 overrides default 2, while partition 0 or
        /// no site keeps the default.
        /// </summary>
        private static FindEntityForm BuildFindEntityResults(PropertyDescriptor pd, IXLAVO.ORM.DBObject filterObject = null, IXLAVO.Integriti.DbObjects.ControllerBase entityController = null, int defaultPartitionScope = 0, IEnumerable<EntityCategory> myCustomFolders = null, CategoryLoadMode loadMode = CategoryLoadMode.Combined)
        {
            Type fieldType = pd.PropertyType;
            // Required for Nullable types
            if (fieldType.IsGenericType && fieldType.GetGenericArguments().Length == 1)
            {
                fieldType = fieldType.GetGenericArguments()[0];
            }

            Type[] availableTypes = ActionHelpers.GetAllowedTypes(pd, false);
            // To avoid this going stupid we get a real list, this stops us being able to change the source
            List<Type> filteredTypes = availableTypes.Where(type => fieldType.IsAssignableFrom(type)).ToList();
            List<EntityCategory> myFolders;
            if (myCustomFolders != null)
            {
                myFolders = myCustomFolders.ToList();
            }
            else
            {
                myFolders = new List<EntityCategory>();
            }

            AssociatedEntityTypePropertyAttribute assetPropertyAttr = AttributeHelper.GetFirstCustomAttribute<AssociatedEntityTypePropertyAttribute>(fieldType, true);
            EntityInfo descAsset = EntityInfo.Registry.GetTypeInfo(fieldType);
            // When the field type names an associated-type property, one custom category per
            // allowed type queries the field type filtered on that property. This loop uses every
            // allowed type, not only the assignable ones.
            if (!String.IsNullOrWhiteSpace(assetPropertyAttr?.AssociatedEntityTypePropertyName))
            {
                foreach (var type in availableTypes)
                {
                    EntityInfo typeAttr = EntityInfo.Registry.GetTypeInfo(type);
                    // The caption joins the type's display name and the field type's plural name,
                    // with a space between.
                    myFolders.Add(new EntityCategory((typeAttr?.DisplayName ?? type.Name) + " " + descAsset?.PluralName, typeAttr?.SmallIconImage, fieldType, GetAssetFolderList(assetPropertyAttr.AssociatedEntityTypePropertyName, type)));

                }
            }
            if (!filteredTypes.Any())
            {
                filteredTypes.Add(fieldType);
            }

            FindEntityForm find = new FindEntityForm(fieldType, filterObject);
            find.Controller = GetDefaultControllerPropertyValues(filterObject);
            if (find.Controller == null)
            {
                find.Controller = entityController;
            }
            find.PartitionScope = GetDefaultPartitionScopingValue(filterObject);
            if (find.PartitionScope == 0)
            {
                find.PartitionScope = defaultPartitionScope;
            }
            find.LoadCategories(filteredTypes, myFolders, loadMode);
            return find;
        }

        /// <summary>
        /// ORs equality tests of the property against full type names. For type B with derived C
        /// and D, the filter is prop = B or C or D, each by full name.
        /// </summary>
        private static IXLAVO.ORM.Criteria.FilterExpression GetAssetFolderList(string assetPropertyAttr, Type type)
        {
            List<Type> dervivedTypes = ReflectionHelper.GetDerivedTypes(type);
            List<IXLAVO.ORM.Criteria.FilterExpression> filterTypes = new List<IXLAVO.ORM.Criteria.FilterExpression>();
            filterTypes.Add(IXLAVO.ORM.Filter.Equal(assetPropertyAttr, type.FullName));
            filterTypes.AddRange(dervivedTypes.Select(z => IXLAVO.ORM.Filter.Equal(assetPropertyAttr, z.FullName)));
            return IXLAVO.ORM.Filter.Or(filterTypes.ToArray());
        }

        private static IXLAVO.Integriti.DbObjects.ControllerBase GetDefaultControllerPropertyValues(IXLAVO.ORM.DBObject filterObject)
        {
            if (filterObject != null)
            {
                if (filterObject is IXLAVO.Integriti.DbObjects.IControllerEntity)
                {
                    // Only objects implementing IControllerEntity supply a default controller; any
                    // other object gives null.
                    return (filterObject as IXLAVO.Integriti.DbObjects.IControllerEntity).Controller;
                }
            }
            return null;
        }

        private static int GetDefaultPartitionScopingValue(IXLAVO.ORM.DBObject filterObject)
        {
            if (filterObject != null)
            {
                if (filterObject is IXLAVO.Integriti.DbObjects.Entity)
                {
                    // An Entity without a site, or with a null partition, yields 0, which means no
                    // scope.
                    return (filterObject as IXLAVO.Integriti.DbObjects.Entity).Site?.PartitionID ?? 0;
                }
            }
            return 0;
        }

        #endregion
    }
}
