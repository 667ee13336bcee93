namespace App.Schematics
{
    partial class EscalateAlertTaskControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.ColorPickEdit m_editBackColor;
        private DevExpress.XtraEditors.ColorPickEdit m_editForeColor;
        private DevExpress.XtraEditors.CheckEdit m_chkChangeColor;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cboPriorityLevel;
        private DevExpress.XtraEditors.CheckEdit m_chkChangePriority;
        private DevExpress.XtraEditors.CheckEdit m_chkChangeAlertGroups;
        private global::IXLAVO.Integriti.Client.UI.RepositoryItems.EntityCollectionEdit m_editAlertGroups;
        private DevExpress.XtraEditors.CheckEdit m_chkChangeAlertDefinition;
        private global::IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editAlertDefinition;
        private System.Windows.Forms.BindingSource m_bsEscalateAlertTaskAction;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupAlertProperties;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPriorityLevel;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemChangePriority;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemChangeColour;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemForegroundColour;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemBackgroundColour;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupAlertGroups;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemAlertGroups;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemChangeAlertGroups;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupAdvanced;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemReAssignAlertDefinition;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemAlertDefinition;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.m_editBackColor = new DevExpress.XtraEditors.ColorPickEdit();
            this.m_editForeColor = new DevExpress.XtraEditors.ColorPickEdit();
            this.m_chkChangeColor = new DevExpress.XtraEditors.CheckEdit();
            this.m_cboPriorityLevel = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_chkChangePriority = new DevExpress.XtraEditors.CheckEdit();
            this.m_chkChangeAlertGroups = new DevExpress.XtraEditors.CheckEdit();
            this.m_chkChangeAlertDefinition = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemChangePriority = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutItemPriorityLevel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemChangeColour = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemForegroundColour = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemBackgroundColour = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupAlertProperties = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemChangeAlertGroups = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupAlertGroups = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemReAssignAlertDefinition = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupAdvanced = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.m_editAlertDefinition = new global::IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_bsEscalateAlertTaskAction = new System.Windows.Forms.BindingSource(this.components);
            this.m_editAlertGroups = new global::IXLAVO.Integriti.Client.UI.RepositoryItems.EntityCollectionEdit();
            this.layoutItemAlertGroups = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemAlertDefinition = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_editBackColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editForeColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkChangeColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboPriorityLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkChangePriority.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkChangeAlertGroups.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkChangeAlertDefinition.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemChangePriority)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPriorityLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemChangeColour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemForegroundColour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemBackgroundColour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupAlertProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemChangeAlertGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupAlertGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemReAssignAlertDefinition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupAdvanced)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAlertDefinition.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bsEscalateAlertTaskAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAlertGroups.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAlertGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAlertDefinition)).BeginInit();
            this.SuspendLayout();
            // 
            // m_editBackColor
            // 
            this.m_editBackColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_editBackColor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bsEscalateAlertTaskAction, "BackgroundColor", true));
            this.m_editBackColor.EditValue = System.Drawing.Color.Empty;
            this.m_editBackColor.Enabled = false;
            this.m_editBackColor.Location = new System.Drawing.Point(182, 149);
            this.m_editBackColor.Margin = new System.Windows.Forms.Padding(4);
            this.m_editBackColor.Name = "m_editBackColor";
            this.m_editBackColor.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.m_editBackColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editBackColor.Properties.StoreColorAsInteger = true;
            this.m_editBackColor.Size = new System.Drawing.Size(596, 28);
            this.m_editBackColor.StyleController = this.layoutControl1;
            this.m_editBackColor.TabIndex = 4;
            // 
            // m_editForeColor
            // 
            this.m_editForeColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_editForeColor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bsEscalateAlertTaskAction, "ForegroundColor", true));
            this.m_editForeColor.EditValue = System.Drawing.Color.Empty;
            this.m_editForeColor.Enabled = false;
            this.m_editForeColor.Location = new System.Drawing.Point(182, 117);
            this.m_editForeColor.Margin = new System.Windows.Forms.Padding(4);
            this.m_editForeColor.Name = "m_editForeColor";
            this.m_editForeColor.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.m_editForeColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editForeColor.Properties.StoreColorAsInteger = true;
            this.m_editForeColor.Size = new System.Drawing.Size(596, 28);
            this.m_editForeColor.StyleController = this.layoutControl1;
            this.m_editForeColor.TabIndex = 3;
            // 
            // m_chkChangeColor
            // 
            this.m_chkChangeColor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bsEscalateAlertTaskAction, "ChangeColors", true));
            this.m_chkChangeColor.Location = new System.Drawing.Point(19, 84);
            this.m_chkChangeColor.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkChangeColor.Name = "m_chkChangeColor";
            this.m_chkChangeColor.Properties.Caption = global::IXLAVO.Util.TS.Translate("Change Color");
            this.m_chkChangeColor.Size = new System.Drawing.Size(759, 29);
            this.m_chkChangeColor.StyleController = this.layoutControl1;
            this.m_chkChangeColor.TabIndex = 2;
            this.m_chkChangeColor.CheckedChanged += new System.EventHandler(this.m_chkChangeColor_CheckedChanged);
            // 
            // m_cboPriorityLevel
            // 
            this.m_cboPriorityLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cboPriorityLevel.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bsEscalateAlertTaskAction, "PriorityLevel", true));
            this.m_cboPriorityLevel.Enabled = false;
            this.m_cboPriorityLevel.Location = new System.Drawing.Point(185, 51);
            this.m_cboPriorityLevel.Margin = new System.Windows.Forms.Padding(4);
            this.m_cboPriorityLevel.Name = "m_cboPriorityLevel";
            this.m_cboPriorityLevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cboPriorityLevel.Size = new System.Drawing.Size(593, 28);
            this.m_cboPriorityLevel.StyleController = this.layoutControl1;
            this.m_cboPriorityLevel.TabIndex = 1;
            // 
            // m_chkChangePriority
            // 
            this.m_chkChangePriority.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bsEscalateAlertTaskAction, "ChangePriority", true));
            this.m_chkChangePriority.Location = new System.Drawing.Point(19, 51);
            this.m_chkChangePriority.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkChangePriority.Name = "m_chkChangePriority";
            this.m_chkChangePriority.Properties.Caption = global::IXLAVO.Util.TS.Translate("Change Priority");
            this.m_chkChangePriority.Size = new System.Drawing.Size(162, 29);
            this.m_chkChangePriority.StyleController = this.layoutControl1;
            this.m_chkChangePriority.TabIndex = 0;
            this.m_chkChangePriority.CheckedChanged += new System.EventHandler(this.m_chkChangePriority_CheckedChanged);
            // 
            // m_chkChangeAlertGroups
            // 
            this.m_chkChangeAlertGroups.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bsEscalateAlertTaskAction, "ChangeAlertGroups", true));
            this.m_chkChangeAlertGroups.Location = new System.Drawing.Point(19, 237);
            this.m_chkChangeAlertGroups.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkChangeAlertGroups.Name = "m_chkChangeAlertGroups";
            this.m_chkChangeAlertGroups.Properties.Caption = global::IXLAVO.Util.TS.Translate("Change Alert Groups");
            this.m_chkChangeAlertGroups.Size = new System.Drawing.Size(759, 29);
            this.m_chkChangeAlertGroups.StyleController = this.layoutControl1;
            this.m_chkChangeAlertGroups.TabIndex = 0;
            // 
            // m_chkChangeAlertDefinition
            // 
            this.m_chkChangeAlertDefinition.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bsEscalateAlertTaskAction, "ChangeAlertDefinition", true));
            this.m_chkChangeAlertDefinition.Location = new System.Drawing.Point(19, 358);
            this.m_chkChangeAlertDefinition.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkChangeAlertDefinition.Name = "m_chkChangeAlertDefinition";
            this.m_chkChangeAlertDefinition.Properties.Caption = global::IXLAVO.Util.TS.Translate("Re Assign Alert Definition");
            this.m_chkChangeAlertDefinition.Size = new System.Drawing.Size(759, 29);
            this.m_chkChangeAlertDefinition.StyleController = this.layoutControl1;
            this.m_chkChangeAlertDefinition.TabIndex = 9;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.m_editAlertDefinition);
            this.layoutControl1.Controls.Add(this.m_chkChangeAlertDefinition);
            this.layoutControl1.Controls.Add(this.m_editAlertGroups);
            this.layoutControl1.Controls.Add(this.m_chkChangeAlertGroups);
            this.layoutControl1.Controls.Add(this.m_editBackColor);
            this.layoutControl1.Controls.Add(this.m_editForeColor);
            this.layoutControl1.Controls.Add(this.m_chkChangeColor);
            this.layoutControl1.Controls.Add(this.m_chkChangePriority);
            this.layoutControl1.Controls.Add(this.m_cboPriorityLevel);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(797, 482);
            this.layoutControl1.TabIndex = 3;
            this.layoutControl1.Text = global::IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem1,
            this.layoutGroupAlertProperties,
            this.layoutGroupAlertGroups,
            this.layoutGroupAdvanced});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.Root.Size = new System.Drawing.Size(797, 482);
            this.Root.TextVisible = false;
            // 
            // layoutItemChangePriority
            // 
            this.layoutItemChangePriority.Control = this.m_chkChangePriority;
            this.layoutItemChangePriority.Location = new System.Drawing.Point(0, 0);
            this.layoutItemChangePriority.Name = "layoutItemChangePriority";
            this.layoutItemChangePriority.Size = new System.Drawing.Size(166, 33);
            this.layoutItemChangePriority.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemChangePriority.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 428);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(787, 44);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutItemPriorityLevel
            // 
            this.layoutItemPriorityLevel.Control = this.m_cboPriorityLevel;
            this.layoutItemPriorityLevel.Location = new System.Drawing.Point(166, 0);
            this.layoutItemPriorityLevel.Name = "layoutItemPriorityLevel";
            this.layoutItemPriorityLevel.Size = new System.Drawing.Size(597, 33);
            this.layoutItemPriorityLevel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemPriorityLevel.TextVisible = false;
            // 
            // layoutItemChangeColour
            // 
            this.layoutItemChangeColour.Control = this.m_chkChangeColor;
            this.layoutItemChangeColour.Location = new System.Drawing.Point(0, 33);
            this.layoutItemChangeColour.Name = "layoutItemChangeColour";
            this.layoutItemChangeColour.Size = new System.Drawing.Size(763, 33);
            this.layoutItemChangeColour.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemChangeColour.TextVisible = false;
            // 
            // layoutItemForegroundColour
            // 
            this.layoutItemForegroundColour.Control = this.m_editForeColor;
            this.layoutItemForegroundColour.Location = new System.Drawing.Point(68, 66);
            this.layoutItemForegroundColour.Name = "layoutItemForegroundColour";
            this.layoutItemForegroundColour.Size = new System.Drawing.Size(695, 32);
            this.layoutItemForegroundColour.Text = global::IXLAVO.Util.TS.Translate("Foreground");
            this.layoutItemForegroundColour.TextSize = new System.Drawing.Size(83, 19);
            // 
            // layoutItemBackgroundColour
            // 
            this.layoutItemBackgroundColour.Control = this.m_editBackColor;
            this.layoutItemBackgroundColour.Location = new System.Drawing.Point(68, 98);
            this.layoutItemBackgroundColour.Name = "layoutItemBackgroundColour";
            this.layoutItemBackgroundColour.Size = new System.Drawing.Size(695, 32);
            this.layoutItemBackgroundColour.Text = global::IXLAVO.Util.TS.Translate("Background");
            this.layoutItemBackgroundColour.TextSize = new System.Drawing.Size(83, 19);
            // 
            // layoutGroupAlertProperties
            // 
            this.layoutGroupAlertProperties.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemPriorityLevel,
            this.layoutItemChangePriority,
            this.layoutItemChangeColour,
            this.layoutItemForegroundColour,
            this.layoutItemBackgroundColour,
            this.emptySpaceItem2,
            this.emptySpaceItem3});
            this.layoutGroupAlertProperties.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupAlertProperties.Name = "layoutGroupAlertProperties";
            this.layoutGroupAlertProperties.Size = new System.Drawing.Size(787, 186);
            this.layoutGroupAlertProperties.Text = global::IXLAVO.Util.TS.Translate("Alert Properties");
            // 
            // layoutItemChangeAlertGroups
            // 
            this.layoutItemChangeAlertGroups.Control = this.m_chkChangeAlertGroups;
            this.layoutItemChangeAlertGroups.Location = new System.Drawing.Point(0, 0);
            this.layoutItemChangeAlertGroups.Name = "layoutItemChangeAlertGroups";
            this.layoutItemChangeAlertGroups.Size = new System.Drawing.Size(763, 33);
            this.layoutItemChangeAlertGroups.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemChangeAlertGroups.TextVisible = false;
            // 
            // layoutGroupAlertGroups
            // 
            this.layoutGroupAlertGroups.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemAlertGroups,
            this.layoutItemChangeAlertGroups});
            this.layoutGroupAlertGroups.Location = new System.Drawing.Point(0, 186);
            this.layoutGroupAlertGroups.Name = "layoutGroupAlertGroups";
            this.layoutGroupAlertGroups.Size = new System.Drawing.Size(787, 121);
            this.layoutGroupAlertGroups.Text = global::IXLAVO.Util.TS.Translate("Alert Groups");
            // 
            // layoutItemReAssignAlertDefinition
            // 
            this.layoutItemReAssignAlertDefinition.Control = this.m_chkChangeAlertDefinition;
            this.layoutItemReAssignAlertDefinition.Location = new System.Drawing.Point(0, 0);
            this.layoutItemReAssignAlertDefinition.Name = "layoutItemReAssignAlertDefinition";
            this.layoutItemReAssignAlertDefinition.Size = new System.Drawing.Size(763, 33);
            this.layoutItemReAssignAlertDefinition.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemReAssignAlertDefinition.TextVisible = false;
            // 
            // layoutGroupAdvanced
            // 
            this.layoutGroupAdvanced.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemReAssignAlertDefinition,
            this.layoutItemAlertDefinition});
            this.layoutGroupAdvanced.Location = new System.Drawing.Point(0, 307);
            this.layoutGroupAdvanced.Name = "layoutGroupAdvanced";
            this.layoutGroupAdvanced.Size = new System.Drawing.Size(787, 121);
            this.layoutGroupAdvanced.Text = global::IXLAVO.Util.TS.Translate("Advanced");
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 66);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(68, 32);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 98);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(68, 32);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // m_editAlertDefinition
            // 
            this.m_editAlertDefinition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_editAlertDefinition.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bsEscalateAlertTaskAction, "AlertDefinition", true));
            this.m_editAlertDefinition.Location = new System.Drawing.Point(19, 391);
            this.m_editAlertDefinition.Margin = new System.Windows.Forms.Padding(4);
            this.m_editAlertDefinition.Name = "m_editAlertDefinition";
            this.m_editAlertDefinition.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editAlertDefinition.Properties.ReadOnly = false;
            this.m_editAlertDefinition.Size = new System.Drawing.Size(759, 28);
            this.m_editAlertDefinition.StyleController = this.layoutControl1;
            this.m_editAlertDefinition.TabIndex = 8;
            // 
            // m_bsEscalateAlertTaskAction
            // 
            this.m_bsEscalateAlertTaskAction.DataSource = typeof(global::IXLAVO.Integriti.Scheduler.Actions.EscalateAlertTaskAction);
            // 
            // m_editAlertGroups
            // 
            this.m_editAlertGroups.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_editAlertGroups.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bsEscalateAlertTaskAction, "AlertGroups", true));
            this.m_editAlertGroups.Location = new System.Drawing.Point(19, 270);
            this.m_editAlertGroups.Margin = new System.Windows.Forms.Padding(4);
            this.m_editAlertGroups.Name = "m_editAlertGroups";
            this.m_editAlertGroups.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editAlertGroups.Properties.ReadOnly = false;
            this.m_editAlertGroups.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.m_editAlertGroups.Size = new System.Drawing.Size(759, 28);
            this.m_editAlertGroups.StyleController = this.layoutControl1;
            this.m_editAlertGroups.TabIndex = 6;
            // 
            // layoutItemAlertGroups
            // 
            this.layoutItemAlertGroups.Control = this.m_editAlertGroups;
            this.layoutItemAlertGroups.Location = new System.Drawing.Point(0, 33);
            this.layoutItemAlertGroups.Name = "layoutItemAlertGroups";
            this.layoutItemAlertGroups.Size = new System.Drawing.Size(763, 32);
            this.layoutItemAlertGroups.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemAlertGroups.TextVisible = false;
            // 
            // layoutItemAlertDefinition
            // 
            this.layoutItemAlertDefinition.Control = this.m_editAlertDefinition;
            this.layoutItemAlertDefinition.Location = new System.Drawing.Point(0, 33);
            this.layoutItemAlertDefinition.Name = "layoutItemAlertDefinition";
            this.layoutItemAlertDefinition.Size = new System.Drawing.Size(763, 32);
            this.layoutItemAlertDefinition.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemAlertDefinition.TextVisible = false;
            // 
            // ctlEscalateAlertTaskAction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctlEscalateAlertTaskAction";
            this.Size = new System.Drawing.Size(797, 482);
            ((System.ComponentModel.ISupportInitialize)(this.m_editBackColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editForeColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkChangeColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboPriorityLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkChangePriority.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkChangeAlertGroups.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkChangeAlertDefinition.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemChangePriority)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPriorityLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemChangeColour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemForegroundColour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemBackgroundColour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupAlertProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemChangeAlertGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupAlertGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemReAssignAlertDefinition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupAdvanced)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAlertDefinition.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bsEscalateAlertTaskAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAlertGroups.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAlertGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAlertDefinition)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
