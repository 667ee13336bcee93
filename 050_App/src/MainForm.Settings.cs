using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Common;
using Microsoft.Win32;
using IXLAVO.Util;
using IXLAVO.Integriti.Client;
using System.CodeDom.Compiler;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace App {
    public sealed partial class MainForm : Form {

        private void SortGridColumns(object sender, EventArgs e) {
            // The data-source index is captured before sorting because row handles change when the
            // sort changes. The source index stays stable, so it is used afterwards to find the
            // same record's new handle.
            Int32 itemIndex = this.gridView.GetFocusedDataSourceRowIndex();
            // BeginSort/EndSort batch the grouping reset and the three sort changes into one
            // re-sort instead of one per assignment.
            this.gridView.BeginSort();
            this.gridView.ClearGrouping();
            this.gridView.ClearSorting();
            this.gridView.SortInfo.Clear();
            // Sort keys are applied in a fixed priority, SortIndex 0 then 1 then 2, all ascending,
            // so the earlier column wins ties. Each lookup throws if the named column is absent
            // from the view.
            this.gridView.Columns[PackedStringTable.ReadPackedString(1878)].SortIndex = 0;
            this.gridView.Columns[PackedStringTable.ReadPackedString(1878)].SortOrder = ColumnSortOrder.Ascending;
            this.gridView.Columns[PackedStringTable.ReadPackedString(1893)].SortIndex = 1;
            this.gridView.Columns[PackedStringTable.ReadPackedString(1893)].SortOrder = ColumnSortOrder.Ascending;
            this.gridView.Columns[PackedStringTable.ReadPackedString(1924)].SortIndex = 2;
            this.gridView.Columns[PackedStringTable.ReadPackedString(1924)].SortOrder = ColumnSortOrder.Ascending;
            this.gridView.EndSort();
            // A negative index means no row had focus, so nothing is refocused. The count check
            // skips refocusing when the record list shrank during the sort.
            if (itemIndex >= 0) {
                if (itemIndex < this.captureSession.dataRecords.Count) {
                    this.SelectRow(this.gridView.GetRowHandle(itemIndex));
                }
            }
        }
        private void SaveSettingsClick(object sender, EventArgs e) {
            String filter = "";
            if (this.columnCheckList.CheckedItems.Count > 0) {
                filter = this.columnCheckList.CheckedItems[0].ToString();
                // The value name is built from at most the first 8 characters of the first checked
                // item, cut further at the first separator. An empty check list gives an empty
                // suffix.
                if (filter.Length > 8) {
                    filter = filter.Substring(0, 8);
                }
                if (filter.Contains(PackedStringTable.ReadPackedString(1))) {
                    filter = filter.Substring(0, filter.IndexOf(PackedStringTable.ReadPackedString(1)));
                }
            }
            Object existInt = "";
            if (true == Microsoft.Win32.Registry.LocalMachine.GetValue(RegistryPaths.cKeyFilters, PackedStringTable.ReadPackedString(2254) + filter, ref existInt)) {
                // A stored Int32 is used as-is. A string counts as 1 unless it matches one
                // specific text, and any other type counts as 0. The later write of 1 - intPart
                // flips a 0/1 flag; an Int32 outside 0..1 would be written as its own complement.
                Int32 intPart = existInt is Int32 ? ((Int32)existInt) : (existInt is String ? ((existInt as String) != PackedStringTable.ReadPackedString(2277) ? 1 : 0) : 0);
                if (DialogResult.OK == System.Windows.Forms.MessageBox.Show((intPart == 0 ? PackedStringTable.ReadPackedString(2295) : PackedStringTable.ReadPackedString(2280)) + PackedStringTable.ReadPackedString(2308) + filter, PackedStringTable.ReadPackedString(2377), MessageBoxButtons.OKCancel)) {
                    Registry.LocalMachine.SetValue(RegistryPaths.cKeyFilters, PackedStringTable.ReadPackedString(2254) + filter, 1 - intPart);
                }
            }

            // The list is rebuilt whether or not the value was found or changed, so the check
            // boxes reflect the registry afterwards.
            this.LoadSettings(null, null);
        }

        private void HandleNoOp(object sender, EventArgs e) {
        }

        private void LoadSettings(object sender, EventArgs e) {
            Dictionary<String, String> miruList = new Dictionary<String, String>();
            try {
                // The subkey is only reopened when the path text changed. Any registry failure
                // clears lastFilePath, forcing a reopen on the next call.
                if (this.lastFilePath != this.filterTextBox.Text) {
                    this.lastFilePath = this.filterTextBox.Text;
                    this.registryKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(this.lastFilePath.Replace(PackedStringTable.ReadPackedString(2426), ""));
                }
                foreach (String subKeyName in this.registryKey.GetValueNames()) {
                    String itemTag = subKeyName.Replace(PackedStringTable.ReadPackedString(2254), "").Trim();
                    if (subKeyName.Length > 0) {
                        // Dictionary.Add throws on a duplicate tag after trimming. That is caught
                        // by the outer handler, which leaves the entries gathered so far.
                        miruList.Add(itemTag, PackedStringTable.ReadPackedString(2465) + Convert.ToString(this.registryKey.GetValue(subKeyName)) + PackedStringTable.ReadPackedString(2470));
                    }
                }
            } catch (Exception) {
                this.lastFilePath = "";
            }
            try {
                string[] trafficHosts = new string[0];
                try {
                    trafficHosts = Regex.Split(this.columnListTextBox.Text, PackedStringTable.ReadPackedString(2473));
                } catch (Exception) {
                }
                foreach (string trafficHost in trafficHosts) {
                    string cStrLabel = PackedStringTable.ReadPackedString(2512);
                    int labelIndex  = trafficHost.IndexOf(cStrLabel);
                    if (labelIndex >= 0) {
                        int labelOffset = labelIndex + cStrLabel.Length;
                        int separator = trafficHost.IndexOf(PackedStringTable.ReadPackedString(2537), labelOffset);
                        // With no separator after the label, the label runs to the end of the
                        // entry.
                        if (0 > separator) {
                            separator = trafficHost.Length;
                        }
                        string label = trafficHost.Substring(labelOffset, separator - labelOffset);
                        if (false == miruList.ContainsKey(label)) {
                            miruList.Add(label, "");
                        }
                        // The marker is appended at most once per label, even when several entries
                        // share a label.
                        if (false == miruList[label].Contains(PackedStringTable.ReadPackedString(2540))) {
                            miruList[label] = miruList[label] + PackedStringTable.ReadPackedString(2563);
                        }
                    }
                }
                string filter = "";
                if (this.columnCheckList.CheckedItems.Count > 0) {
                    filter = this.columnCheckList.CheckedItems[0].ToString();
                }
                // The list is disabled while it is rebuilt and is only re-enabled if the rebuild
                // finishes without throwing.
                this.columnCheckList.Enabled = false;
                this.columnCheckList.Items.Clear();
                foreach (string key in miruList.Keys) {
                    this.columnCheckList.Items.Add(key + PackedStringTable.ReadPackedString(940) + miruList[key]);
                    // Items are rechecked by substring match against the previously checked text,
                    // so several items can end up checked.
                    if (filter.Contains(key)) {
                        this.columnCheckList.SetItemCheckState(this.columnCheckList.Items.Count - 1, CheckState.Checked);
                    }
                }
                // When nothing matched, the last item is checked, so a non-empty list always has a
                // selection.
                if (this.columnCheckList.CheckedItems.Count == 0) {
                    if (this.columnCheckList.Items.Count > 0) {
                        this.columnCheckList.SetItemCheckState(this.columnCheckList.Items.Count - 1, CheckState.Checked);
                    }
                }
                this.columnCheckList.Enabled = true;
            } catch (Exception) {
            }
        }
        private void ReloadGrid(object sender, EventArgs e) {
            this.captureSession.QueryDataAsync();
            this.applyButton.Enabled = true;
        }
        private void LoadFocusedRowInfo(object sender, EventArgs e) {
            HardwareBrowserForm browserForm = new HardwareBrowserForm();
            lock (this.selectedItem) {
                if (this.gridView.FocusedRowHandle >= 0) {
                    WellevioPacket packet = this.gridView.GetFocusedRow() as WellevioPacket;
                    if (packet != null) {
                        // Only the text before the first space of the description is used as the
                        // filter seed.
                        String source = packet.DetailedDescription.Split(new char[] { ' ' })[0];
                        browserForm.FilterPlaceholder = source.Replace(PackedStringTable.ReadPackedString(2588), PackedStringTable.ReadPackedString(2597));
                        String separator = PackedStringTable.ReadPackedString(2602);
                        browserForm.DefaultDetails = PackedStringTable.ReadPackedString(2649) + separator + packet.Raw;
                    }
                }
            }
            // The window opens even when no packet row has focus, in which case it has default
            // contents.
            browserForm.Show();
        }
        
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
