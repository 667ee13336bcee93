/*
 * Hosts a DevExpress tree list bound to the shared navigation model, along with toolbars and popup
 * menus for adding and managing tree entries. The constructor builds the designer components, sets
 * the button tooltips and the root key, and, when the entity registry exists, fills the status and
 * node image caches and generates one add button per registered non-controller module type.
 * Activate must run before the tree shows data: it takes the navigation state singleton,
 * subscribes to its focus and refresh events, applies the sort setting read from system settings
 * and binds the model's items. Deactivate removes each of those subscriptions and unbinds the data
 * source, so the two calls are meant to be made in pairs.
 */
#region Using Directives
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using IXLAVO.Integriti;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Client.UI;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;

using IXLAVO.Integriti.DbObjects.Controllers;
using System.Runtime.CompilerServices;
using DevExpress.XtraEditors.Repository;
#endregion

namespace App.Schematics
{
    public partial class NavigationTreeControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Navigation state singleton, held through its ISiteHandler interface; it is assigned only
        /// in Activate and stays null until then.
        /// </summary>
        ISiteHandler controller;
        /// <summary>
        /// Tree model last bound by RefreshTree; it is replaced with
        /// NavigationState.Instance.TreeModel on each refresh, together with the binding source's
        /// data.
        /// </summary>
        NavigationTreeModel itemStore;

        private IXLAVO.Integriti.Client.UI.Modules.Navigation.NavigationTreeItem currentItem = null;

