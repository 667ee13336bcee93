/*
 * Presents a panel's lift cars to COM clients as a lazily loaded collection, enumerable through
 * LiftEnum and indexable by exact Name or 1-based position. The first read of Count or the indexer
 * calls loadLifts, which raises ListChanged so outstanding enumerators are detached, then rebuilds
 * the list with one InsightLiftcarW whose panel is set from parent. Refresh repeats that load,
 * while Add and Delete only raise ListChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace InsightInterfaceW
{
    [Guid("E7BA5DF8-B1BA-43AF-B2DD-3C4AA3BB9DF8"), ClassInterface(ClassInterfaceType.None)]
    public class InsightLiftCarsW : IInsightLiftCarsW, InsightContainer<InsightLiftcarW>
    {
        protected List<InsightLiftcarW> _IMPLifts;

        [ComVisible(false)]
        public InsightPanelW parent { get; set; }

        public InsightLiftCarsW()
        {
        }

        protected event EventHandler<EventArgs> ListChanged;
        /// <summary>
        /// Reading ListChanged into a local first keeps the null test and the invocation on the
        /// same delegate.
        /// </summary>
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = ListChanged;
            if (handler != null)
                handler(this, e);
        }

        public IEnumerator GetEnumerator()
        {
            return _NewEnum;
        }

        /// <summary>
        /// A new enumerator is subscribed to ListChanged on every read until the list next changes.
        /// </summary>
        public IEnumerator _NewEnum
        {
            get
            {
                var en = new LiftEnum(this);
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { ListChanged -= handler; en.parentChanged(sender, args); };
                ListChanged += handler;
                return en;
            }
        }

        public InsightLiftcarW this[object index]
        {
            get
            {
                if (_IMPLifts == null) loadLifts();
                // loadLifts leaves exactly one entry, so after a load this check passes and the
                // lookup goes ahead.
                if (Count == 0) return null;
                if (index is string)
                {
                    string sIndex = index as string;
                    foreach (InsightLiftcarW user in this._IMPLifts)
                        if (user.Name == sIndex)
                            return user;
                    return null;
                }
                // Convert.ToInt32 rounds fractional numbers half to even, so 1.4 reads position 1
                // (element 0) and 2.5 reads position 2.
                int nIndex = Convert.ToInt32(index);
                return this._IMPLifts[nIndex - 1];
            }
        }
        public int Count
        {
            get
            {
                if (_IMPLifts == null) loadLifts();
                return _IMPLifts.Count;
            }
        }

        public void Refresh()
        {
            loadLifts();
        }

        public InsightLiftcarW Add()
        {
            OnListChanged(new EventArgs());
            return default(InsightLiftcarW);
        }

        public void Delete(object ob)
        {
            OnListChanged(new EventArgs());
        }


        #region _IMP
        [ComVisible(false)]
        public void loadLifts()
        {
            OnListChanged(new EventArgs());
            if (_IMPLifts == null)
                _IMPLifts = new List<InsightLiftcarW>();
            else _IMPLifts.Clear();
            // The car receives the panel before it is added, so anything reached through the list
            // already carries the panel passed to setPanel.
            InsightLiftcarW insl = new InsightLiftcarW();
            insl.setPanel(this.parent);
            _IMPLifts.Add(insl);
        }
        #endregion

    }

}
