/*
 * Handles the review grid's context-menu actions, selection tracking, live-refresh pausing,
 * progress flyout and time-period toolbar. The menu handlers all read the selectedReview field and
 * act on its Object_1 or Object_2 payload: they enrol an RF sensor on a module, copy card text or
 * bytes to the clipboard, or start a new user holding a card. The selection and scroll handlers
 * share LiveRefreshPaused, isPopupVisible and isColumnsSorted to decide when live updates stop and
 * when they resume. UpdateSelectedReview stores the first selected row's ID in selectedLayoutId,
 * and SelectStoredRow finds that ID again after the data is reshuffled. Time-period changes
 * rebuild the toolbar, set AutoRefreshEnabled and queue a throttled reload.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using IXLAVO.Integriti.Client.UI.Modules.ReviewList;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    using BarItemVisibility = DevExpress.XtraBars.BarItemVisibility;
    using ItemClickEventArgs = DevExpress.XtraBars.ItemClickEventArgs;
    using WindowsKeys = System.Windows.Forms.Keys;

    /// <summary>
    /// A view for displaying <see cref="Review"/>s
    /// </summary>
    public partial class ReviewListView : ReviewFilterHost
    {
        private void EnrollRfSensor(object sender, ItemClickEventArgs e)
        {
            if (selectedReview.Type != ReviewBase.ReviewTypes.RFZone)
            {
                return;
            }

            // A null Object_1 becomes an empty string, which the next line turns into zero, so
            // both missing and empty IDs reach the same error message.
            var sensorIDString = selectedReview.Object_1 == null ? "" : Convert.ToString(selectedReview.Object_1);
            // The ID text is parsed as hexadecimal, so "1A2B" becomes 6699; the success message
            // prints it back in hex with {0:X}.
            var sensorID = string.IsNullOrEmpty(sensorIDString) ? 0 : Convert.ToUInt32(sensorIDString, 16);
            var entity = selectedReview.Entity_1;

            if (sensorID == 0 || entity == null)
            {
                MessageBox.Show(TS.Translate("Unable to find Sensor ID or associated RF Expander Module"), TS.Translate("Error"));
                return;
            }

            // The module is fetched by the review entity's ID; a null result covers both a deleted
            // module and one the session may not see.
            var radioExpanderModule = ClientContext.ClientSession.DataServices.GetObjectById<RadioExpanderModule>(entity.ID);

            if (radioExpanderModule == null)
            {
                MessageBox.Show(TS.TranslateFS("Either Module '{0}' does not currently exist, or you have no permissions to it.", entity.Address), TS.Translate("Error"));
                return;
            }

            int firstEmptySpot = -1;

            // The loop checks all slots 1 to 32 rather than stopping at the first empty one,
            // because a matching ID in any later slot must still abort. For example, with slot 3
            // empty and slot 7 already holding the sensor, the method shows "Already Enrolled" and
            // writes nothing.
            for (int i = 1; i <= 32; i++)
            {
                if (radioExpanderModule.GetDynamic<uint>("RfSensorID" + i) == sensorID)
                {
                    MessageBox.Show(TS.TranslateFS("This sensor is already enrolled to {0}", radioExpanderModule.Name), TS.Translate("Already Enrolled"));
                    return;
                }
                // Only the lowest-numbered empty slot is remembered; later empty slots are ignored
                // once firstEmptySpot is set.
                if (firstEmptySpot < 0)
                {
                    if (radioExpanderModule.GetDynamic<uint>("RfSensorID" + i) == 0)
                    {
                        firstEmptySpot = i;
                    }
                }
            }

            if (firstEmptySpot < 0)
            {
                MessageBox.Show(TS.TranslateFS("Module: '{0}' has no available Sensor Registration slots.", radioExpanderModule.Name), TS.Translate("Error"));   
                return;
            }

            // The change exists only on the local object until SaveEntity persists it.
            radioExpanderModule.SetDynamic("RfSensorID" + firstEmptySpot, sensorID);
            ClientContext.ClientSession.DataServices.SaveEntity(radioExpanderModule);
            MessageBox.Show(TS.TranslateFS("Sensor {0:X} Successfully registered with Module: '{1}'", sensorID, radioExpanderModule.Name), TS.Translate("Success"));
        }

        /// <summary>
        /// Copy the card number from the current review record to the clipboard.
        /// </summary>
        private void CopyCardNumber(object sender, ItemClickEventArgs e)
        {
            if (selectedReview.Type != ReviewBase.ReviewTypes.CardInfo)
            {
                return;
            }

            // Both transition checks below may assign this; when a transition falls in both sets,
            // the direct-entry value in Object_2 wins because it is assigned last.
            var cardNumber = "";

            // If the reader transition was a PIN entry, there is no CardNumber and PIN
            // code is in the Object
            if (ReviewBase.SiteCode_Transitions.Contains(selectedReview.Transition) && selectedReview.Object_1 != null)
            {
                cardNumber = Convert.ToString(selectedReview.Object_1);
            }

            // If the reader transition was a DirectEntry, Object_2 is either the Facility Code (if a standard
            // 26 bit card read), or just the card number (37 Bit, etc.). Other formats are possible based
            // on the "Direct Entry Display" configuration on the "IO Module" page of the reader
            if (ReviewBase.DirectEntry_Transitions.Contains(selectedReview.Transition))
            {
                // Object_2 is used only when it is a string, so a null value or any other type
                // leaves cardNumber empty and leads to the error message.
                if (selectedReview.Object_2 is string cardFormat)
                {
                    cardNumber = cardFormat;
                }
            }

            if (string.IsNullOrEmpty(cardNumber))
            {
                XtraMessageBox.Show(
                    TS.Translate("Unable to retrieve the card number from the selected Review Record."),
                    TS.Translate("Unable To Copy Card Number"));
                return;
            }

            Clipboard.SetText(cardNumber);
        }

        /// <summary>
        /// Copy the Card data from the current review record to the clipboard.
        /// </summary>
        private void CopyCardData(object sender, ItemClickEventArgs e)
        {
            // If the reader transition was a DirectEntry, the full card data is in
            // Object_1.
            if (!ReviewBase.DirectEntry_Transitions.Contains(selectedReview.Transition))
            {
                return;
            }

            var cardExtendedData = "";

            // Only a byte array in Object_1 is accepted; any other payload leaves the text empty
            // and shows the message below.
            if (selectedReview.Object_1 is byte[] cardExtendedDataBytes)
            {
                cardExtendedData = HexConverter.ToHex(cardExtendedDataBytes ?? new byte[0]);
            }

            if (string.IsNullOrEmpty(cardExtendedData))
            {
                XtraMessageBox.Show(
                    TS.Translate("Unable to retrieve the card data from the selected Review Record."),
                    TS.Translate("Unable To Copy Card Data"));
                return;
            }

            Clipboard.SetText(cardExtendedData);
        }

        /// <summary>
        /// Associates a card found in the Review table with a user. If there is no card with a matching FC and CN,
        /// we will try and create one. 
        /// </summary>
        private void AddCardFromReview(object sender, ItemClickEventArgs e)
        {
            if (selectedReview.Type != ReviewBase.ReviewTypes.CardInfo)
            {
                return;
            }

            // The lookup or creation uses the site focused in navigation, and a null result is
            // reported as a missing card template.
            var card = ClientContext.ClientSession.Services.UtilityServices.CardfromReview(selectedReview, NavigationState.Instance.FocussedSite);
            if (card == null)
            {
                // Pop Up Message
                MessageBox.Show(TS.Translate(
                    "Unable to create a matching card\r\n\r\nMake sure a suitable card template exists."));

                return;
            }

            // A card that already belongs to a user needs explicit confirmation; any answer other
            // than Yes stops before a new user is created.
            if (card.User != null && DialogResult.Yes != MessageBox.Show(
                TS.TranslateFS(
                    "A matching card is already associated with {0}\r\n\r\nIf you continue (and save the new user) this card will be removed from {0}\r\n\r\nContinue?",
                    card.User.ToString()), TS.Translate("Card Already Allocated"), MessageBoxButtons.YesNo,
                MessageBoxIcon.Question))
            {
                return;
            }

            // A fresh User is created, given the card and opened in an editor; the card is
            // attached only to this unsaved object here.
            var user = ClientMetadataHolder.Instance.CreateEntity(typeof(User), 0) as User;
            user.Cards.Add(card);
            ClientMetadataHolder.Instance.OpenEntityEditor(user, true);
        }

        /// <summary>
        /// Opens the review record under the mouse in an editor window
        /// </summary>
        void OpenReviewRecord(object sender, EventArgs e)
        {
            // The screen mouse position is converted to grid client coordinates so the hit test
            // finds the row under the cursor rather than the focused row.
            GridHitInfo hitInfo = gridView.CalcHitInfo(gridView.GridControl.PointToClient(Control.MousePosition));

            // Negative handles, such as group rows or no row at all, are skipped, so only data
            // rows open an editor.
            if (hitInfo.RowHandle >= 0)
            {
                var review = gridView.GetRow(hitInfo.RowHandle) as Review;
                var form = new ItemEditorForm(new ObjectEditorProvider())
                {
                    DataSource = review,
                };
                // The editor is shown modeless and owned by the main form, so the review list
                // stays usable while it is open.
                form.Show(ClientMetadataHolder.Instance.MainForm);
            }
        }

        private void OnSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            var rows = gridView.GetSelectedRows();

            SelectedRowCount = rows.Length;

            // wasMulti is true only when refresh was paused by something other than a multi-row
            // selection, for example by scrolling in TrackScrollPosition.
            bool wasMulti = LiveRefreshPaused && !isPopupVisible;
            // Trace: from unpaused, selecting two rows sets paused and isPopupVisible. Dropping
            // back to one row then gives wasMulti false, so the pause lifts. A pause set by
            // scrolling has isPopupVisible false, so it survives selection changes.
            LiveRefreshPaused = rows.Length >= 2 || (LiveRefreshPaused && !isPopupVisible);
            isPopupVisible = !wasMulti && !(rows.Length < 2);

            if (rows.Length >= 1)
            {
                var first = gridView.GetRow(rows[0]) as ReviewBase;
                // A non-review first row returns before either span is updated, so
                // SelectionTimeSpan keeps its previous value.
                if (first == null)
                {
                    return;
                }

                SelectionDateTime = first.UTCTimeGenerated.ToLocalTime();
            }

            if (rows.Length >= 2)
            {
                var firstRow = gridView.GetRow(rows[0]);
                var lastRow = gridView.GetRow(rows[rows.Length - 1]);

                // Rows not yet loaded have no timestamp, so TimeSpan.MaxValue marks the span as
                // unknown.
                if (firstRow is NotLoadedObject || lastRow is NotLoadedObject)
                {
                    SelectionTimeSpan = TimeSpan.MaxValue;
                    return;
                }

                var first = firstRow as ReviewBase;
                var last = lastRow as ReviewBase;

                if (first != null && last != null)
                {
                    // Abs keeps the span positive whichever way the grid is sorted: a first row at
                    // 10:05 and a last row at 10:00 give five minutes.
                    SelectionTimeSpan = TimeSpan.FromTicks(Math.Abs((last.UTCTimeGenerated - first.UTCTimeGenerated).Ticks));
                }

                return;
            }

            // Reached only with zero or one selected row, where there is no span to measure.
            SelectionTimeSpan = TimeSpan.Zero;
        }

        /// <summary>
        /// Update the "Current Selection" to remember after refresh and when data is changed.
        /// </summary>
        protected override void UpdateSelectedReview()
        {
            if (gridView.SelectedRowsCount <= 0)
            {
                selectedLayoutId = Guid.Empty;
                return;
            }

            var selectedRows = gridView.GetSelectedRows();
            var firstSelectedRowHandle = selectedRows[0];
            var selectedRow = (gridView.GetRow(firstSelectedRowHandle) as Review);
            // Only the first selected row is remembered; a row that is not a Review stores
            // Guid.Empty, which makes SelectStoredRow do nothing.
            selectedLayoutId = selectedRow?.ID ?? Guid.Empty;
            // isUpdating is true only for the DateRange and InvestigateEvent periods, and it
            // decides whether SelectStoredRow also moves focus to the restored row.
            isUpdating = TimePeriodItem.EditValue is ReviewTimePeriod timePeriod &&
                         (timePeriod == ReviewTimePeriod.DateRange ||
                          timePeriod == ReviewTimePeriod.InvestigateEvent);
        }

        protected override void RefreshRowSelection()
        {
            SelectStoredRow(false);
        }

        private void QueueSelectionRefresh(object sender, EventArgs e)
        {
            if (LiveRefreshPaused)
            {
                return;
            }

            // BeginInvoke posts FocusPendingRow to the UI message queue, so it runs after the
            // current event finishes instead of inside it.
            BeginInvoke(new System.Windows.Forms.MethodInvoker(FocusPendingRow));
        }

        /// <summary>
        /// Reselect the remembered row.
        /// Doesn't actually pull any data, just shuffles local data.
        /// </summary>
        private void SelectStoredRow(bool noFollow)
        {
            if (selectedLayoutId == Guid.Empty)
            {
                return;
            }

            // The stored ID is looked up in the controller's list first and then mapped to a grid
            // row handle.
            int rowHandle = gridView.GetRowHandle(Controller.IndexOf(selectedLayoutId));

            if (noFollow)
            {
                // With noFollow the ID is forgotten after this one lookup, so later refreshes stop
                // reselecting the row.
                selectedLayoutId = Guid.Empty;
            }

            if (rowHandle < 0 ||
                rowHandle > gridView.RowCount)
            {
                return;
            }

            // Under descending order the index is mirrored: with Controller.Count 100, handle 10
            // becomes 89.
            if (GetPrimarySortOrder() == DevExpress.Data.ColumnSortOrder.Descending)
            {
                rowHandle = Controller.Count - rowHandle - 1;
            }

            // Clearing first leaves exactly one selected row, the restored one.
            gridView.ClearSelection();
            gridView.SelectRow(rowHandle);

            if (isUpdating)
            {
                gridView.FocusedRowHandle = rowHandle;
            }
        }

        void TrackScrollPosition(object sender, EventArgs e)
        {
            DevExpress.Data.ColumnSortOrder sortOrder = GetPrimarySortOrder();

            // The test asks whether the view is at one end: under ascending order the last data
            // row is visible, and under descending order the top row index is 0.
            if ((sortOrder == DevExpress.Data.ColumnSortOrder.Ascending &&
                 gridView.IsRowVisible(gridView.GetRowHandle(gridView.DataRowCount - 1)) == RowVisibleState.Visible) ||
                (sortOrder == DevExpress.Data.ColumnSortOrder.Descending && gridView.TopRowIndex == 0))
            {
                // isColumnsSorted records that this method set the pause, so reaching the end
                // lifts only a pause it caused itself.
                if (isColumnsSorted)
                {
                    LiveRefreshPaused = false;
                }

                isColumnsSorted = false;
                return;
            }

            // Away from that end, any scroll that moves the top row off the focused row pauses
            // live refresh and marks the pause as set by scrolling.
            if (gridView.TopRowIndex != gridView.FocusedRowHandle)
            {
                isColumnsSorted = true;
                LiveRefreshPaused = true;
            }
        }

        /// <summary>
        /// Retrieve the primary column sort order of the grid view, descending if it has none.
        /// </summary>
        private DevExpress.Data.ColumnSortOrder GetPrimarySortOrder()
        {
            // With no sort at all, Descending is returned, and SelectStoredRow then applies its
            // mirroring.
            if (gridView?.SortInfo == null || !gridView.SortInfo.Any())
            {
                return DevExpress.Data.ColumnSortOrder.Descending;
            }

            return gridView.SortInfo[0].SortOrder;
        }

        protected override void SubscribeToProgress()
        {
            // The base subscription runs first, and the controller handler is attached only when a
            // controller exists.
            base.SubscribeToProgress();
            if (Controller != null)
            {
                Controller.Progress += OnProgressChanged;
            }
        }

        private void OnProgressChanged(object sender, ProgressEventArgs args)
        {
            if (InvokeRequired)
            {
                // Progress may arrive on a worker thread, so the call is re-entered on the UI
                // thread with a blocking Invoke before any control is touched.
                Invoke(new System.Windows.Forms.MethodInvoker(() => OnProgressChanged(sender, args)));
                return;
            }

            progressPanel.Description = args.Text;

            if (args.Status == ProgressEventArgs.ProgressStatus.InProgress)
            {
                // While work is running, the flyout stays hidden and the caption, buttons and logo
                // are left unchanged.
                flyoutPanel.HidePopup();
                return;
            }

            // The popup opens only when the hosting form has focus, so a background window does
            // not pop it up.
            if (!flyoutPanel.IsPopupOpen && FindForm().ContainsFocus)
            {
                flyoutPanel.ShowPopup();
            }

            // After the work ends the close button is shown and the cancel button is hidden, since
            // there is nothing left to cancel.
            flyoutPanel.OptionsButtonPanel.Buttons.FirstOrDefault(IsCloseButton).Properties.Visible = true;
            flyoutPanel.OptionsButtonPanel.Buttons.FirstOrDefault(IsCancelButton).Properties.Visible = false;

            if (args.Status == ProgressEventArgs.ProgressStatus.Failed)
            {
                logoPicture.BackgroundImage = ImageResources.DBEdit_Config_Warning_48x48;
                progressPanel.Caption = TS.Translate("WARNING");
            }
            else if (args.Status == ProgressEventArgs.ProgressStatus.Error)
            {
                logoPicture.BackgroundImage = ImageResources.DBEdit_Error_48x48;
                progressPanel.Caption = TS.Translate("FAILED");
            }
            else
            {
                progressPanel.Caption = TS.Translate("Updating Review Filter");
            }

            // The logo appears only for Failed or Error; for other final states the generic
            // caption is shown and the previous image stays hidden.
            logoPicture.Visible = args.Status == ProgressEventArgs.ProgressStatus.Failed ||
                                  args.Status == ProgressEventArgs.ProgressStatus.Error;
        }

        void PostEditorOnClick(object sender, EventArgs e)
        {
            // Committing the active bar editor's pending value makes its EditValue, and the change
            // handlers that watch it, see the edit at once.
            barManager.ActiveEditItemLink.PostEditor();
        }

        void OnTimePeriodChanged(object sender, EventArgs e)
        {
            // A null or non-period EditValue becomes null here, which compares unequal to Live.
            var timePeriod = ((BarEditItem)sender).EditValue as ReviewTimePeriod?;
            if (timePeriod == ReviewTimePeriod.Live)
            {
                // Choosing Live restarts the live window from the current UTC time before the
                // throttled reload.
                LiveStartTime = DateTime.UtcNow;
            }
            refreshThrottle.DebounceWithNagles(HandleDataChanged, 60000);
        }

        void OnSearchKeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifiers, so only a plain Return starts a reload; Shift+Return is
            // ignored.
            if (e.KeyData != WindowsKeys.Return)
                return;
            refreshThrottle.Debounce(HandleReloadRequest, false);
            // Marking the key handled stops the editor from processing Return any further.
            e.Handled = true;
        }

        void OnRefreshClicked(object sender, ItemClickEventArgs e)
        {
            // A manual refresh also restarts the live window from now.
            LiveStartTime = DateTime.UtcNow;
            RefreshList();
        }

        void OnTimePeriodSelected(object sender, EventArgs e)
        {
            var editor = sender as ComboBoxEdit;
            if (editor == null)
            {
                return;
            }
            var item = editor.SelectedItem as ImageComboBoxItem;
            // Only an image-combo item whose value is a ReviewTimePeriod is applied; any other
            // selection is ignored.
            if (item?.Value is ReviewTimePeriod timePeriod)
            {
                ApplyTimePeriod(timePeriod);
            }
        }

        void ApplyTimePeriod(ReviewTimePeriod timePeriod)
        {
            // BeginUpdate batches the visibility changes, and the finally block ensures EndUpdate
            // runs even if one of them throws.
            barManager.BeginUpdate();
            try
            {
                //Hide all
                foreach (BarItemLink link in topBar.ItemLinks)
                {
                    // These five items stay on every period; every other top-bar item is hidden,
                    // then the switch shows the ones the chosen period needs.
                    if (link.Item != TimePeriodItem && link.Item != showAllItem && link.Item != createFilterItem && link.Item != LiveRefreshButton && link.Item != DisplayThemeButton)
                    {
                        link.Item.Visibility = BarItemVisibility.Never;
                    }
                }

                //Show needed controls
                switch (timePeriod)
                {
                    case ReviewTimePeriod.Live:
                        printItem.Visibility = BarItemVisibility.Always;
                        AutoRefreshEnabled = true;
                        break;

                    case ReviewTimePeriod.RecentHistory:
                        RecentUnitsItem.Visibility = BarItemVisibility.Always;
                        RecentAmountItem.Visibility = BarItemVisibility.Always;
                        AutoRefreshEnabled = true;
                        break;

                    case ReviewTimePeriod.DateRange:
                        DateFromItem.Visibility = BarItemVisibility.Always;
                        DateToItem.Visibility = BarItemVisibility.Always;
                        AutoRefreshEnabled = false;
                        break;

                    case ReviewTimePeriod.InvestigateEvent:
                        InvestigateEventTimeItem.Visibility = BarItemVisibility.Always;
                        InvestigateEventButton.Visibility = BarItemVisibility.Always;
                        AutoRefreshEnabled = false;
                        break;
                }

                // Changing period always clears any pause left over from selection or scrolling.
                LiveRefreshPaused = false;

                LiveRefreshButton.Visibility = AutoRefreshEnabled ? BarItemVisibility.Always : BarItemVisibility.Never;
            }
            finally
            {
                barManager.EndUpdate();
            }
        }
    }
}
