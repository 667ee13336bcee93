/*
 * Provides a DevExpress editing control for a single Controller record, built from a layout
 * control, a property grid and a binding source that the constructor ties together through a
 * LayoutBinder. Assigning DataSource applies any highlighter, binds the object to both the binding
 * source and the grid, and unlocks the hardware type choice only for new records. Layout state can
 * be saved to and restored from strings, and customization requests from the layout are passed on
 * through CustomizationShown. Before a save, GetMarginOptions checks the short name against other
 * controllers and stops the save by throwing if the user declines to keep a duplicate.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.UI;
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.SharedTypes;
using DevExpress.XtraEditors.Repository;

namespace App.Schematics
{
    public partial class EditController : XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
    {
        /// <summary>
        /// Carries the text of NameTextEdit as it was when the edit value changed.
        /// </summary>
        public class NameChangedEventArgs : EventArgs
        {
            private string _name;

            public NameChangedEventArgs()
            {
            }

            public string Name
            {
                get
                {
                    return _name;
                }
                set
                {
                    _name = value;
                }
            }
        }

        //Event raised when the controller name is edited.
        public event EventHandler<NameChangedEventArgs> NameChanged;

        public event EventHandler CustomizationShown;

        /// <summary>
        /// Links m_layout, m_propertyGrid and dataBindingSource; created once in the constructor.
        /// </summary>
        private LayoutBinder _layoutBinder;
        /// <summary>
        /// Read only when DataSource is assigned, so it must be set before the data is bound to
        /// take effect.
        /// </summary>
        private IControlHighlighter _highLighting;
        public EditController()
        {
            InitializeComponent();

            _layoutBinder = new LayoutBinder(m_layout, m_propertyGrid, dataBindingSource);
            // Lets the layout's customization request be passed on as CustomizationShown.
            m_layout.ShowCustomization += new EventHandler(OnShowingCustomization);

            //Populate the cboHardwareType edit box.
            cboHardwareType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(Controller.ControllerHardwareTypes.Integriti_ISC), Controller.ControllerHardwareTypes.Integriti_ISC));
            // Each item shows the enum member's description and holds the member itself as its
            // value.
            cboHardwareType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(Controller.ControllerHardwareTypes.Integriti_IAC), Controller.ControllerHardwareTypes.Integriti_IAC));
            cboHardwareType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(Controller.ControllerHardwareTypes.Infiniti_ISC), Controller.ControllerHardwareTypes.Infiniti_ISC));

        }

        private void OnShowingCustomization(object sender, EventArgs e)
        {
            if (this.CustomizationShown != null)
            {
                // Handlers receive the layout's customization form as the sender, not this control
                // or the layout itself.
                this.CustomizationShown(((IRDataLayoutControl)sender).CustomizationForm, new EventArgs());
            }
        }

        public IControlHighlighter HighLighting
        {
            get
            {
                return _highLighting;
            }
            set
            {
                _highLighting = value;
            }
        }

        /// <summary>
        /// Resets the data and state of the editing control.
        /// </summary>    
        /// <returns>Nothing</returns>      
        public void RefreshBindings()
        {
            this.dataBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// The Data Property.
        /// </summary>
        [IRCategory("Data"), RefreshProperties(RefreshProperties.All), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(true)]
        public object DataSource
        {
            get
            {
                return dataBindingSource.DataSource;
            }

            set
            {
                if (HighLighting != null)
                {
                    // Runs before the new value is bound and covers the controls currently in
                    // m_layout; the grid is given the same highlighter.
                    HighLighting.ApplyToControls(m_layout.Controls.Cast<Control>());
                    this.m_propertyGrid.HighLighting = HighLighting;
                }

                dataBindingSource.DataSource = value;
                this.m_propertyGrid.SelectedObject = value;
                // A record that ORMUtilities.IsNew does not report as new keeps its hardware type
                // locked.
                cboHardwareType.Properties.Enabled = ORMUtilities.IsNew(value);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Records the designer arrangement as the default, so RestoreDefaultLayout2 can return
            // to it later.
            this.m_layout.SetDefaultLayout();

            base.OnLoad(e);
        }

        /// <summary>
        /// Gets the EditingContainerControl
        /// </summary>
        public LayoutControl LayoutControl
        {
            get { return m_layout; }
        }

        public void RestoreDefaultLayout2()
        {
            this.m_layout.RestoreDefaultLayout();
        }

        public string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }

        public void LoadLayout(string layout)
        {
            // Grid rows are refreshed after the restore so the grid reflects the newly loaded
            // layout.
            m_layout.RestoreLayoutFromString(layout);
            m_propertyGrid.RefreshRows();
        }
 
        public void SetCustomizationAllowed(bool allow)
        {
            this.m_layout.AllowCustomization = allow;
        }

        public void ToggleCustomizationForm()
        {
            // EnableCustomizationMode reflects whether the form is open, so repeated calls
            // alternate between showing and hiding it.
            if (!this.m_layout.EnableCustomizationMode)
            {
                this.m_layout.ShowCustomizationForm();
            }
            else
            {
                this.m_layout.HideCustomizationForm();
            }
        }

        public void BestFitGrid()
        {
            this.m_propertyGrid.BestFit();
        }

        private void OnTextEditEditValueChanged(object sender, EventArgs e)
        {
            // Fires on every change to the name box, not only when the record is saved.
            NameChanged?.Invoke(this, new NameChangedEventArgs() { Name = NameTextEdit.Text });
        }

        public void RefreshNested()
        {
        }

        public ValidationOutcome GetLayoutOptions()
        {
            // Always reports no problems.
            return ValidationOutcome.Clean;
        }

        /// <summary>
        /// Checks that the controller's short name is not already used by another controller before saving.
        /// </summary>
        public SaveResult GetMarginOptions()
        {
            Controller c = DataSource as Controller;
            // Non-Controller data or an empty short name skips the duplicate check and lets the
            // save go ahead.
            if (c == null || String.IsNullOrEmpty(c.ShortName))
            {
                return SaveResult.Completed;
            }

            // Excluding the record's own ID means re-saving an unchanged name does not match
            // itself; for example, ID 5 and ID 9 both named "A" does match when saving ID 5.
            var existingController = ClientContext.ClientSession.DataServices.Query<Controller>().FirstOrDefault(c2 => c2.ShortName == c.ShortName && c2.ID != c.ID);
            if (existingController != null)
            {
                if (XtraMessageBox.Show(TS.TranslateFS("Specified Short Name ('{0}') is already taken by Controller '{1}': Would you like to continue?", c.ShortName, existingController.Name), TS.Translate("Specified Short Name Already Taken"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                {
                    // Throwing is what cancels the save; answering Yes falls through and returns
                    // Completed even though the duplicate remains.
                    throw new Exception(TS.Translate("Saving Controller cancelled: Change the specified Short Name and try again."));
                }
            }

            return SaveResult.Completed;
        }

        public SaveResult GetPaddingOptions()
        {
            // Always allows the save.
            return SaveResult.Completed;
        }
    }
}
