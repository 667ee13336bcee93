/*
 * Edits the list of cards belonging to one user in a DevExpress grid bound to the bsRows
 * BindingSource. Cards are added through the toolbar commands, drag and drop, or the replacement
 * dialog, and each path skips a card whose ID is already listed. Removed cards go into
 * RemovedCards rather than being deleted. A per-row popup, opened from the extra-options button or
 * by right-clicking a row, is reconfigured by AdjustExtraOptions before it shows and drives the
 * replace, found, expiry and cloud-credential actions. AssociatedUser and a List<Card> DataSource
 * must be set before these commands run, because the handlers read both directly. Only the acquire
 * command saves entities itself; other changes stay on the in-memory card objects.
 */
namespace App.Schematics
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using IXLAVO.Integriti.Client;
    using IXLAVO.Integriti.Client.UI.Forms;
    using IXLAVO.Integriti.Common.Communication;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.SharedTypes.DTO;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Entity.Changes;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;

    [ComplexBindingProperties("DataSource")]
    public partial class CardsControl : XtraUserControl
    {
        /// <summary>
        /// User whose cards are shown. The acquire, manual-entry and replacement dialogs receive
        /// it, and acquiring may save it.
        /// </summary>
        private User _associatedUser;
        /// <summary>
        /// Re-entrancy guard for view_CellValueChanged: the SetRowCellValue calls made there raise
        /// CellValueChanged again, and those nested events must be ignored.
        /// </summary>
        private bool _isValueChanging;

        public CardsControl()
        {
            InitializeComponent();

            // Permission lookup and enum population run only at run time, not when the control is
            // hosted in the designer.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                var CardEditPermission = ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(Card)).Edit;
                var CardCreatePermission = ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(Card)).Create;

                // The three adding commands are disabled only when both Edit and Create
                // permissions are missing; either one alone keeps them enabled. Editing the State
                // column, however, needs Edit.
                if (!CardEditPermission && !CardCreatePermission)
                {
                    btnAdd.Enabled = btnAcquireCard.Enabled = btnEnterNumber.Enabled = false;
                }

                col_State.OptionsColumn.AllowEdit = CardEditPermission;

                // Fills the State column's image combo with the CredentialState values so the cell
                // can show and pick them.
                ActionHelpers.PopulateEnumItems(m_EditCardStatus, typeof(CredentialState));
            }
        }

        public User AssociatedUser
        {
            get
            {
                return _associatedUser;
            }
            set
            {
                _associatedUser = value;
            }
        }

        /// <summary>
        /// The getter returns null if bsRows holds anything other than a List&lt;Card&gt;, and most
        /// handlers call Find or Any on it without a null check. Setting a new list also starts a
        /// fresh RemovedCards so removals from the previous list do not carry over.
        /// </summary>
        [Bindable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        IRCategory("Data"),
        RefreshProperties(RefreshProperties.All)]
        public List<Card> DataSource
        {
            get
            {
                return bsRows.DataSource as List<Card>;
            }
            set
            {
                RemovedCards = new Dictionary<Guid, Card>();
                bsRows.DataSource = value;
            }
        }

        /// <summary>
        /// Cards taken out of the list, keyed by ID, so removing the same card twice leaves a
        /// single entry.
        /// </summary>
        private Dictionary<Guid, Card> _removedItems = new Dictionary<Guid, Card>();

        public Dictionary<Guid, Card> RemovedCards
        {
            get
            {
                return _removedItems;
            }
            set
            {
                _removedItems = value;
            }
        }

        /// <summary>
        /// Copies an edit to every selected row when two or more are selected. For example, setting
        /// State on row 3 while rows 1, 3 and 5 are selected writes the same value into all three.
        /// With a single selection the edit stays on its own row.
        /// </summary>
        private void view_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (_isValueChanging)
            {
                return;
            }
            int[] selectedRows = m_gridView.GetSelectedRows();
            if (selectedRows.Length < 2)
                return;

            //When cell values are changed. update the cells of all selected rows 
            _isValueChanging = true;
            foreach (int handle in selectedRows)
                m_gridView.SetRowCellValue(handle, e.Column, e.Value);
            _isValueChanging = false;
        }

        /// <summary>
        /// Opens the focused cell's editor as soon as the selection moves, unless an editor is
        /// already open.
        /// </summary>
        private void view_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (!m_gridView.IsEditing)
            {
                m_gridView.ShowEditor();
            }
        }

        /// <summary>
        /// Acts only when a card in an inactive state is being switched to an active state while it
        /// still has a start or expiry date (DateTimeOffset.MinValue means no date). Yes clears
        /// both dates, No keeps them and lets the change through, and Cancel rejects the new value.
        /// </summary>
        private void m_EditCardStatus_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            CredentialBase curCard = m_gridView.GetFocusedRow() as CredentialBase;
            if (curCard != null && !CredentialBase.ActiveCredentialStates.Contains(curCard.State))
            {
                CredentialState newState;
                if (e.NewValue is CredentialState && CredentialBase.ActiveCredentialStates.Contains(newState = (CredentialState)e.NewValue))
                {
                    if (curCard.StartDateTime > DateTimeOffset.MinValue || curCard.ExpiryDateTime > DateTimeOffset.MinValue)
                    {
                        switch (XtraMessageBox.Show(TS.Translate("Attempting to re-activate expired Credential: Would you like to clear the expiry on this Credential?"), TS.Translate("Activating Expiring Credential"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Hand))
                        {
                            case DialogResult.Yes:
                                curCard.StartDateTime = DateTimeOffset.MinValue;
                                curCard.ExpiryDateTime = DateTimeOffset.MinValue;
                                break;
                            case DialogResult.Cancel:
                                e.Cancel = true;
                                return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the entity picker for the property behind the focused column. The chosen object
        /// goes into the editor, and CloseEditor then commits it to the row.
        /// </summary>
        private void m_EditCardLink_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var sender_hl = (HyperLinkEdit)sender;

            if (FindEntityForm.SelectObject(m_gridView.DataController.Columns[m_gridView.FocusedColumn.FieldName].PropertyDescriptor, out object mostRecent, ItemEditorForm.FindOwnerDataSource(this), null, 0, null, FindEntityForm.CategoryLoadMode.Combined))
            {
                sender_hl.EditValue = mostRecent;
                m_gridView.CloseEditor();
            }
        }

        /// <summary>
        /// Deletes the focused row straight from the grid. Unlike RemoveCard, this does not reset
        /// the card or record it in RemovedCards.
        /// </summary>
        private void m_EditCardLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            m_gridView.DeleteRow(m_gridView.FocusedRowHandle);
            e.Handled = true;
        }

        /// <summary>
        /// The card-number link opens the card's own editor. Handled is then set even when there is
        /// no card, which suppresses the hyperlink editor's default action of opening its text as a
        /// link.
        /// </summary>
        private void m_EditCardLink_OpenLink_1(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            Card curCard = m_gridView.GetFocusedRow() as Card;
            if (curCard != null)
            {
                if (!e.Handled)
                {
                    ClientMetadataHolder.Instance.EditEntityItem(curCard.GetType(), curCard.GetEntityIdentity(), true);
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Offers two categories: "Available Cards" (cards in an active state with no user) and
        /// "All Cards" (no filter). The result is null when the picker is dismissed, and picked
        /// cards already in the list by ID are skipped.
        /// </summary>
        private void btnAdd_ItemClick_1(object sender, ItemClickEventArgs e)
        {
            var int_entities = new List<FindEntityForm.EntityCategory>();
            int_entities.Add(new FindEntityForm.EntityCategory(TS.Translate("Available Cards"), ImageResources.DBEdit_Card_16x16, typeof(Card), Filter.And(Filter.AnyOf("State", CredentialBase.ActiveCredentialStates), Filter.IsNull("User")), null));
            int_entities.Add(new FindEntityForm.EntityCategory(TS.Translate("All Cards"), ImageResources.DBEdit_Card_16x16, typeof(Card), null, null));
            var int_result = FindEntityForm.SelectObjects<Card>(int_entities, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);

            if (int_result != null)
            {
                foreach (var int_card in int_result.Where(x => DataSource.Find(existing => existing.ID == x.ID) == null))
                {
                    bsRows.Add(int_card);
                }
            }
        }

        private void btnAcquireCard_ItemClick(object sender, ItemClickEventArgs e)
        {
            Focus();

            // A credential can be acquired only for a saved user. A new or modified user is saved
            // first, and declining the prompt aborts the command.
            if (AssociatedUser.IsNew() || ORMUtilities.HasChanges(AssociatedUser))
            {
                if (DevExpress.XtraEditors.XtraMessageBox.Show(TS.Translate("There are unsaved changes to this User. Saving this User is required to generate or acquire a credential. Do you wish to save to continue?"), TS.Translate("Unsaved Changes"), MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }
                ClientContext.ClientSession.DataServices.SaveEntity(AssociatedUser);
            }

            using (SelectCredentialAcquireForm form = new SelectCredentialAcquireForm(AssociatedUser))
            {
                if (DialogResult.OK == form.ShowDialog())
                {
                    // A null selection is treated as empty. Each selected credential is saved if
                    // it is new or changed, then added unless a card with its ID is already
                    // listed.
                    foreach (var card in form.SelectedCredentials ?? new List<CredentialBase>())
                    {
                        if (card != null)
                        {
                            if (card.IsNew() || ORMUtilities.HasChanges(card))
                                ClientContext.ClientSession.DataServices.SaveEntity(card);

                            if (DataSource.Find(existing => existing.ID == card.ID) == null)
                                bsRows.Add(card);
                        }
                    }

                    // When the form does not ask for a user save, and the user's pending card
                    // additions already exist on the server, AcceptChanges clears all of the
                    // user's pending changes so it no longer reads as unsaved.
                    if (form.ShouldSaveUser)
                    {
                        ClientContext.ClientSession.DataServices.SaveEntity(AssociatedUser);
                    }
                    else if (HasCardChangeRequests(AssociatedUser))
                    {
                        AssociatedUser.AcceptChanges();
                    }
                }

                // The form's message is shown whether or not the dialog returned OK, with a
                // heading only when one is given.
                if (!string.IsNullOrWhiteSpace(form.Message))
                {
                    if (!string.IsNullOrWhiteSpace(form.Heading))
                        XtraMessageBox.Show(form.Message, form.Heading);
                    else
                        XtraMessageBox.Show(form.Message);
                }
            }
        }
        /// <summary>
        /// Returns true when the user's pending change set contains a collection Add, under the
        /// Card type-name property, referencing a Guid identity that the server's copy of the user
        /// already lists. For example, a pending add of card X where the stored user already has X
        /// gives true; a pending add of a card the server does not yet list gives false. The stored
        /// copy is fetched with GetObjectById on each call.
        /// </summary>
        private bool HasCardChangeRequests(User pUser)
        {
            if (pUser.GetChanges().HasChanges && pUser.GetChanges() is EntityChange int_change)
            {
                var int_typeName = AttributeHelper.GetTypeName(typeof(Card), true);
                var int_user = ClientContext.ClientSession.DataServices.GetObjectById<User>(pUser.ID);
                var int_ids = int_user.Cards.Select(x => x.ID);
                var int_refChanges = int_change.Changes.Where(x => x.PropertyName == int_typeName).Select(x => x.Value).OfType<CollectionChange>().SelectMany(x => x.Changes).Where(x => x.ChangeType == CollectionChangeType.Add).Select(x => x.Value).OfType<ReferenceChange>().Where(x => Guid.TryParse(x.Identity.ToString(), out Guid int_guid) && int_ids.Contains(int_guid));
                return int_refChanges.Count() > 0;
            }

            return false;
        }

        /// <summary>
        /// The manual-entry dialog works against AssociatedUser. After OK its EditedCard is added
        /// unless that ID is already listed; cancelling changes nothing.
        /// </summary>
        private void btnEnterNumber_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (ManualCardEntryForm form = new ManualCardEntryForm())
            {
                form.AssociatedUser = AssociatedUser;
                if (DialogResult.OK != form.ShowDialog())
                    return;

                if (DataSource.Find(existing => existing.ID == form.EditedCard.ID) == null)
                    bsRows.Add(form.EditedCard);
            }
        }

        /// <summary>
        /// Only the State and extra-options cells are coloured, and rows that are not Card objects
        /// keep the default style. When RowColors returns no colour, the fallback is Transparent.
        /// </summary>
        private void m_gridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (e.Column != col_State && e.Column != col_ExtraOptions)
                return;

            Card sourceRow = m_gridView.GetRow(e.RowHandle) as Card;

            if (sourceRow == null)
                return;

            if (e.Column == col_State)
            {
                // Cards in any active state get the DimmedOn colour; all other states get the OK
                // colour.
                if (CredentialBase.ActiveCredentialStates.Contains(sourceRow.State))
                    e.Appearance.BackColor = RowColors.GetStatusColor(StatusIntensity.DimmedOn, e.Appearance.ForeColor) ?? Color.Transparent;
                else
                    e.Appearance.BackColor = RowColors.GetStatusColor(StatusIntensity.OK, e.Appearance.ForeColor) ?? Color.Transparent;
            }
            else if (e.Column == col_ExtraOptions)
            {
                // Cards managed by Active Directory get a dimmed extra-options cell.
                if (sourceRow.ManagedByActiveDirectory)
                {
                    e.Appearance.BackColor = RowColors.GetStatusColor(StatusIntensity.DimmedOn, e.Appearance.ForeColor) ?? Color.Transparent;
                }
                else
                {
                    e.Appearance.BackColor = Color.Transparent;
                }
            }
        }

        /// <summary>
        /// Only DBObjectCollectionDragObject payloads are accepted. Within one, only Card items not
        /// already listed by ID are added, and other item types are ignored.
        /// </summary>
        private void grid_DragDrop(object sender, DragEventArgs e)
        {
            if (!(e.Data.GetData(typeof(DBObjectCollectionDragObject)) is DBObjectCollectionDragObject dragObjectCol))
                return;

            foreach (var card in dragObjectCol.Items.OfType<Card>().Where(x => DataSource.Find(existing => existing.ID == x.ID) == null))
            {
                bsRows.Add(card);
            }

            Focus();
        }

        private void grid_DragOver(object sender, DragEventArgs e)
        {
            // The drop effect stays None unless at least one item type in the dragged collection
            // is Card or derives from it.
            e.Effect = DragDropEffects.None;
            //if card object then allow
            if (e.Data.GetData(typeof(DBObjectCollectionDragObject)) is DBObjectCollectionDragObject dragObjectCol && dragObjectCol.ItemTypes.Any(itemType => typeof(Card).IsAssignableFrom(itemType)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void m_gridView_MouseUp(object sender, MouseEventArgs e)
        {
            var dgHitInfo = m_gridView.CalcHitInfo(e.Location);
            // Reacts only to a right-click on a data cell. A negative RowHandle (new-item or group
            // row) is excluded.
            if (e.Button != MouseButtons.Right || !dgHitInfo.InRowCell || dgHitInfo.RowHandle < 0)
                return;

            if (!(m_gridView.GetRow(dgHitInfo.RowHandle) is Card card))
                return;

            AdjustExtraOptions(card);
            popupExtraOptions.ShowPopup(Control.MousePosition);
        }

        /// <summary>
        /// Works as a toggle: a second click while the popup is open closes it. The menu is still
        /// adjusted for the focused card before the open check.
        /// </summary>
        private void m_showExtraOptions_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (!(m_gridView.GetFocusedRow() is Card card))
                return;

            AdjustExtraOptions(card);

            if (popupExtraOptions.Opened)
            {
                popupExtraOptions.HidePopup();
                return;
            }

            if (!(sender is BaseEdit edit))
                return;

            // Places the popup just below the editor: an editor whose top-left is at screen point
            // (400, 200) and is 22 pixels high opens the menu at (400, 222).
            var location = edit.PointToScreen(Point.Empty);

            popupExtraOptions.ShowPopup(new Point(location.X, location.Y + edit.Size.Height));
        }

        /// <summary>
        /// Sets which popup commands apply to the given card; it must run before each ShowPopup
        /// because one menu serves every row.
        /// </summary>
        private void AdjustExtraOptions(Card pCard)
        {
            // Set Expiry appears checked, and Remove Expiry becomes visible, when either date is
            // set.
            var curCardHasSetDates = pCard.ExpiryDateTime > DateTimeOffset.MinValue || pCard.StartDateTime > DateTimeOffset.MinValue;
            btnSetCardExpiry.Down = curCardHasSetDates;
            btnRemoveCardExpiry.Visibility = curCardHasSetDates ? BarItemVisibility.Always : BarItemVisibility.Never;

            // Replace is offered only to cards outside a replacement pair, and Card Found only to
            // cards inside one.
            var curCardSupportsReplacment = CardIsReplacement(pCard) || CardHasReplacement(pCard);
            btnReplaceCard.Visibility = !curCardSupportsReplacment ? BarItemVisibility.Always : BarItemVisibility.Never;
            btnCardFound.Visibility = curCardSupportsReplacment ? BarItemVisibility.Always : BarItemVisibility.Never;

            btnSendCredential.Visibility = pCard.ExternalCredentials.Any(external => external.CanSendCredential) ? BarItemVisibility.Always : BarItemVisibility.Never;

            // Re-sending an invitation needs a cloud handler, a stored invitation ID and code, and
            // an active state. Revoking needs a handler, a cloud credential ID and an active
            // state.
            var canResendCloudCredential = pCard.CloudCredentialCommunicationHandler != null && !string.IsNullOrWhiteSpace(pCard.CloudCredentialInvitationId) && !string.IsNullOrWhiteSpace(pCard.CloudCredentialInvitationCode) && CredentialBase.ActiveCredentialStates.Contains(pCard.State);
            btnReSendInvitation.Visibility = canResendCloudCredential ? BarItemVisibility.Always : BarItemVisibility.Never;

            var canRevokeCloudCredential = pCard.CloudCredentialCommunicationHandler != null && !string.IsNullOrWhiteSpace(pCard.CloudCredentialId) && CredentialBase.ActiveCredentialStates.Contains(pCard.State);
            btnRevokeCloudCredential.Visibility = canRevokeCloudCredential ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        private void btnRemoveCard_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!CanCardEditTest())
                return;


            Card curCard = m_gridView.GetFocusedRow() as Card;
            RemoveCard(curCard);
        }

        /// <summary>
        /// The card is removed from the underlying List directly. List&lt;T&gt; raises no change
        /// notifications, so RefreshData redraws the grid. A card in any active state other than
        /// plain Active is set back to Active, both dates are cleared, and the card is recorded in
        /// RemovedCards by ID.
        /// </summary>
        private void RemoveCard(Card pCard)
        {
            DataSource.Remove(pCard);
            m_gridView.RefreshData();
            if (CredentialBase.ActiveCredentialStates.Contains(pCard.State) && pCard.State != CredentialState.Active)
            {
                pCard.State = CredentialState.Active;
            }
            pCard.StartDateTime = DateTimeOffset.MinValue;
            pCard.ExpiryDateTime = DateTimeOffset.MinValue;
            RemovedCards[pCard.ID] = pCard;
        }

        /// <summary>
        /// A replacement is a card in ActiveReplacement state that points to the card it replaces.
        /// </summary>
        private bool CardIsReplacement(Card pCard)
        {
            return pCard.State == CredentialState.ActiveReplacement && pCard.ReplacementFor != null;
        }

        /// <summary>
        /// True when the card is in Replaced state and some listed card names it in ReplacementFor.
        /// </summary>
        private bool CardHasReplacement(Card pCard)
        {
            var curCardIsInvalidated = pCard.State == CredentialState.Replaced || pCard.State == CredentialState.Replaced;
            return curCardIsInvalidated && DataSource.Any(other => other.ReplacementFor?.ID == pCard.ID);
        }

        private void btnReplaceCard_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!CanCardEditTest())
                return;

            Card curCard = m_gridView.GetFocusedRow() as Card;
            CardReplaceProcedure(curCard);
        }

        /// <summary>
        /// If the dialog returns a card that is already listed, the listed instance is used so the
        /// grid row receives the changes. Cancelling, or a null card, leaves everything untouched.
        /// </summary>
        private void CardReplaceProcedure(Card pCard)
        {
            Card replacementCard = null;
            var replacementMode = IXLAVO.Integriti.Client.UI.Forms.ReplacementCredentialAddMode.AutoRevert;
            using (AddReplacementCredentialForm replaceForm = new AddReplacementCredentialForm(AssociatedUser))
            {
                if (replaceForm.ShowDialog() != DialogResult.OK || replaceForm.Card == null)
                    return;

                replacementCard = DataSource.Find(existing => existing.ID == replaceForm.Card.ID);
                if (replacementCard == null)
                {
                    replacementCard = replaceForm.Card;
                    bsRows.Add(replacementCard);
                }
                replacementMode = replaceForm.AddMode;
            }

            // The replacement is linked to the original and activated, and the original is marked
            // Replaced in every mode.
            replacementCard.ReplacementFor = pCard;
            replacementCard.State = CredentialState.ActiveReplacement;

            if (replacementMode == IXLAVO.Integriti.Client.UI.Forms.ReplacementCredentialAddMode.ReplaceIndefinitely)
            {
                pCard.State = CredentialState.Replaced;
            }
            else
            {
                pCard.State = CredentialState.Replaced;
                // AutoRevert and AutoDeactivate make the replacement expire at local midnight
                // starting tomorrow. AutoRevert and AutoRestore make the original start again at
                // that same moment. For example, AutoRevert run on the 10th gives the replacement
                // an expiry of the 11th at 00:00, and the original a start of the 11th at 00:00.
                if (replacementMode == IXLAVO.Integriti.Client.UI.Forms.ReplacementCredentialAddMode.AutoRevert || replacementMode == IXLAVO.Integriti.Client.UI.Forms.ReplacementCredentialAddMode.AutoDeactivate)
                {
                    replacementCard.ExpiryDateTime = DateTimeOffset.Now.Date.AddDays(1);
                }

                if (replacementMode == IXLAVO.Integriti.Client.UI.Forms.ReplacementCredentialAddMode.AutoRevert || replacementMode == IXLAVO.Integriti.Client.UI.Forms.ReplacementCredentialAddMode.AutoRestore)
                {
                    pCard.StartDateTime = DateTimeOffset.Now.Date.AddDays(1);
                }
            }

            m_gridView.RefreshData();
        }

        private void btnCardFound_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!CanCardEditTest())
                return;

            Card curCard = m_gridView.GetFocusedRow() as Card;
            CardFoundProcedure(curCard);
        }

        /// <summary>
        /// Resolves the pair from whichever side is focused. From the replaced original, the
        /// invalid card is its replacement; from the replacement, the valid card is the listed card
        /// it points to. A card in neither role only causes a refresh.
        /// </summary>
        private void CardFoundProcedure(Card pCard)
        {
            Card validCard = null;
            Card invalidCard = null;

            if (CardHasReplacement(pCard))
            {
                validCard = pCard;
                invalidCard = DataSource.FirstOrDefault(other => other.ReplacementFor?.ID == validCard.ID);
            }
            else if (CardIsReplacement(pCard))
            {
                validCard = DataSource.FirstOrDefault(other => other.ID == pCard.ReplacementFor?.ID);
                invalidCard = pCard;
            }

            // The original returns to Active with no dates. The replacement is cleared and passed
            // to RemoveCard, which also records it in RemovedCards.
            if (validCard != null)
            {
                validCard.State = CredentialState.Active;
                validCard.StartDateTime = DateTimeOffset.MinValue;
                validCard.ExpiryDateTime = DateTimeOffset.MinValue;
            }

            if (invalidCard != null)
            {
                invalidCard.StartDateTime = DateTimeOffset.MinValue;
                invalidCard.ExpiryDateTime = DateTimeOffset.MinValue;
                RemoveCard(invalidCard);
            }

            m_gridView.RefreshData();
        }

        private void btnSetCardExpiry_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!CanCardEditTest())
                return;

            Card curCard = m_gridView.GetFocusedRow() as Card;
            // The range dialog starts from the card's current dates. On OK both dates are stored
            // and UpdateStateFromExpiry recomputes the state from them; the grid refreshes either
            // way.
            using (DateTimeRangeForm int_rangeForm = new DateTimeRangeForm(curCard.StartDateTime, curCard.ExpiryDateTime))
            {
                if (int_rangeForm.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    curCard.StartDateTime = int_rangeForm.SelectedStart;
                    curCard.ExpiryDateTime = int_rangeForm.SelectedEnd;
                    curCard.UpdateStateFromExpiry();
                }
            }
            m_gridView.RefreshData();
        }

        private void btnRemoveCardExpiry_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!CanCardEditTest())
                return;

            // Clears both dates and sets Active whatever the card's previous state was.
            CredentialBase curCard = m_gridView.GetFocusedRow() as Card;
            curCard.StartDateTime = DateTimeOffset.MinValue;
            curCard.ExpiryDateTime = DateTimeOffset.MinValue;
            curCard.State = CredentialState.Active;
            m_gridView.RefreshData();
        }

        private void btnReSendInvitation_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!CanCardEditTest())
                return;

            if (!(m_gridView.GetFocusedRow() is Card card) || card.CloudCredentialCommunicationHandler == null)
                return;

            // Builds the invitation request from the card's stored invitation ID and code, its
            // user and its cloud handler.
            CloudCredentialSendInvitationParameters param = new CloudCredentialSendInvitationParameters();
            param.Card.StubValue = card;
            param.User.StubValue = card.User;
            param.Handler.StubValue = card.CloudCredentialCommunicationHandler;
            param.InvitationCode = card.CloudCredentialInvitationCode;
            param.InvitationId = card.CloudCredentialInvitationId;

            // Handler settings are deserialized from XmlSenderSettings. Anything other than
            // CloudCredentialServiceSettings stops the command before anything is sent.
            var settings = SerializeHelper.DeserializeItem<CommunicationServiceSettings>(card.CloudCredentialCommunicationHandler?.XmlSenderSettings) as CloudCredentialServiceSettings;
            if (settings == null)
                return;

            // Email and mobile number are read from the user's custom fields named in the
            // settings, and only when those fields are configured.
            if (settings?.EmailCustomField != null)
                param.EmailAddress = card.User.CustomFieldAccessor.GetValue((int)settings.EmailCustomField.ID) as string;

            if (settings?.MobileNumberCustomField != null)
                param.MobileNumber = card.User.CustomFieldAccessor.GetValue((int)settings.MobileNumberCustomField.ID) as string;

            ClientContext.ClientSession.Services.UtilityServices.SendCloudCredentialInvitations(param);
        }

        private void btnSendCredential_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!CanCardEditTest())
                return;

            var card = m_gridView.GetFocusedRow() as Card;
            if (card == null)
                return;

            ActionHelpers.SendExternalCredentials(card);
        }

        private void btnRevokeCloudCredential_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!CanCardEditTest())
                return;

            var card = m_gridView.GetFocusedRow() as Card;
            if (card == null)
                return;

            // The revoke request receives Guid.Empty when the card has no handler, and it receives
            // the card's state from before the request. The local state becomes RevokeInitiated
            // only after the call.
            ClientContext.ClientSession.Services.UtilityServices.RevokeCloudCredential(card.CloudCredentialCommunicationHandler?.ID ?? Guid.Empty, card.CloudCredentialId, card.CloudCredentialInvitationId, card.State);
            card.State = CredentialState.RevokeInitiated;
        }

        /// <summary>
        /// Checks the current Edit permission on each call, shows a message when it is missing, and
        /// returns the result so the calling command stops.
        /// </summary>
        private bool CanCardEditTest()
        {
            var curCardEditPermission = ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(Card)).Edit;

            if (!curCardEditPermission)
            {
                XtraMessageBox.Show(TS.Translate("Unable to Perform Command"), TS.Translate("Edit Card permission not available"), MessageBoxButtons.OK);
            }

            return curCardEditPermission;
        }
    }
}
