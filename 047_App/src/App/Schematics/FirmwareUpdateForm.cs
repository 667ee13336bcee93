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
        private DevExpress.XtraGrid.GridControl tileGridControl;
        private System.Windows.Forms.BindingSource firmwareSummarySource;
        private DevExpress.XtraGrid.Views.Tile.TileView firmwareTileView;
        private DevExpress.XtraGrid.Columns.TileViewColumn TileColumn01;
        private DevExpress.XtraGrid.Columns.TileViewColumn TileColumn02;
        private DevExpress.XtraGrid.Columns.TileViewColumn TileColumn03;
        private DevExpress.XtraGrid.Columns.TileViewColumn TileColumn04;
        private DevExpress.XtraGrid.Columns.TileViewColumn TileColumn05;
        private DevExpress.XtraGrid.Columns.TileViewColumn TileColumn06;
        private DevExpress.XtraGrid.Columns.TileViewColumn TileColumn07;
        private DevExpress.XtraGrid.Columns.TileViewColumn TileColumn08;
        private DevExpress.XtraGrid.Columns.TileViewColumn TileColumn09;
        private DevExpress.XtraGrid.Columns.TileViewColumn TileColumn10;
        private DevExpress.XtraGrid.Columns.TileViewColumn TileColumn11;
        private DevExpress.XtraGrid.Columns.TileViewColumn TileColumn12;
        private DevExpress.XtraGrid.Columns.TileViewColumn TileColumn13;
        private DevExpress.XtraGrid.Columns.TileViewColumn TileColumn14;
        private DevExpress.XtraGrid.Columns.TileViewColumn TileColumn15;
        private DevExpress.XtraEditors.SimpleButton updateSelectedButton;
        private DevExpress.XtraGrid.GridControl progressGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView progressGridView;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraEditors.SimpleButton selectAllButton;
        private DevExpress.XtraEditors.SimpleButton refreshButton;
        private DevExpress.XtraEditors.CheckEdit allModulesCheck;
        private System.Windows.Forms.BindingSource lanModuleSource;
        private DevExpress.XtraEditors.CheckEdit forceUpdateCheck;
        private DevExpress.XtraEditors.ImageComboBoxEdit lanModuleTypeCombo;
        private DevExpress.XtraEditors.ImageComboBoxEdit unibusTypeCombo;
        private DevExpress.XtraEditors.SimpleButton clearFilterButton;
        private System.Windows.Forms.BindingSource progressBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn DetailColumn01;
        private DevExpress.XtraGrid.Columns.GridColumn DetailColumn02;
        private DevExpress.XtraGrid.Columns.GridColumn DetailColumn03;
        private DevExpress.XtraGrid.Columns.GridColumn DetailColumn04;
        private DevExpress.XtraGrid.Views.Grid.GridView detailGridView;
        private DevExpress.XtraGrid.Views.Grid.GridView moduleGridView;
        private DevExpress.XtraGrid.Columns.GridColumn ModuleColumn01;
        private DevExpress.XtraGrid.Columns.GridColumn ModuleColumn02;
        private DevExpress.XtraGrid.Columns.GridColumn ModuleColumn03;
        private DevExpress.XtraGrid.Columns.GridColumn ModuleColumn04;
        private DevExpress.XtraGrid.Columns.GridColumn ModuleColumn05;
        private DevExpress.XtraGrid.Columns.GridColumn ModuleColumn06;
        private DevExpress.XtraGrid.Columns.GridColumn ModuleColumn07;
        private DevExpress.XtraGrid.Columns.GridColumn ModuleColumn08;
        private DevExpress.XtraGrid.Columns.GridColumn ModuleColumn09;
        private DevExpress.XtraGrid.Columns.GridColumn ModuleColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn ModuleColumn11;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton closeButton;
        private DevExpress.XtraLayout.LayoutControlGroup firmwareGroup;
        private DevExpress.XtraLayout.LayoutControlItem tileGridItem;
        private DevExpress.XtraLayout.LayoutControlItem updateButtonItem;
        private DevExpress.XtraLayout.LayoutControlItem gridItem;
        private DevExpress.XtraLayout.EmptySpaceItem spacerItem;
        private DevExpress.XtraLayout.LayoutControlItem refreshItem;
        private DevExpress.XtraLayout.LayoutControlGroup detailsGroup;
        private DevExpress.XtraLayout.LayoutControlItem checkItem;
        private DevExpress.XtraLayout.LayoutControlGroup lanGroup;
        private DevExpress.XtraLayout.LayoutControlItem lanTypeItem;
        private DevExpress.XtraLayout.LayoutControlItem unibusTypeItem;
        private DevExpress.XtraLayout.LayoutControlItem hideEmptyItem;
        private DevExpress.XtraLayout.LayoutControlItem clearFilterItem;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraLayout.SplitterItem splitterItem2;
        private DevExpress.XtraLayout.LayoutControlGroup summaryGroup;
        private DevExpress.XtraLayout.LayoutControlItem summaryGridItem;
        private DevExpress.XtraLayout.LayoutControlItem progressGridItem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem;
        private DevExpress.XtraLayout.LayoutControlItem cancelItem;
        private DevExpress.XtraLayout.LayoutControlItem closeItem;
        private DevExpress.XtraLayout.SplitterItem splitterItem3;
        private DevExpress.XtraLayout.SimpleLabelItem descriptionLabelItem;
        private DevExpress.XtraEditors.ImageComboBoxEdit firmwareComboBox;
        private DevExpress.XtraLayout.LayoutControlItem firmwareComboItem;
        private CheckedImageComboBoxEdit moduleTypeCheckedComboBox;
        private DevExpress.XtraLayout.LayoutControlItem moduleTypesItem;
        private DevExpress.XtraGrid.Columns.TileViewColumn TileColumn16;
        private DevExpress.XtraGrid.Columns.GridColumn SummaryColumn01;
        private DevExpress.XtraGrid.Columns.GridColumn SummaryColumn02;
        private DevExpress.XtraGrid.Columns.GridColumn SummaryColumn03;
        private DevExpress.XtraGrid.Columns.GridColumn SummaryColumn04;
        private DevExpress.XtraGrid.Columns.GridColumn SummaryColumn05;
        private DevExpress.XtraGrid.Columns.GridColumn SummaryColumn06;
        private DevExpress.XtraGrid.Columns.GridColumn SummaryColumn07;
        private DevExpress.XtraGrid.Columns.GridColumn SummaryColumn08;
        private DevExpress.XtraGrid.Columns.GridColumn SummaryColumn09;

        private readonly ConcurrentDictionary<(ModuleType, UnibusType, Version), FirmwareSummaryDetails>
            firmwareDetailsCache =
                new ConcurrentDictionary<(ModuleType, UnibusType, Version), FirmwareSummaryDetails>();

        private BindingList<FirmwareSummaryDetails> firmwareSummaries = new BindingList<FirmwareSummaryDetails>();
        private ConcurrentDictionary<long, LanModuleDetails> lanModuleCache = new ConcurrentDictionary<long, LanModuleDetails>();
        private BindingList<LanModuleDetails> lanModules = new BindingList<LanModuleDetails>();
        private ConcurrentDictionary<(ModuleType, UnibusType), int> moduleTypeCounts = new ConcurrentDictionary<(ModuleType, UnibusType), int>();
        private BindingList<FirmwareUpdateProgressItem> progressItems = new BindingList<FirmwareUpdateProgressItem>();
        private Dictionary<int, FirmwareUpdateProgressItem> progressItemsById = new Dictionary<int, FirmwareUpdateProgressItem>();
        private ThrottledAction throttledRefresh = new ThrottledAction(TimeSpan.FromSeconds(5));
        private readonly Dictionary<object, Bitmap> imageCache = new Dictionary<object, Bitmap>();

        public FirmwareUpdateForm()
        {
            InitializeComponent();

            // Module types are loaded only at run time, because the Forms designer cannot reach
            // the entity lookups.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                PopulateModuleTypes();
            }
            
            progressGridControl.DataSource = progressItems;
            descriptionLabelItem.Text = TS.Translate("Select the desired firmware. The recommended firmware version is highlighted in colour with green or orange.\r\nGreen identifies that all modules of that type are up to date with the recommended firmware.\r\nOrange identifies that not all module of that type are completely up to date.\r\nTick the modules to update from the Modules list. By default, all modules are shown with details on the various firmware installed across the range of module types with total counts of different firmwares stated with the progress bar.\r\nOnce the modules to update are selected, press the 'Update Selected' button to update the firmware.");
            // Tiles sort by the shown text rather than the underlying value.
            firmwareTileView.Columns.ForEach(c => c.SortMode = ColumnSortMode.DisplayText);

        }

        /// <summary>
        /// Runs the default constructor only; the IDs passed in are not used.
        /// </summary>
        public FirmwareUpdateForm(IEnumerable<long> selectedIDs) : this()
        {
        }

        private void PopulateModuleTypes()
        {
            moduleTypeCheckedComboBox.Properties.ImageMember = "Icon16";

            // Module types are ordered by their enum names so the checked combo lists them
            // alphabetically.
            foreach (var t in Enum.GetValues(typeof(ModuleType)).Cast<ModuleType>().OrderBy(x => x.ToString()).ToList())
            {
                var e = EntityManager.GetEntityInfo(t);
                var type = e.Type;
                // Skips module types that have no entity type, since they have nothing to look up.
                if (null == type)
                    continue;
                var module = EntityInfo.Registry.GetTypeInfo(type);

                // Only static entity kinds are offered as filters; dynamically created ones are
                // skipped.
                if (!module.IsDynamicallyCreated)
                    moduleTypeCheckedComboBox.Properties.Items.Add(module);
            }

            // The None and Unknown values are left out of the uniBus and LAN type filters, but
            // every match mode is offered.
            ActionHelpers.PopulateEnumItems<UnibusType>(unibusTypeCombo.Properties, a => a != UnibusType.None);
            ActionHelpers.PopulateEnumItems<LANModuleType>(lanModuleTypeCombo.Properties, a => a != LANModuleType.Unknown);
            ActionHelpers.PopulateEnumItems<FirmwareMatchMode>(firmwareComboBox.Properties, mode => true);

            // This selects the first match mode, so the combo always starts with a value.
            firmwareComboBox.SelectedIndex = 0;
        }

        private void HandleFormLoad(object sender, EventArgs e)
        {
            // These subscriptions are removed in HandleFormClosing. If either side changes, the
            // form keeps getting service events after it closes.
            ClientContext.ClientSession.Services.ControllerFileServices.OnFirmwareUpdate += OnFirmwareUpdateProgress;
            ClientContext.ClientSession.Services.HardwareServices.HardwareChanged += OnHardwareInfoListChanged;

            // The wait form stays up for the whole synchronous reload, including the Invoke that
            // binds the data.
            using (new WaitFormScope(this, TS.Translate("Loading Firmware Details"), TS.Translate("Please Wait...")))
            {
                ReloadFirmwareSummaries();
            }
        }

        private void HandleFormClosing(object sender, FormClosingEventArgs e)
        {
            ClientContext.ClientSession.Services.ControllerFileServices.OnFirmwareUpdate -= OnFirmwareUpdateProgress;
            ClientContext.ClientSession.Services.HardwareServices.HardwareChanged -= OnHardwareInfoListChanged;
        }

        private static long ToFirmwareVersionKey(Version ver)
        {
            if (null == ver)
                return 0;
            // The padded widths total 19 digits, which fits in a long only while Major stays below
            // 9223; a larger Major makes long.Parse overflow.
            return long.Parse($"{ver.Major:D4}{ver.Minor:D4}{Math.Max(ver.Build, 0):D5}{Math.Max(ver.Revision, 0):D6}");
        }

        private void ReloadFirmwareSummaries()
        {
            if (DesignMode) return;
            try
            {
                // Compile a list of installed LAN modules with their uniBus attached modules
                LoadLanModules();

                //Firmware
                firmwareDetailsCache.Clear();
                // The order matters: firmware files are summarized first, then installed LAN
                // modules, uniBus modules and readers are added into the same cache that was just
                // cleared.
                LoadFirmwareFileSummaries();
                SummarizeLanModules();
                SummarizeUnibusModules();
                SummarizeSiferReaders();

                // A new BindingList is built from the cache snapshot, and firmwareSummaries is
                // replaced rather than cleared, so the grid must be rebound to see it.
                firmwareSummaries =
                    new BindingList<FirmwareSummaryDetails>(firmwareDetailsCache.Values.ToList());

                foreach (var item in firmwareSummaries)
                {
                    // Module type counts are keyed by module type and uniBus type only, not by
                    // version, so every summary for the same type shares the same total. A type
                    // with no installed modules gets 0.
                    item.TotalModulesOfType = moduleTypeCounts.TryGetValue((item.ModuleType, item.UnibusType), out var val) ? val : 0;
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex,  "Firmware Update: Error loading modules and firmware summary");
            }

            // Binding runs through Invoke on the UI thread even when loading failed, so the grids
            // are rebound with whatever was gathered before the exception.
            Invoke((MethodInvoker)BindDataSources);
        }


        private void LoadLanModules()
        {
            // VMOD LAN modules are left out of the list, so they never appear or get counted for
            // updates.
            var lanModuleList = ClientContext.ClientSession.DataServices.ListAll<LANModuleBase>().Where(z => z.LANModuleType != LANModuleType.VitrualModule).ToList();
            var uniBusModules = ClientContext.ClientSession.DataServices.ListAll<UnibusModule>().ToList();
            var discoveredReaders = ClientContext.ClientSession.DataServices.ListAll<IXLAVO.Integriti.DbObjects.DiscoveredSiferReader>().ToList();

            foreach (var lanModule in lanModuleList)
            {
                var details = new LanModuleDetails(lanModule);

                // uniBus modules and discovered readers are attached to a LAN module by matching
                // its ID. Items whose parent ID matches no listed LAN module, including those
                // under a VMOD, are dropped.
                details.UnibusModules = uniBusModules.Where(u => u.LANModule?.ID == lanModule.ID).Select(u => new UnibusModuleDetails(u)).ToList();

                details.SiferReaders = discoveredReaders.Where(u => u.ModuleID == lanModule.ID).Select(u => new SiferReaderDetails(u))
                    .ToList();
                // Entries are written by ID and the cache is never cleared here, so a reload
                // replaces existing modules but keeps any module that no longer exists.
                lanModuleCache[lanModule.ID] = details;
            }

            // lanModules is rebuilt from the whole cache on every load, so it also holds entries
            // kept from earlier loads.
            lanModules = new BindingList<LanModuleDetails>(lanModuleCache.Values.ToList());
        }
    }
}
