using static IXLAVO.UI.ctlIRSearchablePropertyGrid;
using IXLAVO.Util;

namespace App.Schematics
{
    partial class MapGroupEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapGroupEditor));
            DevExpress.Utils.SuperToolTip superToolTipZoomIn = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleZoomIn = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTipZoom = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleZoom = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTipZoomOut = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleZoomOut = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTipResetZoom = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleResetZoom = new DevExpress.Utils.ToolTipTitleItem();
            barManager1 = new DevExpress.XtraBars.BarManager(components);
            barTools = new DevExpress.XtraBars.Bar();
            barMainMenu = new DevExpress.XtraBars.Bar();
            btnUndo = new DevExpress.XtraBars.BarButtonItem();
            btnRedo = new DevExpress.XtraBars.BarButtonItem();
            btnMapProperties = new DevExpress.XtraBars.BarButtonItem();
            barButtonZoomIn = new DevExpress.XtraBars.BarButtonItem();
            barEditZoom = new DevExpress.XtraBars.BarEditItem();
            repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            barButtonZoomOut = new DevExpress.XtraBars.BarButtonItem();
            barButtonResetZoom = new DevExpress.XtraBars.BarButtonItem();
            barItemCentreMap = new DevExpress.XtraBars.BarEditItem();
            lookupCentreMap = new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit();
            barToggleSwitchEnableClustering = new DevExpress.XtraBars.BarToggleSwitchItem();
            barStatus = new DevExpress.XtraBars.Bar();
            barStatusMouse = new DevExpress.XtraBars.BarStaticItem();
            barStatusSelectionPos = new DevExpress.XtraBars.BarStaticItem();
            barStatusSelectionSize = new DevExpress.XtraBars.BarStaticItem();
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            cmbZoomFactor = new DevExpress.XtraBars.BarEditItem();
            m_autoSwitchTool = new DevExpress.XtraBars.BarEditItem();
            barAlign = new DevExpress.XtraBars.BarSubItem();
            btnAlignLeft = new DevExpress.XtraBars.BarButtonItem();
            btnAlignCenter = new DevExpress.XtraBars.BarButtonItem();
            btnAlignRight = new DevExpress.XtraBars.BarButtonItem();
            btnAlignTop = new DevExpress.XtraBars.BarButtonItem();
            btnAlignMiddle = new DevExpress.XtraBars.BarButtonItem();
            btnAlignBottom = new DevExpress.XtraBars.BarButtonItem();
            btnAddMap = new DevExpress.XtraBars.BarButtonItem();
            repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            m_autoSwitchCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            m_vgMapGroupEditingWorkspace = new SchematicMapEditor();
            xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            m_ctlMapList = new MapListControl();
            xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            m_propertyGrid = new SearchablePropertyGrid();
            barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            barToggleSwitchItem1 = new DevExpress.XtraBars.BarToggleSwitchItem();
            ((System.ComponentModel.ISupportInitialize)barManager1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lookupCentreMap).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemImageComboBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_autoSwitchCheck).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1).BeginInit();
            splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).BeginInit();
            xtraTabControl1.SuspendLayout();
            xtraTabPage1.SuspendLayout();
            xtraTabPage2.SuspendLayout();
            SuspendLayout();
            // 
            // barManager1
            // 
            barManager1.AllowCustomization = false;
            barManager1.AllowMoveBarOnToolbar = false;
            barManager1.AllowQuickCustomization = false;
            barManager1.AllowShowToolbarsPopup = false;
            barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] { barTools, barMainMenu, barStatus });
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                btnMapProperties,
                cmbZoomFactor,
                m_autoSwitchTool,
                barAlign,
                btnAlignLeft,
                btnAlignCenter,
                btnAlignRight,
                btnAlignTop,
                btnAlignMiddle,
                btnAlignBottom,
                btnUndo,
                btnRedo,
                barStatusMouse,
                barStatusSelectionPos,
                barStatusSelectionSize,
                btnAddMap,
                barButtonZoomIn,
                barButtonZoomOut,
                barEditZoom,
                barButtonResetZoom,
                barItemCentreMap,
                barToggleSwitchEnableClustering});
            barManager1.MainMenu = barMainMenu;
            barManager1.MaxItemId = 35;
            barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                repositoryItemImageComboBox1,
                m_autoSwitchCheck,
                repositoryItemTextEdit1,
                lookupCentreMap});
            barManager1.StatusBar = barStatus;
            // 
            // barTools
            // 
            barTools.BarName = "Tools";
            barTools.DockCol = 0;
            barTools.DockRow = 1;
            barTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            barTools.OptionsBar.AllowQuickCustomization = false;
            barTools.OptionsBar.DisableClose = true;
            barTools.OptionsBar.DisableCustomization = true;
            barTools.OptionsBar.DrawDragBorder = false;
            barTools.OptionsBar.UseWholeRow = true;
            barTools.Text = TS.Translate("Tools");
            barTools.Visible = false;
            // 
            // barMainMenu
            // 
            barMainMenu.BarName = "Custom 3";
            barMainMenu.DockCol = 0;
            barMainMenu.DockRow = 0;
            barMainMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            barMainMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, false, btnUndo, false),
                new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, false, btnRedo, false),
                new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, false, btnMapProperties, false),
                new DevExpress.XtraBars.LinkPersistInfo(barButtonZoomIn, true),
                new DevExpress.XtraBars.LinkPersistInfo(barButtonZoomOut),
                new DevExpress.XtraBars.LinkPersistInfo(barEditZoom),
                new DevExpress.XtraBars.LinkPersistInfo(barButtonResetZoom),
                new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, barItemCentreMap, "", true, true, true, 181),
                new DevExpress.XtraBars.LinkPersistInfo(barToggleSwitchEnableClustering, true)});
            barMainMenu.OptionsBar.AllowQuickCustomization = false;
            barMainMenu.OptionsBar.DisableClose = true;
            barMainMenu.OptionsBar.DisableCustomization = true;
            barMainMenu.OptionsBar.DrawDragBorder = false;
            barMainMenu.OptionsBar.MultiLine = true;
            barMainMenu.OptionsBar.UseWholeRow = true;
            barMainMenu.Text = TS.Translate("Custom 3");
            // 
            // btnUndo
            // 
            btnUndo.Caption = TS.Translate("Undo");
            btnUndo.Enabled = false;
            btnUndo.Id = 13;
            btnUndo.ImageOptions.SvgImage = ImageResources.Icon_Undo;
            btnUndo.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            btnUndo.Name = "btnUndo";
            btnUndo.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            btnUndo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(undoToolBarButton_ItemClick);
            // 
            // btnRedo
            // 
            btnRedo.Caption = TS.Translate("Redo");
            btnRedo.Enabled = false;
            btnRedo.Id = 14;
            btnRedo.ImageOptions.Image = ImageResources.DBEdit_Redo_16x16;
            btnRedo.Name = "btnRedo";
            btnRedo.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            btnRedo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(redoToolBarButton_ItemClick);
            // 
            // btnMapProperties
            // 
            btnMapProperties.Caption = TS.Translate("Map Properties");
            btnMapProperties.Id = 0;
            btnMapProperties.ImageOptions.SvgImage = ImageResources.DBEdit_SchematicMap;
            btnMapProperties.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            btnMapProperties.Name = "btnMapProperties";
            btnMapProperties.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barButtonZoomIn
            // 
            barButtonZoomIn.Caption = TS.Translate("Zoom In");
            barButtonZoomIn.Id = 28;
            barButtonZoomIn.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("barButtonZoomIn.ImageOptions.SvgImage");
            barButtonZoomIn.Name = "barButtonZoomIn";
            toolTipTitleZoomIn.Text = TS.Translate("Zoom In");
            superToolTipZoomIn.Items.Add(toolTipTitleZoomIn);
            barButtonZoomIn.SuperTip = superToolTipZoomIn;
            barButtonZoomIn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonZoomIn_ItemClick);
            // 
            // barEditZoom
            // 
            barEditZoom.Caption = TS.Translate("Zoom Amount");
            barEditZoom.Edit = repositoryItemTextEdit1;
            barEditZoom.Id = 30;
            barEditZoom.Name = "barEditZoom";
            toolTipTitleZoom.Text = TS.Translate("Current Zoom Percentage");
            superToolTipZoom.Items.Add(toolTipTitleZoom);
            barEditZoom.SuperTip = superToolTipZoom;
            barEditZoom.EditValueChanged += new System.EventHandler(barEditZoom_EditValueChanged);
            barEditZoom.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barEditZoom_ItemClick);
            // 
            // repositoryItemTextEdit1
            // 
            repositoryItemTextEdit1.AutoHeight = false;
            repositoryItemTextEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            repositoryItemTextEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            repositoryItemTextEdit1.Mask.EditMask = "##########%%;";
            repositoryItemTextEdit1.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            repositoryItemTextEdit1.Mask.UseMaskAsDisplayFormat = true;
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // barButtonZoomOut
            // 
            barButtonZoomOut.Caption = TS.Translate("Zoom Out");
            barButtonZoomOut.Id = 29;
            barButtonZoomOut.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("barButtonZoomOut.ImageOptions.SvgImage");
            barButtonZoomOut.Name = "barButtonZoomOut";
            toolTipTitleZoomOut.Text = TS.Translate("Zoom Out");
            superToolTipZoomOut.Items.Add(toolTipTitleZoomOut);
            barButtonZoomOut.SuperTip = superToolTipZoomOut;
            barButtonZoomOut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonZoomOut_ItemClick);
            // 
            // barButtonResetZoom
            // 
            barButtonResetZoom.Caption = TS.Translate("Reset Zoom");
            barButtonResetZoom.Id = 31;
            barButtonResetZoom.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("barButtonResetZoom.ImageOptions.SvgImage");
            barButtonResetZoom.Name = "barButtonResetZoom";
            toolTipTitleResetZoom.Text = TS.Translate("Reset Zoom");
            superToolTipResetZoom.Items.Add(toolTipTitleResetZoom);
            barButtonResetZoom.SuperTip = superToolTipResetZoom;
            barButtonResetZoom.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonResetZoom_ItemClick);
            // 
            // barItemCentreMap
            // 
            barItemCentreMap.Caption = TS.Translate("Centre Map");
            barItemCentreMap.Edit = lookupCentreMap;
            barItemCentreMap.Id = 33;
            barItemCentreMap.Name = "barItemCentreMap";
            barItemCentreMap.EditValueChanged += new System.EventHandler(CentreMap_EditValueChanged);
            // 
            // lookupCentreMap
            // 
            lookupCentreMap.AutoHeight = false;
            lookupCentreMap.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            lookupCentreMap.DataSource = typeof(CityLocation);
            lookupCentreMap.Name = "lookupCentreMap";
            lookupCentreMap.NullText = "Custom";
            lookupCentreMap.PopupFormMinSize = new System.Drawing.Size(300, 0);
            lookupCentreMap.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(lookupCentreMap_CloseUp);
            // 
            // barToggleSwitchEnableClustering
            // 
            barToggleSwitchEnableClustering.BindableChecked = true;
            barToggleSwitchEnableClustering.Caption = TS.Translate("Cluster Maps");
            barToggleSwitchEnableClustering.Checked = true;
            barToggleSwitchEnableClustering.Id = 34;
            barToggleSwitchEnableClustering.Name = "barToggleSwitchEnableClustering";
            barToggleSwitchEnableClustering.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(barToggleSwitchEnableClustering_CheckedChanged);
            // 
            // barStatus
            // 
            barStatus.BarName = "Custom 4";
            barStatus.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            barStatus.DockCol = 0;
            barStatus.DockRow = 0;
            barStatus.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            barStatus.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(barStatusMouse),
                new DevExpress.XtraBars.LinkPersistInfo(barStatusSelectionPos),
                new DevExpress.XtraBars.LinkPersistInfo(barStatusSelectionSize)});
            barStatus.OptionsBar.AllowQuickCustomization = false;
            barStatus.OptionsBar.DisableClose = true;
            barStatus.OptionsBar.DisableCustomization = true;
            barStatus.OptionsBar.DrawDragBorder = false;
            barStatus.OptionsBar.UseWholeRow = true;
            barStatus.Text = TS.Translate("Custom 4");
            // 
            // barStatusMouse
            // 
            barStatusMouse.Caption = TS.Translate("Mouse: 0, 0");
            barStatusMouse.Id = 15;
            barStatusMouse.Name = "barStatusMouse";
            barStatusMouse.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barStatusSelectionPos
            // 
            barStatusSelectionPos.Caption = TS.Translate("Selection Pos: 0, 0");
            barStatusSelectionPos.Id = 16;
            barStatusSelectionPos.Name = "barStatusSelectionPos";
            // 
            // barStatusSelectionSize
            // 
            barStatusSelectionSize.Caption = TS.Translate("Selection Size: 0, 0");
            barStatusSelectionSize.Id = 17;
            barStatusSelectionSize.Name = "barStatusSelectionSize";
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            barDockControlTop.Location = new System.Drawing.Point(0, 0);
            barDockControlTop.Manager = barManager1;
            barDockControlTop.Size = new System.Drawing.Size(1063, 45);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            barDockControlBottom.Location = new System.Drawing.Point(0, 645);
            barDockControlBottom.Manager = barManager1;
            barDockControlBottom.Size = new System.Drawing.Size(1063, 22);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            barDockControlLeft.Location = new System.Drawing.Point(0, 45);
            barDockControlLeft.Manager = barManager1;
            barDockControlLeft.Size = new System.Drawing.Size(0, 600);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            barDockControlRight.Location = new System.Drawing.Point(1063, 45);
            barDockControlRight.Manager = barManager1;
            barDockControlRight.Size = new System.Drawing.Size(0, 600);
            // 
            // cmbZoomFactor
            // 
            cmbZoomFactor.Edit = null;
            cmbZoomFactor.Id = 18;
            cmbZoomFactor.Name = "cmbZoomFactor";
            // 
            // m_autoSwitchTool
            // 
            m_autoSwitchTool.Edit = null;
            m_autoSwitchTool.EditWidth = 50;
            m_autoSwitchTool.Id = 19;
            m_autoSwitchTool.Name = "m_autoSwitchTool";
            // 
            // barAlign
            // 
            barAlign.Id = 20;
            barAlign.Name = "barAlign";
            // 
            // btnAlignLeft
            // 
            btnAlignLeft.Id = 21;
            btnAlignLeft.Name = "btnAlignLeft";
            // 
            // btnAlignCenter
            // 
            btnAlignCenter.Id = 22;
            btnAlignCenter.Name = "btnAlignCenter";
            // 
            // btnAlignRight
            // 
            btnAlignRight.Id = 23;
            btnAlignRight.Name = "btnAlignRight";
            // 
            // btnAlignTop
            // 
            btnAlignTop.Id = 24;
            btnAlignTop.Name = "btnAlignTop";
            // 
            // btnAlignMiddle
            // 
            btnAlignMiddle.Id = 25;
            btnAlignMiddle.Name = "btnAlignMiddle";
            // 
            // btnAlignBottom
            // 
            btnAlignBottom.Id = 26;
            btnAlignBottom.Name = "btnAlignBottom";
            // 
            // btnAddMap
            // 
            btnAddMap.Caption = TS.Translate("Add Map");
            btnAddMap.Id = 27;
            btnAddMap.Name = "btnAddMap";
            btnAddMap.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(addMapToolBarButton_ItemClick);
            // 
            // repositoryItemImageComboBox1
            // 
            repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // m_autoSwitchCheck
            // 
            m_autoSwitchCheck.Name = "m_autoSwitchCheck";
            // 
            // splitContainerControl1
            // 
            splitContainerControl1.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
            splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            splitContainerControl1.Location = new System.Drawing.Point(0, 45);
            splitContainerControl1.Name = "splitContainerControl1";
            splitContainerControl1.Panel1.Controls.Add(m_vgMapGroupEditingWorkspace);
            splitContainerControl1.Panel1.Text = TS.Translate("Panel1");
            splitContainerControl1.Panel2.Controls.Add(xtraTabControl1);
            splitContainerControl1.Panel2.Text = TS.Translate("Panel2");
            splitContainerControl1.Size = new System.Drawing.Size(1063, 600);
            splitContainerControl1.SplitterPosition = 319;
            splitContainerControl1.TabIndex = 18;
            splitContainerControl1.Text = TS.Translate("splitContainerControl1");
            // 
            // m_vgMapGroupEditingWorkspace
            // 
            m_vgMapGroupEditingWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            m_vgMapGroupEditingWorkspace.Location = new System.Drawing.Point(0, 0);
            m_vgMapGroupEditingWorkspace.Name = "m_vgMapGroupEditingWorkspace";
            m_vgMapGroupEditingWorkspace.Size = new System.Drawing.Size(734, 600);
            m_vgMapGroupEditingWorkspace.TabIndex = 0;
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.SelectedTabPage = xtraTabPage1;
            xtraTabControl1.Size = new System.Drawing.Size(319, 600);
            xtraTabControl1.TabIndex = 21;
            xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtraTabPage1, xtraTabPage2 });
            // 
            // xtraTabPage1
            // 
            xtraTabPage1.Controls.Add(m_ctlMapList);
            xtraTabPage1.Name = "xtraTabPage1";
            xtraTabPage1.Size = new System.Drawing.Size(317, 575);
            xtraTabPage1.Text = TS.Translate("Maps");
            // 
            // m_ctlMapList
            // 
            m_ctlMapList.Dock = System.Windows.Forms.DockStyle.Fill;
            m_ctlMapList.Location = new System.Drawing.Point(0, 0);
            m_ctlMapList.Name = "m_ctlMapList";
            m_ctlMapList.Model = null;
            m_ctlMapList.Size = new System.Drawing.Size(317, 575);
            m_ctlMapList.TabIndex = 20;
            // 
            // xtraTabPage2
            // 
            xtraTabPage2.Controls.Add(m_propertyGrid);
            xtraTabPage2.Name = "xtraTabPage2";
            xtraTabPage2.Size = new System.Drawing.Size(317, 564);
            xtraTabPage2.Text = TS.Translate("Properties");
            // 
            // m_propertyGrid
            // 
            m_propertyGrid.DisplayMode = PropertyGridDisplayMode.Categorized;
            m_propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            m_propertyGrid.EditingValue = null;
            m_propertyGrid.EnableContextMenu = true;
            m_propertyGrid.HighLighting = null;
            m_propertyGrid.Location = new System.Drawing.Point(0, 0);
            m_propertyGrid.MultiSelectEditMode = false;
            m_propertyGrid.Name = "m_propertyGrid";
            m_propertyGrid.SelectedObject = null;
            m_propertyGrid.SelectedObjects = new object[0];
            m_propertyGrid.ShowRootCategories = true;
            m_propertyGrid.Size = new System.Drawing.Size(317, 564);
            m_propertyGrid.TabIndex = 0;
            m_propertyGrid.CellValueChanged += new System.EventHandler<DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs>(m_propertyGrid_CellValueChanged);
            // 
            // barStaticItem1
            // 
            barStaticItem1.Caption = TS.Translate("Mouse: 0, 0");
            barStaticItem1.Id = 15;
            barStaticItem1.Name = "barStaticItem1";
            barStaticItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barToggleSwitchItem1
            // 
            barToggleSwitchItem1.Caption = TS.Translate("barToggleSwitchItem1");
            barToggleSwitchItem1.Id = 34;
            barToggleSwitchItem1.Name = "barToggleSwitchItem1";
            // 
            // MapGroupEditor
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(splitContainerControl1);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "ctlSchematicsMapGroupEditor";
            Size = new System.Drawing.Size(1063, 667);
            ((System.ComponentModel.ISupportInitialize)barManager1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)lookupCentreMap).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemImageComboBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_autoSwitchCheck).EndInit();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1).EndInit();
            splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).EndInit();
            xtraTabControl1.ResumeLayout(false);
            xtraTabPage1.ResumeLayout(false);
            xtraTabPage2.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar barTools;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Bar barMainMenu;
        private DevExpress.XtraBars.BarButtonItem btnMapProperties;
        private DevExpress.XtraBars.BarEditItem cmbZoomFactor;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraBars.BarEditItem m_autoSwitchTool;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_autoSwitchCheck;
        private DevExpress.XtraBars.BarSubItem barAlign;
        private DevExpress.XtraBars.BarButtonItem btnAlignLeft;
        private DevExpress.XtraBars.BarButtonItem btnAlignCenter;
        private DevExpress.XtraBars.BarButtonItem btnAlignRight;
        private DevExpress.XtraBars.BarButtonItem btnAlignTop;
        private DevExpress.XtraBars.BarButtonItem btnAlignMiddle;
        private DevExpress.XtraBars.BarButtonItem btnAlignBottom;
        private DevExpress.XtraBars.BarButtonItem btnUndo;
        private DevExpress.XtraBars.BarButtonItem btnRedo;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraBars.Bar barStatus;
        private DevExpress.XtraBars.BarStaticItem barStatusMouse;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarStaticItem barStatusSelectionPos;
        private DevExpress.XtraBars.BarStaticItem barStatusSelectionSize;
        private DevExpress.XtraBars.BarButtonItem btnAddMap;
        private SchematicMapEditor m_vgMapGroupEditingWorkspace;
        private MapListControl m_ctlMapList;
        private DevExpress.XtraBars.BarButtonItem barButtonZoomIn;
        private DevExpress.XtraBars.BarButtonItem barButtonZoomOut;
        private DevExpress.XtraBars.BarEditItem barEditZoom;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraBars.BarButtonItem barButtonResetZoom;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private SearchablePropertyGrid m_propertyGrid;
        private DevExpress.XtraBars.BarEditItem barItemCentreMap;
        private DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit lookupCentreMap;
        private DevExpress.XtraBars.BarToggleSwitchItem barToggleSwitchEnableClustering;
        private DevExpress.XtraBars.BarToggleSwitchItem barToggleSwitchItem1;
    }
}
