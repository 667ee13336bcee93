/*
 * Exposes photo ID cards as a COM collection that loads on first use and can be indexed by exact
 * Name or 1-based position. loadCards raises ListChanged and then leaves the list holding one
 * InsightPhotoIDCardW with this collection's parent. Refresh, Add, Save, Delete and Create raise
 * ListChanged without touching the list, and Create returns null, so after the first load the
 * contents change only when loadCards is called directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InsightInterfaceW
{
    [Guid("0BD4AA22-6621-4D29-BC54-C62689268F96"), ClassInterface(ClassInterfaceType.None)]
    public class InsightPhotoIDCardsW : IInsightPhotoIDCardsW
    {
        protected List<InsightPhotoIDCardW> _IMPCards;

        [ComVisible(false)]
        public InsightW parent { get; set; }

        public InsightPhotoIDCardsW()
        {
        }
        protected event EventHandler<EventArgs> ListChanged;
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = ListChanged;
            if (handler != null)
                handler(this, e);
        }

        public InsightPhotoIDCardW this[object index]
        {
            get
            {
                if (_IMPCards == null) loadCards();
                if (Count == 0) return null;
                // A string is compared with card Name using ordinal, case-sensitive equality; the
                // first match is returned and no match gives null.
                if (index is string)
                {
                    string sIndex = index as string;
                    foreach (InsightPhotoIDCardW card in this._IMPCards)
                        if (card.Name == sIndex)
                            return card;
                    return null;
                }
                // Non-strings are 1-based: 1 reads the single loaded card, and 2 throws
                // ArgumentOutOfRangeException.
                int nIndex = Convert.ToInt32(index);
                return this._IMPCards[nIndex - 1];
            }
        }
        public int Count
        {
            get
            {
                if (_IMPCards == null) loadCards();
                return _IMPCards.Count;
            }
        }

        public void Delete(object ob)
        {
            OnListChanged(new EventArgs());
        }

        /// <summary>
        /// Raises ListChanged only; the cards are not reloaded.
        /// </summary>
        public void Refresh()
        {
            OnListChanged(new EventArgs());
        }

        public void Add(IInsightPhotoIDCardW cardUser, bool bWait)
        {
            OnListChanged(new EventArgs());
        }

        public void Save(IInsightPhotoIDCardW cardUser, bool bWait)
        {
            OnListChanged(new EventArgs());
        }

        public int CardID { get; set; }

        public IInsightPhotoIDCardW Create()
        {
            OnListChanged(new EventArgs());
            return default(InsightPhotoIDCardW);
        }

        [ComVisible(false)]
        public void loadCards()
        {
            OnListChanged(new EventArgs());
            if (_IMPCards == null)
                _IMPCards = new List<InsightPhotoIDCardW>();
            else _IMPCards.Clear();
            InsightPhotoIDCardW phId = new InsightPhotoIDCardW();
            phId.parent = this.parent;
            _IMPCards.Add(phId);
        }
    }
}
