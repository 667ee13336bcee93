/*
 * Saves the user being edited, settles card clashes with the operator, then saves changed and
 * removed cards and refreshes the PIN editor buttons. SaveUser retries SaveEntity in a loop. A
 * clash involving a Card asks the operator to move that card onto this user, and any other clash
 * is rethrown. Buttons on the two PIN editors are told apart by their Tag values REVEAL, GEN and
 * SEND. ApplyPinPermissions hides or shows those same tags from operator permissions and whether a
 * PIN is set.
 */
using App.Schematics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class CardCredentialEditor : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
    {
        /// <summary>
        /// Returns NotSaved when the edited item is not a User, Failed when the operator cancels a
        /// card clash, and Saved otherwise; clashes whose object is not a Card propagate to the
        /// caller.
        /// </summary>
        public SaveResult SaveUser()
        {
            var user = editedItem as User;
            if (user != null)
            {
                // Each accepted Card clash edits user.Cards and retries the save. The loop ends
                // only by break after a save that throws nothing, by the cancel return, or by a
                // rethrow.
                while (true)
                {
                    try
                    {
                        ClientContext.ClientSession.DataServices.SaveEntity(user);
                    }
                    catch (CredentialClashException ex)
                    {
                        Log.WriteException(LogLevel.Warning, ex, "Credential Clash saving User '{0}'", user.ToString());
                        // check if an entity already has the card, if so then inform the user of the ramifications and confirm

                        if (ex.ClashObject != null && ex.ClashObject is Card)
                        {
                            string message = TS.TranslateFS("Proceeding will:\r\n - Remove the clashing Card from '{0}'\r\n - Add the Card to '{1}'\r\n\r\nClashing Card Details:\r\n   Card Number :  {2}\r\n   Card Type : {3}",
                                ex.ClashObject.User,
                                user.Name,
                                ((Card)ex.ClashObject).CardNumber,
                                ((Card)ex.ClashObject).CardType);

                            if (DialogResult.OK == MessageBox.Show(message,
                                TS.Translate("Card Already Exists"), MessageBoxButtons.OKCancel))
                            {
                                // Cards whose data matches the clash are removed first, so the
                                // retried save carries the existing clashing Card object instead
                                // of a second card with the same data.
                                user.Cards.RemoveAll(new ClashCardDataFilter { Clash = ex }.HasMatchingCardData);
                                user.Cards.Add((Card)ex.ClashObject);
                            }
                            else
                            {
                                return SaveResult.Failed;
                            }
                        }
                        else
                        {
                            throw;
                        }
                        continue;
                    }
                    break;
                }


                // Runs only after the user save has succeeded, and saves just the cards the shared
                // filter reports as changed.
                foreach (var card in user.Cards.Where(PinPermissionFilters.Shared.HasCardChanged))
                {
                    ClientContext.ClientSession.DataServices.SaveEntity(card);
                }

                // Cards removed through the registry are saved so their removal is persisted,
                // skipping any that are back in user.Cards.
                foreach (var card in cardRegistry.RemovedCards.Values.Where(c => !user.Cards.Contains(c)))
                {
                    ClientContext.ClientSession.DataServices.SaveEntity(card);
                }

                // Links each card whose User is not this user, such as a card taken over from a
                // clash, and calls AcceptChanges on it after the assignment.
                foreach (var card in user.Cards.Where(c => c.User != user))
                {
                    card.User = user;
                    card.AcceptChanges();
                }

                // Button visibility depends on the saved PINs, so it is refreshed after saving.
                ApplyPinPermissions(user);

                return SaveResult.Saved;
            }

            return SaveResult.NotSaved;
        }

        /// <summary>
        /// Leaves the edited item untouched.
        /// </summary>
        public SaveResult SkipSave()
        {
            return SaveResult.NotSaved;
        }

        void OnPinButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            var user = editedItem as User;
            if (user == null)
            {
                return;
            }

            var editor = (ButtonEdit)sender;
            // One handler serves both PIN editors; comparing the sender with qualifyPinEdit
            // decides which PIN is revealed or generated.
            bool isQualify = sender == qualifyPinEdit;
            if ((string)e.Button.Tag == "REVEAL")
            {
                // Without the permission the press is ignored silently. With it, the operator must
                // confirm, and a review entry is logged before the PIN is shown.
                if (!ClientContext.ClientSession.Permissions.IsFeaturePermitted(p => p.CanInspectPINs))
                {
                    return;
                }

                if (DialogResult.OK != MessageBox.Show(TS.Translate("This action will be audited, Do you still wish to see the PIN for this user?"),
                    TS.Translate("Reveal PIN Confirmation"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                {
                    return;
                }

                // Falls back to UserName when the operator's Name is blank.
                string operatorName = !string.IsNullOrWhiteSpace(ClientContext.ClientSession.CurrentOperator.Name)
                    ? ClientContext.ClientSession.CurrentOperator.Name
                    : ClientContext.ClientSession.CurrentOperator.UserName;
                ClientContext.ClientSession.Services.UtilityServices
                    .LogReview(TS.TranslateFS("Operator {0} Inspected the PIN of {1} ({2})", operatorName,
                        user.Name, user.Address),
                        ReviewBase.Transitions.PinRevealed, ReviewBase.Levels.Info);

                string translateFS;
                if (isQualify)
                {
                    // Text containing '*' is treated as masked, so the stored PIN on the user is
                    // shown; otherwise the editor's current text, which may be an unsaved edit, is
                    // shown.
                    translateFS = TS.TranslateFS("Qualify PIN for {0}: {1}", user.Name, editor.Text.Contains('*') ? user.QualifyPin : editor.Text);
                }
                else
                {
                    translateFS = TS.TranslateFS("Security PIN for {0}: {1}", user.Name, editor.Text.Contains('*') ? user.SecurityPin : editor.Text);
                }
                MessageBox.Show(translateFS, TS.Translate("Reveal PIN"));
            }
            else if ((string)e.Button.Tag == "GEN")
            {
                try
                {
                    // Item1 is the new PIN text. When Item2 is true, password masking is switched
                    // off so the PIN shows in clear. Any failure is reported to the operator, and
                    // neither editor is changed.
                    var pin = ClientContext.ClientSession.Services.UtilityServices.GeneratePinForUser(user.Site, isQualify);
                    if (isQualify)
                    {
                        qualifyPinEdit.Text = pin.Item1;
                    }
                    else
                    {
                        securityPinEdit.Text = pin.Item1;
                    }

                    editor.Properties.UseSystemPasswordChar = !pin.Item2;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, TS.Translate("Unable to generate a new PIN"));
                }
            }
            else if ((string)e.Button.Tag == "SEND")
            {
                if (!ClientContext.ClientSession.Permissions.IsFeaturePermitted(p => p.CanSendPINs))
                {
                    return;
                }

                // Sends for this user alone, wrapped in a one-element list.
                ActionHelpers.SendUserPins(new List<User> {user});
            }
        }

        void ApplyPinPermissions(User user)
        {
            // Revealing also needs the current operator to have an OperatorType.
            bool canReveal = ClientContext.ClientSession.CurrentOperator.OperatorType != null && ClientContext.ClientSession.Permissions.IsFeaturePermitted(p => p.CanInspectPINs);

            bool canGenerate = ClientContext.ClientSession.Permissions.IsFeaturePermitted(PinPermissionFilters.Shared.CanGeneratePins);

            bool canSend = ClientContext.ClientSession.Permissions.IsFeaturePermitted(p => p.CanSendPINs);

            ApplyButtonVisibility(securityPinEdit, user.SecurityPin, canReveal, canGenerate, canSend);
            ApplyButtonVisibility(qualifyPinEdit, user.QualifyPin, canReveal, canGenerate, canSend);


        }

        static void ApplyButtonVisibility(ButtonEdit editor, string pin, bool canReveal, bool canGenerate, bool canSend)
        {
            foreach (var button in editor.Properties.Buttons.OfType<EditorButton>())
            {
                // REVEAL and SEND need both a non-blank PIN and their permission, GEN needs only
                // its permission, and untagged kinds stay visible. For example, a blank
                // SecurityPin with every permission granted leaves only GEN and any other buttons
                // shown on that editor.
                button.Visible = button.Tag.ToString() switch
                {
                    "REVEAL" => !string.IsNullOrWhiteSpace(pin) && canReveal,
                    "GEN" => canGenerate,
                    "SEND" => !string.IsNullOrWhiteSpace(pin) && canSend,
                    _ => true
                };
            }
        }

        private void OnUserBound(object sender, EventArgs e)
        {
            var user = editedItem as User;
            // Shows the scanner form for the bound user, then loads the photo bytes, or null when
            // the user has no photo, before rebinding and pushing data.
            AddUserFromScannerForm.ShowForUser(user);
            photoEdit.EditValue = user.Photo?.ImageData;
            ReloadBindings();
            dataBinder.UpdateData();
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on explicit disposal, not from a finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
