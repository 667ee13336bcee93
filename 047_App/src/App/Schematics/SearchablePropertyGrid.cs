using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using IXLAVO.UI;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
	/// <summary>
	/// A searchable Integriti Property Grid
	/// </summary>
	public class SearchablePropertyGrid : ctlIRSearchablePropertyGrid
	{
		private RepositoryItemFactory m_modelPropertyHandler;

		/// <summary>
		/// A searchable Integriti Property Grid
		/// </summary>
		public SearchablePropertyGrid()
		{
			// The factory is built on the grid cast to IntegritiPropertyGrid, which relies on
			// CreatePropertyGrid having produced that type before this constructor body runs.
			m_modelPropertyHandler = new RepositoryItemFactory((IntegritiPropertyGrid)m_propertyGrid);

			InitializeComponent();

			m_propertyGrid.RecordCellStyle += Vgrid_PropertyGrid_RecordCellStyle;
			// Row visibility is decided here by parent rules, the RowVisible event, visibility
			// attributes and required version, in that order of collection.
			m_propertyGrid.CustomRowVisbility += new EventHandler<RowVisibleEventArgs>(m_propertyGrid_CustomRowVisbility);
		}

		/// <summary>
		/// (Re)Create the Property Grid and associated support class instances.
		/// </summary>
		protected override IRPropertyGridControl CreatePropertyGrid()
		{
			return new IntegritiPropertyGrid();
		}

		#region events

		/// <summary>
		/// Raised when a row is determining what its visibility is
		/// </summary>
		public event EventHandler<RowVisibleEventArgs> RowVisible;

		/// <summary>
		/// Raised when the PropertyGrid is calculating what background/foreground colours to use for a given cell.
		/// </summary>
		public event EventHandler<GetCustomRowCellStyleEventArgs> RowCellStyling;

		#endregion events

        /// <summary>
        /// highlighter used for the property rows
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IControlHighlighter HighLighting
        {
            get;
            set;
		}		  

		#region properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override object SelectedObject
		{
			get { return (m_propertyGrid.SelectedObject); }
			set
				{
				// Row states are recalculated only when the selected type changes or either side
				// is null, so reselecting an object of the same type keeps the user's expanded
				// categories.
				bool bSelectedObjectChanged = m_propertyGrid.SelectedObject == null || value == null || !m_propertyGrid.SelectedObject.GetType().Equals(value.GetType());
				m_propertyGrid.SelectedObject = value;
				m_propertyGrid.RefreshRows();
				if (bSelectedObjectChanged)
					PrecalculateRowStates();
				RestoreExpandedCategories();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override object[] SelectedObjects
		{
			get { return (m_propertyGrid.SelectedObjects); }
			set
			{
				// An empty or null array counts as a change; otherwise only the first new object's
				// type is compared with the current single selection.
				bool bSelectedObjectChanged = m_propertyGrid.SelectedObject == null || value == null || value.Length == 0 || !m_propertyGrid.SelectedObject.GetType().Equals(value.First().GetType());
				m_propertyGrid.SelectedObjects = value;
				m_propertyGrid.RefreshRows();
				if (bSelectedObjectChanged)
					PrecalculateRowStates();
				RestoreExpandedCategories();
			}
		}
		#endregion properties

		#region overridden methods
		protected override void m_propertyGrid_CustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e)
		{
			base.m_propertyGrid_CustomRepositoryEditor(sender, e);
			if (e.Handled)
				return;

			// Check for any user defined properties we need to make a custom editor for.  This is if the editors themselves should determine the validity of the input, not the explicit event.
			var repositoryItem = m_modelPropertyHandler.GetRowItem(e.RowProperties);
			if (repositoryItem != null)
			{
				e.RepositoryItem = repositoryItem;
				e.Handled = true;
				return;
			}
		}
		#endregion overridden methods

		#region implementation
		void m_propertyGrid_CustomRowVisbility(object sender, RowVisibleEventArgs e)
		{
			bool hideByParent = false;

			// use the custom parent logic to hide or not...
			if (e.Property != null)
			{
				var singleProp = (e.Owner as IDynamicPropertyVisibility);
				if (singleProp != null)
					hideByParent = !singleProp.IsPropertyVisible(e.Property.Name);
				else
				{
					var listProps = (e.Owner as System.Collections.IList);
					if (listProps != null)
					{
						int ipropCount = listProps.OfType<IDynamicPropertyVisibility>().Count();
						if (ipropCount == listProps.Count)
							hideByParent = !listProps.OfType<IDynamicPropertyVisibility>().All(prop => prop.IsPropertyVisible(e.Property.Name));
					}
				}
			}

			// Allow external logic to determine
			bool fromEvent = false;
			if (RowVisible != null)
			{
				var ev = new RowVisibleEventArgs(e.Row, e.Owner, e.Property);

				RowVisible(this, ev);
				if (ev.Handled)
					fromEvent = !ev.Visible;
			}

			// Visiblity attribute
			bool forceShow = false;
			bool hideByAttributes = false;
			bool showWhenFiltered = false;
			// e.Property is used here without the null check applied above, so a row without a
			// property reaches this line with a null Property.
			VisibilityAttribute visAttribute = AttributeHelper.GetFirstCustomAttribute<VisibilityAttribute>(e.Property.Attributes);
			if (visAttribute != null)
			{
				// Single-select mode and not "allowed in single-select" visibility
				if (!MultiSelectEditMode)
				{
					if (!visAttribute.Level.HasFlag(VisLevel.SingleSelectMode))
						hideByAttributes = true;

					if (visAttribute.Level.HasFlag(VisLevel.MultipleSingleSelectMode))
						showWhenFiltered = true;
				}

				// Multi-select mode and not "allowed in multi-select" visibility
				if (MultiSelectEditMode)
				{
					if (!visAttribute.Level.HasFlag(VisLevel.MultipleSelectMode))
						hideByAttributes = true;
				}

				// Force visible
				if (visAttribute.Level.HasFlag(VisLevel.ForceShowAlways))
					forceShow = true;
			}

			// Hide properties that require a newer version than this application
			var reqFirmware = AttributeHelper.GetFirstCustomAttribute<RequiredFirmwareVersionAttribute>(e.Property.Attributes);
			if (reqFirmware != null)
			{
				var appVersion = new Version(IXLAVO.Util.Misc.GetApplicationVersionString());
				// Version checks are skipped when the application major version is 0 or 1, so such
				// builds show every version-restricted row.
				if (appVersion.Major > 1)
				{
					Version reqversion;
					if (Version.TryParse(reqFirmware.Version, out reqversion))
					{
						// Only major and minor are compared: with application 3.2, a requirement
						// of 3.3 or 4.0 hides the row, 3.2.9 does not.
						if (reqversion.Major > appVersion.Major || (reqversion.Major == appVersion.Major && reqversion.Minor > appVersion.Minor))
						{
							hideByAttributes = true;
						}
					}
				}
			}

			// Hidden rows stay hidden unless force shown, or shown while filtering
			bool visible = !(hideByParent || fromEvent || hideByAttributes) || forceShow || (m_bIsFiltered && showWhenFiltered);

			// While filtering, the filter decides on visible rows
			if (m_bIsFiltered && visible)
				return;

			e.Visible = visible;
			e.Handled = true;
		}

		/// <summary>
		/// This is where we toggle which categories that are expanded by default
        /// </summary>
		void PrecalculateRowStates()
		{
			// If we are looking at nothing, wipe out the recorded row states
			if (m_propertyGrid.SelectedObject == null)
				m_expandedRows.Clear();

			// Look through properties and decide which categories we want to expand
			foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(m_propertyGrid.SelectedObject))
			{
				// Skip properties without a category
				if (string.IsNullOrWhiteSpace(prop.Category))
					continue;
				VisibilityAttribute visAttribute = AttributeHelper.GetFirstCustomAttribute<VisibilityAttribute>(prop.Attributes);
				if (visAttribute != null && visAttribute.Level.HasFlag(VisLevel.DefaultExpandCategory))
					m_expandedRows.Add(prop.Category.Equals("Misc") ? "Configuration" : prop.Category);
			}
			// When no category asked to be expanded, the first visible category row is expanded so
			// the grid never opens fully collapsed.
			if (m_expandedRows.Count == 0)
			{
				// Leave a category expanded
				if (m_propertyGrid.Rows.OfType<CategoryRow>().Any(row => row.Visible))
					m_expandedRows.Add(m_propertyGrid.Rows.OfType<CategoryRow>().First(row => row.Visible).Properties.Caption);
			}
		}


		void Vgrid_PropertyGrid_RecordCellStyle(object sender, GetCustomRowCellStyleEventArgs e)
		{
			// Jump out to any event handlers now.
			if (RowCellStyling != null)
				RowCellStyling(sender, e);
		}

		void ctlIntegritiSearchablePropertyGrid_Load(object sender, EventArgs e)
		{
			AdjustSplitterPosition();
		}
		public void AdjustSplitterPosition()
		{
			// A zero height means the control is not laid out yet, and a quarter of it would
			// collapse the top panel.
			if (m_splitContainer.Height == 0)
				return;

			int quarterHeight = (int)((float)m_splitContainer.Height * 0.25f);

			// The splitter is only moved up to a quarter of the height, never down; with height
			// 400 a position above 100 becomes 100.
			if (quarterHeight < m_splitContainer.SplitterPosition)
				m_splitContainer.SplitterPosition = quarterHeight;
		}
		#endregion implementation

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchablePropertyGrid));
			((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
			this.m_splitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_repositorySearch)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_searchImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editBool)).BeginInit();
			this.SuspendLayout();
			// 
			// m_searchImage
			// 
			this.m_searchImage.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_searchImage.ImageStream")));
			this.m_searchImage.Images.SetKeyName(0, "DBEdit_PropertyGrid_Search_16x16.png");
			// 
			// SearchablePropertyGrid
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "ctlIntegritiSearchablePropertyGrid";
			this.SelectedObjects = new object[0];
			this.Load += new System.EventHandler(this.ctlIntegritiSearchablePropertyGrid_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
			this.m_splitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_repositorySearch)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_searchImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editBool)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
