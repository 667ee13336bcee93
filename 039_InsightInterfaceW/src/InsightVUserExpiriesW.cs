/*
 * Holds a virtual user's start and end availability dates as a COM-visible, one-based collection
 * of VUserExpiryW entries. setUser links it to an InsightVUserW. loadExpiries builds at most one
 * start and one end entry from the user's IntegritiUser dates and runs on the first Count or
 * indexer access. Entries added here start with the InsightW._NoDateTime or
 * InsightW._FutureDateTime values, and Update treats an entry still holding that value as absent
 * and clears the matching date on the user. Every list change raises ListChanged before the list
 * is altered, so enumerators from _NewEnum hear of it first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace InsightInterfaceW
{
    using _VUserExpiries = System.Collections.Generic.List<VUserExpiryW>;

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    class VUserExpEnum : InsightEnumerator<VUserExpiriesW, VUserExpiryW>
    {
        public VUserExpEnum(VUserExpiriesW VUEs) : base(VUEs) { }
    }

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("81EA95AD-F804-48DC-9872-893BBD63E59C")]
    public class VUserExpiriesW : IVUserExpiriesW, InsightContainer<VUserExpiryW>
    {
        /// <summary>
        /// Lazily filled. loadExpiries adds at most one entry of each kind, and AddStart and AddEnd
        /// return null rather than add a second.
        /// </summary>
        protected _VUserExpiries _IMPUserExpiries;

        /// <summary>
        /// Set through setUser; while it is null, loadExpiries leaves the list empty and Update
        /// returns at once.
        /// </summary>
        protected InsightVUserW _user =null;

        public VUserExpiriesW()
        { }

        protected event System.EventHandler<EventArgs> ListChanged;

        /// <summary>
        /// Invoking a local copy lets each enumerator handler unsubscribe itself during the call
        /// without affecting the handlers this raise still has to run.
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
                VUserExpEnum UEE = new VUserExpEnum(this);
                EventHandler<EventArgs> handler = null;
                // The handler removes its own subscription before forwarding, so each enumerator
                // receives at most one ListChanged.
                handler = (sender, args) => { ListChanged -= handler; UEE.parentChanged(sender, args); };
                ListChanged += handler;
                return UEE;
            }
        }

        public VUserExpiryW this[object index]
        {
            get
            {
                if (_IMPUserExpiries == null)
                    loadExpiries();
                // Count also performs the first load when needed, so an empty list yields null
                // instead of reaching the list.
                if (Count == 0)
                    return null;

                int i;
                i = Convert.ToInt32(index);
                // The index is one-based, so 1 reads slot 0; a value outside 1..Count makes the
                // list throw ArgumentOutOfRangeException.
                return _IMPUserExpiries[i - 1];
            }
        }


        public int Count
        {
            get
            {
                if (_IMPUserExpiries == null)
                {
                    loadExpiries();
                }
                return _IMPUserExpiries.Count;
            }
        }

        public void Refresh()
        {
            loadExpiries();
        }

        public IVUserExpiryW Add()
        {
            return null;
        }

        /// <summary>
        /// The match rule depends on the argument's exact runtime type. A VUserExpiryW or a
        /// DateTime matches on expire, "start" or "end" in any case matches on the kind, and an int
        /// or short is a one-based position checked against 1..Count. Only the first match is
        /// removed, and ListChanged fires only when a removal happens. Example: Delete("END")
        /// removes the end entry, and Delete(0) does nothing.
        /// </summary>
        public void Delete(object varTime)
        {
            if (varTime.GetType() == typeof(VUserExpiryW))
            {
                VUserExpiryW expiry = (VUserExpiryW)varTime;
                for (int i = 0; i < Count; i++)
                {
                    if (_IMPUserExpiries[i].expire == expiry.expire)
                    {
                        // Notify the enumerators that we are changing
                        OnListChanged(new EventArgs());
                        _IMPUserExpiries.RemoveAt(i);
                        // Leaving right after RemoveAt keeps the loop from continuing over indices
                        // that have just shifted down by one.
                        return;
                    }
                }
            }
            else if (varTime.GetType() == typeof(System.DateTime))
            {
                DateTime time = (DateTime)varTime;
                for (int i = 0; i < Count; i++)
                {
                    if (_IMPUserExpiries[i].expire == time)
                    {
                        // Notify the enumerators that we are changing
                        OnListChanged(new EventArgs());
                        _IMPUserExpiries.RemoveAt(i);
                        return;
                    }
                }
            }
            else if (varTime.GetType() == typeof(System.String))
            {
                string sTime = varTime as string;
                if (String.Compare(sTime, "start", true) == 0)
                {
                    for (int i = 0; i < Count; i++)
                    {
                        if (_IMPUserExpiries[i].ExpiryType == InsightAvailabilityTypeW.eExpiryStart)
                        {
                            // Notify the enumerators that we are changing
                            OnListChanged(new EventArgs());
                            _IMPUserExpiries.RemoveAt(i);
                            return;
                        }
                    }
                }
                else if (String.Compare(sTime, "end", true) == 0)
                {
                    for (int i = 0; i < Count; i++)
                    {
                        if (_IMPUserExpiries[i].ExpiryType == InsightAvailabilityTypeW.eExpiryEnd)
                        {
                            // Notify the enumerators that we are changing
                            OnListChanged(new EventArgs());
                            _IMPUserExpiries.RemoveAt(i);
                            return;
                        }
                    }
                }
            }
            else if (varTime.GetType() == typeof(int))
            {
                int index = (int)varTime;
                if (index > 0 && index <= Count)
                {
                    // Notify the enumerators that we are changing
                    OnListChanged(new EventArgs());
                    _IMPUserExpiries.RemoveAt(index - 1);
                }
            }
            else if (varTime.GetType() == typeof(short))
            {
                short index = (short)varTime;
                if (index > 0 && index <= Count)
                {
                    // Notify the enumerators that we are changing
                    OnListChanged(new EventArgs());
                    _IMPUserExpiries.RemoveAt(index - 1);
                }
            }
        }

        /// <summary>
        /// A deleted or missing user is skipped. Otherwise _user.Update() runs first, and only then
        /// are the start date, end date and start entry's user type written onto IntegritiUser, so
        /// this method's own Update call happens before those writes. Example: after AddEnd with
        /// expire never changed from _FutureDateTime, the loop leaves bEnd false and ExpiryDateTime
        /// is set to null.
        /// </summary>
        public void Update()
        {
            if (_user == null || _user.deleted)
                return;
            _user.Update();
            bool bStart = false;
            bool bEnd = false;
            for (int i = 0; i < Count; i++)
            {
                // A start entry still holding _NoDateTime counts as no start, so it neither sets
                // bStart nor touches the user's type or date.
                if (_IMPUserExpiries[i].ExpiryType == InsightAvailabilityTypeW.eExpiryStart && _IMPUserExpiries[i].expire != InsightW._NoDateTime)
                {
                    bStart = true;
                    bool bNull = _user.UserType != null;
                    // bNull is true when the user has a type and nNull when the entry has one; the
                    // user's type changes only when the entry has one and the user has none or a
                    // differently named one.
                    bool nNull = _IMPUserExpiries[i].UserType != null;
                    if (bNull)
                    {
                        if (nNull && _user.UserType.Name != _IMPUserExpiries[i].UserType.Name)
                            _user.UserType = _IMPUserExpiries[i].UserType;
                    }
                    else
                    {
                        if (nNull)
                            _user.UserType = _IMPUserExpiries[i].UserType;
                    }
                    _user.IntegritiUser.StartDateTime = _IMPUserExpiries[i].expire;
                }
                else if (_IMPUserExpiries[i].ExpiryType == InsightAvailabilityTypeW.eExpiryEnd && _IMPUserExpiries[i].expire != InsightW._FutureDateTime)
                {
                    bEnd = true;
                    _user.IntegritiUser.ExpiryDateTime = _IMPUserExpiries[i].expire; 
                }
            }
            // Clear out the dates in the User Settings.
            if (!bStart)
                _user.IntegritiUser.StartDateTime = null;
            // Unlike the loop's writes, these assignments clear a date when no entry, or only an
            // entry with the initial value, supplied one.
            if (!bEnd)
                _user.IntegritiUser.ExpiryDateTime = null;
        }

        /// <summary>
        /// Returns null when a start entry exists. Otherwise it adds one dated _NoDateTime with the
        /// user's current type, which Update ignores until its expire is changed. _user must be set
        /// first because its UserType is read.
        /// </summary>
        public IVUserExpiryW AddStart()
        {
            // Search for existing
            for (int i = 0; i < Count; i++)
            {
                if (_IMPUserExpiries[i].ExpiryType == InsightAvailabilityTypeW.eExpiryStart)
                    return null; // error
            }
            InsightVUserTypeW ut = _user.UserType;
            VUserExpiryW expiry = new VUserExpiryW();
            expiry.initStartExpiry(InsightW._NoDateTime, ut);
            // Notify the enumerators that we are changing
            OnListChanged(new EventArgs());
            _IMPUserExpiries.Add(expiry);
            return expiry;
        }

        public IVUserExpiryW AddEnd()
        {
            // Search for existing
            for (int i = 0; i < Count; i++)
            {
                if (_IMPUserExpiries[i].ExpiryType == InsightAvailabilityTypeW.eExpiryEnd)
                    return null; // error
            }
            // Create
            VUserExpiryW expiry = new VUserExpiryW();
            // _FutureDateTime is the value Update treats as no end date, so a new end entry clears
            // ExpiryDateTime unless its expire is changed.
            expiry.initEndExpiry(InsightW._FutureDateTime);
            // Notify the enumerators that we are changing
            OnListChanged(new EventArgs());
            _IMPUserExpiries.Add(expiry);
            return expiry;
        }

        public IVUserExpiryW StartExpiry
        {
            get
            {
                for (int i = 0; i < Count; i++)
                {
                    if (_IMPUserExpiries[i].ExpiryType == InsightAvailabilityTypeW.eExpiryStart)
                        return _IMPUserExpiries[i];
                }
                return null;
            }
        }

        public IVUserExpiryW EndExpiry
        {
            get
            {
                for (int i = 0; i < Count; i++)
                {
                    if (_IMPUserExpiries[i].ExpiryType == InsightAvailabilityTypeW.eExpiryEnd)
                        return _IMPUserExpiries[i];
                }
                return null;
            }
        }

        /// <summary>
        /// Raises ListChanged, then empties the list and rebuilds it from the user's StartDateTime
        /// and ExpiryDateTime, adding the start entry before the end entry. The start entry takes
        /// the user's current UserType. Changes not yet written by Update are lost.
        /// </summary>
        [ComVisible(false)]
        public void loadExpiries()
        {
            // Notify the enumerators that we are changing
            OnListChanged(new EventArgs());

            if (_IMPUserExpiries == null)
                _IMPUserExpiries = new _VUserExpiries();
            else
                _IMPUserExpiries.Clear();
            if(_user!= null && _user.IntegritiUser != null)
            {
                if (_user.IntegritiUser.StartDateTime != null)
                {
                    InsightVUserTypeW ut = _user.UserType;
                    VUserExpiryW Expires = new VUserExpiryW();
                    Expires.initStartExpiry(_user.IntegritiUser.StartDateTime.Value.DateTime, ut);
                    _IMPUserExpiries.Add(Expires);
                }

                if (_user.IntegritiUser.ExpiryDateTime != null)
                {
                    VUserExpiryW Expires = new VUserExpiryW();
                    Expires.initEndExpiry(_user.IntegritiUser.ExpiryDateTime.Value.DateTime);
                    _IMPUserExpiries.Add(Expires);
                }
            }
        }
        [ComVisible(false)]
        public InsightVPanelW parent { get; set; }

        [ComVisible(false)]
        public void setUser(InsightVUserW u)
        {
            _user = u;
        }

    }

    [Guid("E3089823-7413-418D-A9DB-C8FE8E344498")]
    [ClassInterface(ClassInterfaceType.None)]
    public class VUserExpiryW : IVUserExpiryW
    {
        /// <summary>
        /// A new entry is eExpiryNormal until one of the init methods sets its kind, and Update and
        /// both lookups ignore entries of that kind.
        /// </summary>
        public VUserExpiryW()
        {
            _ExpireType = InsightAvailabilityTypeW.eExpiryNormal;
        }
        public DateTime expire { get; set; }

        public int UserID
        {
            get
            { 
                return 0;
            }
        }

        public int UserTypeID { get; set; }
        public InsightVUserTypeW UserType { get; set; }

        protected InsightAvailabilityTypeW _ExpireType;

        public InsightAvailabilityTypeW ExpiryType { get { return _ExpireType; } }

        [ComVisible(false)]
        public void initStartExpiry(DateTime dt, InsightVUserTypeW ut)
        {
            _ExpireType = InsightAvailabilityTypeW.eExpiryStart;
            expire = dt;
            UserType = ut;
        }
        /// <summary>
        /// Sets only the kind and date; UserType keeps its current value, which is null for a new
        /// entry.
        /// </summary>
        [ComVisible(false)]
        public void initEndExpiry(DateTime dt)
        {
            _ExpireType = InsightAvailabilityTypeW.eExpiryEnd;
            expire = dt;
        }
    }
}
