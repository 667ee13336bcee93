namespace App.Schematics
{
    partial class FindEntityForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindEntityForm));
            this.m_list = new CardHistoryList();
            this.m_navFilterPanel = new DevExpress.XtraNavBar.NavBarControl();
            this.grpPresets = new DevExpress.XtraNavBar.NavBarGroup();
            this.m_addEntityMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.chkControllerScopeFilter = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.irSiteTreeLookupEdit1 = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRSiteTreeLookupEdit();
            this.irSiteTreeLookupEdit1TreeList = new DevExpress.XtraTreeList.TreeList();
            this.btnFilterToSubsites = new DevExpress.XtraEditors.CheckButton();
            this.btnFilterToSite = new DevExpress.XtraEditors.CheckButton();
            this.btnUnfiltered = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.chkAutoRefresh = new DevExpress.XtraEditors.CheckEdit();
            this.m_createNewEntity = new DevExpress.XtraEditors.DropDownButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemControllerScopeFilter = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutGroupSiteFilter = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemSiteFilter = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_navFilterPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_addEntityMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkControllerScopeFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.irSiteTreeLookupEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irSiteTreeLookupEdit1TreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoRefresh.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemControllerScopeFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupSiteFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSiteFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            this.SuspendLayout();
            // 
            // m_list
            // 
            this.m_list.RefreshRequest = IXLAVO.Integriti.SharedTypes.RPCInterfaces.EntityRefreshTypes.None;
            this.m_list.AllowFilter = true;
            this.m_list.AllowModifyColumns = true;
            this.m_list.AllowSort = true;
            this.m_list.ListEmptyText = null;
            this.m_list.Location = new System.Drawing.Point(289, 4);
            this.m_list.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.m_list.Name = "m_list";
            this.m_list.ShowAutoFilterRow = true;
            this.m_list.Size = new System.Drawing.Size(1602, 839);
            this.m_list.TabIndex = 0;
            // 
            // m_navFilterPanel
            // 
            this.m_navFilterPanel.ActiveGroup = this.grpPresets;
            this.m_navFilterPanel.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.None;
            this.m_navFilterPanel.ExplorerBarShowGroupButtons = false;
            this.m_navFilterPanel.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.grpPresets});
            this.m_navFilterPanel.Location = new System.Drawing.Point(4, 55);
            this.m_navFilterPanel.Name = "m_filterPanel";
            this.m_navFilterPanel.OptionsNavPane.ExpandedWidth = 269;
            this.m_navFilterPanel.OptionsNavPane.ShowExpandButton = false;
            this.m_navFilterPanel.OptionsNavPane.ShowOverflowPanel = false;
            this.m_navFilterPanel.OptionsNavPane.ShowSplitter = false;
            this.m_navFilterPanel.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.NavigationPane;
            this.m_navFilterPanel.Size = new System.Drawing.Size(269, 788);
            this.m_navFilterPanel.TabIndex = 1;
            this.m_navFilterPanel.Text = IXLAVO.Util.TS.Translate("navBarControl1");
            // 
            // grpPresets
            // 
            this.grpPresets.Caption = IXLAVO.Util.TS.Translate("List Filters");
            this.grpPresets.Expanded = true;
            this.grpPresets.Name = "grpPresets";
            this.grpPresets.NavigationPaneVisible = false;
            // 
            // m_addEntityMenu
            // 
            this.m_addEntityMenu.Manager = this.barManager1;
            this.m_addEntityMenu.Name = "m_addEntityMenu";
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(1895, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 878);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(1895, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 878);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1895, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 878);
            // 
            // chkControllerScopeFilter
            // 
            this.chkControllerScopeFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkControllerScopeFilter.EditValue = true;
            this.chkControllerScopeFilter.Location = new System.Drawing.Point(559, 847);
            this.chkControllerScopeFilter.MenuManager = this.barManager1;
            this.chkControllerScopeFilter.Name = "chkControllerPartitionScopeFilter";
            this.chkControllerScopeFilter.Properties.Caption = IXLAVO.Util.TS.Translate("Filter Results to Controller/Partition");
            this.chkControllerScopeFilter.Size = new System.Drawing.Size(953, 24);
            this.chkControllerScopeFilter.StyleController = this.layoutControl1;
            this.chkControllerScopeFilter.TabIndex = 4;
            this.chkControllerScopeFilter.CheckedChanged += new System.EventHandler(this.chkControllerScopeFilter_CheckedChanged);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.irSiteTreeLookupEdit1);
            this.layoutControl1.Controls.Add(this.btnFilterToSubsites);
            this.layoutControl1.Controls.Add(this.btnFilterToSite);
            this.layoutControl1.Controls.Add(this.btnUnfiltered);
            this.layoutControl1.Controls.Add(this.m_btnCancel);
            this.layoutControl1.Controls.Add(this.m_btnOK);
            this.layoutControl1.Controls.Add(this.chkControllerScopeFilter);
            this.layoutControl1.Controls.Add(this.chkAutoRefresh);
            this.layoutControl1.Controls.Add(this.m_navFilterPanel);
            this.layoutControl1.Controls.Add(this.m_createNewEntity);
            this.layoutControl1.Controls.Add(this.m_list);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(1895, 878);
            this.layoutControl1.TabIndex = 7;
            this.layoutControl1.Text = IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // irSiteTreeLookupEdit1
            // 
            this.irSiteTreeLookupEdit1.Location = new System.Drawing.Point(7, 26);
            this.irSiteTreeLookupEdit1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.irSiteTreeLookupEdit1.MenuManager = this.barManager1;
            this.irSiteTreeLookupEdit1.Name = "irSiteTreeLookupEdit1";
            this.irSiteTreeLookupEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.irSiteTreeLookupEdit1.Properties.ContextImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("irSiteTreeLookupEdit1.Properties.ContextImageOptions.Image")));
            this.irSiteTreeLookupEdit1.Properties.DisplayMember = "Name";
            this.irSiteTreeLookupEdit1.Properties.KeyMember = "Key";
            this.irSiteTreeLookupEdit1.Properties.NullText = "No Site Selected";
            this.irSiteTreeLookupEdit1.Properties.TreeList = this.irSiteTreeLookupEdit1TreeList;
            this.irSiteTreeLookupEdit1.Size = new System.Drawing.Size(176, 22);
            this.irSiteTreeLookupEdit1.StyleController = this.layoutControl1;
            this.irSiteTreeLookupEdit1.TabIndex = 9;
            this.irSiteTreeLookupEdit1.EditValueChanged += new System.EventHandler(this.irSiteTreeLookupEdit1_EditValueChanged);
            // 
            // irSiteTreeLookupEdit1TreeList
            // 
            this.irSiteTreeLookupEdit1TreeList.HorzScrollStep = 2;
            this.irSiteTreeLookupEdit1TreeList.KeyFieldName = "Key";
            this.irSiteTreeLookupEdit1TreeList.Location = new System.Drawing.Point(0, 0);
            this.irSiteTreeLookupEdit1TreeList.MinWidth = 16;
            this.irSiteTreeLookupEdit1TreeList.Name = "irSiteTreeLookupEdit1TreeList";
            this.irSiteTreeLookupEdit1TreeList.OptionsBehavior.AutoPopulateColumns = false;
            this.irSiteTreeLookupEdit1TreeList.OptionsBehavior.PopulateServiceColumns = true;
            this.irSiteTreeLookupEdit1TreeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.irSiteTreeLookupEdit1TreeList.OptionsView.ShowHorzLines = false;
            this.irSiteTreeLookupEdit1TreeList.OptionsView.ShowIndentAsRowStyle = true;
            this.irSiteTreeLookupEdit1TreeList.OptionsView.ShowIndicator = false;
            this.irSiteTreeLookupEdit1TreeList.OptionsView.ShowRoot = false;
            this.irSiteTreeLookupEdit1TreeList.OptionsView.ShowVertLines = false;
            this.irSiteTreeLookupEdit1TreeList.ParentFieldName = "ParentKey";
            this.irSiteTreeLookupEdit1TreeList.Size = new System.Drawing.Size(400, 200);
            this.irSiteTreeLookupEdit1TreeList.TabIndex = 0;
            this.irSiteTreeLookupEdit1TreeList.TreeLevelWidth = 14;
            // 
            // btnFilterToSubsites
            // 
            this.btnFilterToSubsites.Checked = true;
            this.btnFilterToSubsites.GroupIndex = 1;
            this.btnFilterToSubsites.ImageOptions.SvgImage = ImageResources.FilterSubItems;
            this.btnFilterToSubsites.ImageOptions.SvgImageSize = new System.Drawing.Size(15, 15);
            this.btnFilterToSubsites.Location = new System.Drawing.Point(187, 21);
            this.btnFilterToSubsites.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnFilterToSubsites.Name = "btnFilterToSubsites";
            this.btnFilterToSubsites.Size = new System.Drawing.Size(25, 27);
            this.btnFilterToSubsites.StyleController = this.layoutControl1;
            this.btnFilterToSubsites.TabIndex = 8;
            this.btnFilterToSubsites.ToolTip = "Filter To Subsites";
            this.btnFilterToSubsites.CheckedChanged += new System.EventHandler(this.btnSiteFilter_CheckedChanged);
            // 
            // btnFilterToSite
            // 
            this.btnFilterToSite.GroupIndex = 1;
            this.btnFilterToSite.ImageOptions.SvgImage = ImageResources.FilterEnable;
            this.btnFilterToSite.ImageOptions.SvgImageSize = new System.Drawing.Size(15, 15);
            this.btnFilterToSite.Location = new System.Drawing.Point(216, 21);
            this.btnFilterToSite.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnFilterToSite.Name = "btnFilterToSite";
            this.btnFilterToSite.Size = new System.Drawing.Size(25, 27);
            this.btnFilterToSite.StyleController = this.layoutControl1;
            this.btnFilterToSite.TabIndex = 7;
            this.btnFilterToSite.TabStop = false;
            this.btnFilterToSite.ToolTip = "Filter To Site";
            this.btnFilterToSite.CheckedChanged += new System.EventHandler(this.btnSiteFilter_CheckedChanged);
            // 
            // btnUnfiltered
            // 
            this.btnUnfiltered.ImageOptions.SvgImage = ImageResources.FilterDisable;
            this.btnUnfiltered.ImageOptions.SvgImageSize = new System.Drawing.Size(15, 15);
            this.btnUnfiltered.Location = new System.Drawing.Point(245, 21);
            this.btnUnfiltered.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnUnfiltered.Name = "btnUnfiltered";
            this.btnUnfiltered.Size = new System.Drawing.Size(25, 27);
            this.btnUnfiltered.StyleController = this.layoutControl1;
            this.btnUnfiltered.TabIndex = 6;
            this.btnUnfiltered.TabStop = false;
            this.btnUnfiltered.ToolTip = "Show All";
            this.btnUnfiltered.Click += new System.EventHandler(this.btnUnfiltered_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(1712, 847);
            this.m_btnCancel.Name = "btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(179, 26);
            this.m_btnCancel.StyleController = this.layoutControl1;
            this.m_btnCancel.TabIndex = 0;
            this.m_btnCancel.Text = IXLAVO.Util.TS.Translate("Cancel");
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.Enabled = false;
            this.m_btnOK.Location = new System.Drawing.Point(1530, 847);
            this.m_btnOK.Name = "btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(178, 26);
            this.m_btnOK.StyleController = this.layoutControl1;
            this.m_btnOK.TabIndex = 1;
            this.m_btnOK.Text = IXLAVO.Util.TS.Translate("OK");
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // chkAutoRefresh
            // 
            this.chkAutoRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkAutoRefresh.Location = new System.Drawing.Point(348, 847);
            this.chkAutoRefresh.MenuManager = this.barManager1;
            this.chkAutoRefresh.Name = "chkAutoRefresh";
            this.chkAutoRefresh.Properties.Caption = IXLAVO.Util.TS.Translate("Auto Refresh");
            this.chkAutoRefresh.Size = new System.Drawing.Size(207, 24);
            this.chkAutoRefresh.StyleController = this.layoutControl1;
            this.chkAutoRefresh.TabIndex = 3;
            this.chkAutoRefresh.CheckedChanged += new System.EventHandler(this.m_chkAutoRefresh_CheckedChanged);
            // 
            // m_createNewEntity
            // 
            this.m_createNewEntity.DropDownControl = this.m_addEntityMenu;
            this.m_createNewEntity.Location = new System.Drawing.Point(4, 847);
            this.m_createNewEntity.Name = "btnCreateNewEntity";
            this.m_createNewEntity.Size = new System.Drawing.Size(340, 27);
            this.m_createNewEntity.StyleController = this.layoutControl1;
            this.m_createNewEntity.TabIndex = 2;
            this.m_createNewEntity.Text = IXLAVO.Util.TS.Translate("Create New");
            this.m_createNewEntity.Click += new System.EventHandler(this.btnCreateNewEntity_Click);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.itemControllerScopeFilter,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.emptySpaceItem1,
            this.splitterItem1,
            this.layoutGroupSiteFilter});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.Root.Size = new System.Drawing.Size(1895, 878);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.m_list;
            this.layoutControlItem1.Location = new System.Drawing.Point(285, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(1606, 843);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.m_navFilterPanel;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 51);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(273, 792);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.m_createNewEntity;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 843);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(344, 31);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.chkAutoRefresh;
            this.layoutControlItem4.Location = new System.Drawing.Point(344, 843);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(211, 31);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // itemControllerScopeFilter
            // 
            this.itemControllerScopeFilter.Control = this.chkControllerScopeFilter;
            this.itemControllerScopeFilter.Location = new System.Drawing.Point(555, 843);
            this.itemControllerScopeFilter.Name = "itemControllerScopeFilter";
            this.itemControllerScopeFilter.Size = new System.Drawing.Size(957, 31);
            this.itemControllerScopeFilter.TextSize = new System.Drawing.Size(0, 0);
            this.itemControllerScopeFilter.TextVisible = false;
            this.itemControllerScopeFilter.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.m_btnOK;
            this.layoutControlItem6.Location = new System.Drawing.Point(1526, 843);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(182, 30);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(182, 30);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(182, 31);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.m_btnCancel;
            this.layoutControlItem7.Location = new System.Drawing.Point(1708, 843);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(183, 30);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(183, 30);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(183, 31);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(1512, 843);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(14, 31);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new System.Drawing.Point(273, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(12, 843);
            // 
            // layoutGroupSiteFilter
            // 
            this.layoutGroupSiteFilter.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemSiteFilter,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem5});
            this.layoutGroupSiteFilter.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupSiteFilter.Name = "layoutGroupSiteFilter";
            this.layoutGroupSiteFilter.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupSiteFilter.Size = new System.Drawing.Size(273, 51);
            this.layoutGroupSiteFilter.TextVisible = false;
            // 
            // layoutItemSiteFilter
            // 
            this.layoutItemSiteFilter.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.layoutItemSiteFilter.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemSiteFilter.Control = this.irSiteTreeLookupEdit1;
            this.layoutItemSiteFilter.Location = new System.Drawing.Point(0, 0);
            this.layoutItemSiteFilter.Name = "layoutItemSiteFilter";
            this.layoutItemSiteFilter.Size = new System.Drawing.Size(180, 45);
            this.layoutItemSiteFilter.Text = IXLAVO.Util.TS.Translate("Site Filter");
            this.layoutItemSiteFilter.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemSiteFilter.TextSize = new System.Drawing.Size(61, 16);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.ContentVertAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.layoutControlItem8.Control = this.btnFilterToSite;
            this.layoutControlItem8.Location = new System.Drawing.Point(209, 0);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(29, 45);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.ContentVertAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.layoutControlItem9.Control = this.btnFilterToSubsites;
            this.layoutControlItem9.Location = new System.Drawing.Point(180, 0);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(29, 45);
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.ContentVertAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.layoutControlItem5.Control = this.btnUnfiltered;
            this.layoutControlItem5.Location = new System.Drawing.Point(238, 0);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(29, 45);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // FindEntityForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(1895, 878);
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IconOptions.SvgImage = ImageResources.Icon_Search;
            this.Name = "frmFindEntity";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = IXLAVO.Util.TS.Translate("Find Entity");
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.m_frmFindEntity_FormClosing);
            this.Shown += new System.EventHandler(this.frmFindEntity_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.m_navFilterPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_addEntityMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkControllerScopeFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.irSiteTreeLookupEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irSiteTreeLookupEdit1TreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoRefresh.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemControllerScopeFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupSiteFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSiteFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private CardHistoryList m_list;
        private DevExpress.XtraNavBar.NavBarControl m_navFilterPanel;
        private DevExpress.XtraBars.PopupMenu m_addEntityMenu;
        private DevExpress.XtraEditors.SimpleButton m_btnOK;
        private DevExpress.XtraEditors.SimpleButton m_btnCancel;
        private DevExpress.XtraEditors.DropDownButton m_createNewEntity;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraNavBar.NavBarGroup grpPresets;
        private DevExpress.XtraEditors.CheckEdit chkAutoRefresh;
        private DevExpress.XtraEditors.CheckEdit chkControllerScopeFilter;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem itemControllerScopeFilter;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.CheckButton btnFilterToSubsites;
        private DevExpress.XtraEditors.CheckButton btnFilterToSite;
        private DevExpress.XtraEditors.SimpleButton btnUnfiltered;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRSiteTreeLookupEdit irSiteTreeLookupEdit1;
        private DevExpress.XtraTreeList.TreeList irSiteTreeLookupEdit1TreeList;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSiteFilter;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupSiteFilter;
    }
}
