namespace Singletons {
	public partial class OAuthSettingsForm : DevExpress.XtraEditors.XtraForm {
		/// <summary>
		/// Holds the bar manager and the four popup menus, so disposing this container disposes
		/// them as well.
		/// </summary>
		private DevExpress.XtraEditors.HyperlinkLabelControl reloadLabel;
		/// <summary>
		/// The eight show and hide items use Ids 0 to 7 and MaxItemId is 8. A new item needs the
		/// next free Id, and MaxItemId must be raised with it.
		/// </summary>
		private DevExpress.XtraBars.BarButtonItem showClientIdBarItem;
		private DevExpress.XtraBars.BarButtonItem hideClientIdBarItem;
		private DevExpress.XtraBars.BarButtonItem showClientSecretBarItem;
		private DevExpress.XtraBars.BarButtonItem hideClientSecretBarItem;
		private DevExpress.XtraBars.BarButtonItem showRedirectUriBarItem;
		private DevExpress.XtraBars.BarButtonItem hideRedirectUriBarItem;
		private DevExpress.XtraBars.BarButtonItem showScopeBarItem;
		private DevExpress.XtraBars.BarButtonItem hideScopeBarItem;
		private DevExpress.XtraEditors.DropDownButton scopeButton;
		private DevExpress.XtraBars.PopupMenu scopePopupMenu;
		private DevExpress.XtraEditors.DropDownButton redirectUriButton;
		private DevExpress.XtraBars.PopupMenu redirectUriPopupMenu;
		private DevExpress.XtraEditors.DropDownButton clientSecretButton;
		private DevExpress.XtraBars.PopupMenu clientSecretPopupMenu;
		private DevExpress.XtraEditors.SimpleButton infoButton;
		private DevExpress.XtraEditors.DropDownButton clientIdButton;
		private DevExpress.XtraBars.PopupMenu clientIdPopupMenu;
		private DevExpress.XtraEditors.PictureEdit logoPictureEdit;
		/// <summary>
		/// This panel sits in providerItem, and reloadLabel sits in settingsGroup. Both start with
		/// Visibility set to Never, so neither appears until code changes that visibility.
		/// </summary>
		private DevExpress.XtraWaitForm.ProgressPanel loadingPanel;
		private DevExpress.XtraLayout.LayoutControlItem saveButtonItem;
		private DevExpress.XtraLayout.LayoutControlItem connectButtonItem;
		private DevExpress.XtraLayout.LayoutControlItem logoItem;
		private DevExpress.XtraLayout.EmptySpaceItem bottomSpaceItem;
		private DevExpress.XtraLayout.LayoutControlItem infoButtonItem;
		private DevExpress.XtraLayout.EmptySpaceItem topSpaceItem;
		private DevExpress.XtraLayout.LayoutControlItem presetItem;
		private DevExpress.XtraLayout.LayoutControlItem emailItem;
		private DevExpress.XtraLayout.LayoutControlGroup credentialsGroup;
		private DevExpress.XtraLayout.LayoutControlItem clientIdEditItem;
		private DevExpress.XtraLayout.LayoutControlItem clientSecretEditItem;
		private DevExpress.XtraLayout.LayoutControlItem providerComboItem;
		private DevExpress.XtraLayout.SimpleLabelItem headerLabelItem;
		private DevExpress.XtraLayout.SimpleLabelItem reloadTextItem;
		private DevExpress.XtraLayout.LayoutControlItem reloadLinkItem;
		private DevExpress.XtraLayout.EmptySpaceItem upperSpaceItem;
		private DevExpress.XtraLayout.EmptySpaceItem lowerSpaceItem;
		private DevExpress.XtraLayout.LayoutControlItem languageItem;

