/*
 * Exposes the card users as a COM collection that is loaded on first use and read only by 1-based
 * position. loadCardUsers raises ListChanged, then fills the list with one InsightPhotoIDCardUserW
 * sharing this collection's parent. Refresh, Add, Save, Delete and Create only raise ListChanged;
 * none of them calls loadCardUsers or changes the list, and Create returns null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace InsightInterfaceW
{
    [Guid("169F63F7-B679-4B02-8C89-333C0B6DAB57"), ClassInterface(ClassInterfaceType.None)]
    public class InsightPhotoIDCardsUsersW : IInsightPhotoIDCardsUsersW
    {
        protected List<InsightPhotoIDCardUserW> _IMPCardUsers;

        [ComVisible(false)]
        public InsightW parent { get; set; }

        public InsightPhotoIDCardsUsersW()
        {
        }

        protected event EventHandler<EventArgs> ListChanged;
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = ListChanged;
            if (handler != null)
                handler(this, e);
        }

        public InsightPhotoIDCardUserW this[object index]
        {
            get
            {
                if (_IMPCardUsers == null) loadCardUsers();
                if (Count == 0) return null;
                // A string index returns null here without any name lookup.
                if (index is string)
                {
                    return null;
                }
                int nIndex = Convert.ToInt32(index);
                // A numeric index of any type is converted to int; 0 or past the end throws
                // ArgumentOutOfRangeException.
                return this._IMPCardUsers[nIndex - 1];
            }
        }
        public int Count
        {
            get
            {
                if (_IMPCardUsers == null) loadCardUsers();
                return _IMPCardUsers.Count;
            }
        }

        public void Delete(object ob)
        {
            OnListChanged(new EventArgs());
        }

        /// <summary>
        /// Unlike the panel's child collections, Refresh leaves the loaded list in place and only
        /// raises ListChanged.
        /// </summary>
        public void Refresh()
        {
            OnListChanged(new EventArgs());
        }

        public void Add(IInsightPhotoIDCardUserW cardUser, bool bWait)
        {
            OnListChanged(new EventArgs());
        }

        public void Save(IInsightPhotoIDCardUserW cardUser, bool bWait)
        {
            OnListChanged(new EventArgs());
        }

        public int CardID { get; set; }

        public IInsightPhotoIDCardUserW Create()
        {
            OnListChanged(new EventArgs());
            return default(InsightPhotoIDCardUserW);
        }

        #region _IMP
        [ComVisible(false)]
        public void loadCardUsers()
        {
            // Reloading reuses the existing List and ends with exactly one entry, so Count then
            // reads 1.
            OnListChanged(new EventArgs());
            if (_IMPCardUsers == null)
                _IMPCardUsers = new List<InsightPhotoIDCardUserW>();
            else _IMPCardUsers.Clear();
            InsightPhotoIDCardUserW phIDUser = new InsightPhotoIDCardUserW();
            // The new entry shares the top-level parent rather than pointing back at this
            // collection.
            phIDUser.parent = this.parent;
            _IMPCardUsers.Add(phIDUser);
        }
        #endregion
	}
}
