using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Lists the cards about to be printed, lets the operator order or drop them, then prints them
    /// with each card's photo ID design.
    /// </summary>
    public class CardPhotoPreviewForm : XtraForm
    {
        private readonly CardPreviewListControl cardList = new CardPreviewListControl { Dock = DockStyle.Fill };

        public CardPhotoPreviewForm(IEnumerable<Card> cards)
        {
            Text = TS.Translate("Print Cards");
            StartPosition = FormStartPosition.CenterParent;
            Width = 420;
            Height = 400;
            cardList.CardItems = cards;
            var btnPrint = new Button { Text = TS.Translate("Print"), Dock = DockStyle.Right };
            btnPrint.Click += (s, e) => { if (Print(cardList.CardItems)) DialogResult = DialogResult.OK; };
            var btnCancel = new Button { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(btnPrint);
            buttons.Controls.Add(btnCancel);
            Controls.Add(cardList);
            Controls.Add(buttons);
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Prints the cards in list order; a card with no design (preferred, else last printed) is
        /// left out and named to the operator.
        /// </summary>
        private static bool Print(IEnumerable<Card> cards)
        {
            var items = new List<PhotoIdCardPrinter.CardPrintItem>();
            var skipped = new List<string>();
            foreach (Card card in cards)
            {
                PhotoIDDesign design = card.PreferredDesign ?? card.LastPrintedDesign;
                if (design == null)
                    skipped.Add(card.Name);
                else
                    items.Add(new PhotoIdCardPrinter.CardPrintItem { CardObject = card, Template = design });
            }
            if (skipped.Count > 0)
                MessageBox.Show(TS.TranslateFS("These cards have no photo ID design and are not printed:\r\n{0}", string.Join("\r\n", skipped)), TS.Translate("Print Cards"));
            if (items.Count == 0)
                return false;
            using (var printer = new PhotoIdCardPrinter())
                return printer.PrintCards(items);
        }

        public static void PrintCards(IEnumerable<Card> cards)
        {
            var list = cards.ToList();
            if (list.Count == 0)
                return;
            using (var form = new CardPhotoPreviewForm(list))
                form.ShowDialog(ClientMetadataHolder.Instance?.MainForm);
        }
    }
}
