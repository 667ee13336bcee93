/*
 * Shows a grid of objects of one assigned type, builds its toolbar, add-new menu and context menu
 * from type metadata and session permissions, and acts as its own EntityNavigator so an editor can
 * follow the current row. ApplyItemPermissions sets up the buttons for a queried type.
 * ApplyPageParams turns the navigation tree's selected labels, sites, controllers and LAN modules
 * into OR-ed criteria, which are AND-ed with the initial grid criteria. Most navigation methods
 * raise SelectionChanging first and stop when it is cancelled, then load the row's object by type
 * and identity through the session's data services and raise StateChanged and CurrentItemChanged.
 * Command buttons in the tools bar and context menu are rebuilt on each setup or popup, and the
 * earlier ones are unhooked and removed from the bar manager first.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Control = System.Windows.Forms.Control;

namespace App.Schematics
{
    /// <summary>
    /// A control which presents a list of entities to the user and lets them navigate, add, edit and delete them
    /// </summary>
    public class EntityListView : CardHistoryList, EntityNavigator
    {
        // When set, the page parameters are re-applied as soon as the control becomes visible
        private bool m_RefreshWhenVisible;

        // The item currently selected by this navigator
        private object m_CurrentItem;

        // Index of the currently selected row
        private int m_CurrentIndex;

        /// <summary>
        /// Container that owns the bar manager and the context menu; Dispose disposes it together
        /// with them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        /// <summary>
        /// ApplyItemPermissions and SetupAddNewMenuItems show, hide, enable or disable the tool and
        /// menu items below each time a type is applied. Their click handlers are wired in
        /// InitializeComponent.
        /// </summary>
        protected internal DevExpress.XtraBars.Bar ToolsBar;
        protected internal DevExpress.XtraBars.BarButtonItem PrintOrExportItem;
        protected internal DevExpress.XtraBars.BarButtonItem AddNewItem;
        protected internal DevExpress.XtraBars.BarSubItem AddNewChildMenu;
        protected internal DevExpress.XtraBars.BarButtonItem DeleteItem;
        protected internal DevExpress.XtraBars.BarButtonItem EditItem;
        protected internal DevExpress.XtraBars.BarButtonItem DuplicateItem;
        protected internal DevExpress.XtraBars.BarButtonItem ExportItem;
        protected internal DevExpress.XtraBars.BarButtonItem LiveRefreshItem;
        protected internal DevExpress.XtraBars.BarButtonItem CurrentDisplayThemeItem;
        protected internal DevExpress.XtraBars.PopupMenu contextMenu;
        protected internal DevExpress.XtraBars.BarButtonItem OpenItem;
        protected internal DevExpress.XtraBars.BarManager barManager;
        protected internal DevExpress.XtraBars.BarButtonItem CreateFilterItem;
        private DevExpress.XtraBars.BarButtonItem btnShowColumnChooser;
        private DevExpress.XtraBars.BarButtonItem btnResetColumns;
        private DevExpress.XtraBars.BarButtonItem btnAutoFitColumns;
        protected internal DevExpress.XtraBars.BarSubItem ColumnsMenu;

        // Command items currently added to the context menu
        private List<BarItem> m_ContextMenuItems = new List<BarItem>();

        // Command items currently added to the tools bar
        private List<BarItem> m_ToolbarCommandItems = new List<BarItem>();

        /// <summary>
        /// Builds the bar items first, then hooks grid input and drawing. The TreeRefreshed
        /// subscription is made only if the navigation state exists when the control is created,
        /// and Dispose removes it again.
        /// </summary>
        public EntityListView()
        {
            InitializeComponent();

            Grid.GridControl.UseDirectXPaint = DevExpress.Utils.DefaultBoolean.False;
            Grid.MouseUp += Grid_MouseUp;
            Grid.GridControl.AllowDrop = true;
            // Saved layouts leave out the grid's data settings, so LayoutXml and other layout
            // saves hold only the view arrangement.
            Grid.OptionsLayout.StoreDataSettings = false;
            Grid.KeyDown += grd_KeyDown;
            Grid.DoubleClick += grd_DoubleClick;

            // Draws progress fills over cells. Background colours are set separately by
            // GetCellAppearance.
            Grid.CustomDrawCell += grd_CustomDrawCell;
            if (NavigationState.HasInstance)
                NavigationState.Instance.TreeRefreshed += OnTreeRefreshed;

            // The control is its own navigator, so Navigation.NavigateToRow in btnEdit_Clicked
            // calls back into this class.
            this.Navigation = this;

            // Every link later added for the live refresh button is promoted by
            // BtnLive_Links_CollectionChanged.
            LiveRefreshItem.Links.CollectionChanged += BtnLive_Links_CollectionChanged;
        }

        /// <summary>
        /// Fires when the selected row in the control is about to be changed. Cancelling this event will prevent the
        /// change from happening
        /// </summary>
        public event System.ComponentModel.CancelEventHandler SelectionChanging;

        /// <summary>
        /// Fires when the state of the navigator changes
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// Fires when the current item changes
        /// </summary>
        public event EventHandler CurrentItemChanged;

        /// <summary>
        /// The navigator that this control uses
        /// </summary>
        public EntityNavigator Navigation { get; private set; }

        /// <summary>
        /// Save/load layout as string
        /// </summary>
        public string LayoutXml
        {
            // Saves the grid layout to memory and rewinds the stream. Without the Seek, the reader
            // would start at the end and read nothing.
            get
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    Grid.SaveLayoutToStream(stream);
                    stream.Seek(0, SeekOrigin.Begin);
                    return new StreamReader(stream).ReadToEnd();
                }
            }

            set
            {
                // Encodes the text as UTF-8 and passes the stream to the base class's LoadLayout,
                // so a value read from the getter can be set back to restore the layout.
                MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(value));
                base.LoadLayout(stream);
            }
        }

        /// <summary>
        /// When set, live refresh of the list is paused
        /// </summary>
        public override bool LiveRefreshPaused
        {
            get
            {
                // Reads false when no page parameters are set.
                return DisplayThemePageParams?.LiveRefreshPaused ?? false;
            }
            set
            {
                // The setter changes nothing when there are no page parameters or when the state
                // already matches the requested one.
                SetLiveRefreshPaused(value);
            }
        }

        /// <summary>
        /// Re-applies the page parameters when the navigation tree is refreshed, or defers it until the control is visible
        /// </summary>
        private void OnTreeRefreshed(object p_Sender, EventArgs p_Args)
        {
            // While the control is hidden, the refresh is only flagged, and OnVisibleChanged runs
            // it once when the control is shown. Several tree refreshes while hidden therefore
            // lead to a single ApplyPageParams.
            if (!Visible)
            {
                m_RefreshWhenVisible = true;
                return;
            }
            ApplyPageParams();
        }

        private void BtnLive_Links_CollectionChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            // Only added links are handled; removals and other actions are ignored.
            if ((e.Action != System.ComponentModel.CollectionChangeAction.Add) || !(e.Element is BarItemLink link))
                return;
            // Calls a non-public method of the link through reflection to move it to the top of
            // the recent list. The large click count marks it as heavily used, so the live refresh
            // link is kept among the recently used links.
            link.GetType().GetMethod("BringToTopInRecentList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { true });
            link.ClickCount = 999999;
        }

        /// <summary>
        /// Event fired when the control visibility changes
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // The flag is cleared before applying, so the deferred refresh runs only once per
            // hidden period.
            if (Visible && m_RefreshWhenVisible)
            {
                m_RefreshWhenVisible = false;
                ApplyPageParams();
            }
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Applies the control paging options to the list
        /// </summary>
        private void ApplyPageParams()
        {
            // With no active display theme the theme button is hidden; otherwise its caption names
            // the theme.
            if (ActiveDisplayTheme == null)
                CurrentDisplayThemeItem.Visibility = BarItemVisibility.Never;
            else
            {
                CurrentDisplayThemeItem.Caption = $"Current Display Theme: {ActiveDisplayTheme.Name}";
                // Outside the designer application the button is disabled but keeps its normal
                // icon, because the disabled glyph is set to the same image. It then only shows
                // which theme is active.
                if (ClientContext.ClientSession.ApplicationType != ClientApplicationType.Designer)
                {
                    CurrentDisplayThemeItem.Enabled = false;
                    CurrentDisplayThemeItem.GlyphDisabled = CurrentDisplayThemeItem.Glyph;
                }
            }


            // Criteria are rewritten only for types that implement IPermissionableObject and only
            // when page parameters exist. Otherwise the current criteria stay as they are.
            if (!typeof(IPermissionableObject).IsAssignableFrom(AssignedType) || DisplayThemePageParams == null)
                return;

            // These flags decide which tree selections apply to the assigned type. Labels apply
            // only to Entity types, controllers and third-party controllers only to controller
            // entities, and LAN modules only to ModuleEntity types. Sites apply to every type.
            bool isControllerEntity = typeof(IControllerEntity).IsAssignableFrom(AssignedType);
            bool isModuleEntity = typeof(ModuleEntity).IsAssignableFrom(AssignedType);
            bool isEntity = typeof(Entity).IsAssignableFrom(AssignedType);

            if (!NavigationState.HasInstance)
                return;

            //Build up the list of filter criteria based on the current set of filter objects
            var filters = NavigationState.Instance.TypedIdentifiers;
            List<int> labelIDs = new List<int>();
            List<int> siteIDs = new List<int>();
            List<int> controllerIDs = new List<int>();
            List<long> lanModuleIDs = new List<long>();
            // The else-if chain puts each tree selection in at most one list. For a ControlModule
            // the identifier is a natural key whose partition is used as the controller ID, while
            // a third-party controller contributes its own ID directly.
            foreach (var userFilter in filters)
            {
                if (isEntity && typeof(LabelKeyword).Equals(userFilter.Type))
                    labelIDs.Add((int)userFilter.ID);
                else if (typeof(SiteKeyword).IsAssignableFrom(userFilter.Type))
                    siteIDs.Add((int)userFilter.ID);
                else if (isControllerEntity && typeof(ControlModule).Equals(userFilter.Type))
                    controllerIDs.Add((int)NaturalKey.GetPartition((long)userFilter.ID));
                else if (isControllerEntity && typeof(IXLAVO.Integriti.DbObjects.Controllers.ThirdPartyController).Equals(userFilter.Type))
                    controllerIDs.Add((int)userFilter.ID);
                else if (isModuleEntity && typeof(LANModuleBase).IsAssignableFrom(userFilter.Type))
                    lanModuleIDs.Add((long)userFilter.ID);
            }

            // Each non-empty list becomes one sub-expression of an OR, so an object matching any
            // selected label, site, controller or LAN module passes. For example, on an Entity
            // type with two sites and one label selected, the criteria become Keywords containing
            // the label OR Site being either site.
            var permissionCriteria = Filter.Or();

            if (labelIDs.Any())
                permissionCriteria.SubExpressions.Add(Filter.CollectionContains("Keywords", labelIDs));
            if (siteIDs.Any())
                permissionCriteria.SubExpressions.Add(Filter.AnyOf("Site", siteIDs));
            if (controllerIDs.Any())
                permissionCriteria.SubExpressions.Add(Filter.AnyOf("Controller", controllerIDs));
            if (lanModuleIDs.Any())
                permissionCriteria.SubExpressions.Add(Filter.AnyOf("LANModule", lanModuleIDs));

            // With no applicable selections the criteria fall back to the initial grid criteria,
            // which drops any earlier permission filter.
            if (!permissionCriteria.SubExpressions.Any())
            {
                DisplayThemePageParams.Criteria = InitialGridCriteria;
                return;
            }

            // The permission OR is AND-ed with the initial criteria, so the tree selection can
            // only narrow the base list.
            if (InitialGridCriteria != null)
                DisplayThemePageParams.Criteria = Filter.And(InitialGridCriteria, permissionCriteria);
            else
                DisplayThemePageParams.Criteria = permissionCriteria;
        }

        /// <summary>
        /// Event which renders progress from the display hints to the grid
        /// </summary>
        /// <param name="p_Sender"></param>
        /// <param name="p_Args"></param>
        private void grd_CustomDrawCell(object p_Sender, RowCellCustomDrawEventArgs p_Args)
        {
            // Rows with negative handles, such as group rows, are not drawn on.
            if (p_Args.RowHandle < 0)
                return;
            // Only columns whose tag is GridColumnOptions with AllowCustomColors set get a
            // progress fill. The same check gates GetCellAppearance.
            if (!(p_Args.Column.Tag is GridColumnOptions) || !((GridColumnOptions)p_Args.Column.Tag).AllowCustomColors)
                return;
            var row = Grid.GetRow(p_Args.RowHandle) as IProvideDisplayHint;
            if (row != null)
            {
                var hint = row.DisplayHint(p_Args.Column.FieldName);
                if (hint == null)
                    return;

                // Render progress background when we've got progress
                if (hint.PercentComplete > 0)
                {
                    // The cell bounds are shrunk by 2 pixels on each side and then filled to a
                    // width proportional to PercentComplete. For a cell 104 pixels wide the inner
                    // rectangle is 100 wide, so 37 percent fills 37 pixels from the left.
                    var rowSize = p_Args.Bounds;
                    rowSize.Inflate(-2, -2);
                    // The fill colour is the most vibrant form of the cell's foreground colour.
                    p_Args.Cache.FillRectangle(new SolidBrush(RowColors.GetMostVibrantColor(p_Args.Appearance.ForeColor)), rowSize.X, rowSize.Y, rowSize.Width * hint.PercentComplete / 100, rowSize.Height);
                }
            }
        }

        /// <summary>
        /// Gets the appearance to apply to specific cells
        /// </summary>
        /// <param name="p_Args"></param>
        /// <returns></returns>
        protected override ActionListControl.RowStyleInfo GetCellAppearance(RowCellStyleEventArgs p_Args)
        {
            // Returns null, which leaves the default look, for negative handles, for columns
            // without AllowCustomColors, for rows without a display hint, and for hint intensities
            // that have no status colour.
            if (p_Args.RowHandle < 0)
                return null;

            if (!(p_Args.Column.Tag is GridColumnOptions) || !((GridColumnOptions)p_Args.Column.Tag).AllowCustomColors)
                return null;
            var row = Grid.GetRow(p_Args.RowHandle) as IProvideDisplayHint;
            var hint = row != null ? row.DisplayHint(p_Args.Column.FieldName) : null;
            if (hint == null)
                return null;

            // The status colour is chosen from the hint's intensity and the cell's current
            // foreground colour.
            var disp = RowColors.GetStatusColor(hint.Intensity, p_Args.Appearance.ForeColor);
            if (disp == null)
                return null;

            // Selected rows and rows showing progress get a background with alpha 120; every other
            // row gets an opaque background at alpha 255.
            var translucent = Grid.IsRowSelected(p_Args.RowHandle) || hint.PercentComplete > 0;

            ActionListControl.RowStyleInfo appearance = new ActionListControl.RowStyleInfo { RowAppearanceType = ActionListControl.RowAppearanceType.Cell, BackColour = System.Drawing.Color.FromArgb(translucent ? 120 : 255, disp.Value) };

            return appearance;
        }

        /// <summary>
        /// Get the color to use in row style
        /// </summary>
        /// <param name="p_Args"></param>
        /// <returns></returns>
        protected override ActionListControl.RowStyleInfo GetRowAppearance(RowStyleEventArgs p_Args)
        {
            // Rows with negative handles keep the default style.
            if (p_Args.RowHandle < 0)
                return null;

            bool IsSelected = Grid.IsRowSelected(p_Args.RowHandle);
            object row = Grid.GetRow(p_Args.RowHandle);

            // The checks below run in sequence, and each match overwrites the previous one, so the
            // last applicable rule wins: unlicensed beats warnings, and warnings beat the
            // premonition style. An ordinary row gets an empty RowStyleInfo rather than null.
            ActionListControl.RowStyleInfo appearance = new ActionListControl.RowStyleInfo();

            var entity = row as Entity;

            // Premonition entities are drawn with the skin's disabled colours.
            if (entity != null && entity.IsPremonition)
            {
                var skin = CommonSkins.GetSkin(LookAndFeel);
                appearance.RowAppearanceType = ActionListControl.RowAppearanceType.DisabledRow;
                appearance.BackColour = skin.Colors.GetColor(CommonColors.DisabledControl);
                appearance.ForeColour = skin.Colors.GetColor(CommonColors.DisabledText);
            }

            if (entity != null && entity.HasWarnings)
            {
                appearance.RowAppearanceType = ActionListControl.RowAppearanceType.BoldRow;
                appearance.BackColour = RowColors.GetWarningBackColor(IsSelected);
                appearance.ForeColour = RowColors.GetWarningForeColor(IsSelected);
            }

            // A control module takes the warning style when its controller has warnings in the
            // navigation state, even if the module itself has none.
            if (row is ControlModule ctlModule && NavigationState.HasInstance && NavigationState.Instance.ControllerHasWarnings((Controller)ctlModule.Controller))
            {
                appearance.RowAppearanceType = ActionListControl.RowAppearanceType.BoldRow;
                appearance.BackColour = RowColors.GetWarningBackColor(IsSelected);
                appearance.ForeColour = RowColors.GetWarningForeColor(IsSelected);
            }
            if (row is Controller controller && NavigationState.HasInstance && NavigationState.Instance.ControllerHasWarnings(controller))
            {
                appearance.RowAppearanceType = ActionListControl.RowAppearanceType.BoldRow;
                appearance.BackColour = RowColors.GetWarningBackColor(IsSelected);
                appearance.ForeColour = RowColors.GetWarningForeColor(IsSelected);
            }

            // The unlicensed rules set only the back colour, so a fore colour from an earlier
            // warning or premonition match is kept.
            if (entity != null && entity.IsUnlicensed)
            {
                appearance.RowAppearanceType = ActionListControl.RowAppearanceType.Row;
                appearance.BackColour = RowColors.GetUnlicensedBackColor(IsSelected);
            }

            // An integrated device endpoint counts as unlicensed only when its device type is one
            // of the licensable types.
            if (row is IntegratedDeviceEndpoint && IntegratedDeviceEndpoint.LicensableDeviceTypes.Contains(((IntegratedDeviceEndpoint)row).DeviceType) && ((IntegratedDeviceEndpoint)row).IsUnlicensed)
            {
                appearance.RowAppearanceType = ActionListControl.RowAppearanceType.Row;
                appearance.BackColour = RowColors.GetUnlicensedBackColor(IsSelected);
            }

            return appearance;
        }

        /// <summary>
        /// Applies the permissions of the assigned type to the toolbar and menu items
        /// </summary>
        /// <param name="p_Source"></param>
        public override void ApplyItemPermissions(App.Grid.ListQuery p_Source)
        {
            // The base method runs first. Nothing further is set when the query has no type.
            base.ApplyItemPermissions(p_Source);
            if (p_Source.Type == null)
                return;

            // The add-new buttons are rebuilt before the item permissions below are applied.
            SetupAddNewMenuItems(p_Source.Type);

            // Each can-flag is true only when the type has registry info and the matching
            // ModifyItemEnum flag is absent from CanModifyItem, so a type with no info disables
            // all five item actions. Duplicate also needs the duplicate feature permission.
            var info = EntityInfo.Registry.GetTypeInfo(p_Source.Type);
            bool canEdit = info != null && !info.CanModifyItem.HasFlag(ModifyItemEnum.Edit);
            bool canDuplicate = info != null && !info.CanModifyItem.HasFlag(ModifyItemEnum.Duplicate) && ClientContext.ClientSession.Permissions.IsFeaturePermitted(p => p.CanDuplicateEntities);
            bool canDelete = info != null && !info.CanModifyItem.HasFlag(ModifyItemEnum.Delete);
            bool canPrint = info != null && !info.CanModifyItem.HasFlag(ModifyItemEnum.Print);
            bool canExport = info != null && !info.CanModifyItem.HasFlag(ModifyItemEnum.Export);
            // Creating a filter needs both create and edit rights on DBObjectFilter, whatever type
            // is listed.
            bool canCreateFilter = ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(DBObjectFilter)).Create && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(DBObjectFilter)).Edit;
            // The Columns menu and its three buttons share a single feature permission.
            bool canModifyColumns = ClientContext.ClientSession.Permissions.IsFeaturePermitted(p => p.CanModifyListColumns);

            DuplicateItem.Visibility = canDuplicate ? BarItemVisibility.Always : BarItemVisibility.Never;
            DuplicateItem.Enabled = canDuplicate;

            EditItem.Visibility = canEdit ? BarItemVisibility.Always : BarItemVisibility.Never;
            EditItem.Enabled = canEdit;

            DeleteItem.Visibility = canDelete ? BarItemVisibility.Always : BarItemVisibility.Never;
            DeleteItem.Enabled = canDelete;

            OpenItem.Visibility = canEdit ? BarItemVisibility.Always : BarItemVisibility.Never;
            OpenItem.Enabled = canEdit;

            PrintOrExportItem.Visibility = canPrint ? BarItemVisibility.Always : BarItemVisibility.Never;
            PrintOrExportItem.Enabled = canPrint;

            ExportItem.Visibility = canExport ? BarItemVisibility.Always : BarItemVisibility.Never;
            ExportItem.Enabled = canExport;

            CreateFilterItem.Visibility = canCreateFilter ? BarItemVisibility.Always : BarItemVisibility.Never;
            CreateFilterItem.Enabled = canCreateFilter;

            ColumnsMenu.Visibility = canModifyColumns ? BarItemVisibility.Always : BarItemVisibility.Never;
            ColumnsMenu.Enabled = canModifyColumns;

            btnShowColumnChooser.Enabled = canModifyColumns;
            btnResetColumns.Enabled = canModifyColumns;
            btnAutoFitColumns.Enabled = canModifyColumns;

            // Static commands are added after the built-in buttons. The tools bar is then hidden
            // if none of its links is visible.
            SetupToolbarCommands(p_Source.Type);

            if (ToolsBar.VisibleLinks.Count == 0)
                ToolsBar.Visible = false;
        }

        /// <summary>
        /// Setup buttons to show if we need more than one new type
        /// </summary>
        /// <param name="p_EditorType"></param>
        private void SetupAddNewMenuItems(Type p_EditorType)
        {
            // Each tuple holds a caption, an image (SvgImage, Image or null) and a tag that
            // btnAddNewType_Clicked later reads, either a Type or a DeviceCreationRequest.
            List<(string, object, object)> buttonsDef = new List<(string, object, object)>();

            // Integrated device types get one entry per plugin and concrete type; all others get
            // one entry per editable concrete type. A failure is logged and leaves the list empty,
            // which hides both add buttons.
            try
            {
                //Construct our buttons to be shown
                if (typeof(IntegratedDevice).IsAssignableFrom(p_EditorType))
                    buttonsDef = GetAddablePluginTypes(p_EditorType);
                else
                    buttonsDef = GetAddableNonPluginTypes(p_EditorType);
            }
            catch (Exception ex)
            {
                IXLAVO.Logging.Log.WriteException(LogLevel.Severe, ex, "Exception thrown generating Add New Buttons");
            }

            // Exactly one entry shows the plain Add New button, two or more show the drop-down
            // instead, and zero hides both.
            AddNewItem.Visibility = buttonsDef.Count == 1 ? BarItemVisibility.Always : BarItemVisibility.Never;
            AddNewItem.Enabled = buttonsDef.Count == 1;
            AddNewChildMenu.Visibility = buttonsDef.Count > 1 ? BarItemVisibility.Always : BarItemVisibility.Never;
            AddNewChildMenu.Enabled = buttonsDef.Count > 1;

            //Nothing to handle, we cannot add new items here
            if (!buttonsDef.Any())
                return;

            //If we only have one button, then set the proper information on it
            if (buttonsDef.Count == 1)
            {
                // The single entry's tag goes on the plain button, so a click adds that exact type
                // or plugin device.
                AddNewItem.Tag = buttonsDef.First().Item3;
                return;
            }

            //We have multiple buttons, populate the dropdown with an entry for each type
            foreach (var oldItem in AddNewChildMenu.ItemLinks.Cast<BarItemLink>().Select(l => l.Item).ToList())
            {
                // Old drop-down items are unhooked and removed from the bar manager before new
                // ones are made, so repeated calls do not pile up items or click handlers.
                oldItem.ItemClick -= btnAddNewType_Clicked;
                barManager.Items.Remove(oldItem);
            }
            AddNewChildMenu.ItemLinks.Clear();
            // An entry whose image is neither an SvgImage nor an Image, including null, falls back
            // to the plus icon.
            foreach (var def in buttonsDef)
            {
                // Create our new button
                var button = new BarButtonItem(this.barManager, def.Item1);

                //Setup image
                if (def.Item2 is SvgImage svgImg)//Load from SVG
                    button.ImageOptions.SvgImage = svgImg;
                else if (def.Item2 is Image img)//Load from Image
                    button.ImageOptions.Image = img;
                else//Icon cannot be loaded, use fallback
                    button.ImageOptions.SvgImage = ImageResources.Icon_Plus;

                //Configure button handler and tag
                button.Tag = def.Item3;
                // All drop-down items share one click handler, which picks the action from the
                // item's tag.
                button.ItemClick += btnAddNewType_Clicked;

                //Add it to our add new menu
                AddNewChildMenu.ItemLinks.Add(button);
            }
        }

        /// <summary>
        /// Get a list of types as their new name, icon and type.
        /// </summary>
        /// <param name="p_Type"></param>
        private List<(string, object, object)> GetAddableNonPluginTypes(Type p_Type)
        {
            // Types without registry info are skipped. The caption uses the registry display name,
            // and the image is the SVG icon when present, else the small bitmap, which may itself
            // be null.
            var result = new List<(string, object, object)>();

            //Generate the list
            foreach (var t in GetAddableTypes(p_Type))
            {
                //Get type name, description and icon
                var s = EntityInfo.Registry.GetTypeInfo(t);
                if (s != null)
                {
                    //Get caption + icon
                    var caption = TS.TranslateFS("Add New {0}", s?.DisplayName ?? t.Name);

                    object img = s.IconSvg;

                    //No svg defined, use bitmap
                    if (img == null)
                        img = s.SmallIconImage;

                    result.Add((caption, img, t));
                }
            }

            return result;
        }

        /// <summary>
        /// Get a list of plugin device types as their new name, icon and creation request.
        /// </summary>
        /// <param name="p_Type"></param>
        private List<(string, object, object)> GetAddablePluginTypes(Type p_Type)
        {
            // Builds the cross product of addable types and plugins. A type is kept only if it has
            // registry info and a TypeId attribute whose value is an IntegratedDeviceType. One
            // entry is then added for each plugin that can create that device type, so two such
            // types and three plugins that can each create both give six entries.
            var result = new List<(string, object, object)>();

            //Get raw types
            var types = GetAddableTypes(p_Type);
            //Get all plugin descriptions
            var plugins = IXLAVO.Integriti.Integration.Client.Util.GetAddablePluginDescriptions();

            //Generate the list
            foreach (var t in types)
            {
                //Get type name, description and icon
                var s = EntityInfo.Registry.GetTypeInfo(t);
                if (s == null)
                    continue;

                //Ensure this type object has attributes defined properly
                var val = AttributeHelper.GetFirstCustomAttribute<TypeIdAttribute>(t, false)?.Value;
                if (!(val is IntegratedDeviceType deviceType))
                    continue;

                //Create a new entry for each plugin
                foreach (var pd in plugins)
                {
                    // The plugin description is cast to IIntegrationSummary to look up its logo.
                    var clientInterface = pd as IIntegrationSummary;

                    //Ensure this type can be added to the device type
                    if (!IXLAVO.Integriti.Integration.Client.Util.CanPluginCreateDeviceType(pd, deviceType))
                        continue;

                    //Get plugin name
                    var pluginName = IntegrationHelper.GetPluginName(pd);

                    //Get caption + icon
                    var caption = TS.TranslateFS("Add New {0} {1}", pluginName, s?.DisplayName ?? t.Name);

                    // The image falls back from the plugin's logo to the type's SVG icon and then
                    // to its small bitmap.
                    object img = ActionHelpers.GetCompanyLogo(clientInterface);
                    if (img == null)
                    {
                        img = s.IconSvg;
                        if (img == null)
                            img = s.SmallIconImage;
                    }

                    if (img is Image caption_img)
                    {
                        // Bitmaps larger than 16 pixels in either direction are redrawn at exactly
                        // 16 by 16, so a 32 by 24 logo is squeezed without keeping its aspect
                        // ratio. SVG images are left as they are.
                        if (caption_img.Width > 16 || caption_img.Height > 16)//Automatically scale it down to 16x16
                            img = new Bitmap(caption_img, new Size(16, 16));
                    }

                    //Add a definition for the device type
                    result.Add((caption, img, new ActionHelpers.DeviceCreationRequest(t, pd)));
                }
            }

            return result;
        }

        /// <summary>
        /// Gets all editable concrete types for the specified type
        /// </summary>
        /// <param name="p_Type"></param>
        /// <returns></returns>
        private List<Type> GetAddableTypes(Type p_Type)
        {
            //Only handle concrete types
            if (!p_Type.IsAbstract)
                return ActionHelpers.IsEntityEditable(p_Type) ? new List<Type> { p_Type } : new List<Type>();

            //Add any concrete types to the list
            var types = new List<Type>();
            // For an abstract type, every non-abstract derived type that is editable is collected,
            // and the abstract type itself is never returned.
            foreach (var type in ReflectionHelper.GetDerivedTypes(p_Type).Where(c => !c.IsAbstract))
            {
                if (ActionHelpers.IsEntityEditable(type))
                    types.Add(type);
            }

            return types;
        }

        /// <summary>
        /// Rebuilds the command buttons on the tools bar for the specified type
        /// </summary>
        /// <param name="p_Type"></param>
        private void SetupToolbarCommands(Type p_Type)
        {
            // Updates are batched between BeginUpdate and EndUpdate. EndUpdate sits in finally, so
            // the bar manager is unlocked even if building a command throws.
            barManager.BeginUpdate();
            try
            {
                // Buttons from the previous call are unhooked and removed first, so switching
                // types replaces the commands instead of adding to them.
                foreach (var item in m_ToolbarCommandItems)
                {
                    item.ItemClick -= CommandItem_Click;
                    barManager.Items.Remove(item);
                }
                m_ToolbarCommandItems.Clear();

                bool beginGroup = true;
                foreach (var command in EntityInfo.Registry.GetStaticCommands(p_Type))
                {
                    // A command's predicate is evaluated with null because no item is targeted,
                    // and commands it rejects are left out.
                    if (command.CanExecutePredicate != null && !command.CanExecutePredicate(null))
                        continue;

                    var button = new BarButtonItem(barManager, command.Caption);
                    button.Tag = command.Command;
                    button.ItemClick += CommandItem_Click;
                    button.ImageOptions.Image = command.Icon;
                    button.ImageOptions.SvgImage = command.IconSvg;
                    button.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.None;
                    button.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                    // Only the first command button begins a group, which separates the commands
                    // from the built-in tools.
                    ToolsBar.ItemLinks.Add(button, beginGroup);
                    m_ToolbarCommandItems.Add(button);
                    beginGroup = false;
                }
            }
            finally
            {
                barManager.EndUpdate();
            }
        }

        private void grd_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the focused row and F5 reloads. Delete and Ctrl+D act only while their
            // toolbar buttons are enabled.
            if (e.KeyData == Keys.Enter)
            {
                ClientMetadataHolder.Instance.ShowObject(Grid.GetFocusedRow());
                return;
            }
            if (e.KeyData == Keys.F5)
            {
                ReloadData();
                return;
            }
            if (e.KeyData == Keys.Delete)
            {
                // The Delete key follows the same permission as the toolbar button.
                if (DeleteItem.Enabled)
                    btnDelete_Clicked(null, null);
                return;
            }
            // With null arguments the tag is null, so the handler falls through to adding an item
            // of the assigned type, even when the menu offers several types.
            if (e.KeyData == (Keys.N | Keys.Control))
            {
                btnAddNewType_Clicked(null, null);
                return;
            }
            if (e.KeyData == (Keys.D | Keys.Control) && DuplicateItem.Enabled)
                btnDuplicate_Clicked(null, null);
        }

        private void grd_DoubleClick(object sender, EventArgs e)
        {
            // The mouse position is converted to grid coordinates for hit testing. Only data rows
            // open an object, not headers or group rows.
            var point = Grid.GridControl.PointToClient(Control.MousePosition);
            GridHitInfo hitInfo = Grid.CalcHitInfo(point);
            if (hitInfo.RowHandle >= 0)
                ClientMetadataHolder.Instance.ShowObject(Grid.GetRow(hitInfo.RowHandle));
        }

        /// <summary>
        /// Add New
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddNewType_Clicked(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The tag is null for keyboard calls, which pass no event arguments.
                var tag = e?.Item?.Tag;

                //We have a plain entity type
                if (tag is Type t)
                {
                    // A Type tag opens a new item of that type.
                    ClientMetadataHolder.Instance.OpenEntityList(t, true);
                    return;
                }

                //We must be a plugin type
                if (tag is ActionHelpers.DeviceCreationRequest request)
                {
                    // A DeviceCreationRequest tag creates and saves a device for its plugin.
                    ActionHelpers.SaveIntegratedDevice(request, null, true);
                    return;
                }

                // Without a recognised tag, a new item of the assigned type is opened.
                ClientMetadataHolder.Instance.OpenEntityList(AssignedType, true);
            }
            catch (Exception ex)
            {
                // Any failure is reported in a message box rather than rethrown.
                MessageBox.Show(TS.TranslateFS("Could not create new entity:\r\n{0}", ex.Message), TS.Translate("Error creating entity"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnEdit_Clicked(object sender, ItemClickEventArgs e)
        {
            // With several rows selected, only objects sharing one runtime type are edited
            // together: the focused row's type, or the first selected object's type if no selected
            // object has the focused type. For example, when focused on a door with three doors
            // and two areas selected, the three doors are edited.
            if (Grid.SelectedRowsCount > 1)
            {
                var item = Grid.GetFocusedRow();
                var selected = GetFocusedObjects<DBObject>();
                var type = item.GetType();
                if (!selected.Any(o => o.GetType() == type))
                {
                    type = ((object)(selected.First())).GetType();
                }
                var editItems = selected.Where(o => o.GetType() == type);
                // List entities go to the list multi-edit form and all others to the general one.
                if (typeof(IListEntity).IsAssignableFrom(type))
                    MultiSelectListEditForm.ShowForLists(editItems.Cast<IListEntity>());
                else
                    MultiSelectEditForm.EditObjects(editItems);
            }
            else
            {
                // With at most one row selected, the focused row is reached through the navigator,
                // which loads it as the current item.
                Navigation.NavigateToRow(Grid.GetDataSourceRowIndex(Grid.FocusedRowHandle));
            }
        }

        private void btnDuplicate_Clicked(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Only DBObject rows can be duplicated; other rows and failed clones do nothing.
                var row = Grid.GetRow(Grid.FocusedRowHandle) as DBObject;
                if (row == null)
                    return;
                var dup = row.Clone();
                if (dup == null)
                    return;
                // A controller entity's clone gets an identity looked up through the data services
                // with its controller's ID cast to a 16-bit key. A global entity's clone has its
                // number reset to 0.
                if (dup is IControllerEntity && ((IControllerEntity)dup).Controller != null)
                    dup.SetIdentity(ClientContext.ClientSession.DataServices.GetObjectByKey((ushort)((IControllerEntity)dup).Controller.ID, dup.GetType()));
                else if (dup is GlobalEntity)
                    ((GlobalEntity)dup).Number = 0;

                // Custom field values whose definition is flagged ClearOnDuplicate are dropped.
                // Values whose definition is not found in the cache are kept.
                if (dup is IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.ICustomFieldProvidor customFieldProvidor)
                {
                    customFieldProvidor.CustomFieldValues.RemoveAll(val =>
                    {
                        var customFieldDefinition = DBObjectTypeInfo.GetCachedCustomFieldDefinition(val.FieldDefinitionID);
                        return customFieldDefinition is object && customFieldDefinition.ClearOnDuplicate;
                    });
                }

                // The clone is opened in an editor; nothing is saved here.
                ClientMetadataHolder.Instance.OpenEntityEditor(dup, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(TS.TranslateFS("Could not create duplicate entity:\r\n{0}", ex.Message), TS.Translate("Error duplicating entity"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnShowColumnChooser_Clicked(object sender, ItemClickEventArgs e)
        {
            // Opens the column chooser at the mouse position.
            Grid.ColumnsCustomization(MousePosition);
        }

        private void btnResetColumns_Clicked(object sender, ItemClickEventArgs e)
        {
            // Resets the layout and then reapplies it. The auto-fit button runs only the second
            // step.
            ResetLayout();
            ApplyLayout();
        }

        private void btnAutoFitColumns_Clicked(object sender, ItemClickEventArgs e)
        {
            ApplyLayout();
        }

        private void btnPrint_Clicked(object sender, ItemClickEventArgs e)
        {
            // The title uses the display name of the page parameters' entity type. The grid and
            // the current look and feel are passed with it to ActionHelpers.ResetGridView.
            var typeInfo = DBObjectTypeInfo.Get(DisplayThemePageParams.EntityType);
            string title = TS.TranslateFS("DorteVio Integriti {0} Listing", typeInfo.DisplayName);

            ActionHelpers.ResetGridView(Grid.GridControl, LookAndFeel.ActiveLookAndFeel, title);
        }

        private void btnDelete_Clicked(object sender, ItemClickEventArgs e)
        {
            DeleteSelectedRows();
        }

        /// <summary>
        /// Deletes the selected rows after confirmation from the user
        /// </summary>
        private void DeleteSelectedRows()
        {
            try
            {
                // Nothing happens when no objects are selected.
                var selected = GetFocusedObjects();
                if (selected.Count == 0)
                    return;

                var toDelete = new List<object>();
                // Each selected controller needs its own confirmation, and declining one only
                // leaves it out. For example, with two controllers and three doors selected and
                // one controller declined, the final prompt counts 4 items.
                foreach (var item in selected)
                {
                    if (!(item is Controller) || DialogResult.Yes == MessageBox.Show(ParentForm, TS.TranslateFS("You are about to delete Controller {0}. Proceed?", ((Controller)item).Name), TS.Translate("Confirm Deletion"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        toDelete.Add(item);
                }

                // A second prompt confirms the whole batch. If every selected object was declined,
                // no prompt appears and nothing is deleted.
                if (toDelete.Count == 0 || DialogResult.Yes != MessageBox.Show(ParentForm, TS.TranslateFS("You are about to permanently delete {0} item(s). All references to these item(s) will be set to null prior to deletion. Proceed?", toDelete.Count), TS.Translate("Confirm Deletion"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    return;

                // The delete runs under a wait form, and the list is reloaded only after the
                // delete succeeds.
                using (new WaitFormScope(ParentForm, TS.Translate("Deleting items, please wait"), ""))
                {
                    ClientContext.ClientSession.DataServices.DeleteObjects(toDelete);
                }
                ReloadData();
            }
            catch (SecurityException ex)
            {
                // Security errors show their own message. Any other error shows general advice and
                // is logged as a warning.
                MessageBox.Show(ParentForm, TS.TranslateFS("Unable to complete delete request:\r\n{0}", ex.Message), TS.Translate("Error Deleting Items"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ParentForm, TS.Translate("Unable to delete the selected items\r\nTry removing any references these entities may contain, and try again."), TS.Translate("Error Deleting Items"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.WriteException(LogLevel.Warning, ex, "An error occured while deleting items");
            }
        }

        private void btnOpenItem_Clicked(object sender, ItemClickEventArgs e)
        {
            // Opens the focused row the same way as the Enter key.
            ClientMetadataHolder.Instance.ShowObject(Grid.GetFocusedRow());
        }

        private void m_PauseLiveRefreshButton_Click(object sender, ItemClickEventArgs e)
        {
            // The toggle goes through the property, so it does nothing when there are no page
            // parameters.
            LiveRefreshPaused = !LiveRefreshPaused;
        }

        #region Event Handlers

        /// <summary>
        /// Launches the designer to allow the user to modify the current theme
        /// </summary>
        /// <param name="p_Sender"></param>
        /// <param name="p_Args"></param>
        private void btnEditCurrentDisplayTheme_Click(object p_Sender, ItemClickEventArgs p_Args)
        {
            // Opens the active display theme for editing, found by its type and identity.
            ClientMetadataHolder.Instance.EditEntityItem(ActiveDisplayTheme.GetType(), ORMUtilities.GetEntityIdentity(ActiveDisplayTheme), false);
        }

        #endregion Event Handlers

        /// <summary>
        /// Pauses or resumes live refresh and updates the live refresh button
        /// </summary>
        /// <param name="p_Paused"></param>
        private void SetLiveRefreshPaused(bool p_Paused)
        {
            // The early return skips rewriting the hint and icon when the state already matches.
            // The button shows the play icon while paused and the pause icon while running, and
            // the state is stored in the page parameters, where the getter reads it.
            if (DisplayThemePageParams == null || DisplayThemePageParams.LiveRefreshPaused == p_Paused)
                return;

            LiveRefreshItem.Hint = TS.TranslateFS("Live Refresh is {0}.\r\nPress to {1} live refresh.", p_Paused ? TS.Translate("Paused") : TS.Translate("Enabled"), p_Paused ? TS.Translate("enable") : TS.Translate("pause"));
            LiveRefreshItem.ImageOptions.Image = (Image)(p_Paused ? ImageResources.DBEdit_Play_16x16 : ImageResources.DBEdit_Pause_16x16);
            DisplayThemePageParams.LiveRefreshPaused = p_Paused;
        }

        private void Grid_MouseUp(object sender, MouseEventArgs e)
        {
            GridHitInfo hitInfo = Grid.CalcHitInfo(e.Location);
            // The context menu appears only for a right-click released over a data cell, and it
            // opens at the screen position of the mouse.
            if (e.Button != MouseButtons.Right || !hitInfo.InRowCell || hitInfo.RowHandle < 0)
                return;

            contextMenu.ShowPopup(Control.MousePosition);
        }

        /// <summary>
        /// Rebuilds the command items of the context menu for the focused object
        /// </summary>
        private void contextMenu_BeforePopup(object sender, CancelEventArgs e)
        {
            // The focused object is read before rebuilding; when it is not a DBObject, null is
            // passed to the registry.
            object focused = FocusedObject;
            barManager.BeginUpdate();
            try
            {
                // Buttons from the previous popup are unhooked and removed, so each popup shows
                // only the commands for the current object.
                foreach (var item in m_ContextMenuItems)
                {
                    item.ItemClick -= CommandItem_Click;
                    barManager.Items.Remove(item);
                }
                m_ContextMenuItems.Clear();

                foreach (var command in EntityInfo.Registry.GetInstanceCommands(focused as DBObject))
                {
                    var button = new BarButtonItem(barManager, command.Caption);
                    button.Tag = command.Command;
                    button.ItemClick += CommandItem_Click;
                    button.ImageOptions.Image = command.Icon;
                    button.ImageOptions.SvgImage = command.IconSvg;
                    button.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.None;
                    m_ContextMenuItems.Add(button);
                    // Each command may start a new group in the menu.
                    contextMenu.AddItem(button).BeginGroup = command.BeginsGroup;
                }
            }
            finally
            {
                barManager.EndUpdate();
            }
        }

        /// <summary>
        /// Issues the command attached to the clicked item
        /// </summary>
        private void CommandItem_Click(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Items without an EntityTarget tag do nothing.
                var command = e.Item.Tag as EntityTarget;
                if (command == null)
                    return;

                // The command receives both the focused row and all selected DBObjects, so it can
                // act on one object or many.
                var focused = Grid.GetFocusedRow();
                var selected = GetFocusedObjects<DBObject>();
                ActionHelpers.DispatchCommand(command, focused, selected);
            }
            catch (SecurityException ex)
            {
                // Only SecurityException is caught here; other exceptions propagate.
                MessageBox.Show(ex.Message, TS.Translate("Cannot issue control action"));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Removes the handler from the navigation state's event. Otherwise the event would
            // keep a reference to this disposed control and keep calling OnTreeRefreshed.
            if (NavigationState.HasInstance)
                NavigationState.Instance.TreeRefreshed -= OnTreeRefreshed;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void btnExport_Clicked(object sender, ItemClickEventArgs e)
        {
            // Exports the selected objects as DBObjects.
            EntityTransfer.ExportEntityList(GetFocusedObjects().Cast<DBObject>());
        }

        /// <summary>
        /// Creates a new filter from the current grid filter and list criteria
        /// </summary>
        private void btnCreateFilter_Clicked(object sender, ItemClickEventArgs e)
        {
            // The criteria visitor for the assigned type turns the grid's active filter into a
            // FilterExpression. Without an active filter, gridFilter is null.
            var converter = new App.Grid.CriteriaFilterVisitor();
            converter.EntityType = AssignedType;
            converter.Criteria = new QParams(AssignedType);
            var gridFilter = Grid.ActiveFilterCriteria?.Accept<object>(converter) as FilterExpression;

            var filter = new DBObjectFilter();
            filter.TargetType = AssignedType;
            // The new filter combines the grid filter and the list's FilterExpression with AND, is
            // named after the type, and is opened unsaved in an editor.
            filter.FilterExpression = Filter.And(gridFilter, FilterExpression);
            filter.Name = TS.TranslateFS("{0} Filter", AssignedType.Name);
            ClientMetadataHolder.Instance.OpenEntityEditor(filter, true);
        }

        #region EntityNavigator

        public int CurrentIndex
        {
            get
            {
                return m_CurrentIndex;
            }

            set
            {
                // Only the upper end is capped: with 5 rows a value of 9 becomes 4, and with no
                // rows any value becomes -1.
                value = Math.Min(value, RowCount - 1);

                m_CurrentIndex = value;

                // The data source index is turned into a row handle, which is then focused and
                // made the only selected row. No navigator events are raised here.
                var newSelectedRow = Grid.GetRowHandle(value);

                Grid.FocusedRowHandle = newSelectedRow;
                Grid.ClearSelection();
                Grid.SelectRow(newSelectedRow);
            }
        }

        public object CurrentItem
        {
            get
            {
                return m_CurrentItem;
            }
        }

        public void AddNewEntity(Type p_Type)
        {
            // A cancelled SelectionChanging stops the add. The events fire only after
            // CreateNewItem has made a new current item, and CurrentIndex is left as it was.
            if (RaiseSelectionChanging())
                return;
            if (!CreateNewItem(p_Type))
                return;
            RaiseStateChanged();
            RaiseCurrentItemChanged();
        }

        public void SetCurrentItem(object p_Item)
        {
            // Sets the item without raising SelectionChanging, so the change cannot be vetoed,
            // then raises both events.
            m_CurrentItem = p_Item;
            RaiseStateChanged();
            RaiseCurrentItemChanged();
        }

        public void ReloadCurrentRow()
        {
            // Navigates again to the stored index, which reloads that row's object as the current
            // item.
            NavigateToRow(CurrentIndex);
        }

        public void SetCurrentItemByIdentity(Type p_Type, object p_Identity)
        {
            if (RaiseSelectionChanging())
                return;

            // When the object no longer exists, the user is offered the chance to recreate it. The
            // events are raised only through SetCurrentItem, once recreation succeeds.
            m_CurrentItem = ClientContext.ClientSession.DataServices.GetObject(p_Type, p_Identity);
            if (m_CurrentItem == null)
            {
                RecreateDeletedItem(p_Type, p_Identity);
                return;
            }

            ORMUtilities.AcceptEntityChanges(m_CurrentItem);

            // The row selection follows the item only if the item is in the current page
            // parameters; otherwise the selection stays where it was.
            if (DisplayThemePageParams != null)
            {
                var index = DisplayThemePageParams.IndexOf(ORMUtilities.GetEntityIdentity(m_CurrentItem));
                if (index >= 0)
                    CurrentIndex = index;
            }

            RaiseStateChanged();
            RaiseCurrentItemChanged();
        }

        /// <summary>
        /// Offers to recreate an item that no longer exists
        /// </summary>
        /// <param name="p_Type"></param>
        /// <param name="p_Identity"></param>
        private void RecreateDeletedItem(Type p_Type, object p_Identity)
        {
            // Nothing is created unless the user answers Yes.
            if (XtraMessageBox.Show(TS.Translate("Item does not exist: Would you like to recreate it?"), TS.Translate("Item Does Not Exist"), MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            DBObject item;
            if (typeof(Entity).IsAssignableFrom(p_Type))
            {
                // A controller entity is rebuilt with the controller from the deleted-entity
                // record. If none is found, the user picks a native or third-party controller,
                // chosen by a check on the controller ID taken from the identity's natural key,
                // and cancelling the pick aborts.
                if (typeof(IControllerEntity).IsAssignableFrom(p_Type))
                {
                    ControllerBase controller = ClientContext.ClientSession.DataServices.GetObjectById<DeletedEntity>(p_Identity)?.Controller;
                    if (controller == null)
                    {
                        XtraMessageBox.Show(TS.Translate("A Controller could not be found for the deleted Entity, please choose a Controller to associate with this Entity"), TS.Translate("Controller For Entity Not Found"), MessageBoxButtons.OK);
                        var controllerType = ControllerBase.IsControllerIntegritiController((int)NaturalKey.GetPartitionOrControllerID((long)p_Identity)) ? typeof(Controller) : typeof(IXLAVO.Integriti.DbObjects.Controllers.ThirdPartyController);
                        controller = FindEntityForm.SelectObject(controllerType, null, FindEntityForm.CategoryLoadMode.Combined, null, 0) as ControllerBase;
                        if (controller == null)
                            return;
                    }
                    // The identity is cast to long on this path, so entity identities passed here
                    // must be boxed longs.
                    item = EntityManager.CreateInstance((long)p_Identity, controller.ControllerType);
                    (item as IControllerEntity).Controller = controller;
                }
                else
                    item = EntityManager.CreateInstance((long)p_Identity);
            }
            else if (typeof(DBObject).IsAssignableFrom(p_Type))
            {
                // Other DBObject types are created with their parameterless constructor and given
                // the old identity. Types outside DBObject throw.
                item = Activator.CreateInstance(p_Type) as DBObject;
                item.SetIdentity(p_Identity);
            }
            else
                throw new Exception(TS.Translate("Unable to edit item: Unable to recreate deleted item."));

            // Site-aware objects are placed in the site focused in the navigation tree. The item
            // then becomes current through SetCurrentItem, which raises the events.
            if (item is AbstractIntegritiObject integritiObject)
                integritiObject.Site = NavigationState.Instance.FocussedSite;

            SetCurrentItem(item);
        }

        public void NavigateToRow(int inGridRowIndex)
        {
            // Returns without change if SelectionChanging is cancelled, if the row is null or not
            // an ORM entity, or if the object cannot be loaded.
            if (RaiseSelectionChanging())
                return;
            var rowHandle = Grid.GetRowHandle(inGridRowIndex);
            var row = Grid.GetRow(rowHandle);

            if (row == null || !ORMUtilities.IsORMEntity(row))
                return;

            Type rowType = row.GetType();
            object identity = ORMUtilities.GetEntityIdentity(row);

            // The object is loaded again through the data services by type and identity instead of
            // using the grid's row object.
            m_CurrentItem = ClientContext.ClientSession.DataServices.GetObject(rowType, identity);
            if (m_CurrentItem == null)
                return;

            ORMUtilities.AcceptEntityChanges(m_CurrentItem);

            // CurrentIndex is given the row's data source index, which its setter turns back into
            // a row handle.
            CurrentIndex = Grid.GetDataSourceRowIndex(rowHandle);

            RaiseStateChanged();
            RaiseCurrentItemChanged();
        }

        public void SelectItem(Type p_Type, object p_Identity)
        {
            // Unlike NavigateToRow, this moves only the selection. The current item is unchanged
            // and CurrentItemChanged is not raised, but StateChanged is.
            if (RaiseSelectionChanging())
                return;
            if (DisplayThemePageParams != null)
            {
                var index = DisplayThemePageParams.IndexOf(p_Identity);

                if (index >= 0)
                {
                    CurrentIndex = index;
                }
            }

            RaiseStateChanged();
        }

        public int IndexOfItem(Type p_Type, object p_Identity)
        {
            // Returns -1 when there are no page parameters.
            if (DisplayThemePageParams == null)
                return -1;

            return DisplayThemePageParams.IndexOf(p_Identity);
        }

        protected override void OnDataLoaded()
        {
            // The page criteria are reapplied after each data load, so the tree selections stay in
            // force.
            base.OnDataLoaded();
            if (DisplayThemePageParams != null)
                ApplyPageParams();
        }

        /// <summary>
        /// Raises the SelectionChanging event, returns true when the change is cancelled
        /// </summary>
        private bool RaiseSelectionChanging()
        {
            // With no subscribers the change is allowed. All handlers share one CancelEventArgs,
            // so the Cancel value left by the last handler decides.
            var handler = SelectionChanging;
            if (handler == null)
                return false;
            var args = new System.ComponentModel.CancelEventArgs();
            handler(this, args);
            return args.Cancel;
        }

        private void RaiseStateChanged()
        {
            StateChanged?.Invoke(this, new EventArgs());
        }

        private void RaiseCurrentItemChanged()
        {
            CurrentItemChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Creates a new item of the specified type and makes it the current item
        /// </summary>
        /// <param name="p_Type"></param>
        /// <returns></returns>
        private bool CreateNewItem(Type p_Type)
        {
            object item;
            // When the current item is an integrated device, the new item is created through that
            // device's plugin interface; otherwise it is created through the metadata holder with
            // 0 as the second argument. A null type means the assigned type.
            if (m_CurrentItem is IntegratedDevice device)
                item = ActionHelpers.CreateIntegratedDevice(new ActionHelpers.DeviceCreationRequest(p_Type ?? AssignedType, IntegrationManager.Instance.PluginsManager.GetInterface(device.PluginGuid)), null);
            else
                item = ClientMetadataHolder.Instance.CreateEntity(p_Type ?? AssignedType, 0);

            // A null result leaves the current item unchanged and returns false.
            if (item == null)
                return false;

            m_CurrentItem = item;
            return true;
        }

        /// <summary>
        /// The interface event is forwarded to the base class's DataRefreshed, so handlers added
        /// through the navigator are attached to the list's own event.
        /// </summary>
        event EventHandler EntityNavigator.DataRefreshed
        {
            add
            {
                base.DataRefreshed += value;
            }
            remove
            {
                base.DataRefreshed -= value;
            }
        }

        /// <summary>
        /// The navigator's row count and navigated type map to the list's RowCount and
        /// AssignedType.
        /// </summary>
        int EntityNavigator.RowCount
        {
            get
            {
                return RowCount;
            }
        }

        Type EntityNavigator.NavigatedType
        {
            get
            {
                return AssignedType;
            }
        }

        #endregion EntityNavigator

        /// <summary>
        /// Creates one bar manager with a single top tools bar, hidden at first, that owns all
        /// items, and turns off bar customization. The Columns submenu groups the auto-fit, column
        /// chooser and reset buttons, and the context menu rebuilds its commands in BeforePopup.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.ToolsBar = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.LiveRefreshItem = new DevExpress.XtraBars.BarButtonItem();
            this.CurrentDisplayThemeItem = new DevExpress.XtraBars.BarButtonItem();
            this.AddNewItem = new DevExpress.XtraBars.BarButtonItem();
            this.AddNewChildMenu = new DevExpress.XtraBars.BarSubItem();
            this.DeleteItem = new DevExpress.XtraBars.BarButtonItem();
            this.EditItem = new DevExpress.XtraBars.BarButtonItem();
            this.DuplicateItem = new DevExpress.XtraBars.BarButtonItem();
            this.ExportItem = new DevExpress.XtraBars.BarButtonItem();
            this.PrintOrExportItem = new DevExpress.XtraBars.BarButtonItem();
            this.OpenItem = new DevExpress.XtraBars.BarButtonItem();
            this.CreateFilterItem = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowColumnChooser = new DevExpress.XtraBars.BarButtonItem();
            this.btnResetColumns = new DevExpress.XtraBars.BarButtonItem();
            this.btnAutoFitColumns = new DevExpress.XtraBars.BarButtonItem();
            this.ColumnsMenu = new DevExpress.XtraBars.BarSubItem();
            this.contextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.ToolsBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.LiveRefreshItem,
            this.CurrentDisplayThemeItem,
            this.AddNewItem,
            this.AddNewChildMenu,
            this.DeleteItem,
            this.EditItem,
            this.DuplicateItem,
            this.ExportItem,
            this.PrintOrExportItem,
            this.OpenItem,
            this.CreateFilterItem,
            this.btnShowColumnChooser,
            this.btnResetColumns,
            this.btnAutoFitColumns,
            this.ColumnsMenu});
            this.barManager.MaxItemId = 16;
            // 
            // ToolsBar
            // 
            this.ToolsBar.BarName = "Tools";
            this.ToolsBar.DockCol = 0;
            this.ToolsBar.DockRow = 0;
            this.ToolsBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.ToolsBar.OptionsBar.AllowQuickCustomization = false;
            this.ToolsBar.OptionsBar.DisableClose = true;
            this.ToolsBar.OptionsBar.DisableCustomization = true;
            this.ToolsBar.OptionsBar.UseWholeRow = true;
            this.ToolsBar.Text = TS.Translate("Tools");
            this.ToolsBar.Visible = false;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControlTop.Size = new System.Drawing.Size(1412, 20);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 615);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControlBottom.Size = new System.Drawing.Size(1412, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 20);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 595);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1412, 20);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 595);
            // 
            // LiveRefreshItem
            // 
            this.LiveRefreshItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.LiveRefreshItem.Caption = TS.Translate("Live Refresh Pause/Enable");
            this.LiveRefreshItem.Id = 43;
            this.LiveRefreshItem.ImageOptions.Image = ImageResources.DBEdit_Pause_16x16;
            this.LiveRefreshItem.Name = "btnPauseLiveRefresh";
            this.LiveRefreshItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_PauseLiveRefreshButton_Click);
            // 
            // CurrentDisplayThemeItem
            // 
            this.CurrentDisplayThemeItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.CurrentDisplayThemeItem.Caption = TS.Translate("Edit Current Display Theme");
            this.CurrentDisplayThemeItem.Id = 44;
            this.CurrentDisplayThemeItem.ImageOptions.SvgImage = ImageResources.DBEdit_DisplayTheme;
            this.CurrentDisplayThemeItem.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.CurrentDisplayThemeItem.Name = "btnCurrentDisplayTheme";
            this.CurrentDisplayThemeItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEditCurrentDisplayTheme_Click);
            // 
            // AddNewItem
            // 
            this.AddNewItem.Caption = TS.Translate("Add New");
            this.AddNewItem.Id = 0;
            this.AddNewItem.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.AddNewItem.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.AddNewItem.Name = "btnAddNew";
            this.AddNewItem.ShortcutKeyDisplayString = "Ctrl+N";
            this.AddNewItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAddNewType_Clicked);
            // 
            // AddNewChildMenu
            // 
            this.AddNewChildMenu.Caption = TS.Translate("Add New...");
            this.AddNewChildMenu.Id = 0;
            this.AddNewChildMenu.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.AddNewChildMenu.Name = "btnAddNewChildType";
            this.AddNewChildMenu.ShortcutKeyDisplayString = "Ctrl+N";
            // 
            // DeleteItem
            // 
            this.DeleteItem.Caption = TS.Translate("Delete");
            this.DeleteItem.Id = 1;
            this.DeleteItem.ImageOptions.SvgImage = ImageResources.Icon_Cross;
            this.DeleteItem.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.DeleteItem.Name = "btnDelete";
            this.DeleteItem.ShortcutKeyDisplayString = "Delete";
            this.DeleteItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDelete_Clicked);
            // 
            // EditItem
            // 
            this.EditItem.Caption = TS.Translate("Edit");
            this.EditItem.Id = 3;
            this.EditItem.ImageOptions.Image = ImageResources.EditBar_DefaultEditor_16x16;
            this.EditItem.Name = "btnEdit";
            this.EditItem.ShortcutKeyDisplayString = "Enter";
            this.EditItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEdit_Clicked);
            // 
            // DuplicateItem
            // 
            this.DuplicateItem.Caption = TS.Translate("Duplicate");
            this.DuplicateItem.Id = 6;
            this.DuplicateItem.ImageOptions.Image = ImageResources.DBEdit_Duplicate_16x16;
            this.DuplicateItem.Name = "btnDuplicate";
            this.DuplicateItem.ShortcutKeyDisplayString = "Ctrl+D";
            this.DuplicateItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDuplicate_Clicked);
            // 
            // ExportItem
            // 
            this.ExportItem.Caption = TS.Translate("Export");
            this.ExportItem.Id = 8;
            this.ExportItem.ImageOptions.Image = ImageResources.NavBar_ExportGrid_16x16;
            this.ExportItem.Name = "btnExport";
            this.ExportItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExport_Clicked);
            // 
            // PrintOrExportItem
            // 
            this.PrintOrExportItem.Caption = TS.Translate("Print / Export CSV");
            this.PrintOrExportItem.Id = 10;
            this.PrintOrExportItem.ImageOptions.Image = ImageResources.DBEdit_Print_16x16;
            this.PrintOrExportItem.Name = "btnPrintOrExport";
            this.PrintOrExportItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPrint_Clicked);
            // 
            // OpenItem
            // 
            this.OpenItem.Caption = TS.Translate("Open");
            this.OpenItem.Id = 11;
            this.OpenItem.ImageOptions.Image = ImageResources.EditBar_CustomEditor_16x16;
            this.OpenItem.Name = "btnOpenItem";
            this.OpenItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOpenItem_Clicked);
            // 
            // CreateFilterItem
            // 
            this.CreateFilterItem.Caption = TS.Translate("Create Filter");
            this.CreateFilterItem.Id = 12;
            this.CreateFilterItem.ImageOptions.SvgImage = ImageResources.DBEdit_Filter;
            this.CreateFilterItem.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.CreateFilterItem.Name = "btnCreateFilter";
            this.CreateFilterItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCreateFilter_Clicked);
            // 
            // btnShowColumnChooser
            // 
            this.btnShowColumnChooser.Caption = TS.Translate("Show Column Chooser...");
            this.btnShowColumnChooser.Id = 13;
            this.btnShowColumnChooser.ImageOptions.SvgImage = ImageResources.Column;
            this.btnShowColumnChooser.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnShowColumnChooser.Name = "btnShowColumnChooser";
            this.btnShowColumnChooser.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowColumnChooser_Clicked);
            // 
            // btnResetColumns
            // 
            this.btnResetColumns.Caption = TS.Translate("Factory Reset Columns");
            this.btnResetColumns.Id = 14;
            this.btnResetColumns.ImageOptions.SvgImage = ImageResources.Icon_Undo;
            this.btnResetColumns.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnResetColumns.Name = "btnResetColumns";
            this.btnResetColumns.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnResetColumns_Clicked);
            // 
            // btnAutoFitColumns
            // 
            this.btnAutoFitColumns.Caption = TS.Translate("Auto Fit (All Columns)");
            this.btnAutoFitColumns.Id = 16;
            this.btnAutoFitColumns.Name = "btnAutoFitColumns";
            this.btnAutoFitColumns.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAutoFitColumns_Clicked);
            // 
            // ColumnsMenu
            // 
            this.ColumnsMenu.Caption = TS.Translate("Columns");
            this.ColumnsMenu.Id = 15;
            this.ColumnsMenu.ImageOptions.SvgImage = ImageResources.Column;
            this.ColumnsMenu.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.ColumnsMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAutoFitColumns),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnShowColumnChooser),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnResetColumns)});
            this.ColumnsMenu.Name = "menuColumns";
            // 
            // contextMenu
            // 
            this.contextMenu.Manager = this.barManager;
            this.contextMenu.Name = "m_contextMenu";
            this.contextMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.contextMenu_BeforePopup);
            // 
            // EntityListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "ctlEntityList";
            this.Controls.SetChildIndex(this.barDockControlTop, 0);
            this.Controls.SetChildIndex(this.barDockControlBottom, 0);
            this.Controls.SetChildIndex(this.barDockControlRight, 0);
            this.Controls.SetChildIndex(this.barDockControlLeft, 0);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
