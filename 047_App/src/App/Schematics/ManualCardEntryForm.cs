using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Enters a card by its number and card template. The card already stored under that number
    /// and template (in the user's partition) is taken, else a new one is made on the focused site
    /// (the user's own site when the focused one is in another partition). Nothing is saved here.
    /// </summary>
    public class ManualCardEntryForm : XtraForm
    {
        private LabelControl lblNumber;
        private LabelControl lblTemplate;
        private TextEdit txtCardNumber;
        private ImageComboBoxEdit cboCardTemplate;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public ManualCardEntryForm()
        {
            InitializeComponent();
        }

        /// <summary>The user the card is for; its partition decides which stored cards are found.</summary>
        public User AssociatedUser { get; set; }

        /// <summary>The card entered, once the form closed with OK.</summary>
        public Card EditedCard { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (CardTemplate template in ClientContext.ClientSession.DataServices.ListAll<CardTemplate>())
                cboCardTemplate.Properties.Items.Add(new ImageComboBoxItem(template.ToString(), template));
        }

        /// <summary>
        /// The card for the number and template entered; null (and a message) when either is
        /// missing.
        /// </summary>
        public Card CreateCard(string cardNumber, CardTemplate template)
        {
            if (string.IsNullOrWhiteSpace(cardNumber) || template == null)
            {
                XtraMessageBox.Show(TS.Translate("Enter a card number and choose a card template."), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            }

            Card card = ClientContext.ClientSession.DataServices.Query<Card>().Where(c => c.CardNumber == cardNumber && c.CardType == template)
                .ToList().Where(c => AssociatedUser == null || !IXLAVO.Integriti.Common.Util.IsObjectForAnotherPartition(c, AssociatedUser.Partition)).FirstOrDefault();
            if (card != null)
                return card;

            card = new Card { CardNumber = cardNumber, CardType = template };
            SiteKeyword site = NavigationState.Instance.FocussedSite;
            if (AssociatedUser != null && site != null && site.PartitionID != AssociatedUser.Partition && AssociatedUser.Site != null)
                site = AssociatedUser.Site;
            card.Site = site;
            return card;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            EditedCard = CreateCard(txtCardNumber.Text, cboCardTemplate.EditValue as CardTemplate);
            if (EditedCard == null)
                return;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblNumber = new LabelControl();
            this.lblTemplate = new LabelControl();
            this.txtCardNumber = new TextEdit();
            this.cboCardTemplate = new ImageComboBoxEdit();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            this.lblNumber.Location = new System.Drawing.Point(12, 15);
            this.lblNumber.Text = TS.Translate("Card Number:");
            this.lblTemplate.Location = new System.Drawing.Point(12, 41);
            this.lblTemplate.Text = TS.Translate("Card Template:");
            this.txtCardNumber.Location = new System.Drawing.Point(110, 12);
            this.txtCardNumber.Name = "txtCardNumber";
            this.txtCardNumber.Size = new System.Drawing.Size(220, 20);
            this.cboCardTemplate.Location = new System.Drawing.Point(110, 38);
            this.cboCardTemplate.Name = "cboCardTemplate";
            this.cboCardTemplate.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.cboCardTemplate.Size = new System.Drawing.Size(220, 20);
            this.btnOK.Location = new System.Drawing.Point(174, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = TS.Translate("OK");
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(255, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = TS.Translate("Cancel");
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 107);
            this.Controls.AddRange(new Control[] { this.lblNumber, this.lblTemplate, this.txtCardNumber, this.cboCardTemplate, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManualCardEntryForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Enter Card Number");
            this.ResumeLayout(false);
        }
    }
}
