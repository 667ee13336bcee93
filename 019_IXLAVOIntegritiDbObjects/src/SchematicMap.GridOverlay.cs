/*
 * Adds grid-overlay and default-presentation settings to SchematicMap, mostly as ORM-mapped
 * columns with translated property-grid labels. Each grid colour is stored as a packed ARGB
 * integer column and edited through a Color property that converts on every get and set. The
 * default label font is cached in a field and persisted as an XML string. Equality and hashing use
 * only ID. A set of private get/set pairs reads and writes other members of the class, such as
 * MapData, OldID, MapVersion and the zoom bounds.
 */
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
using PostSharp.Extensibility;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;

namespace IXLAVO.Integriti.DbObjects
{
	public partial class SchematicMap : IXLAVO.Integriti.DbObjects.Schematics.Schematic, ILocationContainer
	{
		[IXLAVO.ORM.Mapping.Column]
		[IXLAVO.Util.Translation.IRCategory("Grid Overlay")]
		[IXLAVO.Util.Translation.IRDescription("During editing, forces elements or its editing control points to snap to the nearest grid line or point thus aiding in quick and precise editing. \nUse CTRL key to temporarily disable Grid Snapping ")]
		[IXLAVO.Util.Translation.IRDisplayName("Snap To Grid")]
        public bool SnapToGrid { get; set; }
        
		/// <summary>
		/// BlockWidth and BlockHeight carry no Range attribute, unlike AlertSize, so zero or
		/// negative sizes are not rejected by any annotation here.
		/// </summary>
		[IXLAVO.ORM.Mapping.Column]
        [IXLAVO.Util.Translation.IRCategory("Grid Overlay")]
		[IXLAVO.Util.Translation.IRDescription("")]
        [IXLAVO.Util.Translation.IRDisplayName("Grid Block Width")]
        public int BlockWidth { get; set; }
		
		[IXLAVO.ORM.Mapping.Column]
		[IXLAVO.Util.Translation.IRDescription("")]
		[IXLAVO.Util.Translation.IRDisplayName("Grid Block Height")]
		[IXLAVO.Util.Translation.IRCategory("Grid Overlay")]
        public int BlockHeight { get; set; }
		
		/// <summary>
		/// This is the persisted column behind MajorGridLineColor and is hidden from the property
		/// grid. It is NotNull, and its default is given to the ORM as a string of the packed
		/// integer.
		/// </summary>
		[IXLAVO.ORM.Mapping.Column(NotNull = true, DefaultValue = "-9868951")]
        [Browsable(false)]
        [IXLAVO.Util.Translation.IRDisplayName("Major Grid Line Colour Int")]
        [IXLAVO.Util.Translation.IRCategory("Grid Overlay")]
        public int MajorGridLineColorInt { get; set; }
        
		[IXLAVO.Util.Translation.IRDisplayName("Major Grid Line Colour")]
		[IXLAVO.Util.Translation.IRCategory("Grid Overlay")]
		[IXLAVO.Util.Translation.IRDescription("")]
        public System.Drawing.Color MajorGridLineColor
        {
            get
            {          
				// Color.FromArgb(int) unpacks alpha as well as red, green and blue, so the stored
				// value round-trips exactly with ToArgb in the setter. A named colour comes back
				// as an unnamed Color with the same ARGB value.
				return System.Drawing.Color.FromArgb(this.MajorGridLineColorInt);
            }
            set
            {
				this.MajorGridLineColorInt = value.ToArgb();
            }
        }
        
		/// <summary>
		/// Hidden backing column for MinorGridLineColor. Its get and set follow the same packing as
		/// the major colour.
		/// </summary>
		[IXLAVO.ORM.Mapping.Column(NotNull = true, DefaultValue = "-2894893")]
		[Browsable(false)]
        public int MinorGridLineColorInt { get; set; }
        