        private bool isLoaded = false;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl dockTop;
        private DevExpress.XtraBars.BarDockControl dockBottom;
        private DevExpress.XtraBars.BarDockControl dockLeft;
        private DevExpress.XtraBars.BarDockControl dockRight;
        private DevExpress.XtraBars.BarButtonItem btnRefresh;
        private SortAwareTreeList treeList;
        private System.Windows.Forms.BindingSource bindingSource;
        private DevExpress.XtraBars.BarButtonItem btnAddSite;
        private DevExpress.XtraBars.BarButtonItem btnAddKeyword;
        private DevExpress.XtraBars.BarButtonItem btnAddIFDAM;
        private DevExpress.XtraBars.BarButtonItem btnDiscoverControllers;
        private DevExpress.XtraTreeList.Columns.TreeListColumn nameColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colVisible;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEditRepository;
        private DevExpress.XtraTreeList.Columns.TreeListColumn statusColumn;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemImageComboBoxEx imageComboBox;
        private DevExpress.XtraBars.PopupMenu m_menuNavGroup;
        private DevExpress.XtraBars.BarButtonItem cmdEdit;
        private DevExpress.XtraBars.BarButtonItem cmdStatus;
        private DevExpress.XtraBars.BarButtonItem cmdDelete;
        private DevExpress.XtraBars.PopupMenu m_menuController;
        private DevExpress.XtraBars.PopupMenu m_menuUnibusModule;
        private DevExpress.XtraBars.BarButtonItem cmdConnect;
        private DevExpress.XtraBars.BarButtonItem cmdDisconnect;
        private DevExpress.XtraBars.BarButtonItem cmdResyncToController;
        private DevExpress.XtraBars.BarButtonItem cmdResyncFromController;
        private DevExpress.XtraBars.BarButtonItem cmdSecureLAN;
        private DevExpress.XtraBars.BarButtonItem cmdShowWebPage;
        private DevExpress.XtraBars.BarSubItem cmdAddNew;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkEditRepository;
        /// <summary>
        /// Add-entity bar items: the fixed IFDAM and Unibus add buttons, plus one generated button
        /// per registered module type appended in BuildMenus.
        /// </summary>
        private System.Collections.Generic.List<DevExpress.XtraBars.BarItem> entityItems = new System.Collections.Generic.List<DevExpress.XtraBars.BarItem>();
        private DevExpress.XtraBars.BarButtonItem cmdRename;
        /// <summary>
        /// Site, keyword, partition, discovery and new-controller buttons, which BuildMenus forces
        /// visible after HideManagedItems has run.
        /// </summary>
        private System.Collections.Generic.List<DevExpress.XtraBars.BarItem> navigationItems = new System.Collections.Generic.List<DevExpress.XtraBars.BarItem>();
        private DevExpress.XtraBars.BarButtonItem btnNewSecurityController;
        private DevExpress.XtraBars.BarButtonItem BrowseFilesButton;
        private DevExpress.XtraBars.BarButtonItem HumanReadableProgrammingButton;
        private DevExpress.XtraBars.PopupMenu m_menuModule;
        private DevExpress.XtraBars.PopupMenu m_menuThirdPartyController;
        private DevExpress.XtraBars.Bar addEntityBar;
        private DevExpress.XtraBars.BarButtonItem btnDoor1;
        private DevExpress.XtraBars.BarButtonItem btnDoor2;
        private DevExpress.XtraBars.BarButtonItem btnDoor3;
        private DevExpress.XtraBars.BarButtonItem btnDoor4;
        /// <summary>
        /// Door buttons one to eight, collected into this list in BuildMenus so they can be handled
        /// as a group.
        /// </summary>
        private System.Collections.Generic.List<DevExpress.XtraBars.BarItem> contextItems = new System.Collections.Generic.List<DevExpress.XtraBars.BarItem>();
        private DevExpress.XtraBars.PopupMenu m_menuReaderModule;
        private DevExpress.XtraBars.BarButtonItem cmdConnectNow;
        private DevExpress.XtraBars.BarSubItem barSubItemControllerDoors;
        private DevExpress.XtraBars.BarButtonItem btnEditControlModule;
        private DevExpress.XtraBars.BarButtonItem btnDoor5;
        private DevExpress.XtraBars.BarButtonItem btnDoor6;
        private DevExpress.XtraBars.BarButtonItem btnDoor7;
        private DevExpress.XtraBars.BarButtonItem btnDoor8;
        private DevExpress.XtraBars.BarButtonItem btnEnrolCCTVDevice;
        private DevExpress.XtraBars.BarButtonItem btnEditLicenseKeys;
        private DevExpress.XtraBars.BarButtonItem cmdLockLan;
        private DevExpress.XtraBars.BarButtonItem cmdUnLockLan;
        private DevExpress.XtraBars.BarSubItem barSubItemLan;
        private DevExpress.XtraBars.BarButtonItem btnDisableOnLAN;
        private DevExpress.XtraBars.BarButtonItem btnEnableOnLan;
        private DevExpress.XtraBars.BarButtonItem btnExportNavigationGroup;
        private DevExpress.XtraBars.BarButtonItem btnExportController;
        private DevExpress.XtraBars.BarButtonItem btnHardReset;
        private DevExpress.XtraBars.BarButtonItem btnEditKeyword;
        private DevExpress.XtraBars.PopupMenu m_menuKeyword;
        private DevExpress.XtraBars.BarButtonItem btnInstallerLockout;
        private DevExpress.XtraBars.BarButtonItem btnReinstateInstaller;
        private DevExpress.XtraBars.BarButtonItem btnMoveReviewPointer;
        private DevExpress.XtraBars.BarButtonItem cmdSiteProperties;
        private DevExpress.XtraBars.BarButtonItem btnRunWelcomeWizard;
        private DevExpress.XtraBars.BarButtonItem btnEditInDashboard;
        private DevExpress.XtraBars.BarButtonItem btnAddUnibusModule;
        private DevExpress.XtraBars.BarButtonItem btnLanModuleBeeperOn;
        private DevExpress.XtraBars.BarButtonItem btnLanModuleBeeperOff;
        private DevExpress.XtraBars.BarButtonItem btnNewAccessController;
        private DevExpress.XtraBars.BarButtonItem cmdUploadMacros;
        private DevExpress.XtraBars.BarButtonItem btnDistributeOSDPKeys;
        private DevExpress.XtraBars.BarButtonItem btnAddPartition;
        private DevExpress.XtraBars.BarButtonItem btnSetOSDPAddress;
        private DevExpress.XtraBars.BarButtonItem btnNewSaltoController;
        private DevExpress.XtraBars.BarButtonItem btnNewDormakabaController;
        private DevExpress.XtraBars.BarButtonItem btnNewVeldadex1KController;
        private DevExpress.XtraBars.BarButtonItem btnNewSchindlerController;
        private DevExpress.XtraBars.BarButtonItem btnEditIntegratedDevice;
        private DevExpress.XtraBars.BarButtonItem btnAddDoor;
        private DevExpress.XtraBars.Bar toolsBar;
        private DevExpress.XtraBars.BarButtonItem btnRefreshNavTree;
        private DevExpress.XtraBars.BarSubItem btnExpandOptions;
        /// <summary>
        /// Maps mixed keys to node images: group types, Unibus enum values, module types,
        /// controller Type objects, warning keys and integrated device types. Its image list
        /// becomes the tree's state images.
        /// </summary>
        private ImageCache<object> imageCache = new ImageCache<object>();
        private DevExpress.XtraEditors.Repository.RepositoryItem defaultRepositoryItem = new RepositoryItem();

