/*
 * Wraps one Controller as a COM panel object and is the entry point to that panel's child
 * collections, such as users, doors, areas, time zones, floors, lift cars, menu groups, inputs and
 * the various list collections. Each collection property creates its collection on first read
 * through a protected loader that sets parent to this panel and then calls the collection's own
 * load method. Name, PanelID and Index read through the Controller held in panel. Refresh, Update,
 * Online, PanelNumber, GeneratePin and Site throw a COM exception instead of returning a result,
 * while NextBlankUser returns null and RegisterNotifications does nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;


namespace InsightInterfaceW
{
    [Guid("6ACFBB03-A466-4C72-9B48-9261A0117F1A"), ClassInterface(ClassInterfaceType.None)]
    public class InsightPanelW : IInsightPanelW, IInsightPanel1W, IInsightItemW
    {
        /// <summary>
        /// Each child collection field stays null until its property is first read; the matching
        /// loader then assigns it once, and later reads return the same instance.
        /// </summary>
        protected InsightUsersW _IMPUsers;
        protected InsightUserTypesW _IMPUserTypes;
        protected InsightTimeZonesW _IMPTimezones;
        protected InsightAuxiliarysW _IMPAuxiliaries;
        protected InsightDoorsW _IMPDoors;
        protected InsightAreasW _IMPAreas;
        protected InsightAreaListsW _IMPArealists;
        protected InsightDoorListsW _IMPDoorlists;
        protected InsightAuxiliaryListsW _IMPAuxlists;
        protected InsightFloorListsW _IMPFlrLists;
        protected InsightLiftCarListsW _IMPLiftLists;
        protected InsightFloorsW _IMPFloors;
        protected InsightLiftCarsW _IMPLifts;
        protected InsightMenuGroupsW _IMPMenuGrps;
        protected InsightInputsW _IMPInputs;
        protected InsightGeneralW _IMPGeneral;
        /// <summary>
        /// The controller this panel wraps; Name and PanelID read through it and fall back to empty
        /// and zero while it is null.
        /// </summary>
        protected Controller _Controller;
        /// <summary>
        /// Same lazy pattern as every collection property below: the first read builds and loads
        /// the collection, later reads return the cached one, so reading the property again does
        /// not reload data.
        /// </summary>
        public IInsightUsersW Users
        {
            get
            {
                if (_IMPUsers == null) loadUsers();
                return _IMPUsers;
            }
        }
        public IInsightDoorsW Doors
        {
            get
            {
                if (_IMPDoors == null) loadDoors();
                return _IMPDoors;
            }
        }
        public IInsightAreasW Areas
        {
            get
            {
                if (_IMPAreas == null) loadAreas();
                return _IMPAreas;
            }
        }
        public IInsightUserTypesW UserTypes
        {
            get
            {
                if (_IMPUserTypes == null) loadUserTypes();
                return _IMPUserTypes;
            }
        }
        public string Name
        {
            // Null-conditional access returns "" both when no controller is attached and when the
            // controller's Name is null; without a controller the setter drops the value.
            get { return this.panel?.Name ?? ""; }
            set { if (this.panel != null) this.panel.Name = value; }
        }

        public int PanelID
        {
            get
            {
                // Reads 0 when no controller is attached.
                return this.panel?.ID ?? 0;
            }
        }

        public int Index
        {
            // Index is the controller's ID, not the position in InsightPanelsW: a panel with ID 7
            // held first in that collection reports Index 7 but is reached with index 1.
            get { return PanelID; }
        }
     
        public void Refresh()
        {
            // A negative HRESULT denotes failure, so ThrowExceptionForHR throws here; the child
            // collections reload through their own Refresh methods instead.
            Marshal.ThrowExceptionForHR(-2147467263);
        }

        public void Update()
        {
            Marshal.ThrowExceptionForHR(-2147467263);
        }

        public string Notes { get; set; }
        public IInsightTimeZonesW timeZones
        {
            get
            {
                if (_IMPTimezones == null) loadTimezones();
                return _IMPTimezones;
            }
        }

        public IInsightAuxiliarysW Auxiliarys
        {
            get
            {
                if (_IMPAuxiliaries == null) loadAuxiliarys();
                return _IMPAuxiliaries;
            }
        }

        public IInsightAreaListsW AreaLists
        {
            get
            {
                if (_IMPArealists == null) loadArealists();
                return _IMPArealists;
            }
        }

        public IInsightDoorListsW DoorLists
        {
            get
            {
                if (_IMPDoorlists == null) loadDoorlists();
                return _IMPDoorlists;
            }
        }

        public IInsightAuxiliaryListsW AuxiliaryLists
        {
            get
            {
                if (_IMPAuxlists == null) loadAuxlists();
                return _IMPAuxlists;
            }
        }

        public IInsightFloorListsW FloorLists
        {
            get
            {
                if (_IMPFlrLists == null) loadFlrlists();
                return _IMPFlrLists;
            }
        }

        public IInsightLiftCarListsW LiftCarLists
        {
            get
            {
                if (_IMPLiftLists == null) loadLiftlists();
                return _IMPLiftLists;
            }
        }

        public IInsightFloorsW Floors
        {
            get
            {
                if (_IMPFloors == null) loadFloors();
                return _IMPFloors;
            }
        }

        public IInsightLiftCarsW LiftCars
        {
            get
            {
                if (_IMPLifts == null) loadLifts();
                return _IMPLifts;
            }
        }

        public IInsightMenuGroupsW MenuGroups
        {
            get
            {
                if (_IMPMenuGrps == null) loadMenuGrps();
                return _IMPMenuGrps;
            }
        }

        public IInsightInputsW Inputs
        {
            get
            {
                if (_IMPInputs == null) loadInputs();
                return _IMPInputs;
            }
        }

        public bool Online
        {
            get
            {
                // ThrowExceptionForHR throws for this failure code, so the return below is never
                // reached; the same holds for PanelNumber, GeneratePin and Site.
                Marshal.ThrowExceptionForHR(-2147467263);
                return false;
            }
        }

        public uint PanelNumber
        {
            get
            {
                Marshal.ThrowExceptionForHR(-2147467263);
                return 0;
            }
        }

        #pragma warning disable 108
        public string GeneratePin(byte nMinDigits, byte nMaxDigits, byte nZeroPad)
        {
            Marshal.ThrowExceptionForHR(-2147467263);
            return "";
        }

        public IInsightSiteW Site
        {
            get
            {
                Marshal.ThrowExceptionForHR(-2147467263);
                return null;
            }
        }

        public IInsightGeneralW Options
        {
            get
            {
                // Created without a parent and without a load call, unlike the collections above.
                if (_IMPGeneral == null) _IMPGeneral = new InsightGeneralW();
                return _IMPGeneral;
            }
        }

        public IInsightUsersW NonVirtualUsers
        {
            get
            {
                // Builds a new InsightUsersW on every read, separate from the cached Users
                // collection, and does not call its loadUsers.
                return new InsightUsersW() { parent = this }; 
            }
        }
        public bool Locked { get; set; }

        public IInsightUserW NextBlankUser()
        {
            return null;
        }

        public void RegisterNotifications()
        {
        }

        /// <summary>
        /// Hidden from COM; the top-level object that InsightPanelsW.loadPanels copies into each
        /// panel.
        /// </summary>
        [ComVisible(false)]
        public InsightW parent { get; set; }

        [ComVisible(false)]
        public Controller panel
        {
            get { return _Controller; }
            set { _Controller = value; }
        }

        /// <summary>
        /// Each loader sets parent in the initializer before calling the collection's load, because
        /// the load hands that parent to the items it creates; calling a loader again replaces the
        /// cached collection with a freshly loaded one.
        /// </summary>
        protected void loadUsers()
        {
            _IMPUsers = new InsightUsersW { parent = this };
            _IMPUsers.loadUsers();
        }

        protected void loadUserTypes()
        {
            _IMPUserTypes = new InsightUserTypesW { parent = this };
            _IMPUserTypes.loadUserTypes();
        }

        protected void loadDoors()
        {
            _IMPDoors = new InsightDoorsW { parent = this };
            _IMPDoors.loadDoors();
        }

        protected void loadAreas()
        {
            _IMPAreas = new InsightAreasW { parent = this };
            _IMPAreas.loadAreas();
        }

        protected void loadArealists()
        {
            _IMPArealists = new InsightAreaListsW() { parent = this };
            _IMPArealists.loadArealists();
        }

        protected void loadTimezones()
        {
            _IMPTimezones = new InsightTimeZonesW() { parent = this };
            _IMPTimezones.loadTimezones();
        }

        protected void loadAuxiliarys()
        {
            _IMPAuxiliaries = new InsightAuxiliarysW() { parent = this };
            _IMPAuxiliaries.loadAuxiliaries();
        }

        protected void loadDoorlists()
        {
            _IMPDoorlists = new InsightDoorListsW {parent = this};
            _IMPDoorlists.loadDoorlists();
        }

        protected void loadAuxlists()
        {
            _IMPAuxlists = new InsightAuxiliaryListsW {parent = this};
            _IMPAuxlists.loadAuxlists();
        }

        protected void loadFlrlists()
        {
            _IMPFlrLists = new InsightFloorListsW { parent = this };
            _IMPFlrLists.loadFlrlists();
        }

        /// <summary>
        /// The new InsightLiftCarListsW gets this panel as parent, which loadLiftlists passes to
        /// its single InsightLiftCarListW through setPanel.
        /// </summary>
        protected void loadLiftlists()
        {
            _IMPLiftLists = new InsightLiftCarListsW { parent = this };
            _IMPLiftLists.loadLiftlists();
        }


        protected void loadFloors()
        {
            _IMPFloors = new InsightFloorsW { parent = this };
            _IMPFloors.loadFloors();
        }

        /// <summary>
        /// Same order for lift cars: parent first, so loadLifts can bind the InsightLiftcarW it
        /// creates to this panel.
        /// </summary>
        protected void loadLifts()
        {
            _IMPLifts = new InsightLiftCarsW { parent = this };
            _IMPLifts.loadLifts();
        }

        /// <summary>
        /// Same order again, so loadMenuGrps binds its InsightMenuGroupW to this panel.
        /// </summary>
        protected void loadMenuGrps()
        {
            _IMPMenuGrps = new InsightMenuGroupsW  { parent = this };
            _IMPMenuGrps.loadMenuGrps();
        }

        protected void loadInputs()
        {
            _IMPInputs = new InsightInputsW() { parent = this };
            _IMPInputs.loadInputs();
        }
    }

    /// <summary>
    /// Enumerator type used by InsightPanelsW._NewEnum; its behaviour comes from the
    /// InsightEnumerator base.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.None)]
    class PanelEnum : InsightEnumerator<InsightPanelsW, InsightPanelW>
    {
        public PanelEnum(InsightPanelsW panels)
            : base(panels)
        {
        }
    }
}
