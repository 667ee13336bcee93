/*
 * Wraps the users held by the integration instance as a COM-visible collection that can be read by
 * name or by a one-based number. It also supplies a user type item and a user type collection
 * built the same way. InsightUsersW fills its list lazily: the first Count or indexer read calls
 * loadUsers. loadUsers raises ListChanged, creates or empties the list, then builds one
 * InsightUserW for each User returned by InsightW.integritiInstance().users(), giving each the
 * parent panel, the User and its Name. Enumerators handed out by _NewEnum listen for ListChanged,
 * so a reload reaches them. InsightUserTypesW follows the same load and notification path, but its
 * load adds nothing, so it stays empty.
 */
using IXLAVO.Integriti.DbObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace InsightInterfaceW
{
    /// <summary>
    /// Class that holds all the users
    /// </summary>
    [Guid("0FEE784A-59C1-45F7-883F-30246DCDB223")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightUsersW : IInsightUsersW, InsightContainer<InsightUserW>
    {
        /// <summary>
        /// HRESULT given to Marshal.ThrowExceptionForHR by the three lookup methods below, which
        /// turns it into a NotImplementedException. unchecked is needed because the literal is
        /// above int.MaxValue, and the cast wraps it to the negative int the HRESULT API expects.
        /// </summary>
        private const int E_NOTIMPL = unchecked((int)0x80004001);

        /// <summary>
        /// Null until the first load. After that, each reload clears and refills this same instance
        /// rather than replacing it.
        /// </summary>
        protected List<InsightUserW> _IMPUser;

        /// <summary>
        /// Raised at the start of every loadUsers and by Add and Delete. The handlers added in
        /// _NewEnum subscribe to it.
        /// </summary>
        protected event EventHandler<System.EventArgs> ListChanged;

        protected virtual void OnListChanged(EventArgs e)
        {
            // Delegates are immutable, so the local copy keeps its full invocation list even when
            // handlers unsubscribe themselves during this call. Every handler present at the start
            // still runs once.
            EventHandler<EventArgs> handler = ListChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Returns an IEnumerator object that will allow you to enumerate through the list of users.
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // A fresh enumerator with its own subscription is returned on every call, because
            // _NewEnum builds a new one each time it is read.
            return _NewEnum;
        }
        /// <summary>
        /// Each call creates a new enumerator and subscribes it to ListChanged, so a reload can
        /// tell every live enumerator its list has changed. Each subscription removes itself at that
        /// first change.
        /// </summary>
        public System.Collections.IEnumerator _NewEnum
        {
            get
            {
                UserEnum newEnum = new UserEnum(this);
                EventHandler<EventArgs> handler = null;
                // handler is declared null first so the lambda can capture the variable and remove
                // that exact delegate. The sender passed on to parentChanged is this collection.
                handler = (sender, args) => { ListChanged -= handler; newEnum.parentChanged(sender, args); };
                ListChanged += handler;
                return newEnum;
            }
        }

        /// <summary>
        /// Accepts either a name or a one-based position. Names match by exact, case-sensitive
        /// equality, the first match wins, and an unknown name returns null. Example: with three
        /// users loaded, index 2 returns _IMPUser[1], the second user.
        /// </summary>
        public InsightUserW this[object index]
        {

            get
            {
                if (_IMPUser == null)
                {
                    loadUsers();
                }

                // This check runs before the index type is tested, so an empty list gives null for
                // any index, including numbers that would otherwise throw.
                if (Count == 0)
                    return null;

                if (index is string)
                {
                    foreach (InsightUserW user in _IMPUser)
                    {
                        if (user.Name == (index as string))
                            return user;
                    }
                    return null;
                }
                else
                {
                    // Any non-string index is converted to int; 0 or a value above Count throws
                    // ArgumentOutOfRangeException.
                    int nElementNum = Convert.ToInt32(index);
                    // A null index is not a string, and Convert.ToInt32 turns it into 0, so it
                    // throws just as 0 does.
                    return _IMPUser[nElementNum - 1];
                }
            }
        }
        /// <summary>
        /// Reading Count is enough to trigger the first load. After that it reports the cached list
        /// without querying the source again until Refresh.
        /// </summary>
        public int Count
        {
            get
            {
                if (_IMPUser == null)
                {
                    loadUsers();
                }
                return _IMPUser.Count;
            }
        }

        [ComVisible(false)]
        public void Refresh()
        {
            // Reloads even when a list is already held, notifying live enumerators before the old
            // items are cleared.
            loadUsers();
        }

        /// <summary>
        /// Adding users is not supported; always returns null.
        /// </summary>
        /// <returns></returns>
        public InsightUserW Add()
        {
            // Enumerators are notified as on a reload, even though the list itself is not changed.
            OnListChanged(new EventArgs());
            return null;
        }

        /// <summary>
        /// Deleting users is not supported; only notifies listeners that the list changed.
        /// </summary>
        /// <param name="aUserID"></param>
        public void Delete(Object aUserID)
        {
            OnListChanged(new EventArgs());
        }

        /// <summary>
        /// Throws before sName is set. The assignment after the call only satisfies the compiler's
        /// rule that an out parameter be assigned, since it cannot know ThrowExceptionForHR does
        /// not return here.
        /// </summary>
        public void GetUserDefinedStringName(int nIndex, out string sName)
        {
            Marshal.ThrowExceptionForHR(E_NOTIMPL);
            sName = "";
        }

        /// <summary>
        /// Same pattern: the HRESULT throws before user is assigned.
        /// </summary>
        public void GetUserFromForeignKeyInt(out InsightUserW user, IInsightForeignKeyW foreignKey, int key)
        {
            Marshal.ThrowExceptionForHR(E_NOTIMPL);
            user = null;
        }

        /// <summary>
        /// Same pattern for string keys: the exception is thrown before the out parameter is set.
        /// </summary>
        public void GetUserFromForeignKeyString(out InsightUserW user, IInsightForeignKeyW foreignKey, string sKey)
        {
            Marshal.ThrowExceptionForHR(E_NOTIMPL);
            user = null;
        }

        /// <summary>
        /// Passed to each user built by loadUsers. Changing it after a load does not reach existing
        /// users until the next reload.
        /// </summary>
        [ComVisible(false)]
        public InsightPanelW parent { get; set; }

        [ComVisible(false)]
        public void loadUsers()
        {
            // Raised before the list is cleared, so enumerators learn of the change while the old
            // items are still present.
            OnListChanged(new EventArgs());
            if (_IMPUser == null)
            {
                _IMPUser = new List<InsightUserW>();
            }
            else
            {
                // Clearing in place empties the list for anyone holding a reference to it. The
                // loop below then refills it.
                _IMPUser.Clear();
            }

            List<User> users = InsightW.integritiInstance().users();

            for (int i = 0; i < users.Count; i++)
            {
                var user = users[i];
                // The source order is kept, so the User at position i is reached as index i + 1
                // through the indexer. Name is copied once here, so a rename in the source shows
                // only after a reload.
                InsightUserW IMPUser = new InsightUserW();
                IMPUser.setPanel(parent);
                IMPUser.IntegritiUser = user;
                IMPUser.Name = user.Name;
                _IMPUser.Add(IMPUser);
            }
        }

    }

    /// <summary>
    /// This class represents any user type in the controller.
    /// </summary>
    [Guid("BE509D14-9045-4CFD-AC08-E3DA4DB0B421")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightUserTypeW : IInsightUserTypeW, IInsightUserType1W, IInsightItemW, IInsightPanelItemW
    {
        public string Name { get; set; }
        /// <summary>
        /// Always 0, whatever the item's position in a collection.
        /// </summary>
        public int Index { get { return 0; } }

        protected InsightPanelW _IMPPanel;

        /// <summary>
        /// Refresh and Update do nothing, so the properties hold only what callers assign.
        /// </summary>
        public void Refresh()
        {
        }

        public void Update()
        {
        }

        public InsightPanelW Panel { get { return _IMPPanel; } }
        public int GetStructIndex { get { return 0; } }

        public string Notes { get; set; }


        #region IInsightUserType1W Members

        /// <summary>
        /// The list-typed members of IInsightUserType1W return null and discard assignments. Only
        /// Name, Notes and the three byte properties keep a value.
        /// </summary>
        public InsightAreaListW AreaOnList { get { return null; } set { } }

        public InsightAreaListW AreaOffList { get { return null; } set { } }

        public InsightDoorListW DoorList { get { return null; } set { } }

        public InsightLiftCarListW LiftCarList { get { return null; } set { } }

        public InsightFlrListW FloorList { get { return null; } set { } }

        public IRTimeZoneW TimeZone { get { return null; } set { } }

        public InsightUserTypeW AlternateUserType { get { return null; } set { } }

        public byte AccessOptions { get; set; }

        public byte HomeAuxTypes { get; set; }

        public InsightCompactPrimitiveW ValidAuxiliary { get { return null; } set { } }

        public InsightMenuGroupW menuGroup { get { return null; } set { } }
        
        public byte Tennancy { get; set; }
        
        #endregion

        [ComVisible(false)]
        public void setPanel(InsightPanelW panel)
        {
            // Sets the value returned by Panel. Nothing in this class sets it otherwise, so Panel
            // is null until this is called.
            _IMPPanel = panel;
        }
    }

    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    class UTEnum : InsightEnumerator<InsightUserTypesW, InsightUserTypeW>
    {
        /// <summary>
        /// Hands the collection to the shared generic enumerator base, which supplies the
        /// enumeration behaviour.
        /// </summary>
        public UTEnum(InsightUserTypesW UTs) : base(UTs) { }
    }

    /// <summary>
    /// Class that treats the list of all the user types made in the controller as a collection.
    /// </summary>
    [Guid("E8969D1A-62A2-4067-894F-C3FC890C5B71")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightUserTypesW : IInsightUserTypesW, IInsightUserTypes1W, InsightContainer<InsightUserTypeW>
    {
        /// <summary>
        /// Created or cleared by loadUserTypes but never filled, so after any load it is empty.
        /// </summary>
        protected List<InsightUserTypeW> _IMPUserTypes;

        protected event EventHandler<System.EventArgs> ListChanged;

        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = ListChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Returns an IEnumerator object that will allow you to enumerate through the list of user types. 
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _NewEnum;
        }

        public System.Collections.IEnumerator _NewEnum
        {
            get
            {
                UTEnum newEnum = new UTEnum(this);
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { ListChanged -= handler; newEnum.parentChanged(sender, args); };
                ListChanged += handler;
                return newEnum;
            }
        }
        
        public InsightUserTypeW this[object index]
        {
            get
            {
                if (_IMPUserTypes == null)
                {
                    loadUserTypes();
                }

                // Since the list is always empty, this returns null for every index, whether name
                // or number.
                if (Count == 0)
                    return null;

                if (index is string)
                {
                    foreach (InsightUserTypeW userType in _IMPUserTypes)
                    {
                        if (userType.Name == (index as string))
                            return userType;
                    }
                    return null;
                }
                else
                {
                    int nElementNum = Convert.ToInt32(index);
                    // One-based: index 1 is element 0.
                    return _IMPUserTypes[nElementNum - 1];
                }
            }
        }

        public int Count
        {
            get
            {
                if (_IMPUserTypes == null)
                {
                    loadUserTypes();
                }
                return _IMPUserTypes.Count;
            }
        }
        
        public void Refresh()
        {
            loadUserTypes();
        }

        /// <summary>
        /// Adding user types is not supported; always returns null.
        /// </summary>
        /// <returns></returns>
        public InsightUserTypeW Add()
        {
            OnListChanged(new EventArgs());
            return null;
        }

        public void Delete(object ob)
        {
            // The argument is ignored; the only effect is the ListChanged notice to enumerators.
            OnListChanged(new EventArgs());
        }

        [ComVisible(false)]
        public InsightPanelW parent { get; set; }

        [ComVisible(false)]
        public void loadUserTypes()
        {
            // Notifies enumerators, then leaves an empty list; no source is queried.
            OnListChanged(new EventArgs());
            if (_IMPUserTypes == null)
            {
                _IMPUserTypes = new List<InsightUserTypeW>();
            }
            else
            {
                _IMPUserTypes.Clear();
            }
        }
    }
}
