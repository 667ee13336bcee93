/*
 * A DevExpress user control for editing an ExecuteCodeAction. The action either points at an
 * existing custom enhancement or carries its own single-use code. Setting DataSource runs
 * BindItems, which chooses the mode, reloads the referenced enhancement and fills the property
 * grid from GetCustomSettings. Reading DataSource first runs SaveSettingsToAction, which
 * serializes the grid back into CustomTaskSettingsXML. The mode combo switches between the
 * enhancement selector and the code-edit group, and the Edit button copies the dialog's results
 * into the action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Scheduler.Actions;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.SharedTypes;
using DevExpress.Data;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
namespace App.Schematics
{
    public class ExecuteCodeActionEditor : DevExpress.XtraEditors.XtraUserControl, ITaskActionEditor
    {
        /// <summary>
        /// Set only through the DataSource setter. A TaskAction of any other type leaves it null,
        /// and BindItems and SaveSettingsToAction then return without doing anything.
        /// </summary>
        private ExecuteCodeAction? m_action = null;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraEditors.SimpleButton btnEdit;
        private SearchablePropertyGrid propertyGridCustomEnhancement;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboEncryptionMode;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private IRHyperlinkEdit irHyperlinkEditCustomEnhancement;
        private ImageComboBoxEditEx irImageComboBoxEditExCustomEnhancementMode;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPropertyGrid;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupEditCustomEnhancement;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemEncryptionMode;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemEditCode;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCustomEnhancementMode;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSelectCustomEnhancement;

        public ExecuteCodeActionEditor()
        {
            InitializeComponent();
            propertyGridCustomEnhancement.RowChanged += PropertyGrid_EditingValueChanged;
            // Each combo gets one item per enum member. BindItems later assigns one of the
            // SelectionMode values to the mode combo's EditValue.
            ActionHelpers.PopulateEnumItems(irImageComboBoxEditExCustomEnhancementMode, typeof(SelectionMode));
            ActionHelpers.PopulateEnumItems(cboEncryptionMode, typeof(CustomEnhancementLicenseType));
        }

        /// <summary>
        /// Hidden so the designer does not serialize the bound action.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TaskAction DataSource
        {
            get
            {
                // Reading the property has a side effect: pending grid edits are written into the
                // action's settings XML before it is returned.
                SaveSettingsToAction();
                return m_action;
            }
            set
            {
                m_action = value as ExecuteCodeAction;
                BindItems();
            }
        }

        private void BindItems()
        {
            if (m_action == null)
            {
                return;
            }
            bindingSource1.DataSource = m_action;

            // SingleUse is chosen only when no enhancement is referenced and Code is non-blank.
            // For example, no enhancement and Code "" gives Existing, because the whitespace check
            // below overrides the first choice.
            SelectionMode mode = m_action.SelectedCustomEnhancement != null ? SelectionMode.Existing : SelectionMode.SingleUse;

            if (string.IsNullOrWhiteSpace(m_action.Code))
            {
                mode = SelectionMode.Existing;
            }

            if (m_action.SelectedCustomEnhancement != null)
            {
                // Reloads the referenced enhancement by ID, so the grid reads the stored object
                // rather than whatever value the reference held.
                m_action.SelectedCustomEnhancement.SetValue(ClientContext.ClientSession.DataServices.GetObjectById<CustomEnhancement>(m_action.SelectedCustomEnhancement.ID));
            }

            // The handler is detached during this programmatic assignment. Otherwise choosing
            // SingleUse would call UseSampleCode and replace the action's stored code, and
            // choosing another mode would clear the enhancement link.
            irImageComboBoxEditExCustomEnhancementMode.SelectedIndexChanged -= irImageComboBoxEditExCustomEnhancementMode_SelectedIndexChanged;
            irImageComboBoxEditExCustomEnhancementMode.EditValue = mode;
            irImageComboBoxEditExCustomEnhancementMode.SelectedIndexChanged += irImageComboBoxEditExCustomEnhancementMode_SelectedIndexChanged;

            UpdateSelectionModeVisibility(mode);
            UpdateCustomEnhancementPropertyGrid();

        }
        private void UpdateCustomEnhancementPropertyGrid()
        {
            propertyGridCustomEnhancement.SelectedObject = GetCustomSettings();
            // This row exists only when GetCustomSettings returned the wrapper; for a plain
            // settings object the lookup gives null.
            var customEnhancementGrp = propertyGridCustomEnhancement.GetRowByFieldName(nameof(CustomEnhancementPerInstanceSettings.PerInstanceSettings));
            if (customEnhancementGrp != null)
            {
                customEnhancementGrp.Expanded = true;
            }
        }
        /// <summary>
        /// The provider is the enhancement's value when it implements
        /// ICustomEnhancementCodeProvider; otherwise it is the action itself. A result that is not
        /// a SettingsBase (including null) is shown as is. A SettingsBase result is wrapped, and
        /// the enhancement's own CustomSettingsXML is parsed as read-only global settings beside
        /// it.
        /// </summary>
        private object? GetCustomSettings()
        {
            var customSettings = CodeProviderHelper.GetCustomSettings(m_action.SelectedCustomEnhancement?.Value as ICustomEnhancementCodeProvider ?? m_action, m_action.CustomTaskSettingsXML, GetCustomSettingsMethodName());

            if(customSettings is not SettingsBase customEnhancementPerInstanceSettings)
            {
                return customSettings;
            }
            var customEnhancementPerInstanceSettingsWrapper = new CustomEnhancementPerInstanceSettings();
            customEnhancementPerInstanceSettingsWrapper.PerInstanceSettings = customEnhancementPerInstanceSettings;
            var customEnhancementSettings = m_action.SelectedCustomEnhancement?.Value;
            if(customEnhancementSettings != null) 
            {
                customEnhancementPerInstanceSettingsWrapper.GlobalSettings = CodeProviderHelper.GetCustomSettings(customEnhancementSettings, customEnhancementSettings.CustomSettingsXML, "GetCustomSettingsType") as SettingsBase;
            }

            return customEnhancementPerInstanceSettingsWrapper;

        }

        public void SaveSettingsToAction()
        {
            if (m_action == null)
            {
                return;
            }

            // Only the per-instance part of the wrapper is serialized, so global settings shown in
            // the grid are never written into this action.
            var obj = propertyGridCustomEnhancement.SelectedObject as CustomEnhancementPerInstanceSettings;
            var customSettings = obj != null ? obj.PerInstanceSettings : propertyGridCustomEnhancement.SelectedObject;

            var updatedXml = CodeProviderHelper.SerializeOptions(m_action.SelectedCustomEnhancement?.Value as ICustomEnhancementCodeProvider ?? m_action, customSettings, GetCustomSettingsMethodName());

            // An empty or whitespace result keeps the previous XML rather than erasing it.
            if (!string.IsNullOrWhiteSpace(updatedXml))
            {
                m_action.CustomTaskSettingsXML = updatedXml;
            }

        }

        /// <summary>
        /// Reading and saving both use this name, so the settings type stays the same in both
        /// directions. It gives GetCustomSettingsType when no enhancement value is loaded, and
        /// GetPerInstanceCustomSettingsType when one is.
        /// </summary>
        private string GetCustomSettingsMethodName()
        {
            return m_action.SelectedCustomEnhancement?.Value == null ? "GetCustomSettingsType" : "GetPerInstanceCustomSettingsType";
        }
        #region ITaskActionEditor

        public Boolean ValidateInput()
        {
            return true;
        }

        /// <summary>
        /// The converter lets the combo show the IRDescription text instead of the member names.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        private enum SelectionMode
        {
            [IRDescription("Existing Custom Enhancement")]
            Existing,
            [IRDescription("Single Use")]
            SingleUse
        }
        #endregion

        private void PropertyGrid_EditingValueChanged(object? sender, DevExpress.XtraVerticalGrid.Events.RowChangedEventArgs e)
        {
            // Only changes to the GlobalSettings row matter here. That row and its direct child
            // rows are locked; deeper descendants are not visited.
            if(e.Row.Properties.FieldName != nameof(CustomEnhancementPerInstanceSettings.GlobalSettings))
            {
                return;
            }
            e.Row.Properties.ReadOnly = true;
            foreach (DevExpress.XtraVerticalGrid.Rows.BaseRow row in e.Row.ChildRows)
            {
                row.Properties.ReadOnly = true;
            }
        }

        private void irButtonEditCode_Click(object sender, EventArgs e)
        {
            using var dialog = new CodeSnippetEditorForm(m_action!);
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                m_action!.Code = dialog.SourceCode;
                m_action!.Usings = dialog.Usings;
                m_action!.ReferencedAssemblies = dialog.ReferencedAssemblies;
                m_action!.EncryptionMode = dialog.EncryptionMode;
                // IsEncrypted is derived rather than taken from the dialog: it is true for every
                // mode except None.
                m_action!.IsEncrypted = m_action!.EncryptionMode != CustomEnhancementLicenseType.None;
                // Refreshes the controls bound to the action, such as the encryption combo, before
                // the grid is rebuilt from the new code.
                bindingSource1.ResetBindings(false);
                UpdateCustomEnhancementPropertyGrid();
            }
        }

        private void irImageComboBoxEditExCustomEnhancementMode_SelectedIndexChanged(object? sender, EventArgs e)
        {
            var enhancementMode = (irImageComboBoxEditExCustomEnhancementMode.SelectedItem as ImageComboBoxItem)?.Value as SelectionMode?;
            // A null selection is laid out as Existing. However, it still clears the link below,
            // because null is not equal to Existing.
            UpdateSelectionModeVisibility(enhancementMode ?? SelectionMode.Existing);

            if(enhancementMode != SelectionMode.Existing)
            {
                // The hyperlink is bound to SelectedCustomEnhancement, so clearing it drops the
                // action's reference through the binding.
                irHyperlinkEditCustomEnhancement.EditValue = null;
            }

            if(enhancementMode == SelectionMode.SingleUse)
            {
                m_action.UseSampleCode();
            }
        }

        private void UpdateSelectionModeVisibility(SelectionMode enhancementMode)
        {
            // For each of the two modes, exactly one of these two areas is visible: the code-edit
            // group for SingleUse, and the enhancement selector for Existing.
            layoutGroupEditCustomEnhancement.Visibility = enhancementMode == SelectionMode.SingleUse ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            layoutItemSelectCustomEnhancement.Visibility = enhancementMode == SelectionMode.Existing ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

        }

        private void irHyperlinkEditCustomEnhancement_ButtonPressed(object? sender, ButtonPressedEventArgs e)
        {
            // Only the ellipsis button opens the finder; other buttons are ignored.
            if (e.Button.Kind != ButtonPredefines.Ellipsis)
            {
                return;
            }
            // The search is restricted to CustomEnhancement objects whose TriggerType is
            // TaskAction.
            var nodeDomain = new FindEntityForm.EntityCategory(TS.Translate("Custom Enhancements"), null, typeof(CustomEnhancement), IXLAVO.ORM.Filter.Equal(nameof(CustomEnhancement.TriggerType), CustomEnhancement.EnhancementType.TaskAction), null);
            var customEnhancement = FindEntityForm.SelectObject<CustomEnhancement>(new[] { nodeDomain }, FindEntityForm.CategoryLoadMode.Exclusive, (ControllerBase)null, 0);

            if (customEnhancement != null)
            {
                // The same new reference goes to both the hyperlink and the action. SetValue then
                // loads the chosen object into it so that GetCustomSettings can use it as the
                // provider.
                irHyperlinkEditCustomEnhancement.EditValue = m_action.SelectedCustomEnhancement = new SerializedIntegritiObjectRef<CustomEnhancement>() { StubValue = customEnhancement as CustomEnhancement };
                m_action.SelectedCustomEnhancement.SetValue(customEnhancement as CustomEnhancement);
            }
            // Runs even when the finder is cancelled, so the grid is rebuilt from the unchanged
            // action.
            UpdateCustomEnhancementPropertyGrid();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The encryption combo and the hyperlink are bound through bindingSource1 to
        /// EncryptionMode and SelectedCustomEnhancement. The encryption combo is read-only, so it
        /// changes only through the code dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.propertyGridCustomEnhancement = new SearchablePropertyGrid();
            this.cboEncryptionMode = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.irHyperlinkEditCustomEnhancement = new IRHyperlinkEdit();
            this.irImageComboBoxEditExCustomEnhancementMode = new ImageComboBoxEditEx();
            this.btnEdit = new DevExpress.XtraEditors.SimpleButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemPropertyGrid = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupEditCustomEnhancement = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemEncryptionMode = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutItemEditCode = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemCustomEnhancementMode = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSelectCustomEnhancement = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboEncryptionMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.irHyperlinkEditCustomEnhancement.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irImageComboBoxEditExCustomEnhancementMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPropertyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupEditCustomEnhancement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemEncryptionMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemEditCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCustomEnhancementMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectCustomEnhancement)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(ExecuteCodeAction);
            // 
            // propertyGridCustomEnhancement
            // 
            this.propertyGridCustomEnhancement.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Categorized;
            this.propertyGridCustomEnhancement.EditingValue = null;
            this.propertyGridCustomEnhancement.EnableContextMenu = false;
            this.propertyGridCustomEnhancement.HighLighting = null;
            this.propertyGridCustomEnhancement.Location = new System.Drawing.Point(2, 54);
            this.propertyGridCustomEnhancement.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.propertyGridCustomEnhancement.MultiSelectEditMode = false;
            this.propertyGridCustomEnhancement.Name = "pgSettings";
            this.propertyGridCustomEnhancement.SelectedObject = null;
            this.propertyGridCustomEnhancement.SelectedObjects = new object[0];
            this.propertyGridCustomEnhancement.ShowRootCategories = true;
            this.propertyGridCustomEnhancement.Size = new System.Drawing.Size(681, 416);
            this.propertyGridCustomEnhancement.TabIndex = 0;
            // 
            // cboEncryptionMode
            // 
            this.cboEncryptionMode.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "EncryptionMode", true));
            this.cboEncryptionMode.Location = new System.Drawing.Point(5, 496);
            this.cboEncryptionMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cboEncryptionMode.Name = "cboEncryptionMode";
            this.cboEncryptionMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboEncryptionMode.Properties.ReadOnly = true;
            this.cboEncryptionMode.Size = new System.Drawing.Size(265, 22);
            this.cboEncryptionMode.StyleController = this.layoutControl1;
            this.cboEncryptionMode.TabIndex = 1;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.irHyperlinkEditCustomEnhancement);
            this.layoutControl1.Controls.Add(this.irImageComboBoxEditExCustomEnhancementMode);
            this.layoutControl1.Controls.Add(this.cboEncryptionMode);
            this.layoutControl1.Controls.Add(this.btnEdit);
            this.layoutControl1.Controls.Add(this.propertyGridCustomEnhancement);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(685, 523);
            this.layoutControl1.TabIndex = 2;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // irHyperlinkEditCustomEnhancement
            // 
            this.irHyperlinkEditCustomEnhancement.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "SelectedCustomEnhancement", true));
            this.irHyperlinkEditCustomEnhancement.Location = new System.Drawing.Point(164, 28);
            this.irHyperlinkEditCustomEnhancement.Name = "irHyperlinkEditCustomEnhancement";
            this.irHyperlinkEditCustomEnhancement.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.irHyperlinkEditCustomEnhancement.Properties.ReadOnly = false;
            this.irHyperlinkEditCustomEnhancement.Size = new System.Drawing.Size(519, 22);
            this.irHyperlinkEditCustomEnhancement.StyleController = this.layoutControl1;
            this.irHyperlinkEditCustomEnhancement.TabIndex = 5;
            this.irHyperlinkEditCustomEnhancement.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.irHyperlinkEditCustomEnhancement_ButtonPressed);
            // 
            // irImageComboBoxEditExCustomEnhancementMode
            // 
            this.irImageComboBoxEditExCustomEnhancementMode.Location = new System.Drawing.Point(164, 2);
            this.irImageComboBoxEditExCustomEnhancementMode.Name = "cboCustomEnhancementSelectionMode";
            this.irImageComboBoxEditExCustomEnhancementMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.irImageComboBoxEditExCustomEnhancementMode.Size = new System.Drawing.Size(519, 22);
            this.irImageComboBoxEditExCustomEnhancementMode.StyleController = this.layoutControl1;
            this.irImageComboBoxEditExCustomEnhancementMode.TabIndex = 4;
            this.irImageComboBoxEditExCustomEnhancementMode.SelectedIndexChanged += new System.EventHandler(this.irImageComboBoxEditExCustomEnhancementMode_SelectedIndexChanged);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.Location = new System.Drawing.Point(417, 491);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(263, 27);
            this.btnEdit.StyleController = this.layoutControl1;
            this.btnEdit.TabIndex = 0;
            this.btnEdit.Text = TS.Translate("Edit ...");
            this.btnEdit.Click += new System.EventHandler(this.irButtonEditCode_Click);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemPropertyGrid,
            this.layoutGroupEditCustomEnhancement,
            this.layoutItemCustomEnhancementMode,
            this.layoutItemSelectCustomEnhancement});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(685, 523);
            this.Root.TextVisible = false;
            // 
            // layoutItemPropertyGrid
            // 
            this.layoutItemPropertyGrid.Control = this.propertyGridCustomEnhancement;
            this.layoutItemPropertyGrid.Location = new System.Drawing.Point(0, 52);
            this.layoutItemPropertyGrid.Name = "layoutItemPropertyGrid";
            this.layoutItemPropertyGrid.Size = new System.Drawing.Size(685, 420);
            this.layoutItemPropertyGrid.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemPropertyGrid.TextVisible = false;
            // 
            // layoutGroupEditCustomEnhancement
            // 
            this.layoutGroupEditCustomEnhancement.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemEncryptionMode,
            this.emptySpaceItem1,
            this.layoutItemEditCode});
            this.layoutGroupEditCustomEnhancement.Location = new System.Drawing.Point(0, 472);
            this.layoutGroupEditCustomEnhancement.Name = "layoutGroupEditCustomEnhancement";
            this.layoutGroupEditCustomEnhancement.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupEditCustomEnhancement.Size = new System.Drawing.Size(685, 51);
            this.layoutGroupEditCustomEnhancement.TextVisible = false;
            // 
            // layoutItemEncryptionMode
            // 
            this.layoutItemEncryptionMode.Control = this.cboEncryptionMode;
            this.layoutItemEncryptionMode.Location = new System.Drawing.Point(0, 0);
            this.layoutItemEncryptionMode.Name = "layoutItemEncryptionMode";
            this.layoutItemEncryptionMode.Size = new System.Drawing.Size(269, 45);
            this.layoutItemEncryptionMode.Text = TS.Translate("Encryption Mode");
            this.layoutItemEncryptionMode.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemEncryptionMode.TextSize = new System.Drawing.Size(159, 16);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(269, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(143, 45);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutItemEditCode
            // 
            this.layoutItemEditCode.ContentVertAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.layoutItemEditCode.Control = this.btnEdit;
            this.layoutItemEditCode.Location = new System.Drawing.Point(412, 0);
            this.layoutItemEditCode.Name = "layoutItemEditCode";
            this.layoutItemEditCode.Size = new System.Drawing.Size(267, 45);
            this.layoutItemEditCode.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemEditCode.TextVisible = false;
            // 
            // layoutItemCustomEnhancementMode
            // 
            this.layoutItemCustomEnhancementMode.Control = this.irImageComboBoxEditExCustomEnhancementMode;
            this.layoutItemCustomEnhancementMode.Location = new System.Drawing.Point(0, 0);
            this.layoutItemCustomEnhancementMode.Name = "layoutItemCustomEnhancementMode";
            this.layoutItemCustomEnhancementMode.Size = new System.Drawing.Size(685, 26);
            this.layoutItemCustomEnhancementMode.Text = TS.Translate("Custom Enhancement Mode");
            this.layoutItemCustomEnhancementMode.TextSize = new System.Drawing.Size(159, 16);
            // 
            // layoutItemSelectCustomEnhancement
            // 
            this.layoutItemSelectCustomEnhancement.Control = this.irHyperlinkEditCustomEnhancement;
            this.layoutItemSelectCustomEnhancement.Location = new System.Drawing.Point(0, 26);
            this.layoutItemSelectCustomEnhancement.Name = "layoutItemSelectCustomEnhancement";
            this.layoutItemSelectCustomEnhancement.Size = new System.Drawing.Size(685, 26);
            this.layoutItemSelectCustomEnhancement.Text = TS.Translate("Custom Enhancement");
            this.layoutItemSelectCustomEnhancement.TextSize = new System.Drawing.Size(159, 16);
            // 
            // ExecuteCodeActionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctlExecuteCodeAction";
            this.Size = new System.Drawing.Size(685, 523);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboEncryptionMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.irHyperlinkEditCustomEnhancement.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irImageComboBoxEditExCustomEnhancementMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPropertyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupEditCustomEnhancement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemEncryptionMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemEditCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCustomEnhancementMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSelectCustomEnhancement)).EndInit();
            this.ResumeLayout(false);
        }
    }

}