        /// <summary>
        /// This initial value is replaced in Activate by the stored setting. Activate and
        /// Deactivate both compare it with Default, so the custom sort handler is hooked and
        /// unhooked consistently as long as the value does not change between the two calls.
        /// </summary>
        NavigationTreeSortingOption sortingOption = NavigationTreeSortingOption.Alphabetical;

        /// <summary>
        /// Guards RefreshTree, so that reading the model and rebinding the source happen as one
        /// step and two refreshes cannot interleave.
        /// </summary>
        private object syncLock = new object();

        /// <summary>
        /// Builds the control and its static bar and image setup; data binding is deferred to
        /// Activate.
        /// </summary>
        public NavigationTreeControl()
        {
            // Must run first, because it creates every designer field used below, including the
            // resync buttons and the tree list.
            InitializeComponent();
            
            cmdResyncToController.SuperTip = new DevExpress.Utils.SuperToolTip();
            // One setup-args object is reused for both tooltips; only its text is changed between
            // the two Setup calls.
            DevExpress.Utils.SuperToolTipSetupArgs args = new DevExpress.Utils.SuperToolTipSetupArgs();
            args.Contents.Text = "Redo data sync: Write entity model to controller";
            cmdResyncToController.SuperTip.Setup(args);

            cmdResyncFromController.SuperTip = new DevExpress.Utils.SuperToolTip();
            args.Contents.Text = "Redo data sync: Read controller's entities into model";
            cmdResyncFromController.SuperTip.Setup(args);


            // The 1l literal is a long id. Nodes whose parent key equals this Site key are the
            // ones the tree shows at its top level.
            treeList.RootValue = new IXLAVO.Integriti.Client.UI.Modules.Navigation.NavigationTreeKey(IXLAVO.Integriti.Client.UI.Modules.Navigation.NavigationTreeKey.NavigationItemType.Site, 1l);
            
            // Image and menu setup both enumerate EntityInfo.Registry.Entities, so both are
            // skipped when no registry exists. In that case the tree gets no status icons, no
            // state images and no generated add buttons.
            if (EntityInfo.HasRegistry)
            {
                ConfigureImages();
                BuildMenus();
                ConfigureBarItemTags();
            }
        }

