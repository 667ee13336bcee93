/*
 * Gathers installed LAN modules, their uniBus modules and discovered SIFER readers, together with
 * firmware file details, into per-type firmware summaries, and shows them in tile and grid views
 * for choosing a firmware update. The constructor fills the type and mode pickers and binds the
 * progress grid to progressItems. On load, the form subscribes to session firmware-progress and
 * hardware-change events, then calls ReloadFirmwareSummaries under a wait form.
 * ReloadFirmwareSummaries fills the shared caches, copies them into binding lists and marshals
 * BindDataSources onto the UI thread. Closing removes both event handlers.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Logging;
using IXLAVO.Util;
using Newtonsoft.Json;

namespace App.Schematics
{
    public partial class FirmwareUpdateForm : XtraForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup rootLayoutGroup;
        private DevExpress.XtraGrid.GridControl gridControlFirmwareInfo;
        private System.Windows.Forms.BindingSource firmwareSummarySource;
        private DevExpress.XtraGrid.Views.Tile.TileView tileViewFirmwareSummary;
        private DevExpress.XtraGrid.Columns.TileViewColumn colFirmwareFile;
        private DevExpress.XtraGrid.Columns.TileViewColumn colFirmwareVersion;
        private DevExpress.XtraGrid.Columns.TileViewColumn colFileSize;
        private DevExpress.XtraGrid.Columns.TileViewColumn colCreatedDate;
        private DevExpress.XtraGrid.Columns.TileViewColumn colTargetType;
        private DevExpress.XtraGrid.Columns.TileViewColumn colModuleType;
        private DevExpress.XtraGrid.Columns.TileViewColumn colLanModuleType;
        private DevExpress.XtraGrid.Columns.TileViewColumn colUnibusType;
        private DevExpress.XtraGrid.Columns.TileViewColumn colFileName;
        private DevExpress.XtraGrid.Columns.TileViewColumn colNumModulesOnFirmware;
        private DevExpress.XtraGrid.Columns.TileViewColumn colTotalModulesOfType;
        private DevExpress.XtraGrid.Columns.TileViewColumn colUpdatedModuleSummary;
        private DevExpress.XtraGrid.Columns.TileViewColumn colVersion;
        private DevExpress.XtraGrid.Columns.TileViewColumn colIsRecommendedFirmware;
        private DevExpress.XtraGrid.Columns.TileViewColumn colPercentOfModules;
        private DevExpress.XtraEditors.SimpleButton btnAddFirmwareFile;
        private DevExpress.XtraGrid.GridControl m_gridProgress;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewProgress;
        private DevExpress.XtraGrid.GridControl m_gridModules;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewModules;
        private DevExpress.XtraEditors.SimpleButton btnRemove;
        private DevExpress.XtraEditors.SimpleButton btnRefresh;
        private DevExpress.XtraEditors.CheckEdit chkUpdateAllModulesOnController;
        private System.Windows.Forms.BindingSource lanModuleSource;
        private DevExpress.XtraEditors.CheckEdit chkForceDefault;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboLanModuleType;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboUnibusType;
        private DevExpress.XtraEditors.SimpleButton btnUpdateSelected;
        private System.Windows.Forms.BindingSource progressBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colPanelName;
        private DevExpress.XtraGrid.Columns.GridColumn colModuleName;
        private DevExpress.XtraGrid.Columns.GridColumn colFileName1;
        private DevExpress.XtraGrid.Columns.GridColumn colProgress;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewUnibus;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSifer;
        private DevExpress.XtraGrid.Columns.GridColumn colSelected;
        private DevExpress.XtraGrid.Columns.GridColumn colSite;
        private DevExpress.XtraGrid.Columns.GridColumn colController;
        private DevExpress.XtraGrid.Columns.GridColumn colAddress;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colSerialNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colFirmwareVersion1;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
        private DevExpress.XtraGrid.Columns.GridColumn colIsPresentOnBus;
        private DevExpress.XtraGrid.Columns.GridColumn colModuleType1;
        private DevExpress.XtraEditors.SimpleButton btnSelectAll;
        private DevExpress.XtraEditors.SimpleButton btnSelectNone;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupFirmwareSummary;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupProgress;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupAdvanced;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemUnibusType;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLanModuleType;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.SplitterItem splitterItem3;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupModules;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.SplitterItem splitterItem2;
        private DevExpress.XtraLayout.SimpleLabelItem lblInstructions;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboModuleSelectionMode;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemModuleSelectionMode;
        private CheckedImageComboBoxEdit cboModuleType;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemModuleType;
        private DevExpress.XtraGrid.Columns.TileViewColumn colSortableFirmwareVersion;
        private DevExpress.XtraGrid.Columns.GridColumn colSerialNumber1;
        private DevExpress.XtraGrid.Columns.GridColumn colID1;
        private DevExpress.XtraGrid.Columns.GridColumn colUnibusType1;
        private DevExpress.XtraGrid.Columns.GridColumn colFirmwareVersion2;
        private DevExpress.XtraGrid.Columns.GridColumn colSortableFirmwareVersion1;
        private DevExpress.XtraGrid.Columns.GridColumn colSerialNumber2;
        private DevExpress.XtraGrid.Columns.GridColumn colReaderType;
        private DevExpress.XtraGrid.Columns.GridColumn colFirmwareVersion3;
        private DevExpress.XtraGrid.Columns.GridColumn colSortableFirmwareVersion2;

        /// <summary>
        /// Holds one summary per (module type, uniBus type, firmware version) combination.
        /// ReloadFirmwareSummaries clears it before the summarizing steps refill it.
        /// </summary>
        private readonly ConcurrentDictionary<(ModuleType, UnibusType, Version), FirmwareSummaryDetails>
            firmwareDetailsCache =
                new ConcurrentDictionary<(ModuleType, UnibusType, Version), FirmwareSummaryDetails>();

        /// <summary>
        /// Replaced with a new instance on every reload rather than edited in place, so any grid
        /// bound to it has to be re-bound after each reload.
        /// </summary>
        private BindingList<FirmwareSummaryDetails> firmwareSummaries = new BindingList<FirmwareSummaryDetails>();
        /// <summary>
        /// Keyed by LAN module ID. LoadLanModules writes into it with the indexer, so reloading a
        /// module with the same ID overwrites its earlier details.
        /// </summary>
        private ConcurrentDictionary<long, LanModuleDetails> lanModuleCache = new ConcurrentDictionary<long, LanModuleDetails>();
        private BindingList<LanModuleDetails> lanModules = new BindingList<LanModuleDetails>();
        /// <summary>
        /// Read in ReloadFirmwareSummaries to fill TotalModulesOfType. A (module type, uniBus type)
        /// pair with no entry counts as 0.
        /// </summary>
        private ConcurrentDictionary<(ModuleType, UnibusType), int> moduleTypeCounts = new ConcurrentDictionary<(ModuleType, UnibusType), int>();
        /// <summary>
        /// The constructor binds this same instance to the progress grid, so rows added to it show
        /// up through BindingList change notifications.
        /// </summary>
        private BindingList<FirmwareUpdateProgressItem> progressItems = new BindingList<FirmwareUpdateProgressItem>();
        private Dictionary<int, FirmwareUpdateProgressItem> progressItemsById = new Dictionary<int, FirmwareUpdateProgressItem>();
        /// <summary>
        /// Built with a five-second interval.
        /// </summary>
        private ThrottledAction throttledRefresh = new ThrottledAction(TimeSpan.FromSeconds(5));
        private readonly Dictionary<object, Bitmap> imageCache = new Dictionary<object, Bitmap>();

        public FirmwareUpdateForm()
        {
            // Must run before any other statement here, because everything after it uses the
            // designer-created controls.
            InitializeComponent();

            // PopulateModuleTypes queries the entity registry, so it is skipped when the form is
            // opened inside the Visual Studio designer.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                PopulateModuleTypes();
            }
            
            m_gridProgress.DataSource = progressItems;
            lblInstructions.Text = TS.Translate("Select the desired firmware. The recommended firmware version is highlighted in colour with green or orange.\r\nGreen identifies that all modules of that type are up to date with the recommended firmware.\r\nOrange identifies that not all module of that type are completely up to date.\r\nTick the modules to update from the Modules list. By default, all modules are shown with details on the various firmware installed across the range of module types with total counts of different firmwares stated with the progress bar.\r\nOnce the modules to update are selected, press the 'Update Selected' button to update the firmware.");
            // Makes the tile columns sort by their formatted text instead of their underlying
            // values.
            tileViewFirmwareSummary.Columns.ForEach(c => c.SortMode = ColumnSortMode.DisplayText);

        }

        public FirmwareUpdateForm(IEnumerable<long> selectedIDs) : this()
        {
        }

        /// <summary>
        /// Fills the module-type checked combo with registry type infos, then fills the uniBus, LAN
        /// module type and match-mode combos from their enums.
        /// </summary>
        private void PopulateModuleTypes()
        {
            // Set before any items are added, so each item's icon is read from its Icon16 member.
            cboModuleType.Properties.ImageMember = "Icon16";

            // Sorts by enum name, so the combo lists types alphabetically rather than in
            // declaration order.
            foreach (var t in Enum.GetValues(typeof(ModuleType)).Cast<ModuleType>().OrderBy(x => x.ToString()).ToList())
            {
                var e = EntityManager.GetEntityInfo(t);
                var type = e.Type;
                // Skips enum values that have no entity class, because they have no registry type
                // info to show.
                if (null == type)
                    continue;
                var module = EntityInfo.Registry.GetTypeInfo(type);

                // Leaves dynamically created types out of the picker.
                if (!module.IsDynamicallyCreated)
                    cboModuleType.Properties.Items.Add(module);
            }

            // Excludes UnibusType.None here, and LANModuleType.Unknown on the next line. Every
            // FirmwareMatchMode value is offered.
            ActionHelpers.PopulateEnumItems<UnibusType>(cboUnibusType.Properties, a => a != UnibusType.None);
            ActionHelpers.PopulateEnumItems<LANModuleType>(cboLanModuleType.Properties, a => a != LANModuleType.Unknown);
            ActionHelpers.PopulateEnumItems<FirmwareMatchMode>(cboModuleSelectionMode.Properties, mode => true);

            // Selects the first match mode by default so the combo is never empty after
            // construction.
            cboModuleSelectionMode.SelectedIndex = 0;
        }

        /// <summary>
        /// Both subscriptions are paired with the removals in HandleFormClosing. The wait form
        /// stays up until the using block disposes it after the reload finishes.
        /// </summary>
        private void HandleFormLoad(object sender, EventArgs e)
        {
            ClientContext.ClientSession.Services.ControllerFileServices.OnFirmwareUpdate += OnFirmwareUpdateProgress;
            ClientContext.ClientSession.Services.HardwareServices.HardwareChanged += OnHardwareInfoListChanged;

            using (new WaitFormScope(this, TS.Translate("Loading Firmware Details"), TS.Translate("Please Wait...")))
            {
                ReloadFirmwareSummaries();
            }
        }

        /// <summary>
        /// Detaches from the session services so they stop calling into this form after it closes.
        /// </summary>
        private void HandleFormClosing(object sender, FormClosingEventArgs e)
        {
            ClientContext.ClientSession.Services.ControllerFileServices.OnFirmwareUpdate -= OnFirmwareUpdateProgress;
            ClientContext.ClientSession.Services.HardwareServices.HardwareChanged -= OnHardwareInfoListChanged;
        }

        private static long ToFirmwareVersionKey(Version ver)
        {
            if (null == ver)
                return 0;
            return long.Parse($"{ver.Major:D4}{ver.Minor:D4}{Math.Max(ver.Build, 0):D5}{Math.Max(ver.Revision, 0):D6}");
        }

        private void ReloadFirmwareSummaries()
        {
            // Does nothing in the designer, where there is no session to query.
            if (DesignMode) return;
            // Any exception is logged and the method still goes on to bind whatever data was built
            // before the failure.
            try
            {
                // Compile a list of installed LAN modules with their uniBus attached modules
                LoadLanModules();

                //Firmware
                firmwareDetailsCache.Clear();
                LoadFirmwareFileSummaries();
                SummarizeLanModules();
                SummarizeUnibusModules();
                SummarizeSiferReaders();

                // Takes a snapshot of the cache values. ConcurrentDictionary does not guarantee an
                // enumeration order, so the order shown depends on the view's sorting.
                firmwareSummaries =
                    new BindingList<FirmwareSummaryDetails>(firmwareDetailsCache.Values.ToList());

                foreach (var item in firmwareSummaries)
                {
                    // Looks up the total by the pair (ModuleType, UnibusType) and ignores the
                    // version. Every summary with the same pair therefore gets the same total, for
                    // example 12 for every version row of one type.
                    item.TotalModulesOfType = moduleTypeCounts.TryGetValue((item.ModuleType, item.UnibusType), out var val) ? val : 0;
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex,  "Firmware Update: Error loading modules and firmware summary");
            }

            // Invoke runs BindDataSources synchronously on the thread that owns the form's handle,
            // so the bindings are changed only on the UI thread.
            Invoke((MethodInvoker)BindDataSources);
        }


        /// <summary>
        /// Fetches the LAN modules, uniBus modules and discovered readers once each, then attaches
        /// children to each LAN module by scanning the two child lists in memory.
        /// </summary>
        private void LoadLanModules()
        {
            // Leaves out LAN modules whose type is LANModuleType.VitrualModule.
            var lanModuleList = ClientContext.ClientSession.DataServices.ListAll<LANModuleBase>().Where(z => z.LANModuleType != LANModuleType.VitrualModule).ToList();
            var uniBusModules = ClientContext.ClientSession.DataServices.ListAll<UnibusModule>().ToList();
            var discoveredReaders = ClientContext.ClientSession.DataServices.ListAll<IXLAVO.Integriti.DbObjects.DiscoveredSiferReader>().ToList();

            foreach (var lanModule in lanModuleList)
            {
                var details = new LanModuleDetails(lanModule);

                // Uses the null-conditional operator, so a uniBus module with no LAN module
                // matches no parent and is not listed under any LAN module.
                details.UnibusModules = uniBusModules.Where(u => u.LANModule?.ID == lanModule.ID).Select(u => new UnibusModuleDetails(u)).ToList();

                // Readers are linked to their LAN module through ModuleID, not through a
                // navigation property.
                details.SiferReaders = discoveredReaders.Where(u => u.ModuleID == lanModule.ID).Select(u => new SiferReaderDetails(u))
                    .ToList();
                lanModuleCache[lanModule.ID] = details;
            }

            // Rebuilt from the whole cache, so it also contains any details already cached under
            // IDs that this load did not fetch.
            lanModules = new BindingList<LanModuleDetails>(lanModuleCache.Values.ToList());
        }
    }
}
