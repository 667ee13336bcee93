/*
 * Builds the whole child-control tree of the CCTV viewer in one pass: a panel holding the video
 * host, a full-size placeholder label, a control bar that slides in from the bottom edge, a
 * pan-tilt-zoom flyout with its own close button, and a bar manager whose items make up a settings
 * popup menu of stream choice, two three-step trackbars, two auto buttons and a close-stream item.
 * Every component is first constructed, then put into BeginInit and SuspendLayout, then configured
 * and wired to the class's event handlers, and only then released through EndInit and ResumeLayout
 * in the same order. The fields it assigns stay null until InitializeControls has run, so any
 * handler or member that touches them depends on it having been called first. Mouse click, move
 * and wheel events are attached to several stacked surfaces so the same handlers see input
 * whichever layer is under the pointer.
 */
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
		/// Creates and lays out every child component for a 608 by 467 layout; anchoring, docking
		/// and font auto-scaling then adapt these numbers to the real size at run time.
		/// </summary>
		private void InitializeControls()
		{
			// The popup menus and the bar manager are components rather than controls, so they are
			// handed this container through their constructors instead of being added to any
			// Controls collection, which ties them to the container's lifetime.
			components = new System.ComponentModel.Container();
			// Image options for the PTZ flyout's close button; they are filled in later, before
			// the button that takes them is constructed.
			DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions1 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
			m_cctvPanel = new PanelControl();
			viewerHost = new PtzControlPanel();
			btnSettings = new SimpleButton();
			flyoutPanelControlBar = new FlyoutPanel();
			flyoutControlBar = new FlyoutPanelControl();
			separatorAudio = new SeparatorControl();
			pnlVolume = new PanelControl();
			separatorControl3 = new SeparatorControl();
			btnVolumeUp = new SimpleButton();
			btnVolumeDown = new SimpleButton();
			btnAudio = new SimpleButton();
			btnPTT = new SimpleButton();
			separatorPTZ = new SeparatorControl();
			pnlZoom = new PanelControl();
			separatorControl2 = new SeparatorControl();
			btnZoomIn = new SimpleButton();
			btnZoomOut = new SimpleButton();
			btnZoom = new SimpleButton();
			btnPTZ = new SimpleButton();
			separatorCameraName = new SeparatorControl();
			lblCameraName = new SimpleButton();
			separatorExport = new SeparatorControl();
			btnExport = new SimpleButton();
			separatorControl1 = new SeparatorControl();
			btnPinControlBar = new SimpleButton();
			separatorControl4 = new SeparatorControl();
			btnShowSurroundingCameras = new SimpleButton();
			separatorSettings = new SeparatorControl();
			flyoutPanelPTZ = new FlyoutPanel();
			flyoutControlPTZ = new FlyoutPanelControl();
			ptzControl = new PtzControl();
			popupMenuAssociatedCommands = new PopupMenu(components);
			barManager = new BarManager(components);
			bottomDock = new BarDockControl();
			leftDock = new BarDockControl();
			topDock = new BarDockControl();
			rightDock = new BarDockControl();
			barItemFocus = new BarEditItem();
			zoomTrackBarFocus = new RepositoryItemZoomTrackBar();
			barItemBrarozo = new BarEditItem();
			zoomTrackBarBrarozo = new RepositoryItemZoomTrackBar();
			barItemCloseStream = new BarButtonItem();
			btnAutoFocus = new BarButtonItem();
			btnAutoBrarozo = new BarButtonItem();
			barItemStreamSelect = new BarEditItem();
			cboActiveStream = new RepositoryItemComboBox();
			lblDescriptorText = new LabelControl();
			popupMenuSettings = new PopupMenu(components);
			((System.ComponentModel.ISupportInitialize)m_cctvPanel).BeginInit();
			// BeginInit and SuspendLayout hold back initialization and layout on each container
			// until all properties are set, so docking is computed once from final sizes instead
			// of after every property change; each call is matched by EndInit or ResumeLayout at
			// the end of the method.
			m_cctvPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)flyoutPanelControlBar).BeginInit();
			flyoutPanelControlBar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)flyoutControlBar).BeginInit();
			flyoutControlBar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)separatorAudio).BeginInit();
			((System.ComponentModel.ISupportInitialize)pnlVolume).BeginInit();
			pnlVolume.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)separatorControl3).BeginInit();
			((System.ComponentModel.ISupportInitialize)separatorPTZ).BeginInit();
			((System.ComponentModel.ISupportInitialize)pnlZoom).BeginInit();
			pnlZoom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)separatorControl2).BeginInit();
			((System.ComponentModel.ISupportInitialize)separatorCameraName).BeginInit();
			((System.ComponentModel.ISupportInitialize)separatorExport).BeginInit();
			((System.ComponentModel.ISupportInitialize)separatorControl1).BeginInit();
			((System.ComponentModel.ISupportInitialize)separatorControl4).BeginInit();
			((System.ComponentModel.ISupportInitialize)separatorSettings).BeginInit();
			((System.ComponentModel.ISupportInitialize)flyoutPanelPTZ).BeginInit();
			flyoutPanelPTZ.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)flyoutControlPTZ).BeginInit();
			flyoutControlPTZ.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)popupMenuAssociatedCommands).BeginInit();
			((System.ComponentModel.ISupportInitialize)barManager).BeginInit();
			((System.ComponentModel.ISupportInitialize)zoomTrackBarFocus).BeginInit();
			((System.ComponentModel.ISupportInitialize)zoomTrackBarBrarozo).BeginInit();
			((System.ComponentModel.ISupportInitialize)cboActiveStream).BeginInit();
			((System.ComponentModel.ISupportInitialize)popupMenuSettings).BeginInit();
			// The control's own layout is suspended last and resumed last, so its children are
			// arranged only after every nested container is complete.
			this.SuspendLayout();
			//
			// m_cctvPanel
			//
			m_cctvPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// The transparent back color only takes effect because UseBackColor is set on the next
			// line; without that flag the skin's color is painted instead.
			m_cctvPanel.Appearance.BackColor = Color.Transparent;
			m_cctvPanel.Appearance.Options.UseBackColor = true;
			// viewerHost is the panel's only child and starts at the same 608 by 467 size at the
			// origin, but it has no Dock or Anchor set, so layout alone does not stretch it when
			// m_cctvPanel grows.
			m_cctvPanel.Controls.Add(viewerHost);
			m_cctvPanel.Location = new Point(0, 0);
			m_cctvPanel.Name = "m_cctvPanel";
			m_cctvPanel.Size = new Size(608, 467);
			m_cctvPanel.TabIndex = 0;
			// Mouse events on a child do not reach its parent in Windows Forms, so click and move
			// go to the same handlers on this panel, viewerHost, lblDescriptorText and the control
			// itself, and wheel on all of these but the label; any new layer over the video needs
			// the same wiring.
			m_cctvPanel.MouseClick += new MouseEventHandler(OnViewerMouseDown);
			m_cctvPanel.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			m_cctvPanel.MouseWheel += new MouseEventHandler(HandleMouseWheel);
			//
			// viewerHost
			//
			viewerHost.Appearance.BackColor = Color.Green;
			// The Name differs from the field name; anything that looks this control up by Name
			// has to use VideoContainer.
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
			// btnSettings
			//
			btnSettings.ButtonStyle = BorderStyles.NoBorder;
			// btnSettings is configured here but added to flyoutControlBar last, which makes it
			// the rightmost item in the strip.
			btnSettings.Dock = DockStyle.Right;
			btnSettings.ImageOptions.Location = ImageLocation.MiddleCenter;
			btnSettings.ImageOptions.SvgImage = ImageResources.CCTV_Settings;
			btnSettings.ImageOptions.SvgImageSize = new Size(20, 20);
			btnSettings.Location = new Point(580, 2);
			btnSettings.Margin = new Padding(2, 3, 2, 3);
			btnSettings.Name = "btnSettings";
			btnSettings.Size = new Size(27, 27);
			btnSettings.TabIndex = 8;
			btnSettings.ToolTip = "Extra Options";
			btnSettings.Click += new System.EventHandler(ToggleMenuAtCursor);
			//
			// flyoutPanelControlBar
			//
			flyoutPanelControlBar.AllowDrop = true;
			// The bar is owned by this control and anchored to its bottom edge with a slide
			// animation; its layout position of y 435 with height 31 ends at 466, just inside the
			// 467-pixel height.
			flyoutPanelControlBar.AnimationRate = 60;
			flyoutPanelControlBar.Controls.Add(flyoutControlBar);
			flyoutPanelControlBar.Location = new Point(-1, 435);
			// The bar, the PTZ flyout and the control itself each set the dark skin name and
			// switch off UseDefaultLookAndFeel; without that flag the application-wide default
			// skin would take precedence over the name.
			flyoutPanelControlBar.LookAndFeel.SkinName = "DevExpress Dark Style";
			flyoutPanelControlBar.LookAndFeel.UseDefaultLookAndFeel = false;
			flyoutPanelControlBar.Margin = new Padding(2, 3, 2, 3);
			flyoutPanelControlBar.Name = "flyoutPanelControlBar";
			flyoutPanelControlBar.Options.AnchorType = PopupToolWindowAnchor.Bottom;
			flyoutPanelControlBar.Options.AnimationType = PopupToolWindowAnimation.Slide;
			flyoutPanelControlBar.OptionsButtonPanel.ButtonPanelHeight = 21;
			flyoutPanelControlBar.OwnerControl = this;
			flyoutPanelControlBar.Size = new Size(609, 31);
			flyoutPanelControlBar.TabIndex = 2;
			// Shown on this bar and Shown on flyoutPanelPTZ share OnFlyoutObjectChosen, so that
			// handler runs for either flyout; Hiding is wired only on this bar.
			flyoutPanelControlBar.Shown += new FlyoutPanelEventHandler(OnFlyoutObjectChosen);
			flyoutPanelControlBar.Hiding += new FlyoutPanelEventHandler(ActivateHostAndViewer);
			//
			// flyoutControlBar
			//
			flyoutControlBar.Appearance.BackColor = Color.Transparent;
			flyoutControlBar.Appearance.Options.UseBackColor = true;
			// Docked children are laid out from the last added to the first, so this Add order
			// fixes the strip: right-docked items stack leftward from btnSettings (580) through
			// separatorSettings (560), btnShowSurroundingCameras (533), separatorControl4 (513),
			// btnExport (486), separatorExport (466), btnPTT (439), btnAudio (412), pnlVolume
			// (345) and separatorAudio (325), while left-docked items run from btnPinControlBar
			// (2) to separatorPTZ (259). Reordering these calls moves buttons along the bar.
			flyoutControlBar.Controls.Add(separatorAudio);
			flyoutControlBar.Controls.Add(pnlVolume);
			flyoutControlBar.Controls.Add(btnAudio);
			flyoutControlBar.Controls.Add(btnPTT);
			flyoutControlBar.Controls.Add(separatorPTZ);
			flyoutControlBar.Controls.Add(pnlZoom);
			flyoutControlBar.Controls.Add(btnZoom);
			flyoutControlBar.Controls.Add(btnPTZ);
			flyoutControlBar.Controls.Add(separatorCameraName);
			flyoutControlBar.Controls.Add(lblCameraName);
			flyoutControlBar.Controls.Add(separatorExport);
			flyoutControlBar.Controls.Add(btnExport);
			flyoutControlBar.Controls.Add(separatorControl1);
			flyoutControlBar.Controls.Add(btnPinControlBar);
			flyoutControlBar.Controls.Add(separatorControl4);
			flyoutControlBar.Controls.Add(btnShowSurroundingCameras);
			flyoutControlBar.Controls.Add(separatorSettings);
			flyoutControlBar.Controls.Add(btnSettings);
			// Fill makes the strip cover the whole flyout, and FlyoutPanel links this content
			// control back to the flyout that shows it.
			flyoutControlBar.Dock = DockStyle.Fill;
			flyoutControlBar.FlyoutPanel = flyoutPanelControlBar;
			flyoutControlBar.Location = new Point(0, 0);
			flyoutControlBar.Margin = new Padding(2, 3, 2, 3);
			flyoutControlBar.Name = "flyoutControlBar";
			flyoutControlBar.Size = new Size(609, 31);
			flyoutControlBar.TabIndex = 0;
			// Only mouse move is wired on the strip and on most separators, so
			// HandleMouseDragStart also sees movement over the bar's empty space and dividers,
			// while buttons keep their own click handlers.
			flyoutControlBar.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// separatorAudio
			//
			separatorAudio.Dock = DockStyle.Right;
			// The separators share the same light gray line and 6 by 7 padding; a vertical one
			// draws a divider 20 pixels wide across the 27-pixel strip height.
			separatorAudio.LineColor = Color.FromArgb(224, 224, 224);
			separatorAudio.LineOrientation = Orientation.Vertical;
			separatorAudio.Location = new Point(325, 2);
			separatorAudio.Margin = new Padding(2, 3, 2, 3);
			separatorAudio.Name = "separatorAudio";
			separatorAudio.Padding = new Padding(6, 7, 6, 7);
			separatorAudio.Size = new Size(20, 27);
			separatorAudio.TabIndex = 2;
			separatorAudio.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// pnlVolume
			//
			pnlVolume.Controls.Add(separatorControl3);
			// Inside pnlVolume the Fill separator is added first so it is laid out last:
			// btnVolumeDown docks left at 2, btnVolumeUp docks right at 43, and the separator
			// takes what remains, 24 to 43, which is 19 pixels of the 67-pixel panel after its
			// 2-pixel borders.
			pnlVolume.Controls.Add(btnVolumeUp);
			pnlVolume.Controls.Add(btnVolumeDown);
			pnlVolume.Dock = DockStyle.Right;
			pnlVolume.Location = new Point(345, 2);
			pnlVolume.Margin = new Padding(2, 3, 2, 3);
			pnlVolume.Name = "pnlVolume";
			pnlVolume.Size = new Size(67, 27);
			pnlVolume.TabIndex = 6;
			// The volume panel starts hidden. Its MouseLeave goes to a different handler than
			// btnAudio's MouseLeave, so leaving the panel and leaving the button are handled
			// separately.
			pnlVolume.Visible = false;
			pnlVolume.MouseLeave += new System.EventHandler(HideSecondaryPanelIfOutsideTick);
			//
			// separatorControl3
			//
			separatorControl3.Dock = DockStyle.Fill;
			separatorControl3.LineColor = Color.FromArgb(224, 224, 224);
			separatorControl3.Location = new Point(24, 2);
			separatorControl3.Margin = new Padding(2, 3, 2, 3);
			separatorControl3.Name = "separatorControl3";
			separatorControl3.Padding = new Padding(6, 7, 6, 7);
			separatorControl3.Size = new Size(19, 23);
			separatorControl3.TabIndex = 2;
			separatorControl3.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// btnVolumeUp
			//
			btnVolumeUp.ButtonStyle = BorderStyles.NoBorder;
			btnVolumeUp.Dock = DockStyle.Right;
			btnVolumeUp.ImageOptions.Location = ImageLocation.MiddleCenter;
			btnVolumeUp.ImageOptions.SvgImage = ImageResources.CCTV_Audio_VolumeUp;
			btnVolumeUp.ImageOptions.SvgImageSize = new Size(20, 20);
			btnVolumeUp.Location = new Point(43, 2);
			btnVolumeUp.Margin = new Padding(2, 3, 2, 3);
			btnVolumeUp.Name = "btnVolumeUp";
			btnVolumeUp.Size = new Size(22, 23);
			btnVolumeUp.TabIndex = 1;
			btnVolumeUp.ToolTip = "Volume Up";
			// Volume up and volume down each have their own click handler, unlike zoom in and zoom
			// out, which share press and release handlers.
			btnVolumeUp.Click += new System.EventHandler(OnAudioCommand8Click);
			//
			// btnVolumeDown
			//
			btnVolumeDown.ButtonStyle = BorderStyles.NoBorder;
			btnVolumeDown.Dock = DockStyle.Left;
			btnVolumeDown.ImageOptions.Location = ImageLocation.MiddleCenter;
			btnVolumeDown.ImageOptions.SvgImage = ImageResources.CCTV_Audio_VolumeDown;
			btnVolumeDown.ImageOptions.SvgImageSize = new Size(20, 20);
			btnVolumeDown.Location = new Point(2, 2);
			btnVolumeDown.Margin = new Padding(2, 3, 2, 3);
			btnVolumeDown.Name = "btnVolumeDown";
			btnVolumeDown.Size = new Size(22, 23);
			btnVolumeDown.TabIndex = 0;
			btnVolumeDown.ToolTip = "Volume Down";
			btnVolumeDown.Click += new System.EventHandler(OnAudioCommand16Click);
			//
			// btnAudio
			//
			btnAudio.ButtonStyle = BorderStyles.NoBorder;
			btnAudio.Dock = DockStyle.Right;
			btnAudio.ImageOptions.Location = ImageLocation.MiddleCenter;
			btnAudio.ImageOptions.SvgImage = ImageResources.CCTV_Audio_Mute;
			btnAudio.ImageOptions.SvgImageSize = new Size(20, 20);
			btnAudio.Location = new Point(412, 2);
			btnAudio.Margin = new Padding(2, 3, 2, 3);
			btnAudio.Name = "btnAudio";
			btnAudio.Size = new Size(27, 27);
			btnAudio.TabIndex = 1;
			btnAudio.ToolTip = "Volume Mute/Unmute";
			// btnAudio reacts to four events: Click goes to the mute handler, while enter, leave
			// and move go to the secondary-panel handlers that pair with pnlVolume's MouseLeave.
			btnAudio.Click += new System.EventHandler(OnAudioMuteClick);
			btnAudio.MouseEnter += new System.EventHandler(ShowSecondaryPanel);
			btnAudio.MouseLeave += new System.EventHandler(HideSecondaryPanelIfOutside);
			btnAudio.MouseMove += new MouseEventHandler(OnSecondaryPanelMouseDown);
			//
			// btnPTT
			//
			btnPTT.ButtonStyle = BorderStyles.NoBorder;
			btnPTT.Dock = DockStyle.Right;
			btnPTT.ImageOptions.Location = ImageLocation.MiddleCenter;
			btnPTT.ImageOptions.SvgImage = ImageResources.CCTV_Audio_MicOff;
			btnPTT.ImageOptions.SvgImageSize = new Size(20, 20);
			btnPTT.Location = new Point(439, 2);
			btnPTT.Margin = new Padding(2, 3, 2, 3);
			btnPTT.Name = "btnPTT";
			btnPTT.Size = new Size(27, 27);
			btnPTT.TabIndex = 4;
			btnPTT.ToolTip = "Microphone On/Off";
			// btnPTT is created with the mic-off image, so the bar first shows the microphone as
			// off.
			btnPTT.Click += new System.EventHandler(OnMicToggleClick);
			//
			// separatorPTZ
			//
			separatorPTZ.Dock = DockStyle.Left;
			separatorPTZ.LineColor = Color.FromArgb(224, 224, 224);
			separatorPTZ.LineOrientation = Orientation.Vertical;
			separatorPTZ.Location = new Point(259, 2);
			separatorPTZ.Margin = new Padding(2, 3, 2, 3);
			separatorPTZ.Name = "separatorPTZ";
			separatorPTZ.Padding = new Padding(6, 7, 6, 7);
			separatorPTZ.Size = new Size(20, 27);
			separatorPTZ.TabIndex = 7;
			separatorPTZ.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// pnlZoom
			//
			pnlZoom.Controls.Add(separatorControl2);
			// pnlZoom repeats pnlVolume's layout: Fill separator added first, zoom out docked left
			// at 2, zoom in docked right at 43, both buttons 22 by 23.
			pnlZoom.Controls.Add(btnZoomIn);
			pnlZoom.Controls.Add(btnZoomOut);
			pnlZoom.Dock = DockStyle.Left;
			pnlZoom.Location = new Point(192, 2);
			pnlZoom.Margin = new Padding(2, 3, 2, 3);
			pnlZoom.Name = "pnlZoom";
			pnlZoom.Size = new Size(67, 27);
			pnlZoom.TabIndex = 5;
			// pnlZoom also starts hidden; it sits between btnZoom and separatorPTZ, and btnZoom's
			// enter, leave and move events are wired to the overlay-panel handlers that pair with
			// this MouseLeave.
			pnlZoom.Visible = false;
			pnlZoom.MouseLeave += new System.EventHandler(HideOverlayPanelIfOutsideTick);
			//
			// separatorControl2
			//
			separatorControl2.Dock = DockStyle.Fill;
			separatorControl2.LineColor = Color.FromArgb(224, 224, 224);
			separatorControl2.Location = new Point(24, 2);
			separatorControl2.Margin = new Padding(2, 3, 2, 3);
			separatorControl2.Name = "separatorControl2";
			separatorControl2.Padding = new Padding(6, 7, 6, 7);
			separatorControl2.Size = new Size(19, 23);
			separatorControl2.TabIndex = 2;
			separatorControl2.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// btnZoomIn
			//
			btnZoomIn.ButtonStyle = BorderStyles.NoBorder;
			btnZoomIn.Dock = DockStyle.Right;
			btnZoomIn.ImageOptions.Location = ImageLocation.MiddleCenter;
			btnZoomIn.ImageOptions.SvgImage = ImageResources.CCTV_PTZ_ZoomIn;
			btnZoomIn.ImageOptions.SvgImageSize = new Size(20, 20);
			btnZoomIn.Location = new Point(43, 2);
			btnZoomIn.Margin = new Padding(2, 3, 2, 3);
			btnZoomIn.Name = "btnZoomIn";
			btnZoomIn.Size = new Size(22, 23);
			btnZoomIn.TabIndex = 1;
			btnZoomIn.ToolTip = "Zoom In";
			// Zoom in and zoom out use MouseDown and MouseUp rather than Click and share
			// OnPtzMouseDown and OnPtzMouseUp, so those handlers act on both press and release and
			// can tell the two buttons apart only by sender.
			btnZoomIn.MouseDown += new MouseEventHandler(OnPtzMouseDown);
			btnZoomIn.MouseUp += new MouseEventHandler(OnPtzMouseUp);
			//
			// btnZoomOut
			//
			btnZoomOut.ButtonStyle = BorderStyles.NoBorder;
			btnZoomOut.Dock = DockStyle.Left;
			btnZoomOut.ImageOptions.Location = ImageLocation.MiddleCenter;
			btnZoomOut.ImageOptions.SvgImage = ImageResources.CCTV_PTZ_ZoomOut;
			btnZoomOut.ImageOptions.SvgImageSize = new Size(20, 20);
			btnZoomOut.Location = new Point(2, 2);
			btnZoomOut.Margin = new Padding(2, 3, 2, 3);
			btnZoomOut.Name = "btnZoomOut";
			btnZoomOut.Size = new Size(22, 23);
			btnZoomOut.TabIndex = 0;
			btnZoomOut.ToolTip = "Zoom Out";
			btnZoomOut.MouseDown += new MouseEventHandler(OnPtzMouseDown);
			btnZoomOut.MouseUp += new MouseEventHandler(OnPtzMouseUp);
			//
			// btnZoom
			//
			btnZoom.ButtonStyle = BorderStyles.NoBorder;
			btnZoom.Dock = DockStyle.Left;
			btnZoom.ImageOptions.Location = ImageLocation.MiddleCenter;
			btnZoom.ImageOptions.SvgImage = ImageResources.CCTV_PTZ_Zoom;
			btnZoom.ImageOptions.SvgImageSize = new Size(20, 20);
			btnZoom.Location = new Point(165, 2);
			btnZoom.Margin = new Padding(2, 3, 2, 3);
			btnZoom.Name = "btnZoom";
			btnZoom.Size = new Size(27, 27);
			btnZoom.TabIndex = 3;
			btnZoom.ToolTip = "Zoom";
			btnZoom.MouseEnter += new System.EventHandler(ShowOverlayPanel);
			btnZoom.MouseLeave += new System.EventHandler(HideOverlayPanelIfOutside);
			btnZoom.MouseMove += new MouseEventHandler(OnOverlayPanelMouseDown);
			//
			// btnPTZ
			//
			btnPTZ.ButtonStyle = BorderStyles.NoBorder;
			btnPTZ.Dock = DockStyle.Left;
			btnPTZ.ImageOptions.Location = ImageLocation.MiddleCenter;
			btnPTZ.ImageOptions.SvgImage = ImageResources.CCTV_PTZ;
			btnPTZ.ImageOptions.SvgImageSize = new Size(20, 20);
			btnPTZ.Location = new Point(138, 2);
			btnPTZ.Margin = new Padding(2, 3, 2, 3);
			btnPTZ.Name = "btnPTZ";
			btnPTZ.Size = new Size(27, 27);
			btnPTZ.TabIndex = 0;
			btnPTZ.ToolTip = "PTZ Control";
			// btnPTZ is the only control here wired to ToggleFlyoutPanel.
			btnPTZ.Click += new System.EventHandler(ToggleFlyoutPanel);
			//
			// separatorCameraName
			//
			separatorCameraName.Dock = DockStyle.Left;
			separatorCameraName.LineColor = Color.FromArgb(224, 224, 224);
			separatorCameraName.LineOrientation = Orientation.Vertical;
			separatorCameraName.Location = new Point(118, 2);
			separatorCameraName.Margin = new Padding(2, 3, 2, 3);
			separatorCameraName.Name = "separatorCameraName";
			separatorCameraName.Padding = new Padding(6, 7, 6, 7);
			separatorCameraName.Size = new Size(20, 27);
			separatorCameraName.TabIndex = 10;
			separatorCameraName.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// lblCameraName
			//
			lblCameraName.Appearance.ForeColor = Color.PaleVioletRed;
			// lblCameraName is a borderless button styled as a label: AutoSize lets its width
			// follow the text and icon, the 69-pixel width is only a starting value, ellipsis
			// trimming applies when the text is cut short, and a click runs ToggleDeviceMenu.
			lblCameraName.Appearance.Options.UseForeColor = true;
			lblCameraName.Appearance.Options.UseTextOptions = true;
			lblCameraName.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
			lblCameraName.Appearance.TextOptions.Trimming = Trimming.EllipsisCharacter;
			lblCameraName.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			lblCameraName.AutoSize = true;
			lblCameraName.ButtonStyle = BorderStyles.NoBorder;
			lblCameraName.Dock = DockStyle.Left;
			lblCameraName.ImageOptions.Location = ImageLocation.MiddleLeft;
			lblCameraName.ImageOptions.SvgImage = ImageResources.CCTV_Command;
			lblCameraName.ImageOptions.SvgImageSize = new Size(15, 15);
			lblCameraName.Location = new Point(49, 2);
			lblCameraName.Margin = new Padding(2, 3, 2, 3);
			lblCameraName.Name = "lblCameraName";
			lblCameraName.Size = new Size(69, 27);
			lblCameraName.TabIndex = 9;
			lblCameraName.Text = IXLAVO.Util.TS.Translate("Camera 1");
			lblCameraName.ToolTip = "Associated Entity Commands";
			lblCameraName.Click += new System.EventHandler(ToggleDeviceMenu);
			//
			// separatorExport
			//
			separatorExport.Dock = DockStyle.Right;
			separatorExport.LineColor = Color.FromArgb(224, 224, 224);
			separatorExport.LineOrientation = Orientation.Vertical;
			separatorExport.Location = new Point(466, 2);
			separatorExport.Margin = new Padding(2, 3, 2, 3);
			separatorExport.Name = "separatorExport";
			separatorExport.Padding = new Padding(6, 7, 6, 7);
			separatorExport.Size = new Size(20, 27);
			separatorExport.TabIndex = 12;
			separatorExport.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// btnExport
			//
			btnExport.ButtonStyle = BorderStyles.NoBorder;
			btnExport.Dock = DockStyle.Right;
			btnExport.ImageOptions.Location = ImageLocation.MiddleCenter;
			btnExport.ImageOptions.SvgImage = ImageResources.CCTV_Export;
			btnExport.ImageOptions.SvgImageSize = new Size(20, 20);
			btnExport.Location = new Point(486, 2);
			btnExport.Margin = new Padding(2, 3, 2, 3);
			btnExport.Name = "btnExport";
			btnExport.Size = new Size(27, 27);
			btnExport.TabIndex = 14;
			btnExport.ToolTip = "Export";
			btnExport.Click += new System.EventHandler(OnExportClick);
			//
			// separatorControl1
			//
			separatorControl1.Dock = DockStyle.Left;
			separatorControl1.LineColor = Color.FromArgb(224, 224, 224);
			separatorControl1.LineOrientation = Orientation.Vertical;
			separatorControl1.Location = new Point(29, 2);
			separatorControl1.Margin = new Padding(2, 3, 2, 3);
			separatorControl1.Name = "separatorControl1";
			separatorControl1.Padding = new Padding(6, 7, 6, 7);
			separatorControl1.Size = new Size(20, 27);
			separatorControl1.TabIndex = 16;
			separatorControl1.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// btnPinControlBar
			//
			btnPinControlBar.ButtonStyle = BorderStyles.NoBorder;
			btnPinControlBar.Dock = DockStyle.Left;
			btnPinControlBar.ImageOptions.Location = ImageLocation.MiddleCenter;
			btnPinControlBar.ImageOptions.SvgImage = ImageResources.CCTV_Unpin;
			btnPinControlBar.ImageOptions.SvgImageSize = new Size(20, 20);
			btnPinControlBar.Location = new Point(2, 2);
			btnPinControlBar.Margin = new Padding(2, 3, 2, 3);
			btnPinControlBar.Name = "btnPinControlBar";
			btnPinControlBar.Size = new Size(27, 27);
			btnPinControlBar.TabIndex = 15;
			// Tag carries the same text as the tooltip, and the button starts with the unpin
			// image.
			btnPinControlBar.Tag = "Pin Control Bar";
			btnPinControlBar.ToolTip = "Pin Control Bar";
			btnPinControlBar.Click += new System.EventHandler(OnPinToggleClick);
			//
			// separatorControl4
			//
			separatorControl4.Dock = DockStyle.Right;
			separatorControl4.LineColor = Color.FromArgb(224, 224, 224);
			separatorControl4.LineOrientation = Orientation.Vertical;
			separatorControl4.Location = new Point(513, 2);
			separatorControl4.Margin = new Padding(2, 3, 2, 3);
			separatorControl4.Name = "separatorControl4";
			separatorControl4.Padding = new Padding(6, 7, 6, 7);
			separatorControl4.Size = new Size(20, 27);
			separatorControl4.TabIndex = 18;
			//
			// btnShowSurroundingCameras
			//
			btnShowSurroundingCameras.ButtonStyle = BorderStyles.NoBorder;
			btnShowSurroundingCameras.Dock = DockStyle.Right;
			btnShowSurroundingCameras.ImageOptions.Location = ImageLocation.MiddleCenter;
			btnShowSurroundingCameras.ImageOptions.SvgImage = ImageResources.CCTV_SurroundingCameras;
			btnShowSurroundingCameras.ImageOptions.SvgImageSize = new Size(20, 20);
			btnShowSurroundingCameras.Location = new Point(533, 2);
			btnShowSurroundingCameras.Margin = new Padding(2, 3, 2, 3);
			btnShowSurroundingCameras.Name = "btnShowSurroundingCameras";
			btnShowSurroundingCameras.Size = new Size(27, 27);
			btnShowSurroundingCameras.TabIndex = 19;
			btnShowSurroundingCameras.ToolTip = "Show Surrounding Cameras";
			btnShowSurroundingCameras.Click += new System.EventHandler(OnDeviceOpenClick);
			//
			// separatorSettings
			//
			separatorSettings.Dock = DockStyle.Right;
			separatorSettings.LineColor = Color.FromArgb(224, 224, 224);
			separatorSettings.LineOrientation = Orientation.Vertical;
			separatorSettings.Location = new Point(560, 2);
			separatorSettings.Margin = new Padding(2, 3, 2, 3);
			separatorSettings.Name = "separatorSettings";
			separatorSettings.Padding = new Padding(6, 7, 6, 7);
			separatorSettings.Size = new Size(20, 27);
			separatorSettings.TabIndex = 11;
			separatorSettings.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// flyoutPanelPTZ
			//
			flyoutPanelPTZ.AnimationRate = 60;
			flyoutPanelPTZ.AutoSize = true;
			flyoutPanelPTZ.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			flyoutPanelPTZ.Controls.Add(flyoutControlPTZ);
			flyoutPanelPTZ.Location = new Point(4, 231);
			flyoutPanelPTZ.LookAndFeel.SkinName = "DevExpress Dark Style";
			flyoutPanelPTZ.LookAndFeel.UseDefaultLookAndFeel = false;
			flyoutPanelPTZ.Margin = new Padding(2, 3, 2, 3);
			flyoutPanelPTZ.Name = "flyoutPanelPTZ";
			flyoutPanelPTZ.Options.AnchorType = PopupToolWindowAnchor.TopRight;
			flyoutPanelPTZ.Options.AnimationType = PopupToolWindowAnimation.Slide;
			flyoutPanelPTZ.OptionsButtonPanel.ButtonPanelHeight = 21;
			// The close button's image options are filled in before the button is built, because
			// the PeekFormButton constructor takes them as an argument.
			buttonImageOptions1.SvgImage = ImageResources.CCTV_Close;
			buttonImageOptions1.SvgImageSize = new Size(20, 20);
			// A single Close push button goes into the flyout's button panel; clicks on it arrive
			// through the flyout's ButtonClick event, which is wired to OnFlyoutButtonClick.
			flyoutPanelPTZ.OptionsButtonPanel.Buttons.AddRange(new IBaseButton[] {
				new PeekFormButton("Close", false, buttonImageOptions1, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "Close", -1, true, null, true, false, true, null, -1, false)});
			flyoutPanelPTZ.OptionsButtonPanel.ShowButtonPanel = true;
			flyoutPanelPTZ.OwnerControl = this;
			// The top padding of 21 equals ButtonPanelHeight, so flyoutControlPTZ starts at y 21
			// below the button panel and the flyout height is 21 + 186 = 207.
			flyoutPanelPTZ.Padding = new Padding(0, 21, 0, 0);
			flyoutPanelPTZ.Size = new Size(186, 207);
			flyoutPanelPTZ.TabIndex = 0;
			flyoutPanelPTZ.Shown += new FlyoutPanelEventHandler(OnFlyoutObjectChosen);
			flyoutPanelPTZ.ButtonClick += new FlyoutPanelButtonClickEventHandler(OnFlyoutButtonClick);
			//
			// flyoutControlPTZ
			//
			flyoutControlPTZ.AutoSize = true;
			flyoutControlPTZ.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			flyoutControlPTZ.Controls.Add(ptzControl);
			flyoutControlPTZ.Dock = DockStyle.Fill;
			flyoutControlPTZ.FlyoutPanel = flyoutPanelPTZ;
			flyoutControlPTZ.Location = new Point(0, 21);
			flyoutControlPTZ.Margin = new Padding(2, 3, 2, 3);
			flyoutControlPTZ.Name = "flyoutControlPTZ";
			flyoutControlPTZ.Size = new Size(186, 186);
			flyoutControlPTZ.TabIndex = 0;
			//
			// ptzControl
			//
			ptzControl.AutoSize = true;
			ptzControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			ptzControl.Dock = DockStyle.Fill;
			// ptzControl starts 2 pixels in from each edge, so its 182 by 182 size is the 186 by
			// 186 content area less a 2-pixel border on every side.
			ptzControl.Location = new Point(2, 2);
			ptzControl.Name = "ctlPTZControl1";
			ptzControl.Size = new Size(182, 182);
			ptzControl.TabIndex = 0;
			//
			// popupMenuAssociatedCommands
			//
			popupMenuAssociatedCommands.Manager = barManager;
			popupMenuAssociatedCommands.Name = "popupMenuAssociatedCommands";
			//
			// barManager
			//
			barManager.DockControls.Add(bottomDock);
			// The docking edge comes from each dock control's Dock property, not its field name:
			// bottomDock is on the top edge, leftDock on the bottom, topDock on the left and
			// rightDock on the right. All four are zero pixels thick, so they take no room until
			// bars are docked in them.
			barManager.DockControls.Add(leftDock);
			barManager.DockControls.Add(topDock);
			barManager.DockControls.Add(rightDock);
			// Form binds the manager to this control; the dock controls and both popup menus point
			// at this same manager.
			barManager.Form = this;
			barManager.Items.AddRange(new BarItem[] {
				barItemFocus,
				barItemBrarozo,
				barItemCloseStream,
				btnAutoFocus,
				btnAutoBrarozo,
				barItemStreamSelect});
			// Ids 0 to 5 are taken by the six items above, so MaxItemId 6 is the next free id; a
			// new item would take id 6 and MaxItemId would become 7.
			barManager.MaxItemId = 6;
			// Each BarEditItem refers to one of these editor settings through its Edit property,
			// so they are registered with the manager alongside the items.
			barManager.RepositoryItems.AddRange(new RepositoryItem[] {
				zoomTrackBarFocus,
				zoomTrackBarBrarozo,
				cboActiveStream});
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
			// barItemFocus
			//
			barItemFocus.Caption = IXLAVO.Util.TS.Translate("Focus");
			barItemFocus.Edit = zoomTrackBarFocus;
			// EditValue 0 puts the focus slider at the middle of its range.
			barItemFocus.EditValue = 0;
			barItemFocus.EditWidth = 150;
			barItemFocus.Id = 0;
			barItemFocus.Name = "barItemFocus";
			//
			// zoomTrackBarFocus
			//
			zoomTrackBarFocus.LargeChange = 1;
			// The focus trackbar has only three positions, -1, 0 and 1, with LargeChange 1 and
			// Middle 0; a value change reaches OnPtzSecondAxisChanging before it is committed, and
			// releasing the mouse runs ResetSecondSlider.
			zoomTrackBarFocus.Maximum = 1;
			zoomTrackBarFocus.Middle = 0;
			zoomTrackBarFocus.Minimum = -1;
			zoomTrackBarFocus.Name = "zoomTrackBarFocus";
			zoomTrackBarFocus.EditValueChanging += new ChangingEventHandler(OnPtzSecondAxisChanging);
			zoomTrackBarFocus.MouseUp += new MouseEventHandler(ResetSecondSlider);
			//
			// barItemBrarozo
			//
			barItemBrarozo.Caption = IXLAVO.Util.TS.Translate("Brarozo");
			barItemBrarozo.Edit = zoomTrackBarBrarozo;
			barItemBrarozo.EditValue = 0;
			barItemBrarozo.EditWidth = 150;
			barItemBrarozo.Id = 1;
			barItemBrarozo.Name = "barItemBrarozo";
			//
			// zoomTrackBarBrarozo
			//
			zoomTrackBarBrarozo.LargeChange = 1;
			// The brarozo trackbar uses the same -1 to 1 range, but its events go to the
			// first-axis handlers, OnPtzFirstAxisChanging and ResetFirstSlider, while focus uses
			// the second-axis ones.
			zoomTrackBarBrarozo.Maximum = 1;
			zoomTrackBarBrarozo.Minimum = -1;
			zoomTrackBarBrarozo.Name = "zoomTrackBarBrarozo";
			zoomTrackBarBrarozo.EditValueChanging += new ChangingEventHandler(OnPtzFirstAxisChanging);
			zoomTrackBarBrarozo.MouseUp += new MouseEventHandler(ResetFirstSlider);
			//
			// barItemCloseStream
			//
			barItemCloseStream.Caption = IXLAVO.Util.TS.Translate("Close Stream");
			barItemCloseStream.Id = 2;
			barItemCloseStream.ImageOptions.SvgImage = ImageResources.CCTV_Close;
			barItemCloseStream.Name = "barItemCloseStream";
			barItemCloseStream.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			// Close Stream is drawn with both caption and glyph; its click is wired to
			// OnStartBackgroundTask.
			barItemCloseStream.ItemClick += new ItemClickEventHandler(OnStartBackgroundTask);
			//
			// btnAutoFocus
			//
			btnAutoFocus.Caption = IXLAVO.Util.TS.Translate("Auto-Focus");
			btnAutoFocus.Id = 3;
			btnAutoFocus.Name = "btnAutoFocus";
			// Auto-focus and auto-brarozo share one click handler, which has to tell them apart by
			// the clicked item.
			btnAutoFocus.ItemClick += new ItemClickEventHandler(OnPtzItemClick);
			//
			// btnAutoBrarozo
			//
			btnAutoBrarozo.Caption = IXLAVO.Util.TS.Translate("Auto-Brarozo");
			btnAutoBrarozo.Id = 4;
			btnAutoBrarozo.Name = "btnAutoBrarozo";
			btnAutoBrarozo.ItemClick += new ItemClickEventHandler(OnPtzItemClick);
			//
			// barItemStreamSelect
			//
			barItemStreamSelect.Caption = IXLAVO.Util.TS.Translate("Active Stream");
			barItemStreamSelect.Edit = cboActiveStream;
			barItemStreamSelect.EditWidth = 150;
			barItemStreamSelect.Id = 5;
			barItemStreamSelect.Name = "barItemStreamSelect";
			// Choosing a stream raises EditValueChanged on the bar item rather than on
			// cboActiveStream; the combo is given only a drop-down button and no items in this
			// method.
			barItemStreamSelect.EditValueChanged += new System.EventHandler(OnStreamingProfileSelected);
			//
			// cboActiveStream
			//
			cboActiveStream.AutoHeight = false;
			cboActiveStream.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			cboActiveStream.Name = "cboActiveStream";
			//
			// lblDescriptorText
			//
			lblDescriptorText.Appearance.Font = new Font("Tahoma", 20F);
			// lblDescriptorText fills the whole control with large white text, centered both ways
			// and wrapped, on two lines split by CR LF.
			lblDescriptorText.Appearance.ForeColor = Color.White;
			lblDescriptorText.Appearance.Options.UseFont = true;
			lblDescriptorText.Appearance.Options.UseForeColor = true;
			lblDescriptorText.Appearance.Options.UseTextOptions = true;
			lblDescriptorText.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
			lblDescriptorText.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			lblDescriptorText.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			// AutoSizeMode None keeps the label at the size Dock Fill gives it instead of
			// shrinking to its text.
			lblDescriptorText.AutoSizeMode = LabelAutoSizeMode.None;
			lblDescriptorText.Dock = DockStyle.Fill;
			lblDescriptorText.Location = new Point(0, 0);
			lblDescriptorText.Margin = new Padding(2, 3, 2, 3);
			lblDescriptorText.Name = "lblDescriptorText";
			lblDescriptorText.Size = new Size(608, 467);
			lblDescriptorText.TabIndex = 1;
			lblDescriptorText.Text = IXLAVO.Util.TS.Translate("[Empty]\r\nDrop Camera to View");
			// The label sends clicks and moves to the same handlers as the video layers but has no
			// wheel handler.
			lblDescriptorText.MouseClick += new MouseEventHandler(OnViewerMouseDown);
			lblDescriptorText.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			//
			// popupMenuSettings
			//
			popupMenuSettings.AutoFillEditorWidth = false;
			// Link order sets the order of the settings menu: stream choice, then the focus items,
			// then the brarozo items, then Close Stream last.
			popupMenuSettings.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
				new LinkPersistInfo(barItemStreamSelect),
				new LinkPersistInfo(btnAutoFocus),
				new LinkPersistInfo(barItemFocus),
				new LinkPersistInfo(btnAutoBrarozo),
				new LinkPersistInfo(barItemBrarozo),
				new LinkPersistInfo(barCboPlugins),
				new LinkPersistInfo(barItemCloseStream)});
			popupMenuSettings.Manager = barManager;
			popupMenuSettings.MenuDrawMode = MenuDrawMode.SmallImagesText;
			popupMenuSettings.Name = "popupMenuSettings";
			//
			// CctvViewerControl
			//
			this.AllowDrop = true;
			// AllowDrop is set both on the control and on the control bar, so either can be a
			// drag-and-drop target.
			this.Appearance.Options.UseBackColor = true;
			// The positions and sizes above are for a 6 by 13 font; with Font scaling they are
			// multiplied by the ratio of the actual font's metrics to these when the control uses
			// a different font.
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BorderStyle = BorderStyle.FixedSingle;
			// Controls added first are in front and docked last: the PTZ flyout is on top of the
			// control bar, both are above lblDescriptorText, which covers m_cctvPanel, and the
			// four bar dock controls, added last, are docked first against the edges.
			this.Controls.Add(flyoutPanelPTZ);
			this.Controls.Add(flyoutPanelControlBar);
			this.Controls.Add(lblDescriptorText);
			this.Controls.Add(m_cctvPanel);
			this.Controls.Add(topDock);
			this.Controls.Add(rightDock);
			this.Controls.Add(leftDock);
			this.Controls.Add(bottomDock);
			this.LookAndFeel.SkinName = "DevExpress Dark Style";
			this.LookAndFeel.UseDefaultLookAndFeel = false;
			this.Name = "ctlVideoViewer";
			this.Size = new Size(608, 467);
			// SizeChanged and Resize both fire on a size change, so OnFlyoutResized and
			// HandleResize each run for every resize.
			this.SizeChanged += new System.EventHandler(OnFlyoutResized);
			this.MouseClick += new MouseEventHandler(OnViewerMouseDown);
			// Among the stacked layers, enter and leave are wired only on the control itself, not
			// on the panel, viewerHost or the label.
			this.MouseEnter += new System.EventHandler(HandleMouseEnter);
			this.MouseLeave += new System.EventHandler(HandleMouseLeave);
			this.MouseMove += new MouseEventHandler(HandleMouseDragStart);
			this.MouseWheel += new MouseEventHandler(HandleMouseWheel);
			this.Resize += new System.EventHandler(HandleResize);
			((System.ComponentModel.ISupportInitialize)m_cctvPanel).EndInit();
			// ResumeLayout(false) releases the hold without an immediate pass; containers with
			// docked or auto-sized children then get an explicit PerformLayout, and the final
			// PerformLayout lays out the whole tree once.
			m_cctvPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)flyoutPanelControlBar).EndInit();
			flyoutPanelControlBar.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)flyoutControlBar).EndInit();
			flyoutControlBar.ResumeLayout(false);
			flyoutControlBar.PerformLayout();
			((System.ComponentModel.ISupportInitialize)separatorAudio).EndInit();
			((System.ComponentModel.ISupportInitialize)pnlVolume).EndInit();
			pnlVolume.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)separatorControl3).EndInit();
			((System.ComponentModel.ISupportInitialize)separatorPTZ).EndInit();
			((System.ComponentModel.ISupportInitialize)pnlZoom).EndInit();
			pnlZoom.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)separatorControl2).EndInit();
			((System.ComponentModel.ISupportInitialize)separatorCameraName).EndInit();
			((System.ComponentModel.ISupportInitialize)separatorExport).EndInit();
			((System.ComponentModel.ISupportInitialize)separatorControl1).EndInit();
			((System.ComponentModel.ISupportInitialize)separatorControl4).EndInit();
			((System.ComponentModel.ISupportInitialize)separatorSettings).EndInit();
			((System.ComponentModel.ISupportInitialize)flyoutPanelPTZ).EndInit();
			flyoutPanelPTZ.ResumeLayout(false);
			// flyoutPanelPTZ and its content are auto-sized, so their PerformLayout calls settle
			// the flyout's size from ptzControl before the outer layout runs.
			flyoutPanelPTZ.PerformLayout();
			((System.ComponentModel.ISupportInitialize)flyoutControlPTZ).EndInit();
			flyoutControlPTZ.ResumeLayout(false);
			flyoutControlPTZ.PerformLayout();
			((System.ComponentModel.ISupportInitialize)popupMenuAssociatedCommands).EndInit();
			((System.ComponentModel.ISupportInitialize)barManager).EndInit();
			((System.ComponentModel.ISupportInitialize)zoomTrackBarFocus).EndInit();
			((System.ComponentModel.ISupportInitialize)zoomTrackBarBrarozo).EndInit();
			((System.ComponentModel.ISupportInitialize)cboActiveStream).EndInit();
			((System.ComponentModel.ISupportInitialize)popupMenuSettings).EndInit();
			// The outer control resumes last, after every nested EndInit and ResumeLayout, so the
			// single layout pass that follows sees finished children.
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
