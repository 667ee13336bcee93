/*
 * A user control for editing one entity object. Assigning DataSource points both the binding
 * source (which feeds the designer-bound text, date and hyperlink editors) and the property grid
 * at the same object. Layout saving, loading and customization are passed on to the layout
 * control. Highlighting is applied only when an entity is bound, so it must be set before
 * DataSource.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using IXLAVO.ORM;

namespace App.Schematics
{
    public partial class EditGlobalEntityControl : XtraUserControl, IDataBoundEditor, ILayoutEditor
    {
        private object m_dataSource;
        private LayoutBinder m_layoutBinder;
        private IControlHighlighter m_highLighting;

        public EditGlobalEntityControl()
        {
            InitializeComponent();
            // Built after InitializeComponent, because the layout, grid and binding source it
            // receives are only created there.
            m_layoutBinder = new LayoutBinder(m_layout, m_propertyGrid, m_BindingSource);
            m_layout.ShowCustomization += new EventHandler(OnLayoutShowCustomization);
        }

        public event EventHandler CustomizationShown;

        private void OnLayoutShowCustomization(object sender, EventArgs e)
        {
            if (CustomizationShown != null)
            {
                // The customization form is passed as the sender, not the layout control that
                // raised the event.
                CustomizationShown(((LayoutControl)sender).CustomizationForm, new EventArgs());
            }
        }

        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                // Every assignment rebinds at once, even when the same object is assigned again.
                BindEntity();
            }
        }

        public IControlHighlighter HighLighting
        {
            get { return m_highLighting; }
            set { m_highLighting = value; }
        }

        public void ResetEntityBindings()
        {
            m_BindingSource.ResetBindings(false);
        }

        protected override void OnLoad(EventArgs e)
        {
            m_layout.SetDefaultLayout();
            base.OnLoad(e);
        }

        public LayoutControl LayoutControl
        {
            get { return m_layout; }
        }

        public void RestoreDefaultLayout2()
        {
            m_layout.RestoreDefaultLayout();
        }

        public string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }

        public void LoadLayout(string layout)
        {
            m_layout.RestoreLayoutFromString(layout);
            // Grid rows are refreshed after the layout is restored.
            m_propertyGrid.RefreshRows();
        }

        public void SetCustomizationAllowed(bool allowed)
        {
            m_layout.AllowCustomization = allowed;
        }

        public void ToggleCustomizationForm()
        {
            // Shows the form when customization mode is off and hides it otherwise.
            if (!((ILayoutControl)m_layout).EnableCustomizationMode)
            {
                m_layout.ShowCustomizationForm();
                return;
            }
            m_layout.HideCustomizationForm();
        }

        protected virtual void BindEntity()
        {
            // When HighLighting is null, the grid keeps any highlighter it was given earlier.
            if (HighLighting != null)
            {
                HighLighting.ApplyToControls(m_layout.Controls.Cast<Control>());
                m_propertyGrid.HighLighting = HighLighting;
            }
            m_BindingSource.DataSource = m_dataSource;
            m_propertyGrid.SelectedObject = m_dataSource;
            // The address can be changed only while ORMUtilities.IsNew reports the object as new.
            m_editAddress.Enabled = ORMUtilities.IsNew(m_dataSource);
        }
    }
}
