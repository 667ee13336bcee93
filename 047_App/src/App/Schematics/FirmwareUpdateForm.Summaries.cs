/*
 * Builds per-firmware-version summaries for the firmware update form. Controller firmware files
 * from the data services, plus counts of LAN modules, Unibus modules and Sifer readers, are merged
 * into firmwareDetailsCache, keyed by (module type, Unibus type, version), while moduleTypeCounts
 * holds totals per type. Hardware change events either patch a cached LAN module in place or
 * trigger a debounced full reload. Progress events are marshalled to the UI thread and gathered
 * into one progress item per controller for the grid. Tile customization draws cached progress bar
 * images, and selecting a firmware tile sets the module type checks and filter combos.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraSplashScreen;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Client.UI;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.RPC;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class FirmwareUpdateForm : XtraForm
    {

        #region FirmwareSummaries

        private void LoadFirmwareFileSummaries()
        {
            // Only files targeting a LAN module type or a Unibus type are kept, so files with both
            // set to None never get a summary.
            var firmwareFileGroups = ClientContext.ClientSession.DataServices.CreateQuery<ControllerFileObject>().List()
                .Where(x => x.TargetModuleType != ModuleType.None || x.TargetUnibusType != UnibusType.None)
                .GroupBy(x => x.TargetModuleType);

            foreach (var group in firmwareFileGroups)
            {
                foreach (var file in group)
                {
                    // The key version is parsed with new Version, so a stored string such as
                    // "1.2.3" becomes Version(1,2,3) and matches a module version parsed the same
                    // way.
                    if (firmwareDetailsCache.TryGetValue((file.TargetModuleType, file.TargetUnibusType, new Version(file.Version)), out var summary))
                    {
                        // An entry already created by module counting keeps its counts and only
                        // gains the file reference.
                        summary.FirmwareFile = file;
                    }
                    else
                    {
                        firmwareDetailsCache.TryAdd((file.TargetModuleType, file.TargetUnibusType, new Version(file.Version)), new FirmwareSummaryDetails(file));
                    }
                }
            }
        }

        private void SummarizeLanModules()
        {
            // Grouping twice yields, per module type, one inner group per firmware version.
            // Example: three modules of type A, two on 1.0 and one on 2.0, give one type group
            // with version groups of 2 and 1, and a total of 3.
            var typeGroups = lanModuleCache.Values
                .GroupBy(x => (x.ModuleType, x.FirmwareVersion))
                .GroupBy(x => x.Key.Item1);

            foreach (var typeGroup in typeGroups)
            {
                var totalModules = 0;
                foreach (var versionGroup in typeGroup)
                {
                    var modulesOnVersion = versionGroup.Count();
                    totalModules += modulesOnVersion;
                    // Modules with no known version still add to the type total but get no summary
                    // entry.
                    if (versionGroup.Key.Item2 != null)
                    {
                        var key = (versionGroup.Key.Item1, UnibusType.None, versionGroup.Key.Item2);
                        if (!firmwareDetailsCache.TryGetValue(key, out var summary))
                        {
                            summary = new FirmwareSummaryDetails { ModuleType = versionGroup.Key.Item1, FirmwareVersion = versionGroup.Key.Item2 };
                            firmwareDetailsCache.TryAdd(key, summary);
                        }
                        // The count is assigned rather than added, so summarizing again replaces
                        // earlier figures instead of accumulating them.
                        summary.NumModulesOnFirmware = modulesOnVersion;
                    }
                }
                // The type total is stored under the LAN slot of the key with UnibusType.None,
                // which matches the cache keys built above.
                moduleTypeCounts[(typeGroup.Key, UnibusType.None)] = totalModules;
            }
        }

        private void SummarizeUnibusModules()
        {
            // Unibus modules are taken from every LAN module in lanModules, not from
            // lanModuleCache.
            var typeGroups = lanModules
                .SelectMany(x => x.UnibusModules)
                .GroupBy(x => (x.UnibusType, x.FirmwareVersion))
                .GroupBy(x => x.Key.Item1);

            foreach (var typeGroup in typeGroups)
            {
                var totalModules = 0;
                foreach (var versionGroup in typeGroup)
                {
                    var modulesOnVersion = versionGroup.Count();
                    totalModules += modulesOnVersion;
                    if (versionGroup.Key.Item2 != null)
                    {
                        // Unibus entries leave the module type slot as None, so they never collide
                        // with LAN module keys.
                        var key = (ModuleType.None, versionGroup.Key.Item1, versionGroup.Key.Item2);
                        if (!firmwareDetailsCache.TryGetValue(key, out var summary))
                        {
                            summary = new FirmwareSummaryDetails { UnibusType = versionGroup.Key.Item1, FirmwareVersion = versionGroup.Key.Item2 };
                            firmwareDetailsCache.TryAdd(key, summary);
                        }
                        summary.NumModulesOnFirmware = modulesOnVersion;
                    }
                }
                moduleTypeCounts[(ModuleType.None, typeGroup.Key)] = totalModules;
            }
        }

        private void SummarizeSiferReaders()
        {
            // Reader types are stored in the Unibus slot of the key, so their summaries and totals
            // share one key space with Unibus modules.
            var typeGroups = lanModules
                .SelectMany(x => x.SiferReaders)
                .GroupBy(x => (x.ReaderType, x.FirmwareVersion))
                .GroupBy(x => x.Key.Item1);

            foreach (var typeGroup in typeGroups)
            {
                var totalReaders = 0;
                foreach (var versionGroup in typeGroup)
                {
                    var readersOnVersion = versionGroup.Count();
                    totalReaders += readersOnVersion;
                    if (versionGroup.Key.Item2 != null)
                    {
                        var key = (ModuleType.None, versionGroup.Key.Item1, versionGroup.Key.Item2);
                        if (!firmwareDetailsCache.TryGetValue(key, out var summary))
                        {
                            summary = new FirmwareSummaryDetails { UnibusType = versionGroup.Key.Item1, FirmwareVersion = versionGroup.Key.Item2 };
                            firmwareDetailsCache.TryAdd(key, summary);
                        }
                        summary.NumModulesOnFirmware = readersOnVersion;
                    }
                }
                moduleTypeCounts[(ModuleType.None, typeGroup.Key)] = totalReaders;
            }
        }

        private void OnHardwareInfoListChanged(object sender, ListDataChangedEventArgs<HardwareInfo> e)
        {
            foreach (var change in e.Items)
            {
                // Any added or removed item changes the groupings, so a debounced full reload is
                // scheduled and the rest of the batch is skipped.
                if (change.ChangeType != ChangeType.Updated)
                {
                    throttledRefresh.Debounce(ReloadFirmwareSummaries, true);
                    return;
                }

                // A module missing from the cache, or a parsed version that differs from the
                // cached one, would move it to another summary group, so a reload is needed.
                // Example: cached 1.0 and incoming "1.0" is patched in place, while "2.0" reloads.
                // If the version fails to parse, version is null and the cached module is patched
                // with no version.
                if (!lanModuleCache.TryGetValue(change.Item.ID.NaturalKey, out var module) ||
                    Version.TryParse(change.Item.FirmwareVersion, out var version) && !version.Equals(module.FirmwareVersion))
                {
                    throttledRefresh.Debounce(ReloadFirmwareSummaries, true);
                    return;
                }

                module.Name = change.Item.Name;
                module.FirmwareVersion = version;
                // Any status other than Offline counts as present on the bus.
                module.IsPresentOnBus = change.Item.Status != HardwareStatus.Offline;
                module.Status = Misc.Description(change.Item.Status);
            }
        }

        #endregion
        #region FirmwareUpdateProgressGrid

        private void OnFirmwareUpdateProgress(object sender, FirmwareUpdateOperationEventArgs e)
        {
            // Progress events can arrive off the UI thread, so the handler re-enters itself
            // through BeginInvoke and returns.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate
                    { OnFirmwareUpdateProgress(sender, e); }));
                return;
            }
            
            // The first event for a controller creates its item, with the controller name looked
            // up and "--" as a placeholder. The item is added both to the lookup dictionary and to
            // the list the grid shows.
            if (!progressItemsById.TryGetValue(e.Message.ControllerID, out var item))
            {
                var controllerName = NavigationState.Instance.GetHardwareInfo(new HardwareInfoID(HardwareInfoType.Controller,  e.Message.ControllerID)).Name; 
               item = new(e.Message.ControllerID, e.Message.OperationID, controllerName, "--", e.Message.FileInfo?.FileName);
               progressItemsById.Add(item.PanelId, item);
               progressItems.Add(item);
            } else if (item.FileName != e.Message.FileInfo?.FileName && !string.IsNullOrWhiteSpace(e.Message.FileInfo?.FileName))
            {
                // The file name is replaced only by a non-blank name that differs, so events
                // without file info keep the last known name.
                item.FileName = e.Message.FileInfo.FileName;
            }

            var statusMessage = TS.TranslateFS("{0} (Total: {1}%)", e.Message.StatusText, e.Message.PercentDone);
            // PercentDone is reported against a maximum of 100.
            item.UpdateProgress(e.Message.PercentDone, 100, statusMessage);
            m_gridProgress.RefreshDataSource();

        }

        private void OnTileItemCustomize(object sender, TileViewItemCustomizeEventArgs e)
        {

            if (sender is not DevExpress.XtraGrid.Views.Tile.TileView tileView) return;
            if (tileView.GetRow(e.RowHandle) is not FirmwareSummaryDetails rowView) return;

            // Images are cached by percentage value, so each distinct value is drawn once at
            // 70x25.
            if (!imageCache.ContainsKey(rowView.PercentOfModules))
            {
                imageCache.Add(rowView.PercentOfModules, RenderProgressBarImage(rowView.PercentOfModules, new Size(70, 25)));
            }

            var element = e.Item.GetElementByName("PercentOfModules");
            if (element != null)
            {
                element.ImageOptions.Image = (Image)imageCache[rowView.PercentOfModules];
                element.ImageOptions.ImageScaleMode = TileItemImageScaleMode.Stretch;
                element.Text = rowView.UpdatedModuleSummary;
            }

            e.Item.BorderVisibility = TileItemBorderVisibility.Always;
            if (rowView.IsRecommendedFirmware)
            {
                // A recommended firmware tile turns green when every module of its type runs it
                // and orange otherwise. Example: 5 of 5 is green, 3 of 5 is orange.
                e.Item.AppearanceItem.Normal.BackColor = rowView.NumModulesOnFirmware == rowView.TotalModulesOfType ? Color.LightGreen : Color.Orange;
            }
        }

        /// <summary>
        /// Paints a DevExpress progress bar off screen into a new bitmap, with editValue as the
        /// bar's value. The caller owns the returned bitmap.
        /// </summary>
        public static Bitmap RenderProgressBarImage(object editValue, Size size)
        {
            var bitmap = new Bitmap(size.Width, size.Height);
            using var repo = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            using var vi = repo.CreateViewInfo() as DevExpress.XtraEditors.ViewInfo.ProgressBarViewInfo;
            vi.EditValue = editValue;
            vi.Bounds = new Rectangle(0, 0, size.Width, size.Height);
            var painter = (repo.CreatePainter() as DevExpress.XtraEditors.Drawing.ProgressBarPainter);
            using (var g = Graphics.FromImage(bitmap))
            using (var cache = new DevExpress.Utils.Drawing.GraphicsCache(g))
            {
                // The view info must be laid out against the graphics before the painter can draw
                // it.
                vi.CalcViewInfo(g);
                painter.Draw(new DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs(vi, cache, new Rectangle(0, 0, size.Width, size.Height)));
            }
            return bitmap;
        }


        #endregion
        #region Packages


        private void OnFirmwareSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Of the selected tiles, only the first one that has a firmware file drives the
            // controls below.
            var row = tileViewFirmwareSummary.GetSelectedRows().Select(GetFirmwareSummaryAt).FirstOrDefault(x=>x?.FirmwareFile != null);
            // Remove is enabled only for a file that was not auto-created, and is disabled when no
            // such row is selected.
            btnRemove.Enabled = row?.FirmwareFile is {AutoCreated: false};
            // When the update-all-modules option is off, the module type list is narrowed to the
            // selected firmware's types.
            if (!chkUpdateAllModulesOnController.Checked)
            {
                CheckModuleTypeItems(GetModuleTypes(row));
            }
            cboUnibusType.EditValue = row?.UnibusType;
            cboLanModuleType.EditValue = row?.LanModuleType;
            ApplyFirmwareFilters();
        }


        private void CheckModuleTypeItems(IEnumerable<ModuleType> moduleTypes)
        {

            //need to disable multiple selected checkboxes or no complaint items will be seen
            foreach (CheckedListBoxItem value in cboModuleType.Properties.Items)
            {
                // An item is checked only if its value is an EntityInfo whose entity type maps to
                // one of the given module types. All others are unchecked, so an empty sequence
                // clears every item.
                value.CheckState = (value.Value as EntityInfo) is { } ugItems &&
                                   moduleTypes.Contains(EntityManager.GetModuleType(ugItems
                                       .EntityType))
                    ? CheckState.Checked
                    : CheckState.Unchecked;
            }
        }
    }
    #endregion
}
