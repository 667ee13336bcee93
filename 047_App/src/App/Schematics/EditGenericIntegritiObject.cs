/*
 * Shows one object for viewing and editing in two ways: the designer-built layout binds its site,
 * name, last-changed-by, dates and notes fields through bindingSource, and a searchable property
 * grid shows the same object. Setting DataSource stores the object, passes any highlighter to the
 * layout's controls and the grid, then points both bindingSource and the grid at it. The layout
 * control's arrangement can be saved to a string, restored from one, reset to default or
 * customized. Listeners learn when the customization form opens through CustomizationShown.
 */
namespace App.Schematics
{
    using global::System.Data.Odbc;
    using System;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraLayout;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.UI;
    using DevExpress.XtraEditors.Repository;

    /// <summary>
    /// User control for editing a generic object
    /// </summary>
    public partial class EditGenericIntegritiObject : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor, ILayoutEditor
    {
        #region Private Instance Variables

        private object m_dataSource;
        private LayoutBinder m_propertyGridBinding;
        private IControlHighlighter m_highLighting;

        #endregion Private Instance Variables

        public EditGenericIntegritiObject()
        {
            InitializeComponent();
            // Must come after InitializeComponent, since m_layout, propertyGrid and bindingSource
            // are null until it creates them.
            m_propertyGridBinding = new LayoutBinder(m_layout, propertyGrid, bindingSource);
            m_layout.ShowCustomization += OnLayoutControlShowCustomization;
        }

        #region Public Properties

        public IControlHighlighter HighLighting
        {
            get { return m_highLighting; }
            set { m_highLighting = value; }
        }


        /// <summary>
        /// Passing false makes bound editors reread their values without treating the bound type's
        /// property list as changed.
        /// </summary>
        public void RefreshBindings()
        {
            // reset
            bindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Set the object to be edited
        /// </summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                ApplyDataSource();
            }
        }

        protected virtual void ApplyDataSource()
        {

            // The setter of HighLighting only stores the value, so a highlighter set after
            // DataSource takes effect at the next DataSource assignment.
            if (HighLighting != null)
            {
                HighLighting.ApplyToControls(this.m_layout.Controls.Cast<Control>());
                propertyGrid.HighLighting = HighLighting;
            }

            // The editors and the grid always receive the same object, so edits in either act on
            // one instance.
            bindingSource.DataSource = m_dataSource;
            propertyGrid.SelectedObject = m_dataSource;

        }

        /// <summary>
        /// An event raised when the customizationform is shown
        /// </summary>
        public event EventHandler CustomizationShown;

        /// <summary>
        /// A handler for the layout control show customization event
        /// </summary>
        void OnLayoutControlShowCustomization(object sender, EventArgs e)
        {
            // The customization form, not the layout control, is passed as sender. The cast holds
            // because this handler is only attached to m_layout.
            if (CustomizationShown != null)
                CustomizationShown(((LayoutControl)sender).CustomizationForm, new EventArgs());
        }

        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad raises Load, so Load handlers already see the default layout
            // set.
            m_layout.SetDefaultLayout();

            base.OnLoad(e);
        }

        #endregion Public Properties

        #region ILayoutRestoral Implementation

        /// <summary>
        /// The layoutcontrol managing this object's layout
        /// </summary>
        public LayoutControl LayoutControl
        {
            get { return m_layout; }
        }

        /// <summary>
        /// Restore the layout to the default.
        /// </summary>
        public void RestoreDefaultLayout2()
        {
            m_layout.RestoreDefaultLayout();
        }

        /// <summary>
        /// Return a string representation of the layout
        /// </summary>
        /// <returns></returns>
        public string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }

        /// <summary>
        /// Restore the layout from a string representation
        /// </summary>
        /// <param name="xmlLayout"></param>
        public void LoadLayout(string xmlLayout)
        {
            // The grid's rows are refreshed after every layout restore, as they are after toggling
            // customization.
            m_layout.RestoreLayoutFromString(xmlLayout);

            propertyGrid.RefreshRows();
        }

        public void SetCustomizationAllowed(bool enableCustomizationMode)
        {
            m_layout.AllowCustomization = enableCustomizationMode;
        }

        public void ToggleCustomizationForm()
        {
            // While customization mode is on, the form is hidden instead, so repeated calls
            // alternate between showing and hiding it.
            if (!((ILayoutControl)m_layout).EnableCustomizationMode)
            {
                m_layout.ShowCustomizationForm();
            }
            else
            {
                m_layout.HideCustomizationForm();
            }

            propertyGrid.RefreshRows();
        }
        #endregion ILayoutRestoral Implementation
    }
}
