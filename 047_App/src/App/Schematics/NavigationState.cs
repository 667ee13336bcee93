/*
 * Holds the client's navigation state: caches of navigation groups and hardware read from the
 * session services, a tree model built from both, and the focussed site, group, controller and
 * module. LoadNavigation must run first; it fills the caches, subscribes to change events, builds
 * the tree and picks a starting focus. Change handlers move onto the UI thread through the
 * synchroniser and then keep caches and tree in step. Focus moves through hardware
 * (UpdateHardwareNav) or through a group (ApplyNavigationGroup), and both raise FocusChanged.
 * After BindToolbarItem, a toolbar tree lookup shows the site items and sends the user's picks
 * back into ApplyNavigationGroup.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.Client.UI.Modules.Navigation;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using DevExpress.XtraBars;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Schematics
{
    public class NavigationState : ISiteHandler
    {
        /// <summary>
        /// Raised by ISiteHandler.Initialize, which UpdateItemVisibility calls after it changes
        /// item visibility.
        /// </summary>
        public event EventHandler TreeRefreshed;

        /// <summary>
        /// Raised at the end of UpdateHardwareNav and of ApplyNavigationGroup, after all focus
        /// fields are set.
        /// </summary>
        public event EventHandler FocusChanged;

        public NavigationTreeModel TreeModel
        {
            get { return _navItemList; }
        }

        public List<NavigationGroup> Groups
        {
            // Returns a new list of the cached values each time, so changing the returned list
            // leaves the cache as it is.
            get { return new List<NavigationGroup>(_navigationGroupCache.Values); }
        }

        public List<TypedIdentifier> TypedIdentifiers
        {
            get { return TreeModel.GetItemIdentifiers(); }
        }

        public SiteKeyword FocussedSite
        {
            get { return _keyword; }
            private set
            {
                // Assigning the site that is already focussed changes nothing, so the toolbar edit
                // value is not pushed again.
                if (_keyword == value)
                    return;
                _keyword = value;
                if (EditItem != null)
                {
                    // Tag is true only while this setter pushes the matching tree item into the
                    // toolbar editor, and null otherwise.
                    EditItem.Tag = true;
                    EditItem.EditValue = TreeModel.GetItem(NavigationTreeKey.FromDTO(_keyword));
                    EditItem.Tag = null;
                }
            }
        }

        /// <summary>
        /// Unlike FocussedController, this is only ever overwritten with a non-null controller. It
        /// keeps the last controller after ApplyNavigationGroup clears FocussedController.
        /// </summary>
        public HardwareInfo CurrentController
        {
            get { return _currentController; }
            private set { _currentController = value; }
        }

        public NavigationGroup FocussedGroup
        {
            get { return _focussedGroup; }
            private set { _focussedGroup = value; }
        }

        public HardwareInfo FocussedController
        {
            get { return _focussedController; }
            private set { _focussedController = value; }
        }

        public HardwareInfo FocussedModule
        {
            get { return _focussedModule; }
            private set { _focussedModule = value; }
        }

        public void LoadNavigation()
        {
            var navigationGroups = ClientContext.ClientSession.Services.NavigationServices.GetNavigationHierarchy(0);
            var hardwares = ClientContext.ClientSession.Services.HardwareServices.GetSystemHardware(0);

            // New dictionaries replace any earlier caches. TryAdd keeps the first item when two
            // share an ID.
            _navigationGroupCache = new ConcurrentDictionary<int, NavigationGroup>();
            foreach (NavigationGroup item in navigationGroups)
            {
                _navigationGroupCache.TryAdd(item.ID, item);
            }

            _hardwareCache = new ConcurrentDictionary<HardwareInfoID, HardwareInfo>();
            foreach (HardwareInfo item in hardwares)
            {
                _hardwareCache.TryAdd(item.ID, item);
            }

            // The handlers are attached only after both caches exist, because they write into
            // them.
            ClientContext.ClientSession.Services.HardwareServices.HardwareChanged += Services_HardwareChanged;
            ClientContext.ClientSession.Services.NavigationServices.NavigationHierarchyChanged += Services_NavigationHierarchyChanged;

            _navItemList = CreateNavList();


            // Once the tree is built, each controller's tree item updates the online state of its
            // children.
            foreach (ControllerHardwareInfo controller in hardwares.OfType<ControllerHardwareInfo>())
                ((HardwareTreeItem)NavigationTreeItem.CreateNavigationItem(controller)).UpdateAllChildrenOnline();

            // Picks the starting focus: the first hardware item if there is one, otherwise the
            // first group, otherwise nothing. For example, with no hardware and three groups,
            // groups[0] is applied.
            if(hardwares.Count > 0)
                UpdateHardwareNav(hardwares[0]);
            else if(navigationGroups.Count > 0)
                ((ISiteHandler)this).ApplyNavigationGroup(navigationGroups[0]);
        }

        /// <summary>
        /// Returns null when the ID is not in the hardware cache.
        /// </summary>
        public HardwareInfo GetHardwareInfo(HardwareInfoID ID)
        {
            HardwareInfo hardware;
            if (_hardwareCache.TryGetValue(ID, out hardware))
                return hardware;
            return null;
        }

        /// <summary>
        /// Builds a controller-typed ID from the plain number. The method returns true, and moves
        /// focus, only when that controller is cached.
        /// </summary>
        public bool SelectControllerById(int id)
        {
            HardwareInfo hardware;
            if (_hardwareCache.TryGetValue(new HardwareInfoID(HardwareInfoType.Controller, id), out hardware))
            {
                UpdateHardwareNav(hardware);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works out the focussed controller and module from one hardware item. A LAN module
        /// becomes the module, and its parent is looked up as the controller; the controller stays
        /// null if the parent is not cached. A controller becomes the controller, and a LAN module
        /// record is built for it with the same site. A third-party controller gets no module. Any
        /// other type leaves both null.
        /// </summary>
        private void UpdateHardwareNav(HardwareInfo hardware)
        {
            if (hardware == null || hardware._Type == HardwareInfoType.None)
                return;

            HardwareInfo faceHardware = null;
            HardwareInfo cHardware = null;
            NavigationGroup keyword = null;

            if (hardware._Type == HardwareInfoType.LANModule)
            {
                cHardware = hardware;
                _hardwareCache.TryGetValue(cHardware.ParentID, out faceHardware);

            }
            else if (hardware._Type == HardwareInfoType.Controller)
            {
                faceHardware = hardware;
                // The module record is built here, not read from the cache; its key comes from the
                // controller's _ID, the Module entity type and 1.
                cHardware = new HardwareInfo
                {
                    ID = new HardwareInfoID(HardwareInfoType.LANModule, NaturalKey.Create((ushort)faceHardware._ID, EntityType.Module, 1)),
                    ParentID = faceHardware.ID,
                    SiteID = faceHardware.SiteID
                };
            }
            else if (hardware._Type == HardwareInfoType.ThirdPartyController)
            {
                faceHardware = hardware;
            }

            // The group is taken from the controller's SiteID only, so a LAN module whose parent
            // is not cached leaves the group null.
            if (faceHardware != null && faceHardware.SiteID != null)
                _navigationGroupCache.TryGetValue(faceHardware.SiteID.Value, out keyword);

            // All three fields are set on every call, so anything the new hardware does not supply
            // is cleared.
            FocussedModule = cHardware;
            FocussedController = faceHardware;
            FocussedGroup = keyword;


            if (FocussedController != null)
                CurrentController = FocussedController;

            // A label group changes FocussedGroup but leaves FocussedSite as it was. The as cast
            // gives null for a group that is not a SiteKeyword.
            if (FocussedGroup != null && FocussedGroup.NavigationGroupType != NavigationGroup.Types.Label)
                FocussedSite = FocussedGroup as SiteKeyword;

            if (FocusChanged != null) FocusChanged(this, new EventArgs());
        }

        private NavigationTreeModel CreateNavList()
        {
            List<NavigationTreeItem> ntil = new List<NavigationTreeItem>();
            foreach (NavigationGroup nt in _navigationGroupCache.Values)
            {
                ntil.Add(NavigationTreeItem.CreateNavigationItem(nt));
            }

            foreach (HardwareInfo hw in _hardwareCache.Values)
            {
                ntil.Add(NavigationTreeItem.CreateNavigationItem(hw));
            }

            return new NavigationTreeModel(ntil);
        }


        /// <summary>
        /// When called off the UI thread, the handler queues itself with BeginInvoke and returns;
        /// the real work runs later on the UI thread. AutoLog logs a warning if the block takes
        /// longer than 500 ms.
        /// </summary>
        void Services_HardwareChanged(object sender, ListDataChangedEventArgs<HardwareInfo> e)
        {
            if (_uiSyncro.InvokeRequired)
            {
                _uiSyncro.BeginInvoke(new EventHandler<ListDataChangedEventArgs<HardwareInfo>>(Services_HardwareChanged), new object[] { sender, e });
                return;
            }


            using (AutoLog l = new AutoLog(LogLevel.Trace, "NavTreeUpdate: HW "))
            {
                {
                    l.WarningIfLongerThanMS(500);
                    foreach (DataChangedEventArgs<HardwareInfo> arg in e.Items)
                    {
                        // The placeholders are not in argument order: {2} is the address and {1}
                        // is the name.
                        l.AppendToMessage("\n   ({0}) {2} <{1}> = {3}", arg.ChangeType.Description(), arg.Item.Name, arg.Item.Address, arg.Item.Status.Description());
                        if (arg.Item is ControllerHardwareInfo)
                        {
                            var cbnf = (ControllerHardwareInfo)arg.Item;
                            l.AppendToMessage("toSync={0}  warnings={1}", cbnf.PendingSync, cbnf.Warnings);
                        }
                        // Changes are applied one by one, in the order the event lists them.
                        ChangeInHardwareItemRecieved(arg.Item.ID, arg);
                    }
                }
            }
        }

        /// <summary>
        /// One group changes per event. The cache and tree are updated first, then the toolbar is
        /// synchronised so its list and focus show the change.
        /// </summary>
        void Services_NavigationHierarchyChanged(object sender, DataChangedEventArgs<NavigationGroup> e)
        {
            if (_uiSyncro.InvokeRequired)
            {
                _uiSyncro.BeginInvoke(new EventHandler<DataChangedEventArgs<NavigationGroup>>(Services_NavigationHierarchyChanged), new object[] { sender, e });
                return;
            }

            using (AutoLog l = new AutoLog(LogLevel.Trace, "NavTreeUpdate: HierarchyChange ({0}) {1} {2}", e.ChangeType.Description(), e.Item.Name, e.Item.NavigationGroupType))
            {
                l.WarningIfLongerThanMS(500);
                UpdateCacheItem(_navigationGroupCache, e.Item.ID, e);
            }


            using (AutoLog l = new AutoLog(LogLevel.Trace, "ToolbarUpdate: HierarchyChange ({0}) {1} {2}", e.ChangeType.Description(), e.Item.Name, e.Item.NavigationGroupType))
            {
                l.WarningIfLongerThanMS(500);
                SynchroniseToolBar();
            }
        }

        /// <summary>
        /// Create and Update both upsert the cache entry and its tree item. Delete removes both.
        /// Other change types do nothing. If an exception is thrown partway, it is swallowed
        /// without logging, and the cache and tree stay as far as the update got.
        /// </summary>
        private void UpdateCacheItem<IDType, ObjectType>(ConcurrentDictionary<IDType, ObjectType> cache, IDType ID, DataChangedEventArgs<ObjectType> dataArgs)
        {
            try
            {
                ObjectType ret;
                switch (dataArgs.ChangeType)
                {
                    case ChangeType.Create:
                    case ChangeType.Update:
                        cache.AddOrUpdate(ID, dataArgs.Item, (k, v) => dataArgs.Item);
                        // The object cast passes the generic item to the general
                        // CreateNavigationItem overload.
                        _navItemList.UpsertItem(NavigationTreeItem.CreateNavigationItem((object)dataArgs.Item));
                        break;
                    case ChangeType.Delete:
                        // Removing an ID that is not cached does nothing.
                        cache.TryRemove(ID, out ret);
                        var nti = NavigationTreeItem.CreateNavigationItem((object)dataArgs.Item);
                        _navItemList.RemoveItem(nti);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Hardware version of UpdateCacheItem. An upsert also updates the children's online state
        /// before the item goes into the tree. A delete removes the item's children from cache and
        /// tree before the item itself. Exceptions are swallowed in the same way.
        /// </summary>
        private void ChangeInHardwareItemRecieved(HardwareInfoID ID, DataChangedEventArgs<HardwareInfo> dataArgs)
        {
            try
            {
                switch (dataArgs.ChangeType)
                {
                    case ChangeType.Create:
                    case ChangeType.Update:
                        _hardwareCache.AddOrUpdate(ID, dataArgs.Item, (k, v) => dataArgs.Item);
                        var nti = NavigationTreeItem.CreateNavigationItem(dataArgs.Item) as HardwareTreeItem;
                        nti.UpdateAllChildrenOnline();
                        _navItemList.UpsertItem(nti);
                        break;
                    case ChangeType.Delete:
                        RemoveChildrenOFItem(dataArgs.Item);
                        _hardwareCache.TryRemove(ID, out var hw);
                        var heknd = NavigationTreeItem.CreateNavigationItem(dataArgs.Item);
                        _navItemList.RemoveItem(heknd);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only LAN modules and controllers have children removed. For a LAN module, every cached
        /// item whose ParentID matches goes. For a controller, only Unibus modules with that parent
        /// go; for example, a controller with one Unibus module and one LAN module child loses only
        /// the Unibus module here. Matches are collected first and removed in a second pass.
        /// </summary>
        private void RemoveChildrenOFItem(HardwareInfo hw)
        {
            if (hw._Type != HardwareInfoType.LANModule && hw._Type != HardwareInfoType.Controller)
                return;
            List<HardwareInfoID> removeList = new List<HardwareInfoID>();
            foreach (HardwareInfo childHW in _hardwareCache.Values)
            {
                if (hw._Type == HardwareInfoType.Controller && childHW._Type != HardwareInfoType.UnibusModule)
                    continue;

                if (childHW.ParentID.Equals(hw.ID)) removeList.Add(childHW.ID);
            }

            foreach (HardwareInfoID could_be_child_hw_ID in removeList)
            {
                HardwareInfo childHW;
                _hardwareCache.TryRemove(could_be_child_hw_ID, out childHW);

                var nti = NavigationTreeItem.CreateNavigationItem(childHW);
                _navItemList.RemoveItem(nti);
            }
        }

        /// <summary>
        /// Returns false when the controller is not cached or is not a ControllerHardwareInfo;
        /// otherwise it returns true only for a warning count above zero.
        /// </summary>
        public bool ControllerHasWarnings(Controller controller)
        {
            HardwareInfo hardware = GetHardwareInfo(new HardwareInfoID(HardwareInfoType.Controller, controller.ID));
            return hardware is ControllerHardwareInfo controllerHardware && controllerHardware.Warnings > 0;
        }

        #region Instance
        public static NavigationState Instance
        {
            get { return _instance; }
        }
        public static bool HasInstance
        {
            get { return _instance != null; }
        }

        /// <summary>
        /// Replaces any existing instance. The synchroniser is what the event handlers use to get
        /// onto the UI thread.
        /// </summary>
        public static void CreateInstance(ISynchronizeInvoke synchroniser)
        {
            _instance = new NavigationState(synchroniser);
        }

        public NavigationState(ISynchronizeInvoke synchroniser)
        {
            _uiSyncro = synchroniser;
        }
        #endregion
        private static NavigationState _instance = null;

        private ConcurrentDictionary<int, NavigationGroup> _navigationGroupCache;
        private ConcurrentDictionary<HardwareInfoID, HardwareInfo> _hardwareCache;

        /// <summary>
        /// Data source of the toolbar lookup. SynchroniseToolBar refills it with the site items.
        /// </summary>
        private BindingSource _bindingSource = new BindingSource();

        private NavigationTreeModel _navItemList;

        private ISynchronizeInvoke _uiSyncro;

        private SiteKeyword _keyword;

        private HardwareInfo _currentController;

        private NavigationGroup _focussedGroup;
        private HardwareInfo _focussedController;
        private HardwareInfo _focussedModule;

        #region Toolbar Binding

        /// <summary>
        /// Null until BindToolbarItem runs. The FocussedSite setter, ApplyNavigationGroup and
        /// SynchroniseToolBar check for this before they touch the toolbar.
        /// </summary>
        private BarEditItem EditItem;
        private RepositoryItemTreeListLookUpEdit Repository;

        void ISiteHandler.Initialize()
        {
            if (TreeRefreshed != null) TreeRefreshed(this, new EventArgs());
        }

        void ISiteHandler.ApplyNavigationGroup(NavigationGroup value)
        {

            // The value is true when no site was focussed yet or a different group is picked.
            // Only then are the module and controller checked against the new site.
            bool wasSiteSelected = _keyword == null || !_keyword.Equals(value);

            // A label group becomes FocussedGroup but does not replace the focussed site.
            if (value.NavigationGroupType != NavigationGroup.Types.Label)
                FocussedSite = value as SiteKeyword;

            FocussedGroup = value;

            if (wasSiteSelected)
            {
                // Both sides use null propagation, so a null module compared with a null site
                // counts as equal and nothing changes. A module with SiteID 5 under a new site
                // with ID 7 is cleared.
                if (FocussedModule?.SiteID != FocussedSite?.ID)
                    FocussedModule = null;
            }

            if (wasSiteSelected)
            {
                if (FocussedController?.SiteID != FocussedSite?.ID)
                    FocussedController = null;
            }

            // Unlike the FocussedSite setter, this push leaves Tag null.
            if (EditItem != null)
                EditItem.EditValue = TreeModel.GetItem(NavigationTreeKey.FromDTO(value));

            if (FocusChanged != null) FocusChanged(this, new EventArgs());
        }

        void ISiteHandler.ApplyHardwareInfo(HardwareInfo hardware)
        {
            UpdateHardwareNav(hardware);
        }

        /// <summary>
        /// Can be bound only once; a second call throws. The editor's repository is expected to be
        /// a tree-list lookup, and its events are wired before the binding is built.
        /// </summary>
        public void BindToolbarItem(BarEditItem item)
        {
            if (EditItem != null)
                throw new InvalidOperationException("Navigation State is already bound to a Site Tool-bar Item");

            EditItem = item;
            this.Repository = item.Edit as RepositoryItemTreeListLookUpEdit;
            EditItem.EditValueChanged += EditItem_EditValueChanged;
            this.Repository.CustomDisplayText += Repository_CustomDisplayText;

            CreateNavBinding();
        }

        private readonly ImageCache<object> ImageHandler = new ImageCache<object>();

        private void CreateNavBinding()
        {
            // Images are added only on the first binding, one per group type. The first image in
            // the list becomes the editor's starting context image further down.
            if (ImageHandler.Images.Images.Count == 0)
            {
                ImageHandler.AddImage(NavigationGroup.Types.Site, ImageResources.DBEdit_Site_16x16);
                ImageHandler.AddImage(NavigationGroup.Types.Label, ImageResources.DBEdit_Keyword_16x16);
                ImageHandler.AddImage(NavigationGroup.Types.Partition, ImageResources.partition_16x16);
            }

            Repository.TreeList.SelectImageList = ImageHandler.Images;

            // The lookup gets a flat list of items. Key and ParentKey rebuild the hierarchy, Name
            // is shown, and ImageKey picks the icon.
            Repository.DataSource = _bindingSource;
            Repository.DisplayMember = "Name";
            Repository.KeyMember = Repository.TreeList.KeyFieldName = "Key";
            Repository.TreeList.ImageIndexFieldName = "ImageKey";
            Repository.TreeList.ParentFieldName = "ParentKey";
            Repository.TreeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            Repository.TreeList.OptionsView.ShowHorzLines = false;
            Repository.TreeList.OptionsView.ShowIndicator = false;
            Repository.TreeList.OptionsView.ShowRoot = false;
            Repository.TreeList.OptionsView.ShowVertLines = false;
            Repository.ContextImageOptions.Image = ImageHandler.Images.Images[0];

            SynchroniseToolBar();
        }

        /// <summary>
        /// Does nothing until a toolbar item is bound. Only site items go into the list; hardware
        /// items are left out. The focussed group is then applied again from the cache, so focus
        /// follows the newest cached copy of the group. If the group is no longer cached, focus
        /// stays on the old object.
        /// </summary>
        void SynchroniseToolBar()
        {
            if (this.Repository == null)
                return;

            _bindingSource.DataSource = TreeModel.TreeItems.Where(x => x is SiteItem).ToList();
            Repository.TreeList.RefreshDataSource();


            NavigationGroup value;
            if (FocussedGroup != null && _navigationGroupCache.TryGetValue(FocussedGroup.ID, out value))
                ((ISiteHandler)this).ApplyNavigationGroup(value);
            return;
        }

        /// <summary>
        /// Only SiteItem values move focus; any other edit value is ignored.
        /// </summary>
        void EditItem_EditValueChanged(object sender, EventArgs e)
        {
            if (_uiSyncro.InvokeRequired)
            {
                _uiSyncro.BeginInvoke(new EventHandler(EditItem_EditValueChanged), new object[] { sender, e });
                return;
            }

            SiteItem curr = EditItem.EditValue as SiteItem;
            if (curr != null)
                ((ISiteHandler)this).ApplyNavigationGroup(curr.Value);
        }

        /// <summary>
        /// Display-text requests are used only to set the editor's context image to the selected
        /// item's icon; the text itself is left unchanged.
        /// </summary>
        void Repository_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            if (_uiSyncro.InvokeRequired)
            {
                _uiSyncro.BeginInvoke(new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(Repository_CustomDisplayText), new object[] { sender, e });
                return;
            }

            SiteItem curr = EditItem.EditValue as SiteItem;
            if (curr != null)
                Repository.ContextImageOptions.Image = ImageHandler.GetImage(curr.ImageKey);
        }

        /// <summary>
        /// Needs a bound toolbar item. When filstate is true, only the selected item is left
        /// visible, plus all its children if isGroupChildrenIncluded is set. When filstate is
        /// false, every item is hidden, because each Visible result is and-ed with filstate. When
        /// children are included and the selected item has key ID 1 with parent key ID -1, the list
        /// stays empty and every item is hidden as well.
        /// </summary>
        public void UpdateItemVisibility(bool filstate, bool isGroupChildrenIncluded = false)
        {

            if (!(this.EditItem.EditValue is NavigationTreeItem nt))
                return;

            if (nt is SiteItem nav)
            {
                // Focus first moves to the selected site if it is not already the focussed group.
                if (FocussedGroup == null || FocussedGroup.ID != nav.Value.ID)
                {
                    ((ISiteHandler)this).ApplyNavigationGroup(nav.Value);
                }
            }

            var visitems = new List<NavigationTreeItem>();
            if (filstate)
            {
                if (!(isGroupChildrenIncluded && nt.Key.ID == 1 && nt.ParentKey.ID == -1))
                {
                    visitems = new List<NavigationTreeItem>() { nt };
                    if (isGroupChildrenIncluded)
                        visitems.AddRange(nt.GetAllChildren());
                }
            }

            foreach(NavigationTreeItem items in TreeModel.TreeItems)
            {
                // Membership is decided by the list's Contains, so the tree items' equality rules
                // decide which items count as selected.
                items.Visible = visitems.Contains(items) && filstate;
            }

            ((ISiteHandler)this).Initialize();
        }
        #endregion
    }
}