		[IXLAVO.Util.Translation.IRDisplayName("Minor Grid Line Colour")]
		[IXLAVO.Util.Translation.IRDescription("")]
		[IXLAVO.Util.Translation.IRCategory("Grid Overlay")]
        public System.Drawing.Color MinorGridLineColor
        {
            get
            {
				return System.Drawing.Color.FromArgb(this.MinorGridLineColorInt);
            }
            set
            {
				this.MinorGridLineColorInt = value.ToArgb();
            }
        }
        
		/// <summary>
		/// Hidden backing column for SelectedGridLineColor, which the grid labels "Snap Grid Line
		/// Colour".
		/// </summary>
		[IXLAVO.ORM.Mapping.Column(NotNull = true, DefaultValue = "-12490271")]
		[Browsable(false)]
        public int SelectedGridLineColorInt { get; set; }
        
		[IXLAVO.Util.Translation.IRDescription("")]
		[IXLAVO.Util.Translation.IRCategory("Grid Overlay")]
		[IXLAVO.Util.Translation.IRDisplayName("Snap Grid Line Colour")]
        public System.Drawing.Color SelectedGridLineColor
        {
            get
            {
				return System.Drawing.Color.FromArgb(this.SelectedGridLineColorInt);
            }
            set
            {
				this.SelectedGridLineColorInt = value.ToArgb();
            }
        }
        
        /// <summary>
        /// This is the cache for the parsed font. It stays null until the getter finds non-empty
        /// XML or the setter assigns a font.
        /// </summary>
        private System.Drawing.Font defaultTextFontValue;

		[IXLAVO.Util.Translation.IRDescription("")]
		[IXLAVO.Util.Translation.IRCategory("Default Properties")]
		[IXLAVO.Util.Translation.IRDisplayName("Default Label Font")]
        public System.Drawing.Font DefaultTextFont
        {
            get
            {
                // Parsing happens only when the cache is empty and DefaultTextFontXML is
                // non-empty, so a map with no stored XML yields null. A cached font is returned as
                // is, even if DefaultTextFontXML is later assigned directly. Only this property's
                // setter updates both.
                if (this.defaultTextFontValue == null && !string.IsNullOrEmpty(this.DefaultTextFontXML))
                {
					this.defaultTextFontValue = IXLAVO.Util.FontXmlConverter.ConvertToFont(this.DefaultTextFontXML);
                }
                return this.defaultTextFontValue;
            }
            set
            {
				// The cache and the XML column are written together so that the next get and the
				// next save agree.
				this.defaultTextFontValue = value;
				this.DefaultTextFontXML = IXLAVO.Util.FontXmlConverter.ConvertToString(value);
            }
        }
        
		[Browsable(false)]
		[IXLAVO.ORM.Mapping.Column]
        public string DefaultTextFontXML { get; set; }
        
		/// <summary>
		/// This is a many-to-one link through the SchematicMapElementPresenter_ID column, with
		/// delete and update cascading. TypeFilter narrows the choice to presenters for the Alert
		/// type.
		/// </summary>
		[IXLAVO.ORM.Mapping.ManyToOne(ColumnName = "SchematicMapElementPresenter_ID", CascadeDelete = IXLAVO.ORM.Mapping.CascadeType.Cascade, CascadeUpdate = IXLAVO.ORM.Mapping.CascadeType.Cascade)]
		[IXLAVO.Util.Translation.IRDescription("The Alert Element Presenter that will be used to show Alerts.")]
		[IXLAVO.Util.Translation.IRCategory("Default Properties")]
		[TypeFilter(typeof(IXLAVO.Integriti.DbObjects.Alert.Alert))]
		[IXLAVO.Util.Translation.IRDisplayName("Alert Element Presenter")]
		public SchematicMapElementPresenter ElementPresenter { get; set; }

		/// <summary>
		/// Range(1, int.MaxValue) takes effect only where DataAnnotations validation runs. The
		/// auto-property itself accepts 0 or negative values.
		/// </summary>
		[IXLAVO.ORM.Mapping.Column]
		[IXLAVO.Util.Translation.IRCategory("Default Properties")]
		[Range(1, int.MaxValue)]
		[IXLAVO.Util.Translation.IRDescription("The Size of the Alert in Percentage of Map Size.")]
		[IXLAVO.Util.Translation.IRDisplayName("Alert Size (%)")]
        public int AlertSize { get; set; }

