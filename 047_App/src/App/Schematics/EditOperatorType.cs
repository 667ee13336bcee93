/*
 * Edits one operator type record. Setting DataSource stores the record, and BindDataSources passes
 * it to the binding source for the simple fields, to the site, entity type and entity permission
 * controls, and to the feature permission grid. A site permission change passes the chosen site
 * ACL on to the entity type control. The layout hyperlinks either clear their value or open a
 * search limited to layouts of the matching application type. The theme gallery is filled with
 * skins at construction, and a clicked skin's value is written to the theme editor, which rejects
 * empty values.
 */
using IXLAVO.Integriti.Client.UI.Editing;
using System;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM;
using IXLAVO.Integriti.Client;
using IXLAVO.ORM.Criteria;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.RPC;
using IXLAVO.UI;
using IXLAVO.Util;
using DevExpress.XtraEditors;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraLayout;
using DevExpress.XtraVerticalGrid.Rows;
using IXLAVO.Integriti.SharedTypes;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;

namespace App.Schematics
{    
    public partial class EditOperatorType : XtraUserControl, IDataBoundEditor
    {
        #region Private Members

        /// <summary>
        /// The record being edited. It becomes null when DataSource is given any object that is not
        /// an OperatorType.
        /// </summary>
        IXLAVO.Integriti.DbObjects.Permissions.OperatorType m_database;
        /// <summary>
        /// Only stored and returned through HighLighting; nothing else in this class reads it.
        /// </summary>
        IControlHighlighter m_highLight;
        
        #endregion        

        #region Public ctor

        /// <summary>
        /// Default constructor
        /// </summary>
        public EditOperatorType()
        {
            InitializeComponent();
            m_layout.ShowCustomization += LayoutControl_CustomisationFormVisible;

            // Fills the gallery with skins. The lines after it clear any item left checked, so
            // they must run after this call.
            DevExpress.XtraBars.Helpers.SkinHelper.InitSkinGallery(this.popupGalleryTheme, true, false, true);

            this.popupGalleryTheme.Properties.Gallery.ItemCheckMode = ItemCheckMode.None;
            var checkedItem = this.popupGalleryTheme.Properties.Gallery.GetCheckedItem();
            if (checkedItem != null)
                checkedItem.Checked = false;
        }

        #endregion    

        #region Public events

        public event EventHandler CustomizationFormShown;

        private void LayoutControl_CustomisationFormVisible(object sender, EventArgs e)
        {
            if (CustomizationFormShown != null)
                CustomizationFormShown(((LayoutControl)sender).CustomizationForm, new EventArgs());
        }

        #endregion

        #region Public properties
        public Object DataSource
        {
            get
            {
                return m_database;
            }

            set
            {
                m_database = value as IXLAVO.Integriti.DbObjects.Permissions.OperatorType;
                BindDataSources();
            }
        }

        public IControlHighlighter HighLighting
        {
            get
            {
                return m_highLight;
            }
            set
            {
                m_highLight = value;
            }
        }
        #endregion

        #region Public Methods

        public void RefreshBindings()
        {
            // Passing false re-reads the values of the current record without treating its
            // property list as changed.
            m_binding.ResetBindings(false);
        }
        #endregion

        #region Overriden Methods
        protected override void OnLoad(EventArgs e)
        {
            // Restores the default layout before base.OnLoad raises the Load event.
            m_layout.SetDefaultLayout();
            base.OnLoad(e);
        }
        #endregion        

        #region Protected Methods

        protected virtual void BindDataSources()
        {
            m_binding.DataSource = m_database;
            m_editACLEntityType.DataSource = m_database;
            m_editACLSite.DataSource = m_database;
            m_editACLEntity.DataSource = m_database;
            // The grid is given the record's FeaturePermissions object, not the record itself.
            m_editFeaturePermissions.SelectedObject = m_database.FeaturePermissions;
        }

        #endregion

        #region Private Events

        private void OnSiteApplications_SelectedItemsChanged(object sender, SiteAclEventArgs e)
        {
            // Keeps the entity type permission editor on the site chosen in the site permission
            // control.
            m_editACLEntityType.PermissionSite = e.SiteACL;
        }

        private void OnHyperlink_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var hypLink = (HyperLinkEdit)sender;

            // The Delete button clears the link. The Ellipsis button opens a layout picker, and
            // any other button does nothing.
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                hypLink.EditValue = null;
                return;
            }

            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                // The gatekeeper link searches GateKeeper layouts. Any other sender, which here is
                // the system designer link, searches Designer layouts.
                var layoutTypeCriteria = Filter.Equal("ApplicationType", hypLink == hypLinkGateKeeperLayout ? ClientApplicationType.GateKeeper : ClientApplicationType.Designer);

                var layout = FindEntityForm.SelectObject<SystemLayout>(
                    new[] { new FindEntityForm.EntityCategory(TS.Translate("Layouts"), ImageResources.DBEdit_Layout_System, typeof(SystemLayout), layoutTypeCriteria, null) },
                    FindEntityForm.CategoryLoadMode.Exclusive, null, 0);

                // A null result leaves the current link unchanged.
                if (layout != null)
                {
                    hypLink.EditValue = layout;
                }                
            }
        }

        private void OnDefaultThemeGallery_ItemClick(object sender, GalleryItemClickEventArgs e)
        {
            // The clicked item's Value becomes EditValue, which is bound to DefaultThemeName.
            this.popupGalleryTheme.EditValue = e.Item.Value;
            this.popupGalleryTheme.ClosePopup();
        }

        private void OnDefaultThemeGallery_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Null, empty and non-string values are all cancelled, so the bound theme name cannot
            // be cleared through this editor.
            if (string.IsNullOrEmpty(e.NewValue as string))
                e.Cancel = true;
        }
        #endregion
    }
}
