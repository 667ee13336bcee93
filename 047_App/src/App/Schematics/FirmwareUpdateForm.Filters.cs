/*
 * Filters the module grid to fit the firmware picked in the tile view, and uploads and removes
 * firmware files. Filter changes, row selection changes and the show-all checkbox all lead to
 * ApplyFirmwareFilters. It takes the first selected row that is not recommended firmware, reads
 * the match mode and ANDs a list of criteria into gridViewModules. Firmware with no module type
 * targets a sub-device, so its conditions test the nested Sifer-reader or Unibus collection and
 * also filter that detail grid. Upload and remove keep firmwareDetailsCache and firmwareSummaries
 * in step; upload keys the cache by module type, Unibus type and parsed version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class FirmwareUpdateForm : XtraForm
    {
        /// <summary>
        /// Gives an empty set for no row or for ModuleType.None, so CheckModuleTypeItems gets
        /// nothing to check in those cases; otherwise the set holds only the firmware's own module
        /// type.
        /// </summary>
        private HashSet<ModuleType> GetModuleTypes(FirmwareSummaryDetails selectedFirmware)
        {
            if (selectedFirmware == null || selectedFirmware.ModuleType == ModuleType.None)
            {
                return new HashSet<ModuleType>();
            }

            var moduleTypes = new HashSet<ModuleType> { selectedFirmware.ModuleType };
            
            return moduleTypes;
        }

        private void OnFilterSelectionChanged(object sender, EventArgs e)
        {
            ApplyFirmwareFilters();
        }

        private void OnSelectedRowChanged(object sender, EventArgs e)
        {
            ApplyFirmwareFilters();
        }

        private void OnShowAllCheckedChanged(object sender, EventArgs e)
        {
            // The type and mode combos are disabled while updating all modules on a controller,
            // because that path forces the Controller module type and skips the version
            // conditions.
            cboModuleType.Enabled = cboModuleSelectionMode.Enabled = !chkUpdateAllModulesOnController.Checked;
            if (chkUpdateAllModulesOnController.Checked)
            {
                CheckModuleTypeItems(new List<ModuleType>() {ModuleType.Controller});
            }
            else
            {
                // Uses the same row rule as ApplyFirmwareFilters; FirstOrDefault yields null when
                // only recommended rows are selected, and GetModuleTypes turns that into an empty
                // set.
                var focusedRow = tileViewFirmwareSummary.GetSelectedRows()
                    .Select(WidgetHandle => (FirmwareSummaryDetails)tileViewFirmwareSummary.GetRow(WidgetHandle))
                    .FirstOrDefault(t => !t.IsRecommendedFirmware);
                CheckModuleTypeItems(GetModuleTypes(focusedRow));
            }
        }

        private void ApplyFirmwareFilters()
        {
            var selectedFirmware = tileViewFirmwareSummary.GetSelectedRows()
                .Select(WidgetHandle => (FirmwareSummaryDetails)tileViewFirmwareSummary.GetRow(WidgetHandle))
                .FirstOrDefault(t => !t.IsRecommendedFirmware);
            // With nothing usable selected, the grids keep whatever filters they had before.
            if (selectedFirmware == null)
                return;

            // An EditValue that is not a FirmwareMatchMode, such as null before the combo has a
            // value, is treated as ReadyForUpdateOnline.
            var currentMode = cboModuleSelectionMode.EditValue is FirmwareMatchMode selectedMode ? selectedMode : FirmwareMatchMode.ReadyForUpdateOnline;

            var viewFilters = new List<CriteriaOperator>();
            // The module-type, version and presence conditions are added first; the sub-device
            // conditions below are appended to the same list.
            AddModuleTypeFilters(selectedFirmware, currentMode, viewFilters);

            // NetworkController and M500Reader firmware matches reader rows; every other Unibus
            // type matches Unibus module rows.
            if (selectedFirmware.ModuleType == ModuleType.None)
            {
                switch (selectedFirmware.UnibusType)
                {
                    case UnibusType.NetworkController:
                    case UnibusType.M500Reader:
                        ApplySiferReaderFilter(selectedFirmware, currentMode, viewFilters);
                        break;
                    default:
                        ApplyUnibusModuleFilter(selectedFirmware, currentMode, viewFilters);
                        break;
                }
            }
            
            // Rows expand into detail views only for sub-device firmware, where those details list
            // the matching readers or modules.
            gridViewModules.OptionsDetail.EnableMasterViewMode = selectedFirmware.ModuleType == ModuleType.None;

            gridViewModules.ActiveFilterCriteria = GroupOperator.Combine(GroupOperatorType.And, viewFilters);
        }

        private void AddModuleTypeFilters(FirmwareSummaryDetails selectedFirmware, FirmwareMatchMode currentMode, List<CriteriaOperator> viewFilters)
        {
            // The checked combo items are mapped to module types. If none are checked, no type
            // condition is added and modules of every type can pass.
            var selectedIntegritiDevices = cboModuleType.Properties.Items.GetCheckedValues().OfType<EntityInfo>().Select(item => EntityManager.GetModuleType(item.EntityType));

            if (selectedIntegritiDevices.Any())
            {
                viewFilters.Add(new InOperator("ModuleType", selectedIntegritiDevices));
            }

            // Version conditions at module level apply only to firmware for a whole module and
            // only when not updating all modules on a controller.
            if (selectedFirmware.ModuleType != ModuleType.None
                && !chkUpdateAllModulesOnController.Checked)
            {
                if (currentMode == FirmwareMatchMode.ReadyForUpdateOnline || currentMode == FirmwareMatchMode.ReadyForUpdateAll)
                {
                    // In both ready modes a module passes only if its sortable version is below
                    // the selected firmware's. Equal or higher versions are dropped, and the null
                    // check below drops modules with no version.
                    viewFilters.Add(new BinaryOperator(nameof(FirmwareSummaryDetails.SortableFirmwareVersion), selectedFirmware.SortableFirmwareVersion, BinaryOperatorType.Less));
                    viewFilters.Add(new NotOperator(new NullOperator(nameof(FirmwareSummaryDetails.SortableFirmwareVersion))));
                }
                else if (currentMode == FirmwareMatchMode.OnSelectedFirmware)
                {
                    viewFilters.Add(new BinaryOperator(nameof(FirmwareSummaryDetails.SortableFirmwareVersion), selectedFirmware.SortableFirmwareVersion, BinaryOperatorType.Equal));
                }
            }

            // Only online mode requires the module to be present on the bus; ReadyForUpdateAll
            // also keeps modules that are offline.
            if (currentMode == FirmwareMatchMode.ReadyForUpdateOnline)
            {
                viewFilters.Add(new BinaryOperator(nameof(LanModuleDetails.IsPresentOnBus), true));
            }
        }

        /// <summary>
        /// A LAN module passes if its SiferReaders collection holds a reader of the firmware's
        /// reader type and, through a second Contains, a reader meeting the version condition.
        /// </summary>
        private void ApplySiferReaderFilter(FirmwareSummaryDetails selectedFirmware, FirmwareMatchMode currentMode, List<CriteriaOperator> viewFilters)
        {
            viewFilters.Add(
                new ContainsOperator(nameof(LanModuleDetails.SiferReaders),
                    new BinaryOperator("ReaderType", selectedFirmware.UnibusType)));

            // These conditions apply to the reader rows themselves, so the expanded detail grid
            // lists only matching readers.
            var relatedFilters = new List<CriteriaOperator>
            {
                new BinaryOperator("ReaderType", selectedFirmware.UnibusType)
            };

            // For any other mode this stays null, and only the reader-type condition applies.
            CriteriaOperator currentModeFilter = null;
            if (currentMode == FirmwareMatchMode.ReadyForUpdateOnline || currentMode == FirmwareMatchMode.ReadyForUpdateAll)
            {
                currentModeFilter = new BinaryOperator(nameof(FirmwareSummaryDetails.SortableFirmwareVersion),
                    selectedFirmware.SortableFirmwareVersion, BinaryOperatorType.Less);
            }
            else if (currentMode == FirmwareMatchMode.OnSelectedFirmware)
            {
                currentModeFilter = new BinaryOperator(nameof(FirmwareSummaryDetails.SortableFirmwareVersion),
                    selectedFirmware.SortableFirmwareVersion, BinaryOperatorType.Equal);
            }

            if (!ReferenceEquals(currentModeFilter, null))
            {
                viewFilters.Add(new ContainsOperator(nameof(LanModuleDetails.SiferReaders), currentModeFilter));
                relatedFilters.Add(currentModeFilter);
            }

            // Both the type and version conditions are ANDed on each reader row in gridViewSifer.
            gridViewSifer.ActiveFilterCriteria = GroupOperator.Combine(GroupOperatorType.And, relatedFilters);
        }

        /// <summary>
        /// Works like ApplySiferReaderFilter, but tests the UnibusModules collection on its
        /// UnibusType column and filters gridViewUnibus.
        /// </summary>
        private void ApplyUnibusModuleFilter(FirmwareSummaryDetails selectedFirmware, FirmwareMatchMode currentMode, List<CriteriaOperator> viewFilters)
        {
            viewFilters.Add(
                new ContainsOperator(nameof(LanModuleDetails.UnibusModules),
                    new BinaryOperator("UnibusType", selectedFirmware.UnibusType)));
            
            var relatedFilters = new List<CriteriaOperator>
            {
                new BinaryOperator("UnibusType",  selectedFirmware.UnibusType)
            };

            CriteriaOperator currentModeFilter = null;
            if (currentMode == FirmwareMatchMode.ReadyForUpdateOnline || currentMode == FirmwareMatchMode.ReadyForUpdateAll)
            {
                currentModeFilter = new BinaryOperator(nameof(FirmwareSummaryDetails.SortableFirmwareVersion), selectedFirmware.SortableFirmwareVersion, BinaryOperatorType.Less);
            }
            else if (currentMode == FirmwareMatchMode.OnSelectedFirmware)
            {
                currentModeFilter = new BinaryOperator(nameof(FirmwareSummaryDetails.SortableFirmwareVersion), selectedFirmware.SortableFirmwareVersion, BinaryOperatorType.Equal);
            }

            if (!ReferenceEquals(currentModeFilter, null))
            {
                viewFilters.Add(new ContainsOperator(nameof(LanModuleDetails.UnibusModules), currentModeFilter));
                relatedFilters.Add(currentModeFilter);
            }
            
            gridViewUnibus.ActiveFilterCriteria = GroupOperator.Combine(GroupOperatorType.And, relatedFilters);
        }
        
        /// <summary>
        /// Names the collection that holds the firmware's target. Gives an empty string when the
        /// type is None or is listed in UnibusModule.NotUniBusDevices.
        /// </summary>
        private string GetFilterColumnName(FirmwareSummaryDetails selectedFirmware)
        {
            switch (selectedFirmware.UnibusType)
            {
                case UnibusType.NetworkController:
                case UnibusType.M500Reader:
                    return nameof(LanModuleDetails.SiferReaders);
                default:
                    if(selectedFirmware.UnibusType != UnibusType.None && !UnibusModule.NotUniBusDevices.Contains(selectedFirmware.UnibusType))
                        return nameof(LanModuleDetails.UnibusModules);
                    break;
            }

            return "";
        }

        /// <summary>
        /// The form lists the modules of every controller, so no one controller is current and a
        /// file uploaded here keeps the default ownership (0, shared by all).
        /// </summary>
        private long GetCurrentControllerEntityId() => 0L;

        private void OnUploadFirmwareClick(object sender, EventArgs e)
        {
            string selectedFile;
            using (var fileDialog = new OpenFileDialog {Filter = @"Firmware files (*.dld)|*.dld|All files (*.*)|*.*"})
            {
                // Cancel or a blank file name ends the upload with nothing saved.
                if (fileDialog.ShowDialog() != DialogResult.OK || string.IsNullOrWhiteSpace(fileDialog.FileName))
                    return;

                selectedFile = fileDialog.FileName;
                // Names must pass the FAT 8.3 check before anything is sent to the data services.
                if (!FileHelper.IsValidFATFormatFileName(selectedFile))
                {
                    MessageBox.Show(TS.Translate("Only DOS-format file names (8 characters name; 3 characters extension) can be uploaded to the controller."));
                    return;
                }
            }

            try
            {
                ControllerFileDataObject fileData = ControllerFileDataObject.Create(selectedFile);
                // Owner id 0 comes from GetCurrentControllerEntityId, since the form has no single
                // controller.
                fileData.ControllerID = this.GetCurrentControllerEntityId();
                ClientContext.ClientSession.DataServices.SaveEntity(fileData);

                //Load the saved firmware file just to be sure we can refresh the firmware-lookup dictionary correctly.
                ControllerFileObject savedFile = ClientContext.ClientSession.DataServices.GetObjectById<ControllerFileObject>(fileData.ID);
                if(savedFile == null)
                    return;

                // The saved object supplies the target types and version string for the cache key.
                // A version string that Version cannot parse throws, and the catch below reports
                // it.
                if (firmwareDetailsCache.TryGetValue((savedFile.TargetModuleType, savedFile.TargetUnibusType, new Version(savedFile.Version)), out FirmwareSummaryDetails existingDetails))
                {
                    // An existing summary is taken out of the list, given the new file and added
                    // back, so the cache and the list still share one object.
                    firmwareSummaries.Remove(existingDetails);
                    existingDetails.FirmwareFile = savedFile;
                }
                else
                {
                    // With no summary for this key, a new one is built from the saved file and
                    // cached before it is added to the list.
                    firmwareDetailsCache[(savedFile.TargetModuleType, savedFile.TargetUnibusType, new Version(savedFile.Version))] = existingDetails = new FirmwareSummaryDetails(savedFile);
                }

                firmwareSummaries.Add(existingDetails);
            }
            catch(Exception ex)
            {
                // Errors from creating, saving, reloading or parsing the file all end here as a
                // single message box.
                MessageBox.Show(TS.TranslateFS("Unable to load file {0}:\r\n{1}", selectedFile, ex.Message), TS.Translate("Error sending file"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnRemoveFirmwareClick(object sender, EventArgs e)
        {
            // The selected rows are copied to a list first, because the loop may remove rows from
            // firmwareSummaries as it goes.
            foreach (object selectedRow in tileViewFirmwareSummary.GetSelectedRows().Select(handle => tileViewFirmwareSummary.GetRow(handle)).ToList())
            {
                // Rows with no file are skipped, and so are auto-created files, which cannot be
                // removed here.
                if(selectedRow is FirmwareSummaryDetails row && row?.FirmwareFile != null && !row.FirmwareFile.AutoCreated)
                {
                    ClientContext.ClientSession.DataServices.DeleteObject(row?.FirmwareFile);
                    // When modules still run this firmware, only the file is deleted and the
                    // summary stays listed; otherwise it leaves both the cache and the list.
                    if (row.NumModulesOnFirmware == 0)
                    {
                        firmwareDetailsCache.TryRemove(row.GetKey(), out _);
                        firmwareSummaries.Remove(row);
                    }
                }
            }
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            // A wait form is shown for the whole time ReloadFirmwareSummaries runs.
            using (new WaitFormScope(this, TS.Translate("Loading Firmware Details"), TS.Translate("Please Wait...")))
            {
                ReloadFirmwareSummaries();
            }
        }
    }
}
