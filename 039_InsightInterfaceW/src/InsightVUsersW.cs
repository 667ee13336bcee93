/*
 * Wraps the users and user types fetched through the shared connection from
 * InsightW.integritiInstance() into COM-visible objects. InsightVUsersW and InsightVUserTypesW
 * each fill their list on first use from Count, the indexer, Add or Delete. Each wrapper they
 * create receives the collection's parent panel. Every change to a list (reload, add, delete)
 * first raises ListChanged, which notifies each enumerator handed out since the last change.
 * InsightVUserTypeW forwards Name, Notes and Index to the PermissionGroup it holds and saves or
 * reloads that group through the connection. InsightVUserFobW is a plain property holder for fob
 * settings that can be linked to a user through setUser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.EnterpriseServices;
using System.Runtime.InteropServices;

using IXLAVO.Util;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.RPC;

namespace InsightInterfaceW
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("12A4F1E4-C7DD-48AD-A128-6E585B58878D")]
    public class InsightVUserFobW : IInsightVUserFobW
    {
        /// <summary>
        /// Set only through setUser; the other members shown never read it.
        /// </summary>
        protected InsightVUserW _IMPVUser;

        public InsightVUserFobW()
        {
        }

        public RFFobActionW get_ButtonAction(byte nNum)
        {
            return RFFobActionW.eRFFobNoAction;
        }

        public void set_ButtonAction(byte nNum, RFFobActionW action)
        {
        }

        public IInsightVAreaW get_ButtonArea(byte nNum)
        {
            return null;
        }

        public void set_ButtonArea(byte nNum, IInsightVAreaW area)
        {
        }

        public IInsightVAreaListW get_ButtonAreaList(byte nNum)
        {
            return null;
        }

        public void set_ButtonAreaList(byte nNum, IInsightVAreaListW areaList)
        {
        }

        public IInsightVAuxiliaryW get_ButtonAuxiliary(byte nNum)
        {
            return null;
        }

        public void set_ButtonAuxiliary(byte nNum, IInsightVAuxiliaryW aux)
        {
        }

        public IInsightVInputW get_ButtonInput(byte nNum)
        {
            return null;
        }

        public void set_ButtonInput(byte nNum, IInsightVInputW input)
        {
        }

        [ComVisible(false)]
        public void setUser(InsightVUserW panel)
        {
            _IMPVUser = panel;
        }

        public uint FobID { get; set; }
        public bool NoPinArea { get; set; }
        public bool NoPinProgram { get; set; }
        public bool Pin6Digits { get; set; }
        public bool Arm1EnableArm { get; set; }
        public bool Arm1EnableDisarm { get; set; }
        public bool Arm1IsAreaList { get; set; }
        public bool Arm2EnableArm { get; set; }
        public bool Arm2EnableDisarm { get; set; }
        public bool Arm2IsAreaList { get; set; }
        public IInsightVAreaW Arm1Area { get; set; }
        public IInsightVAreaW Arm2Area { get; set; }
        public IInsightVAreaListW Arm1AreaList { get; set; }
        public IInsightVAreaListW Arm2AreaList { get; set; }
    }

    [ComVisible(false),
    ClassInterface(ClassInterfaceType.None)]
    internal class VUsersEnum : InsightEnumerator<InsightVUsersW, InsightVUserW>
    {
        public VUsersEnum(InsightVUsersW vusers) : base(vusers)  { }
    }

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E7D1E263-BAAB-41C3-92F6-6CD3294B5530")]
    public class InsightVUsersW : IInsightVUsersW, InsightContainer<InsightVUserW>
    {
        /// <summary>
        /// Stays null until the first call that needs it triggers loadVUsers; Refresh and the
        /// loaders reuse the same list instance after that.
        /// </summary>
        protected List<InsightVUserW> _IMPVUsers;
        
        public InsightVUsersW()
        {
        }

        /// <summary>
        /// Open enumerators subscribe here; each subscription removes itself at the first change,
        /// which ends that enumerator anyway.
        /// </summary>
        protected event EventHandler<EventArgs> ListChanged;

        protected virtual void OnListChanged(EventArgs e) {
            var handler = ListChanged;
            if (handler != null)
                handler(this, e);
        }

        public IEnumerator GetEnumerator()
        {
            return _NewEnum;
        }

        public IEnumerator _NewEnum
        {
            get
            {
                VUsersEnum eo = new VUsersEnum(this);
                EventHandler<EventArgs> handler = null;
                // The handler is declared as null first so the lambda can refer to itself and
                // unsubscribe. Each enumerator therefore receives at most one notification, and
                // ListChanged does not keep enumerators alive after they have been told.
                handler = (sender, args) => { ListChanged -= handler; eo.parentChanged(sender, args); };
                ListChanged += handler;
                return eo;
            }
        }
        
        public int Count
        {
            get
            {
                if (_IMPVUsers == null)
                {
                    loadVUsers();
                }
                // An empty list gives 0 here, for example when the connection is not logged on and
                // users() returned an empty list.
                return _IMPVUsers.Count;
            }
        }
        
        /// <summary>
        /// String keys match on Name exactly and return the first match, or null if nothing
        /// matches. Any other key is converted to Int32 and treated as 1-based, so 1 returns the
        /// first user. An out-of-range number throws an argument exception.
        /// </summary>
        public InsightVUserW this[object index]
        {
            get
            {
                if(_IMPVUsers == null)
                {
                    loadVUsers();
                }

                if (index is string)
                {
                    String name = index as String;
                    foreach (InsightVUserW i in _IMPVUsers)
                    {
                        if (i.Name == name)
                        {
                            return i;
                        }
                    }
                    return null;
                }
                
                // Convert.ToInt32 rounds fractional values to the nearest even integer, so 2.5
                // selects the second user. A key that cannot be converted throws instead.
                int i2 = Convert.ToInt32(index);

                // Key 1 maps to _IMPVUsers[0]. Key 0 maps to -1, which List rejects.
                return _IMPVUsers[i2 - 1];
            }
        }
        
        public InsightVUserW Add()
        {
            if (_IMPVUsers == null)
            {
                loadVUsers();
            }
            // Raised before anything is added, so enumerators opened earlier are notified before
            // the list grows.
            OnListChanged(new EventArgs());
            User newUser = new User();
            // The new User gets its identity from the connection's GetNextID before any wrapper is
            // built around it.
            ORMUtilities.SetEntityIdentity(newUser, InsightW.integritiInstance().GetNextID(typeof(User)));
            
            InsightVUserW vuser = new InsightVUserW();
            vuser.setPanel(parent);
            vuser.IntegritiUser = newUser;

            // Only the last four characters of the index text are kept. For example, an Index of
            // 12345 gives "2345" and the name "spare2345", while 87 stays "87" and gives
            // "spare87".
            String sName = vuser.Index.ToString();
            if (sName.Length > 4)
            {
                sName = sName.Substring(sName.Length - 4);
            }
            vuser.Name = "spare" + sName;

            // The list was loaded at the start of this method if it had not been loaded yet.
            _IMPVUsers.Add(vuser);
            vuser.Update();
            vuser.Refresh();

            return vuser;
        }

        /// <summary>
        /// The key's runtime type picks the branch: a user wrapper matches by IntegritiUser.ID, a
        /// string matches by Name, and Int32 or Int16 keys are 1-based positions. Any other type,
        /// such as a long, matches no branch and removes nothing. Only the first match is removed,
        /// and the removed wrapper is marked deleted before its Update call at the end.
        /// </summary>
        public void Delete(object aUserID)
        {
            InsightVUserW vUser = null;
            if (aUserID.GetType() == typeof(InsightVUserW))
            {
                InsightVUserW vuser = (InsightVUserW)aUserID;

                // Count loads the list if needed, so the first comparison never runs against a
                // null list.
                for (int i = 0; i < Count; ++i)
                {
                    // Comparing IDs rather than references lets a wrapper obtained elsewhere still
                    // find its entry in this list.
                    if (_IMPVUsers[i].IntegritiUser.ID == vuser.IntegritiUser.ID)
                    {
                        OnListChanged(new EventArgs());

                        vUser = _IMPVUsers[i];
                        vUser.deleted = true;
                        
                        _IMPVUsers.RemoveAt(i);
                        
                        break;
                    }
                }
            }
            else if (aUserID.GetType() == typeof(String))
            {
                String sName = aUserID as String;

                for (int i = 0; i < Count; ++i)
                {
                    if (_IMPVUsers[i].Name == sName)
                    {
                        OnListChanged(new EventArgs());

                        vUser = _IMPVUsers[i];
                        vUser.deleted = true;

                        _IMPVUsers.RemoveAt(i);

                        break;
                    }
                }
            }
            else if (aUserID.GetType() == typeof(System.Int32))
            {
                Int32 i = (Int32)aUserID;
                // An out-of-range position is ignored without raising ListChanged. The indexer
                // behaves differently and throws.
                if (0 < i && i <= Count)
                {
                    OnListChanged(new EventArgs());

                    vUser = _IMPVUsers[i - 1];
                    vUser.deleted = true;
                    
                    _IMPVUsers.RemoveAt(i - 1);
                }
            }
            else if (aUserID.GetType() == typeof(System.Int16))
            {
                short i = (short)aUserID;
                if (0 < i && i <= Count)
                {
                    OnListChanged(new EventArgs());

                    vUser = _IMPVUsers[i - 1];
                    vUser.deleted = true;
                    
                    _IMPVUsers.RemoveAt(i - 1);
                }
            }

            // vUser is non-null only when some branch actually removed an entry, so an unmatched
            // key performs no Update.
            if (vUser != null)
            {
                // Delete it
                vUser.Update();
            }
            
        }
        
        public void Refresh()
        {
            loadVUsers();
        }

        [ComVisible(false)]
        public void loadVUsers()
        {
            OnListChanged(new EventArgs());
            if (_IMPVUsers == null)
            {
                _IMPVUsers = new List<InsightVUserW>();
            }
            else
            {
                _IMPVUsers.Clear();
            }

            foreach (User u in InsightW.integritiInstance().users())
            {
                InsightVUserW vUser = new InsightVUserW();
                vUser.setPanel(parent);
                vUser.IntegritiUser =  u;

                _IMPVUsers.Add(vUser);
            }
        }
        [ComVisible(false)]
        public void loadVUsers(String sField, String sValue)
        {
            OnListChanged(new EventArgs());
            if (_IMPVUsers == null)
            {
                _IMPVUsers = new List<InsightVUserW>();
            }
            else
            {
                _IMPVUsers.Clear();
            }

            foreach (User n in InsightW.integritiInstance().FindUsers(sField, sValue))
            {
                InsightVUserW u = new InsightVUserW();
                u.setPanel(parent);
                u.IntegritiUser = n;

                _IMPVUsers.Add(u);
            }
        }

        [ComVisible(false)]
        public InsightVPanelW parent { get; set; }
    }

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("80A4790E-4CED-4854-905A-03F508220D6E")]
    public class InsightVUserTypeW : IInsightVUserTypeW, IInsightItemW
    {
        protected InsightVPanelW _IMPPanel;
        protected PermissionGroup _permissionGrp;

        public InsightVUserTypeW()
        {
        }

        
        public string Name
        {
            get
            {
                if(_permissionGrp != null)
                {
                    return _permissionGrp.Name;
                }
                return "";
            }
            set {
                if (_permissionGrp != null)
                {
                    _permissionGrp.Name = value;
                }
            }
        }
        public string Notes
        {
            get
            {
                if(_permissionGrp != null)
                {
                    return _permissionGrp.Notes;
                }
                return "";
            }
            set
            {
                if (_permissionGrp != null)
                {
                    _permissionGrp.Notes = value;
                }
            }
        }

        public int Index
        {
            get
            {
                if(_permissionGrp != null)
                {
                    // The group's ID cast to int. IDs larger than Int32.MaxValue would not fit.
                    return (int)_permissionGrp.ID;
                }
                return 0;
            }
        }

        public void Refresh()
        {
            if(_permissionGrp != null)
            {
                // Looks the group up again by its ID. A null result, for example when logged off
                // or the group is gone, keeps the previous object.
                PermissionGroup p = InsightW.integritiInstance().reloadUserType(_permissionGrp);
                if(p != null)
                {
                    _permissionGrp = p;
                }

            }
        }

        public void Update()
        {
            // Save does nothing when the connection is not logged on, so changes can stay only in
            // memory.
            InsightW.integritiInstance().Save(_permissionGrp);
        }

        public IInsightVPanelW Panel
        {
            get { return _IMPPanel; }
        }

        [ComVisible(false)]
        public void setPanel(InsightVPanelW panel)
        {
            _IMPPanel = panel;
        }

        [ComVisible(false)]
        public PermissionGroup getGrp()
        {
            return _permissionGrp;
        }

        [ComVisible(false)]
        public void setGrp(PermissionGroup pg)
        {
            _permissionGrp = pg;
        }
    }

    [ComVisible(false),
    ClassInterface(ClassInterfaceType.None)]
    internal class VUTsEnum : InsightEnumerator<InsightVUserTypesW, InsightVUserTypeW>
    {
        public VUTsEnum(InsightVUserTypesW VUserTypes) : base(VUserTypes)  { }
    }

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("604D1CAF-55CC-4FB4-A338-D5D19666C3F4")]
    public class InsightVUserTypesW : IInsightVUserTypesW, InsightContainer<InsightVUserTypeW>
    {
        protected List<InsightVUserTypeW> _IMPVUserTypes;
        
        public InsightVUserTypesW()
        {
            
        }

        protected event EventHandler<EventArgs> ListChanged;

        protected virtual void OnListChanged(EventArgs e) {
            var handler = ListChanged;
            if (handler != null)
                handler(this, e);
        }

        public IEnumerator GetEnumerator()
        {
            return _NewEnum;
        }

        public IEnumerator _NewEnum
        {
            get
            {
                VUTsEnum eo = new VUTsEnum(this);
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { ListChanged -= handler; eo.parentChanged(sender, args); };
                ListChanged += handler;
                return eo;
            }
        }
        
        public InsightVUserTypeW this[object index]
        {
            get
            {
                if(_IMPVUserTypes == null)
                {
                    loadVUserTypes();
                }
                // Checked before the key is parsed. On an empty list, any key, including a numeric
                // one, returns null instead of throwing.
                if(Count == 0)
                {
                    return null;
                }

                if (index is string)
                {
                    String name = index as String;
                    foreach (InsightVUserTypeW i in _IMPVUserTypes)
                    {
                        if (i.Name == name)
                        {
                            return i;
                        }
                    }
                    return null;
                }

                int i2 = Convert.ToInt32(index);
                // 1-based, as in the users indexer: key 1 is _IMPVUserTypes[0].
                return _IMPVUserTypes[i2 - 1];
            }
        }
        
        public int Count
        {
            get
            {
                if (_IMPVUserTypes == null)
                {
                    loadVUserTypes();
                }

                return _IMPVUserTypes.Count;
            }
        }
        
        [ComVisible(false)]
        public void Refresh()
        {
            loadVUserTypes();
        }

        [ComVisible(false)]
        public void loadVUserTypes()
        {
            OnListChanged(new EventArgs());
            if (_IMPVUserTypes == null)
            {
                _IMPVUserTypes = new List<InsightVUserTypeW>();
            }
            else
            {
                _IMPVUserTypes.Clear();
            }

            foreach (PermissionGroup n in InsightW.integritiInstance().usertypes())
            {
                InsightVUserTypeW u = new InsightVUserTypeW();
                u.setPanel(parent);
                u.setGrp(n);

                _IMPVUserTypes.Add(u);
            }
        }

        [ComVisible(false)]
        public InsightVPanelW parent { get; set; }
    }
}
