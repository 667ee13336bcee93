namespace App.Schematics
{
    partial class CommunicationServiceEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.pnlServiceDataEditorPlaceholder = new DevExpress.XtraEditors.PanelControl();
            this.ctlEditCommunicationSettings1 = new CommunicationSettingsEditor();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemCommHandler = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemServiceData = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            this.cboRunMode = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.taskBindingSource = new System.Windows.Forms.BindingSource( this.components );
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.SiteHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.cboEditServer = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.layoutItemName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemRunMode = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemServer = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlServiceDataEditorPlaceholder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCommHandler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemServiceData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboRunMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboEditServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRunMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemServer)).BeginInit();
            this.SuspendLayout();
            // 
            // m_layout
            // 
            this.m_layout.AllowCustomization = false;
            this.m_layout.Controls.Add( this.pnlServiceDataEditorPlaceholder );
            this.m_layout.Controls.Add( this.cboRunMode );
            this.m_layout.Controls.Add( this.m_editDateModified );
            this.m_layout.Controls.Add( this.m_editDateCreated );
            this.m_layout.Controls.Add( this.m_editActor );
            this.m_layout.Controls.Add( this.SiteHyperlinkEdit );
            this.m_layout.Controls.Add( this.ctlEditCommunicationSettings1 );
            this.m_layout.Controls.Add( this.memoEdit1 );
            this.m_layout.Controls.Add( this.txtName );
            this.m_layout.Controls.Add( this.cboEditServer );
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point( 0, 0 );
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle( 849, 237, 317, 503 );
            this.m_layout.OptionsView.UseParentAutoScaleFactor = true;
            this.m_layout.Root = this.Root;
            this.m_layout.Size = new System.Drawing.Size( 1197, 616 );
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = IXLAVO.Util.TS.Translate( "irDataLayoutControl1" );
            // 
            // pnlServiceDataEditorPlaceholder
            // 
            this.pnlServiceDataEditorPlaceholder.Location = new System.Drawing.Point( 398, 503 );
            this.pnlServiceDataEditorPlaceholder.Name = "pnlServiceDataEditorPlaceholder";
            this.pnlServiceDataEditorPlaceholder.Size = new System.Drawing.Size( 781, 95 );
            this.pnlServiceDataEditorPlaceholder.TabIndex = 13;
            // 
            // ctlEditCommunicationSettings1
            // 
            this.ctlEditCommunicationSettings1.DataBindings.Add( new System.Windows.Forms.Binding( "DataSource", this.taskBindingSource, "XmlSenderSettings", true ) );
            this.ctlEditCommunicationSettings1.Location = new System.Drawing.Point( 395, 31 );
            this.ctlEditCommunicationSettings1.Name = "ctlEditCommunicationSettings1";
            this.ctlEditCommunicationSettings1.Size = new System.Drawing.Size( 787, 455 );
            this.ctlEditCommunicationSettings1.TabIndex = 6;
            this.ctlEditCommunicationSettings1.EditorTypeChanged += new System.EventHandler<EditorTypeChangedEventArgs>(this.LoadServiceDataEditorTypeFromCommHandler);
            // 
            // Root
            // 
            this.Root.CustomizationFormText = IXLAVO.Util.TS.Translate( "layoutControlGroup1" );
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.Items.AddRange( new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup3} );
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size( 1197, 616 );
            this.Root.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.CustomizationFormText = IXLAVO.Util.TS.Translate( "layoutControlGroup2" );
            this.layoutControlGroup2.Items.AddRange( new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemName,
            this.layoutItemNotes,
            this.splitterItem1,
            this.layoutItemSite,
            this.layoutActor,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.layoutItemRunMode,
            this.layoutItemServer} );
            this.layoutControlGroup2.Location = new System.Drawing.Point( 0, 0 );
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding( 0, 0, 0, 0 );
            this.layoutControlGroup2.Size = new System.Drawing.Size( 380, 596 );
            this.layoutControlGroup2.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = IXLAVO.Util.TS.Translate( "splitterItem1" );
            this.splitterItem1.Location = new System.Drawing.Point( 364, 0 );
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size( 10, 590 );
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.CustomizationFormText = IXLAVO.Util.TS.Translate( "layoutControlGroup3" );
            this.layoutControlGroup3.Items.AddRange( new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemCommHandler,
            this.layoutItemServiceData,
            this.splitterItem2} );
            this.layoutControlGroup3.Location = new System.Drawing.Point( 380, 0 );
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding( 0, 0, 0, 0 );
            this.layoutControlGroup3.Size = new System.Drawing.Size( 797, 596 );
            this.layoutControlGroup3.TextVisible = false;
            // 
            // layoutItemCommHandler
            // 
            this.layoutItemCommHandler.Control = this.ctlEditCommunicationSettings1;
            this.layoutItemCommHandler.CustomizationFormText = IXLAVO.Util.TS.Translate( "layoutControlItem3" );
            this.layoutItemCommHandler.Location = new System.Drawing.Point( 0, 0 );
            this.layoutItemCommHandler.Name = "layoutControlItem3";
            this.layoutItemCommHandler.Size = new System.Drawing.Size( 791, 475 );
            this.layoutItemCommHandler.Text = IXLAVO.Util.TS.Translate( "Handler Settings" );
            this.layoutItemCommHandler.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemCommHandler.TextSize = new System.Drawing.Size( 81, 13 );
            // 
            // layoutItemServiceData
            // 
            this.layoutItemServiceData.Control = this.pnlServiceDataEditorPlaceholder;
            this.layoutItemServiceData.Location = new System.Drawing.Point( 0, 485 );
            this.layoutItemServiceData.MinSize = new System.Drawing.Size( 5, 5 );
            this.layoutItemServiceData.Name = "layoutItemServiceData";
            this.layoutItemServiceData.Padding = new DevExpress.XtraLayout.Utils.Padding( 5, 5, 5, 5 );
            this.layoutItemServiceData.Size = new System.Drawing.Size( 791, 105 );
            this.layoutItemServiceData.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemServiceData.TextSize = new System.Drawing.Size( 0, 0 );
            this.layoutItemServiceData.TextVisible = false;
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.Location = new System.Drawing.Point( 0, 475 );
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.Size = new System.Drawing.Size( 791, 10 );
            // 
            // cboRunMode
            // 
            this.cboRunMode.DataBindings.Add( new System.Windows.Forms.Binding( "EditValue", this.taskBindingSource, "RunMode", true ) );
            this.cboRunMode.Location = new System.Drawing.Point( 15, 111 );
            this.cboRunMode.Name = "cboRunMode";
            this.cboRunMode.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.cboRunMode.Size = new System.Drawing.Size( 360, 20 );
            this.cboRunMode.StyleController = this.m_layout;
            this.cboRunMode.TabIndex = 11;
            this.cboRunMode.SelectedIndexChanged += new System.EventHandler( this.HandleRunModeChanged );
            // 
            // taskBindingSource
            // 
            this.taskBindingSource.DataSource = typeof( IXLAVO.Integriti.DbObjects.CommunicationService );
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add( new System.Windows.Forms.Binding( "EditValue", this.taskBindingSource, "ModifiedDate", true ) );
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point( 196, 231 );
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size( 179, 20 );
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 10;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add( new System.Windows.Forms.Binding( "EditValue", this.taskBindingSource, "CreationDate", true ) );
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point( 15, 231 );
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size( 177, 20 );
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 9;
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add( new System.Windows.Forms.Binding( "EditValue", this.taskBindingSource, "ModifiedBy", true ) );
            this.m_editActor.Location = new System.Drawing.Point( 15, 191 );
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size( 360, 20 );
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 8;
            // 
            // SiteHyperlinkEdit
            // 
            this.SiteHyperlinkEdit.DataBindings.Add( new System.Windows.Forms.Binding( "EditValue", this.taskBindingSource, "Site", true ) );
            this.SiteHyperlinkEdit.Location = new System.Drawing.Point( 15, 31 );
            this.SiteHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteHyperlinkEdit.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.SiteHyperlinkEdit.Properties.ReadOnly = false;
            this.SiteHyperlinkEdit.Size = new System.Drawing.Size( 360, 20 );
            this.SiteHyperlinkEdit.StyleController = this.m_layout;
            this.SiteHyperlinkEdit.TabIndex = 7;
            // 
            // memoEdit1
            // 
            this.memoEdit1.DataBindings.Add( new System.Windows.Forms.Binding( "EditValue", this.taskBindingSource, "Notes", true ) );
            this.memoEdit1.Location = new System.Drawing.Point( 15, 271 );
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new System.Drawing.Size( 360, 330 );
            this.memoEdit1.StyleController = this.m_layout;
            this.memoEdit1.TabIndex = 5;
            // 
            // txtName
            // 
            this.txtName.DataBindings.Add( new System.Windows.Forms.Binding( "EditValue", this.taskBindingSource, "Name", true ) );
            this.txtName.Location = new System.Drawing.Point( 15, 71 );
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size( 360, 20 );
            this.txtName.StyleController = this.m_layout;
            this.txtName.TabIndex = 4;
            // 
            // cboEditServer
            // 
            this.cboEditServer.DataBindings.Add( new System.Windows.Forms.Binding( "EditValue", this.taskBindingSource, "Server", true ) );
            this.cboEditServer.Location = new System.Drawing.Point( 15, 151 );
            this.cboEditServer.Name = "cboEditServer";
            this.cboEditServer.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo )} );
            this.cboEditServer.Size = new System.Drawing.Size( 360, 20 );
            this.cboEditServer.StyleController = this.m_layout;
            this.cboEditServer.TabIndex = 12;
            // 
            // layoutItemName
            // 
            this.layoutItemName.Control = this.txtName;
            this.layoutItemName.CustomizationFormText = IXLAVO.Util.TS.Translate( "Name" );
            this.layoutItemName.Location = new System.Drawing.Point( 0, 40 );
            this.layoutItemName.Name = "layoutControlItem1";
            this.layoutItemName.Size = new System.Drawing.Size( 364, 40 );
            this.layoutItemName.Text = IXLAVO.Util.TS.Translate( "Name" );
            this.layoutItemName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemName.TextSize = new System.Drawing.Size( 81, 13 );
            // 
            // layoutItemNotes
            // 
            this.layoutItemNotes.Control = this.memoEdit1;
            this.layoutItemNotes.CustomizationFormText = IXLAVO.Util.TS.Translate( "Notes" );
            this.layoutItemNotes.Location = new System.Drawing.Point( 0, 240 );
            this.layoutItemNotes.Name = "layoutControlItem2";
            this.layoutItemNotes.Size = new System.Drawing.Size( 364, 350 );
            this.layoutItemNotes.Text = IXLAVO.Util.TS.Translate( "Notes" );
            this.layoutItemNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemNotes.TextSize = new System.Drawing.Size( 81, 13 );
            // 
            // layoutItemSite
            // 
            this.layoutItemSite.Control = this.SiteHyperlinkEdit;
            this.layoutItemSite.CustomizationFormText = IXLAVO.Util.TS.Translate( "Site" );
            this.layoutItemSite.Location = new System.Drawing.Point( 0, 0 );
            this.layoutItemSite.Name = "ItemForSite";
            this.layoutItemSite.Size = new System.Drawing.Size( 364, 40 );
            this.layoutItemSite.Text = IXLAVO.Util.TS.Translate( "Site" );
            this.layoutItemSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemSite.TextSize = new System.Drawing.Size( 81, 13 );
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = IXLAVO.Util.TS.Translate( "Last Changed By" );
            this.layoutActor.Location = new System.Drawing.Point( 0, 160 );
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size( 364, 40 );
            this.layoutActor.Text = IXLAVO.Util.TS.Translate( "Last Changed By" );
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size( 81, 13 );
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = IXLAVO.Util.TS.Translate( "Created" );
            this.layoutDateCreated.Location = new System.Drawing.Point( 0, 200 );
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size( 181, 40 );
            this.layoutDateCreated.Text = IXLAVO.Util.TS.Translate( "Created" );
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size( 81, 13 );
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = IXLAVO.Util.TS.Translate( "Modified" );
            this.layoutDateModified.Location = new System.Drawing.Point( 181, 200 );
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size( 183, 40 );
            this.layoutDateModified.Text = IXLAVO.Util.TS.Translate( "Modified" );
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size( 81, 13 );
            // 
            // layoutItemRunMode
            // 
            this.layoutItemRunMode.Control = this.cboRunMode;
            this.layoutItemRunMode.Location = new System.Drawing.Point( 0, 80 );
            this.layoutItemRunMode.Name = "layoutControlItem4";
            this.layoutItemRunMode.Size = new System.Drawing.Size( 364, 40 );
            this.layoutItemRunMode.Text = IXLAVO.Util.TS.Translate( "Run Mode" );
            this.layoutItemRunMode.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemRunMode.TextSize = new System.Drawing.Size( 81, 13 );
            // 
            // layoutItemServer
            // 
            this.layoutItemServer.Control = this.cboEditServer;
            this.layoutItemServer.Location = new System.Drawing.Point( 0, 120 );
            this.layoutItemServer.Name = "ItemForServer";
            this.layoutItemServer.Size = new System.Drawing.Size( 364, 40 );
            this.layoutItemServer.Text = IXLAVO.Util.TS.Translate( "Server" );
            this.layoutItemServer.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemServer.TextSize = new System.Drawing.Size( 81, 13 );
            // 
            // CommunicationServiceEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.m_layout );
            this.Name = "EditCommunicationTask";
            this.Size = new System.Drawing.Size( 1197, 616 );
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout( false );
            ((System.ComponentModel.ISupportInitialize)(this.pnlServiceDataEditorPlaceholder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCommHandler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemServiceData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboRunMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taskBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboEditServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRunMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemServer)).EndInit();
            this.ResumeLayout( false );

        }

        #endregion
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private System.Windows.Forms.BindingSource taskBindingSource;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraEditors.TextEdit txtName;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemName;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemNotes;
        private CommunicationSettingsEditor ctlEditCommunicationSettings1;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCommHandler;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit SiteHyperlinkEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSite;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboRunMode;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemRunMode;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemServer;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboEditServer;
        private DevExpress.XtraEditors.PanelControl pnlServiceDataEditorPlaceholder;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemServiceData;
        private DevExpress.XtraLayout.SplitterItem splitterItem2;
    }
}
