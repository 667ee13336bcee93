using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.Client.UI.Editing;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Schematics
{
    partial class EditOperatorType
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.m_binding = new System.Windows.Forms.BindingSource(this.components);
            this.popupGalleryTheme = new DevExpress.XtraEditors.PopupGalleryEdit();
            this.hyperlinkSecurityPolicy = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.hypLinkGateKeeperLayout = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.hypLinkSystemDesignerLayout = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.SiteIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editorLayoutSet = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editFeaturePermissions = new SearchablePropertyGrid();
            this.m_editACLEntity = new EntityPermissionsControl();
            this.m_editACLSite = new SitePermissionsControl();
            this.m_editACLEntityType = new TypePermissionsControl();
            this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.ADGroupTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabOperatorPermissions = new DevExpress.XtraLayout.TabbedControlGroup();
            this.pageTypes = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutSitePermissions = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutEntityTypePermissions = new DevExpress.XtraLayout.LayoutControlItem();
            this.pageExtra = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutEntityPermissions = new DevExpress.XtraLayout.LayoutControlItem();
            this.pageFeatures = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutFeaturePermissions = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitter = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForADGroup = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemDefaultSkin = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_binding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupGalleryTheme.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperlinkSecurityPolicy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hypLinkGateKeeperLayout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hypLinkSystemDesignerLayout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editorLayoutSet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADGroupTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabOperatorPermissions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSitePermissions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutEntityTypePermissions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageExtra)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutEntityPermissions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageFeatures)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFeaturePermissions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForADGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDefaultSkin)).BeginInit();
            this.SuspendLayout();
            // 
            // m_layout
            // 
            this.m_layout.AllowCustomization = false;
            this.m_layout.Controls.Add(this.popupGalleryTheme);
            this.m_layout.Controls.Add(this.hyperlinkSecurityPolicy);
            this.m_layout.Controls.Add(this.hypLinkGateKeeperLayout);
            this.m_layout.Controls.Add(this.hypLinkSystemDesignerLayout);
            this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
            this.m_layout.Controls.Add(this.m_editorLayoutSet);
            this.m_layout.Controls.Add(this.m_editFeaturePermissions);
            this.m_layout.Controls.Add(this.m_editACLEntity);
            this.m_layout.Controls.Add(this.m_editACLSite);
            this.m_layout.Controls.Add(this.m_editACLEntityType);
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.ADGroupTextEdit);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Margin = new System.Windows.Forms.Padding(8);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(866, 199, 481, 651);
            this.m_layout.OptionsCustomizationForm.ShowLoadButton = false;
            this.m_layout.OptionsCustomizationForm.ShowSaveButton = false;
            this.m_layout.Root = this.Root;
            this.m_layout.Size = new System.Drawing.Size(3115, 1835);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // m_binding
            // 
            this.m_binding.DataSource = typeof(global::IXLAVO.Integriti.DbObjects.Permissions.OperatorType);
            // 
            // popupGalleryTheme
            // 
            this.popupGalleryTheme.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_binding, "DefaultThemeName", true));
            this.popupGalleryTheme.Location = new System.Drawing.Point(344, 904);
            this.popupGalleryTheme.Margin = new System.Windows.Forms.Padding(8);
            this.popupGalleryTheme.Name = "popupGalleryTheme";
            this.popupGalleryTheme.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupGalleryTheme.Properties.Gallery.AutoSize = DevExpress.XtraBars.Ribbon.GallerySizeMode.Both;
            this.popupGalleryTheme.Properties.Gallery.ItemCheckMode = DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode.None;
            this.popupGalleryTheme.Properties.Gallery.RowCount = 6;
            this.popupGalleryTheme.Properties.Gallery.ShowItemText = true;
            this.popupGalleryTheme.Properties.Gallery.ItemClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.OnDefaultThemeGallery_ItemClick);
            this.popupGalleryTheme.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.popupGalleryTheme.Size = new System.Drawing.Size(621, 48);
            this.popupGalleryTheme.StyleController = this.m_layout;
            this.popupGalleryTheme.TabIndex = 29;
            this.popupGalleryTheme.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnDefaultThemeGallery_EditValueChanging);
            // 
            // hyperlinkSecurityPolicy
            // 
            this.hyperlinkSecurityPolicy.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_binding, "SecurityPolicy", true));
            this.hyperlinkSecurityPolicy.Location = new System.Drawing.Point(29, 788);
            this.hyperlinkSecurityPolicy.Margin = new System.Windows.Forms.Padding(8);
            this.hyperlinkSecurityPolicy.Name = "hyperlinkSecurityPolicy";
            this.hyperlinkSecurityPolicy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.hyperlinkSecurityPolicy.Properties.ReadOnly = false;
            this.hyperlinkSecurityPolicy.Size = new System.Drawing.Size(936, 48);
            this.hyperlinkSecurityPolicy.StyleController = this.m_layout;
            this.hyperlinkSecurityPolicy.TabIndex = 28;
            // 
            // hypLinkGateKeeperLayout
            // 
            this.hypLinkGateKeeperLayout.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_binding, "PreferredLayoutGateKeeper", true));
            this.hypLinkGateKeeperLayout.Location = new System.Drawing.Point(29, 689);
            this.hypLinkGateKeeperLayout.Margin = new System.Windows.Forms.Padding(8);
            this.hypLinkGateKeeperLayout.Name = "hypLinkGateKeeperLayout";
            this.hypLinkGateKeeperLayout.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.hypLinkGateKeeperLayout.Properties.ReadOnly = false;
            this.hypLinkGateKeeperLayout.Size = new System.Drawing.Size(936, 48);
            this.hypLinkGateKeeperLayout.StyleController = this.m_layout;
            this.hypLinkGateKeeperLayout.TabIndex = 25;
            this.hypLinkGateKeeperLayout.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnHyperlink_ButtonPressed);
            // 
            // hypLinkSystemDesignerLayout
            // 
            this.hypLinkSystemDesignerLayout.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_binding, "PreferredLayoutSystemDesigner", true));
            this.hypLinkSystemDesignerLayout.Location = new System.Drawing.Point(29, 590);
            this.hypLinkSystemDesignerLayout.Margin = new System.Windows.Forms.Padding(8);
            this.hypLinkSystemDesignerLayout.Name = "hypLinkSystemDesignerLayout";
            this.hypLinkSystemDesignerLayout.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.hypLinkSystemDesignerLayout.Properties.ReadOnly = false;
            this.hypLinkSystemDesignerLayout.Size = new System.Drawing.Size(936, 48);
            this.hypLinkSystemDesignerLayout.StyleController = this.m_layout;
            this.hypLinkSystemDesignerLayout.TabIndex = 24;
            this.hypLinkSystemDesignerLayout.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnHyperlink_ButtonPressed);
            // 
            // SiteIRHyperlinkEdit
            // 
            this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_binding, "Site", true));
            this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(29, 71);
            this.SiteIRHyperlinkEdit.Margin = new System.Windows.Forms.Padding(8);
            this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.SiteIRHyperlinkEdit.Properties.ReadOnly = false;
            this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(936, 48);
            this.SiteIRHyperlinkEdit.StyleController = this.m_layout;
            this.SiteIRHyperlinkEdit.TabIndex = 23;
            // 
            // m_editorLayoutSet
            // 
            this.m_editorLayoutSet.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_binding, "EditorSet", true));
            this.m_editorLayoutSet.Location = new System.Drawing.Point(29, 491);
            this.m_editorLayoutSet.Margin = new System.Windows.Forms.Padding(8);
            this.m_editorLayoutSet.Name = "m_editorLayoutSet";
            this.m_editorLayoutSet.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.m_editorLayoutSet.Properties.ReadOnly = false;
            this.m_editorLayoutSet.Size = new System.Drawing.Size(936, 48);
            this.m_editorLayoutSet.StyleController = this.m_layout;
            this.m_editorLayoutSet.TabIndex = 22;
            // 
            // m_editFeaturePermissions
            // 
            this.m_editFeaturePermissions.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.ReadOnly;
            this.m_editFeaturePermissions.EnableContextMenu = false;
            this.m_editFeaturePermissions.Location = new System.Drawing.Point(1007, 94);
            this.m_editFeaturePermissions.Margin = new System.Windows.Forms.Padding(8, 10, 8, 10);
            this.m_editFeaturePermissions.MultiSelectEditMode = false;
            this.m_editFeaturePermissions.Name = "m_editFeaturePermissions";
            this.m_editFeaturePermissions.ShowRootCategories = true;
            this.m_editFeaturePermissions.Size = new System.Drawing.Size(2072, 1704);
            this.m_editFeaturePermissions.TabIndex = 21;
            // 
            // m_editACLEntity
            // 
            this.m_editACLEntity.Location = new System.Drawing.Point(1007, 94);
            this.m_editACLEntity.Margin = new System.Windows.Forms.Padding(8, 10, 8, 10);
            this.m_editACLEntity.Name = "m_editACLEntity";
            this.m_editACLEntity.Size = new System.Drawing.Size(2072, 1704);
            this.m_editACLEntity.TabIndex = 20;
            // 
            // m_editACLSite
            // 
            this.m_editACLSite.Location = new System.Drawing.Point(1007, 135);
            this.m_editACLSite.Margin = new System.Windows.Forms.Padding(8, 10, 8, 10);
            this.m_editACLSite.Name = "m_editACLSite";
            this.m_editACLSite.Size = new System.Drawing.Size(2072, 396);
            this.m_editACLSite.TabIndex = 19;
            this.m_editACLSite.SiteAclChanged += new System.EventHandler<SiteAclEventArgs>(this.OnSiteApplications_SelectedItemsChanged);
            // 
            // m_editACLEntityType
            // 
            this.m_editACLEntityType.Location = new System.Drawing.Point(1007, 607);
            this.m_editACLEntityType.Margin = new System.Windows.Forms.Padding(8, 10, 8, 10);
            this.m_editACLEntityType.Name = "m_editACLEntityType";
            this.m_editACLEntityType.Size = new System.Drawing.Size(2072, 1191);
            this.m_editACLEntityType.TabIndex = 18;
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_binding, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(29, 293);
            this.m_editActor.Margin = new System.Windows.Forms.Padding(8);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(936, 48);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 17;
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_binding, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(495, 392);
            this.m_editDateModified.Margin = new System.Windows.Forms.Padding(8);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(470, 48);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 16;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_binding, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(29, 392);
            this.m_editDateCreated.Margin = new System.Windows.Forms.Padding(8);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(456, 48);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 15;
            // 
            // m_editNotes
            // 
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_binding, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(29, 1003);
            this.m_editNotes.Margin = new System.Windows.Forms.Padding(8);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(936, 802);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 2;
            // 
            // m_editName
            // 
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_binding, "Name", true));
            this.m_editName.Location = new System.Drawing.Point(29, 170);
            this.m_editName.Margin = new System.Windows.Forms.Padding(8);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F);
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(936, 72);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 1;
            // 
            // ADGroupTextEdit
            // 
            this.ADGroupTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_binding, "ADGroup", true));
            this.ADGroupTextEdit.Location = new System.Drawing.Point(344, 846);
            this.ADGroupTextEdit.Margin = new System.Windows.Forms.Padding(8);
            this.ADGroupTextEdit.Name = "ADGroupTextEdit";
            this.ADGroupTextEdit.Size = new System.Drawing.Size(621, 48);
            this.ADGroupTextEdit.StyleController = this.m_layout;
            this.ADGroupTextEdit.TabIndex = 26;
            // 
            // Root
            // 
            this.Root.CustomizationFormText = IXLAVO.Util.TS.Translate("Main Layout Group");
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutNotes,
            this.layoutName,
            this.layoutActor,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.tabOperatorPermissions,
            this.splitter,
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.ItemForADGroup,
            this.layoutControlItem6,
            this.layoutItemDefaultSkin});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(3115, 1835);
            this.Root.Text = IXLAVO.Util.TS.Translate("Main Layout Group");
            this.Root.TextVisible = false;
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = IXLAVO.Util.TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 932);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(946, 853);
            this.layoutNotes.Text = IXLAVO.Util.TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(285, 33);
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = IXLAVO.Util.TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 99);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(946, 123);
            this.layoutName.Text = IXLAVO.Util.TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(285, 33);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 222);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(946, 99);
            this.layoutActor.Text = IXLAVO.Util.TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(285, 33);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 321);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(466, 99);
            this.layoutDateCreated.Text = IXLAVO.Util.TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(285, 33);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(466, 321);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(480, 99);
            this.layoutDateModified.Text = IXLAVO.Util.TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(285, 33);
            // 
            // tabOperatorPermissions
            // 
            this.tabOperatorPermissions.CustomizationFormText = IXLAVO.Util.TS.Translate("tabOperatorPermissions");
            this.tabOperatorPermissions.Location = new System.Drawing.Point(971, 0);
            this.tabOperatorPermissions.Name = "tabOperatorPermissions";
            this.tabOperatorPermissions.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tabOperatorPermissions.SelectedTabPage = this.pageTypes;
            this.tabOperatorPermissions.Size = new System.Drawing.Size(2096, 1785);
            this.tabOperatorPermissions.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.pageTypes,
            this.pageExtra,
            this.pageFeatures});
            // 
            // pageTypes
            // 
            this.pageTypes.CustomizationFormText = IXLAVO.Util.TS.Translate("Type Permissions");
            this.pageTypes.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.pageTypes.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterItem1,
            this.layoutSitePermissions,
            this.layoutEntityTypePermissions});
            this.pageTypes.Location = new System.Drawing.Point(0, 0);
            this.pageTypes.Name = "pageTypes";
            this.pageTypes.Size = new System.Drawing.Size(2082, 1714);
            this.pageTypes.Text = IXLAVO.Util.TS.Translate("Type Permissions");
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = IXLAVO.Util.TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(0, 447);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(2082, 25);
            // 
            // layoutSitePermissions
            // 
            this.layoutSitePermissions.Control = this.m_editACLSite;
            this.layoutSitePermissions.CustomizationFormText = IXLAVO.Util.TS.Translate("Site Permissions");
            this.layoutSitePermissions.Location = new System.Drawing.Point(0, 0);
            this.layoutSitePermissions.Name = "layoutSitePermissions";
            this.layoutSitePermissions.Size = new System.Drawing.Size(2082, 447);
            this.layoutSitePermissions.Text = IXLAVO.Util.TS.Translate("Site Permissions");
            this.layoutSitePermissions.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutSitePermissions.TextSize = new System.Drawing.Size(285, 33);
            // 
            // layoutEntityTypePermissions
            // 
            this.layoutEntityTypePermissions.Control = this.m_editACLEntityType;
            this.layoutEntityTypePermissions.CustomizationFormText = IXLAVO.Util.TS.Translate("Entity Type Permissions");
            this.layoutEntityTypePermissions.Location = new System.Drawing.Point(0, 472);
            this.layoutEntityTypePermissions.Name = "layoutEntityTypePermissions";
            this.layoutEntityTypePermissions.Size = new System.Drawing.Size(2082, 1242);
            this.layoutEntityTypePermissions.Text = IXLAVO.Util.TS.Translate("Entity Type Permissions");
            this.layoutEntityTypePermissions.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutEntityTypePermissions.TextSize = new System.Drawing.Size(285, 33);
            // 
            // pageExtra
            // 
            this.pageExtra.CustomizationFormText = IXLAVO.Util.TS.Translate("Extra Permissions");
            this.pageExtra.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutEntityPermissions});
            this.pageExtra.Location = new System.Drawing.Point(0, 0);
            this.pageExtra.Name = "pageExtra";
            this.pageExtra.Size = new System.Drawing.Size(2082, 1714);
            this.pageExtra.Text = IXLAVO.Util.TS.Translate("Extra Permissions");
            // 
            // layoutEntityPermissions
            // 
            this.layoutEntityPermissions.Control = this.m_editACLEntity;
            this.layoutEntityPermissions.CustomizationFormText = IXLAVO.Util.TS.Translate("Entity Permissions");
            this.layoutEntityPermissions.Location = new System.Drawing.Point(0, 0);
            this.layoutEntityPermissions.Name = "layoutEntityPermissions";
            this.layoutEntityPermissions.Size = new System.Drawing.Size(2082, 1714);
            this.layoutEntityPermissions.Text = IXLAVO.Util.TS.Translate("Entity Permissions");
            this.layoutEntityPermissions.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutEntityPermissions.TextSize = new System.Drawing.Size(0, 0);
            this.layoutEntityPermissions.TextVisible = false;
            // 
            // pageFeatures
            // 
            this.pageFeatures.CustomizationFormText = IXLAVO.Util.TS.Translate("Features");
            this.pageFeatures.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutFeaturePermissions});
            this.pageFeatures.Location = new System.Drawing.Point(0, 0);
            this.pageFeatures.Name = "pageFeatures";
            this.pageFeatures.Size = new System.Drawing.Size(2082, 1714);
            this.pageFeatures.Text = IXLAVO.Util.TS.Translate("Features");
            // 
            // layoutFeaturePermissions
            // 
            this.layoutFeaturePermissions.Control = this.m_editFeaturePermissions;
            this.layoutFeaturePermissions.CustomizationFormText = IXLAVO.Util.TS.Translate("Feature Permissions");
            this.layoutFeaturePermissions.Location = new System.Drawing.Point(0, 0);
            this.layoutFeaturePermissions.Name = "layoutFeaturePermissions";
            this.layoutFeaturePermissions.Size = new System.Drawing.Size(2082, 1714);
            this.layoutFeaturePermissions.Text = IXLAVO.Util.TS.Translate("Feature Permissions");
            this.layoutFeaturePermissions.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutFeaturePermissions.TextSize = new System.Drawing.Size(0, 0);
            this.layoutFeaturePermissions.TextVisible = false;
            // 
            // splitter
            // 
            this.splitter.AllowHotTrack = true;
            this.splitter.CustomizationFormText = IXLAVO.Util.TS.Translate("Splitter");
            this.splitter.Location = new System.Drawing.Point(946, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(25, 1785);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.m_editorLayoutSet;
            this.layoutControlItem1.CustomizationFormText = IXLAVO.Util.TS.Translate("Editor Layout Set");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 420);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(946, 99);
            this.layoutControlItem1.Text = IXLAVO.Util.TS.Translate("Editor Layout Set");
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(285, 33);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.SiteIRHyperlinkEdit;
            this.layoutControlItem2.CustomizationFormText = IXLAVO.Util.TS.Translate("Site");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(946, 99);
            this.layoutControlItem2.Text = IXLAVO.Util.TS.Translate("Site");
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(285, 33);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.hypLinkSystemDesignerLayout;
            this.layoutControlItem3.CustomizationFormText = IXLAVO.Util.TS.Translate("System Designer Layout");
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 519);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(946, 99);
            this.layoutControlItem3.Text = IXLAVO.Util.TS.Translate("System Designer Layout");
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(285, 33);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.hypLinkGateKeeperLayout;
            this.layoutControlItem4.CustomizationFormText = IXLAVO.Util.TS.Translate("Gate Keeper Layout");
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 618);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(946, 99);
            this.layoutControlItem4.Text = IXLAVO.Util.TS.Translate("Gate Keeper Layout");
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(285, 33);
            // 
            // ItemForADGroup
            // 
            this.ItemForADGroup.Control = this.ADGroupTextEdit;
            this.ItemForADGroup.CustomizationFormText = IXLAVO.Util.TS.Translate("Active Directory Group");
            this.ItemForADGroup.Location = new System.Drawing.Point(0, 816);
            this.ItemForADGroup.Name = "ItemForADGroup";
            this.ItemForADGroup.Size = new System.Drawing.Size(946, 58);
            this.ItemForADGroup.Text = IXLAVO.Util.TS.Translate("Active Directory Group");
            this.ItemForADGroup.TextSize = new System.Drawing.Size(285, 33);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.hyperlinkSecurityPolicy;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 717);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(946, 99);
            this.layoutControlItem6.Text = IXLAVO.Util.TS.Translate("Security Policy");
            this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(285, 33);
            // 
            // layoutItemDefaultSkin
            // 
            this.layoutItemDefaultSkin.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutItemDefaultSkin.Control = this.popupGalleryTheme;
            this.layoutItemDefaultSkin.Location = new System.Drawing.Point(0, 874);
            this.layoutItemDefaultSkin.Name = "layoutItemDefaultSkin";
            this.layoutItemDefaultSkin.Size = new System.Drawing.Size(946, 58);
            this.layoutItemDefaultSkin.Text = IXLAVO.Util.TS.Translate("Default Theme");
            this.layoutItemDefaultSkin.TextSize = new System.Drawing.Size(285, 33);
            // 
            // EditOperatorType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(15F, 33F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Margin = new System.Windows.Forms.Padding(8);
            this.Name = "EditOperatorType";
            this.Size = new System.Drawing.Size(3115, 1835);
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_binding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupGalleryTheme.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperlinkSecurityPolicy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hypLinkGateKeeperLayout.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hypLinkSystemDesignerLayout.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editorLayoutSet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADGroupTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabOperatorPermissions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSitePermissions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutEntityTypePermissions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageExtra)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutEntityPermissions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageFeatures)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFeaturePermissions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForADGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemDefaultSkin)).EndInit();
            this.ResumeLayout(false);

        }
        private IRDataLayoutControl m_layout;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.MemoEdit m_editNotes;
        private System.Windows.Forms.BindingSource m_binding;
        private LayoutControlItem layoutNotes;
        private SplitterItem splitter;
        private TextEdit m_editName;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        private DevExpress.XtraLayout.LayoutControlItem layoutName;
        private SitePermissionsControl m_editACLSite;
        private TypePermissionsControl m_editACLEntityType;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private DateEdit m_editDateCreated;
        private DateEdit m_editDateModified;
        private LayoutControlItem layoutDateCreated;
        private LayoutControlItem layoutDateModified;
        private TabbedControlGroup tabOperatorPermissions;
        private LayoutControlGroup pageTypes;
        private EntityPermissionsControl m_editACLEntity;
        private LayoutControlItem layoutSitePermissions;
        private LayoutControlItem layoutEntityTypePermissions;
        private LayoutControlGroup pageExtra;
        private LayoutControlItem layoutEntityPermissions;
        private SearchablePropertyGrid m_editFeaturePermissions;
        private LayoutControlGroup pageFeatures;
        private LayoutControlItem layoutFeaturePermissions;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit SiteIRHyperlinkEdit;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editorLayoutSet;
        private SplitterItem splitterItem1;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit hypLinkSystemDesignerLayout;
        private LayoutControlItem layoutControlItem3;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit hypLinkGateKeeperLayout;
        private LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.TextEdit ADGroupTextEdit;
        private LayoutControlItem ItemForADGroup;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit hyperlinkSecurityPolicy;
        private LayoutControlItem layoutControlItem6;
        private PopupGalleryEdit popupGalleryTheme;
        private LayoutControlItem layoutItemDefaultSkin;
    }
}
