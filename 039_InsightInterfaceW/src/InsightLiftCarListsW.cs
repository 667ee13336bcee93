/*
 * Presents a panel's lift-car lists to COM clients as a collection that loads on first use and can
 * be enumerated or indexed by name or 1-based position. Reading Count or the indexer while the
 * backing list is null calls loadLiftlists, which raises ListChanged and then rebuilds the list
 * with one InsightLiftCarListW bound to the parent panel. Enumerators taken from _NewEnum stay
 * subscribed to ListChanged until the next load, Add or Delete reaches them through parentChanged.
 * parent has to be assigned before loading, since loadLiftlists hands it to the entry it creates.
 * The file also holds LiftEnum, the enumerator that InsightLiftCarsW uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InsightInterfaceW
{
    [Guid("2AF89B43-0D59-401D-8062-5B9CB857F048"), ClassInterface(ClassInterfaceType.None)]
    public class InsightLiftCarListsW : IInsightLiftCarListsW, InsightContainer<InsightLiftCarListW>
    {
        /// <summary>
        /// Stays null until the first load; Count and the indexer treat null as the signal to call
        /// loadLiftlists.
        /// </summary>
        protected List<InsightLiftCarListW> _IMPLiftLists;

        [ComVisible(false)]
        public InsightPanelW parent { get; set; }

        public InsightLiftCarListsW()
        {
        }

        protected event EventHandler<EventArgs> ListChanged;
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
        /// Each read creates a fresh enumerator and subscribes it to ListChanged; the subscription
        /// removes itself when the list next changes.
        /// </summary>
        public IEnumerator _NewEnum
        {
            get
            {
                var en = new LiftListsEnum(this);
                // Declared and assigned in two steps so the lambda can name its own delegate when
                // it unsubscribes.
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { ListChanged -= handler; en.parentChanged(sender, args); };
                ListChanged += handler;
                return en;
            }
        }

        public InsightLiftCarListW this[object index]
        {
            get
            {
                if (_IMPLiftLists == null) loadLiftlists();
                if (Count == 0) return null;
                if (index is string)
                {
                    string sIndex = index as string;
                    foreach (InsightLiftCarListW user in this._IMPLiftLists)
                        if (user.Name == sIndex)
                            return user;
                    return null;
                }
                // Non-string indexes are 1-based: 1 reads element 0, while 0, a past-the-end
                // value, or null (which Convert.ToInt32 turns into 0) throws
                // ArgumentOutOfRangeException.
                int nIndex = Convert.ToInt32(index);
                return this._IMPLiftLists[nIndex - 1];
            }
        }
        public int Count
        {
            get
            {
                if (_IMPLiftLists == null) loadLiftlists();
                return _IMPLiftLists.Count;
            }
        }

        public void Refresh()
        {
            loadLiftlists();
        }

        public InsightLiftCarListW Add()
        {
            OnListChanged(new EventArgs());
            return default(InsightLiftCarListW);
        }

        public void Delete(object ob)
        {
            OnListChanged(new EventArgs());
        }


        #region _IMP
        [ComVisible(false)]
        public void loadLiftlists()
        {
            // Raised before the list is cleared, so outstanding enumerators are detached and told
            // of the change first.
            OnListChanged(new EventArgs());
            if (_IMPLiftLists == null)
                _IMPLiftLists = new List<InsightLiftCarListW>();
            else _IMPLiftLists.Clear();
            InsightLiftCarListW insl = new InsightLiftCarListW();
            insl.setPanel(this.parent);
            _IMPLiftLists.Add(insl);
        }
        #endregion

    }

    [ComVisible(false), ClassInterface(ClassInterfaceType.None)]
    class LiftEnum : InsightEnumerator<InsightLiftCarsW, InsightLiftcarW>
    {
        public LiftEnum(InsightLiftCarsW lifts)
            : base(lifts)
        {
        }
    }
}