        /// <summary>
        /// Fills the status combo icons and the keyed node image cache, then hands the cache's
        /// image list to the tree.
        /// </summary>
        private void ConfigureImages()
        {
            // The status images take positions 0 to 4 in the order they are added here, and the
            // combo items below refer to them by those numbers. Reordering these lines changes
            // which icon each status shows.
            DevExpress.Utils.ImageCollection images = new DevExpress.Utils.ImageCollection();
            images.AddImage(ImageResources.DBEdit_Connection_Disconnected_16x16);
            images.AddImage(ImageResources.DBEdit_Connection_Connecting_16x16);
            images.AddImage(ImageResources.DBEdit_Connection_OK_16x16);
            images.AddImage(ImageResources.DBEdit_Connection_Connecting_Out_16x16);
            images.AddImage(ImageResources.DBEdit_Connection_Connecting_In_16x16);
            imageComboBox.SmallImages = images;

            // Each item pairs a status's description text with its enum value and an image index.
            // Some statuses share an icon: Disconnected and Failure both use 0 and Connecting and
            // NetworkProgramming both use 1, while OK uses 2, WebInterface 3 and Unknown 4.
            imageComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(HardwareStatus.Disconnected), HardwareStatus.Disconnected, 0));
            imageComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(HardwareStatus.Connecting), HardwareStatus.Connecting, 1));
            imageComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(HardwareStatus.OK), HardwareStatus.OK, 2));
            imageComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(HardwareStatus.NetworkProgramming), HardwareStatus.NetworkProgramming, 1));
            imageComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(HardwareStatus.Failure), HardwareStatus.Failure, 0));
            imageComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(HardwareStatus.WebInterface), HardwareStatus.WebInterface, 3));
            imageComboBox.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(HardwareStatus.Unknown), HardwareStatus.Unknown, 4));



            // Add the default tree item images
            imageCache.AddImage(NavigationGroup.Types.Site, ImageResources.DBEdit_Site_16x16);
            imageCache.AddImage(NavigationGroup.Types.Label, ImageResources.DBEdit_Keyword_16x16);
            imageCache.AddImage(NavigationGroup.Types.Partition, ImageResources.partition_16x16);

            // Every Unibus type value is keyed to the same generic module icon.
            foreach (UnibusType module in Enum.GetValues(typeof(UnibusType)))
            {
                imageCache.AddImage(module, ImageResources.unibus_module_16x16);
            }

            // Add the special tree item images
            foreach (EntityInfo entity in EntityInfo.Registry.Entities)
            {
                // Entity types with no manager entry get no registry icon, and neither do those
                // whose module type is Undefined or Controller. The controller icon is added
                // explicitly further down.
                IXLAVO.Integriti.DbObjects.EntityManager.Entry entityInfo = IXLAVO.Integriti.DbObjects.EntityManager.GetEntityInfo(entity.EntityType);
                if (entityInfo != null)
                {
                    if (entityInfo.ModuleType == IXLAVO.Integriti.DbObjects.ModuleType.Undefined || entityInfo.ModuleType == IXLAVO.Integriti.DbObjects.ModuleType.Controller) continue;
                    imageCache.AddImage(entityInfo.ModuleType, entity.SmallIconImage);
                }
            }

            //Manually control controller shaped image, as it changes for some controllers
            imageCache.AddImage(ModuleType.Controller, ImageResources.DBEdit_Controller);
            // The warning variant of the controller icon has its own key, separate from the
            // ModuleType.Controller key.
            imageCache.AddImage(HardwareTreeItem.ControllerWarningImage, ImageResources.DBEdit_Controller_Warning);

            //For Salto and Dorma, add in the proper icons
            imageCache.AddImage(typeof(SaltoController), ImageResources.ThirdPartyLogo_Salto);
            imageCache.AddImage(typeof(DormakabaController), ImageResources.ThirdPartyLogo_Dorm);
            // These two controller types are keyed by their Type object like the two above, but
            // they reuse the standard controller icon instead of a logo.
            imageCache.AddImage(typeof(Veldadex1KController), ImageResources.DBEdit_Controller);
            imageCache.AddImage(typeof(SchindlerController), ImageResources.DBEdit_Controller);
            imageCache.AddImage(HardwareTreeItem.ThirdPartyWarningImage, ImageResources.ThirdPartyLogo_Salto_Warning);

            // Add the integrated device images
            imageCache.AddImage(IntegratedDeviceType.CCTV_Recorder, ActionHelpers.ToBitmap(ImageResources.DBEdit_IntegratedDevice_CCTVRecorder, new Size(16, 16)));
            // Like the recorder icon above, the camera icon is converted to a 16 by 16 bitmap to
            // match the other tree images.
            imageCache.AddImage(IntegratedDeviceType.CCTV_Camera, ActionHelpers.ToBitmap(ImageResources.DBEdit_IntegratedDevice_CCTVCamera, new Size(16, 16)));

            // Assigned after the cache has been filled, so the tree's state image list holds every
            // image added above.
            treeList.StateImageList = imageCache.Images;
        }

        /// <summary>
        /// Groups the fixed bar items into lists and generates one add button per eligible entity
        /// type. Visibility is set last.
        /// </summary>
        private void BuildMenus()
        {
            // Batches the bar changes. The finally block makes EndUpdate run even if building an
            // item throws, so the bar manager is not left in update mode.
            barManager.BeginUpdate();
            try
            {
                // The fixed buttons go into three lists: navigation buttons, door buttons, and the
                // entity add buttons that the generated items are appended to.
                navigationItems.Add(btnAddSite);
                navigationItems.Add(btnAddKeyword);
                navigationItems.Add(btnAddPartition);
                navigationItems.Add(btnDiscoverControllers);
                navigationItems.Add(btnNewSecurityController);
                navigationItems.Add(btnNewAccessController);
                navigationItems.Add(btnNewSaltoController);
                navigationItems.Add(btnNewDormakabaController);
                navigationItems.Add(btnNewVeldadex1KController);
                navigationItems.Add(btnNewSchindlerController);
                contextItems.Add(btnDoor1);
                contextItems.Add(btnDoor2);
                contextItems.Add(btnDoor3);
                contextItems.Add(btnDoor4);
                contextItems.Add(btnDoor5);
                contextItems.Add(btnDoor6);
                contextItems.Add(btnDoor7);
                contextItems.Add(btnDoor8);
                entityItems.Add(btnAddIFDAM);
                entityItems.Add(btnAddUnibusModule);

                foreach (EntityInfo entityType in EntityInfo.Registry.Entities)
                {
                    // Applies the same filter as ConfigureImages, so the same set of entity types
                    // gets both a cached module icon and an add button.
                    IXLAVO.Integriti.DbObjects.EntityManager.Entry entityInfo = IXLAVO.Integriti.DbObjects.EntityManager.GetEntityInfo(entityType.EntityType);
                    if (entityInfo != null)
                    {
                        if (entityInfo.ModuleType == IXLAVO.Integriti.DbObjects.ModuleType.Undefined || entityInfo.ModuleType == IXLAVO.Integriti.DbObjects.ModuleType.Controller) continue;
                        // Each button takes the entity's display name and image index, then its
                        // small bitmap and SVG icon.
                        DevExpress.XtraBars.BarButtonItem actionItem = new DevExpress.XtraBars.BarButtonItem(barManager, entityType.DisplayName, entityType.ImageIndex);
                        actionItem.ImageOptions.Image = entityType.SmallIconImage;
                        actionItem.ImageOptions.SvgImage = entityType.IconSvg;
                        // The manager entry is stored in Tag, so each generated button carries its
                        // own entry to the single shared OpenEntryClick handler.
                        actionItem.Tag = entityInfo;
                        actionItem.ItemPress += new DevExpress.XtraBars.ItemClickEventHandler(OpenEntryClick);
                        entityItems.Add(actionItem);
                        // The same item is linked into both the add-entity toolbar and the Add New
                        // submenu, so it appears in both places.
                        addEntityBar.AddItem(actionItem);
                        cmdAddNew.AddItem(actionItem);
                    }
                }

                // Runs before the loop below, so the navigation buttons end up visible whatever
                // visibility HideManagedItems gave them.
                HideManagedItems();
                    

                foreach (DevExpress.XtraBars.BarItem barItem in navigationItems)
                {
                    barItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
            }
            finally
            {
                barManager.EndUpdate();
            }
        }

        /// <summary>
        /// Connects the control to the navigation state and binds the tree. It must be balanced
        /// with Deactivate, because each handler added here is removed only there.
        /// </summary>
        public void Activate()
        {
            // The singleton is kept in the controller field, typed as ISiteHandler.
            controller = NavigationState.Instance;

            // Subscribe to events
            NavigationState.Instance.FocusChanged += FocusSelectedController;
            NavigationState.Instance.TreeRefreshed += OnDataChanged;
            // Key handling is hooked here rather than in the constructor, so that Deactivate can
            // remove it along with the state events.
            treeList.PreviewKeyDown += OnPreviewKeyDown;


            // Reads the sort option from the first SystemSettings record each time the control is
            // activated.
            sortingOption = ClientContext.ClientSession.DataServices.CreateQuery<SystemSettings>().FirstResult().NavTreeSortingOption ;
            // Any option other than Default switches the name column to custom ascending sorting
            // through SortCustomColumn. Default leaves the tree's own sorting unchanged.
            if (sortingOption != NavigationTreeSortingOption.Default)
            {
                treeList.CustomColumnSort += new DevExpress.XtraTreeList.CustomColumnSortEventHandler(SortCustomColumn);

                nameColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                nameColumn.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            }

            //Refresh tree
            RefreshTree();
        }

        /// <summary>
        /// Rebinds the tree to the current navigation model. Activate calls it as its last step.
        /// </summary>
        private void RefreshTree()
        {
            // Holding the lock keeps the model read, the rebinding and the reload together as one
            // step.
            lock (syncLock)
            {
                itemStore = NavigationState.Instance.TreeModel;
                // The binding source is pointed at the model's item collection, and the tree is
                // then told to reload from it.
                bindingSource.DataSource = itemStore.TreeItems;
                treeList.RefreshDataSource();
            }
        }

        /// <summary>
        /// Reverses Activate: removes the state, sort and key handlers and unbinds the data. The
        /// controller field is left as it is.
        /// </summary>
        public void Deactivate()
        {
            // Unhook events
            NavigationState.Instance.FocusChanged -= FocusSelectedController;
            NavigationState.Instance.TreeRefreshed -= OnDataChanged;

            // Removing a newly created delegate works because delegates compare equal when they
            // wrap the same method on the same instance.
            if (sortingOption != NavigationTreeSortingOption.Default)
            {
                treeList.CustomColumnSort -= new DevExpress.XtraTreeList.CustomColumnSortEventHandler(SortCustomColumn);
            }

            treeList.PreviewKeyDown -= OnPreviewKeyDown;
            // Detaches the tree from the model. The next Activate rebinds it through RefreshTree.
            bindingSource.DataSource = null;
        }
    }
}
