/*
 * Exposes a COM-visible collection of virtual panels that always holds a single synthetic panel
 * named "VP" once loaded. The collection builds that panel lazily, on the first Count or indexer
 * access or on Refresh, and copies its own parent onto it. Each panel builds its child collections
 * (users, doors, areas, lists, inputs, auxiliaries) on first access and passes itself to them as
 * parent. Enumerators are told about reloads through ListChanged, which fires at the start of
 * every load. The collection's parent should be set before the first load, because the panel
 * copies it only at that moment.
 */
using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Client;
using IXLAVO.ORM;

namespace InsightInterfaceW
{
    [Guid("3CFFC548-1A07-4ABA-A707-7DB40593F148")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightVPanelsW : IInsightVPanelsW ,InsightContainer<InsightVPanelW>
    {
        /// <summary>
        /// Null until the first load. Count and the indexer test for null to trigger loading, and
        /// after a load it holds exactly one panel.
        /// </summary>
        protected System.Collections.Generic.List<InsightVPanelW> _IMPVPanels;

        public InsightVPanelsW()
        {
        }

        
        
        /// <summary>
        /// Raised at the start of every loadVPanels call, before the list is cleared, so live
        /// enumerators learn that the list they walk is being rebuilt.
        /// </summary>
        protected event EventHandler<EventArgs> ListChanged;
        protected virtual void OnListChanged(EventArgs e)
        {
            // Reading the event into a local means the null check and the call use the same
            // delegate list, even while a handler unsubscribes itself as the _NewEnum handlers do.
            EventHandler<EventArgs> handler = this.ListChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
         
        /// <summary>
        /// Goes through _NewEnum so a foreach in .NET gets the same reload-aware enumerator as a
        /// COM caller.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _NewEnum;
        }

        public  System.Collections.IEnumerator  _NewEnum
        {
            get
            {
                // Each enumerator subscribes to ListChanged so it hears about a reload. The
                // subscription removes itself at that first change.
                var vPanelsEnum = new VPanelsEnum(this);
                // The variable is declared and set to null first so the lambda can refer to its
                // own delegate when it removes it.
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { ListChanged -= handler; vPanelsEnum.parentChanged(sender, args); };
                ListChanged += handler;
                return vPanelsEnum;

            }
        }

        public int Count
        {
            get
            {
                // A first read of Count forces the load, so Count returns 1 rather than throwing
                // on a null list.
                if (_IMPVPanels == null) loadVPanels();
                 
                return _IMPVPanels.Count;
            }

        }

        public InsightVPanelW this[ object index]
        {
            get 
            {
                if (_IMPVPanels == null) loadVPanels();
  
                // A string index is matched against panel names, and the first match wins. After a
                // load, "VP" returns the panel and any other name returns null rather than
                // throwing.
                string sName = index as string;
                if( sName != null)
                {
                    foreach (InsightVPanelW thePanel in _IMPVPanels)
                    {
                        if (thePanel.Name == sName)
                        {
                            return thePanel;
                        }
                    }
                    return null;
                }
                else
                {
                    // Numeric indexes are one-based to match the COM collection convention, so an
                    // index of 1 returns the first panel. An index of 0 or beyond Count throws.
                    int nIndex = Convert.ToInt32(index);
                    return _IMPVPanels[nIndex - 1];
                }
            }
        }


        [System.Runtime.InteropServices.ComVisible(false)]
        public void Refresh()
        {
            loadVPanels();
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public void loadVPanels()
        {

            OnListChanged(new  EventArgs() );
            // On reload the existing list instance is cleared and reused rather than replaced.
            if (_IMPVPanels == null)
            {
                _IMPVPanels = new System.Collections.Generic.List<InsightVPanelW>();
            }
            else
            {
                _IMPVPanels.Clear();
            }
 
            var vpanel = new InsightVPanelW();
            // The parent is copied only here, so setting the collection's parent later leaves the
            // current panel unchanged until the next load.
            vpanel.parent = this.parent;
            vpanel.Name = "VP";
            vpanel.Notes = "";

            _IMPVPanels.Add(vpanel);
        }

        [ComVisible(false)]
        public InsightW parent  { get; set; }         
    }

    [Guid("CD33BC11-F15E-4802-A806-9AD5A77594C9")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightVPanelW : IInsightVPanelW ,IInsightVPanel1W, IInsightItemW
    {
        /// <summary>
        /// These child collection fields stay null until their property is first read, and each is
        /// then built once and cached.
        /// </summary>
        protected InsightVUsersW _IMPVUsers;
        protected InsightVDoorsW _IMPVDoors;
        protected InsightVUserTypesW _IMPVUserTypes;
        protected InsightVAreasW _IMPVAreas;

        protected InsightVDoorListsW _IMPVDoorlists;
        protected InsightVAuxiliarysW _IMPVAuxs;
        protected InsightVInputsW _IMPVInputs;
        protected InsightVAreaListsW _IMPVArealists;


        public InsightVPanelW()
        {
        }
         

        public InsightVUsersW Users
        {
            get
            {
                if (this._IMPVUsers == null)
                {
                    loadUsers();
                }
                return this._IMPVUsers;
            }
        }

        /// <summary>
        /// Builds and returns a new filtered users collection on each call. It neither reads nor
        /// replaces the cached Users collection.
        /// </summary>
        public InsightVUsersW FindUsers( string sCol, string sVal)
        {
            var user1 = new InsightVUsersW() {parent = this};
            user1.loadVUsers(sCol, sVal);
            return user1;
            
        }

        public System.String Name { get;set; }

      
        public int Index
        {
            get { return 1; }
        }

         public void Refresh()
        {
            
        }
        public void Update()
        {
        } 

        public System.String Notes { get;  set; }
        public uint PanelID
        {
            get { return 1; }
        }
        

        public InsightVUserTypesW UserTypes
        {
            get
            {
                if (_IMPVUserTypes == null)
                {
                    loadUserTypes();
                }
                return this._IMPVUserTypes;
            }
        }



        public InsightVAreasW Areas
        {
            get
            {
                if (_IMPVAreas == null)
                {
                    loadAreas();
                }
                return this._IMPVAreas;
            }

        }
        

        public InsightVDoorsW Doors
        {
            get
            {
                if (_IMPVDoors == null)
                {
                    loadDoors();
                }
                return this._IMPVDoors;
            }
        }

        public InsightVDoorListsW DoorLists
        {
            get
            {
                if (_IMPVDoorlists == null)
                {
                    loadDoorlists();
                }
                return this._IMPVDoorlists;
            }
        }

        public InsightVAuxiliarysW Auxiliarys
        {
            get
            {
                if (_IMPVAuxs == null)
                {
                    loadAuxs();
                }

                return this._IMPVAuxs;
            }
        }

        public InsightVInputsW Inputs
        {
            get
            {
                if (_IMPVInputs == null)
                {
                    loadInputs();
                }

                return this._IMPVInputs;
            }
        }

        public InsightVAreaListsW AreaLists
        {
            get
            {
                if (_IMPVArealists == null)
                {
                    loadArealists();
                }

                return this._IMPVArealists;
            }
        }

        public String GeneratePin(byte nMinDigits, byte nMaxDigits, byte nZeroPad)
        {
            return "";
        }

        public void RegisterNotifications()
        {
            Marshal.ThrowExceptionForHR(unchecked((int)0x80004001));
        }

        public InsightSiteW Site()
        {
            return null;
        }

        public InsightPanelsW Panels
        {
            get
            {
                return null;
            }
        }

    

        /// <summary>
        /// Creates a user entity, gives it the next ID for the User type, wraps it, names it, then
        /// calls Update followed by Refresh. The name is built after IntegritiUser is set because
        /// it comes from the wrapper's Index.
        /// </summary>
        public InsightVUserW NextBlankUser()
        {
            var newUser = new User();
            ORMUtilities.SetEntityIdentity(newUser, InsightW.integritiInstance().GetNextID(typeof(User)));

            var returnMe  = new InsightVUserW();

            returnMe.setPanel(this);
            returnMe.IntegritiUser = newUser;

            // Keeps at most the last four characters of Index. For example, an Index of 123456
            // gives "3456", and the name becomes "spare3456". An Index of 42 stays whole, giving
            // "spare42".
            string hack = returnMe.Index.ToString();
            if (hack.Length > 4)
                hack = hack.Substring(hack.Length - 4);

            returnMe.Name = "spare" + hack;

 
            returnMe.Update();
            returnMe.Refresh();

            return returnMe;
        }

        [ComVisible(false)]
        public InsightW parent { get; set; }
        
        #region private functions
        /// <summary>
        /// Each load method overwrites its field unconditionally with a fresh collection whose
        /// parent is this panel. The getters call them only when the field is null.
        /// </summary>
        protected void loadUsers()
        {
          
            _IMPVUsers = new InsightVUsersW();
            _IMPVUsers.parent = this;
            _IMPVUsers.loadVUsers();

        }

        protected void loadUserTypes()
        {
            _IMPVUserTypes = new InsightVUserTypesW();
            _IMPVUserTypes.parent = this;
            _IMPVUserTypes.loadVUserTypes();
        }
        
        protected void loadAreas()
        {
            _IMPVAreas = new InsightVAreasW();
            _IMPVAreas.parent = this;
            _IMPVAreas.loadVAreas();
        }
        
        protected void loadDoors()
        {
            _IMPVDoors = new InsightVDoorsW();
            _IMPVDoors.parent = this;
            _IMPVDoors.loadVDoors();
        }

        protected  void loadDoorlists()
        {
            _IMPVDoorlists = new InsightVDoorListsW();
            _IMPVDoorlists.parent = this;
            _IMPVDoorlists.loadVDoorlists();
        }

        protected void loadAuxs()
        {
            _IMPVAuxs = new InsightVAuxiliarysW();
            _IMPVAuxs.parent = this;
            _IMPVAuxs.loadVAuxs();
        }

        protected void loadInputs()
        {
            _IMPVInputs = new InsightVInputsW();
            _IMPVInputs.parent = this;
            _IMPVInputs.loadVInputs();
        }

        protected void loadArealists()
        {
            _IMPVArealists = new InsightVAreaListsW();
            _IMPVArealists.parent = this;
            _IMPVArealists.loadVAreaLists();
        }

        #endregion

    }

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    class VPanelsEnum : InsightEnumerator<InsightVPanelsW, InsightVPanelW>
    {
        public VPanelsEnum(InsightVPanelsW vpanels) 
            : base(vpanels)
        {
        }
    }
}
