/*
 * Exposes photo ID fields and templates, qualifications, review records, sites, time zones, users,
 * user custom fields and RF fobs as COM objects. The collection classes build their backing List
 * lazily: the first read of Count or the indexer calls the load method, which raises ListChanged
 * and then creates or clears the list and fills it. Indexers take an object and treat numbers as
 * 1-based positions; the site and time-zone collections also accept a string as a name. The
 * qualification, site and time-zone collections hand out enumerators that subscribe to
 * ListChanged, so a reload reaches enumerators already in use. Owner links live in parent
 * properties hidden from COM and are copied into child objects at load time, so the owner has to
 * be assigned before the first Count or index read.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;

using System.Net.Sockets;
using IXLAVO.RPC;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti;

using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util;

namespace InsightInterfaceW {
	/// <summary>
	/// Collection of photo ID fields. loadFields copies parent into the one field it creates, so
	/// parent must be set before the first Count or index read, or that field keeps a null parent
	/// until the next load.
	/// </summary>
	[Guid("80045BD6-8750-44E8-A74D-F7B759A0E874")]
	[ClassInterface(ClassInterfaceType.None)]
    public class InsightPhotoIDFieldsW : IInsightPhotoIDFieldsW
    {

        /// <summary>
        /// Stays null until the first load, and Count and the indexer use that null as the signal
        /// to call loadFields. After that the list is only cleared and refilled and is never set
        /// back to null.
        /// </summary>
        protected List<InsightPhotoIDFieldW> _IMPFields;

        public InsightPhotoIDFieldsW()
        {

        }
        protected event EventHandler<EventArgs> ListChanged;
        /// <summary>
        /// The delegate is copied to a local before the null test, so a handler removed between the
        /// test and the call cannot cause a null invocation. The invocation list is fixed when the
        /// raise starts, so a handler that unsubscribes itself during the raise does not cause
        /// another handler to be skipped.
        /// </summary>
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = ListChanged;
            if (null != handler) handler(this, e);
        }


        public InsightPhotoIDFieldW this[object index]
        {
            get
            {
                if (_IMPFields == null)
                {
                    loadFields();
                }
                // Count reads the list that was loaded above, so this check does not reload. An
                // empty list returns null for any index instead of throwing.
                if (Count == 0)
                {
                    return null;
                }
                // COM callers index from 1, so index 1 maps to list slot 0. A numeric index of any
                // type is converted to int, and a value outside 1..Count throws
                // ArgumentOutOfRangeException.
                int ind = Convert.ToInt32(index) - 1;
                // Convert.ToInt32 rounds a double half-way value to the even integer, so index 2.5
                // becomes 2 and reads slot 1. A null index converts to 0, which gives slot -1 and
                // the out-of-range exception.
                return _IMPFields[ind];
            }
        }


        /// <summary>
        /// Reading Count forces the first load. A first read of Count therefore also raises
        /// ListChanged once.
        /// </summary>
        public int Count
        {
            get
            {
                if (_IMPFields == null)
                {
                    loadFields();
                }

                return _IMPFields.Count;
            }
        }

        public int TemplateID { get; set; }

        public void Delete(object ob) { OnListChanged(new EventArgs()); }
        public void Refresh() { OnListChanged(new EventArgs()); }
        public void Clear() { OnListChanged(new EventArgs()); }
        public void Add(IInsightPhotoIDFieldW cardUser, Boolean bWait) { OnListChanged(new EventArgs()); }
        public void Save(IInsightPhotoIDFieldW cardUser, Boolean bWait) { OnListChanged(new EventArgs()); }
        public IInsightPhotoIDFieldW Create() { OnListChanged(new EventArgs()); return null; }

        /// <summary>
        /// Raises ListChanged before touching the list, so listeners run while the old contents are
        /// still present. It then reuses the existing List instance by clearing it and adds one
        /// field holding the collection's parent as it is at this moment.
        /// </summary>
        [ComVisible(false)]
        public void loadFields()
        {
            OnListChanged(new EventArgs());
            if (_IMPFields == null)
            {
                _IMPFields = new List<InsightPhotoIDFieldW>();
            }
            else
            {
                _IMPFields.Clear();
            }
            InsightPhotoIDFieldW field = new InsightPhotoIDFieldW();
            field.parent = parent;
            _IMPFields.Add(field);
        }

        [ComVisible(false)]
        public InsightW parent { get; set; }
    };


	/// <summary>
	/// Data holder for one photo ID template: every value is kept exactly as set. The byte type
	/// limits the margins to 0..255.
	/// </summary>
	[Guid("CDC54131-F382-49EE-98E1-96DD0C3A18D7")]
	[ClassInterface(ClassInterfaceType.None)]
    public class InsightPhotoIDTemplateW : IInsightPhotoIDTemplateW
    {
        public InsightPhotoIDTemplateW()
        {

        }

        public string Name { get; set; }
        public byte BottomMargin { get; set; }
        public byte TopMargin { get; set; }
        public byte LeftMargin { get; set; }
        public byte RightMargin { get; set; }

        public IInsightPhotoIDFieldsW Fields()
        {
            return null;
        }

        public int TemplateID { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public string PrinterName { get; set; }

        /// <summary>
        /// The getter's result reaches COM clients as a SAFEARRAY of unsigned bytes (VT_UI1), so
        /// the assigned Array is expected to carry byte elements.
        /// </summary>
        public Array Data { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)] get; set; }

        [ComVisible(false)]
        public InsightW parent { get; set; }
    }


	/// <summary>
	/// Follows the same lazy-load pattern as the photo ID field collection. loadTemplates builds
	/// one template holding the current parent, and that template sits at index 1.
	/// </summary>
	[Guid("A3CF49A9-750E-44ED-BD01-CE5E4A9E98F8")]
	[ClassInterface(ClassInterfaceType.None)]
    public class InsightPhotoIDTemplatesW : IInsightPhotoIDTemplatesW
    {
        protected List<InsightPhotoIDTemplateW> _IMPTemplates;

        public InsightPhotoIDTemplatesW()
        {

        }
        protected event EventHandler<EventArgs> ListChanged;
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = ListChanged;
            if (null != handler) handler(this, e);
        }


        public InsightPhotoIDTemplateW this[object index]
        {
            get
            {
                if (_IMPTemplates == null)
                {
                    loadTemplates();
                }
                if (Count == 0)
                {
                    return null;
                }
                // With the single loaded template, index 1 returns it. Index 2 maps to slot 1 and
                // throws ArgumentOutOfRangeException, as does index 0, which maps to slot -1.
                int ind = Convert.ToInt32(index) - 1;
                return _IMPTemplates[ind];
            }
        }


        public int Count
        {
            get
            {
                if (_IMPTemplates == null)
                {
                    loadTemplates();
                }

                return _IMPTemplates.Count;
            }
        }

        public void Delete(object ob) { OnListChanged(new EventArgs()); }
        public void Refresh() { OnListChanged(new EventArgs()); }
        public void Add(IInsightPhotoIDTemplateW cardUser, Boolean bWait) { OnListChanged(new EventArgs()); }
        public void Save(IInsightPhotoIDTemplateW cardUser, Boolean bWait) { OnListChanged(new EventArgs()); }
        public IInsightPhotoIDTemplateW Create() { OnListChanged(new EventArgs()); return null; }

        [ComVisible(false)]
        public void loadTemplates()
        {
            OnListChanged(new EventArgs());
            if (_IMPTemplates == null)
            {
                _IMPTemplates = new List<InsightPhotoIDTemplateW>();
            }
            else
            {
                _IMPTemplates.Clear();
            }
            InsightPhotoIDTemplateW template = new InsightPhotoIDTemplateW();
            template.parent = parent;
            _IMPTemplates.Add(template);
        }

        [ComVisible(false)]
        public InsightW parent { get; set; }
    };

	/// <summary>
	/// Enumerator over the qualification collection, kept out of COM registration. Its behaviour
	/// comes from the InsightEnumerator base, which is given the collection.
	/// </summary>
	[ComVisible(false)]
	[ClassInterface(ClassInterfaceType.None)]
	class QualificationsEnum : InsightEnumerator<InsightQualificationsW, IRQualificationW>
    {
        public QualificationsEnum(InsightQualificationsW quals) : base(quals) { }
    }


	/// <summary>
	/// Qualification collection that serves as the InsightContainer behind QualificationsEnum.
	/// loadQuals leaves the list empty in both of its branches, so after loading, Count is 0 and
	/// the indexer returns null.
	/// </summary>
	[Guid("202CDAFA-556E-4A22-A35B-D97A88E51785")]
	[ClassInterface(ClassInterfaceType.None)]
	public class InsightQualificationsW : IInsightQualificationsW, InsightContainer<IRQualificationW>
    {

        protected List<IRQualificationW> _IMPQuals;
        protected event EventHandler<EventArgs> ListChanged;
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = ListChanged;
            if (null != handler) handler(this, e);
        }

		public InsightQualificationsW()
        {
        }


        /// <summary>
        /// The .NET foreach path and the COM _NewEnum property share one getter. Each enumeration
        /// therefore gets a fresh enumerator with its own ListChanged subscription.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _NewEnum;
        }

        /// <summary>
        /// Every fetch builds a new enumerator and subscribes it to ListChanged, so a reload
        /// notifies every enumerator handed out. Each subscription removes itself at that first
        /// change.
        /// </summary>
        public System.Collections.IEnumerator _NewEnum
        {
            get
            {
                QualificationsEnum enumerator = new QualificationsEnum(this);
                // The variable is declared and set to null first so that the lambda below can
                // capture it and remove the very delegate stored in it. A local cannot be read
                // inside its own initializer.
                EventHandler<EventArgs> handler = null;
                // Removing the handler before calling parentChanged means it runs at most once,
                // even if parentChanged leads to another ListChanged raise.
                handler = (sender, args) => { this.ListChanged -= handler; enumerator.parentChanged(sender, args); };
                this.ListChanged += handler;
                return enumerator;
            }
        }

        /// <summary>
        /// Because loading leaves the list empty, this indexer returns null before Convert.ToInt32
        /// runs. Even a non-numeric index such as "abc" produces null rather than a
        /// FormatException.
        /// </summary>
        public IRQualificationW this[object index]
        {
            get
            {
                if (_IMPQuals == null)
                {
                    loadQuals();
                }
                if (Count == 0)
                {
                    return null;
                }
                int ind = Convert.ToInt32(index) - 1;
                return _IMPQuals[ind];
            }
        }


        public int Count
        {
            get
            {
                if (_IMPQuals == null)
                {
                    loadQuals();
                }

                return _IMPQuals.Count;
            }
        }

        /// <summary>
        /// Reloads at once and raises ListChanged. That detaches every enumerator handed out since
        /// the previous change.
        /// </summary>
        public void Refresh() { loadQuals(); }

        [ComVisible(false)]
        public void loadQuals()
        {
            // The event fires on the first load as well. Enumerators fetched through _NewEnum
            // before any Count or index read are therefore notified too, since _NewEnum itself
            // does not load.
            OnListChanged(new EventArgs());
            if (_IMPQuals == null)
            {
                _IMPQuals = new List<IRQualificationW>();
                // The early return skips Clear on a list that was just created and is already
                // empty.
                return;
            }
            _IMPQuals.Clear();
        }

        [ComVisible(false)]
        public InsightW parent { get; set; }
    };

	/// <summary>
	/// Review record with no stored state: each getter returns a fixed value, null or an empty
	/// string, apart from the two date properties.
	/// </summary>
	[Guid("810928D1-9E83-41D0-AE5E-6238BD3DEDEC")]
	[ClassInterface(ClassInterfaceType.None)]
    public class InsightReviewW : IInsightReviewW, IInsightReviewCardDetailW, IInsightReview2W, IInsightReview3W
    {
        public DateTime MessageDate
        {
            get
            {
                // Read from the local clock on every access, so two reads of MessageDate, or
                // MessageDate followed by ReceivedDate, can return different times.
                return System.DateTime.Now;
            }
        }

        public DateTime ReceivedDate
        {
            get
            {
                return System.DateTime.Now;
            }
        }

        public IInsightPanelW Panel
        {
            get
            {
                return null;
            }
        }

        public IInsightUserW User
        {
            get
            {
                return null;
            }
        }

        public Array Data
        {
            // As with the template data, a COM client receives this as a SAFEARRAY of VT_UI1
            // bytes.
            [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)] get
            {
                return null;
            }
        }

        public ReviewCategoryW Category
        {
            get
            {
                return ReviewCategoryW.CreditCard;
            }
        }

        public UserAccessCategoryW UserAccessCategory
        {
            get
            {
                return UserAccessCategoryW.UserAccepted;
            }
        }

        public UserAccessDirectionW UserAccessDirection
        {
            get
            {
                return UserAccessDirectionW.AccessIn;
            }
        }

        public UserAccessStateW UserAccessState
        {
            get
            {
                return UserAccessStateW.AccessAllow;
            }
        }

        public IInsightDoorW Door
        {
            get
            {
                return null;
            }
        }

        public string Message
        {
            get
            {
                return "";
            }
        }

        public PanelItemTypeW PanelItemType
        {
            get
            {
                return PanelItemTypeW.ItemUnknown;
            }
        }

        public CardEntryModeW CardMode
        {
            get
            {
                return CardEntryModeW.CreditCardMode;
            }
        }

        public string Number
        {
            get
            {
                return "";
            }
        }

        public string Source
        {
            get
            {
                return "";
            }
        }

        public IInsightAreaW Area
        {
            get
            {
                return null;
            }
        }

        public bool AreaState
        {
            get
            {
                return false;
            }
        }

        public IInsightLiftcarW Lift
        {
            get
            {
                return null;
            }
        }

        public IInsightAuxiliaryW Aux
        {
            get
            {
                return null;
            }
        }

        public bool AuxState
        {
            get
            {
                return false;
            }
        }

    };

	/// <summary>
	/// One site node. Sites, Panels and VirtualPanels are each created on their first read and
	/// reused afterwards, and none of them is given an owner link here. Parent is whatever
	/// setSiteParent last stored and is null until that call.
	/// </summary>
	[Guid("039768D0-B623-46A3-B20F-5996A069E2AB")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightSiteW : IInsightSiteW, IInsightItemW
    {
        protected InsightVPanelsW _IMPVPanels;
        protected InsightSiteW _IMPParent;
        protected InsightPanelsW _IMPPanels;
        protected InsightSitesW _IMPSites;

        public InsightSiteW()
        {
        }

        public string Name { get; set; }

        public int Index
        {
            get
            {
                return 0;
            }
        }

        public void Refresh()
        {
        }

        public void Update()
        {
        }


        public IInsightSitesW Sites
        {
            get
            {
                if (_IMPSites == null)
                {
                    _IMPSites = new InsightSitesW();
                }

                return _IMPSites;
            }
        }

        public IInsightPanelsW Panels
        {
            get
            {
                if (_IMPPanels == null)
                {
                    _IMPPanels = new InsightPanelsW();
                }

                return _IMPPanels;
            }
        }

        public IInsightSiteW Parent
        {
            get
            {
                return _IMPParent;
            }
        }

        public string Notes { get; set; }
        public IInsightVPanelsW VirtualPanels
        {
            get
            {
                if (_IMPVPanels == null)
                {
                    _IMPVPanels = new InsightVPanelsW();
                }

                return _IMPVPanels;
            }
        }

        /// <summary>
        /// Hidden from COM, so only .NET code can re-parent a site. Passing null makes Parent
        /// report no parent again.
        /// </summary>
        [ComVisible(false)]
        public void setSiteParent(InsightSiteW Parent)
        {
            _IMPParent = Parent;
        }

        /// <summary>
        /// Link to the owning InsightW. InsightSitesW.loadSites fills it in when it creates the
        /// site.
        /// </summary>
        [ComVisible(false)]
        public InsightW insightParent { get; set; }
    };

	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(false)]
	class SiteEnum : InsightEnumerator<InsightSitesW, InsightSiteW>
    {
        public SiteEnum(InsightSitesW sites) : base(sites) { }
    }

	/// <summary>
	/// Site collection that serves as the InsightContainer behind SiteEnum. Unlike the photo ID
	/// collections, it can be enumerated, and it can be indexed by site name as well as by
	/// position.
	/// </summary>
	[Guid("FA55CD71-BFA8-40BF-8B3D-CEB41249CA48")]
	[ClassInterface(ClassInterfaceType.None)]
	public class InsightSitesW : IInsightSitesW, InsightContainer<InsightSiteW>
    {

        protected List<InsightSiteW> _IMPSites;

        public InsightSitesW()
        {
        }

        protected event EventHandler<EventArgs> ListChanged;
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = ListChanged;
            if (null != handler) handler(this, e);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _NewEnum;
        }

        /// <summary>
        /// Works like the qualification enumerator property: each read gives a fresh SiteEnum,
        /// which is unsubscribed at the first list change.
        /// </summary>
        public System.Collections.IEnumerator _NewEnum
        {
            get
            {
                SiteEnum enumerator = new SiteEnum(this);
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { this.ListChanged -= handler; enumerator.parentChanged(sender, args); };
                this.ListChanged += handler;
                return enumerator;
            }
        }

        public InsightSiteW this[object index]
        {
            get
            {
                if (_IMPSites == null)
                {
                    loadSites();
                }
                if (Count == 0)
                {
                    return null;
                }
                // A string index is treated only as a name and is never parsed as a number, so "1"
                // looks for a site named "1". The == comparison is ordinal and case-sensitive, the
                // first match is returned, and no match gives null.
                if (index is string name)
                {
                    foreach (InsightSiteW site in _IMPSites)
                    {
                        if (site.Name == name)
                        {
                            return site;
                        }
                    }
                    return null;
                }

                // Any index that is not a string takes the 1-based path. With the single site from
                // loadSites, index 1 returns that site.
                int ind = Convert.ToInt32(index) - 1;
                return _IMPSites[ind];
            }
        }


        public int Count
        {
            get
            {
                if (_IMPSites == null)
                {
                    loadSites();
                }

                return _IMPSites.Count;
            }
        }

        [ComVisible(false)]
        public void Refresh() { loadSites(); }

        [ComVisible(false)]
        public void loadSites()
        {
            // Raising the event before the list is rebuilt lets outstanding SiteEnum instances
            // react while the old site is still listed. Afterwards the list holds one new
            // InsightSiteW, so a site object a caller kept from before is no longer the one at
            // index 1.
            OnListChanged(new EventArgs());
            if (_IMPSites == null)
            {
                _IMPSites = new List<InsightSiteW>();
            }
            else
            {
                _IMPSites.Clear();
            }
            InsightSiteW Site = new InsightSiteW();
            // parent is read at this point. A later change to parent reaches the listed site only
            // after Refresh or another load.
            Site.insightParent = parent;
            _IMPSites.Add(Site);
        }

        [ComVisible(false)]
        public InsightW parent { get; set; }
    };

	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(false)]
	class TimeZoneEnum : InsightEnumerator<InsightTimeZonesW, IRTimeZoneW>
    {
        public TimeZoneEnum(InsightTimeZonesW timezones) : base(timezones) { }
    }

	/// <summary>
	/// Time-zone collection owned by a panel: parent is an InsightPanelW rather than InsightW.
	/// loadTimezones hands that panel to the created IRTimeZoneW through setPanel, so parent must
	/// be set before the first Count or index read.
	/// </summary>
	[Guid("416944E8-911B-49A1-8FF2-4B028EFFFF97")]
	public class InsightTimeZonesW : IInsightTimeZonesW, InsightContainer<IRTimeZoneW>
    {
        protected List<IRTimeZoneW> _IMPTimezones;
        public InsightTimeZonesW()
        {
        }

        protected event EventHandler<EventArgs> ListChanged;
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = ListChanged;
            if (null != handler) handler(this, e);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _NewEnum;
        }

        public System.Collections.IEnumerator _NewEnum
        {
            get
            {
                TimeZoneEnum enumerator = new TimeZoneEnum(this);
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { this.ListChanged -= handler; enumerator.parentChanged(sender, args); };
                this.ListChanged += handler;
                return enumerator;
            }
        }

        public IRTimeZoneW this[object index]
        {
            get
            {
                if (_IMPTimezones == null)
                {
                    loadTimezones();
                }
                if (Count == 0)
                {
                    return null;
                }
                // The as-cast yields null for non-string values, which sends numbers to the
                // 1-based path below. Strings are matched against Name as in the site collection:
                // case-sensitive, first match wins, null when nothing matches.
                var sName = (index as string);
                if (sName != null)
                {
                    foreach (IRTimeZoneW timezone in _IMPTimezones)
                    {
                        if (timezone.Name == sName)
                        {
                            return timezone;
                        }
                    }
                    return null;
                }
                int ind = Convert.ToInt32(index) - 1;
                return _IMPTimezones[ind];
            }
        }

        public int Count
        {
            get
            {
                if (_IMPTimezones == null)
                {
                    loadTimezones();
                }

                return _IMPTimezones.Count;
            }
        }

        public void Refresh() { loadTimezones(); }

        /// <summary>
        /// Raises ListChanged, which detaches every enumerator handed out since the previous
        /// change, leaves _IMPTimezones as it is, and returns null. Delete below raises the same
        /// event.
        /// </summary>
        public IIRPanelTimeZoneW Add()
        {
            OnListChanged(new EventArgs());
            return null;
        }

        public void Delete(Object ob)
        {
            OnListChanged(new EventArgs());
        }

        [ComVisible(false)]
        public void loadTimezones()
        {
            OnListChanged(new EventArgs());
            if (_IMPTimezones == null)
            {
                _IMPTimezones = new List<IRTimeZoneW>();
            }
            else
            {
                _IMPTimezones.Clear();
            }
            IRTimeZoneW timezone = new IRTimeZoneW();
            timezone.setPanel(parent);
            _IMPTimezones.Add(timezone);
        }

        [ComVisible(false)]
        public InsightPanelW parent { get; set; }
    };
    

	/// <summary>
	/// Single user record for COM, mostly plain auto-properties. Panel comes only from setPanel,
	/// and both custom-field lookups reach the custom fields through that panel's parent, so
	/// setPanel has to run before either lookup is used.
	/// </summary>
	[Guid("B2465E3D-3A58-41C8-8124-F6073D54A9C1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightUserW : IInsightUserW, IInsightUser1W, IInsightItemW, IInsightPanelItemW, IInsightUserBaseW
    {
        protected InsightPanelW _IMPPanel;
        protected User _user;
        protected UserExpiriesW _availability;

        public InsightUserW()
        {
        }

        public string Name { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public SalutationW Title { get; set; }
        public GenderW Gender { get; set; }
        public DateTime BirthDate { get; set; }
        public string AddressStreet { get; set; }
        public string AddressSuburb { get; set; }
        public string AddressCity { get; set; }
        public string AddressState { get; set; }
        public string AddressPostcode { get; set; }
        public string AddressCountry { get; set; }
        public string PhoneWork { get; set; }
        public string PhoneHome { get; set; }
        public string PhoneMobile { get; set; }
        public string FaxWork { get; set; }
        public string FaxHome { get; set; }
        public string EmailHome { get; set; }
        public string EmailWork { get; set; }
        public string CarRegistration { get; set; }
        public string CompanyName { get; set; }
        public string CompanyPosition { get; set; }
        public string CompanyDepartment { get; set; }

        public int Index
        {
            get
            {
                return 0;
            }
        }

        public void Refresh()
        {
        }

        public void Update()
        {
        }


        public stdole.IPicture Photo
        {
            get
            {
                return null;
            }
        }

        public bool IsCardOnly
        {
            get 
            {
                return false;
            }
        }

        public CardEntryModeW CardAccessMode { get; set; }

        public int SiteCode { get; set; }

        public byte IssueNumber { get; set; }

        public string CreditCardNumber { set { } }

        public string PinCode { get; set; }

        public InsightUserTypeW UserType { get; set; }

        public string UserTypeName { get { return ""; } set { } }

        public string RawNumber { get; set; }

        public string get_UserDefinedStrByIndex(int Index)
        {
            return "";
        }

        public string get_UserDefinedStrByName(string sName)
        {
            return "";
        }

        public void GetForeignKeyInt(out long nVal, InsightForeignKeyW Index)
        {
            nVal = 0;
        }

        public void GetForeignKeyString(out string sVal, InsightForeignKeyW sName)
        {
            sVal = "";
        }

        public void SetForeignKeyInt(long nVal, InsightForeignKeyW Index)
        {
        }

        public void SetForeignKeyString(string sVal, InsightForeignKeyW Index)
        {
        }

        public Int32 SyncStatus { get; set; }

        public void set_UserDefinedStrByIndex(int Index, string sVal)
        { }

        public void set_UserDefinedStrByName(string sIndex, string sVal)
        { }

        public int GetStructIndex { get { return 0; } }

        #region IInsightPanelItemW Members

        public string MobileWork
        {
            get;
            set;
        }


        /// <summary>
        /// Returns the panel stored by setPanel, or null until it has been called.
        /// </summary>
        public InsightPanelW Panel
        {
            get { return _IMPPanel; }
        }

        #endregion

        public InsightAreaW Area { get; set; }

        public DateTime ExpiryTime { get; set; }

        public InsightUserTypeW ExpiryUserType { get; set; }

        public string Notes { get; set; }

        public byte Tenancy { get; set; }
        public byte Options { get; set; }

        public bool HasOptions
        {
            get { return false; }
        }

        public bool HasExDoor
        {
            get { return false; }
        }

        public InsightDoorW ExtraDoor { get; set; }

        public InsightDoorListW ExtraDoorList { get; set; }

        public IRQualiflyRefsW qualifications
        {
            get
            {
                return null;
            }
        }

        public IRQualificationRefW addQualification(IRQualificationW qualification)
        {
            return null;
        }

        public bool has_qualification
        {
            get
            {
                return false;
            }
        }

        public void removeQualification(IRQualificationRefW qualification)
        {
        }

        public byte qualifyIndex
        {
            get { return 0; }
        }

        public IRQualificationRefW qualificationRef(IRQualificationW qualification)
        {
            return null;
        }

        public bool HasFob
        {
            get
            {
                return false;
            }
        }

        public InsightUserFobW Fob
        {
            get
            {
                return null;
            }
            set
            {
            }
        }


        #region IInsightPanelItemW Members

        public bool InVirtualRelation
        {
            get { return false; }
        }

        public bool IsVirtual
        {
            // Defined through InVirtualRelation, so the two properties cannot disagree.
            get
            {
                return InVirtualRelation;
            }
        }

        #endregion

        public bool CompareCreditCard(string sCard)
        {
            return false;
        }

        public string CreditCardHash()
        {
            return "";
        }

        public stdole.IUnknown UserPhotoData
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public object ImageArray
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public string InsightRole { get; set; }

        public Boolean CanUpdate { get { return false; } }

        public void set_Blank()
        {

        }

        public IUserExpiriesW Availability
        {
            get
            {
                return null;
            }
        }

        public DateTime UserDefinedDate { get; set; }

        public void SetCurrentArea(InsightAreaW area) { }
        public InsightAreaW GetCurrentArea() { return null; }


        public int UserID
        {
            get
            {
                return 0;
            }
        }

        public Boolean IsProgrammed
        {
            get
            {
                return true;
            }
        }

        public int CropX { get; set; }
        public int CropY { get; set; }
        public int Scale { get; set; }
        public int Rotate { get; set; }

        /// <summary>
        /// Stores the panel used by Panel and by CustomFieldIDFromKey and CustomFieldIDFromName. It
        /// is hidden from COM, so only .NET code assigns it.
        /// </summary>
        [ComVisible(false)]
        public void setPanel(InsightPanelW panel)
        {
            _IMPPanel = panel;
        }

        /// <summary>
        /// Only this property reads or writes _user. It holds the Integriti User object it is given
        /// and is hidden from COM.
        /// </summary>
        [ComVisible(false)]
        public User IntegritiUser
        {
            get
            {
                return _user;
            }
            set
            {
                _user = value;
            }
            
        }

        /// <summary>
        /// Finds the ID of the user custom field whose ColumnName equals sKey, ignoring case, and
        /// returns -1 when none matches. The loop does not stop at a match, so the last match wins:
        /// with ColumnNames "Dept" (ID 7) and "DEPT" (ID 9), key "dept" gives 9. _IMPPanel is
        /// dereferenced without a null check, so setPanel must have run first.
        /// </summary>
        [ComVisible(false)]
        protected int CustomFieldIDFromKey(string sKey)
        {
            int nCount = _IMPPanel.parent.UserCustomFields.Count;
            int nUserFieldID = -1;
            // Runs from 1 to nCount inclusive, matching the 1-based indexing of the custom-field
            // collection. nCount is read once, before the loop starts.
            for (int i = 1; i <= nCount; ++i)
            {
                if (string.Compare(sKey, _IMPPanel.parent.UserCustomFields[i].ColumnName, true) == 0)
                {
                    nUserFieldID = _IMPPanel.parent.UserCustomFields[i].ID;
                }
            }
            return nUserFieldID;
        }

        /// <summary>
        /// Performs the same search as CustomFieldIDFromKey, but compares against Title, so a
        /// display name selects the field instead of a column key. No match gives -1, and the last
        /// match wins.
        /// </summary>
        [ComVisible(false)]
        protected int CustomFieldIDFromName(string sName)
        {
            int nCount = _IMPPanel.parent.UserCustomFields.Count;
            int nUserFieldID = -1;
            for (int i = 1; i <= nCount; ++i)
            {
                if (string.Compare(sName, _IMPPanel.parent.UserCustomFields[i].Title, true) == 0)
                {
                    nUserFieldID = _IMPPanel.parent.UserCustomFields[i].ID;
                }
            }
            return nUserFieldID;
        }
    }

	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(false)]
	class UserEnum : InsightEnumerator<InsightUsersW, InsightUserW>
    {
        public UserEnum(InsightUsersW users) : base(users) { }
    }

	/// <summary>
	/// Wraps one CustomFieldDefinition: ColumnName reads KeyIdentifier, Title reads Name and ID
	/// reads ID. Until setCustomFieldData supplies a definition, they return an empty string or 0.
	/// </summary>
	[Guid("7600E270-7079-4CE6-80FC-6345E221AAFA")]
	[ClassInterface(ClassInterfaceType.None)]
	public class InsightUserCustomFieldW : IInsightUserCustomFieldW
    {
        protected IXLAVO.Integriti.DbObjects.CustomFieldDefinition _customeField;
        public InsightUserCustomFieldW()
        {

        }

        public string ColumnName
        {
            get
            {
                if (_customeField != null)
                {
                    return _customeField.KeyIdentifier;
                }
                return "";
            }
            set
            {
                if (_customeField != null)
                {
                }
            }
        }
        public string Title
        {
            get
            {
                if (_customeField != null)
                {
                    return _customeField.Name;
                }
                return "";
            }
            set
            {
                if (_customeField != null)
                {
                }
            }
        }

        [ComVisible(false)]
        public InsightW parent { get; set; }

        [ComVisible(false)]
        public void setCustomFieldData(IXLAVO.Integriti.DbObjects.CustomFieldDefinition cfd)
        {
            _customeField = cfd;
        }

        [ComVisible(false)]
        public Int32 ID
        {
            get
            {
                if (_customeField != null)
                {
                    return _customeField.ID;
                }
                return 0;
            }
        }
    };

	/// <summary>
	/// Collection of user custom fields, built from the definitions of the shared Integriti
	/// instance instead of a fixed single entry. Each entry wraps one definition and carries this
	/// collection's parent.
	/// </summary>
	[Guid("0A65EA18-D4E6-4A64-AEF6-D74B97F87945")]
	public class InsightUserCustomFieldsW : IInsightUserCustomFieldsW
    {

        protected List<InsightUserCustomFieldW> _IMPCustomFields;
        protected List<IXLAVO.Integriti.DbObjects.CustomFieldDefinition> _customFields;

        public InsightUserCustomFieldsW()
        {

        }
        protected event EventHandler<EventArgs> ListChanged;
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = ListChanged;
            if (null != handler) handler(this, e);
        }


        /// <summary>
        /// Positions follow the definition order from the most recent load. After a Refresh, an
        /// index a caller kept can point at a different definition or throw if fewer definitions
        /// come back.
        /// </summary>
        public InsightUserCustomFieldW this[object index]
        {
            get
            {
                if (_IMPCustomFields == null)
                {
                    loadCustomFields();
                }
                if (Count == 0)
                {
                    return null;
                }
                int ind = Convert.ToInt32(index) - 1;
                return _IMPCustomFields[ind];
            }
        }


        public int Count
        {
            get
            {
                if (_IMPCustomFields == null)
                {
                    loadCustomFields();
                }

                return _IMPCustomFields.Count;
            }
        }

        public void Refresh() { loadCustomFields(); }

        /// <summary>
        /// Sets the list back to null rather than only emptying it, so the next Count or index read
        /// runs loadCustomFields and fetches the definitions again. Unlike Refresh, it raises no
        /// ListChanged.
        /// </summary>
        public void Clear() { if (_IMPCustomFields != null) { _IMPCustomFields.Clear(); }; _IMPCustomFields = null; }

        [ComVisible(false)]
        public void loadCustomFields()
        {
            // Raised before the list is cleared, so any listener runs while the previous fields
            // are still present.
            OnListChanged(new EventArgs());
            if (_IMPCustomFields == null)
            {
                _IMPCustomFields = new List<InsightUserCustomFieldW>();
            }
            else
            {
                _IMPCustomFields.Clear();
            }
            // The definitions are fetched on every load, so each reload reflects what
            // customFieldDefinitions returns at that moment. _customFields keeps that latest
            // result, and its order fixes the positions: index 1 is the first definition.
            _customFields = InsightW.integritiInstance().customFieldDefinitions();
            foreach (IXLAVO.Integriti.DbObjects.CustomFieldDefinition cf in _customFields)
            {
                InsightUserCustomFieldW field = new InsightUserCustomFieldW();
                field.parent = parent;
                field.setCustomFieldData(cf);
                _IMPCustomFields.Add(field);
            }
        }

        /// <summary>
        /// Copied into each field when loadCustomFields creates it. Setting it later does not
        /// change fields that are already loaded.
        /// </summary>
        [ComVisible(false)]
        public InsightW parent { get; set; }
    };

	/// <summary>
	/// RF fob settings for a user. The flags and the two arm-area slots keep the values assigned,
	/// and fobUser, hidden from COM, links back to the owning user.
	/// </summary>
	[Guid("ABC4FDA9-C94D-4A0E-BCAE-0BCC54DA9BA2")]
	[ClassInterface(ClassInterfaceType.None)]
    public class InsightUserFobW : IInsightUserFobW
    {
        public InsightUserFobW()
        {
        }

        public uint FobID { get; set; }

        public RFFobActionW get_ButtonAction(byte nNum)
        {
            return RFFobActionW.eRFFobNoAction;
        }

        public void set_ButtonAction(byte nNum, RFFobActionW action)
        {
        }

        public Boolean NoPinArea { get; set;}

        public Boolean NoPinProgram { get; set; }

        public Boolean Pin6Digits { get; set; }

        public Boolean Arm1EnableArm { get; set; }

        public Boolean Arm1EnableDisarm { get; set; }

        public Boolean Arm1IsAreaList { get; set; }

        public Boolean Arm2EnableArm { get; set; }

        public Boolean Arm2EnableDisarm { get; set; }

        public Boolean Arm2IsAreaList { get; set; }

        public IInsightAreaW Arm1Area{ get; set; }

        public IInsightAreaW Arm2Area { get; set; }

        public IInsightAreaListW Arm1AreaList { get; set; }

        public IInsightAreaListW Arm2AreaList { get; set; }

        public IInsightAreaW get_ButtonArea(byte nNum)
        {
            return null;
        }

        public void set_ButtonArea(byte nNum, IInsightAreaW area)
        {
        }

        public IInsightAreaListW get_ButtonAreaList(byte nNum)
        {
            return null;
        }

        public void set_ButtonAreaList(byte nNum, IInsightAreaListW areaList)
        {
        }

        public IInsightAuxiliaryW get_ButtonAuxiliary(byte nNum)
        {
            return null;
        }

        public void set_ButtonAuxiliary(byte nNum, IInsightAuxiliaryW aux)
        {
        }

        public IInsightInputW get_ButtonInput(byte nNum)
        {
            return null;
        }

        public void set_ButtonInput(byte nNum, IInsightInputW input)
        {
        }

        [ComVisible(false)]
        public InsightUserW fobUser { get; set; }
    }
}
