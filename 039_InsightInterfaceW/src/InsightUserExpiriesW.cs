/*
 * Holds a user's start and end availability dates as a COM-visible, one-based collection of
 * UserExpiryW entries. setUser links the collection to an InsightUserW. loadExpiries builds at
 * most one start and one end entry from the user's IntegritiUser dates, and Count or the indexer
 * run it on first access. Callers then change entries through AddStart, AddEnd, Delete or the
 * entries' own properties, and Update writes the start and end dates and the start entry's user
 * type back to the user before calling its Update. Each change to the list raises ListChanged
 * first, so enumerators from _NewEnum hear of it before the list is altered.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Runtime.InteropServices;
using IXLAVO.Util;

namespace InsightInterfaceW
{
    using _UserExpiries = System.Collections.Generic.List<UserExpiryW>;

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    class UserExpEnum : InsightEnumerator<UserExpiriesW, UserExpiryW>
    {
        public UserExpEnum(UserExpiriesW VUEs) : base(VUEs) { }
    }

    /// Represents the expiries of a user.
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("9CE59CE7-8A10-4C9A-A356-B31BFCD36572")]
    public class UserExpiriesW : IUserExpiriesW, InsightContainer<UserExpiryW>
    {
        /// <summary>
        /// Lazily filled. loadExpiries adds at most one entry of each kind, and AddStart and AddEnd
        /// refuse to add a second, so the list normally holds one start entry and one end entry at
        /// most.
        /// </summary>
        protected _UserExpiries _IMPUserExpiries;

        /// <summary>
        /// Set through setUser; while it is null, loadExpiries leaves the list empty and Update
        /// returns without doing anything.
        /// </summary>
        protected InsightUserW _user = null;

        public UserExpiriesW()
        { }

        protected event System.EventHandler<EventArgs> ListChanged;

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
                UserExpEnum UEE = new UserExpEnum(this);
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { ListChanged -= handler; UEE.parentChanged(sender, args); };
                ListChanged += handler;
                return UEE;
            }
        }

        public UserExpiryW this[object index]
        {
            get
            {
                if (_IMPUserExpiries == null)
                    loadExpiries(); 

                int i;
                // Position 1 maps to slot 0; with an empty list or an index outside 1..Count the
                // list throws ArgumentOutOfRangeException.
                i = Convert.ToInt32(index);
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

        public IUserExpiryW Add()
        {
            return null;
        }

        /// <summary>
        /// Chooses the match rule by the argument's exact runtime type. A UserExpiryW or a DateTime
        /// removes the first entry whose expire equals it, the strings "start" or "end" remove the
        /// first entry of that kind, and an int or short removes that one-based position. Any other
        /// type or an unmatched value leaves the list unchanged, and ListChanged is raised only
        /// when something is removed. Example: Delete((short)2) on a list with two entries removes
        /// slot 1.
        /// </summary>
        public void Delete(object varTime)
        {
            if (varTime.GetType() == typeof(UserExpiryW))
            {
                UserExpiryW expiry = (UserExpiryW)varTime;
                // Count loads the list if it was never loaded, so Delete also works on a new
                // object.
                for (int i = 0; i < Count; i++)
                {
                    if (_IMPUserExpiries[i].expire == expiry.expire)
                    {
                        // Notify the enumerators that we are changing
                        OnListChanged(new EventArgs());
                        _IMPUserExpiries.RemoveAt(i);
                        // Returning straight after RemoveAt limits removal to one entry and stops
                        // the loop before it runs on over shifted indices.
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
                // The comparison ignores case, so "Start" or "END" also match, and any other
                // string removes nothing.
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
                // The bounds are checked first, so 0, a negative value or a value above Count is
                // ignored rather than throwing.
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
        /// A start entry writes its date to StartDateTime, and an end entry writes its date to
        /// ExpiryDateTime. After the loop, _user.Update() is called. A date with no matching entry
        /// in the list keeps its current value on the user.
        /// </summary>
        public void Update()
        {
            if (_user == null)
                return;
            for (int i = 0; i < Count; i++)
            {
                if (_IMPUserExpiries[i].ExpiryType == InsightAvailabilityTypeW.eExpiryStart)
                {
                    // bNull holds whether the user has a type and nNull whether the entry has one;
                    // the entry's type is copied only when it exists and the user has none or one
                    // with a different Name.
                    bool bNull = _user.UserType != null;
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
                else if (_IMPUserExpiries[i].ExpiryType == InsightAvailabilityTypeW.eExpiryEnd)
                {
                    _user.IntegritiUser.ExpiryDateTime = _IMPUserExpiries[i].expire;
                }
            }

            _user.Update();
        }

        /// <summary>
        /// Returns null if a start entry already exists; otherwise it adds one dated DateTime.Now
        /// carrying the user's current type. _user must already be set by setUser because its
        /// UserType is read.
        /// </summary>
        public IUserExpiryW AddStart()
        {
            // Search for existing
            for (int i = 0; i < Count; i++)
            {
                if (_IMPUserExpiries[i].ExpiryType == InsightAvailabilityTypeW.eExpiryStart)
                    return null; // error
            }
            InsightUserTypeW ut = _user.UserType;
            UserExpiryW expiry = new UserExpiryW();
            expiry.initStartExpiry(System.DateTime.Now, ut);
            // Notify the enumerators that we are changing
            OnListChanged(new EventArgs());
            _IMPUserExpiries.Add(expiry);
            return expiry;
        }

        public IUserExpiryW AddEnd()
        {
            // Search for existing
            for (int i = 0; i < Count; i++)
            {
                if (_IMPUserExpiries[i].ExpiryType == InsightAvailabilityTypeW.eExpiryEnd)
                    return null; // error
            }
            // Create
            UserExpiryW expiry = new UserExpiryW();
            // DateTime.MaxValue marked as UTC is the first end date, so an end entry that is never
            // edited carries that value into ExpiryDateTime on Update.
            expiry.initEndExpiry(DateTime.SpecifyKind(DateTime.MaxValue, DateTimeKind.Utc));
            // Notify the enumerators that we are changing
            OnListChanged(new EventArgs());
            _IMPUserExpiries.Add(expiry);
            return expiry;
        }

        /// <summary>
        /// Returns the first start entry or null; reading Count loads the list if it was never
        /// loaded.
        /// </summary>
        public IUserExpiryW StartExpiry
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

        public IUserExpiryW EndExpiry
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
        /// Rebuilds from the user's StartDateTime and ExpiryDateTime, adding a start entry before
        /// an end entry for each date that has a value. The start entry takes the user's current
        /// UserType. Any Add, Delete or edit made since the last load and not written by Update is
        /// dropped.
        /// </summary>
        [ComVisible(false)]
        public void loadExpiries()
        {
            // Notify the enumerators that we are changing
            OnListChanged(new EventArgs());

            if (_IMPUserExpiries == null)
                _IMPUserExpiries = new _UserExpiries();
            else
                _IMPUserExpiries.Clear();
            if (_user != null && _user.IntegritiUser != null)
            {
                if (_user.IntegritiUser.StartDateTime != null)
                {
                    InsightUserTypeW ut = _user.UserType;
                    UserExpiryW Expires = new UserExpiryW();
                    Expires.initStartExpiry(_user.IntegritiUser.StartDateTime.Value.DateTime, ut);
                    _IMPUserExpiries.Add(Expires);
                }

                if (_user.IntegritiUser.ExpiryDateTime != null)
                {
                    UserExpiryW Expires = new UserExpiryW();
                    Expires.initEndExpiry(_user.IntegritiUser.ExpiryDateTime.Value.DateTime);
                    _IMPUserExpiries.Add(Expires);
                }
            }
        }
        [ComVisible(false)]
        public InsightPanelW parent { get; set; }

        [ComVisible(false)]
        public void setUser(InsightUserW u)
        {
            _user = u;
        }

    }

    [Guid("E35223E6-29B1-4E92-8AC0-36CCFFB5DE7B")]
    [ClassInterface(ClassInterfaceType.None)]
    public class UserExpiryW : IUserExpiryW
    {
        /// <summary>
        /// A new entry is eExpiryNormal until initStartExpiry or initEndExpiry sets its kind, and
        /// Update and the StartExpiry and EndExpiry lookups skip entries of that kind.
        /// </summary>
        public UserExpiryW()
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
        public InsightUserTypeW UserType { get; set; }

        /// <summary>
        /// Only the two init methods assign this, so callers can read ExpiryType but not change it.
        /// </summary>
        protected InsightAvailabilityTypeW _ExpireType;

        public InsightAvailabilityTypeW ExpiryType { get { return _ExpireType; } }

        [ComVisible(false)]
        public void initStartExpiry(DateTime dt, InsightUserTypeW ut)
        {
            _ExpireType = InsightAvailabilityTypeW.eExpiryStart;
            expire = dt;
            UserType = ut;
        }
        /// <summary>
        /// UserType is left as it is, which is null for a newly created entry.
        /// </summary>
        [ComVisible(false)]
        public void initEndExpiry(DateTime dt)
        {
            _ExpireType = InsightAvailabilityTypeW.eExpiryEnd;
            expire = dt;
        }
    }
}