		/// <summary>
		/// Every component is created first, then wrapped in BeginInit/EndInit and
		/// SuspendLayout/ResumeLayout. This lets properties and layout items be set in any order
		/// without a relayout after each assignment. A new control must be created before the
		/// layout item that references it, and added to layoutControl.Controls.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OAuthSettingsForm));
			layoutControl = new DevExpress.XtraLayout.LayoutControl();
			reloadLabel = new DevExpress.XtraEditors.HyperlinkLabelControl();
			providerComboBox = new DevExpress.XtraEditors.ImageComboBoxEdit();
			barManager = new DevExpress.XtraBars.BarManager(components);
			barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			showClientIdBarItem = new DevExpress.XtraBars.BarButtonItem();
			hideClientIdBarItem = new DevExpress.XtraBars.BarButtonItem();
			showClientSecretBarItem = new DevExpress.XtraBars.BarButtonItem();
			hideClientSecretBarItem = new DevExpress.XtraBars.BarButtonItem();
			showRedirectUriBarItem = new DevExpress.XtraBars.BarButtonItem();
			hideRedirectUriBarItem = new DevExpress.XtraBars.BarButtonItem();
			showScopeBarItem = new DevExpress.XtraBars.BarButtonItem();
			hideScopeBarItem = new DevExpress.XtraBars.BarButtonItem();
			progressPanel = new DevExpress.XtraEditors.PanelControl();
			progressControl = new IXLAVO.UI.ctlProgress();
			languageComboBox = new DevExpress.XtraEditors.ImageComboBoxEdit();
			emailEdit = new DevExpress.XtraEditors.TextEdit();
			presetComboBox = new DevExpress.XtraEditors.ImageComboBoxEdit();
			scopeButton = new DevExpress.XtraEditors.DropDownButton();
			scopePopupMenu = new DevExpress.XtraBars.PopupMenu(components);
			redirectUriButton = new DevExpress.XtraEditors.DropDownButton();
			redirectUriPopupMenu = new DevExpress.XtraBars.PopupMenu(components);
			clientSecretButton = new DevExpress.XtraEditors.DropDownButton();
			clientSecretPopupMenu = new DevExpress.XtraBars.PopupMenu(components);
			infoButton = new DevExpress.XtraEditors.SimpleButton();
			clientIdButton = new DevExpress.XtraEditors.DropDownButton();
			clientIdPopupMenu = new DevExpress.XtraBars.PopupMenu(components);
			logoPictureEdit = new DevExpress.XtraEditors.PictureEdit();
			connectButton = new DevExpress.XtraEditors.SimpleButton();
			clientIdEdit = new DevExpress.XtraEditors.TextEdit();
			clientSecretEdit = new DevExpress.XtraEditors.TextEdit();
			saveButton = new DevExpress.XtraEditors.SimpleButton();
			loadingPanel = new DevExpress.XtraWaitForm.ProgressPanel();
			rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
			saveButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
			connectButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
			logoItem = new DevExpress.XtraLayout.LayoutControlItem();
			bottomSpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
			clientIdItem = new DevExpress.XtraLayout.LayoutControlItem();
			infoButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
			clientSecretItem = new DevExpress.XtraLayout.LayoutControlItem();
			redirectUriItem = new DevExpress.XtraLayout.LayoutControlItem();
			scopeItem = new DevExpress.XtraLayout.LayoutControlItem();
			topSpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
			settingsGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
			presetItem = new DevExpress.XtraLayout.LayoutControlItem();
			emailItem = new DevExpress.XtraLayout.LayoutControlItem();
			credentialsGroup = new DevExpress.XtraLayout.LayoutControlGroup();
			clientIdEditItem = new DevExpress.XtraLayout.LayoutControlItem();
			clientSecretEditItem = new DevExpress.XtraLayout.LayoutControlItem();
			providerComboItem = new DevExpress.XtraLayout.LayoutControlItem();
			headerLabelItem = new DevExpress.XtraLayout.SimpleLabelItem();
			providerItem = new DevExpress.XtraLayout.LayoutControlItem();
			settingsGroup = new DevExpress.XtraLayout.LayoutControlGroup();
			reloadTextItem = new DevExpress.XtraLayout.SimpleLabelItem();
			reloadLinkItem = new DevExpress.XtraLayout.LayoutControlItem();
			upperSpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
			lowerSpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
			languageItem = new DevExpress.XtraLayout.LayoutControlItem();
			formItem = new DevExpress.XtraLayout.LayoutControlItem();
			busyItem = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(layoutControl)).BeginInit();
			layoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(providerComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(progressPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(languageComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emailEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(presetComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(scopePopupMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(redirectUriPopupMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(clientSecretPopupMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(clientIdPopupMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(logoPictureEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(clientIdEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(clientSecretEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(rootGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(saveButtonItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(connectButtonItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(logoItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(bottomSpaceItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(clientIdItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(infoButtonItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(clientSecretItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(redirectUriItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(scopeItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(topSpaceItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(settingsGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(presetItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emailItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(credentialsGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(clientIdEditItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(clientSecretEditItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(providerComboItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(headerLabelItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(providerItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(settingsGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(reloadTextItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(reloadLinkItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(upperSpaceItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lowerSpaceItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(languageItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(formItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(busyItem)).BeginInit();
			SuspendLayout();
			// 
			// layoutControl
			// 
			layoutControl.AllowCustomization = false;
			layoutControl.Controls.Add(reloadLabel);
			layoutControl.Controls.Add(providerComboBox);
			layoutControl.Controls.Add(progressPanel);
			layoutControl.Controls.Add(progressControl);
			layoutControl.Controls.Add(languageComboBox);
			layoutControl.Controls.Add(emailEdit);
			layoutControl.Controls.Add(presetComboBox);
			layoutControl.Controls.Add(scopeButton);
			layoutControl.Controls.Add(redirectUriButton);
			layoutControl.Controls.Add(clientSecretButton);
			layoutControl.Controls.Add(infoButton);
			layoutControl.Controls.Add(clientIdButton);
			layoutControl.Controls.Add(logoPictureEdit);
			layoutControl.Controls.Add(connectButton);
			layoutControl.Controls.Add(clientIdEdit);
			layoutControl.Controls.Add(clientSecretEdit);
			layoutControl.Controls.Add(saveButton);
			layoutControl.Controls.Add(loadingPanel);
			layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
			layoutControl.Location = new System.Drawing.Point(0, 0);
			layoutControl.Margin = new System.Windows.Forms.Padding(2);
			layoutControl.Name = ResourceStrings.ReadString(971);
			layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(566, 219, 650, 400));
			layoutControl.Root = rootGroup;
			layoutControl.Size = new System.Drawing.Size(489, 240);
			layoutControl.TabIndex = 0;
			layoutControl.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(971));
			// 
			// reloadLabel
			// 
			reloadLabel.Location = new System.Drawing.Point(394, 192);
			reloadLabel.Name = ResourceStrings.ReadString(3127);
			reloadLabel.Size = new System.Drawing.Size(27, 13);
			reloadLabel.StyleController = layoutControl;
			reloadLabel.TabIndex = 24;
			reloadLabel.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(3182));
			reloadLabel.Click += new System.EventHandler(OnReloadRequested);
			// 
			// providerComboBox
			// 
			providerComboBox.Location = new System.Drawing.Point(328, 38);
			providerComboBox.MenuManager = barManager;
			providerComboBox.Name = ResourceStrings.ReadString(3193);
			providerComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			providerComboBox.Size = new System.Drawing.Size(134, 20);
			providerComboBox.StyleController = layoutControl;
			providerComboBox.TabIndex = 23;
			providerComboBox.EditValueChanged += new System.EventHandler(OnProviderItemChanged);
			// 
			// barManager
			// 
			barManager.DockControls.Add(barDockControlTop);
			barManager.DockControls.Add(barDockControlBottom);
			barManager.DockControls.Add(barDockControlLeft);
			barManager.DockControls.Add(barDockControlRight);
			barManager.Form = this;
			barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
				showClientIdBarItem,
				hideClientIdBarItem,
				showClientSecretBarItem,
				hideClientSecretBarItem,
				showRedirectUriBarItem,
				hideRedirectUriBarItem,
				showScopeBarItem,
				hideScopeBarItem});
			barManager.MaxItemId = 8;
			// 
			// barDockControlTop
			// 
			barDockControlTop.CausesValidation = false;
			barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			barDockControlTop.Location = new System.Drawing.Point(0, 0);
			barDockControlTop.Manager = barManager;
			barDockControlTop.Margin = new System.Windows.Forms.Padding(2);
			barDockControlTop.Size = new System.Drawing.Size(489, 0);
			// 
			// barDockControlBottom
			// 
			barDockControlBottom.CausesValidation = false;
			barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			barDockControlBottom.Location = new System.Drawing.Point(0, 240);
			barDockControlBottom.Manager = barManager;
			barDockControlBottom.Margin = new System.Windows.Forms.Padding(2);
			barDockControlBottom.Size = new System.Drawing.Size(489, 0);
			// 
			// barDockControlLeft
			// 
			barDockControlLeft.CausesValidation = false;
			barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			barDockControlLeft.Location = new System.Drawing.Point(0, 0);
			barDockControlLeft.Manager = barManager;
			barDockControlLeft.Margin = new System.Windows.Forms.Padding(2);
			barDockControlLeft.Size = new System.Drawing.Size(0, 240);
			// 
			// barDockControlRight
			// 
			barDockControlRight.CausesValidation = false;
			barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			barDockControlRight.Location = new System.Drawing.Point(489, 0);
			barDockControlRight.Manager = barManager;
			barDockControlRight.Margin = new System.Windows.Forms.Padding(2);
			barDockControlRight.Size = new System.Drawing.Size(0, 240);
			// 
			// showClientIdBarItem
			// 
			showClientIdBarItem.Caption = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(3222));
			showClientIdBarItem.Id = 0;
			showClientIdBarItem.Name = ResourceStrings.ReadString(3233);
			showClientIdBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ShowClientIdItem);
			// 
			// hideClientIdBarItem
			// 
			hideClientIdBarItem.Caption = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(3286));
			hideClientIdBarItem.Id = 1;
			hideClientIdBarItem.Name = ResourceStrings.ReadString(3295);
			hideClientIdBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(HideClientIdItem);
			// 
			// showClientSecretBarItem
			// 
			showClientSecretBarItem.Caption = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(3222));
			showClientSecretBarItem.Id = 2;
			showClientSecretBarItem.Name = ResourceStrings.ReadString(3346);
			showClientSecretBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ShowClientSecretItem);
			// 
			// hideClientSecretBarItem
			// 
			hideClientSecretBarItem.Caption = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(3286));
			hideClientSecretBarItem.Id = 3;
			hideClientSecretBarItem.Name = ResourceStrings.ReadString(3395);
			hideClientSecretBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(HideClientSecretItem);
			// 
			// showRedirectUriBarItem
			// 
			showRedirectUriBarItem.Caption = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(3222));
			showRedirectUriBarItem.Id = 4;
			showRedirectUriBarItem.Name = ResourceStrings.ReadString(3442);
			showRedirectUriBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ShowRedirectUriItem);
			// 
			// hideRedirectUriBarItem
			// 
			hideRedirectUriBarItem.Caption = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(3286));
			hideRedirectUriBarItem.Id = 5;
			hideRedirectUriBarItem.Name = ResourceStrings.ReadString(3497);
			hideRedirectUriBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(HideRedirectUriItem);
			// 
			// showScopeBarItem
			// 
			showScopeBarItem.Caption = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(3222));
			showScopeBarItem.Id = 6;
			showScopeBarItem.Name = ResourceStrings.ReadString(3550);
			showScopeBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ShowScopeItem);
			// 
			// hideScopeBarItem
			// 
			hideScopeBarItem.Caption = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(3286));
			hideScopeBarItem.Id = 7;
			hideScopeBarItem.Name = ResourceStrings.ReadString(3605);
			hideScopeBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(HideScopeItem);
			// 
			// progressPanel
			// 
			progressPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			progressPanel.Location = new System.Drawing.Point(137, 36);
			progressPanel.Margin = new System.Windows.Forms.Padding(2);
			progressPanel.Name = ResourceStrings.ReadString(3658);
			progressPanel.Size = new System.Drawing.Size(39, 171);
			progressPanel.TabIndex = 21;
			progressPanel.Paint += new System.Windows.Forms.PaintEventHandler(OnPaintPanel);
			// 
			// progressControl
			// 
			progressControl.Appearance.BackColor = System.Drawing.Color.Transparent;
			progressControl.Appearance.Options.UseBackColor = true;
			progressControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			progressControl.Caption = null;
			progressControl.Description = IXLAVO.Util.TS.Translate("");
			progressControl.Location = new System.Drawing.Point(180, 36);
			progressControl.Name = ResourceStrings.ReadString(3675);
			progressControl.Padding = new System.Windows.Forms.Padding(4);
			progressControl.Size = new System.Drawing.Size(17, 171);
			progressControl.TabIndex = 20;
			// 
			// languageComboBox
			// 
			languageComboBox.Location = new System.Drawing.Point(218, 3);
			languageComboBox.Margin = new System.Windows.Forms.Padding(2);
			languageComboBox.Name = ResourceStrings.ReadString(3700);
			languageComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			languageComboBox.Size = new System.Drawing.Size(244, 20);
			languageComboBox.StyleController = layoutControl;
			languageComboBox.TabIndex = 19;
			languageComboBox.SelectedIndexChanged += new System.EventHandler(OnLanguageChanged);
			// 
			// emailEdit
			// 
			emailEdit.Location = new System.Drawing.Point(412, 140);
			emailEdit.Margin = new System.Windows.Forms.Padding(2);
			emailEdit.Name = ResourceStrings.ReadString(3723);
			emailEdit.Properties.MaskSettings.Set(ResourceStrings.ReadString(3738), typeof(DevExpress.Data.Mask.NumericMaskManager));
			emailEdit.Properties.MaskSettings.Set(ResourceStrings.ReadString(3769), ResourceStrings.ReadString(3810));
			emailEdit.Properties.MaskSettings.Set(ResourceStrings.ReadString(3841), ResourceStrings.ReadString(3850));
			emailEdit.Size = new System.Drawing.Size(50, 20);
			emailEdit.StyleController = layoutControl;
			emailEdit.TabIndex = 18;
			// 
			// presetComboBox
			// 
			presetComboBox.Location = new System.Drawing.Point(328, 140);
			presetComboBox.Margin = new System.Windows.Forms.Padding(2);
			presetComboBox.Name = ResourceStrings.ReadString(3853);
			presetComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			presetComboBox.Size = new System.Drawing.Size(50, 20);
			presetComboBox.StyleController = layoutControl;
			presetComboBox.TabIndex = 17;
			presetComboBox.SelectedIndexChanged += new System.EventHandler(OnProviderSelected);
			presetComboBox.SelectedValueChanged += new System.EventHandler(OnProviderIndexChanged);
			// 
			// scopeButton
			// 
			scopeButton.AllowFocus = false;
			scopeButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
			scopeButton.DropDownControl = scopePopupMenu;
			scopeButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			scopeButton.ImageOptions.SvgImage = global::IXLAVO.Integriti.Client.Properties.Resources.ScopeImage;
			scopeButton.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
			scopeButton.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
			scopeButton.Location = new System.Drawing.Point(108, 221);
			scopeButton.Margin = new System.Windows.Forms.Padding(2);
			scopeButton.Name = ResourceStrings.ReadString(3872);
			scopeButton.Size = new System.Drawing.Size(22, 22);
			scopeButton.StyleController = layoutControl;
			scopeButton.TabIndex = 14;
			scopeButton.ToolTip = ResourceStrings.ReadString(3917);
			// 
			// scopePopupMenu
			// 
			scopePopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(showScopeBarItem),
				new DevExpress.XtraBars.LinkPersistInfo(hideScopeBarItem)});
			scopePopupMenu.Manager = barManager;
			scopePopupMenu.Name = ResourceStrings.ReadString(3964);
			// 
			// redirectUriButton
			// 
			redirectUriButton.AllowFocus = false;
			redirectUriButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
			redirectUriButton.DropDownControl = redirectUriPopupMenu;
			redirectUriButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			redirectUriButton.ImageOptions.SvgImage = global::IXLAVO.Integriti.Client.Properties.Resources.RedirectUriImage;
			redirectUriButton.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
			redirectUriButton.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
			redirectUriButton.Location = new System.Drawing.Point(82, 221);
			redirectUriButton.Margin = new System.Windows.Forms.Padding(2);
			redirectUriButton.Name = ResourceStrings.ReadString(4023);
			redirectUriButton.Size = new System.Drawing.Size(22, 22);
			redirectUriButton.StyleController = layoutControl;
			redirectUriButton.TabIndex = 13;
			redirectUriButton.ToolTip = ResourceStrings.ReadString(4068);
			// 
			// redirectUriPopupMenu
			// 
			redirectUriPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(showRedirectUriBarItem),
				new DevExpress.XtraBars.LinkPersistInfo(hideRedirectUriBarItem)});
			redirectUriPopupMenu.Manager = barManager;
			redirectUriPopupMenu.Name = ResourceStrings.ReadString(4115);
			// 
			// clientSecretButton
			// 
			clientSecretButton.AllowFocus = false;
			clientSecretButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
			clientSecretButton.DropDownControl = clientSecretPopupMenu;
			clientSecretButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			clientSecretButton.ImageOptions.SvgImage = global::IXLAVO.Integriti.Client.Properties.Resources.ClientSecretImage;
			clientSecretButton.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
			clientSecretButton.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
			clientSecretButton.Location = new System.Drawing.Point(56, 221);
			clientSecretButton.Margin = new System.Windows.Forms.Padding(2);
			clientSecretButton.Name = ResourceStrings.ReadString(4172);
			clientSecretButton.Size = new System.Drawing.Size(22, 22);
			clientSecretButton.StyleController = layoutControl;
			clientSecretButton.TabIndex = 12;
			clientSecretButton.ToolTip = ResourceStrings.ReadString(4211);
			// 
			// clientSecretPopupMenu
			// 
			clientSecretPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(showClientSecretBarItem),
				new DevExpress.XtraBars.LinkPersistInfo(hideClientSecretBarItem)});
			clientSecretPopupMenu.Manager = barManager;
			clientSecretPopupMenu.Name = ResourceStrings.ReadString(4246);
			// 
			// infoButton
			// 
			infoButton.AllowFocus = false;
			infoButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			infoButton.ImageOptions.SvgImage = global::IXLAVO.Integriti.Client.Properties.Resources.InfoImage;
			infoButton.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
			infoButton.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
			infoButton.Location = new System.Drawing.Point(4, 221);
			infoButton.Margin = new System.Windows.Forms.Padding(2);
			infoButton.Name = ResourceStrings.ReadString(4297);
			infoButton.Size = new System.Drawing.Size(22, 22);
			infoButton.StyleController = layoutControl;
			infoButton.TabIndex = 11;
			infoButton.ToolTip = ResourceStrings.ReadString(4330);
			infoButton.Click += new System.EventHandler(OnFormShown);
			// 
			// clientIdButton
			// 
			clientIdButton.AllowFocus = false;
			clientIdButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
			clientIdButton.DropDownControl = clientIdPopupMenu;
			clientIdButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			clientIdButton.ImageOptions.SvgImage = global::IXLAVO.Integriti.Client.Properties.Resources.ClientIdImage;
			clientIdButton.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
			clientIdButton.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
			clientIdButton.Location = new System.Drawing.Point(30, 221);
			clientIdButton.Margin = new System.Windows.Forms.Padding(2);
			clientIdButton.Name = ResourceStrings.ReadString(4361);
			clientIdButton.Size = new System.Drawing.Size(22, 22);
			clientIdButton.StyleController = layoutControl;
			clientIdButton.TabIndex = 10;
			clientIdButton.ToolTip = ResourceStrings.ReadString(4386);
			// 
			// clientIdPopupMenu
			// 
			clientIdPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(showClientIdBarItem),
				new DevExpress.XtraBars.LinkPersistInfo(hideClientIdBarItem)});
			clientIdPopupMenu.Manager = barManager;
			clientIdPopupMenu.Name = ResourceStrings.ReadString(4423);
			// 
			// logoPictureEdit
			// 
			logoPictureEdit.EditValue = resources.GetObject(ResourceStrings.ReadString(4476));
			logoPictureEdit.Location = new System.Drawing.Point(5, 38);
			logoPictureEdit.Margin = new System.Windows.Forms.Padding(2);
			logoPictureEdit.Name = ResourceStrings.ReadString(4531);
			logoPictureEdit.Properties.AllowFocused = false;
			logoPictureEdit.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			logoPictureEdit.Properties.Appearance.Options.UseBackColor = true;
			logoPictureEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			logoPictureEdit.Properties.ReadOnly = true;
			logoPictureEdit.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
			logoPictureEdit.Properties.ShowEditMenuItem = DevExpress.Utils.DefaultBoolean.False;
			logoPictureEdit.Properties.ShowMenu = false;
			logoPictureEdit.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
			logoPictureEdit.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			logoPictureEdit.Size = new System.Drawing.Size(127, 126);
			logoPictureEdit.StyleController = layoutControl;
			logoPictureEdit.TabIndex = 9;
			logoPictureEdit.DoubleClick += new System.EventHandler(OnHotkeyPressed);
			// 
			// connectButton
			// 
			connectButton.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
			connectButton.Location = new System.Drawing.Point(367, 220);
			connectButton.Margin = new System.Windows.Forms.Padding(2);
			connectButton.Name = ResourceStrings.ReadString(751);
			connectButton.Size = new System.Drawing.Size(95, 22);
			connectButton.StyleController = layoutControl;
			connectButton.TabIndex = 8;
			connectButton.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(770));
			connectButton.Click += new System.EventHandler(OnCancelClick);
			// 
			// clientIdEdit
			// 
			clientIdEdit.EditValue = "";
			clientIdEdit.Location = new System.Drawing.Point(328, 66);
			clientIdEdit.Margin = new System.Windows.Forms.Padding(2);
			clientIdEdit.Name = ResourceStrings.ReadString(4566);
			clientIdEdit.Size = new System.Drawing.Size(134, 20);
			clientIdEdit.StyleController = layoutControl;
			clientIdEdit.TabIndex = 4;
			// 
			// clientSecretEdit
			// 
			clientSecretEdit.EditValue = "";
			clientSecretEdit.Location = new System.Drawing.Point(328, 94);
			clientSecretEdit.Margin = new System.Windows.Forms.Padding(2);
			clientSecretEdit.Name = ResourceStrings.ReadString(4589);
			clientSecretEdit.Properties.PasswordChar = '*';
			clientSecretEdit.Properties.UseSystemPasswordChar = true;
			clientSecretEdit.Size = new System.Drawing.Size(134, 20);
			clientSecretEdit.StyleController = layoutControl;
			clientSecretEdit.TabIndex = 5;
			clientSecretEdit.Enter += new System.EventHandler(OnEmailEnter);
			// 
			// saveButton
			// 
			saveButton.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
			saveButton.Location = new System.Drawing.Point(265, 220);
			saveButton.Margin = new System.Windows.Forms.Padding(2);
			saveButton.Name = ResourceStrings.ReadString(4612);
			saveButton.Size = new System.Drawing.Size(100, 22);
			saveButton.StyleController = layoutControl;
			saveButton.TabIndex = 7;
			saveButton.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(4629));
			saveButton.Click += new System.EventHandler(OnSaveClick);
			// 
			// loadingPanel
			// 
			loadingPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
			loadingPanel.Appearance.Options.UseBackColor = true;
			loadingPanel.Caption = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(4640));
			loadingPanel.Location = new System.Drawing.Point(201, 166);
			loadingPanel.Name = ResourceStrings.ReadString(4699);
			loadingPanel.ShowDescription = false;
			loadingPanel.Size = new System.Drawing.Size(262, 20);
			loadingPanel.StyleController = layoutControl;
			loadingPanel.TabIndex = 23;
			// 
			// rootGroup
			// 
			rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			rootGroup.GroupBordersVisible = false;
			rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				saveButtonItem,
				connectButtonItem,
				logoItem,
				bottomSpaceItem,
				clientIdItem,
				infoButtonItem,
				clientSecretItem,
				redirectUriItem,
				scopeItem,
				topSpaceItem,
				settingsGroup2,
				upperSpaceItem,
				lowerSpaceItem,
				languageItem,
				formItem,
				busyItem});
			rootGroup.Name = ResourceStrings.ReadString(1293);
			rootGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 7, 2, 2);
			rootGroup.Size = new System.Drawing.Size(472, 248);
			rootGroup.TextVisible = false;
			// 
			// saveButtonItem
			// 
			saveButtonItem.AppearanceItemCaption.Options.UseFont = true;
			saveButtonItem.Control = saveButton;
			saveButtonItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
			saveButtonItem.CustomizationFormText = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(4730));
			saveButtonItem.Location = new System.Drawing.Point(262, 217);
			saveButtonItem.MaxSize = new System.Drawing.Size(102, 27);
			saveButtonItem.MinSize = new System.Drawing.Size(102, 27);
			saveButtonItem.Name = ResourceStrings.ReadString(4767);
			saveButtonItem.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 4);
			saveButtonItem.Size = new System.Drawing.Size(102, 27);
			saveButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			saveButtonItem.TextLocation = DevExpress.Utils.Locations.Left;
			saveButtonItem.TextSize = new System.Drawing.Size(0, 0);
			saveButtonItem.TextVisible = false;
			// 
			// connectButtonItem
			// 
			connectButtonItem.Control = connectButton;
			connectButtonItem.Location = new System.Drawing.Point(364, 217);
			connectButtonItem.MaxSize = new System.Drawing.Size(99, 27);
			connectButtonItem.MinSize = new System.Drawing.Size(99, 27);
			connectButtonItem.Name = ResourceStrings.ReadString(4798);
			connectButtonItem.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 3, 1, 4);
			connectButtonItem.Size = new System.Drawing.Size(99, 27);
			connectButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			connectButtonItem.TextSize = new System.Drawing.Size(0, 0);
			connectButtonItem.TextVisible = false;
			// 
			// logoItem
			// 
			logoItem.Control = logoPictureEdit;
			logoItem.Location = new System.Drawing.Point(0, 32);
			logoItem.MaxSize = new System.Drawing.Size(133, 134);
			logoItem.MinSize = new System.Drawing.Size(133, 134);
			logoItem.Name = ResourceStrings.ReadString(4831);
			logoItem.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 4, 4);
			logoItem.Size = new System.Drawing.Size(133, 175);
			logoItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			logoItem.TextSize = new System.Drawing.Size(0, 0);
			logoItem.TextVisible = false;
			// 
			// bottomSpaceItem
			// 
			bottomSpaceItem.AllowHotTrack = false;
			bottomSpaceItem.Location = new System.Drawing.Point(130, 217);
			bottomSpaceItem.Name = ResourceStrings.ReadString(4860);
			bottomSpaceItem.Size = new System.Drawing.Size(132, 27);
			bottomSpaceItem.TextSize = new System.Drawing.Size(0, 0);
			// 
			// clientIdItem
			// 
			clientIdItem.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
			clientIdItem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
			clientIdItem.Control = clientIdButton;
			clientIdItem.Location = new System.Drawing.Point(26, 217);
			clientIdItem.Name = ResourceStrings.ReadString(4891);
			clientIdItem.Size = new System.Drawing.Size(26, 27);
			clientIdItem.TextSize = new System.Drawing.Size(0, 0);
			clientIdItem.TextVisible = false;
			// 
			// infoButtonItem
			// 
			infoButtonItem.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
			infoButtonItem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
			infoButtonItem.Control = infoButton;
			infoButtonItem.Location = new System.Drawing.Point(0, 217);
			infoButtonItem.Name = ResourceStrings.ReadString(4930);
			infoButtonItem.Size = new System.Drawing.Size(26, 27);
			infoButtonItem.TextSize = new System.Drawing.Size(0, 0);
			infoButtonItem.TextVisible = false;
			// 
			// clientSecretItem
			// 
			clientSecretItem.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
			clientSecretItem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
			clientSecretItem.Control = clientSecretButton;
			clientSecretItem.Location = new System.Drawing.Point(52, 217);
			clientSecretItem.Name = ResourceStrings.ReadString(4977);
			clientSecretItem.Size = new System.Drawing.Size(26, 27);
			clientSecretItem.TextSize = new System.Drawing.Size(0, 0);
			clientSecretItem.TextVisible = false;
			// 
			// redirectUriItem
			// 
			redirectUriItem.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
			redirectUriItem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
			redirectUriItem.Control = redirectUriButton;
			redirectUriItem.Location = new System.Drawing.Point(78, 217);
			redirectUriItem.Name = ResourceStrings.ReadString(5030);
			redirectUriItem.Size = new System.Drawing.Size(26, 27);
			redirectUriItem.TextSize = new System.Drawing.Size(0, 0);
			redirectUriItem.TextVisible = false;
			// 
			// scopeItem
			// 
			scopeItem.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
			scopeItem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
			scopeItem.Control = scopeButton;
			scopeItem.Location = new System.Drawing.Point(104, 217);
			scopeItem.Name = ResourceStrings.ReadString(5089);
			scopeItem.Size = new System.Drawing.Size(26, 27);
			scopeItem.TextSize = new System.Drawing.Size(0, 0);
			scopeItem.TextVisible = false;
			// 
			// topSpaceItem
			// 
			topSpaceItem.AllowHotTrack = false;
			topSpaceItem.Location = new System.Drawing.Point(0, 0);
			topSpaceItem.Name = ResourceStrings.ReadString(5148);
			topSpaceItem.Size = new System.Drawing.Size(215, 22);
			topSpaceItem.TextSize = new System.Drawing.Size(0, 0);
			// 
			// settingsGroup2
			// 
			settingsGroup2.GroupBordersVisible = false;
			settingsGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				presetItem,
				emailItem,
				credentialsGroup,
				headerLabelItem,
				providerItem,
				settingsGroup});
			settingsGroup2.Location = new System.Drawing.Point(197, 32);
			settingsGroup2.Name = ResourceStrings.ReadString(5179);
			settingsGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			settingsGroup2.Size = new System.Drawing.Size(266, 175);
			settingsGroup2.TextVisible = false;
			// 
			// presetItem
			// 
			presetItem.Control = presetComboBox;
			presetItem.Location = new System.Drawing.Point(0, 102);
			presetItem.Name = ResourceStrings.ReadString(5226);
			presetItem.Padding = new DevExpress.XtraLayout.Utils.Padding(23, 3, 4, 4);
			presetItem.Size = new System.Drawing.Size(182, 28);
			presetItem.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(5259));
			presetItem.TextSize = new System.Drawing.Size(94, 13);
			// 
			// emailItem
			// 
			emailItem.Control = emailEdit;
			emailItem.Location = new System.Drawing.Point(182, 102);
			emailItem.Name = ResourceStrings.ReadString(5272);
			emailItem.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 3, 4, 4);
			emailItem.Size = new System.Drawing.Size(84, 28);
			emailItem.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(5301));
			emailItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			emailItem.TextSize = new System.Drawing.Size(20, 13);
			emailItem.TextToControlDistance = 10;
			// 
			// credentialsGroup
			// 
			credentialsGroup.GroupBordersVisible = false;
			credentialsGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				clientIdEditItem,
				clientSecretEditItem,
				providerComboItem});
			credentialsGroup.Location = new System.Drawing.Point(0, 0);
			credentialsGroup.Name = ResourceStrings.ReadString(5310);
			credentialsGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			credentialsGroup.Size = new System.Drawing.Size(266, 84);
			credentialsGroup.TextVisible = false;
			// 
			// clientIdEditItem
			// 
			clientIdEditItem.Control = clientIdEdit;
			clientIdEditItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
			clientIdEditItem.CustomizationFormText = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(5355));
			clientIdEditItem.Location = new System.Drawing.Point(0, 28);
			clientIdEditItem.Name = ResourceStrings.ReadString(5392);
			clientIdEditItem.Padding = new DevExpress.XtraLayout.Utils.Padding(23, 3, 4, 4);
			clientIdEditItem.Size = new System.Drawing.Size(266, 28);
			clientIdEditItem.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(5429));
			clientIdEditItem.TextLocation = DevExpress.Utils.Locations.Left;
			clientIdEditItem.TextSize = new System.Drawing.Size(94, 13);
			// 
			// clientSecretEditItem
			// 
			clientSecretEditItem.Control = clientSecretEdit;
			clientSecretEditItem.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
			clientSecretEditItem.CustomizationFormText = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(5448));
			clientSecretEditItem.Location = new System.Drawing.Point(0, 56);
			clientSecretEditItem.Name = ResourceStrings.ReadString(5485);
			clientSecretEditItem.Padding = new DevExpress.XtraLayout.Utils.Padding(23, 3, 4, 4);
			clientSecretEditItem.Size = new System.Drawing.Size(266, 28);
			clientSecretEditItem.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(5522));
			clientSecretEditItem.TextLocation = DevExpress.Utils.Locations.Left;
			clientSecretEditItem.TextSize = new System.Drawing.Size(94, 13);
			// 
			// providerComboItem
			// 
			providerComboItem.Control = providerComboBox;
			providerComboItem.Location = new System.Drawing.Point(0, 0);
			providerComboItem.Name = ResourceStrings.ReadString(5355);
			providerComboItem.Padding = new DevExpress.XtraLayout.Utils.Padding(23, 3, 4, 4);
			providerComboItem.Size = new System.Drawing.Size(266, 28);
			providerComboItem.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(5539));
			providerComboItem.TextSize = new System.Drawing.Size(94, 13);
			// 
			// headerLabelItem
			// 
			headerLabelItem.AllowHotTrack = false;
			headerLabelItem.AppearanceItemCaption.Font = new System.Drawing.Font(ResourceStrings.ReadString(5562), 9F, System.Drawing.FontStyle.Bold);
			headerLabelItem.AppearanceItemCaption.Options.UseFont = true;
			headerLabelItem.Location = new System.Drawing.Point(0, 84);
			headerLabelItem.Name = ResourceStrings.ReadString(5575);
			headerLabelItem.Size = new System.Drawing.Size(266, 18);
			headerLabelItem.Text = IXLAVO.Util.TS.Translate(IXLAVO.Util.TS.GetCurrentTranslationLanguage(), ResourceStrings.ReadString(5612));
			headerLabelItem.TextSize = new System.Drawing.Size(94, 14);
			// 
			// providerItem
			// 
			providerItem.Control = loadingPanel;
			providerItem.Location = new System.Drawing.Point(0, 130);
			providerItem.MaxSize = new System.Drawing.Size(0, 24);
			providerItem.MinSize = new System.Drawing.Size(104, 24);
			providerItem.Name = ResourceStrings.ReadString(5627);
			providerItem.Size = new System.Drawing.Size(266, 24);
			providerItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			providerItem.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(5662));
			providerItem.TextSize = new System.Drawing.Size(0, 0);
			providerItem.TextVisible = false;
			providerItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// settingsGroup
			// 
			settingsGroup.GroupBordersVisible = false;
			settingsGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				reloadTextItem,
				reloadLinkItem});
			settingsGroup.Location = new System.Drawing.Point(0, 154);
			settingsGroup.Name = ResourceStrings.ReadString(5677);
			settingsGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			settingsGroup.Size = new System.Drawing.Size(266, 21);
			settingsGroup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// reloadTextItem
			// 
			reloadTextItem.AllowHotTrack = false;
			reloadTextItem.AutoSizeMode = DevExpress.XtraLayout.SimpleLabelAutoSizeMode.Vertical;
			reloadTextItem.Location = new System.Drawing.Point(0, 0);
			reloadTextItem.Name = ResourceStrings.ReadString(5748);
			reloadTextItem.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
			reloadTextItem.Size = new System.Drawing.Size(191, 21);
			reloadTextItem.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			reloadTextItem.TextSize = new System.Drawing.Size(183, 13);
			// 
			// reloadLinkItem
			// 
			reloadLinkItem.Control = reloadLabel;
			reloadLinkItem.Location = new System.Drawing.Point(191, 0);
			reloadLinkItem.Name = ResourceStrings.ReadString(5448);
			reloadLinkItem.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
			reloadLinkItem.Size = new System.Drawing.Size(75, 21);
			reloadLinkItem.TextSize = new System.Drawing.Size(0, 0);
			reloadLinkItem.TextVisible = false;
			// 
			// upperSpaceItem
			// 
			upperSpaceItem.AllowHotTrack = false;
			upperSpaceItem.Location = new System.Drawing.Point(0, 22);
			upperSpaceItem.Name = ResourceStrings.ReadString(5803);
			upperSpaceItem.Size = new System.Drawing.Size(463, 10);
			upperSpaceItem.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lowerSpaceItem
			// 
			lowerSpaceItem.AllowHotTrack = false;
			lowerSpaceItem.Location = new System.Drawing.Point(0, 207);
			lowerSpaceItem.Name = ResourceStrings.ReadString(5834);
			lowerSpaceItem.Size = new System.Drawing.Size(463, 10);
			lowerSpaceItem.TextSize = new System.Drawing.Size(0, 0);
			// 
			// languageItem
			// 
			languageItem.AppearanceItemCaption.Options.UseTextOptions = true;
			languageItem.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			languageItem.Control = languageComboBox;
			languageItem.Location = new System.Drawing.Point(215, 0);
			languageItem.Name = ResourceStrings.ReadString(5865);
			languageItem.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 3, 1, 1);
			languageItem.Size = new System.Drawing.Size(248, 22);
			languageItem.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(5902));
			languageItem.TextSize = new System.Drawing.Size(0, 0);
			languageItem.TextVisible = false;
			// 
			// formItem
			// 
			formItem.Control = progressControl;
			formItem.Location = new System.Drawing.Point(176, 32);
			formItem.Name = ResourceStrings.ReadString(5919);
			formItem.Size = new System.Drawing.Size(21, 175);
			formItem.TextSize = new System.Drawing.Size(0, 0);
			formItem.TextVisible = false;
			// 
			// busyItem
			// 
			busyItem.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
			busyItem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
			busyItem.Control = progressPanel;
			busyItem.Location = new System.Drawing.Point(133, 32);
			busyItem.Name = ResourceStrings.ReadString(5956);
			busyItem.Size = new System.Drawing.Size(43, 175);
			busyItem.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(5987));
			busyItem.TextSize = new System.Drawing.Size(0, 0);
			busyItem.TextVisible = false;
			// 
			// OAuthSettingsForm
			// 
			AcceptButton = saveButton;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(489, 240);
			Controls.Add(layoutControl);
			Controls.Add(barDockControlLeft);
			Controls.Add(barDockControlRight);
			Controls.Add(barDockControlBottom);
			Controls.Add(barDockControlTop);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			Margin = new System.Windows.Forms.Padding(2);
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new System.Drawing.Size(491, 272);
			Name = ResourceStrings.ReadString(6030);
			Opacity = 0.99D;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(6059));
			TopMost = true;
			FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnFormClosing);
			Load += new System.EventHandler(OnClientIdEditChanged);
			KeyDown += new System.Windows.Forms.KeyEventHandler(OnEscapeKey);
			((System.ComponentModel.ISupportInitialize)(layoutControl)).EndInit();
			layoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(providerComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(progressPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(languageComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emailEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(presetComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(scopePopupMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(redirectUriPopupMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(clientSecretPopupMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(clientIdPopupMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(logoPictureEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(clientIdEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(clientSecretEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(rootGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(saveButtonItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(connectButtonItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(logoItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(bottomSpaceItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(clientIdItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(infoButtonItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(clientSecretItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(redirectUriItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(scopeItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(topSpaceItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(settingsGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(presetItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emailItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(credentialsGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(clientIdEditItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(clientSecretEditItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(providerComboItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(headerLabelItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(providerItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(settingsGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(reloadTextItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(reloadLinkItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(upperSpaceItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lowerSpaceItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(languageItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(formItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(busyItem)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
