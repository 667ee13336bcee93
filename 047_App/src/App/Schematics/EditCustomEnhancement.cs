/*
 * A user control that edits one CustomEnhancement entity through designer-bound editors and a
 * property grid that shows the same object, including its typed Settings. Assigning DataSource
 * stores the entity, rebuilds Settings from CustomSettingsXML and binds the editors and grid to
 * it. Changes made to Settings in the grid stay on that object until UpdateCustomSettingsXml,
 * which RefreshNested also calls, writes them back as XML. The Edit button opens a code dialog; on
 * OK the code fields are copied back, GetDescription sets Status and Description, and Settings is
 * rebuilt and rebound. The layout methods hand off to the layout control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.CompilerServices;
using IXLAVO.Util;
using DevExpress.XtraEditors;
using IXLAVO.UI;

namespace App.Schematics
{
    public partial class EditCustomEnhancement : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
    {
        /// <summary>
        /// Entity being edited. It stays null until DataSource is assigned, and RefreshDataSource,
        /// ShowSourceCodeEditor and GetDescription expect it to be set.
        /// </summary>
        private CustomEnhancement m_customEnhancement = null;
        private LayoutBinder m_layoutBinder;
        /// <summary>
        /// Only read in RefreshDataSource, so HighLighting must be assigned before DataSource for
        /// it to take effect.
        /// </summary>
        private IControlHighlighter m_highLighting = null;

        public EditCustomEnhancement()
        {
            // Must run first, because the combo boxes and the layout filled below are created
            // here.
            InitializeComponent();
            // Set EnumEdit repository ProviderType types
            ActionHelpers.PopulateEnumItems(this.cboEncryptionMode, typeof(CustomEnhancementLicenseType));
            ActionHelpers.PopulateEnumItems(this.cboTriggerType, typeof(CustomEnhancement.EnhancementType));
            ActionHelpers.PopulateEntityItems(this.cboTargetType.Properties, ModifyItemEnum.Add |
                    ModifyItemEnum.Edit | ModifyItemEnum.DropDownList, new List<Type>() { typeof(ReviewJoinEntities)}, true);
            // Built after the combos are populated, with the same layout, grid and binding source
            // the designer wired together.
            m_layoutBinder = new LayoutBinder(this.m_layout, this.propertyGrid, this.bindingSource1);
            this.m_layout.ShowCustomization += new EventHandler(m_layout_ShowCustomization);
        }

        public IControlHighlighter HighLighting
        {
            get { return m_highLighting; }
            set { m_highLighting = value; }
        }

        public void RefreshBindings()
        {
            bindingSource1.ResetBindings(false);
        }

        public object DataSource
        {
            set
            {
                // A value that is not a CustomEnhancement becomes null here.
                m_customEnhancement = value as CustomEnhancement;
                RefreshDataSource();
            }
            get { return m_customEnhancement; }
        }

        protected virtual void RefreshDataSource()
        {
            // The highlighter is applied to every control in the layout and passed to the grid
            // before any binding happens.
            if(HighLighting != null)
            {
                HighLighting.ApplyToControls(m_layout.Controls.Cast<System.Windows.Forms.Control>());
                this.propertyGrid.HighLighting = HighLighting;
            }

            // Manually deserialize the settings, as the SettingsXML type cannot be known in advance
            // (and therefore can't be an XML Child Entity)
            m_customEnhancement.Settings = CodeProviderHelper.GetCustomSettings(m_customEnhancement, m_customEnhancement.CustomSettingsXML, "GetCustomSettingsType") as SettingsBase;

            // Settings was rebuilt just above, so the editors and grid bind to the entity with its
            // typed settings object in place.
            this.bindingSource1.DataSource = m_customEnhancement;
            propertyGrid.SelectedObject = m_customEnhancement;
            propertyGrid.ExpandAllRows();
        }

        public void UpdateCustomSettingsXml()
        {
            if (m_customEnhancement != null)
            {
                //Need to re-serialize the settings and save them to the entity itself
                SettingsBase settings = ((CustomEnhancement)propertyGrid.SelectedObject).Settings;
                // A null serialization result is stored as an empty string, so the comparison
                // below treats null and "" as the same; the property is written only when the text
                // actually differs.
                string settingsXml = CodeProviderHelper.SerializeOptions(m_customEnhancement, settings, "GetCustomSettingsType") ?? "";

                if (!IXLAVO.Util.Misc.NullSafeEquals(settingsXml, m_customEnhancement.CustomSettingsXML))
                {
                    m_customEnhancement.CustomSettingsXML = settingsXml;
                }
            }
        }

        public event EventHandler CustomizationShown;

        private void m_layout_ShowCustomization(object sender, EventArgs e)
        {
            if(CustomizationShown != null)
            {
                // The sender passed to subscribers is the layout's customization form, not the
                // layout control.
                CustomizationShown((sender as DevExpress.XtraLayout.LayoutControl).CustomizationForm, new EventArgs());
            }
        }

        /// <summary>
        /// Set Default Layout after control is loaded
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Called before base.OnLoad, so handlers of the Load event already see the default
            // layout.
            m_layout.SetDefaultLayout();
            base.OnLoad(e);
        }

        public DevExpress.XtraLayout.LayoutControl LayoutControl
        {
            get { return this.m_layout; }
        }

        /// <summary>
        /// Restore the default Control layout
        /// </summary>
        public void RestoreDefaultLayout2()
        {
            m_layout.RestoreDefaultLayout();
        }

        /// <summary>
        /// Get Layout as text to save in file
        /// </summary>
        /// <returns></returns>
        public string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }

        /// <summary>
        /// set layout based on saved file text
        /// </summary>
        /// <param name="sLayoutData"></param>
        public void LoadLayout(string sLayoutData)
        {
            m_layout.RestoreLayoutFromString(sLayoutData);
            // Rows are refreshed after the layout is restored so the grid redraws within its new
            // bounds.
            propertyGrid.RefreshRows();
        }

        /// <summary>
        /// Enable Customisation of the Control Layout
        /// </summary>
        /// <param name="bEnable">True to allow, False to disable</param>
        public void SetCustomizationAllowed(bool bEnable)
        {
            m_layout.AllowCustomization = bEnable;
        }

        /// <summary>
        /// Toggle Customization Form of Control Layout
        /// </summary>
        public void ToggleCustomizationForm()
        {
            // Reads the customization state through the ILayoutControl interface: the form is
            // shown when customization mode is off and hidden when it is on.
            if (!((DevExpress.XtraLayout.ILayoutControl)m_layout).EnableCustomizationMode)
            {
                m_layout.ShowCustomizationForm();
            }
            else
            {
                m_layout.HideCustomizationForm();
            }

            propertyGrid.RefreshRows();
        }

        /// <summary>
        /// This method will display the code editor dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowSourceCodeEditor(object sender, EventArgs e)
        {
            // Empty or whitespace-only code is handed to CreateDefaultTemplate before the dialog
            // opens.
            if(string.IsNullOrWhiteSpace(m_customEnhancement.Code))
            {
                CreateDefaultTemplate(this.m_customEnhancement);
            }
            using (CodeSnippetEditorForm source = new CodeSnippetEditorForm(this.m_customEnhancement))
            {
                if(source.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    CustomEnhancement entity = this.propertyGrid.SelectedObject as CustomEnhancement;
                    // The current settings are serialized before Code and the other code fields
                    // are overwritten. The XML captured under the old code is then read back below
                    // with the updated code, which may yield a different settings type.
                    string settingsXml = CodeProviderHelper.SerializeOptions(m_customEnhancement, entity.Settings, "GetCustomSettingsType");
                    // save the source code to the database object
                    m_customEnhancement.Code = source.SourceCode;
                    m_customEnhancement.Usings = source.Usings;
                    m_customEnhancement.ReferencedAssemblies = source.ReferencedAssemblies;
                    m_customEnhancement.EncryptionMode = source.EncryptionMode;

                    // get the description
                    GetDescription();

                    // need to reserialise the Settings to update the property form
                    SettingsBase settings = CodeProviderHelper.GetCustomSettings(m_customEnhancement, settingsXml, "GetCustomSettingsType") as SettingsBase;
                    m_customEnhancement.Settings = settings;

                    // force the property grid to update
                    propertyGrid.SelectedObject = null;
                    // Clearing SelectedObject before reassigning it makes the grid rebuild its
                    // rows. ResetBindings(false) refreshes the bound editors without rereading the
                    // property list.
                    bindingSource1.ResetBindings(false);
                    propertyGrid.SelectedObject = m_customEnhancement;
                }
            }
        }

        private void CreateDefaultTemplate(CustomEnhancement custom)
        {
            
        }

        /// <summary>
        /// Get the Code Description
        /// </summary>
        private void GetDescription()
        {
            try
            {
                // Get the description method
                CustomCodeManager.GetEntryPointResult ep = CodeProviderHelper.GetEntryPoint(m_customEnhancement, "GetDescription");
                // A Result value that none of these cases covers leaves Status and Description as
                // they were.
                switch (ep.Result)
                {
                    case CustomCodeManager.GetEntryPointResult.Results.OK: // Valid code
                        m_customEnhancement.Status = CustomEnhancement.EnhancementStatus.OK;
                        // The entry point is invoked with a null target and no arguments. A return
                        // value that is not a string gives a null Description.
                        m_customEnhancement.Description = ep.Method.Invoke(null, new object[] { }) as string;
                        break;
                    case CustomCodeManager.GetEntryPointResult.Results.FailedCompile: // bad code
                        m_customEnhancement.Status = CustomEnhancement.EnhancementStatus.Error;
                        m_customEnhancement.Description = "Compile Error";
                        break;
                    case CustomCodeManager.GetEntryPointResult.Results.ClassNotFound: // no description method
                        m_customEnhancement.Status = CustomEnhancement.EnhancementStatus.Error;
                        m_customEnhancement.Description = "Class Not Found";
                        break;
                    case CustomCodeManager.GetEntryPointResult.Results.MethodNotFound: // not custom code
                        m_customEnhancement.Status = CustomEnhancement.EnhancementStatus.Error;
                        m_customEnhancement.Description = "Custom Enhancement";
                        break;
                }
            }
            catch (Exception exc)
            {
                // Only Description is changed here; Status keeps whatever value it had before the
                // exception.
                m_customEnhancement.Description = exc.Message;
            }
        }

        /// <summary>
        /// Only pushes the grid's Settings back into CustomSettingsXML.
        /// </summary>
        public void RefreshNested()
        {
            UpdateCustomSettingsXml();
        }

        public ValidationOutcome GetLayoutOptions()
        {
            // Always returns the same fixed value; it reads no state.
            return ValidationOutcome.Clean;
        }

        public SaveResult GetMarginOptions()
        {
            // Returns a constant regardless of the control's state.
            return SaveResult.Completed;
        }

        public SaveResult GetPaddingOptions()
        {
            // Returns a constant regardless of the control's state.
            return SaveResult.Completed;
        }
    }
}
