using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Lets the operator pick one of a user's cards.
    /// </summary>
    public class CardSelectionForm : XtraForm
    {
        private readonly ListBox lstCards = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };

        public CardSelectionForm(IEnumerable<Card> cards, string userName)
        {
            Text = TS.TranslateFS("Select a card for {0}", userName);
            StartPosition = FormStartPosition.CenterParent;
            Width = 360;
            Height = 300;
            lstCards.Items.AddRange(cards.Cast<object>().ToArray());
            lstCards.DoubleClick += (s, e) => { if (SelectedCard != null) DialogResult = DialogResult.OK; };
            var btnOk = new Button { Text = TS.Translate("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var btnCancel = new Button { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnCancel);
            Controls.Add(lstCards);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public Card SelectedCard => lstCards.SelectedItem as Card;

        /// <summary>
        /// The chosen card, or null when the operator cancels or picks nothing.
        /// </summary>
        public static Card ShowCardSelection(IEnumerable<Card> cards, string userName)
        {
            using (var form = new CardSelectionForm(cards, userName))
                return form.ShowDialog(ClientMetadataHolder.Instance?.MainForm) == DialogResult.OK ? form.SelectedCard : null;
        }
    }
}
