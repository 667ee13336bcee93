namespace App.Schematics
{
    partial class PhotoIdTemplateEditor
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhotoIdTemplateEditor));
            this.editingWorkspaceFront = new PhotoIDDesignerMenu();
            this.editingWorkspaceBack = new PhotoIDDesignerMenu();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tabCardFront = new DevExpress.XtraTab.XtraTabPage();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.pnlEditorFront = new DevExpress.XtraEditors.PanelControl();
            this.ctlElementPropertiesEditorFront = new PhotoIdElementPropertiesControl();
            this.splitterControl3 = new DevExpress.XtraEditors.SplitterControl();
            this.elemListFront = new ElementListControl();
            this.tabCardBack = new DevExpress.XtraTab.XtraTabPage();
            this.splitterControl2 = new DevExpress.XtraEditors.SplitterControl();
            this.pnlEditorBack = new DevExpress.XtraEditors.PanelControl();
            this.ctlElementPropertiesEditorBack = new PhotoIdElementPropertiesControl();
            this.splitterControl4 = new DevExpress.XtraEditors.SplitterControl();
            this.elemListBack = new ElementListControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barEditor = new DevExpress.XtraBars.Bar();
            this.barMainMenu = new DevExpress.XtraBars.Bar();
            this.btnUndo = new DevExpress.XtraBars.BarButtonItem();
            this.btnRedo = new DevExpress.XtraBars.BarButtonItem();
            this.btnCardProperties = new DevExpress.XtraBars.BarButtonItem();
            this.barChkShowRulers = new DevExpress.XtraBars.BarCheckItem();
            this.barChkShowGrid = new DevExpress.XtraBars.BarCheckItem();
            this.barAlign = new DevExpress.XtraBars.BarSubItem();
            this.btnAlignLeft = new DevExpress.XtraBars.BarButtonItem();
            this.btnAlignCenter = new DevExpress.XtraBars.BarButtonItem();
            this.btnAlignRight = new DevExpress.XtraBars.BarButtonItem();
            this.btnAlignTop = new DevExpress.XtraBars.BarButtonItem();
            this.btnAlignMiddle = new DevExpress.XtraBars.BarButtonItem();
            this.btnAlignBottom = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tabCardFront.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlEditorFront)).BeginInit();
            this.pnlEditorFront.SuspendLayout();
            this.tabCardBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlEditorBack)).BeginInit();
            this.pnlEditorBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // editingWorkspaceFront
            // 
            this.editingWorkspaceFront.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editingWorkspaceFront.DocumentCenterPointF = ((System.Drawing.PointF)(resources.GetObject("editingWorkspaceFront.DocumentCenterPointF")));
            this.editingWorkspaceFront.DocumentScrollPositionF = ((System.Drawing.PointF)(resources.GetObject("editingWorkspaceFront.DocumentScrollPositionF")));
            this.editingWorkspaceFront.GridVisible = false;
            this.editingWorkspaceFront.Location = new System.Drawing.Point(0, 0);
            this.editingWorkspaceFront.Name = "editingWorkspaceFront";
            this.editingWorkspaceFront.RulersVisible = false;
            this.editingWorkspaceFront.Units = DocumentUnits.Millimetres;
            this.editingWorkspaceFront.Size = new System.Drawing.Size(353, 328);
            this.editingWorkspaceFront.TabIndex = 0;
            this.editingWorkspaceFront.ViewMode = WindowMode.Normal;
            // 
            // editingWorkspaceBack
            // 
            this.editingWorkspaceBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editingWorkspaceBack.DocumentCenterPointF = ((System.Drawing.PointF)(resources.GetObject("editingWorkspaceBack.DocumentCenterPointF")));
            this.editingWorkspaceBack.DocumentScrollPositionF = ((System.Drawing.PointF)(resources.GetObject("editingWorkspaceBack.DocumentScrollPositionF")));
            this.editingWorkspaceBack.GridVisible = false;
            this.editingWorkspaceBack.Location = new System.Drawing.Point(0, 0);
            this.editingWorkspaceBack.Name = "editingWorkspaceBack";
            this.editingWorkspaceBack.RulersVisible = false;
            this.editingWorkspaceBack.Units = DocumentUnits.Millimetres;
            this.editingWorkspaceBack.Size = new System.Drawing.Size(346, 326);
            this.editingWorkspaceBack.TabIndex = 1;
            this.editingWorkspaceBack.ViewMode = WindowMode.Normal;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 51);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.tabCardFront;
            this.xtraTabControl1.Size = new System.Drawing.Size(639, 354);
            this.xtraTabControl1.TabIndex = 2;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabCardFront,
            this.tabCardBack});
            this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            // 
            // tabCardFront
            // 
            this.tabCardFront.Controls.Add(this.splitterControl1);
            this.tabCardFront.Controls.Add(this.editingWorkspaceFront);
            this.tabCardFront.Controls.Add(this.pnlEditorFront);
            this.tabCardFront.Name = "tabCardFront";
            this.tabCardFront.Size = new System.Drawing.Size(634, 328);
            this.tabCardFront.Text = IXLAVO.Util.TS.Translate("Front");
            // 
            // splitterControl1
            // 
            this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitterControl1.Location = new System.Drawing.Point(347, 0);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(6, 328);
            this.splitterControl1.TabIndex = 2;
            this.splitterControl1.TabStop = false;
            // 
            // pnlEditorFront
            // 
            this.pnlEditorFront.Controls.Add(this.ctlElementPropertiesEditorFront);
            this.pnlEditorFront.Controls.Add(this.splitterControl3);
            this.pnlEditorFront.Controls.Add(this.elemListFront);
            this.pnlEditorFront.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlEditorFront.Location = new System.Drawing.Point(353, 0);
            this.pnlEditorFront.Name = "pnlEditorFront";
            this.pnlEditorFront.Size = new System.Drawing.Size(281, 328);
            this.pnlEditorFront.TabIndex = 3;
            // 
            // ctlElementPropertiesEditorFront
            // 
            this.ctlElementPropertiesEditorFront.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlElementPropertiesEditorFront.SelectedElement = null;
            this.ctlElementPropertiesEditorFront.Location = new System.Drawing.Point(2, 206);
            this.ctlElementPropertiesEditorFront.Name = "ctlElementPropertiesEditorFront";
            this.ctlElementPropertiesEditorFront.CurrentDocument = null;
            this.ctlElementPropertiesEditorFront.Size = new System.Drawing.Size(277, 120);
            this.ctlElementPropertiesEditorFront.TabIndex = 1;
            // 
            // splitterControl3
            // 
            this.splitterControl3.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterControl3.Location = new System.Drawing.Point(2, 200);
            this.splitterControl3.Name = "splitterControl3";
            this.splitterControl3.Size = new System.Drawing.Size(277, 6);
            this.splitterControl3.TabIndex = 3;
            this.splitterControl3.TabStop = false;
            // 
            // elemListFront
            // 
            this.elemListFront.Dock = System.Windows.Forms.DockStyle.Top;
            this.elemListFront.Location = new System.Drawing.Point(2, 2);
            this.elemListFront.Name = "elemListFront";
            this.elemListFront.Workspace = null;
            this.elemListFront.IsBackSide = false;
            this.elemListFront.Size = new System.Drawing.Size(277, 198);
            this.elemListFront.TabIndex = 2;
            // 
            // tabCardBack
            // 
            this.tabCardBack.Controls.Add(this.editingWorkspaceBack);
            this.tabCardBack.Controls.Add(this.splitterControl2);
            this.tabCardBack.Controls.Add(this.pnlEditorBack);
            this.tabCardBack.Name = "tabCardBack";
            this.tabCardBack.Size = new System.Drawing.Size(633, 326);
            this.tabCardBack.Text = IXLAVO.Util.TS.Translate("Back");
            // 
            // splitterControl2
            // 
            this.splitterControl2.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitterControl2.Location = new System.Drawing.Point(346, 0);
            this.splitterControl2.Name = "splitterControl2";
            this.splitterControl2.Size = new System.Drawing.Size(6, 326);
            this.splitterControl2.TabIndex = 2;
            this.splitterControl2.TabStop = false;
            // 
            // pnlEditorBack
            // 
            this.pnlEditorBack.Controls.Add(this.ctlElementPropertiesEditorBack);
            this.pnlEditorBack.Controls.Add(this.splitterControl4);
            this.pnlEditorBack.Controls.Add(this.elemListBack);
            this.pnlEditorBack.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlEditorBack.Location = new System.Drawing.Point(352, 0);
            this.pnlEditorBack.Name = "pnlEditorBack";
            this.pnlEditorBack.Size = new System.Drawing.Size(281, 326);
            this.pnlEditorBack.TabIndex = 4;
            // 
            // ctlElementPropertiesEditorBack
            // 
            this.ctlElementPropertiesEditorBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlElementPropertiesEditorBack.SelectedElement = null;
            this.ctlElementPropertiesEditorBack.Location = new System.Drawing.Point(2, 206);
            this.ctlElementPropertiesEditorBack.Name = "ctlElementPropertiesEditorBack";
            this.ctlElementPropertiesEditorBack.CurrentDocument = null;
            this.ctlElementPropertiesEditorBack.Size = new System.Drawing.Size(277, 118);
            this.ctlElementPropertiesEditorBack.TabIndex = 3;
            // 
            // splitterControl4
            // 
            this.splitterControl4.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterControl4.Location = new System.Drawing.Point(2, 200);
            this.splitterControl4.Name = "splitterControl4";
            this.splitterControl4.Size = new System.Drawing.Size(277, 6);
            this.splitterControl4.TabIndex = 5;
            this.splitterControl4.TabStop = false;
            // 
            // elemListBack
            // 
            this.elemListBack.Dock = System.Windows.Forms.DockStyle.Top;
            this.elemListBack.Location = new System.Drawing.Point(2, 2);
            this.elemListBack.Name = "elemListBack";
            this.elemListBack.Workspace = null;
            this.elemListBack.IsBackSide = true;
            this.elemListBack.Size = new System.Drawing.Size(277, 198);
            this.elemListBack.TabIndex = 4;
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barEditor,
            this.barMainMenu});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnCardProperties,
            this.barChkShowRulers,
            this.barChkShowGrid,
            this.barAlign,
            this.btnAlignLeft,
            this.btnAlignCenter,
            this.btnAlignRight,
            this.btnAlignTop,
            this.btnAlignMiddle,
            this.btnAlignBottom,
            this.btnUndo,
            this.btnRedo});
            this.barManager1.MainMenu = this.barMainMenu;
            this.barManager1.MaxItemId = 13;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
            // 
            // barEditor
            // 
            this.barEditor.BarName = "Tools";
            this.barEditor.DockCol = 0;
            this.barEditor.DockRow = 1;
            this.barEditor.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barEditor.OptionsBar.AllowQuickCustomization = false;
            this.barEditor.OptionsBar.DisableClose = true;
            this.barEditor.OptionsBar.DisableCustomization = true;
            this.barEditor.OptionsBar.DrawDragBorder = false;
            this.barEditor.OptionsBar.UseWholeRow = true;
            this.barEditor.Text = IXLAVO.Util.TS.Translate("Tools");
            // 
            // barMainMenu
            // 
            this.barMainMenu.BarName = "Main menu";
            this.barMainMenu.DockCol = 0;
            this.barMainMenu.DockRow = 0;
            this.barMainMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barMainMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUndo),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRedo),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCardProperties),
            new DevExpress.XtraBars.LinkPersistInfo(this.barChkShowRulers),
            new DevExpress.XtraBars.LinkPersistInfo(this.barChkShowGrid),
            new DevExpress.XtraBars.LinkPersistInfo(this.barAlign)});
            this.barMainMenu.OptionsBar.AllowQuickCustomization = false;
            this.barMainMenu.OptionsBar.DisableClose = true;
            this.barMainMenu.OptionsBar.DisableCustomization = true;
            this.barMainMenu.OptionsBar.DrawDragBorder = false;
            this.barMainMenu.OptionsBar.MultiLine = true;
            this.barMainMenu.OptionsBar.UseWholeRow = true;
            this.barMainMenu.Text = IXLAVO.Util.TS.Translate("Main menu");
            // 
            // btnUndo
            // 
            this.btnUndo.Caption = IXLAVO.Util.TS.Translate("Undo");
            this.btnUndo.Enabled = false;
            this.btnUndo.ImageOptions.SvgImage = ImageResources.Icon_Undo;
            this.btnUndo.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnUndo.Id = 11;
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnUndo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUndo_ItemClick);
            // 
            // btnRedo
            // 
            this.btnRedo.Caption = IXLAVO.Util.TS.Translate("Redo");
            this.btnRedo.Enabled = false;
            this.btnRedo.Glyph = ImageResources.DBEdit_Redo_16x16;
            this.btnRedo.Id = 12;
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnRedo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRedo_ItemClick);
            // 
            // btnCardProperties
            // 
            this.btnCardProperties.Caption = IXLAVO.Util.TS.Translate("Card Properties");
            this.btnCardProperties.Id = 0;
            this.btnCardProperties.Name = "btnCardProperties";
            this.btnCardProperties.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCardProperties_ItemClick);
            // 
            // barChkShowRulers
            // 
            this.barChkShowRulers.Caption = IXLAVO.Util.TS.Translate("Show Rulers");
            this.barChkShowRulers.Id = 1;
            this.barChkShowRulers.Name = "barChkShowRulers";
            this.barChkShowRulers.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barChkShowGrid_DownChanged);
            // 
            // barChkShowGrid
            // 
            this.barChkShowGrid.Caption = IXLAVO.Util.TS.Translate("Show Grid");
            this.barChkShowGrid.Id = 3;
            this.barChkShowGrid.Name = "barChkShowGrid";
            this.barChkShowGrid.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barChkShowGrid_DownChanged);
            // 
            // barAlign
            // 
            this.barAlign.Caption = IXLAVO.Util.TS.Translate("Align Elements");
            this.barAlign.Glyph = ImageResources.DBEdit_AlignLeft_16x16;
            this.barAlign.Id = 4;
            this.barAlign.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAlignLeft),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAlignCenter),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAlignRight),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAlignTop, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAlignMiddle),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAlignBottom)});
            this.barAlign.Name = "barAlign";
            this.barAlign.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // btnAlignLeft
            // 
            this.btnAlignLeft.Caption = IXLAVO.Util.TS.Translate("Align Left");
            this.btnAlignLeft.Glyph = ImageResources.DBEdit_AlignLeft_16x16;
            this.btnAlignLeft.Id = 5;
            this.btnAlignLeft.Name = "btnAlignLeft";
            this.btnAlignLeft.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAlignLeft_ItemClick);
            // 
            // btnAlignCenter
            // 
            this.btnAlignCenter.Caption = IXLAVO.Util.TS.Translate("Align Center");
            this.btnAlignCenter.Glyph = ImageResources.DBEdit_AlignCenter_16x16;
            this.btnAlignCenter.Id = 6;
            this.btnAlignCenter.Name = "btnAlignCenter";
            this.btnAlignCenter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAlignCenter_ItemClick);
            // 
            // btnAlignRight
            // 
            this.btnAlignRight.Caption = IXLAVO.Util.TS.Translate("Align Right");
            this.btnAlignRight.Glyph = ImageResources.DBEdit_AlignRight_16x16;
            this.btnAlignRight.Id = 7;
            this.btnAlignRight.Name = "btnAlignRight";
            this.btnAlignRight.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAlignRight_ItemClick);
            // 
            // btnAlignTop
            // 
            this.btnAlignTop.Caption = IXLAVO.Util.TS.Translate("Align Top");
            this.btnAlignTop.Glyph = ImageResources.DBEdit_AlignTop_16x16;
            this.btnAlignTop.Id = 8;
            this.btnAlignTop.Name = "btnAlignTop";
            this.btnAlignTop.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAlignTop_ItemClick);
            // 
            // btnAlignMiddle
            // 
            this.btnAlignMiddle.Caption = IXLAVO.Util.TS.Translate("Align Middle");
            this.btnAlignMiddle.Glyph = ImageResources.DBEdit_AlignMiddle_16x16;
            this.btnAlignMiddle.Id = 9;
            this.btnAlignMiddle.Name = "btnAlignMiddle";
            this.btnAlignMiddle.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAlignMiddle_ItemClick);
            // 
            // btnAlignBottom
            // 
            this.btnAlignBottom.Caption = IXLAVO.Util.TS.Translate("Align Bottom");
            this.btnAlignBottom.Glyph = ImageResources.DBEdit_AlignBottom_16x16;
            this.btnAlignBottom.Id = 10;
            this.btnAlignBottom.Name = "btnAlignBottom";
            this.btnAlignBottom.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAlignBottom_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(639, 51);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 405);
            this.barDockControlBottom.Size = new System.Drawing.Size(639, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 51);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 354);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(639, 51);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 354);
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // PhotoIdTemplateEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ctlPhotoIdTemplateEditor";
            this.Size = new System.Drawing.Size(639, 405);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PhotoIdTemplateEditor_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PhotoIdTemplateEditor_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PhotoIdTemplateEditor_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tabCardFront.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlEditorFront)).EndInit();
            this.pnlEditorFront.ResumeLayout(false);
            this.tabCardBack.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlEditorBack)).EndInit();
            this.pnlEditorBack.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            this.ResumeLayout(false);
        }

        private PhotoIDDesignerMenu editingWorkspaceFront;
        private PhotoIDDesignerMenu editingWorkspaceBack;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage tabCardFront;
        private DevExpress.XtraTab.XtraTabPage tabCardBack;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar barEditor;
        private DevExpress.XtraBars.Bar barMainMenu;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem btnCardProperties;
        private PhotoIdElementPropertiesControl ctlElementPropertiesEditorFront;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private DevExpress.XtraEditors.SplitterControl splitterControl2;
        private PhotoIdElementPropertiesControl ctlElementPropertiesEditorBack;
        private DevExpress.XtraBars.BarCheckItem barChkShowRulers;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraBars.BarCheckItem barChkShowGrid;
        private DevExpress.XtraEditors.PanelControl pnlEditorFront;
        private DevExpress.XtraEditors.PanelControl pnlEditorBack;
        private ElementListControl elemListFront;
        private DevExpress.XtraEditors.SplitterControl splitterControl3;
        private ElementListControl elemListBack;
        private DevExpress.XtraEditors.SplitterControl splitterControl4;
        private DevExpress.XtraBars.BarSubItem barAlign;
        private DevExpress.XtraBars.BarButtonItem btnAlignLeft;
        private DevExpress.XtraBars.BarButtonItem btnAlignCenter;
        private DevExpress.XtraBars.BarButtonItem btnAlignRight;
        private DevExpress.XtraBars.BarButtonItem btnAlignTop;
        private DevExpress.XtraBars.BarButtonItem btnAlignMiddle;
        private DevExpress.XtraBars.BarButtonItem btnAlignBottom;
        private DevExpress.XtraBars.BarButtonItem btnUndo;
        private DevExpress.XtraBars.BarButtonItem btnRedo;
    }
}
