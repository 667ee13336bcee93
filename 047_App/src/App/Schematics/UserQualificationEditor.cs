/*
 * An editor control for a single UserQualification. Setting DataSource hands the object to the
 * designer's binding source, which fills the site, ID, name, notes, audit and date fields and
 * passes Configuration to the nested configuration editor. Layout saving, restoring and
 * customization are all passed on to m_layout, whose default layout is set in OnLoad. The
 * associated-field picker lists only custom field definitions whose type the current configuration
 * accepts. The save-time check warns when the license lacks the qualifications feature, but it
 * still reports Completed.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects.Qualifications;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.Client.UI.Editing;
using DevExpress.XtraEditors.Controls;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using Entity = IXLAVO.Integriti.DbObjects.Entity;

namespace App.Schematics
{
    public partial class UserQualificationEditor : XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
    {
        private LayoutBinder m_binder;
        /// <summary>
        /// Filled by the DataSource setter through an "as" cast, so any object that is not a
        /// UserQualification is stored as null.
        /// </summary>
        private UserQualification m_dataSource;
        private IControlHighlighter m_highLighting;

        #region Events

        public event EventHandler CustomizationShown;

        //Internal eventhandler
        private void OnCustomizationFormCreated_d(object sender, EventArgs e)
        {
            // The null check avoids an exception when nothing is subscribed. Subscribers receive
            // the customization form as sender, not the layout control.
            if (CustomizationShown != null)
            {
                CustomizationShown(((LayoutControl)sender).CustomizationForm, new EventArgs());
            }
        }

        #endregion Events

        #region Constructor

        public UserQualificationEditor()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because m_layout and bindingSource are created
            // there.
            m_binder = new LayoutBinder(m_layout, null, bindingSource);
            m_layout.ShowCustomization += OnCustomizationFormCreated_d;
        }
        #endregion

        #region Overrides


        protected override void OnLoad(EventArgs e)
        {
            // Marks the designer arrangement as the default before base.OnLoad raises Load, so
            // Load handlers already see it in place.
            m_layout.SetDefaultLayout();
            base.OnLoad(e);
            
        }

        #endregion Overrides

        #region ILayoutEditor Implementation
        /// <summary>
        /// Interface Method: <see cref="ILayoutEditor"/>
        /// </summary>
        public LayoutControl LayoutControl { get { return m_layout; } }

        /// <summary>
        /// Interface Method: <see cref="ILayoutEditor"/>
        /// </summary>
        public void RestoreDefaultLayout2()
        {
            m_layout.RestoreDefaultLayout();
        }

        /// <summary>
        /// Interface Method: <see cref="ILayoutEditor"/>
        /// </summary>
        public string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }

        /// <summary>
        /// Interface Method: <see cref="ILayoutEditor"/>
        /// </summary>
        public void LoadLayout(string layout)
        {
            m_layout.RestoreLayoutFromString(layout);
        }

        public void SetCustomizationAllowed(bool allow)
        {
            m_layout.AllowCustomization = allow;
        }

        public void ToggleCustomizationForm()
        {
            // Decides from the current customization mode whether to show or hide, so repeated
            // calls alternate between the two.
            if (!((ILayoutControl)m_layout).EnableCustomizationMode)
                m_layout.ShowCustomizationForm();
            else
                m_layout.HideCustomizationForm();
        }
        #endregion

        #region IDataBoundEditor Implementation
        /// <summary>
        /// Interface Interface: <see cref="IDataBoundEditor"/>
        /// </summary>
        public object DataSource
        {
            get { return m_dataSource; }
            // A value of any other type becomes null here, and SetupDataSource then unbinds every
            // editor.
            set { m_dataSource = value as UserQualification; SetupDataSource(); }
        }

        /// <summary>
        /// Interface Method: <see cref="IDataBoundEditor"/>
        /// </summary>
        public void ResetBindings()
        {
            // Passing false says the property schema is unchanged, so the bound controls only
            // reread their values.
            bindingSource.ResetBindings(false);
        }

        private void SetupDataSource()
        {
            bindingSource.DataSource = m_dataSource;
        }
        #endregion

        #region Interface: IHighlightable

        public IControlHighlighter HighLighting
        {
            get { return m_highLighting; }
            set { m_highLighting = value; }
        }
        public void RefreshNested()
        {
            ctlEditQualificationConfiguration.RefreshNested();
        }

        public ValidationOutcome GetLayoutOptions()
        {
            // Always returns Clean; this editor adds no checks of its own.
            return ValidationOutcome.Clean;
        }

        public SaveResult GetMarginOptions()
        {
            // Only warns: the qualification is still saved, and the method returns Completed
            // either way.
            if(!global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo, FeatureType.UserQualifications))
            {
                MessageBox.Show("User Qualifications is a separately licensed feature. Qualification Definitions can be saved and viewed, however they will not be applied to user permissions.", TS.Translate("Unlicensed Feature"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return SaveResult.Completed;
        }

        public SaveResult GetPaddingOptions()
        {
            return SaveResult.Completed;
        }
        #endregion




        private void OnCustomFieldsHyperLinkButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            IRHyperlinkEdit sitlink = (IRHyperlinkEdit)sender;
            // The Delete button clears the associated field. The designer's other button is a
            // default EditorButton, which is handled by the Ellipsis branch.
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                sitlink.Properties.DeleteEditValue();
            }
            else if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                // Without a configuration there is no ValidTypes list to filter on, so the picker
                // is not opened.
                if (m_dataSource.Configuration == null)
                {
                    return;

                }
                // Limits the search to custom field definitions attached to User entities whose
                // FieldType is one of the configuration's ValidTypes, shown under a single
                // translated category.
                FindEntityForm.EntityCategory group1 = new FindEntityForm.EntityCategory(TS.Translate("Custom Fields"), null, typeof(CustomFieldDefinition), Filter.And(Filter.Equal("EntityTypeName", typeof(User).FullName), Filter.AnyOf("FieldType", m_dataSource.Configuration.ValidTypes)), null);
                sitlink.Properties.ShowFindEntityForm<CustomFieldDefinition>(new FindEntityForm.EntityCategory[] { group1 }, FindEntityForm.CategoryLoadMode.Exclusive);
            }
        }
    }
}
