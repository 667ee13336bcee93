namespace IXLAVO.Integriti.DbObjects
{
	using System;
	using System.Collections.Generic;
	using IXLAVO.ORM;
	using IXLAVO.ORM.Mapping;
	using IXLAVO.Util.Translation;

	/// <summary>
	/// Layout data and additional information which has been stored to keep track of the last used layout and version. This is used for locating the last used setting such as Window Size, Dock Panel layout or Ribbon control layout.<br />
	/// Table name: tblMySettings
	/// </summary>
	[Serializable, Table]
	public abstract class Layout : DBObject
	{
		#region Paired Column Properties

		private string dockLayoutData;
		/// <summary>
		/// Docking Layout, This will contain the data used to arrange and array of document or tool strip panels within the application <br />
		/// </summary>
		[Column(FieldType = System.Data.DbType.Xml)]
		public string DockLayoutData
		{
			get { return this.dockLayoutData; }
			set { this.dockLayoutData = value; }
		}
		private string openWindows;
		/// <summary>
		/// List of windows open in the application<br />
		/// </summary>
		[Column( FieldType = System.Data.DbType.Xml)]
		public string OpenWindows
		{
			get { return this.openWindows; }
			set { this.openWindows = value; }
		}
		private string documentViewLayoutData;
		/// <summary>
		/// Data used to layout the Data View documents within the main windows<br />
		/// </summary>
		[Column(FieldType = System.Data.DbType.Xml)]
		public string DocumentViewLayoutData
		{
			get { return this.documentViewLayoutData; }
			set { this.documentViewLayoutData = value; }
		}
		private string ribbonFormLayoutData;
		/// <summary>
		/// Layout data which is used to store the layout of a Ribbon form.<br />
		/// </summary>
		[Column(FieldType = System.Data.DbType.Xml)]
		public string RibbonFormLayoutData
		{
			get { return this.ribbonFormLayoutData; }
			set { this.ribbonFormLayoutData = value; }
		}
		private Guid activePanelId;
		/// <summary>
		/// the ID of the Selected panel in a docking layout application<br />
		/// </summary>
		[Column]
		public Guid ActivePanelId
		{
			get { return this.activePanelId; }
			set { this.activePanelId = value; }
		}
		/// <summary>
		/// Holds DataSet XML as text; it is stored as an Xml column, so the value must be well
		/// formed XML or null.
		/// </summary>
		private string slideShowSettings;
		/// <summary>
		/// Serlialized DataSet XML for the selected slideshow<br />
		/// </summary>
		[Column( FieldType = System.Data.DbType.Xml)]
		public string SlideShowSettings
		{
			get { return this.slideShowSettings; }
			set { this.slideShowSettings = value; }
		}
		private bool ribbonControlMinimised;
		/// <summary>
		/// Set if the ribbon control is minimized to the caption bar<br />
		/// </summary>
		[Column]
		public bool RibbonControlMinimised
		{
			get { return this.ribbonControlMinimised; }
			set { this.ribbonControlMinimised = value; }
		}
		private bool windowStateNormal;
		/// <summary>
		/// The window is set to normal mode, or is it either minimized or maxamized<br />
		/// </summary>
		[Column]
		public bool WindowStateNormal
		{
			get { return this.windowStateNormal; }
			set { this.windowStateNormal = value; }
		}
		private string formLocation;
		/// <summary>
		/// the size and position to restore the form to when returning to normal form the Maximal then back<br />
		/// </summary>
		[Column]
		public string FormLocation
		{
			get { return this.formLocation; }
			set { this.formLocation = value; }
		}
		private string formSize;
		/// <summary>
		/// Storedsize settings to return to normal from maximal<br />
		/// </summary>
		[Column]
		public string FormSize
		{
			get { return this.formSize; }
			set { this.formSize = value; }
		}
		/// <summary>
		/// The key to the site cascades from the site: deleting the site deletes this layout, and
		/// deleting a layout leaves the site.
		/// </summary>
		private SiteKeyword _currentSite;
		/// <summary>
		/// The last site information which was accessed by a user<br />
		/// </summary>
		[ManyToOne(CascadeUpdate = CascadeType.Cascade, CascadeDelete = CascadeType.Cascade, ColumnName = "CurrentSiteID")]
		public SiteKeyword CurrentSite
		{
			get { return this._currentSite; }
			set { this._currentSite = value; }
		}
		private string _name;
		[Column]
		public string Name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		private ClientApplicationType _applicationType;
		[Column]
		[IRDisplayName("Application Type")]
		public ClientApplicationType ApplicationType
		{
			get { return this._applicationType; }
			set { this._applicationType = value; }
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="Layout" /> class.
		/// </summary>
		public Layout()
		{
			// A fresh Guid is assigned at construction, so a new layout has its primary key before
			// it is first saved.
			this.ID = System.Guid.NewGuid();
		}
		public Layout(System.Guid layoutId)
		{
			// Use this to load or overwrite an existing row; the caller owns the uniqueness of the
			// given id.
			this.ID = layoutId;
		}
		/// <summary>
		/// Primary Key / Unique Identifier Property for the Layout Data Row, Defined as a Guid<br />
		/// </summary>
		[PrimaryKey]
		public System.Guid ID { get; set; }

		/// <summary>
		/// Returns Name unchanged, so this yields null when no name has been assigned.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Clears the stored arrangement so the client falls back to its own defaults on next
		/// restore. Name, ID, CurrentSite and ApplicationType are kept, so the same row is reused
		/// and still identifies whose layout it is and for which client.
		/// </summary>
		public void ResetLayoutToDefaults()
		{
			this.DockLayoutData = null;
			this.OpenWindows = null;
			this.DocumentViewLayoutData = null;
			this.RibbonFormLayoutData = null;
			this.SlideShowSettings = null;
			this.RibbonControlMinimised = false;
			// False, not true, so a reset layout does not claim the normal window state; with
			// FormLocation and FormSize also cleared there is no stored size or position to return
			// to anyway.
			this.WindowStateNormal = false;
			this.FormLocation = null;
			this.FormSize = null;
			// Guid.Empty marks that no panel is selected, since a Guid column cannot hold null
			// here.
			this.ActivePanelId = Guid.Empty;      
		}
	}
}
