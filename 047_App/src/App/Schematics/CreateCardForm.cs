/*
 * Lets the user pick the card number for a new credential in one of three ways: the next available
 * number, sequential or randomly drawn within the device's configured range; the number of an
 * active card the user already owns; or a typed number. The constructor loads the card numbers
 * already in use for the device's generation template, fills both combos, works out a
 * next-available number and then selects that mode. Each mode's handler ends in
 * SetSelectedCardNumber or SetCardNumberInvalid, which share DesiredCardNumber, the status label
 * and the button's enabled state. PromptForNewCard runs the dialog and returns the chosen number,
 * plus the copied Card only in copy mode.
 */
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Client.UI.Modules.CredentialAcquire.ExternalCredentialAcquire;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    /// <summary>
    /// This class creates a card without the need for fetching a new card from
    /// events to get a new card.
    /// </summary>
    public partial class CreateCardForm : XtraForm
    {
        private User User;
        private IntegratedDevice Device;
        private CardNumberSelection SelectedCardNumberMode;
        private CardTemplate GenerationCardTemplate;
        /// <summary>
        /// Numbers are held as strings and matched against typed text or ToString of candidates, so
        /// "007" and "7" count as different numbers.
        /// </summary>
        private HashSet<string> UsedCardNumbers;
        /// <summary>
        /// Next-available candidate that persists across mode switches; random draws overwrite it
        /// and the sequential scan only moves it forward past used numbers.
        /// </summary>
        private long _nextCardStackStart = 1;

        #region Public Properties

        /// <summary>
        /// Returns the selected card that the credential will use
        /// </summary>
        public Card ExistingCard { get; private set; }

        /// <summary>
        /// Returns the card number that the credential will use
        /// </summary>
        public string DesiredCardNumber { get; private set; }

        #endregion Public Properties

        public CreateCardForm(User user, IntegratedDevice device)
        {
            InitializeComponent();
            this.User = user;
            this.Device = device;
            // Must be set before GetUsedCardNumbers runs, because its query filters on this
            // template's ID.
            GenerationCardTemplate = device.GenerationCardTemplate;

            // The number range and random setting come from this interface, so a device without it
            // is refused before the dialog can be shown.
            if(!(Device is IGenerateCardNumberConfig config))
            {
                throw new Exception(TS.Translate("Invalid Device"));
            }

            _nextCardStackStart = config.CardStartPoint;
            UsedCardNumbers = GetUsedCardNumbers();

            ActionHelpers.PopulateEnumItems<CardNumberSelection>(cboSelectionMode.Properties, z => true);

            // Only cards in an active credential state are offered, ordered by number; with none,
            // the combo is disabled and its NullText explains why.
            var validUserCards = User.Cards.Where(z => CredentialBase.ActiveCredentialStates.Contains(z.State)).OrderBy(z => z.CardNumber);
            if (validUserCards.Any())
            {
                foreach (var card in validUserCards)
                {
                    cboExistingCards.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(card.Name, card));
                }
            }
            else
            {
                cboExistingCards.Enabled = false;
                cboExistingCards.Properties.NullText = TS.Translate("This User does not own any active cards.");
            }

            // Random draws need a non-empty range with random numbers enabled; for example start
            // 100 and end 100 falls back to the sequential scan from 100.
            if (config.CardStartPoint < config.CardEndPoint && config.RandomCardNumbers)
            {
                SetRandomCardNumber(config);
            }
            else
            {
                SetNextSequentialCardNumber();
            }

            // The same index is cast to the enum and to the tab page index in the handler, so enum
            // order must match both the combo items and the tab page order.
            cboSelectionMode.SelectedIndex = (int)CardNumberSelection.NextAvailable;
        }

        #region Card Number Select Box

        /// <summary>
        /// Handles switching between selection modes
        /// </summary>
        private void cboSelectionMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedCardNumberMode = (CardNumberSelection)cboSelectionMode.SelectedIndex;
            ctlCardNumberSelectTabs.SelectedTabPageIndex = (int)SelectedCardNumberMode;

            switch (SelectedCardNumberMode)
            {
                case CardNumberSelection.NextAvailable:
                    // Cannot be null here because the constructor throws for devices without this
                    // interface.
                    var config = Device as IGenerateCardNumberConfig;
                    if (config.CardStartPoint < config.CardEndPoint && config.RandomCardNumbers)
                    {
                        // Each return to this mode draws again, so the number shown can change
                        // between switches.
                        SetRandomCardNumber(config);
                    }
                    else
                    {
                        SetNextSequentialCardNumber();
                    }
                    break;

                case CardNumberSelection.CopyFromExistingCredential:
                    // Clears the number first, then reruns the combo handler so the label and
                    // button reflect whatever card is currently selected; with none selected the
                    // result is the invalid state.
                    SetSelectedCardNumber(string.Empty);
                    cboExistingCards_SelectedIndexChanged(null, new EventArgs());
                    break;

                case CardNumberSelection.ManuallyEntered:
                    SetSelectedCardNumber(string.Empty);
                    txtManualCardNumber_TextChanged(null, new EventArgs());
                    break;
            }
        }

        /// <summary>
        /// Handles a user selecting an existing card
        /// </summary>
        private void cboExistingCards_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Yields null when nothing is selected or the item's value is not a Card.
            var selectedCard = ((cboExistingCards.SelectedItem as DevExpress.XtraEditors.Controls.ImageComboBoxItem)?.Value) as Card;

            if (selectedCard == null || string.IsNullOrWhiteSpace(selectedCard.CardNumber))
            {
                SetCardNumberInvalid();
                return;
            }

            ExistingCard = selectedCard;
            SetSelectedCardNumber(selectedCard.CardNumber);
        }

        /// <summary>
        /// Handles manual card number entering
        /// </summary>
        private void txtManualCardNumber_TextChanged(object sender, EventArgs e)
        {
            // The used-number check runs before the blank check; it disables the button but leaves
            // DesiredCardNumber as it was, so OK cannot be pressed. The mask limits input to 1 to
            // 32 digits.
            if (UsedCardNumbers.Contains(txtManualCardNumber.Text))
            {
                lblSelectedCardNumber.Text = TS.Translate($"The Card Number {txtManualCardNumber.Text} has already been taken please try another number.");
                btnCreateCard.Enabled = false;
                return;
            }

            var cardNumber = txtManualCardNumber.Text;
            if (string.IsNullOrWhiteSpace(cardNumber))
            {
                SetCardNumberInvalid();
                return;
            }

            SetSelectedCardNumber(cardNumber);
        }

        private void SetSelectedCardNumber(string cardNumber)
        {
            DesiredCardNumber = cardNumber;
            lblSelectedCardNumber.Text = TS.Translate($"The Credential created will use the Card Number:\r\n{DesiredCardNumber}");

            // Colour is reset only while re-enabling the button, undoing the red set by
            // SetCardNumberInvalid.
            if (btnCreateCard.Enabled)
            {
                return;
            }

            btnCreateCard.Enabled = true;
            lblSelectedCardNumber.ForeColor = System.Drawing.Color.Black;
        }

        private void SetCardNumberInvalid()
        {
            lblSelectedCardNumber.Text = cboSelectionMode.SelectedIndex == (int)CardNumberSelection.ManuallyEntered
                ? TS.Translate("The entered card number is invalid")
                : TS.Translate("The card selected does not contain a valid card number");

            lblSelectedCardNumber.ForeColor = System.Drawing.Color.Red;
            btnCreateCard.Enabled = false;
            DesiredCardNumber = null;
        }

        /// <summary>
        /// Handles the user clicking button the create card
        /// </summary>
        private void btnCreateCard_Click(object sender, EventArgs e)
        {
            // A mode switch can leave DesiredCardNumber empty, so a blank value never closes the
            // dialog with OK.
            if (string.IsNullOrWhiteSpace(DesiredCardNumber))
            {
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void SetRandomCardNumber(IGenerateCardNumberConfig config)
        {
            var random = new Random();
            // At most four draws; Random.Next excludes its upper bound, so with start 1000 and end
            // 1010 the draws fall in 1000 to 1009.
            for (var i = 0; i < 4; i++)
            {
                var randomTry = random.Next(config.CardStartPoint, config.CardEndPoint);

                if (UsedCardNumbers.Contains(randomTry.ToString()))
                {
                    continue;
                }

                // Stores the first free draw. If all four draws hit used numbers, the sequential
                // scan runs from the value held before this call, which is the start point or a
                // number chosen earlier.
                _nextCardStackStart = randomTry;
                break;
            }

            // When a free number was drawn this returns it unchanged; otherwise it scans upward
            // from the earlier value.
            SetNextSequentialCardNumber();
        }

        private void SetNextSequentialCardNumber()
        {
            // Steps by one until a free number is found; with 1, 2 and 4 in use and a start of 1,
            // the result is 3.
            while (UsedCardNumbers.Contains(_nextCardStackStart.ToString()))
            {
                _nextCardStackStart++;
            }

            SetSelectedCardNumber(_nextCardStackStart.ToString());
        }

        #endregion Card Number Select Box

        private HashSet<string> GetUsedCardNumbers()
        {
            // The using block disposes the scope even if the query throws.
            using (new WaitFormScope(this.ParentForm, TS.Translate("Checking Cards, please wait"), ""))
            {
                // Keeps cards that have an owner, an active state and the generation template's
                // type, with any non-null number, empty included; ToHashSet folds duplicate
                // numbers into one entry.
                var cardsWithNumbers = ClientContext.ClientSession.DataServices.Query<Card>()
                    .Where(z => z.User != null && CredentialBase.ActiveCredentialStates.Contains(z.State) && z.CardType.ID == GenerationCardTemplate.ID && (z.CardNumber == "" || z.CardNumber != null))
                    .OrderBy(z => z.CardNumber)
                    .Select(z => z.CardNumber)
                    .ToList();

                return cardsWithNumbers.ToHashSet();
            }
        }

        #region Static Methods

        /// <summary>
        /// creates a new form to get the card number and ask the user for things.
        /// </summary>
        public static (Card, string) PromptForNewCard(User user, IntegratedDevice device)
        {
            // An unsaved user is refused before any dialog is built.
            if(user.IsNew())
            {
                XtraMessageBox.Show(TS.Translate("Failed to Create new Card. Please save the user first."));
                return (null, null);
            }

            if(device.GenerationCardTemplate == null)
            {
                MessageBox.Show(
                    TS.Translate("There was no Generation Card Template found to create a new card. Specify a card template in the selected device's settings."),
                    TS.Translate("Card template not found"));
                return (null, null);
            }

            using (var credential = new CreateCardForm(user, device))
            {
                credential.ShowDialog();

                if(credential.DialogResult != DialogResult.OK)
                {
                    return (null, null);
                }

                // The existing Card is returned only in copy mode; the number is returned in every
                // mode.
                return (credential.SelectedCardNumberMode == CardNumberSelection.CopyFromExistingCredential ? credential.ExistingCard : null, credential.DesiredCardNumber);
            }
        }

        #endregion Static Methods
    }
}
