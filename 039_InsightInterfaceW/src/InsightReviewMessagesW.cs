/*
 * Exposes a one-based, COM-visible collection of review messages that loads itself lazily. Count
 * and the indexer call loadReviewMsgs while the list is still null. That method raises
 * ListChanged, so every enumerator issued by _NewEnum hears of the reload. It then creates or
 * clears the list and adds one new InsightReviewW.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;

namespace InsightInterfaceW
{
    using _ReviewMsgs = System.Collections.Generic.List<InsightReviewW>;

    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    class ReviewEnum : InsightEnumerator<InsightReviewMessagesW, InsightReviewW>
    {
        public ReviewEnum(InsightReviewMessagesW Revs) : base(Revs) { }
    }

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("449BB09E-8E53-4E17-BACC-6C57F86EF875")]
    public class InsightReviewMessagesW : IInsightReviewMessagesW, InsightContainer<InsightReviewW>
    {
        /// <summary>
        /// Null means not loaded yet; the first Count or indexer access fills it.
        /// </summary>
        protected _ReviewMsgs _IMPReviewMsgs = null;

        public InsightReviewMessagesW()
        {
        }

        protected event System.EventHandler<EventArgs> ListChanged;

        /// <summary>
        /// The delegate is copied first, so handlers that remove themselves during the call don't
        /// change which handlers this raise invokes.
        /// </summary>
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> temp = ListChanged;
            if (temp != null)
            {
                temp(this, e);
            }
        }

        public IEnumerator GetEnumerator()
        {
            // This is the preferred method
            return _NewEnum;
        }        
        
        // This form is used by VB6
        public IEnumerator _NewEnum 
        {
            get
            {
                ReviewEnum REE = new ReviewEnum(this);
                EventHandler<EventArgs> handler = null;
                // The lambda removes its own subscription before forwarding, so each enumerator is
                // told of at most one change.
                handler = (sender, args) => { ListChanged -= handler; REE.parentChanged(sender, args); };
                ListChanged += handler;
                return REE;
            }
        }

        public InsightReviewW this[object index]
        {
            get
            {
                if (_IMPReviewMsgs == null)
                    loadReviewMsgs();
                if (Count == 0)
                    return null;

                // A string index is not looked up and always yields null; only numeric positions
                // reach the list.
                if (index is string)
                    return null;

                // A one-based position is mapped to the list slot, so 1 gives slot 0; a numeric
                // index of any type is converted to int.
                return _IMPReviewMsgs[Convert.ToInt32(index) - 1];
            }
        }


        /// <summary>
        /// Reading Count is enough to trigger the first load, which the indexer relies on before
        /// its empty check.
        /// </summary>
        public int Count
        {
            get
            {
                if (_IMPReviewMsgs == null)
                    loadReviewMsgs();

                return _IMPReviewMsgs.Count;
            }
        }

        [ComVisible(false)]
        public void loadReviewMsgs()
        {
            // Notify the enumerators that we are changing
            OnListChanged(new EventArgs());

            if (_IMPReviewMsgs == null)
                _IMPReviewMsgs = new _ReviewMsgs();
            else
                _IMPReviewMsgs.Clear();
            InsightReviewW AVT = new InsightReviewW();
            _IMPReviewMsgs.Add(AVT);
        }
    }
}
