/*
 * Holds the settings for the site tree lookup editor and registers the editor with the editor
 * registry. The constructor fills an image cache with icons for sites, labels and partitions and
 * sets the null text and the display and key members. InitTreeList then configures the popup tree:
 * one Name column and a hierarchy built from Key and ParentKey. Per-node icons are chosen by the
 * GetStateImage handler from each record's image key in that same cache. The site list is the data
 * source itself.
 */
namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml.Serialization;

	using DevExpress.Data;
	using DevExpress.XtraBars;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Views.Grid.ViewInfo;
	using DevExpress.XtraTreeList;
	using DevExpress.XtraTreeList.Columns;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Registrator;
	using DevExpress.XtraEditors.Drawing;

	using IXLAVO.Util;
	using IXLAVO.Util.Translation;
	using IXLAVO.Integriti.DbObjects;
	using IXLAVO.Integriti.Client.UI.Modules.Navigation;
	using IntegritiCommon = IXLAVO.Integriti.Common;

	using App.Schematics;

	/// <summary>
	/// Specifies repository settings for the <see cref="IRSiteTreeLookupEdit"/> editor.
	/// </summary>
	public class RepositoryItemIRSiteTreeLookupEdit : RepositoryItemTreeListLookUpEdit
	{
		public const string EDITOR_NAME = "IRSiteTreeLookupEdit";
		/// <summary>
		/// Image keys are NavigationGroup.Types values; the same cache supplies the tree's state
		/// images and, through the editor, its context image.
		/// </summary>
		public ImageCache<object> ImageList = new ImageCache<object>();
		TreeListColumn m_colName = new TreeListColumn();

		/// <summary>
		/// Creates a new instance of the <see cref="RepositoryItemIRSiteTreeLookupEdit"/> class.
		/// </summary>
		public RepositoryItemIRSiteTreeLookupEdit()
		{
			ImageList.AddImage(NavigationGroup.Types.Site, ImageResources.DBEdit_Site_16x16);
			ImageList.AddImage(NavigationGroup.Types.Label, ImageResources.DBEdit_Keyword_16x16);
			ImageList.AddImage(NavigationGroup.Types.Partition, ImageResources.partition_16x16);

			this.NullText = TS.Translate("No Site Selected");
			this.DisplayMember = "Name";
			this.KeyMember = "Key";

			m_colName.FieldName = "Name";
			m_colName.Visible = true;
			m_colName.VisibleIndex = 0;

			// The image at index 0 of the cache gives the editor a starting image before any site
			// is chosen.
			this.ContextImageOptions.Image = ImageList.Images.Images[0];
		}

		static RepositoryItemIRSiteTreeLookupEdit()
		{
			Register();
		}

		protected override void InitTreeList(TreeList treeList)
		{
			base.InitTreeList(treeList);

			this.TreeList.StateImageList = ImageList.Images;
			this.TreeList.GetStateImage += LinkedTreeList_GetStateImage;

			treeList.Columns.AddRange(new TreeListColumn[] { m_colName });

			// Each record's ParentKey names the Key of its parent, which lets the tree build its
			// hierarchy from a flat list; AutoPopulateColumns is off, so only the Name column
			// added above is shown.
			treeList.KeyFieldName = "Key";
			treeList.ParentFieldName = "ParentKey";
			treeList.OptionsBehavior.AutoPopulateColumns = false;
			treeList.OptionsBehavior.PopulateServiceColumns = true;

			treeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
			treeList.OptionsView.ShowHorzLines = false;
			treeList.OptionsView.ShowIndentAsRowStyle = true;
			treeList.OptionsView.ShowIndicator = false;
			treeList.OptionsView.ShowRoot = false;
			treeList.OptionsView.ShowVertLines = false;
		}

		/// <summary>
		/// Registers the <see cref="RepositoryItemIRSiteTreeLookupEdit"/>
		/// repository item type and the <see cref="IRSiteTreeLookupEdit"/>
		/// editor type to the global editor repository.
		/// </summary>
		public static void Register()
		{
			// Adds an entry that ties the editor name to the editor, repository item, view info
			// and painter types; both this class's static constructor and the editor's static
			// constructor call it.
			EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(
								EDITOR_NAME,
								typeof(IRSiteTreeLookupEdit),
								typeof(RepositoryItemIRSiteTreeLookupEdit),
								typeof(TreeListLookUpEditBaseViewInfo),
								new ButtonEditPainter(),
								true));
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<SiteItem> SiteItems
		{
			// Returns null when DataSource holds anything other than a List of SiteItem.
			get { return DataSource as List<SiteItem>; }
			set { DataSource = value; }
		}

		[Browsable(false)]
		public override string EditorTypeName
		{
			get { return EDITOR_NAME; }
		}

		//--------------------------------------------------
		//EVENTS
		//--------------------------------------------------

		private void LinkedTreeList_GetStateImage(object sender, GetStateImageEventArgs e)
		{
			NavigationTreeItem siteItemViewModel = ((TreeList)sender).GetDataRecordByNode(e.Node) as NavigationTreeItem;
			// Records that are not NavigationTreeItem keep the default image index.
			if (siteItemViewModel != null)
			{
				e.NodeImageIndex = ImageList.IndexOf(siteItemViewModel.ImageKey);
			}
		}
	}
}
