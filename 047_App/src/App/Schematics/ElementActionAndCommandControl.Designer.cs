using IXLAVO.Util;

namespace App.Schematics
{
    public partial class ElementActionAndCommandControl : DevExpress.XtraEditors.XtraUserControl
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControlActionsAndCommands = new DevExpress.XtraLayout.LayoutControl();
            this.spnRepeatFrequency = new DevExpress.XtraEditors.SpinEdit();
            this.elementBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cboMouseUpAction = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.cboMouseDownAction = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.cboMouseActionMode = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.emptySelectionLabel = new DevExpress.XtraEditors.LabelControl();
            this.cboSingleClickAction = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.chkRequireCredentials = new DevExpress.XtraEditors.CheckEdit();
            this.chkActionValidation = new DevExpress.XtraEditors.CheckEdit();
            this.m_editCommandsList = new CommandsListControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.m_layoutControlItemEmptySelection = new DevExpress.XtraLayout.LayoutControlItem();
            this.mainGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutGroupMiscCommands = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutGroupMouseActions = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemMouseActionMode = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSingleClickAction = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemMouseDownAction = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemRepeatFrequency = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemMouseUpAction = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupCommands = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemAdditionalCommands = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemActionOperatorCredentials = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemActionValidation = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlActionsAndCommands)).BeginInit();
            this.layoutControlActionsAndCommands.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spnRepeatFrequency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.elementBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboMouseUpAction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboMouseDownAction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboMouseActionMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboSingleClickAction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRequireCredentials.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkActionValidation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutControlItemEmptySelection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupMiscCommands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupMouseActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMouseActionMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSingleClickAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMouseDownAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRepeatFrequency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMouseUpAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupCommands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAdditionalCommands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemActionOperatorCredentials)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemActionValidation)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControlActionsAndCommands
            // 
            this.layoutControlActionsAndCommands.Controls.Add(this.spnRepeatFrequency);
            this.layoutControlActionsAndCommands.Controls.Add(this.cboMouseUpAction);
            this.layoutControlActionsAndCommands.Controls.Add(this.cboMouseDownAction);
            this.layoutControlActionsAndCommands.Controls.Add(this.cboMouseActionMode);
            this.layoutControlActionsAndCommands.Controls.Add(this.emptySelectionLabel);
            this.layoutControlActionsAndCommands.Controls.Add(this.cboSingleClickAction);
            this.layoutControlActionsAndCommands.Controls.Add(this.chkRequireCredentials);
            this.layoutControlActionsAndCommands.Controls.Add(this.chkActionValidation);
            this.layoutControlActionsAndCommands.Controls.Add(this.m_editCommandsList);
            this.layoutControlActionsAndCommands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControlActionsAndCommands.Location = new System.Drawing.Point(0, 0);
            this.layoutControlActionsAndCommands.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.layoutControlActionsAndCommands.Name = "layoutControlActionsAndCommands";
            this.layoutControlActionsAndCommands.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1319, 49, 650, 400);
            this.layoutControlActionsAndCommands.Root = this.Root;
            this.layoutControlActionsAndCommands.Size = new System.Drawing.Size(454, 473);
            this.layoutControlActionsAndCommands.TabIndex = 19;
            this.layoutControlActionsAndCommands.Text = TS.Translate("layoutControl2");
            // 
            // spnRepeatFrequency
            // 
            this.spnRepeatFrequency.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.elementBindingSource, "RepeatedActionFrequency", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.spnRepeatFrequency.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spnRepeatFrequency.Location = new System.Drawing.Point(146, 193);
            this.spnRepeatFrequency.Name = "spnRepeatFrequency";
            this.spnRepeatFrequency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spnRepeatFrequency.Size = new System.Drawing.Size(297, 24);
            this.spnRepeatFrequency.StyleController = this.layoutControlActionsAndCommands;
            this.spnRepeatFrequency.TabIndex = 21;
            this.spnRepeatFrequency.EditValueChanged += new System.EventHandler(this.OnDetailEditValueChanged);
            this.spnRepeatFrequency.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnActionDisplayUpdateRequired);
            // 
            // elementBindingSource
            // 
            this.elementBindingSource.DataSource = typeof(IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements.SchematicElementDetails);
            // 
            // cboMouseUpAction
            // 
            this.cboMouseUpAction.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.elementBindingSource, "MouseUpActionId", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cboMouseUpAction.Location = new System.Drawing.Point(146, 221);
            this.cboMouseUpAction.Name = "cboMouseUpAction";
            this.cboMouseUpAction.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboMouseUpAction.Size = new System.Drawing.Size(297, 22);
            this.cboMouseUpAction.StyleController = this.layoutControlActionsAndCommands;
            this.cboMouseUpAction.TabIndex = 20;
            this.cboMouseUpAction.EditValueChanged += new System.EventHandler(this.OnDetailEditValueChanged);
            this.cboMouseUpAction.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnActionDisplayUpdateRequired);
            // 
            // cboMouseDownAction
            // 
            this.cboMouseDownAction.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.elementBindingSource, "MouseDownActionId", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cboMouseDownAction.Location = new System.Drawing.Point(146, 167);
            this.cboMouseDownAction.Name = "cboMouseDownAction";
            this.cboMouseDownAction.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboMouseDownAction.Size = new System.Drawing.Size(297, 22);
            this.cboMouseDownAction.StyleController = this.layoutControlActionsAndCommands;
            this.cboMouseDownAction.TabIndex = 19;
            this.cboMouseDownAction.EditValueChanged += new System.EventHandler(this.OnDetailEditValueChanged);
            this.cboMouseDownAction.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnActionDisplayUpdateRequired);
            // 
            // cboMouseActionMode
            // 
            this.cboMouseActionMode.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.elementBindingSource, "MouseActionMode", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cboMouseActionMode.Location = new System.Drawing.Point(146, 115);
            this.cboMouseActionMode.Name = "cboMouseActionMode";
            this.cboMouseActionMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboMouseActionMode.Size = new System.Drawing.Size(297, 22);
            this.cboMouseActionMode.StyleController = this.layoutControlActionsAndCommands;
            this.cboMouseActionMode.TabIndex = 18;
            this.cboMouseActionMode.SelectedIndexChanged += new System.EventHandler(this.OnMouseModeAvailableActionsChanged);
            this.cboMouseActionMode.EditValueChanged += new System.EventHandler(this.OnDetailEditValueChanged);
            this.cboMouseActionMode.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnActionDisplayUpdateRequired);
            // 
            // emptySelectionLabel
            // 
            this.emptySelectionLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.emptySelectionLabel.Location = new System.Drawing.Point(168, 2);
            this.emptySelectionLabel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.emptySelectionLabel.Name = "m_labelEmptySelection";
            this.emptySelectionLabel.Size = new System.Drawing.Size(118, 16);
            this.emptySelectionLabel.StyleController = this.layoutControlActionsAndCommands;
            this.emptySelectionLabel.TabIndex = 17;
            this.emptySelectionLabel.Text = TS.Translate("No Element Selected");
            // 
            // cboSingleClickAction
            // 
            this.cboSingleClickAction.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.elementBindingSource, "SingleClickActionId", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cboSingleClickAction.Location = new System.Drawing.Point(146, 141);
            this.cboSingleClickAction.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cboSingleClickAction.Name = "cboSingleClickAction";
            this.cboSingleClickAction.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboSingleClickAction.Size = new System.Drawing.Size(297, 22);
            this.cboSingleClickAction.StyleController = this.layoutControlActionsAndCommands;
            this.cboSingleClickAction.TabIndex = 15;
            this.cboSingleClickAction.EditValueChanged += new System.EventHandler(this.OnDetailEditValueChanged);
            this.cboSingleClickAction.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnActionDisplayUpdateRequired);
            // 
            // chkRequireCredentials
            // 
            this.chkRequireCredentials.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.elementBindingSource, "ActionsRequireCredentials", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkRequireCredentials.Location = new System.Drawing.Point(5, 53);
            this.chkRequireCredentials.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkRequireCredentials.Name = "chkRequireCredentials";
            this.chkRequireCredentials.Properties.Caption = TS.Translate("Require Operator Credentials");
            this.chkRequireCredentials.Size = new System.Drawing.Size(444, 24);
            this.chkRequireCredentials.StyleController = this.layoutControlActionsAndCommands;
            this.chkRequireCredentials.TabIndex = 16;
            this.chkRequireCredentials.ToolTip = "Check to require Operator credentials to be entered for Commands and Actions exec" +
    "uted on this element";
            this.chkRequireCredentials.EditValueChanged += new System.EventHandler(this.OnDetailEditValueChanged);
            this.chkRequireCredentials.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnActionDisplayUpdateRequired);
            // 
            // chkActionValidation
            // 
            this.chkActionValidation.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.elementBindingSource, "ActionsRequireValidation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkActionValidation.Location = new System.Drawing.Point(5, 25);
            this.chkActionValidation.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkActionValidation.Name = "chkActionValidation";
            this.chkActionValidation.Properties.Caption = TS.Translate("Require Validation");
            this.chkActionValidation.Size = new System.Drawing.Size(444, 24);
            this.chkActionValidation.StyleController = this.layoutControlActionsAndCommands;
            this.chkActionValidation.TabIndex = 9;
            this.chkActionValidation.ToolTip = "Check to require validation for Commands and Actions executed on this element";
            this.chkActionValidation.EditValueChanged += new System.EventHandler(this.OnDetailEditValueChanged);
            this.chkActionValidation.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnActionDisplayUpdateRequired);
            // 
            // m_editCommandsList
            // 
            this.m_editCommandsList.Location = new System.Drawing.Point(11, 115);
            this.m_editCommandsList.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.m_editCommandsList.Name = "m_editCommandsList";
            this.m_editCommandsList.ParentView = null;
            this.m_editCommandsList.Size = new System.Drawing.Size(432, 347);
            this.m_editCommandsList.TabIndex = 7;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_layoutControlItemEmptySelection,
            this.mainGroup});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(454, 473);
            this.Root.TextVisible = false;
            // 
            // m_layoutControlItemEmptySelection
            // 
            this.m_layoutControlItemEmptySelection.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_layoutControlItemEmptySelection.ContentVertAlignment = DevExpress.Utils.VertAlignment.Top;
            this.m_layoutControlItemEmptySelection.Control = this.emptySelectionLabel;
            this.m_layoutControlItemEmptySelection.Location = new System.Drawing.Point(0, 0);
            this.m_layoutControlItemEmptySelection.Name = "m_layoutControlItemEmptySelection";
            this.m_layoutControlItemEmptySelection.Size = new System.Drawing.Size(454, 20);
            this.m_layoutControlItemEmptySelection.TextSize = new System.Drawing.Size(0, 0);
            this.m_layoutControlItemEmptySelection.TextVisible = false;
            // 
            // mainGroup
            // 
            this.mainGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutGroupMiscCommands,
            this.layoutItemActionOperatorCredentials,
            this.layoutItemActionValidation});
            this.mainGroup.Location = new System.Drawing.Point(0, 20);
            this.mainGroup.Name = "m_layoutCtrlGroupMain";
            this.mainGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.mainGroup.Size = new System.Drawing.Size(454, 453);
            this.mainGroup.TextVisible = false;
            this.mainGroup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
            // 
            // layoutGroupMiscCommands
            // 
            this.layoutGroupMiscCommands.Location = new System.Drawing.Point(0, 56);
            this.layoutGroupMiscCommands.Name = "tabbedControlGroup1";
            this.layoutGroupMiscCommands.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutGroupMiscCommands.SelectedTabPage = this.layoutGroupMouseActions;
            this.layoutGroupMiscCommands.Size = new System.Drawing.Size(448, 391);
            this.layoutGroupMiscCommands.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutGroupCommands,
            this.layoutGroupMouseActions});
            // 
            // layoutGroupMouseActions
            // 
            this.layoutGroupMouseActions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemMouseActionMode,
            this.layoutItemSingleClickAction,
            this.layoutItemMouseDownAction,
            this.layoutItemRepeatFrequency,
            this.layoutItemMouseUpAction});
            this.layoutGroupMouseActions.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupMouseActions.Name = "layoutGroupMouseActions";
            this.layoutGroupMouseActions.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutGroupMouseActions.Size = new System.Drawing.Size(436, 351);
            this.layoutGroupMouseActions.Text = TS.Translate("Mouse Actions");
            // 
            // layoutItemMouseActionMode
            // 
            this.layoutItemMouseActionMode.Control = this.cboMouseActionMode;
            this.layoutItemMouseActionMode.Location = new System.Drawing.Point(0, 0);
            this.layoutItemMouseActionMode.Name = "layoutItemMouseActionMode";
            this.layoutItemMouseActionMode.Size = new System.Drawing.Size(436, 26);
            this.layoutItemMouseActionMode.Text = TS.Translate("Mouse Action Mode");
            this.layoutItemMouseActionMode.TextSize = new System.Drawing.Size(123, 16);
            // 
            // layoutItemSingleClickAction
            // 
            this.layoutItemSingleClickAction.Control = this.cboSingleClickAction;
            this.layoutItemSingleClickAction.Location = new System.Drawing.Point(0, 26);
            this.layoutItemSingleClickAction.Name = "layoutItemSingleClickAction";
            this.layoutItemSingleClickAction.Size = new System.Drawing.Size(436, 26);
            this.layoutItemSingleClickAction.Text = TS.Translate("Single-Click Action");
            this.layoutItemSingleClickAction.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutItemSingleClickAction.TextSize = new System.Drawing.Size(123, 16);
            // 
            // layoutItemMouseDownAction
            // 
            this.layoutItemMouseDownAction.Control = this.cboMouseDownAction;
            this.layoutItemMouseDownAction.Location = new System.Drawing.Point(0, 52);
            this.layoutItemMouseDownAction.Name = "layoutItemMouseDownAction";
            this.layoutItemMouseDownAction.Size = new System.Drawing.Size(436, 26);
            this.layoutItemMouseDownAction.Text = TS.Translate("Mouse Down Action");
            this.layoutItemMouseDownAction.TextSize = new System.Drawing.Size(123, 16);
            // 
            // layoutItemRepeatFrequency
            // 
            this.layoutItemRepeatFrequency.Control = this.spnRepeatFrequency;
            this.layoutItemRepeatFrequency.Location = new System.Drawing.Point(0, 78);
            this.layoutItemRepeatFrequency.Name = "layoutItemRepeatFrequency";
            this.layoutItemRepeatFrequency.OptionsToolTip.ToolTip = "The Mouse Down Action will be repeated at this frequency (in seconds) until the " +
    "mouse button is released.";
            this.layoutItemRepeatFrequency.OptionsToolTip.ToolTipTitle = "Repeat Frequency (s)";
            this.layoutItemRepeatFrequency.Size = new System.Drawing.Size(436, 28);
            this.layoutItemRepeatFrequency.Text = TS.Translate("Repeat Frequency (s)");
            this.layoutItemRepeatFrequency.TextSize = new System.Drawing.Size(123, 16);
            // 
            // layoutItemMouseUpAction
            // 
            this.layoutItemMouseUpAction.Control = this.cboMouseUpAction;
            this.layoutItemMouseUpAction.Location = new System.Drawing.Point(0, 106);
            this.layoutItemMouseUpAction.Name = "layoutItemMouseUpAction";
            this.layoutItemMouseUpAction.Size = new System.Drawing.Size(436, 245);
            this.layoutItemMouseUpAction.Text = TS.Translate("Mouse Up Action");
            this.layoutItemMouseUpAction.TextSize = new System.Drawing.Size(123, 16);
            // 
            // layoutGroupCommands
            // 
            this.layoutGroupCommands.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemAdditionalCommands});
            this.layoutGroupCommands.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupCommands.Name = "layoutGroupCommands";
            this.layoutGroupCommands.Size = new System.Drawing.Size(436, 351);
            this.layoutGroupCommands.Text = TS.Translate("Additional Commands");
            // 
            // layoutItemAdditionalCommands
            // 
            this.layoutItemAdditionalCommands.Control = this.m_editCommandsList;
            this.layoutItemAdditionalCommands.Location = new System.Drawing.Point(0, 0);
            this.layoutItemAdditionalCommands.Name = "layoutItemAdditionalCommands";
            this.layoutItemAdditionalCommands.Size = new System.Drawing.Size(436, 351);
            this.layoutItemAdditionalCommands.Text = TS.Translate("Additional Commands");
            this.layoutItemAdditionalCommands.TextLocation = DevExpress.Utils.Locations.Right;
            this.layoutItemAdditionalCommands.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemAdditionalCommands.TextVisible = false;
            // 
            // layoutItemActionOperatorCredentials
            // 
            this.layoutItemActionOperatorCredentials.Control = this.chkRequireCredentials;
            this.layoutItemActionOperatorCredentials.Location = new System.Drawing.Point(0, 28);
            this.layoutItemActionOperatorCredentials.Name = "layoutItemActionOperatorCredentials";
            this.layoutItemActionOperatorCredentials.Size = new System.Drawing.Size(448, 28);
            this.layoutItemActionOperatorCredentials.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemActionOperatorCredentials.TextVisible = false;
            // 
            // layoutItemActionValidation
            // 
            this.layoutItemActionValidation.Control = this.chkActionValidation;
            this.layoutItemActionValidation.Location = new System.Drawing.Point(0, 0);
            this.layoutItemActionValidation.Name = "layoutItemActionValidation";
            this.layoutItemActionValidation.Size = new System.Drawing.Size(448, 28);
            this.layoutItemActionValidation.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemActionValidation.TextVisible = false;
            // 
            // ElementActionAndCommandControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControlActionsAndCommands);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctlElementActionAndCommand";
            this.Size = new System.Drawing.Size(454, 473);
            this.Load += new System.EventHandler(this.ControlLoaded);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlActionsAndCommands)).EndInit();
            this.layoutControlActionsAndCommands.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spnRepeatFrequency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.elementBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboMouseUpAction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboMouseDownAction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboMouseActionMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboSingleClickAction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRequireCredentials.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkActionValidation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutControlItemEmptySelection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupMiscCommands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupMouseActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMouseActionMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSingleClickAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMouseDownAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRepeatFrequency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemMouseUpAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupCommands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAdditionalCommands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemActionOperatorCredentials)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemActionValidation)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControlActionsAndCommands;
        private System.ComponentModel.IContainer components;
        private CommandsListControl m_editCommandsList;
        private System.Windows.Forms.BindingSource elementBindingSource;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboSingleClickAction;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.CheckEdit chkRequireCredentials;
        private DevExpress.XtraEditors.CheckEdit chkActionValidation;
        private DevExpress.XtraEditors.LabelControl emptySelectionLabel;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutControlItemEmptySelection;
        private DevExpress.XtraEditors.SpinEdit spnRepeatFrequency;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboMouseUpAction;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboMouseDownAction;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboMouseActionMode;
        private DevExpress.XtraLayout.TabbedControlGroup layoutGroupMiscCommands;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupCommands;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSingleClickAction;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemAdditionalCommands;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupMouseActions;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemMouseActionMode;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemMouseDownAction;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemRepeatFrequency;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemMouseUpAction;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemActionOperatorCredentials;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemActionValidation;
        private DevExpress.XtraLayout.LayoutControlGroup mainGroup;
    }
}
