using System;
using System.Windows.Forms;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Util;

namespace App.Schematics
{
    public class DoorReaderAssociationControl : DevExpress.XtraEditors.XtraUserControl
    {
        public DoorReaderAssociationControl()
        {
            InitializeComponent();

            m_outside.Area = m_editOutsideArea;
            m_outside.Reader = m_cboOutsideReader;
            m_outside.ArmMode = m_cboOutsideArmMode;

            m_inside.Area = m_editInsideArea;
            m_inside.Reader = m_cboInsideReader;
            m_inside.ArmMode = m_cboInsideArmMode;

            ActionHelpers.PopulateEnumItems(m_cboOutsideArmMode, typeof(IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ArmingMode));
            ActionHelpers.PopulateEnumItems(m_cboInsideArmMode, typeof(IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ArmingMode));
        }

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

        #region Designer Generated Component Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            bindingSourceDoor = new System.Windows.Forms.BindingSource(components);
            layoutControlOutside = new DevExpress.XtraLayout.LayoutControl();
            m_cboOutsideArmMode = new DevExpress.XtraEditors.ImageComboBoxEdit();
            bindingSourceSideAssociation = new System.Windows.Forms.BindingSource(components);
            m_cboOutsideReader = new DevExpress.XtraEditors.ImageComboBoxEdit();
            layoutGroupOutside = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutItemOutsideReader = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemOutsideArmMode = new DevExpress.XtraLayout.LayoutControlItem();
            m_cboInsideArmMode = new DevExpress.XtraEditors.ImageComboBoxEdit();
            layoutControlInside = new DevExpress.XtraLayout.LayoutControl();
            m_cboInsideReader = new DevExpress.XtraEditors.ImageComboBoxEdit();
            layoutGroupInside = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutItemInsideReader = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemInsideArmMode = new DevExpress.XtraLayout.LayoutControlItem();
            chkEnableTongueInput = new DevExpress.XtraEditors.CheckEdit();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            panelInside = new DevExpress.XtraEditors.PanelControl();
            chkEnableReedInput = new DevExpress.XtraEditors.CheckEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutItemReedInput = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemTongueInput = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemOutside = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemInside = new DevExpress.XtraLayout.LayoutControlItem();
            m_editInsideLocation = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            m_editInsideArea = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            layoutItemInsideLocation = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemInsideArea = new DevExpress.XtraLayout.LayoutControlItem();
            m_editOutsideLocation = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            m_editOutsideArea = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            layoutItemOutsideLocation = new DevExpress.XtraLayout.LayoutControlItem();
            layoutItemOutsideArea = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(bindingSourceDoor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlOutside)).BeginInit();
            layoutControlOutside.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_cboOutsideArmMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(bindingSourceSideAssociation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_cboOutsideReader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutGroupOutside)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemOutsideReader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemOutsideArmMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_cboInsideArmMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlInside)).BeginInit();
            layoutControlInside.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_cboInsideReader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutGroupInside)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemInsideReader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemInsideArmMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkEnableTongueInput.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(panelInside)).BeginInit();
            panelInside.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(chkEnableReedInput.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemReedInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemTongueInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemOutside)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemInside)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_editInsideLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_editInsideArea.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemInsideLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemInsideArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_editOutsideLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_editOutsideArea.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemOutsideLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemOutsideArea)).BeginInit();
            SuspendLayout();
            // 
            // bindingSourceDoor
            // 
            bindingSourceDoor.DataSource = typeof(IXLAVO.Integriti.DbObjects.Door);
            // 
            // layoutControlOutside
            // 
            layoutControlOutside.AllowCustomization = false;
            layoutControlOutside.AutoScroll = false;
            layoutControlOutside.Controls.Add(m_editOutsideLocation);
            layoutControlOutside.Controls.Add(m_editOutsideArea);
            layoutControlOutside.Controls.Add(m_cboOutsideArmMode);
            layoutControlOutside.Controls.Add(m_cboOutsideReader);
            layoutControlOutside.Location = new System.Drawing.Point(6, 39);
            layoutControlOutside.Margin = new System.Windows.Forms.Padding(4);
            layoutControlOutside.Name = "layoutControlOutside";
            layoutControlOutside.Root = layoutGroupOutside;
            layoutControlOutside.Size = new System.Drawing.Size(751, 294);
            layoutControlOutside.TabIndex = 4;
            layoutControlOutside.Text = TS.Translate("layoutControl2");
            // 
            // m_cboOutsideArmMode
            // 
            m_cboOutsideArmMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            m_cboOutsideArmMode.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSourceSideAssociation, "OutsideArmingMode", true));
            m_cboOutsideArmMode.Location = new System.Drawing.Point(102, 47);
            m_cboOutsideArmMode.Margin = new System.Windows.Forms.Padding(4);
            m_cboOutsideArmMode.Name = "m_cboOutsideArmMode";
            m_cboOutsideArmMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            m_cboOutsideArmMode.Size = new System.Drawing.Size(646, 26);
            m_cboOutsideArmMode.StyleController = layoutControlOutside;
            m_cboOutsideArmMode.TabIndex = 8;
            // 
            // bindingSourceSideAssociation
            // 
            bindingSourceSideAssociation.DataSource = typeof(IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation);
            // 
            // m_cboOutsideReader
            // 
            m_cboOutsideReader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            m_cboOutsideReader.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSourceSideAssociation, "OutsideReader", true));
            m_cboOutsideReader.Location = new System.Drawing.Point(102, 7);
            m_cboOutsideReader.Margin = new System.Windows.Forms.Padding(4);
            m_cboOutsideReader.Name = "m_cboOutsideReader";
            m_cboOutsideReader.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            m_cboOutsideReader.Size = new System.Drawing.Size(646, 26);
            m_cboOutsideReader.StyleController = layoutControlOutside;
            m_cboOutsideReader.TabIndex = 2;
            m_cboOutsideReader.ButtonPressed += ReaderButton_ButtonPressed;
            // 
            // layoutGroupOutside
            // 
            layoutGroupOutside.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutGroupOutside.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            layoutGroupOutside.GroupBordersVisible = false;
            layoutGroupOutside.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutItemOutsideReader,
            layoutItemOutsideArmMode,
            layoutItemOutsideLocation,
            layoutItemOutsideArea});
            layoutGroupOutside.Name = "layoutGroupOutside";
            layoutGroupOutside.Padding = new DevExpress.XtraLayout.Utils.Padding(7, 0, 0, 0);
            layoutGroupOutside.Size = new System.Drawing.Size(751, 294);
            layoutGroupOutside.Text = TS.Translate("Outside");
            // 
            // layoutItemOutsideReader
            // 
            layoutItemOutsideReader.Control = m_cboOutsideReader;
            layoutItemOutsideReader.Location = new System.Drawing.Point(0, 0);
            layoutItemOutsideReader.Name = "layoutItemOutsideReader";
            layoutItemOutsideReader.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 7, 7);
            layoutItemOutsideReader.Size = new System.Drawing.Size(744, 40);
            layoutItemOutsideReader.Text = TS.Translate("Reader");
            layoutItemOutsideReader.TextSize = new System.Drawing.Size(74, 19);
            // 
            // layoutItemOutsideArmMode
            // 
            layoutItemOutsideArmMode.Control = m_cboOutsideArmMode;
            layoutItemOutsideArmMode.Location = new System.Drawing.Point(0, 40);
            layoutItemOutsideArmMode.Name = "layoutItemOutsideArmMode";
            layoutItemOutsideArmMode.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 7, 7);
            layoutItemOutsideArmMode.Size = new System.Drawing.Size(744, 40);
            layoutItemOutsideArmMode.Text = TS.Translate("Arm Mode");
            layoutItemOutsideArmMode.TextSize = new System.Drawing.Size(74, 19);
            // 
            // m_cboInsideArmMode
            // 
            m_cboInsideArmMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            m_cboInsideArmMode.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSourceSideAssociation, "InsideArmingMode", true));
            m_cboInsideArmMode.Location = new System.Drawing.Point(95, 47);
            m_cboInsideArmMode.Margin = new System.Windows.Forms.Padding(4);
            m_cboInsideArmMode.Name = "m_cboInsideArmMode";
            m_cboInsideArmMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            m_cboInsideArmMode.Size = new System.Drawing.Size(589, 26);
            m_cboInsideArmMode.StyleController = layoutControlInside;
            m_cboInsideArmMode.TabIndex = 8;
            // 
            // layoutControlInside
            // 
            layoutControlInside.AllowCustomization = false;
            layoutControlInside.AutoScroll = false;
            layoutControlInside.Controls.Add(m_editInsideLocation);
            layoutControlInside.Controls.Add(m_editInsideArea);
            layoutControlInside.Controls.Add(m_cboInsideArmMode);
            layoutControlInside.Controls.Add(m_cboInsideReader);
            layoutControlInside.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControlInside.Location = new System.Drawing.Point(60, 4);
            layoutControlInside.Margin = new System.Windows.Forms.Padding(4);
            layoutControlInside.Name = "layoutControlInside";
            layoutControlInside.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(451, 152, 650, 400);
            layoutControlInside.Root = layoutGroupInside;
            layoutControlInside.Size = new System.Drawing.Size(687, 286);
            layoutControlInside.TabIndex = 5;
            layoutControlInside.Text = TS.Translate("Inside");
            // 
            // m_cboInsideReader
            // 
            m_cboInsideReader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            m_cboInsideReader.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSourceSideAssociation, "InsideReader", true));
            m_cboInsideReader.Location = new System.Drawing.Point(95, 7);
            m_cboInsideReader.Margin = new System.Windows.Forms.Padding(4);
            m_cboInsideReader.Name = "m_cboInsideReader";
            m_cboInsideReader.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            m_cboInsideReader.Size = new System.Drawing.Size(589, 26);
            m_cboInsideReader.StyleController = layoutControlInside;
            m_cboInsideReader.TabIndex = 2;
            m_cboInsideReader.ButtonPressed += ReaderButton_ButtonPressed;
            // 
            // layoutGroupInside
            // 
            layoutGroupInside.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutGroupInside.GroupBordersVisible = false;
            layoutGroupInside.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutItemInsideReader,
            layoutItemInsideArmMode,
            layoutItemInsideLocation,
            layoutItemInsideArea});
            layoutGroupInside.Name = "Root";
            layoutGroupInside.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutGroupInside.Size = new System.Drawing.Size(687, 286);
            layoutGroupInside.Text = TS.Translate("Inside");
            // 
            // layoutItemInsideReader
            // 
            layoutItemInsideReader.Control = m_cboInsideReader;
            layoutItemInsideReader.Location = new System.Drawing.Point(0, 0);
            layoutItemInsideReader.Name = "layoutItemInsideReader";
            layoutItemInsideReader.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 7, 7);
            layoutItemInsideReader.Size = new System.Drawing.Size(687, 40);
            layoutItemInsideReader.Text = TS.Translate("Reader");
            layoutItemInsideReader.TextSize = new System.Drawing.Size(74, 19);
            // 
            // layoutItemInsideArmMode
            // 
            layoutItemInsideArmMode.Control = m_cboInsideArmMode;
            layoutItemInsideArmMode.Location = new System.Drawing.Point(0, 40);
            layoutItemInsideArmMode.Name = "layoutItemInsideArmMode";
            layoutItemInsideArmMode.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 7, 7);
            layoutItemInsideArmMode.Size = new System.Drawing.Size(687, 40);
            layoutItemInsideArmMode.Text = TS.Translate("Arm Mode");
            layoutItemInsideArmMode.TextSize = new System.Drawing.Size(74, 19);
            // 
            // chkEnableTongueInput
            // 
            chkEnableTongueInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            chkEnableTongueInput.AutoSizeInLayoutControl = true;
            chkEnableTongueInput.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSourceSideAssociation, "EnableTongueInput", true));
            chkEnableTongueInput.Location = new System.Drawing.Point(239, 339);
            chkEnableTongueInput.Margin = new System.Windows.Forms.Padding(4);
            chkEnableTongueInput.Name = "chkEnableTongueInput";
            chkEnableTongueInput.Properties.Caption = TS.Translate("Enable Tongue Input");
            chkEnableTongueInput.Size = new System.Drawing.Size(180, 27);
            chkEnableTongueInput.StyleController = layoutControl1;
            chkEnableTongueInput.TabIndex = 1;
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.AutoScroll = false;
            layoutControl1.Controls.Add(panelInside);
            layoutControl1.Controls.Add(layoutControlOutside);
            layoutControl1.Controls.Add(chkEnableTongueInput);
            layoutControl1.Controls.Add(chkEnableReedInput);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Margin = new System.Windows.Forms.Padding(4);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(1524, 372);
            layoutControl1.TabIndex = 3;
            layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // panelInside
            // 
            panelInside.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelInside.Controls.Add(layoutControlInside);
            panelInside.Location = new System.Drawing.Point(763, 39);
            panelInside.Margin = new System.Windows.Forms.Padding(4);
            panelInside.Name = "panelInside";
            panelInside.Padding = new System.Windows.Forms.Padding(60, 4, 8, 4);
            panelInside.Size = new System.Drawing.Size(755, 294);
            panelInside.TabIndex = 5;
            panelInside.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelControl1_Paint);
            // 
            // chkEnableReedInput
            // 
            chkEnableReedInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            chkEnableReedInput.AutoSizeInLayoutControl = true;
            chkEnableReedInput.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSourceSideAssociation, "EnableReedInput", true));
            chkEnableReedInput.Location = new System.Drawing.Point(18, 339);
            chkEnableReedInput.Margin = new System.Windows.Forms.Padding(4);
            chkEnableReedInput.Name = "chkEnableReedInput";
            chkEnableReedInput.Properties.Caption = TS.Translate("Enable Reed Input");
            chkEnableReedInput.Size = new System.Drawing.Size(161, 27);
            chkEnableReedInput.StyleController = layoutControl1;
            chkEnableReedInput.TabIndex = 2;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutItemReedInput,
            layoutItemTongueInput,
            layoutItemOutside,
            layoutItemInside});
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            layoutControlGroup1.Size = new System.Drawing.Size(1524, 372);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutItemReedInput
            // 
            layoutItemReedInput.Control = chkEnableReedInput;
            layoutItemReedInput.Location = new System.Drawing.Point(0, 333);
            layoutItemReedInput.Name = "layoutItemReedInput";
            layoutItemReedInput.OptionsTableLayoutItem.RowIndex = 1;
            layoutItemReedInput.Padding = new DevExpress.XtraLayout.Utils.Padding(15, 30, 3, 3);
            layoutItemReedInput.Size = new System.Drawing.Size(206, 33);
            layoutItemReedInput.TextSize = new System.Drawing.Size(0, 0);
            layoutItemReedInput.TextVisible = false;
            // 
            // layoutItemTongueInput
            // 
            layoutItemTongueInput.Control = chkEnableTongueInput;
            layoutItemTongueInput.Location = new System.Drawing.Point(206, 333);
            layoutItemTongueInput.Name = "layoutItemTongueInput";
            layoutItemTongueInput.OptionsTableLayoutItem.ColumnIndex = 1;
            layoutItemTongueInput.OptionsTableLayoutItem.RowIndex = 1;
            layoutItemTongueInput.Padding = new DevExpress.XtraLayout.Utils.Padding(30, 30, 3, 3);
            layoutItemTongueInput.Size = new System.Drawing.Size(1312, 33);
            layoutItemTongueInput.TextSize = new System.Drawing.Size(0, 0);
            layoutItemTongueInput.TextVisible = false;
            // 
            // layoutItemOutside
            // 
            layoutItemOutside.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 12F);
            layoutItemOutside.AppearanceItemCaption.Options.UseFont = true;
            layoutItemOutside.Control = layoutControlOutside;
            layoutItemOutside.Location = new System.Drawing.Point(0, 0);
            layoutItemOutside.MinSize = new System.Drawing.Size(81, 212);
            layoutItemOutside.Name = "layoutItemOutside";
            layoutItemOutside.OptionsTableLayoutItem.ColumnSpan = 2;
            layoutItemOutside.Size = new System.Drawing.Size(757, 333);
            layoutItemOutside.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutItemOutside.Text = TS.Translate("Outside");
            layoutItemOutside.TextLocation = DevExpress.Utils.Locations.Top;
            layoutItemOutside.TextSize = new System.Drawing.Size(80, 29);
            // 
            // layoutItemInside
            // 
            layoutItemInside.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 12F);
            layoutItemInside.AppearanceItemCaption.Options.UseFont = true;
            layoutItemInside.Control = panelInside;
            layoutItemInside.Location = new System.Drawing.Point(757, 0);
            layoutItemInside.MinSize = new System.Drawing.Size(81, 212);
            layoutItemInside.Name = "layoutItemInside";
            layoutItemInside.OptionsTableLayoutItem.ColumnIndex = 2;
            layoutItemInside.OptionsTableLayoutItem.ColumnSpan = 2;
            layoutItemInside.Size = new System.Drawing.Size(761, 333);
            layoutItemInside.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutItemInside.Text = TS.Translate("Inside");
            layoutItemInside.TextLocation = DevExpress.Utils.Locations.Top;
            layoutItemInside.TextSize = new System.Drawing.Size(80, 29);
            // 
            // m_editInsideLocation
            // 
            m_editInsideLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            m_editInsideLocation.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSourceDoor, "InsideLocation", true));
            m_editInsideLocation.Location = new System.Drawing.Point(96, 90);
            m_editInsideLocation.Margin = new System.Windows.Forms.Padding(4);
            m_editInsideLocation.Name = "m_editInsideLocation";
            m_editInsideLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            m_editInsideLocation.Properties.ReadOnly = false;
            m_editInsideLocation.Size = new System.Drawing.Size(587, 26);
            m_editInsideLocation.StyleController = layoutControlInside;
            m_editInsideLocation.TabIndex = 12;
            // 
            // m_editInsideArea
            // 
            m_editInsideArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            m_editInsideArea.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSourceDoor, "InsideArea", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            m_editInsideArea.Location = new System.Drawing.Point(96, 136);
            m_editInsideArea.Margin = new System.Windows.Forms.Padding(4);
            m_editInsideArea.Name = "m_editInsideArea";
            m_editInsideArea.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            m_editInsideArea.Properties.ReadOnly = false;
            m_editInsideArea.Size = new System.Drawing.Size(587, 26);
            m_editInsideArea.StyleController = layoutControlInside;
            m_editInsideArea.TabIndex = 6;
            m_editInsideArea.EditValueChanged += new System.EventHandler(this.HTMLEditInsideArea_EditValueChanged);
            // 
            // layoutItemInsideLocation
            // 
            layoutItemInsideLocation.Control = m_editInsideLocation;
            layoutItemInsideLocation.Location = new System.Drawing.Point(0, 80);
            layoutItemInsideLocation.Name = "layoutItemInsideLocation";
            layoutItemInsideLocation.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 10, 10);
            layoutItemInsideLocation.Size = new System.Drawing.Size(687, 46);
            layoutItemInsideLocation.Text = TS.Translate("Location");
            layoutItemInsideLocation.TextSize = new System.Drawing.Size(74, 19);
            // 
            // layoutItemInsideArea
            // 
            layoutItemInsideArea.Control = m_editInsideArea;
            layoutItemInsideArea.Location = new System.Drawing.Point(0, 126);
            layoutItemInsideArea.Name = "layoutItemInsideArea";
            layoutItemInsideArea.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 10, 10);
            layoutItemInsideArea.Size = new System.Drawing.Size(687, 160);
            layoutItemInsideArea.Text = TS.Translate("Area");
            layoutItemInsideArea.TextSize = new System.Drawing.Size(74, 19);
            // 
            // m_editOutsideLocation
            // 
            m_editOutsideLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            m_editOutsideLocation.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSourceDoor, "OutsideLocation", true));
            m_editOutsideLocation.Location = new System.Drawing.Point(103, 90);
            m_editOutsideLocation.Margin = new System.Windows.Forms.Padding(4);
            m_editOutsideLocation.Name = "m_editOutsideLocation";
            m_editOutsideLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            m_editOutsideLocation.Properties.ReadOnly = false;
            m_editOutsideLocation.Size = new System.Drawing.Size(644, 26);
            m_editOutsideLocation.StyleController = layoutControlOutside;
            m_editOutsideLocation.TabIndex = 10;
            // 
            // m_editOutsideArea
            // 
            m_editOutsideArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            m_editOutsideArea.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", bindingSourceDoor, "OutsideArea", true));
            m_editOutsideArea.Location = new System.Drawing.Point(103, 136);
            m_editOutsideArea.Margin = new System.Windows.Forms.Padding(4);
            m_editOutsideArea.Name = "m_editOutsideArea";
            m_editOutsideArea.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            m_editOutsideArea.Properties.ReadOnly = false;
            m_editOutsideArea.Size = new System.Drawing.Size(644, 26);
            m_editOutsideArea.StyleController = layoutControlOutside;
            m_editOutsideArea.TabIndex = 6;
            // 
            // layoutItemOutsideLocation
            // 
            layoutItemOutsideLocation.Control = m_editOutsideLocation;
            layoutItemOutsideLocation.Location = new System.Drawing.Point(0, 80);
            layoutItemOutsideLocation.Name = "layoutItemOutsideLocation";
            layoutItemOutsideLocation.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 10, 10);
            layoutItemOutsideLocation.Size = new System.Drawing.Size(744, 46);
            layoutItemOutsideLocation.Text = TS.Translate("Location");
            layoutItemOutsideLocation.TextSize = new System.Drawing.Size(74, 19);
            // 
            // layoutItemOutsideArea
            // 
            layoutItemOutsideArea.Control = m_editOutsideArea;
            layoutItemOutsideArea.Location = new System.Drawing.Point(0, 126);
            layoutItemOutsideArea.Name = "layoutItemOutsideArea";
            layoutItemOutsideArea.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 10, 10);
            layoutItemOutsideArea.Size = new System.Drawing.Size(744, 168);
            layoutItemOutsideArea.Text = TS.Translate("Area");
            layoutItemOutsideArea.TextSize = new System.Drawing.Size(74, 19);
            // 
            // ctlDoorReaderAssociations
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Margin = new System.Windows.Forms.Padding(4);
            MinimumSize = new System.Drawing.Size(555, 248);
            Name = "ctlDoorReaderAssociations";
            Size = new System.Drawing.Size(1524, 372);
            ((System.ComponentModel.ISupportInitialize)(bindingSourceDoor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlOutside)).EndInit();
            layoutControlOutside.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(m_cboOutsideArmMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(bindingSourceSideAssociation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_cboOutsideReader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutGroupOutside)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemOutsideReader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemOutsideArmMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_cboInsideArmMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlInside)).EndInit();
            layoutControlInside.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(m_cboInsideReader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutGroupInside)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemInsideReader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemInsideArmMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkEnableTongueInput.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(panelInside)).EndInit();
            panelInside.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(chkEnableReedInput.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemReedInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemTongueInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemOutside)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemInside)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_editInsideLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_editInsideArea.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemInsideLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemInsideArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_editOutsideLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_editOutsideArea.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemOutsideLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutItemOutsideArea)).EndInit();
            ResumeLayout(false);
        }
        #endregion

        class ReaderSide
        {
            // determines if the reader and arming mode controls are enabled
            bool m_readerEnabled;
            
            internal bool ReaderEnabled { get => m_readerEnabled; private set => m_readerEnabled = value; }

            internal IRHyperlinkEdit Area
            {
                get => m_area;
                set => m_area = value;
            }
            IRHyperlinkEdit m_area;

            internal DevExpress.XtraEditors.ImageComboBoxEdit Reader
            {
                get => m_reader;
                set => m_reader = value;
            }
            DevExpress.XtraEditors.ImageComboBoxEdit m_reader;

            internal DevExpress.XtraEditors.ImageComboBoxEdit ArmMode
            {
                get => m_armMode;
                set => m_armMode = value;
            }
            DevExpress.XtraEditors.ImageComboBoxEdit m_armMode;
            
            /// <summary>
            /// enables or disables the inside/outside reader depending on the door credential mode
            /// </summary>
            public void ApplyCredentialMode(IXLAVO.Integriti.DbObjects.CredentialModes cm, bool pinOnly = false)
            {
                bool b_enabled = false;
                switch (cm)
                {
                    case IXLAVO.Integriti.DbObjects.CredentialModes.Disabled:
                        break;
                    case IXLAVO.Integriti.DbObjects.CredentialModes.ReadOnly:
                        b_enabled = true;
                        break;
                    case IXLAVO.Integriti.DbObjects.CredentialModes.ReadOrLocalKeypad:
                    case IXLAVO.Integriti.DbObjects.CredentialModes.TwoFormsOfAccess:
                    case IXLAVO.Integriti.DbObjects.CredentialModes.ReadOrRemoteKeypad:
                        b_enabled = true;
                        break;
                    case IXLAVO.Integriti.DbObjects.CredentialModes.AccessibleDevice:
                        break;
                    case IXLAVO.Integriti.DbObjects.CredentialModes.ReadOrDynamicREX:
                        if (!pinOnly)
                            b_enabled = true;
                        break;
                }
                Reader.Enabled = b_enabled;
                ArmMode.Enabled = b_enabled;
                ReaderEnabled = b_enabled;
            }
        }


        IXLAVO.Integriti.DbObjects.Door m_door;
        IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation m_association;
        System.ComponentModel.IContainer components;

        ReaderSide m_outside = new ReaderSide();
        ReaderSide m_inside = new ReaderSide();

        DevExpress.XtraEditors.ImageComboBoxEdit m_cboOutsideReader;
        IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editOutsideArea;
        DevExpress.XtraEditors.ImageComboBoxEdit m_cboInsideReader;

        IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editInsideArea;
        IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editOutsideLocation;

        DevExpress.XtraEditors.ImageComboBoxEdit m_cboOutsideArmMode;
        DevExpress.XtraEditors.ImageComboBoxEdit m_cboInsideArmMode;

        System.Collections.Generic.List<IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderNumber> m_freeReaders 
            = new System.Collections.Generic.List<IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderNumber>();
        System.Windows.Forms.BindingSource bindingSourceSideAssociation;

        System.Windows.Forms.BindingSource bindingSourceDoor;

        DevExpress.XtraEditors.CheckEdit chkEnableTongueInput;
        DevExpress.XtraEditors.CheckEdit chkEnableReedInput;

        IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editInsideLocation;
        DevExpress.XtraLayout.LayoutControl layoutControl1;
        DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        DevExpress.XtraLayout.LayoutControlItem layoutItemReedInput;
        DevExpress.XtraLayout.LayoutControlItem layoutItemTongueInput;
        DevExpress.XtraLayout.LayoutControl layoutControlOutside;
        DevExpress.XtraLayout.LayoutControlGroup layoutGroupOutside;
        DevExpress.XtraLayout.LayoutControlItem layoutItemOutsideReader;
        DevExpress.XtraLayout.LayoutControlItem layoutItemOutsideArmMode;
        DevExpress.XtraLayout.LayoutControlItem layoutItemOutsideLocation;
        DevExpress.XtraLayout.LayoutControlItem layoutItemOutsideArea;
        DevExpress.XtraLayout.LayoutControlItem layoutItemOutside;
        DevExpress.XtraLayout.LayoutControl layoutControlInside;
        DevExpress.XtraLayout.LayoutControlGroup layoutGroupInside;
        DevExpress.XtraLayout.LayoutControlItem layoutItemInsideReader;
        DevExpress.XtraLayout.LayoutControlItem layoutItemInsideArmMode;
        DevExpress.XtraLayout.LayoutControlItem layoutItemInsideLocation;
        DevExpress.XtraLayout.LayoutControlItem layoutItemInsideArea;
        DevExpress.XtraEditors.PanelControl panelInside;
        DevExpress.XtraLayout.LayoutControlItem layoutItemInside;

        internal void ApplyDoorType(IXLAVO.Integriti.DbObjects.DoorType doorType, IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderLock readerLock)
        {
            if (doorType == null)
            {
                m_outside.ApplyCredentialMode(IXLAVO.Integriti.DbObjects.CredentialModes.Disabled);
                m_inside.ApplyCredentialMode(IXLAVO.Integriti.DbObjects.CredentialModes.Disabled);
                return;
            }


            bool insideOverride = doorType.EntryAcceptPinCredential
                && !doorType.EntryAcceptCardCredential
                && !doorType.EntryAcceptEyeBiometricCredential
                && !doorType.EntryAcceptFaceBiometricCredential
                && !doorType.EntryAcceptHandBiometricCredential
                && !doorType.EntryAcceptLicensePlateCredential;

            bool outsideOverride = doorType.ExitAcceptPinCredential
                && !doorType.ExitAcceptCardCredential
                && !doorType.ExitAcceptEyeBiometricCredential
                && !doorType.ExitAcceptFaceBiometricCredential
                && !doorType.ExitAcceptHandBiometricCredential
                && !doorType.ExitAcceptLicensePlateCredential;

            m_outside.ApplyCredentialMode(doorType.EntryCredentialMode, insideOverride);
            m_inside.ApplyCredentialMode(doorType.ExitCredentialMode, outsideOverride);

            // if this is a new door, set the readers and their card format
            if (m_door.IsNew())
            {
                AssignDefaultReaders(readerLock);
                ApplySiteCardFormat();
            }
        }
        /// <summary>
        /// sets the card format of the assigned readers to the site's card format
        /// </summary>
        private void ApplySiteCardFormat()
        {
            var man = m_association.Module as IXLAVO.Integriti.DbObjects.IDoorAccessModule;
            var cf = ClientContext.ClientSession.GetSiteDefaults(m_door.Site.ID).CardFormat;
            if (cf == null || man == null)
                return;
            
            if (m_association.OutsideReader != IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderNumber.None)
                man.Readers[(int)m_association.OutsideReader - 1].CardFormat = (IXLAVO.Integriti.DbObjects.CardFormat)cf;
            if (m_association.InsideReader != IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderNumber.None)
                man.Readers[(int)m_association.InsideReader - 1].CardFormat = (IXLAVO.Integriti.DbObjects.CardFormat)cf; 
        }

        internal void RefreshBindings()
        {
            bindingSourceSideAssociation.ResetBindings(false);
        }
        void AssignDefaultReaders(IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderLock readerLock)
        {
            try
            {
                if (!m_outside.ReaderEnabled)
                    m_association.OutsideReader = IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderNumber.None;

                if (!m_inside.ReaderEnabled)
                    m_association.InsideReader = IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderNumber.None;

                if (readerLock == IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderLock.None
                    || m_freeReaders.Count == 0)
                    return;

                IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderNumber rn = IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderNumber.None;
                foreach (IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderNumber i in m_freeReaders)
                {
                    if ((int)i == (int)readerLock)
                        rn = i;
                }
                if (rn == IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderNumber.None)
                    rn = m_freeReaders[0];

                if (m_outside.ReaderEnabled)
                    m_association.OutsideReader = rn;
                else if (m_inside.ReaderEnabled)
                    m_association.InsideReader = rn;
                return;
            }
            catch (Exception) { return; }
            finally
            {
                bindingSourceSideAssociation.ResetBindings(false);
            }
        }
        public object DoorSource
        {
            get
            {
                return bindingSourceDoor.DataSource;
            }
            set
            {
                bindingSourceDoor.DataSource = value;
                m_door = value as IXLAVO.Integriti.DbObjects.Door;
            }
        }
        public object ReaderAssociationSource
        {
            get
            {
                return bindingSourceSideAssociation.DataSource;
            }
            set
            {
                bindingSourceSideAssociation.DataSource = value;
                m_association = value as IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation;
            }
        }

        internal void LoadReaderChoices(IXLAVO.Integriti.DbObjects.IDoorAccessModule module)
        {
            m_cboInsideReader.Properties.Items.Clear();
            m_cboOutsideReader.Properties.Items.Clear();

            System.Array enumValues = Enum.GetValues(typeof(IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderNumber));
            var ki = module.Readers;
            var le = module.Doors;
            for (var i = 0; i < Math.Min(enumValues.Length, ki.Count + 1); i++)
            {
                var readerNumber = (IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderNumber)enumValues.GetValue(i);
                var sb = new System.Text.StringBuilder();
                sb.Append(EnumDescriptionTypeConverter.GetEnumDescription(readerNumber));
                if (readerNumber != IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderNumber.None)
                {
                    var reader = ki[i - 1];
                    sb.AppendFormat(" {0}", EnumDescriptionTypeConverter.GetEnumDescription(reader.ReaderType));
                    sb.AppendFormat(" {0}", reader.UIIdentifier());

                    var isavailable = false;
                    var readerSide = IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.GetLockFromReaderLocation(reader.Location);
                    if (readerSide != IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderLock.None)
                    {
                        if (le[(int)readerSide - 1] != null
                             && (m_door == null || !le[(int)readerSide - 1].ID.Equals(m_door.ID)))
                        {
                            isavailable = true;
                            if (IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.IsLocationInside(reader.Location))
                                sb.Append(TS.TranslateFS(" Inside {0}", le[(int)readerSide - 1].Name));
                            else
                                sb.Append(TS.TranslateFS(" Outside {0}", le[(int)readerSide - 1].Name));
                        }
                    }
                    // readers not used by another door may be assigned by default
                    if (!isavailable)
                    {
                        m_freeReaders.Add(readerNumber);
                    }
                }
                m_cboOutsideReader.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(sb.ToString(), readerNumber));
                m_cboInsideReader.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(sb.ToString(), readerNumber));
            }
            if (m_cboOutsideReader.SelectedItem == null)
                m_association.OutsideReader = IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderNumber.None;
            if (m_cboInsideReader.SelectedItem == null)
                m_association.InsideReader = IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ReaderNumber.None;
        }

        void PanelControl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DrawDoorIcon(sender, e);
        }
        public static void DrawDoorIcon(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            var matrix= new System.Drawing.Imaging.ColorMatrix();
            matrix.Matrix33 = 0.5f;
            var imageAttributes = new System.Drawing.Imaging.ImageAttributes();
            imageAttributes.SetColorMatrix(matrix);
            Control panel1 = (DevExpress.XtraEditors.PanelControl)sender;
            var panelWidth = panel1.Width;
            var panelHeight = panel1.Height;
            var image = ImageResources.DBEdit_Door_PlanView_TopDown_35x32;
            int imageWidth = 35;
            int imageHeight = 32;
            float scaleX = e.Graphics.DpiX / 96f;
            float scaleY = e.Graphics.DpiY / 96f;
            var topLeft = new System.Drawing.Point(0, panelHeight / 2 - (int)(imageHeight / 2d * scaleY));
            var matrixRect = new System.Drawing.Rectangle(topLeft.X, topLeft.Y, (int)(scaleX * imageWidth), (int)(scaleY * imageHeight));
            var openRect = new System.Drawing.Rectangle(6, 2, panelWidth - 9, panelHeight - 4);

            using (var penStroke = new System.Drawing.Pen(System.Drawing.Color.FromArgb(100, System.Drawing.Color.Black), 2f))
            {
                var p0 = new System.Drawing.Point(openRect.Left, topLeft.Y);
                var p1 = new System.Drawing.Point(openRect.Left, openRect.Top);
                var p2 = new System.Drawing.Point(openRect.Right, openRect.Top);
                var p3 = new System.Drawing.Point(openRect.Right, openRect.Bottom);
                var p4 = new System.Drawing.Point(openRect.Left, openRect.Bottom);
                var p5 = new System.Drawing.Point(openRect.Left, topLeft.Y + matrixRect.Height);
                var doorFramePoints = new[] { p0, p1, p2, p3, p4, p5 };

                var doorFramePointTypes = new byte[doorFramePoints.Length];
                for(int i = 0; i < doorFramePointTypes.Length; i++)
                    doorFramePointTypes[i] = (byte)System.Drawing.Drawing2D.PathPointType.Line;
                doorFramePointTypes[0] = (byte)System.Drawing.Drawing2D.PathPointType.Start;

                e.Graphics.DrawPath(penStroke, new System.Drawing.Drawing2D.GraphicsPath(doorFramePoints, doorFramePointTypes));
                e.Graphics.DrawImage(image, matrixRect, 0, 0, image.Width, image.Height, System.Drawing.GraphicsUnit.Pixel, imageAttributes);
            }
        }

        void HTMLEditInsideArea_EditValueChanged(object sender, EventArgs e)
        {
            var edit = sender as DevExpress.XtraEditors.BaseEdit;
            if(edit == null || m_door == null) return;

            string originalValue = m_door.Configuration.InsideArea != null ? m_door.Configuration.InsideArea.ToString() : "";
            string currentValue = edit.Text ?? "";
            if(originalValue.Equals(currentValue))
                return;                                                                                             //the text is identical

            if (m_door.Name.Equals(IXLAVO.Integriti.DbObjects.EntityManager.GetDefaultName(m_door.ID))
                || m_door.Name.Equals(originalValue))                                                               //the name is the default or the old area text
                m_door.Name = currentValue;                                                                         //so change the name          
        }

        private void ReaderButton_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind != DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
                return;

            var isOutside = (object)sender == m_cboOutsideReader; // if ctl==top left reader ctl its outside
            var ctlGroup = isOutside ? m_outside : m_inside;     // ctl group = outside : inside
            var part = m_association.Module as IXLAVO.Integriti.DbObjects.IDoorAccessModule;
            var readerId = System.Convert.ToInt32(ctlGroup.Reader.EditValue) - 1;

            if (part == null || readerId < 0)
                return;

            var armingMode = (IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ArmingMode)ctlGroup.ArmMode.EditValue;

            var model = new ReaderEditModel(m_association.Module)
            {
                TheReader = (IXLAVO.Integriti.DbObjects.Reader)(part.Readers[readerId].Clone()),
            };
            model.TheReader.RdrArmingMode = IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ConvertArmingMode(armingMode, isOutside);

            IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ArmingMode armingMode2;
            while (true)//reader edit form/ warn if select wrong dropdown type
            {
                if (ThingEditDialog.EditThing(model) != System.Windows.Forms.DialogResult.OK)
                    return;   //--the edit was cancelled, so nothing is changed
                if (!IXLAVO.Integriti.SharedTypes.DTO.DoorReaderAssociation.ConvertArmingMode(model.TheReader.RdrArmingMode, isOutside, out armingMode2))
                {
                    if (DialogResult.Cancel != MessageBox.Show(TS.TranslateFS("The selected 'Arm Mode' is not valid for a reader on this side of the door."),
                                                       TS.Translate("Invalid Arm Mode"),
                                                       MessageBoxButtons.RetryCancel,
                                                       MessageBoxIcon.Asterisk))
                        continue;
                    return;
                }
                break;
            }
            if (armingMode != armingMode2 && DialogResult.No ==
                MessageBox.Show(TS.TranslateFS("The selected 'Arm Mode' has changed from '{0}' to '{1}'.\r\n\r\n To change the arm mode choose 'Yes'\r\n To preserve the arm mode (but keep any other changes) choose 'No'",
                EnumDescriptionTypeConverter.GetEnumDescription(armingMode), EnumDescriptionTypeConverter.GetEnumDescription(armingMode2)),
                TS.Translate("Arm Mode Changed"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                armingMode2 = armingMode;

            part.SetReader(readerId, model.TheReader);

            //--update the config to consolidate changes onto the door other readers
            LoadReaderChoices(part);

            //This is not an error. It is meant to re-update the controls to match the altered data of a consolidated reader
            ctlGroup.ArmMode.EditValue = (object)armingMode2;
        }

        [System.ComponentModel.TypeConverter(typeof(IXLAVO.Integriti.DbObjects.DisplayNameExpandableObjectConverter))]
        public class ReaderEditModel
        {
            private IXLAVO.Integriti.DbObjects.Reader m_reader;
            private IXLAVO.Integriti.DbObjects.LANModuleBase m_module;

            public ReaderEditModel(IXLAVO.Integriti.DbObjects.LANModuleBase module)
            {
                m_module = module;
            }

            [IXLAVO.Util.Translation.IRDisplayName("Reader"),
            IXLAVO.Util.Translation.IRCategory("Reader Details"),
            IXLAVO.Integriti.DbObjects.Visibility(IXLAVO.Integriti.DbObjects.VisLevel.Normal | IXLAVO.Integriti.DbObjects.VisLevel.Detailed | IXLAVO.Integriti.DbObjects.VisLevel.Advanced | IXLAVO.Integriti.DbObjects.VisLevel.SuperAdvanced)]
            public IXLAVO.Integriti.DbObjects.Reader TheReader
            {
                get { return m_reader; }
                set { m_reader = value; }
            }
            public IXLAVO.Integriti.DbObjects.LANModuleBase GetModule()
            {
                return m_module;
            }
        }
    }
}
