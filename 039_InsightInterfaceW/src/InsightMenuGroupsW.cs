/*
 * Presents a panel's menu groups to COM clients as a collection that is built on first use and can
 * be enumerated through MenuGrpEnum or indexed. Count and the indexer call loadMenuGrps while the
 * backing list is null; the load raises ListChanged, then fills the list with one
 * InsightMenuGroupW tied to the parent panel. Enumerators from _NewEnum are released on the next
 * ListChanged, which Refresh, Add and Delete all raise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InsightInterfaceW
{
    [Guid("E4E1B53E-45F7-4D86-8D53-EDAE60C86681"), ClassInterface(ClassInterfaceType.None)]
    public class InsightMenuGroupsW : IInsightMenuGroupsW, InsightContainer<InsightMenuGroupW>
    {
        /// <summary>
        /// Null means not yet loaded; reloading clears and reuses the same List instance rather
        /// than replacing it.
        /// </summary>
        protected List<InsightMenuGroupW> _IMPMenuGrps;

        [ComVisible(false)]
        public InsightPanelW parent { get; set; }

        public InsightMenuGroupsW()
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
        /// Each read subscribes a new enumerator to ListChanged until the list next changes.
        /// </summary>
        public IEnumerator _NewEnum
        {
            get
            {
                var en = new MenuGrpEnum(this);
                // Null first so the lambda below can reference its own delegate when removing
                // itself.
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { ListChanged -= handler; en.parentChanged(sender, args); };
                ListChanged += handler;
                return en;
            }
        }

        /// <summary>
        /// A string index matches Name exactly (case-sensitive) and returns null when absent;
        /// anything else is converted to int and treated as a 1-based position.
        /// </summary>
        public InsightMenuGroupW this[object index]
        {
            get
            {
                if (_IMPMenuGrps == null) loadMenuGrps();
                if (Count == 0) return null;
                if (index is string)
                {
                    string sIndex = index as string;
                    foreach (InsightMenuGroupW user in this._IMPMenuGrps)
                        if (user.Name == sIndex)
                            return user;
                    return null;
                }
                // Position 1 reads element 0; an index of 0, or null (converted to 0), reads
                // element -1 and throws ArgumentOutOfRangeException, and a value Convert cannot
                // handle throws from Convert.ToInt32.
                int nIndex = Convert.ToInt32(index);
                return this._IMPMenuGrps[nIndex - 1];
            }
        }
        public int Count
        {
            get
            {
                if (_IMPMenuGrps == null) loadMenuGrps();
                return _IMPMenuGrps.Count;
            }
        }

        public void Refresh()
        {
            loadMenuGrps();
        }

        /// <summary>
        /// Returns null and raises ListChanged, detaching every enumerator issued so far.
        /// </summary>
        public InsightMenuGroupW Add()
        {
            OnListChanged(new EventArgs());
            return default(InsightMenuGroupW);
        }

        public void Delete(object ob)
        {
            OnListChanged(new EventArgs());
        }


        #region _IMP
        [ComVisible(false)]
        public void loadMenuGrps()
        {
            // Notifies first, so enumerators are detached before the entries they walk are
            // cleared.
            OnListChanged(new EventArgs());
            if (_IMPMenuGrps == null)
                _IMPMenuGrps = new List<InsightMenuGroupW>();
            else _IMPMenuGrps.Clear();
            InsightMenuGroupW insl = new InsightMenuGroupW();
            insl.setPanel(this.parent);
            _IMPMenuGrps.Add(insl);
        }
        #endregion

    }
}
