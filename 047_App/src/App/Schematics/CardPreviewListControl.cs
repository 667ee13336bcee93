/*
 * Holds an editable, ordered list of cards in a list box whose buttons move the selected card up
 * or down or remove it. The cards are copied into a BindingList used as the list box's data
 * source. Changes to that list therefore appear on screen, and CardItems returns them in their
 * current order. Each row is drawn by hand as the card name, followed by the user name when a user
 * is set. A new non-null selection is reported through CardSelected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using System.ComponentModel;
using System.Drawing.Printing;
using IXLAVO.UI;
using DevExpress.XtraEditors;
using IXLAVO.Util;
using System.Drawing;

namespace App.Schematics
{
    public partial class CardPreviewListControl : DevExpress.XtraEditors.XtraUserControl
    {
        private BindingList<Card> m_DataSource;
        /// <summary>
        /// Set the collection of cards that we are going to view or edit
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<Card> CardItems
        {
            set
            {
                // A null value is ignored, so the previous list stays bound.
                if (value == null)
                    return;
                // The cards are copied, so moves and removals never change the caller's
                // collection.
                m_DataSource = new BindingList<Card>(value.ToList());
                m_cardsToPrint.DataSource = m_DataSource;
            }
            get
            {
                // Returns a new copy each time, or an empty list before any cards are set.
                return m_DataSource == null ? new List<Card>() : m_DataSource.ToList();
            }
        }

        public Card SelectedCard
        {
            get
            {
                return m_cardsToPrint.SelectedItem as Card;
            }
        }

        public CardPreviewListControl()
        {
            InitializeComponent();
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            MoveCard(true);
        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            MoveCard(false);
        }

        private void MoveCard(bool up)
        {
            var selected = SelectedCard;
            if (selected == null)
                return;
            int currIndex = m_DataSource.IndexOf(selected);
            // For example, with three cards and the first selected, up gives -1 and nothing moves.
            // Down from index 1 gives 2.
            int newIndex = up?currIndex-1 : currIndex+1;
            if (newIndex < 0 || newIndex >= m_DataSource.Count)
                return;

            // After the removal, inserting at newIndex lands the card in its target slot. Moving
            // down from index 1 of 3 inserts at 2, which appends it at the end.
            m_DataSource.Remove(selected);
            m_DataSource.Insert(newIndex, selected);
            // Removing the card changes the selection, so the moved card is selected again here.
            m_cardsToPrint.SelectedItem = selected;
        }

        private void btnRemoveCard_Click(object sender, EventArgs e)
        {
            var selected = SelectedCard;
            if (selected == null)
                return;
            m_DataSource.Remove(selected);
        }

        private void m_cardsToPrint_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
        {
            var card = e.Item as Card;
            if (card == null)
                return;
            string text = card.Name;
            // For example, a card named "A" whose user is "B" is shown as "A - B".
            if (card.User != null)
                text += " - " + card.User.Name;
            e.Appearance.DrawBackground(e.Cache, e.Bounds);
            e.Graphics.DrawString(text, e.Appearance.Font,
                                    e.Cache.GetSolidBrush(e.Appearance.ForeColor),
                                    e.Bounds.Location);
            // Marking the event handled stops the list box from drawing its own text over this
            // row.
            e.Handled = true;
        }

        public event EventHandler<EventArgs<Card>> CardSelected;
        private void OnSelectedCardChanged(Card card)
        {
            var handler = CardSelected;
            if (handler != null)
                handler(this, new EventArgs<Card>(card));
        }
        private void m_cardsToPrint_SelectedValueChanged(object sender, EventArgs e)
        {
            var card = SelectedCard;
            // Changes that leave nothing selected raise no event.
            if (card != null)
                OnSelectedCardChanged(card);
        }
    }
}