		/// <summary>
		/// Only ID is compared. For example, two separately loaded instances with ID 5 are equal
		/// even if their grid settings differ, while null or any non-SchematicMap gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			SchematicMap schematicMap = obj as SchematicMap;
			bool result;
			if (schematicMap == null)
			{
				result = false;
			}
			else
			{
				result = this.ID.Equals(schematicMap.ID);
			}
			return result;
		}

		/// <summary>
		/// The hash matches Equals by using only ID. Changing ID while an instance sits in a
		/// hash-based collection would leave it under its old bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return this.ID.GetHashCode();
		}

		/// <summary>
		/// Each private pair below passes the value straight through to the member it names in its
		/// body, with no checks or conversion.
		/// </summary>
		private SchematicMapData GetMapData()
		{
			return this.MapData;
		}

		private void SetMapData(SchematicMapData value)
		{
			this.MapData = value;
		}

		/// <summary>
		/// The token is stored in OldID.
		/// </summary>
		private long GetToken()
		{
			return this.OldID;
		}

		private void SetToken(long value)
		{
			this.OldID = value;
		}

		private int GetIndex()
		{
			return this.MapVersion;
		}

		private void SetIndex(int value)
		{
			this.MapVersion = value;
		}

		private int GetOffsetX()
		{
			return this.SearchRank;
		}

		private void SetOffsetX(int value)
		{
			this.SearchRank = value;
		}

		/// <summary>
		/// GetOffsetY and SetOffsetY read and write Width.
		/// </summary>
		private int GetOffsetY()
		{
			return this.Width;
		}

		private void SetOffsetY(int value)
		{
			this.Width = value;
		}

		/// <summary>
		/// GetOpacity2 and SetOpacity read and write Height.
		/// </summary>
		private int GetOpacity2()
		{
			return this.Height;
		}

		private void SetOpacity(int value)
		{
			this.Height = value;
		}

		private string GetTitle()
		{
			return this.BackgroundColorXml;
		}

		private void SetTitle(string value)
		{
			this.BackgroundColorXml = value;
		}

		private string GetDescription()
		{
			return this.BackgroundBorderColorXml;
		}

		private void SetDescription(string value)
		{
			this.BackgroundBorderColorXml = value;
		}

		private int GetLevel()
		{
			return this.BackgroundBorderWidth;
		}

		private void SetLevel(int value)
		{
			this.BackgroundBorderWidth = value;
		}

		/// <summary>
		/// GetSnapToGrid and SetSnapToGrid2 use AutoUpdateEntityPositions, not the SnapToGrid
		/// column above.
		/// </summary>
		private bool GetSnapToGrid()
		{
			return this.AutoUpdateEntityPositions;
		}

		private void SetSnapToGrid2(bool value)
		{
			this.AutoUpdateEntityPositions = value;
		}

		private bool GetGridVisible()
		{
			return this.AutoUpdateIntegratedDeviceAssociations;
		}

		private void SetGridVisible(bool value)
		{
			this.AutoUpdateIntegratedDeviceAssociations = value;
		}

		/// <summary>
		/// This pair and the sort-order pair read and write MinZoom and MaxZoom respectively.
		/// </summary>
		private int GetZoomLevel()
		{
			return this.MinZoom;
		}

		private void SetZoomLevel(int value)
		{
			this.MinZoom = value;
		}

		private int GetSortOrder()
		{
			return this.MaxZoom;
		}

		private void SetSortOrder(int value)
		{
			this.MaxZoom = value;
		}

		/// <summary>
		/// Returns GeoReferencedCoordinatesXML. No matching setter is declared in this part of the
		/// class.
		/// </summary>
		private string GetCaption()
		{
			return this.GeoReferencedCoordinatesXML;
		}
	}
}
