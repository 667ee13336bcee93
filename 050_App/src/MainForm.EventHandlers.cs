/*
 * Event handlers for the main form, which shows a list of packets from a capture session in a
 * DevExpress grid and shows the focused packet in a rich-text editor with keyword highlighting. On
 * load, the form reads keywords, sorts the grid, loads settings and then loads frames. Import,
 * search and keyword buttons all feed back into the grid and the highlighter. Selecting rows
 * rewrites the editor and the search label. Keyword loading and row selection both hand their
 * results to the same KeywordHighlighter service and then rerun it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Services;

namespace App
{
    public sealed partial class MainForm : Form
    {
        /// <summary>
        /// The steps run in a fixed order: keywords, then the grid sort, then settings, then
        /// frames. An exception at any step skips every later step and shows no message.
        /// </summary>
        void HandleFormLoad(object sender, EventArgs e)
        {
            try
            {
                LoadKeywordsFromPattern(null, null);

                // Each of the three columns gets a sort index of 0, 1 and 2 in turn, all
                // ascending, so the grid sorts by the first column, then the second, then the
                // third.
                gridView.Columns[PackedStringTable.ReadPackedString(1878)].SortIndex = 0;
                gridView.Columns[PackedStringTable.ReadPackedString(1878)].SortOrder = ColumnSortOrder.Ascending;
                gridView.Columns[PackedStringTable.ReadPackedString(1893)].SortIndex = 1;
                gridView.Columns[PackedStringTable.ReadPackedString(1893)].SortOrder = ColumnSortOrder.Ascending;
                gridView.Columns[PackedStringTable.ReadPackedString(1924)].SortIndex = 2;
                gridView.Columns[PackedStringTable.ReadPackedString(1924)].SortOrder = ColumnSortOrder.Ascending;

                LoadSettings(null, null);

                SingletonHolder003.Invoke();

                LoadFrames();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Nothing is imported unless the user answers OK in the confirmation dialog.
        /// </summary>
        void ConfirmAndImport(object sender, EventArgs e)
        {
            if (SlotHolder26.Invoke(SingletonHolder0842.Invoke(PackedStringTable.ReadPackedString(1961), SingletonHolder0903.Call(columnListTextBox)), PackedStringTable.ReadPackedString(2072), MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }

            // The path list starts out empty. If listing the paths throws, no files are imported,
            // but LoadFrames still runs.
            string[] dumpFilePaths = new string[0];

            try
            {
                dumpFilePaths = SlotHolder18.Invoke(SingletonHolder0903.Call(columnListTextBox), PackedStringTable.ReadPackedString(2091));
            }
            catch (Exception)
            {
            }

            // Each path is handled on its own, so one file that fails does not stop the rest.
            foreach (string dumpFilePath in dumpFilePaths)
            {
                try
                {
                    SingletonHolder0352.Invoke(dumpFilePath);
                }
                catch (Exception)
                {
                }
            }
            
            // The frames are reloaded after every path has been tried, so the grid shows all the
            // imports together.
            LoadFrames();
        }

        /// <summary>
        /// This handler has an empty body, so raising the event does nothing.
        /// </summary>
        void OnPlaceholderClick(object sender, EventArgs e)
        {
        }

        void EnableApplyButton(object sender, EventArgs e)
        {
            applyButton.Enabled = true;
        }

        /// <summary>
        /// The lock flag is passed by ref, and the finally block releases the lock only when that
        /// flag was set. This way every early return below still releases a lock that was taken.
        /// </summary>
        void OnGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            object lockObject = this.selectedItem;
            bool lockTaken = false;
            try
            {
                SingletonHolder0542.Invoke(lockObject, ref lockTaken);

                // Exit early if this is the default
                if (gridView.FocusedRowHandle < 0)
                {
                    return;
                }

                // A focused row that is not a WellevioPacket leaves the editor as it was.
                WellevioPacket packet = gridView.GetFocusedRow() as WellevioPacket;

                if (packet == null)
                {
                    return;
                }

                var txtData = TextConverter.Invoke(SingletonHolder1373.Call(packet));

                editor.Text = SingletonHolder119.Call(txtData, PackedStringTable.ReadPackedString(836), PackedStringTable.ReadPackedString(982));
                // The pending text stays empty unless two or more rows are selected and their
                // source indexes differ. An empty value clears whatever pending text the
                // highlighter held before.
                string pendingText = "";
                searchLabel.Text = "";

                var indexes = gridView.GetSelectedRows();

                if (indexes.Length > 1)
                {
                    // Both bounds fold in each selected row's source index, starting from a large
                    // minimum and from zero.
                    var min = 268435455;
                    var max = 0;

                    foreach(var idx in indexes)
                    {
                        var sourceIndex = SingletonHolder134.Call(gridView, idx);
                        min = SingletonHolder0773.Invoke(min, sourceIndex);
                        max = SingletonHolder0663.Invoke(max, sourceIndex);
                    }

                    if (min < max)
                    {
                        // The difference between the values taken from the packets at max and at
                        // min is split into four parts. These parts are joined with the selection
                        // count to form the label text.
                        var diff = SingletonHolder0983.Invoke(SingletonHolder071.Call(SingletonHolder1003.Call(this.captureSession.Packets, max)), SingletonHolder071.Call(SingletonHolder1003.Call(this.captureSession.Packets, min)));
                        searchLabel.Text = string.Concat(new[]{((int)SingletonHolder0783.Invoke(ref diff)).ToString(), PackedStringTable.ReadPackedString(2126), 
                            SingletonHolder0522.Invoke(ref diff).ToString(), PackedStringTable.ReadPackedString(2139), 
                            SingletonHolder0872.Invoke(ref diff).ToString(), PackedStringTable.ReadPackedString(2148),
                            SingletonHolder1002.Invoke(ref diff).ToString(), PackedStringTable.ReadPackedString(2159),
                            indexes.Length.ToString(), PackedStringTable.ReadPackedString(2170)});

                        // The pending text comes from the end of the selection the user is not
                        // focused on. For min 3 and max 7, focusing row 7 takes text from packet
                        // 3, and any other focus takes text from packet 7.
                        int newSynCentre = (SlotHolder47.Call(gridView) == max) ? min : max;
                        pendingText = SingletonHolder119.Call(SingletonHolder1373.Call(SingletonHolder1003.Call(this.captureSession.Packets, newSynCentre)), PackedStringTable.ReadPackedString(836), PackedStringTable.ReadPackedString(982));
                    }
                }

                var service = editor.GetService<ISyntaxHighlightService>() as KeywordHighlighter;
                
                if (service != null)
                {
                    service.SetPendingText(pendingText);
                    HighlightRunner.Call(service);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    SingletonHolder0712.Invoke(lockObject);
                }
            }
        }

        void OnSecondaryClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The auto-refresh box is cleared first. Word-list entries come from group 1 of each match
        /// found in the detail box text. A match counts only when its processed text is still
        /// non-empty after the '"' characters are passed in.
        /// </summary>
        void LoadKeywordsFromPattern(object sender, EventArgs e)
        {
            autoRefreshCheck.Checked = false;

            List<string> words = SingletonHolder007.Invoke();

            MatchCollection mc = SlotHolder09.Call(SingletonHolder1363.Invoke(PackedStringTable.ReadPackedString(2183), RegexOptions.IgnorePatternWhitespace), SingletonHolder0903.Call(detailTextBox));

            foreach (Match m in mc)
                if (StringLength.Call(SingletonHolder1433.Call(SingletonHolder093.Call(SingletonHolder0282.Call(SingletonHolder043.Call(m.Groups, 1))), new[] { '"' })) > 0)
                    words.Add(SingletonHolder1433.Call(SingletonHolder093.Call(SingletonHolder0282.Call(SingletonHolder043.Call(m.Groups, 1))), new[] { '"' }));

            // The five buttons take the words in this order. With three words, the fourth and
            // fifth buttons get empty text.
            var buttons = SingletonHolder038.Invoke();
            SlotHolder03.Call(buttons, firstToggleButton);
            SlotHolder03.Call(buttons, exportButton);
            SlotHolder03.Call(buttons, clearButton);
            SlotHolder03.Call(buttons, copyButton);
            SlotHolder03.Call(buttons, fifthToggleButton);

            int idx = 0;

            foreach (Button btn in buttons)
            {
                btn.Text = SingletonHolder1352.Call(words) > idx ? words[idx] : "";
                // The second argument is true only when the button now has text, so the result
                // follows the word count.
                SingletonHolder124.Call(btn, (StringLength.Call(SingletonHolder0903.Call(btn)) > 0));

                idx++;
            }

            // Apply the highlighting
            var service = editor.GetService<ISyntaxHighlightService>() as KeywordHighlighter;

            if (service != null)
            {
                service.SetKeywords(words);
                HighlightRunner.Call(service);
            }
        }

        /// <summary>
        /// The search text comes only from a clicked button's text. Any other sender, an empty
        /// button, or an empty packet list makes the handler return without doing anything.
        /// </summary>
        void FindNextMatch(object sender, EventArgs e)
        {
            string search = "";

            if (sender is Button)
            {
                search = SingletonHolder0903.Call((Button)sender);
            }

            if (StringLength.Call(search) <= 0 ||
                SingletonHolder050.Call(this.captureSession.Packets) <= 0)
            {
                return;
            }

            autoRefreshCheck.Checked = false;

            // The search starts from the focused row's index, clamped at 0 below.
            int centre = SlotHolder47.Call(gridView);
            if (centre < 0)
            {
                centre = 0;
            }

            if (centre > SingletonHolder050.Call(this.captureSession.Packets))
            {
                centre = SingletonHolder050.Call(this.captureSession.Packets) - 1;
            }

            // Only a key state equal to Shift alone searches backwards. The centre row itself is
            // never tested. With ten packets and a centre of 4, the backward search tries 3 down
            // to 0 and then 9 down to 5. The forward search tries 5 to 9 and then 0 to 3.
            if (SingletonHolder0873.Invoke() == Keys.Shift)
            {
                // search backwards
                for (int i = centre - 1; i >= 0; i--)
                {
                    string entry = SingletonHolder064.Call(SingletonHolder1003.Call(this.captureSession.Packets, i));
                    // The text is compared in the current culture with case ignored, and any match
                    // position from 0 upward counts as a hit.
                    if (SingletonHolder0123.Call(entry, search, 0, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        SelectRow(gridView.GetRowHandle(i));
                        return;
                    }
                }

                // wrap-around search backwards
                for (int i = SingletonHolder050.Call(this.captureSession.Packets) - 1; i > centre; i--)
                {
                    string entry = SingletonHolder064.Call(SingletonHolder1003.Call(this.captureSession.Packets, i));
                    if (SingletonHolder0123.Call(entry, search, 0, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        SelectRow(gridView.GetRowHandle(i));
                        return;
                    }
                }

                return;
            }

            // search forwards           
            for (int i = centre + 1; i < SingletonHolder050.Call(this.captureSession.Packets);i++)
            {
                string entry = SingletonHolder064.Call(SingletonHolder1003.Call(this.captureSession.Packets, i));
                if (SingletonHolder0123.Call(entry, search, 0, StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    SelectRow(gridView.GetRowHandle(i));
                    return;
                }
            }

            // do a wrap-around search forwards
            for (int i = 0; i < centre; i++)
            {
                string entry = SingletonHolder064.Call(SingletonHolder1003.Call(this.captureSession.Packets, i));
                if (SingletonHolder0123.Call(entry, search, 0, StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    SelectRow(gridView.GetRowHandle(i));
                    return;
                }
            }
        }

        /// <summary>
        /// The handle comes from GetRowHandle for a packet index, so a match is shown at its place
        /// in the sorted grid.
        /// </summary>
        void SelectRow(int tgtHandle)
        {
            SingletonHolder1313.Call(gridView);
            SingletonHolder035.Call(gridView, tgtHandle);
            SingletonHolder0802.Call(gridView, tgtHandle);
            SingletonHolder138.Call(gridView, tgtHandle, false);
        }

        /// <summary>
        /// This handler has an empty body.
        /// </summary>
        void OnIdleEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This handler has an empty body.
        /// </summary>
        void OnPostLoad(object sender, EventArgs e)
        {
        }
    }
}
