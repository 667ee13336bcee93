/*
 * Provides a tree lookup editor for picking a site, whose settings live in
 * RepositoryItemIRSiteTreeLookupEdit. Its static constructor registers the editor type. The editor
 * keeps the context image beside the text in step with the selection: both a programmatic
 * EditValue change and the closing of the popup call UpdateContextImage. That method looks up the
 * image for the selected SiteItem's key.
 */
namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
	using System.Linq;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	using DevExpress.Utils;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraEditors.DXErrorProvider;
	using DevExpress.XtraTreeList;

	using IXLAVO.Util;
	using IXLAVO.Util.Translation;
	using IXLAVO.Integriti.DbObjects;
	using IXLAVO.Integriti.Client.UI.Modules.Navigation;

	using App.Schematics;

	/// <summary>
	/// Represents an editor used to select a site from a tree.
	/// </summary>
	public class IRSiteTreeLookupEdit : TreeListLookUpEdit
	{
		static IRSiteTreeLookupEdit()
		{
			RepositoryItemIRSiteTreeLookupEdit.Register();
		}

		public IRSiteTreeLookupEdit()
		{
			this.Properties.Closed += RepositoryItemIRSiteTreeLookupEdit_Closed;
		}

		private void RepositoryItemIRSiteTreeLookupEdit_Closed(object sender, ClosedEventArgs e)
		{
			UpdateContextImage();
		}

		private void UpdateContextImage()
		{
			// A value that is not a SiteItem, including null, leaves the previous context image in
			// place.
			SiteItem selectedItem = this.EditValue as SiteItem;
			if (selectedItem != null)
			{
				this.Properties.ContextImageOptions.Image = this.Properties.ImageList.GetImage(selectedItem.ImageKey);
			}
		}

		public override object EditValue
		{
			get
			{
				return base.EditValue;
			}
			set
			{
				base.EditValue = value;
				UpdateContextImage();
			}
		}

		public override string EditorTypeName
		{
			get { return RepositoryItemIRSiteTreeLookupEdit.EDITOR_NAME; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<SiteItem> SiteItems
		{
			// The site list is held by the repository item, so the editor and its properties share
			// one data source.
			get { return this.Properties.SiteItems; }
			set { this.Properties.SiteItems = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[IRCategory("Properties")]
		[IRDescription("Contains settings specific to the Site Tree Lookup Edit.")]
		public new RepositoryItemIRSiteTreeLookupEdit Properties
		{
			get { return base.Properties as RepositoryItemIRSiteTreeLookupEdit; }
		}
	}
}
