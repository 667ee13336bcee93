/*
 * Binds one data object to layout-arranged editors and a property grid, and passes layout save,
 * load, restore and customization calls through to the layout control. Setting DataSource runs
 * RefreshEditors, which hands the object to the binding source and grid. It makes the address and
 * controller fields read-only unless the object is new, and sets up the QPairs editor from the
 * type of the bound QPairs property. The controller field's buttons clear the field or pick a
 * controller through a search dialog, and its link opens that entity for editing.
 */
namespace App.Schematics
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraLayout;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.ORM;

    public partial class EditControllerEntityWithQPairs : XtraUserControl, IDataBoundEditor, ILayoutEditor
    {
        private object m_dataSource;
        private LayoutBinder m_layoutBinder;
        private IControlHighlighter m_highLighting;

        public EditControllerEntityWithQPairs()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because the layout, grid and binding source
            // passed here are created there.
            this.m_layoutBinder = new LayoutBinder(this.m_layout, this.m_propertyGrid, this.m_bindingSource);
            this.m_layout.ShowCustomization += new EventHandler(this.OnLayoutShowCustomization);
        }

        public event EventHandler CustomizationShown;

        private void OnLayoutShowCustomization(object sender, EventArgs e)
        {
            if (this.CustomizationShown != null)
            {
                // The sender passed on is the layout's customization form, not this control or the
                // layout.
                this.CustomizationShown(((LayoutControl)sender).CustomizationForm, new EventArgs());
            }
        }

        public object DataSource
        {
            get
            {
                return this.m_dataSource;
            }
            set
            {
                this.m_dataSource = value;
                this.RefreshEditors();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Stores the designer layout as the default before base.OnLoad runs, so
            // RestoreDefaultLayout2 has a layout to return to.
            this.m_layout.SetDefaultLayout();
            base.OnLoad(e);
        }

        public LayoutControl LayoutControl
        {
            get
            {
                return this.m_layout;
            }
        }

        public void RestoreDefaultLayout2()
        {
            this.m_layout.RestoreDefaultLayout();
        }

        public string SaveLayout()
        {
            return this.m_layout.SaveLayoutToString();
        }

        public void LoadLayout(string layout)
        {
            this.m_layout.RestoreLayoutFromString(layout);
            this.m_propertyGrid.RefreshRows();
        }

        public void SetCustomizationAllowed(bool allowed)
        {
            this.m_layout.AllowCustomization = allowed;
        }

        public void ToggleCustomizationForm()
        {
            // When customization mode is off the form is shown; otherwise it is hidden, so
            // repeated calls alternate.
            if (!((ILayoutControl)this.m_layout).EnableCustomizationMode)
            {
                this.m_layout.ShowCustomizationForm();
                return;
            }
            this.m_layout.HideCustomizationForm();
        }

        public IControlHighlighter HighLighting
        {
            get
            {
                return this.m_highLighting;
            }
            set
            {
                this.m_highLighting = value;
            }
        }

        public void RefreshBindings()
        {
            // Passing false means the property list is kept and only the bound values are read
            // again.
            this.m_bindingSource.ResetBindings(false);
        }

        protected virtual void RefreshEditors()
        {
            // With no highlighter set, the grid keeps whatever highlighter it had before.
            if (this.HighLighting != null)
            {
                this.HighLighting.ApplyToControls(this.m_layout.Controls.Cast<Control>());
                this.m_propertyGrid.HighLighting = this.HighLighting;
            }
            // The binding source must hold the new object before GetItemProperties below, so the
            // QPairs lookup reads that object's properties.
            this.m_bindingSource.DataSource = this.m_dataSource;
            this.m_propertyGrid.SelectedObject = this.m_dataSource;
            this.m_editAddress.Properties.ReadOnly = !ORMUtilities.IsNew(this.m_dataSource);
            this.m_editController.Properties.ReadOnly = !ORMUtilities.IsNew(this.m_dataSource);
            // The lookup ignores case. If no QPairs property is found, the QPairs editor keeps its
            // earlier label, type and parent.
            PropertyDescriptor qpairsProperty = this.m_bindingSource.GetItemProperties(null).Find("QPairs", true);
            if (qpairsProperty != null)
            {
                this.layoutQpairs.Text = this.layoutQpairs.CustomizationFormText = qpairsProperty.DisplayName;
                // For a property typed List<T>, QpairType becomes T.
                this.m_editQpairs.QpairType = qpairsProperty.PropertyType.GetGenericArguments()[0];
                this.m_editQpairs.ParentEntity = this.m_dataSource as DBObject;
            }
            // Both the Delete and Ellipsis buttons follow the same new-object rule as the
            // read-only flags above.
            foreach (EditorButton button in this.m_editController.Properties.Buttons)
            {
                button.Enabled = ORMUtilities.IsNew(this.m_dataSource);
            }
        }

        private void OnControllerButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            HyperLinkEdit edit = (HyperLinkEdit)sender;
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                edit.EditValue = null;
                return;
            }
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                // A cancelled search returns null, which leaves the current value unchanged.
                Controller controller = FindEntityForm.SelectObject<Controller>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
                if (controller != null)
                {
                    edit.EditValue = controller;
                }
            }
        }

        private void OnControllerOpenLink(object sender, OpenLinkEventArgs e)
        {
            HyperLinkEdit edit = sender as HyperLinkEdit;
            // Empty values and values that are not DBObject are ignored, and e.Handled stays
            // false.
            if (edit == null || !(edit.EditValue is DBObject))
            {
                return;
            }
            ClientMetadataHolder.Instance.EditEntityItem(edit.EditValue.GetType(), ORMUtilities.GetEntityIdentity(edit.EditValue), true);
            // Marks the link as handled, since the entity editor was opened by the call above.
            e.Handled = true;
        }
    }
}
