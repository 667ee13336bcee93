/*
 * Starts firmware updates and manages the LAN module and firmware grids on the update form.
 * StartFirmwareUpdate takes the first selected firmware summary and the modules flagged Selected
 * in lanModules. For controller firmware it checks the version against the application version and
 * against FirmwareVersions.MinimumFirmwareVersion, then sends one service request per module type.
 * The select and deselect handlers change the Selected flag only on modules shown in
 * gridViewModules, while OnMasterRowEmpty limits which detail relation a module row shows.
 * OnCustomColumnSort orders firmware tiles by target type through CompareTargetTypes, which ranks
 * each type by the pending upgrades on its latest firmware.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Client;
using IXLAVO;
using IXLAVO.Integriti.DbObjects.Messages;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;

namespace App.Schematics
{
    public partial class FirmwareUpdateForm : XtraForm
    {
        #region Event Handlers


        private void StartFirmwareUpdate(object sender, EventArgs e)
        {

            try
            {
                // GetSelectedRows yields row handles, and the first handle that maps to a non-null
                // summary is used.
                var selectedFirmware = (from r in tileViewFirmwareSummary.GetSelectedRows()
                                   select LookupFirmwareSummaryAt(r)).FirstOrDefault(f => f != null);
                // With no firmware selected the click does nothing and shows no message.
                if (selectedFirmware == null) return;

                if (selectedFirmware.FirmwareFile == null)
                {
                    MessageBox.Show(TS.Translate("Please select a firmware with an available file."), TS.Translate("Firmware Update"));
                    return;
                }

                // Modules come from the whole lanModules list, so a module that is selected but
                // filtered out of the grid is still updated.
                var selectedModules = (from r in lanModules where r.Selected == true select r).ToList<LanModuleDetails>();
                if (!selectedModules.Any())
                {
                    MessageBox.Show(TS.Translate("Please select a LAN module first."), TS.Translate("Firmware Update"));
                    return;
                }

                //Ensure we can do firmware update on the selected LAN modules
                if (selectedFirmware.FirmwareFile.FileType == FirmwareFileType.Firmware && selectedFirmware.FirmwareFile.TargetModuleType == ModuleType.Controller)
                {
                    //Check controller version before updating
                    Version osVersion = new Version(Misc.GetApplicationVersionString());
                    Version firmwareVersion;
                    // TryParse needs at least a major and minor part, so a null, empty or
                    // single-number version such as "25" fails here and stops the update.
                    if (!Version.TryParse(selectedFirmware.FirmwareFile.Version, out firmwareVersion))
                    {
                        MessageBox.Show(TS.Translate("Could not update firmware.\r\n\r\nCould not get firmware version information."), TS.Translate("Firmware Update"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    //Check for new firmware
                    if (firmwareVersion.Major > osVersion.Major || (firmwareVersion.Major == osVersion.Major && firmwareVersion.Minor > osVersion.Minor))
                    {
                        // Only Major and Minor are compared: with application version 25.1,
                        // firmware 25.2.0 raises the warning but 25.1.9 does not. Choosing OK goes
                        // on with the update.
                        if (DialogResult.Cancel == MessageBox.Show(TS.Translate("The selected firmware is newer than this software edition.\r\nThis is NOT supported.\r\n\r\nYou should cancel this update, and try again after updating your software."), TS.Translate("Firmware Update"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
                        {
                            return;
                        }
                    }

                    //Check for min controller version needed to do upgrade.
                    if (firmwareVersion.CompareTo(FirmwareVersions.MinimumFirmwareVersion) > 0)
                    {
                        // Runs only when the firmware is strictly above the minimum. Modules with
                        // a blank version are skipped, and an unparsable version makes new Version
                        // throw, which the outer catch reports.
                        if (selectedModules.Where(r => r.ModuleFirmwareVersion != null && r.ModuleFirmwareVersion.Trim() != "" && new Version(r.ModuleFirmwareVersion).CompareTo(FirmwareVersions.MinimumFirmwareVersion) < 0).Any())
                        {
                            MessageBox.Show(TS.TranslateFS("Could not update firmware to version {0}.\r\n\r\nOne or more of the Controllers selected for update are on a firmware version earlier then 25.1.0, and must be updated to that version first. The 25.1.0 firmware improved the firmware validation process, and so Controllers must be updated to that version before being upgraded to newer ones.\r\n\r\nPlease update the selected Controllers to version 25.1.0 first, before updating them to version {1}.", firmwareVersion.ToString(), firmwareVersion.ToString()), TS.Translate("Firmware Update"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }

                // Unboxing a null EditValue throws, which the outer catch reports.
                var lanModuleType = (LANModuleType)cboLanModuleType.EditValue;
                var fileInfo = new ControllerFileInfo(selectedFirmware.FirmwareFile);
                // Grouping by ModuleType sends one service call per type, and all calls share the
                // same fileInfo.
                foreach (var r in selectedModules.GroupBy(m => m.ModuleType))
                {
                    if (chkUpdateAllModulesOnController.Checked)
                    {
                        // This path passes distinct module template IDs together with the module,
                        // unibus and LAN types stored on the firmware summary, not the combo box
                        // values.
                        ClientContext.ClientSession.Services.ControllerFileServices.AutoUpdateFirmwareAllModules(selectedFirmware.FirmwareFile.ID, fileInfo, selectedFirmware.ModuleType, r.Select(m => m.ModuleTemplateID).Distinct().ToList<int>(), chkForceDefault.Checked, selectedFirmware.UnibusType, selectedFirmware.LanModuleType);
                    }
                    else
                    {
                        // This path passes each module's ID with the unibus and LAN types chosen
                        // in the combo boxes.
                        ClientContext.ClientSession.Services.ControllerFileServices.AutoUpdateFirmware(selectedFirmware.FirmwareFile.ID, fileInfo, r.Select(m => m.ID).ToList<long>(), chkForceDefault.Checked, (UnibusType)cboUnibusType.EditValue, lanModuleType);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends up here, including one from a later group after earlier
                // groups were already sent to the service.
                MessageBox.Show(ex.Message, TS.Translate("Error Starting Firmware Update"));
            }
        }


        
        /// <summary>
        /// Marks a detail relation as empty unless its name matches the filter column for the
        /// selected firmware, so a module row shows at most that one relation. With no firmware
        /// selected, e.IsEmpty is left as it was.
        /// </summary>
        private void OnMasterRowEmpty(object sender, MasterRowEmptyEventArgs e)
            {
                var selectedFirmware = (from r in tileViewFirmwareSummary.GetSelectedRows()
                                   select RowFirmwareSummaryAt(r)).FirstOrDefault(f => f != null);
                if (selectedFirmware == null) return;
                var relationName = gridViewModules.GetRelationName(e.RowHandle, e.RelationIndex);
                e.IsEmpty = !GetFilterColumnName(selectedFirmware).Equals(relationName);
            }

        private void SelectAllLanModules(object sender, EventArgs e)
        {
            #region Select All Button Clicked

            // Only rows currently in the grid are changed, so modules hidden by a filter keep
            // their Selected state.
            var gridRows = GetGridRows();
            foreach (var module in lanModules.Where(m => gridRows.Contains(m)))
            {
                module.Selected = true;
            }

            // The Selected flag is changed on the underlying objects, so the grid must refresh to
            // redraw the check boxes.
            gridViewModules.RefreshData();

            #endregion
        }

        private void DeselectAllLanModules(object sender, EventArgs e)
        {
            #region Unselect All Button Clicked

            var gridRows = GetGridRows();
            foreach (var module in lanModules.Where(m => gridRows.Contains(m)))
            {
                module.Selected = false;
            }

            gridViewModules.RefreshData();

            #endregion
        }

        private List<LanModuleDetails> GetGridRows()
        {
            var rows = new List<LanModuleDetails>();
            // DataRowCount counts rows left after filtering. A row that is not a LanModuleDetails
            // is added as null.
            for (int i = 0; i < gridViewModules.DataRowCount; i++)
            {
                rows.Add(gridViewModules.GetRow(i) as LanModuleDetails);
            }
            return rows;
        }



        private void OnCustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            #region Set firmware grid sort order

            //Take all firmwares that match
            var firstFirmware = e.RowObject1 as FirmwareSummaryDetails;
            // The custom order applies only when both rows are firmware summaries with different
            // target types; otherwise the grid's default sort is kept.
            if (firstFirmware != null)
            {
                var secondFirmware = e.RowObject2 as FirmwareSummaryDetails;
                if (secondFirmware != null && firstFirmware.TargetType != secondFirmware.TargetType)
                {
                    // -1 puts the first row ahead. The result is never 0, because the two target
                    // types differ here.
                    e.Result = CompareTargetTypes(firstFirmware.TargetType,
                                                                                            secondFirmware.TargetType)
                                                                    ? -1
                                                                    : 1;
                    e.Handled = true;
                }
            }

            #endregion
        }

        #endregion

        #region Comparators

        /// <summary>
        /// Returns true when target type x should sort before y, judged from the firmware summaries
        /// of each type.
        /// </summary>
        private bool CompareTargetTypes(string x, string y)
        {
            //Take all firmwares that match
            var xFirmware = firmwareSummaries
                .Where(f => f.TargetType == x)
                .OrderByDescending(f => f.SortableFirmwareVersion).ToList();

            // Each type must have at least one summary in firmwareSummaries, because the latest
            // firmware picked below is used without a null check.
            var yFirmware = firmwareSummaries
                .Where(f => f.TargetType == y)
                .OrderByDescending(f => f.SortableFirmwareVersion).ToList();

            //Get the latest recommended xFirmware that is the same module type as our selected modules
            FirmwareSummaryDetails xLatestFw = xFirmware.Where(f => f.IsRecommendedFirmware).FirstOrDefault() ??
                                               xFirmware.FirstOrDefault();
            // For example, 10 modules of the type with 7 already on the latest firmware gives 3 to
            // update.
            var xModsToUpdate = xLatestFw.TotalModulesOfType - xLatestFw.NumModulesOnFirmware;
            // A type counts as needing an update only when its chosen firmware is recommended and
            // some modules are not on it; a fallback firmware that is not recommended never
            // counts.
            var xNeedsUpdate = (xModsToUpdate != 0 ) && xLatestFw.IsRecommendedFirmware;

            //Get the latest recommended yFirmware that is the same module type as our selected modules
            FirmwareSummaryDetails yLatestFw = yFirmware.Where(f => f.IsRecommendedFirmware).FirstOrDefault() ??
                                               yFirmware.FirstOrDefault();
            var yModsToUpdate = yLatestFw.TotalModulesOfType - yLatestFw.NumModulesOnFirmware;
            var yNeedsUpdate = (yModsToUpdate != 0)  && yLatestFw.IsRecommendedFirmware;


            //Check if we need updates to x or y.
            if (xNeedsUpdate && yNeedsUpdate)
            {
                // On a tie only the first character of each target type is compared, and an empty
                // type compares as '\0'.
                if (xModsToUpdate == yModsToUpdate)
                {
                    //Sort by target type
                    return (x.FirstOrDefault()) <= (y.FirstOrDefault());
                }

                //if both recommended, pick the target type that needs the most upgrades.
                return xModsToUpdate > yModsToUpdate;
            }
            else if(xNeedsUpdate)
            {
                //If x is recommended, pick it over y
                return true;
            }
            else if(yNeedsUpdate)
            {
                //If y is recommended, pick it over x
                return false;
            }
            else
            {
                //If one has more modules then pick that.
                if (xLatestFw.TotalModulesOfType == yLatestFw.TotalModulesOfType)
                {
                    //Sort by target type
                    return (x.FirstOrDefault()) <= (y.FirstOrDefault());
                }

                // When neither type needs an update, the type with more modules sorts first, so 12
                // modules beats 5.
                return xLatestFw.TotalModulesOfType > yLatestFw.TotalModulesOfType;

            }

        }

        #endregion
        

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components, and it can be null when the
            // designer added none.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
