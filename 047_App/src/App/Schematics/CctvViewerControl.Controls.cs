namespace App.Schematics
{
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.Utils;
	using DevExpress.Utils.Win;
	using DevExpress.XtraBars;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.ButtonPanel;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Repository;
	using IXLAVO.Integriti.Integration.Client;

	public partial class CctvViewerControl : XtraUserControl, ICCTVViewerControl
	{
		/// <summary>
		/// Builds the whole control tree of the viewer in one pass: create every child, suspend
		/// layout on the containers, set properties and event wiring, then end init and resume
		/// layout in matching order. Every BeginInit and SuspendLayout below has an EndInit or
		/// ResumeLayout near the end, so adding a control here means adding both halves or layout
		/// stays suspended.
		/// </summary>
		private void InitializeControls()
		{
			// The container owns the two popup menus and the bar manager so they are disposed with
			// this control; they take it as a constructor argument.
			components = new System.ComponentModel.Container();
			// The image options for the flyout's Close button are built up front because the
			// button is created inline inside an array and cannot have its properties set
			// afterwards.
			DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions1 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
			toolbarPanel = new PanelControl();
			viewerHost = new PtzControlPanel();
			playbackButton = new SimpleButton();
			controlBarFlyout = new FlyoutPanel();
			controlBarFlyoutContent = new FlyoutPanelControl();
			audioSeparator = new SeparatorControl();
			ptzPanel = new PanelControl();
			ptzPanelSeparator = new SeparatorControl();
			audioTalkButton = new SimpleButton();
			audioMuteButton = new SimpleButton();
			audioButton = new SimpleButton();
			audioListenButton = new SimpleButton();
			ptzSeparator = new SeparatorControl();
			audioPanel = new PanelControl();
			audioPanelSeparator = new SeparatorControl();
			ptzZoomOutButton = new SimpleButton();
			ptzPresetButton = new SimpleButton();
			ptzZoomInButton = new SimpleButton();
			ptzLeftButton = new SimpleButton();
			playbackSeparator = new SeparatorControl();
			deviceNameButton = new SimpleButton();
			exportSeparator = new SeparatorControl();
			exportButton = new SimpleButton();
			pinSeparator = new SeparatorControl();
			pinButton = new SimpleButton();
			viewerSeparator = new SeparatorControl();
			fullscreenButton = new SimpleButton();
			snapshotSeparator = new SeparatorControl();
			mainFlyout = new FlyoutPanel();
			mainFlyoutContent = new FlyoutPanelControl();
			viewerHostLink = new PtzControl();
			// Both popup menus and the bar manager are registered with the components container,
			// unlike the plain controls, which are owned through the Controls collections instead.
			ptzContextMenu = new PopupMenu(components);
			barManager = new BarManager(components);
			bottomDock = new BarDockControl();
			leftDock = new BarDockControl();
			topDock = new BarDockControl();
			rightDock = new BarDockControl();
			zoomBarItem = new BarEditItem();
			zoomTrackBar = new RepositoryItemZoomTrackBar();
			focusBarItem = new BarEditItem();
			focusTrackBar = new RepositoryItemZoomTrackBar();
			gotoBarItem = new BarButtonItem();
			ptzTourBarItem = new BarButtonItem();
			ptzPresetBarItem = new BarButtonItem();
			speedBarItem = new BarEditItem();
			speedComboBox = new RepositoryItemComboBox();
			emptyStateLabel = new LabelControl();
			viewerContextMenu = new PopupMenu(components);
			((System.ComponentModel.ISupportInitialize)toolbarPanel).BeginInit();
			toolbarPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)controlBarFlyout).BeginInit();
			controlBarFlyout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)controlBarFlyoutContent).BeginInit();
			controlBarFlyoutContent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)audioSeparator).BeginInit();
			((System.ComponentModel.ISupportInitialize)ptzPanel).BeginInit();
			ptzPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)ptzPanelSeparator).BeginInit();
			((System.ComponentModel.ISupportInitialize)ptzSeparator).BeginInit();
			((System.ComponentModel.ISupportInitialize)audioPanel).BeginInit();
			audioPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)audioPanelSeparator).BeginInit();
			((System.ComponentModel.ISupportInitialize)playbackSeparator).BeginInit();
			((System.ComponentModel.ISupportInitialize)exportSeparator).BeginInit();
			((System.ComponentModel.ISupportInitialize)pinSeparator).BeginInit();
			((System.ComponentModel.ISupportInitialize)viewerSeparator).BeginInit();
			((System.ComponentModel.ISupportInitialize)snapshotSeparator).BeginInit();
			((System.ComponentModel.ISupportInitialize)mainFlyout).BeginInit();
			mainFlyout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)mainFlyoutContent).BeginInit();
			mainFlyoutContent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)ptzContextMenu).BeginInit();
			((System.ComponentModel.ISupportInitialize)barManager).BeginInit();
			((System.ComponentModel.ISupportInitialize)zoomTrackBar).BeginInit();
			((System.ComponentModel.ISupportInitialize)focusTrackBar).BeginInit();
			((System.ComponentModel.ISupportInitialize)speedComboBox).BeginInit();
			((System.ComponentModel.ISupportInitialize)viewerContextMenu).BeginInit();
			// Layout of the user control itself is suspended last and resumed last, so docking of
			// all children is computed once after every Dock and Size value is in place.
			this.SuspendLayout();
			//
			// toolbarPanel
			//
			toolbarPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			toolbarPanel.Appearance.BackColor = Color.Transparent;
			toolbarPanel.Appearance.Options.UseBackColor = true;
			toolbarPanel.Controls.Add(viewerHost);
			toolbarPanel.Location = new Point(0, 0);
			// The Name strings differ from the field names; lookups by Name or designer
			// serialization must use these strings, not the field names.
			toolbarPanel.Name = "m_cctvPanel";
			toolbarPanel.Size = new Size(608, 467);
			toolbarPanel.TabIndex = 0;
			// The same click, move and wheel handlers are attached to the panel, the video host,
			// the empty-state label and the control itself, because each child swallows mouse
			// input and the handlers would otherwise fire only over uncovered areas.
			toolbarPanel.MouseClick += new MouseEventHandler(OnViewerMouseDown);
			toolbarPanel.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			toolbarPanel.MouseWheel += new MouseEventHandler(HandleMouseWheel);
			//
			// viewerHost
			//
			viewerHost.Appearance.BackColor = Color.Green;
			viewerHost.Appearance.Options.UseBackColor = true;
			viewerHost.Location = new Point(0, 0);
			viewerHost.Margin = new Padding(2, 3, 2, 3);
			viewerHost.Name = "VideoContainer";
			viewerHost.Size = new Size(608, 467);
			viewerHost.TabIndex = 0;
			viewerHost.MouseClick += new MouseEventHandler(OnViewerMouseDown);
			viewerHost.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			viewerHost.MouseWheel += new MouseEventHandler(HandleMouseWheel);
			//
			// playbackButton
			//
			playbackButton.ButtonStyle = BorderStyles.NoBorder;
			// The bar's buttons use Dock Left or Right, so their visual order is decided by
			// docking order in the Controls collection, not by the Location values, which only
			// reflect the designer's last layout.
			playbackButton.Dock = DockStyle.Right;
			playbackButton.ImageOptions.Location = ImageLocation.MiddleCenter;
			playbackButton.ImageOptions.SvgImage = ImageResources.CCTV_Settings;
			playbackButton.ImageOptions.SvgImageSize = new Size(20, 20);
			playbackButton.Location = new Point(580, 2);
			playbackButton.Margin = new Padding(2, 3, 2, 3);
			playbackButton.Name = "btnSettings";
			playbackButton.Size = new Size(27, 27);
			playbackButton.TabIndex = 8;
			playbackButton.ToolTip = "Extra Options";
			// The settings button opens the settings popup at the cursor rather than at a fixed
			// position.
			playbackButton.Click += new System.EventHandler(ToggleMenuAtCursor);
			//
			// controlBarFlyout
			//
			controlBarFlyout.AllowDrop = true;
			controlBarFlyout.AnimationRate = 60;
			controlBarFlyout.Controls.Add(controlBarFlyoutContent);
			controlBarFlyout.Location = new Point(-1, 435);
			controlBarFlyout.LookAndFeel.SkinName = "DevExpress Dark Style";
			controlBarFlyout.LookAndFeel.UseDefaultLookAndFeel = false;
			controlBarFlyout.Margin = new Padding(2, 3, 2, 3);
			controlBarFlyout.Name = "flyoutPanelControlBar";
			controlBarFlyout.Options.AnchorType = PopupToolWindowAnchor.Bottom;
			controlBarFlyout.Options.AnimationType = PopupToolWindowAnimation.Slide;
			controlBarFlyout.OptionsButtonPanel.ButtonPanelHeight = 21;
			// OwnerControl ties the flyout's position to this control, so the bar follows the
			// viewer when it moves or resizes.
			controlBarFlyout.OwnerControl = this;
			controlBarFlyout.Size = new Size(609, 31);
			controlBarFlyout.TabIndex = 2;
			// Shown and Hiding are hooked so that focus can move back to the host and viewer when
			// the bar goes away; both flyouts share the Shown handler.
			controlBarFlyout.Shown += new FlyoutPanelEventHandler(OnFlyoutObjectChosen);
			controlBarFlyout.Hiding += new FlyoutPanelEventHandler(ActivateHostAndViewer);
			//
			// controlBarFlyoutContent
			//
			controlBarFlyoutContent.Appearance.BackColor = Color.Transparent;
			controlBarFlyoutContent.Appearance.Options.UseBackColor = true;
			// Order of Add matters for docking: controls added earlier are docked later, so the
			// sequence here sets the left-to-right order of the bar's buttons and separators.
			controlBarFlyoutContent.Controls.Add(audioSeparator);
			controlBarFlyoutContent.Controls.Add(ptzPanel);
			controlBarFlyoutContent.Controls.Add(audioButton);
			controlBarFlyoutContent.Controls.Add(audioListenButton);
			controlBarFlyoutContent.Controls.Add(ptzSeparator);
			controlBarFlyoutContent.Controls.Add(audioPanel);
			controlBarFlyoutContent.Controls.Add(ptzZoomInButton);
			controlBarFlyoutContent.Controls.Add(ptzLeftButton);
			controlBarFlyoutContent.Controls.Add(playbackSeparator);
			controlBarFlyoutContent.Controls.Add(deviceNameButton);
			controlBarFlyoutContent.Controls.Add(exportSeparator);
			controlBarFlyoutContent.Controls.Add(exportButton);
			controlBarFlyoutContent.Controls.Add(pinSeparator);
			controlBarFlyoutContent.Controls.Add(pinButton);
			controlBarFlyoutContent.Controls.Add(viewerSeparator);
			controlBarFlyoutContent.Controls.Add(fullscreenButton);
			controlBarFlyoutContent.Controls.Add(snapshotSeparator);
			controlBarFlyoutContent.Controls.Add(playbackButton);
			controlBarFlyoutContent.Dock = DockStyle.Fill;
			controlBarFlyoutContent.FlyoutPanel = controlBarFlyout;
			controlBarFlyoutContent.Location = new Point(0, 0);
			controlBarFlyoutContent.Margin = new Padding(2, 3, 2, 3);
			controlBarFlyoutContent.Name = "flyoutControlBar";
			controlBarFlyoutContent.Size = new Size(609, 31);
			controlBarFlyoutContent.TabIndex = 0;
			// Mouse movement over the bar background is routed to the same handler as the video
			// area, so moving across the bar does not look like leaving the viewer.
			controlBarFlyoutContent.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// audioSeparator
			//
			audioSeparator.Dock = DockStyle.Right;
			audioSeparator.LineColor = Color.FromArgb(224, 224, 224);
			audioSeparator.LineOrientation = Orientation.Vertical;
			audioSeparator.Location = new Point(325, 2);
			audioSeparator.Margin = new Padding(2, 3, 2, 3);
			audioSeparator.Name = "separatorAudio";
			audioSeparator.Padding = new Padding(6, 7, 6, 7);
			audioSeparator.Size = new Size(20, 27);
			audioSeparator.TabIndex = 2;
			audioSeparator.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// ptzPanel
			//
			ptzPanel.Controls.Add(ptzPanelSeparator);
			ptzPanel.Controls.Add(audioTalkButton);
			ptzPanel.Controls.Add(audioMuteButton);
			ptzPanel.Dock = DockStyle.Right;
			ptzPanel.Location = new Point(345, 2);
			ptzPanel.Margin = new Padding(2, 3, 2, 3);
			ptzPanel.Name = "pnlVolume";
			ptzPanel.Size = new Size(67, 27);
			ptzPanel.TabIndex = 6;
			// The volume panel starts hidden; it only appears while hovering the audio button or
			// the panel itself.
			ptzPanel.Visible = false;
			// The panel's MouseLeave uses the timer-driven variant so that moving from the panel
			// back to the audio button does not hide it in between.
			ptzPanel.MouseLeave += new System.EventHandler(HideSecondaryPanelIfOutsideTick);
			//
			// ptzPanelSeparator
			//
			ptzPanelSeparator.Dock = DockStyle.Fill;
			ptzPanelSeparator.LineColor = Color.FromArgb(224, 224, 224);
			ptzPanelSeparator.Location = new Point(24, 2);
			ptzPanelSeparator.Margin = new Padding(2, 3, 2, 3);
			ptzPanelSeparator.Name = "separatorControl3";
			ptzPanelSeparator.Padding = new Padding(6, 7, 6, 7);
			ptzPanelSeparator.Size = new Size(19, 23);
			ptzPanelSeparator.TabIndex = 2;
			ptzPanelSeparator.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// audioTalkButton
			//
			audioTalkButton.ButtonStyle = BorderStyles.NoBorder;
			audioTalkButton.Dock = DockStyle.Right;
			audioTalkButton.ImageOptions.Location = ImageLocation.MiddleCenter;
			audioTalkButton.ImageOptions.SvgImage = ImageResources.CCTV_Audio_VolumeUp;
			audioTalkButton.ImageOptions.SvgImageSize = new Size(20, 20);
			audioTalkButton.Location = new Point(43, 2);
			audioTalkButton.Margin = new Padding(2, 3, 2, 3);
			audioTalkButton.Name = "btnVolumeUp";
			audioTalkButton.Size = new Size(22, 23);
			audioTalkButton.TabIndex = 1;
			audioTalkButton.ToolTip = "Volume Up";
			// Volume up and volume down go to separate handlers, each carrying its own audio
			// command.
			audioTalkButton.Click += new System.EventHandler(OnAudioCommand8Click);
			//
			// audioMuteButton
			//
			audioMuteButton.ButtonStyle = BorderStyles.NoBorder;
			audioMuteButton.Dock = DockStyle.Left;
			audioMuteButton.ImageOptions.Location = ImageLocation.MiddleCenter;
			audioMuteButton.ImageOptions.SvgImage = ImageResources.CCTV_Audio_VolumeDown;
			audioMuteButton.ImageOptions.SvgImageSize = new Size(20, 20);
			audioMuteButton.Location = new Point(2, 2);
			audioMuteButton.Margin = new Padding(2, 3, 2, 3);
			audioMuteButton.Name = "btnVolumeDown";
			audioMuteButton.Size = new Size(22, 23);
			audioMuteButton.TabIndex = 0;
			audioMuteButton.ToolTip = "Volume Down";
			audioMuteButton.Click += new System.EventHandler(OnAudioCommand16Click);
			//
			// audioButton
			//
			audioButton.ButtonStyle = BorderStyles.NoBorder;
			audioButton.Dock = DockStyle.Right;
			audioButton.ImageOptions.Location = ImageLocation.MiddleCenter;
			audioButton.ImageOptions.SvgImage = ImageResources.CCTV_Audio_Mute;
			audioButton.ImageOptions.SvgImageSize = new Size(20, 20);
			audioButton.Location = new Point(412, 2);
			audioButton.Margin = new Padding(2, 3, 2, 3);
			audioButton.Name = "btnAudio";
			audioButton.Size = new Size(27, 27);
			audioButton.TabIndex = 1;
			audioButton.ToolTip = "Volume Mute/Unmute";
			audioButton.Click += new System.EventHandler(OnAudioMuteClick);
			// Enter shows the volume panel, leave hides it only when the pointer is outside both
			// the button and the panel, and move keeps it open while hovering.
			audioButton.MouseEnter += new System.EventHandler(ShowSecondaryPanel);
			audioButton.MouseLeave += new System.EventHandler(HideSecondaryPanelIfOutside);
			audioButton.MouseMove += new MouseEventHandler(OnSecondaryPanelMouseDown);
			//
			// audioListenButton
			//
			audioListenButton.ButtonStyle = BorderStyles.NoBorder;
			audioListenButton.Dock = DockStyle.Right;
			audioListenButton.ImageOptions.Location = ImageLocation.MiddleCenter;
			audioListenButton.ImageOptions.SvgImage = ImageResources.CCTV_Audio_MicOff;
			audioListenButton.ImageOptions.SvgImageSize = new Size(20, 20);
			audioListenButton.Location = new Point(439, 2);
			audioListenButton.Margin = new Padding(2, 3, 2, 3);
			audioListenButton.Name = "btnPTT";
			audioListenButton.Size = new Size(27, 27);
			audioListenButton.TabIndex = 4;
			audioListenButton.ToolTip = "Microphone On/Off";
			audioListenButton.Click += new System.EventHandler(OnMicToggleClick);
			//
			// ptzSeparator
			//
			ptzSeparator.Dock = DockStyle.Left;
			ptzSeparator.LineColor = Color.FromArgb(224, 224, 224);
			ptzSeparator.LineOrientation = Orientation.Vertical;
			ptzSeparator.Location = new Point(259, 2);
			ptzSeparator.Margin = new Padding(2, 3, 2, 3);
			ptzSeparator.Name = "separatorPTZ";
			ptzSeparator.Padding = new Padding(6, 7, 6, 7);
			ptzSeparator.Size = new Size(20, 27);
			ptzSeparator.TabIndex = 7;
			ptzSeparator.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// audioPanel
			//
			audioPanel.Controls.Add(audioPanelSeparator);
			audioPanel.Controls.Add(ptzZoomOutButton);
			audioPanel.Controls.Add(ptzPresetButton);
			audioPanel.Dock = DockStyle.Left;
			audioPanel.Location = new Point(192, 2);
			audioPanel.Margin = new Padding(2, 3, 2, 3);
			audioPanel.Name = "pnlZoom";
			audioPanel.Size = new Size(67, 27);
			audioPanel.TabIndex = 5;
			audioPanel.Visible = false;
			audioPanel.MouseLeave += new System.EventHandler(HideOverlayPanelIfOutsideTick);
			//
			// audioPanelSeparator
			//
			audioPanelSeparator.Dock = DockStyle.Fill;
			audioPanelSeparator.LineColor = Color.FromArgb(224, 224, 224);
			audioPanelSeparator.Location = new Point(24, 2);
			audioPanelSeparator.Margin = new Padding(2, 3, 2, 3);
			audioPanelSeparator.Name = "separatorControl2";
			audioPanelSeparator.Padding = new Padding(6, 7, 6, 7);
			audioPanelSeparator.Size = new Size(19, 23);
			audioPanelSeparator.TabIndex = 2;
			audioPanelSeparator.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// ptzZoomOutButton
			//
			ptzZoomOutButton.ButtonStyle = BorderStyles.NoBorder;
			ptzZoomOutButton.Dock = DockStyle.Right;
			ptzZoomOutButton.ImageOptions.Location = ImageLocation.MiddleCenter;
			ptzZoomOutButton.ImageOptions.SvgImage = ImageResources.CCTV_PTZ_ZoomIn;
			ptzZoomOutButton.ImageOptions.SvgImageSize = new Size(20, 20);
			ptzZoomOutButton.Location = new Point(43, 2);
			ptzZoomOutButton.Margin = new Padding(2, 3, 2, 3);
			ptzZoomOutButton.Name = "btnZoomIn";
			ptzZoomOutButton.Size = new Size(22, 23);
			ptzZoomOutButton.TabIndex = 1;
			ptzZoomOutButton.ToolTip = "Zoom In";
			// Zoom uses MouseDown and MouseUp instead of Click: the lens moves while the button is
			// held and stops on release. Both zoom buttons share the handlers, so the handler must
			// tell them apart by sender.
			ptzZoomOutButton.MouseDown += new MouseEventHandler(OnPtzMouseDown);
			ptzZoomOutButton.MouseUp += new MouseEventHandler(OnPtzMouseUp);
			//
			// ptzPresetButton
			//
			ptzPresetButton.ButtonStyle = BorderStyles.NoBorder;
			ptzPresetButton.Dock = DockStyle.Left;
			ptzPresetButton.ImageOptions.Location = ImageLocation.MiddleCenter;
			ptzPresetButton.ImageOptions.SvgImage = ImageResources.CCTV_PTZ_ZoomOut;
			ptzPresetButton.ImageOptions.SvgImageSize = new Size(20, 20);
			ptzPresetButton.Location = new Point(2, 2);
			ptzPresetButton.Margin = new Padding(2, 3, 2, 3);
			ptzPresetButton.Name = "btnZoomOut";
			ptzPresetButton.Size = new Size(22, 23);
			ptzPresetButton.TabIndex = 0;
			ptzPresetButton.ToolTip = "Zoom Out";
			ptzPresetButton.MouseDown += new MouseEventHandler(OnPtzMouseDown);
			ptzPresetButton.MouseUp += new MouseEventHandler(OnPtzMouseUp);
			//
			// ptzZoomInButton
			//
			ptzZoomInButton.ButtonStyle = BorderStyles.NoBorder;
			ptzZoomInButton.Dock = DockStyle.Left;
			ptzZoomInButton.ImageOptions.Location = ImageLocation.MiddleCenter;
			ptzZoomInButton.ImageOptions.SvgImage = ImageResources.CCTV_PTZ_Zoom;
			ptzZoomInButton.ImageOptions.SvgImageSize = new Size(20, 20);
			ptzZoomInButton.Location = new Point(165, 2);
			ptzZoomInButton.Margin = new Padding(2, 3, 2, 3);
			ptzZoomInButton.Name = "btnZoom";
			ptzZoomInButton.Size = new Size(27, 27);
			ptzZoomInButton.TabIndex = 3;
			ptzZoomInButton.ToolTip = "Zoom";
			// Hovering the zoom button shows the zoom panel, which hides again only once the
			// pointer has left both.
			ptzZoomInButton.MouseEnter += new System.EventHandler(ShowOverlayPanel);
			ptzZoomInButton.MouseLeave += new System.EventHandler(HideOverlayPanelIfOutside);
			ptzZoomInButton.MouseMove += new MouseEventHandler(OnOverlayPanelMouseDown);
			//
			// ptzLeftButton
			//
			ptzLeftButton.ButtonStyle = BorderStyles.NoBorder;
			ptzLeftButton.Dock = DockStyle.Left;
			ptzLeftButton.ImageOptions.Location = ImageLocation.MiddleCenter;
			ptzLeftButton.ImageOptions.SvgImage = ImageResources.CCTV_PTZ;
			ptzLeftButton.ImageOptions.SvgImageSize = new Size(20, 20);
			ptzLeftButton.Location = new Point(138, 2);
			ptzLeftButton.Margin = new Padding(2, 3, 2, 3);
			ptzLeftButton.Name = "btnPTZ";
			ptzLeftButton.Size = new Size(27, 27);
			ptzLeftButton.TabIndex = 0;
			ptzLeftButton.ToolTip = "PTZ Control";
			// The PTZ button toggles the pan-tilt-zoom flyout rather than sending a command
			// itself.
			ptzLeftButton.Click += new System.EventHandler(ToggleFlyoutPanel);
			//
			// playbackSeparator
			//
			playbackSeparator.Dock = DockStyle.Left;
			playbackSeparator.LineColor = Color.FromArgb(224, 224, 224);
			playbackSeparator.LineOrientation = Orientation.Vertical;
			playbackSeparator.Location = new Point(118, 2);
			playbackSeparator.Margin = new Padding(2, 3, 2, 3);
			playbackSeparator.Name = "separatorCameraName";
			playbackSeparator.Padding = new Padding(6, 7, 6, 7);
			playbackSeparator.Size = new Size(20, 27);
			playbackSeparator.TabIndex = 10;
			playbackSeparator.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// deviceNameButton
			//
			deviceNameButton.Appearance.ForeColor = Color.PaleVioletRed;
			deviceNameButton.Appearance.Options.UseForeColor = true;
			deviceNameButton.Appearance.Options.UseTextOptions = true;
			deviceNameButton.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
			// AutoSize with ellipsis trimming lets the camera name widen the button while long
			// names are shortened with an ellipsis.
			deviceNameButton.Appearance.TextOptions.Trimming = Trimming.EllipsisCharacter;
			deviceNameButton.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			deviceNameButton.AutoSize = true;
			deviceNameButton.ButtonStyle = BorderStyles.NoBorder;
			deviceNameButton.Dock = DockStyle.Left;
			deviceNameButton.ImageOptions.Location = ImageLocation.MiddleLeft;
			deviceNameButton.ImageOptions.SvgImage = ImageResources.CCTV_Command;
			deviceNameButton.ImageOptions.SvgImageSize = new Size(15, 15);
			deviceNameButton.Location = new Point(49, 2);
			deviceNameButton.Margin = new Padding(2, 3, 2, 3);
			deviceNameButton.Name = "lblCameraName";
			deviceNameButton.Size = new Size(69, 27);
			deviceNameButton.TabIndex = 9;
			// The default caption is passed through translation, as with the other visible
			// captions; it is replaced once a camera is assigned.
			deviceNameButton.Text = IXLAVO.Util.TS.Translate("Camera 1");
			deviceNameButton.ToolTip = "Associated Entity Commands";
			// Clicking the camera name opens the menu of commands linked to that device.
			deviceNameButton.Click += new System.EventHandler(ToggleDeviceMenu);
			//
			// exportSeparator
			//
			exportSeparator.Dock = DockStyle.Right;
			exportSeparator.LineColor = Color.FromArgb(224, 224, 224);
			exportSeparator.LineOrientation = Orientation.Vertical;
			exportSeparator.Location = new Point(466, 2);
			exportSeparator.Margin = new Padding(2, 3, 2, 3);
			exportSeparator.Name = "separatorExport";
			exportSeparator.Padding = new Padding(6, 7, 6, 7);
			exportSeparator.Size = new Size(20, 27);
			exportSeparator.TabIndex = 12;
			exportSeparator.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// exportButton
			//
			exportButton.ButtonStyle = BorderStyles.NoBorder;
			exportButton.Dock = DockStyle.Right;
			exportButton.ImageOptions.Location = ImageLocation.MiddleCenter;
			exportButton.ImageOptions.SvgImage = ImageResources.CCTV_Export;
			exportButton.ImageOptions.SvgImageSize = new Size(20, 20);
			exportButton.Location = new Point(486, 2);
			exportButton.Margin = new Padding(2, 3, 2, 3);
			exportButton.Name = "btnExport";
			exportButton.Size = new Size(27, 27);
			exportButton.TabIndex = 14;
			exportButton.ToolTip = "Export";
			exportButton.Click += new System.EventHandler(OnExportClick);
			//
			// pinSeparator
			//
			pinSeparator.Dock = DockStyle.Left;
			pinSeparator.LineColor = Color.FromArgb(224, 224, 224);
			pinSeparator.LineOrientation = Orientation.Vertical;
			pinSeparator.Location = new Point(29, 2);
			pinSeparator.Margin = new Padding(2, 3, 2, 3);
			pinSeparator.Name = "separatorControl1";
			pinSeparator.Padding = new Padding(6, 7, 6, 7);
			pinSeparator.Size = new Size(20, 27);
			pinSeparator.TabIndex = 16;
			pinSeparator.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// pinButton
			//
			pinButton.ButtonStyle = BorderStyles.NoBorder;
			pinButton.Dock = DockStyle.Left;
			pinButton.ImageOptions.Location = ImageLocation.MiddleCenter;
			pinButton.ImageOptions.SvgImage = ImageResources.CCTV_Unpin;
			pinButton.ImageOptions.SvgImageSize = new Size(20, 20);
			pinButton.Location = new Point(2, 2);
			pinButton.Margin = new Padding(2, 3, 2, 3);
			pinButton.Name = "btnPinControlBar";
			pinButton.Size = new Size(27, 27);
			pinButton.TabIndex = 15;
			// The pin button's Tag holds the same text as its tooltip; the pin handler may switch
			// both when the bar is pinned or unpinned.
			pinButton.Tag = "Pin Control Bar";
			pinButton.ToolTip = "Pin Control Bar";
			pinButton.Click += new System.EventHandler(OnPinToggleClick);
			//
			// viewerSeparator
			//
			viewerSeparator.Dock = DockStyle.Right;
			viewerSeparator.LineColor = Color.FromArgb(224, 224, 224);
			viewerSeparator.LineOrientation = Orientation.Vertical;
			viewerSeparator.Location = new Point(513, 2);
			viewerSeparator.Margin = new Padding(2, 3, 2, 3);
			viewerSeparator.Name = "separatorControl4";
			viewerSeparator.Padding = new Padding(6, 7, 6, 7);
			viewerSeparator.Size = new Size(20, 27);
			viewerSeparator.TabIndex = 18;
			//
			// fullscreenButton
			//
			fullscreenButton.ButtonStyle = BorderStyles.NoBorder;
			fullscreenButton.Dock = DockStyle.Right;
			fullscreenButton.ImageOptions.Location = ImageLocation.MiddleCenter;
			fullscreenButton.ImageOptions.SvgImage = ImageResources.CCTV_SurroundingCameras;
			fullscreenButton.ImageOptions.SvgImageSize = new Size(20, 20);
			fullscreenButton.Location = new Point(533, 2);
			fullscreenButton.Margin = new Padding(2, 3, 2, 3);
			fullscreenButton.Name = "btnShowSurroundingCameras";
			fullscreenButton.Size = new Size(27, 27);
			fullscreenButton.TabIndex = 19;
			fullscreenButton.ToolTip = "Show Surrounding Cameras";
			fullscreenButton.Click += new System.EventHandler(OnDeviceOpenClick);
			//
			// snapshotSeparator
			//
			snapshotSeparator.Dock = DockStyle.Right;
			snapshotSeparator.LineColor = Color.FromArgb(224, 224, 224);
			snapshotSeparator.LineOrientation = Orientation.Vertical;
			snapshotSeparator.Location = new Point(560, 2);
			snapshotSeparator.Margin = new Padding(2, 3, 2, 3);
			snapshotSeparator.Name = "separatorSettings";
			snapshotSeparator.Padding = new Padding(6, 7, 6, 7);
			snapshotSeparator.Size = new Size(20, 27);
			snapshotSeparator.TabIndex = 11;
			snapshotSeparator.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// mainFlyout
			//
			mainFlyout.AnimationRate = 60;
			// The PTZ flyout grows and shrinks to fit the PTZ control inside it; the 21 pixel top
			// padding leaves room for the button panel height set just below.
			mainFlyout.AutoSize = true;
			mainFlyout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			mainFlyout.Controls.Add(mainFlyoutContent);
			mainFlyout.Location = new Point(4, 231);
			mainFlyout.LookAndFeel.SkinName = "DevExpress Dark Style";
			mainFlyout.LookAndFeel.UseDefaultLookAndFeel = false;
			mainFlyout.Margin = new Padding(2, 3, 2, 3);
			mainFlyout.Name = "flyoutPanelPTZ";
			// Anchored top right so the PTZ flyout opens in the viewer's upper right corner, away
			// from the bottom control bar.
			mainFlyout.Options.AnchorType = PopupToolWindowAnchor.TopRight;
			mainFlyout.Options.AnimationType = PopupToolWindowAnimation.Slide;
			mainFlyout.OptionsButtonPanel.ButtonPanelHeight = 21;
			buttonImageOptions1.SvgImage = ImageResources.CCTV_Close;
			buttonImageOptions1.SvgImageSize = new Size(20, 20);
			mainFlyout.OptionsButtonPanel.Buttons.AddRange(new IBaseButton[] {
				new PeekFormButton("Close", false, buttonImageOptions1, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Close", -1, true, null, true, false, true, null, -1, false)});
			mainFlyout.OptionsButtonPanel.ShowButtonPanel = true;
			mainFlyout.OwnerControl = this;
			// Top padding equals ButtonPanelHeight so the content starts just below the close
			// button strip: 21 plus 186 of content gives the 207 pixel height.
			mainFlyout.Padding = new Padding(0, 21, 0, 0);
			mainFlyout.Size = new Size(186, 207);
			mainFlyout.TabIndex = 0;
			mainFlyout.Shown += new FlyoutPanelEventHandler(OnFlyoutObjectChosen);
			mainFlyout.ButtonClick += new FlyoutPanelButtonClickEventHandler(OnFlyoutButtonClick);
			//
			// mainFlyoutContent
			//
			mainFlyoutContent.AutoSize = true;
			mainFlyoutContent.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			mainFlyoutContent.Controls.Add(viewerHostLink);
			mainFlyoutContent.Dock = DockStyle.Fill;
			mainFlyoutContent.FlyoutPanel = mainFlyout;
			mainFlyoutContent.Location = new Point(0, 21);
			mainFlyoutContent.Margin = new Padding(2, 3, 2, 3);
			mainFlyoutContent.Name = "flyoutControlPTZ";
			mainFlyoutContent.Size = new Size(186, 186);
			mainFlyoutContent.TabIndex = 0;
			//
			// viewerHostLink
			//
			viewerHostLink.AutoSize = true;
			viewerHostLink.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			viewerHostLink.Dock = DockStyle.Fill;
			viewerHostLink.Location = new Point(2, 2);
			viewerHostLink.Name = "ctlPTZControl1";
			viewerHostLink.Size = new Size(182, 182);
			viewerHostLink.TabIndex = 0;
			//
			// ptzContextMenu
			//
			ptzContextMenu.Manager = barManager;
			ptzContextMenu.Name = "popupMenuAssociatedCommands";
			//
			// barManager
			//
			barManager.DockControls.Add(bottomDock);
			barManager.DockControls.Add(leftDock);
			barManager.DockControls.Add(topDock);
			barManager.DockControls.Add(rightDock);
			barManager.Form = this;
			// Item Ids run from 0 to 5, so MaxItemId is 6, one past the highest; a new bar item
			// needs the next Id and a higher MaxItemId.
			barManager.Items.AddRange(new BarItem[] {
				zoomBarItem,
				focusBarItem,
				gotoBarItem,
				ptzTourBarItem,
				ptzPresetBarItem,
				speedBarItem});
			barManager.MaxItemId = 6;
			barManager.RepositoryItems.AddRange(new RepositoryItem[] {
				zoomTrackBar,
				focusTrackBar,
				speedComboBox});
			//
			// bottomDock
			//
			bottomDock.CausesValidation = false;
			bottomDock.Dock = DockStyle.Top;
			bottomDock.Location = new Point(0, 0);
			bottomDock.Manager = barManager;
			bottomDock.Margin = new Padding(2, 3, 2, 3);
			bottomDock.Size = new Size(608, 0);
			//
			// leftDock
			//
			leftDock.CausesValidation = false;
			leftDock.Dock = DockStyle.Bottom;
			leftDock.Location = new Point(0, 467);
			leftDock.Manager = barManager;
			leftDock.Margin = new Padding(2, 3, 2, 3);
			leftDock.Size = new Size(608, 0);
			//
			// topDock
			//
			topDock.CausesValidation = false;
			topDock.Dock = DockStyle.Left;
			topDock.Location = new Point(0, 0);
			topDock.Manager = barManager;
			topDock.Margin = new Padding(2, 3, 2, 3);
			topDock.Size = new Size(0, 467);
			//
			// rightDock
			//
			rightDock.CausesValidation = false;
			rightDock.Dock = DockStyle.Right;
			rightDock.Location = new Point(608, 0);
			rightDock.Manager = barManager;
			rightDock.Margin = new Padding(2, 3, 2, 3);
			rightDock.Size = new Size(0, 467);
			//
			// zoomBarItem
			//
			zoomBarItem.Caption = IXLAVO.Util.TS.Translate("Focus");
			zoomBarItem.Edit = zoomTrackBar;
			zoomBarItem.EditValue = 0;
			zoomBarItem.EditWidth = 150;
			zoomBarItem.Id = 0;
			zoomBarItem.Name = "barItemFocus";
			//
			// zoomTrackBar
			//
			zoomTrackBar.LargeChange = 1;
			zoomTrackBar.Maximum = 1;
			zoomTrackBar.Middle = 0;
			zoomTrackBar.Minimum = -1;
			zoomTrackBar.Name = "zoomTrackBarFocus";
			// EditValueChanging sends the command while dragging, and MouseUp resets the slider to
			// 0 so the lens stops when the user lets go.
			zoomTrackBar.EditValueChanging += new ChangingEventHandler(OnPtzSecondAxisChanging);
			zoomTrackBar.MouseUp += new MouseEventHandler(ResetSecondSlider);
			//
			// focusBarItem
			//
			focusBarItem.Caption = IXLAVO.Util.TS.Translate("Brarozo");
			focusBarItem.Edit = focusTrackBar;
			focusBarItem.EditValue = 0;
			focusBarItem.EditWidth = 150;
			focusBarItem.Id = 1;
			focusBarItem.Name = "barItemBrarozo";
			//
			// focusTrackBar
			//
			focusTrackBar.LargeChange = 1;
			focusTrackBar.Maximum = 1;
			focusTrackBar.Minimum = -1;
			focusTrackBar.Name = "zoomTrackBarBrarozo";
			// The second slider mirrors the first with the same -1 to 1 range and its own change
			// and reset handlers.
			focusTrackBar.EditValueChanging += new ChangingEventHandler(OnPtzFirstAxisChanging);
			focusTrackBar.MouseUp += new MouseEventHandler(ResetFirstSlider);
			//
			// gotoBarItem
			//
			gotoBarItem.Caption = IXLAVO.Util.TS.Translate("Close Stream");
			gotoBarItem.Id = 2;
			gotoBarItem.ImageOptions.SvgImage = ImageResources.CCTV_Close;
			gotoBarItem.Name = "barItemCloseStream";
			gotoBarItem.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			// Closing the stream runs as a background task so the UI does not block while the
			// stream shuts down.
			gotoBarItem.ItemClick += new ItemClickEventHandler(OnStartBackgroundTask);
			//
			// ptzTourBarItem
			//
			ptzTourBarItem.Caption = IXLAVO.Util.TS.Translate("Auto-Focus");
			ptzTourBarItem.Id = 3;
			ptzTourBarItem.Name = "btnAutoFocus";
			// Auto-focus and auto-brarozo share one click handler, which has to tell them apart by
			// the clicked item.
			ptzTourBarItem.ItemClick += new ItemClickEventHandler(OnPtzItemClick);
			//
			// ptzPresetBarItem
			//
			ptzPresetBarItem.Caption = IXLAVO.Util.TS.Translate("Auto-Brarozo");
			ptzPresetBarItem.Id = 4;
			ptzPresetBarItem.Name = "btnAutoBrarozo";
			ptzPresetBarItem.ItemClick += new ItemClickEventHandler(OnPtzItemClick);
			//
			// speedBarItem
			//
			speedBarItem.Caption = IXLAVO.Util.TS.Translate("Active Stream");
			speedBarItem.Edit = speedComboBox;
			speedBarItem.EditWidth = 150;
			speedBarItem.Id = 5;
			speedBarItem.Name = "barItemStreamSelect";
			// Choosing a stream profile reacts on EditValueChanged, after the value is committed,
			// not while it is changing.
			speedBarItem.EditValueChanged += new System.EventHandler(OnStreamingProfileSelected);
			//
			// speedComboBox
			//
			speedComboBox.AutoHeight = false;
			speedComboBox.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			speedComboBox.Name = "cboActiveStream";
			//
			// emptyStateLabel
			//
			emptyStateLabel.Appearance.Font = new Font("Tahoma", 20F);
			emptyStateLabel.Appearance.ForeColor = Color.White;
			emptyStateLabel.Appearance.Options.UseFont = true;
			emptyStateLabel.Appearance.Options.UseForeColor = true;
			emptyStateLabel.Appearance.Options.UseTextOptions = true;
			emptyStateLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
			emptyStateLabel.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			emptyStateLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			emptyStateLabel.AutoSizeMode = LabelAutoSizeMode.None;
			emptyStateLabel.Dock = DockStyle.Fill;
			emptyStateLabel.Location = new Point(0, 0);
			emptyStateLabel.Margin = new Padding(2, 3, 2, 3);
			emptyStateLabel.Name = "lblDescriptorText";
			emptyStateLabel.Size = new Size(608, 467);
			emptyStateLabel.TabIndex = 1;
			// The empty-state text fills the whole control and wraps; the line break splits it
			// into a heading and a hint.
			emptyStateLabel.Text = IXLAVO.Util.TS.Translate("[Empty]\r\nDrop Camera to View");
			// The label gets click and move handlers too, since it covers the video area while no
			// camera is shown.
			emptyStateLabel.MouseClick += new MouseEventHandler(OnViewerMouseDown);
			emptyStateLabel.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// viewerContextMenu
			//
			viewerContextMenu.AutoFillEditorWidth = false;
			// Link order sets the order of the settings menu: stream choice, then the focus items,
			// then the brarozo items, then Close Stream last.
			viewerContextMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
				new LinkPersistInfo(speedBarItem),
				new LinkPersistInfo(ptzTourBarItem),
				new LinkPersistInfo(zoomBarItem),
				new LinkPersistInfo(ptzPresetBarItem),
				new LinkPersistInfo(focusBarItem),
				new LinkPersistInfo(barCboPlugins),
				new LinkPersistInfo(gotoBarItem)});
			viewerContextMenu.Manager = barManager;
			viewerContextMenu.MenuDrawMode = MenuDrawMode.SmallImagesText;
			viewerContextMenu.Name = "popupMenuSettings";
			//
			// CctvViewerControl
			//
			this.AllowDrop = true;
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BorderStyle = BorderStyle.FixedSingle;
			// The flyouts are added first so they are on top in the z-order, above the label and
			// video panel; the bar manager dock controls are added last.
			this.Controls.Add(mainFlyout);
			this.Controls.Add(controlBarFlyout);
			this.Controls.Add(emptyStateLabel);
			this.Controls.Add(toolbarPanel);
			this.Controls.Add(topDock);
			this.Controls.Add(rightDock);
			this.Controls.Add(leftDock);
			this.Controls.Add(bottomDock);
			this.LookAndFeel.SkinName = "DevExpress Dark Style";
			this.LookAndFeel.UseDefaultLookAndFeel = false;
			this.Name = "ctlVideoViewer";
			this.Size = new Size(608, 467);
			// SizeChanged and Resize each have a handler, so the flyouts and the layout can adjust
			// whenever the control is resized.
			this.SizeChanged += new System.EventHandler(OnFlyoutResized);
			this.MouseClick += new MouseEventHandler(OnViewerMouseDown);
			this.MouseEnter += new System.EventHandler(HandleMouseEnter);
			// Mouse enter and leave on the control drive showing and hiding the control bar.
			this.MouseLeave += new System.EventHandler(HandleMouseLeave);
			this.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			this.MouseWheel += new MouseEventHandler(HandleMouseWheel);
			this.Resize += new System.EventHandler(HandleResize);
			((System.ComponentModel.ISupportInitialize)toolbarPanel).EndInit();
			toolbarPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)controlBarFlyout).EndInit();
			controlBarFlyout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)controlBarFlyoutContent).EndInit();
			controlBarFlyoutContent.ResumeLayout(false);
			// PerformLayout runs after ResumeLayout(false) only on the auto-sized and docked
			// containers, so their sizes are computed once before the parent lays out.
			controlBarFlyoutContent.PerformLayout();
			((System.ComponentModel.ISupportInitialize)audioSeparator).EndInit();
			((System.ComponentModel.ISupportInitialize)ptzPanel).EndInit();
			ptzPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)ptzPanelSeparator).EndInit();
			((System.ComponentModel.ISupportInitialize)ptzSeparator).EndInit();
			((System.ComponentModel.ISupportInitialize)audioPanel).EndInit();
			audioPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)audioPanelSeparator).EndInit();
			((System.ComponentModel.ISupportInitialize)playbackSeparator).EndInit();
			((System.ComponentModel.ISupportInitialize)exportSeparator).EndInit();
			((System.ComponentModel.ISupportInitialize)pinSeparator).EndInit();
			((System.ComponentModel.ISupportInitialize)viewerSeparator).EndInit();
			((System.ComponentModel.ISupportInitialize)snapshotSeparator).EndInit();
			((System.ComponentModel.ISupportInitialize)mainFlyout).EndInit();
			mainFlyout.ResumeLayout(false);
			mainFlyout.PerformLayout();
			((System.ComponentModel.ISupportInitialize)mainFlyoutContent).EndInit();
			mainFlyoutContent.ResumeLayout(false);
			mainFlyoutContent.PerformLayout();
			((System.ComponentModel.ISupportInitialize)ptzContextMenu).EndInit();
			((System.ComponentModel.ISupportInitialize)barManager).EndInit();
			((System.ComponentModel.ISupportInitialize)zoomTrackBar).EndInit();
			((System.ComponentModel.ISupportInitialize)focusTrackBar).EndInit();
			((System.ComponentModel.ISupportInitialize)speedComboBox).EndInit();
			((System.ComponentModel.ISupportInitialize)viewerContextMenu).EndInit();
			// The control is resumed last, after all children, so its final layout sees settled
			// sizes for the flyouts and docked panels.
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
