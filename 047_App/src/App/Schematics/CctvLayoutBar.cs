/*
 * Hosts a CCTV bar that combines a playback timeline, playback buttons, a viewer-layout picker and
 * a layout menu, all driving one CctvViewerCollection assigned through Controller. The menu
 * handlers and the drop handler use Controller without a null check, so it must be set before the
 * user can click or drop. The owner pushes state in by calling ApplyPlaybackCommand,
 * SetCurrentTime, RefreshLayoutState and SetEditVisibility. The skipViewerLayoutEvents flag lets
 * code change the layout combo without that change being sent back to Controller. Dropping
 * reviews, alerts or guard tour instances on the bar or any child seeks playback to the earliest
 * time among them.
 */
namespace App.Schematics
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors.Controls;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Alert;
    using IXLAVO.Integriti.DbObjects.GuardTour;
    using IXLAVO.Util;

    public class CctvLayoutBar : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Viewer collection that receives layout changes, seeks and layout menu actions; it is
        /// also passed to the timeline and playback controls.
        /// </summary>
        private CctvViewerCollection controller;
        /// <summary>
        /// Last layout chosen by the user or given to LoadLayout; it stays null until one of those
        /// runs.
        /// </summary>
        private IXLAVO.Integriti.Integration.Client.ViewerLayoutConfiguration selectedLayout;
        /// <summary>
        /// While true, cboEditLayout_SelectedIndexChanged returns at once, so code-driven combo
        /// changes are not applied to Controller.
        /// </summary>
        private bool skipViewerLayoutEvents;

        public CctvLayoutBar()
        {
            InitializeComponent();
            // Every nested child forwards its drag events to this control, so a drop on the
            // timeline or a button acts like a drop on the bar.
            SetDragDropRecursive(Controls);

            // The permission lookup runs only at run time, so the session is never read in
            // designer mode.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                App.Mqtt.ICrudPermissions permission = ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(IXLAVO.Integriti.DbObjects.Integrations.CCTVLayout));
                btnCCTVLayout.Enabled = permission.View;
                btnCreateCCTVLayout.Visibility = permission.Create ? BarItemVisibility.Always : BarItemVisibility.Never;
                // Update and Edit Settings share the Edit permission. RefreshLayoutState later
                // sets their visibility again from whether a layout is loaded and this permission.
                btnEditCCTVLayoutSettings.Visibility = btnUpdateCCTVLayout.Visibility = permission.Edit ? BarItemVisibility.Always : BarItemVisibility.Never;
            }

            var layoutConfigurations = IXLAVO.Integriti.Integration.Client.ViewerLayoutConfiguration.SupportedLayoutConfigurations;
            // Images and combo items are added in the same loop, so item i uses image index i from
            // svgImageCollectionLayouts, which the combo uses as its SmallImages.
            for (int i = 0; i < layoutConfigurations.Count; i++)
            {
                svgImageCollectionLayouts.Add(layoutConfigurations[i].Image);
                cboEditLayout.Properties.Items.Add(new ImageComboBoxItem(layoutConfigurations[i].ToString(), layoutConfigurations[i], i));
            }

            // Selects the first supported layout for display only; with the flag set, nothing is
            // applied to Controller, which is still unassigned here.
            skipViewerLayoutEvents = true;
            cboEditLayout.SelectedIndex = 0;
            skipViewerLayoutEvents = false;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CctvViewerCollection Controller 
        {
            get
            {
                return controller;
            }
            set
            {
                controller = value;
                SetControllerOnChildren();
            }
        }
        /// <summary>
        /// The timeline and the playback controls both read from and command the same collection as
        /// this bar.
        /// </summary>
        void SetControllerOnChildren()
        {
            ctlPlaybackTimeline1.Source = controller;
            ctlPlaybackControls1.Playback = controller;
        }

        /// <summary>
        /// StartPlaying disables both the playback controls and the timeline and returns; any other
        /// command enables them again and passes the command and its arguments to the playback
        /// controls.
        /// </summary>
        internal void ApplyPlaybackCommand(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PlaybackCommand playbackCommand, List<double> args)
        {
            if (playbackCommand == IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PlaybackCommand.StartPlaying)
            {
                ctlPlaybackControls1.Enabled = ctlPlaybackTimeline1.Enabled = false;
                return;
            }
            ctlPlaybackControls1.Enabled = ctlPlaybackTimeline1.Enabled = true;
            ctlPlaybackControls1.UpdateAvailability(playbackCommand, args);
        }

        /// <summary>
        /// Subscribes every control in the tree, depth first, to the forwarding handlers; controls
        /// added after construction are not subscribed.
        /// </summary>
        private void SetDragDropRecursive(Control.ControlCollection controlCollection)
        {
            foreach (Control control in controlCollection)
            {
                control.DragDrop += cctvViewerConfigTimeline_DragDrop;
                control.DragOver += cctvViewerConfigTimeline_DragOver;
                SetDragDropRecursive(control.Controls);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IXLAVO.Integriti.Integration.Client.ViewerLayoutConfiguration SelectedLayout
        {
            get
            {
                return selectedLayout;
            }
            // Setting EditValue here is not guarded by the flag, so the combo change event fires
            // and applies the layout to Controller. A null value is ignored and leaves the
            // selection unchanged.
            set
            {
                if (value != null)
                    cboEditLayout.EditValue = value;
            }
        }
        /// <summary>
        /// Updates the combo and selectedLayout to match a layout that is already in effect,
        /// without sending it back to Controller.
        /// </summary>
        public void LoadLayout(IXLAVO.Integriti.Integration.Client.ViewerLayoutConfiguration viewerLayoutConfiguration)
        {

            skipViewerLayoutEvents = true;
            this.selectedLayout = viewerLayoutConfiguration;


            cboEditLayout.EditValue = this.selectedLayout;

            skipViewerLayoutEvents = false;


        }
        /// <summary>
        /// Bound to the combo's SelectedValueChanged event. It reads the chosen item's Value as the
        /// layout and applies it; if Controller is null, only selectedLayout changes.
        /// </summary>
        void cboEditLayout_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (skipViewerLayoutEvents)
                return;

            ImageComboBoxItem selectedIIcoContxt = cboEditLayout.SelectedItem as ImageComboBoxItem;
            selectedLayout = selectedIIcoContxt?.Value as IXLAVO.Integriti.Integration.Client.ViewerLayoutConfiguration;
            Controller?.ApplyLayoutConfiguration(selectedLayout);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTimeOffset CurrentTime
        {
            // The time shown comes from the timeline control; this class keeps no copy of its own.
            get
            {
                return ctlPlaybackTimeline1.CurrentTime;
            }
        }
        internal void SetCurrentTime(DateTimeOffset playbackTimelineCurrentDateTimeOffset)
        {
            ctlPlaybackTimeline1.UpdateTime(playbackTimelineCurrentDateTimeOffset);
        }
        /// <summary>
        /// Offers a Link effect when any dragged item type is Review, GuardTourInstance or Alert,
        /// or derives from one of them; other drags leave Effect as it was.
        /// </summary>
        private void CctvLayoutBar_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            var dragObject = e.Data.GetData(typeof(IXLAVO.Integriti.Client.DBObjectCollectionDragObject).FullName) as IXLAVO.Integriti.Client.DBObjectCollectionDragObject;
            if (dragObject == null)
                return;
            

            if (dragObject.ItemTypes.Any(type => typeof(Review).IsAssignableFrom(type) || typeof(GuardTourInstance).IsAssignableFrom(type) || typeof(Alert).IsAssignableFrom(type)))
            {
                e.Effect = DragDropEffects.Link;
            }
        }

        /// <summary>
        /// Items are grouped by runtime type, and each matching group gives its earliest timestamp:
        /// GeneratedDateTimeOffset for reviews, local DateTimeUpdated for alerts, local
        /// LastStepCompleteDate for guard tour instances. For example, reviews at 10:00 and 10:20
        /// plus an alert at 09:30 give 09:30.
        /// </summary>
        private void CctvLayoutBar_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            var dragObject = e.Data.GetData(typeof(IXLAVO.Integriti.Client.DBObjectCollectionDragObject).FullName) as IXLAVO.Integriti.Client.DBObjectCollectionDragObject;
            if (dragObject == null)
                return;
            
            var groupByType = dragObject.Items.GroupBy(x => x.GetType());
            // MinValue marks that no time has been found yet; groups of other types leave it
            // unchanged.
            var date = DateTimeOffset.MinValue;
            foreach (var group in groupByType)
            {
                if (typeof(Review).IsAssignableFrom(group.Key))
                {
                    var minReviewDatetime = group.OfType<Review>().Min(x => x.GeneratedDateTimeOffset);
                    if (date == DateTimeOffset.MinValue || minReviewDatetime < date)
                        date = minReviewDatetime;
                }
                else if (typeof(Alert).IsAssignableFrom(group.Key))
                {
                    var minAlertDatetime = group.OfType<Alert>().Min(x => x.DateTimeUpdated.LocalDateTime);
                    if (date == DateTimeOffset.MinValue || minAlertDatetime < date)
                        date = minAlertDatetime;
                }
                else if (typeof(GuardTourInstance).IsAssignableFrom(group.Key))
                {
                    var minGtiDatetime = group.OfType<GuardTourInstance>().Min(x => x.LastStepCompleteDate.LocalDateTime);
                    if (date == DateTimeOffset.MinValue || minGtiDatetime < date)
                        date = minGtiDatetime;
                }

            }
            
            // If nothing matching was dropped, date is still MinValue and playback is not moved.
            if (date > DateTimeOffset.MinValue)
                Controller.SetPlayback(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PlaybackCommand.SetTime, 0, date);
        }

        private void btnCCTVLayout_Click(object sender, EventArgs e)
        {
            popupMenuViewerLayout.ShowPopup(Cursor.Position);
        }

        /// <summary>
        /// A blank or cancelled name aborts. Otherwise a new unsaved layout with that name is
        /// passed to Controller.LoadLayout, and the prompt warns when a loaded layout's changes
        /// will be discarded.
        /// </summary>
        private void btnCreateCCTVLayout_ItemClick(object sender, ItemClickEventArgs e)
        {
            string inputReason = TS.Translate("Enter a name for the new CCTV Layout.");
            if (Controller.CctvLayout != null)
            {
                inputReason += TS.TranslateFS("\r\nWARNING: This will discard any changes made to '{0}'.", 
                    Controller.CctvLayout);
            }
            string name = DevExpress.XtraEditors.XtraInputBox.Show(inputReason, TS.Translate("Creating CCTV Layout"), string.Empty);
            if (string.IsNullOrEmpty(name))
                return;
            var cctvLayout = new IXLAVO.Integriti.DbObjects.Integrations.CCTVLayout() { Name = name };
            Controller.LoadLayout(cctvLayout);
        }

        /// <summary>
        /// Passes the current layout back to Controller.LoadLayout; RefreshLayoutState hides this
        /// item when no layout is loaded or Edit permission is missing.
        /// </summary>
        private void btnUpdateCctvLayout_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.LoadLayout(Controller.CctvLayout);
        }

        private void btnEditCCTVLayoutSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (Controller.CctvLayout == null)
                return;
            PropertyEditorForm.ShowEditor(TS.TranslateFS("Edit '{0}' Settings", Controller.CctvLayout),
                null,
                Controller.CctvLayout,
                false);
        }

        /// <summary>
        /// Assigns the current layout to itself so that Controller's CctvLayout setter runs again.
        /// </summary>
        private void btnReloadCctvLayout_ItemClick(object sender, ItemClickEventArgs e)
        {
            Controller.CctvLayout = Controller.CctvLayout;
        }

        /// <summary>
        /// The tooltip names the loaded layout or shows a translated "None". Reload needs only a
        /// loaded layout, while Update and Edit Settings also need Edit permission, which is read
        /// again on every call.
        /// </summary>
        public void RefreshLayoutState()
        {

            btnCCTVLayout.ToolTip = TS.TranslateFS("CCTV Layout: {0}", Controller.CctvLayout?.ToString() ?? TS.Translate("None"));

            bool canEdit = ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(IXLAVO.Integriti.DbObjects.Integrations.CCTVLayout)).Edit;
            btnReloadCCTVLayout.Visibility = (Controller.CctvLayout == null ? DevExpress.XtraBars.BarItemVisibility.Never : DevExpress.XtraBars.BarItemVisibility.Always);
            btnUpdateCCTVLayout.Visibility = btnEditCCTVLayoutSettings.Visibility = (Controller.CctvLayout == null || !canEdit ? DevExpress.XtraBars.BarItemVisibility.Never : DevExpress.XtraBars.BarItemVisibility.Always);
        }


        /// <summary>
        /// The save button shares table columns 5 and 6 with the layout combo and the layout
        /// button, so one side is always shown and the other hidden.
        /// </summary>
        public void SetEditVisibility(bool visible)
        {
            layoutItemSaveSurroundingCameras.Visibility = visible ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            layoutItemViewerLayout.Visibility = visible ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            layoutItemLayoutConfig.Visibility = visible ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
        }

        private void btnSaveSurroundingCameras_Click(object sender, EventArgs e)
        {
            Controller.SaveSurroundingCameras(false);
        }

        /// <summary>
        /// Forwards a child's drag drop to this control's OnDragDrop, which raises the bar's own
        /// DragDrop event handled by CctvLayoutBar_DragDrop.
        /// </summary>
        private void cctvViewerConfigTimeline_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            OnDragDrop(e);
        }

        /// <summary>
        /// Forwards a child's drag over to OnDragOver, so CctvLayoutBar_DragOver can set the effect
        /// for the whole bar.
        /// </summary>
        private void cctvViewerConfigTimeline_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            OnDragOver(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a one-row table of seven columns: spacer, timeline, separator, playback controls,
        /// separator, layout combo, layout button. The save button spans the last two columns and
        /// starts hidden. This also wires the combo, button, menu and drag events to the handlers
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition1 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition2 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition3 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition4 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition5 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition6 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition7 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition1 = new DevExpress.XtraLayout.RowDefinition();
            this.cboEditLayout = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.svgImageCollectionLayouts = new DevExpress.Utils.SvgImageCollection(this.components);
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.btnSaveSurroundingCameras = new DevExpress.XtraEditors.SimpleButton();
            this.btnCCTVLayout = new DevExpress.XtraEditors.SimpleButton();
            this.ctlPlaybackTimeline1 = new PlaybackTimelineControl();
            this.separatorControl3 = new DevExpress.XtraEditors.SeparatorControl();
            this.separatorControl2 = new DevExpress.XtraEditors.SeparatorControl();
            this.ctlPlaybackControls1 = new PlaybackControls();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemTimeline = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemPlaybackControls = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemLayoutConfig = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutItemViewerLayout = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSaveSurroundingCameras = new DevExpress.XtraLayout.LayoutControlItem();
            this.popupMenuViewerLayout = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnCreateCCTVLayout = new DevExpress.XtraBars.BarButtonItem();
            this.btnUpdateCCTVLayout = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditCCTVLayoutSettings = new DevExpress.XtraBars.BarButtonItem();
            this.btnReloadCCTVLayout = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.cboEditLayout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollectionLayouts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimeline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPlaybackControls)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLayoutConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemViewerLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSaveSurroundingCameras)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuViewerLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // cboEditLayout
            // 
            this.cboEditLayout.Location = new System.Drawing.Point(928, 2);
            this.cboEditLayout.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.cboEditLayout.Name = "cboEditLayout";
            this.cboEditLayout.Properties.AllowMouseWheel = false;
            this.cboEditLayout.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 15F);
            this.cboEditLayout.Properties.Appearance.Options.UseFont = true;
            this.cboEditLayout.Properties.AutoHeight = false;
            this.cboEditLayout.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboEditLayout.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.cboEditLayout.Properties.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.cboEditLayout.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cboEditLayout.Properties.SmallImages = this.svgImageCollectionLayouts;
            this.cboEditLayout.Size = new System.Drawing.Size(54, 67);
            this.cboEditLayout.TabIndex = 13;
            this.cboEditLayout.SelectedValueChanged += new System.EventHandler(this.cboEditLayout_SelectedIndexChanged);
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.AutoScroll = false;
            this.layoutControl1.Controls.Add(this.btnSaveSurroundingCameras);
            this.layoutControl1.Controls.Add(this.btnCCTVLayout);
            this.layoutControl1.Controls.Add(this.ctlPlaybackTimeline1);
            this.layoutControl1.Controls.Add(this.separatorControl3);
            this.layoutControl1.Controls.Add(this.separatorControl2);
            this.layoutControl1.Controls.Add(this.ctlPlaybackControls1);
            this.layoutControl1.Controls.Add(this.cboEditLayout);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.ShareLookAndFeelWithChildren = false;
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(1042, 71);
            this.layoutControl1.TabIndex = 2;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // btnSaveSurroundingCameras
            // 
            this.btnSaveSurroundingCameras.Appearance.Options.UseTextOptions = true;
            this.btnSaveSurroundingCameras.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnSaveSurroundingCameras.ImageOptions.SvgImage = ImageResources.Icon_Save;
            this.btnSaveSurroundingCameras.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnSaveSurroundingCameras.Location = new System.Drawing.Point(928, 2);
            this.btnSaveSurroundingCameras.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.btnSaveSurroundingCameras.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSaveSurroundingCameras.Name = "btnSaveSurroundingCameras";
            this.btnSaveSurroundingCameras.Size = new System.Drawing.Size(112, 67);
            this.btnSaveSurroundingCameras.TabIndex = 20;
            this.btnSaveSurroundingCameras.Text = TS.Translate("Save Surrounding Cameras");
            this.btnSaveSurroundingCameras.Click += new System.EventHandler(this.btnSaveSurroundingCameras_Click);
            // 
            // btnCCTVLayout
            // 
            this.btnCCTVLayout.ImageOptions.SvgImage = ImageResources.CCTV_ViewerLayout;
            this.btnCCTVLayout.ImageOptions.SvgImageSize = new System.Drawing.Size(40, 40);
            this.btnCCTVLayout.Location = new System.Drawing.Point(986, 7);
            this.btnCCTVLayout.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.btnCCTVLayout.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCCTVLayout.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnCCTVLayout.Name = "btnCCTVLayout";
            this.btnCCTVLayout.Size = new System.Drawing.Size(54, 56);
            this.btnCCTVLayout.TabIndex = 19;
            this.btnCCTVLayout.Text = TS.Translate("Edit CCTV Layout");
            this.btnCCTVLayout.Click += new System.EventHandler(this.btnCCTVLayout_Click);
            // 
            // ctlPlaybackTimeline1
            // 
            this.ctlPlaybackTimeline1.Location = new System.Drawing.Point(18, 2);
            this.ctlPlaybackTimeline1.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.ctlPlaybackTimeline1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ctlPlaybackTimeline1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.ctlPlaybackTimeline1.Name = "ctlPlaybackTimeline1";
            this.ctlPlaybackTimeline1.Size = new System.Drawing.Size(588, 67);
            this.ctlPlaybackTimeline1.TabIndex = 15;
            // 
            // separatorControl3
            // 
            this.separatorControl3.LineOrientation = System.Windows.Forms.Orientation.Vertical;
            this.separatorControl3.Location = new System.Drawing.Point(905, 2);
            this.separatorControl3.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.separatorControl3.Name = "separatorControl3";
            this.separatorControl3.Padding = new System.Windows.Forms.Padding(7, 8, 7, 8);
            this.separatorControl3.Size = new System.Drawing.Size(19, 67);
            this.separatorControl3.TabIndex = 18;
            // 
            // separatorControl2
            // 
            this.separatorControl2.LineOrientation = System.Windows.Forms.Orientation.Vertical;
            this.separatorControl2.Location = new System.Drawing.Point(610, 2);
            this.separatorControl2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.separatorControl2.Name = "separatorControl2";
            this.separatorControl2.Padding = new System.Windows.Forms.Padding(7, 8, 7, 8);
            this.separatorControl2.Size = new System.Drawing.Size(19, 67);
            this.separatorControl2.TabIndex = 17;
            // 
            // ctlPlaybackControls1
            // 
            this.ctlPlaybackControls1.Location = new System.Drawing.Point(633, 2);
            this.ctlPlaybackControls1.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.ctlPlaybackControls1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ctlPlaybackControls1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.ctlPlaybackControls1.MaximumSize = new System.Drawing.Size(367, 0);
            this.ctlPlaybackControls1.Name = "ctlPlaybackControls1";
            this.ctlPlaybackControls1.Size = new System.Drawing.Size(268, 67);
            this.ctlPlaybackControls1.TabIndex = 14;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemTimeline,
            this.layoutControlItem2,
            this.layoutItemPlaybackControls,
            this.layoutControlItem3,
            this.layoutItemLayoutConfig,
            this.emptySpaceItem1,
            this.layoutItemViewerLayout,
            this.layoutItemSaveSurroundingCameras});
            this.Root.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            this.Root.Name = "Root";
            this.Root.OptionsItemText.TextToControlDistance = 5;
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition1.Width = 16D;
            columnDefinition2.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition2.Width = 592D;
            columnDefinition3.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition3.Width = 23D;
            columnDefinition4.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition4.Width = 272D;
            columnDefinition5.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition5.Width = 23D;
            columnDefinition6.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition6.Width = 58D;
            columnDefinition7.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition7.Width = 58D;
            this.Root.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2,
            columnDefinition3,
            columnDefinition4,
            columnDefinition5,
            columnDefinition6,
            columnDefinition7});
            rowDefinition1.Height = 100D;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
            this.Root.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] {
            rowDefinition1});
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(1042, 71);
            this.Root.TextVisible = false;
            // 
            // layoutItemTimeline
            // 
            this.layoutItemTimeline.Control = this.ctlPlaybackTimeline1;
            this.layoutItemTimeline.Location = new System.Drawing.Point(16, 0);
            this.layoutItemTimeline.MinSize = new System.Drawing.Size(117, 1);
            this.layoutItemTimeline.Name = "layoutItemTimeline";
            this.layoutItemTimeline.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutItemTimeline.Size = new System.Drawing.Size(592, 71);
            this.layoutItemTimeline.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemTimeline.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTimeline.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.separatorControl2;
            this.layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutControlItem2.Location = new System.Drawing.Point(608, 0);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(23, 0);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(1, 1);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.OptionsTableLayoutItem.ColumnIndex = 2;
            this.layoutControlItem2.Size = new System.Drawing.Size(23, 71);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutItemPlaybackControls
            // 
            this.layoutItemPlaybackControls.BestFitWeight = 50;
            this.layoutItemPlaybackControls.Control = this.ctlPlaybackControls1;
            this.layoutItemPlaybackControls.Location = new System.Drawing.Point(631, 0);
            this.layoutItemPlaybackControls.MaxSize = new System.Drawing.Size(272, 0);
            this.layoutItemPlaybackControls.MinSize = new System.Drawing.Size(117, 1);
            this.layoutItemPlaybackControls.Name = "layoutItemPlaybackControls";
            this.layoutItemPlaybackControls.OptionsTableLayoutItem.ColumnIndex = 3;
            this.layoutItemPlaybackControls.Size = new System.Drawing.Size(272, 71);
            this.layoutItemPlaybackControls.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemPlaybackControls.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemPlaybackControls.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.separatorControl3;
            this.layoutControlItem3.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutControlItem3.Location = new System.Drawing.Point(903, 0);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(23, 0);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(1, 1);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.OptionsTableLayoutItem.ColumnIndex = 4;
            this.layoutControlItem3.Size = new System.Drawing.Size(23, 71);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutItemLayoutConfig
            // 
            this.layoutItemLayoutConfig.Control = this.cboEditLayout;
            this.layoutItemLayoutConfig.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutItemLayoutConfig.Location = new System.Drawing.Point(926, 0);
            this.layoutItemLayoutConfig.MinSize = new System.Drawing.Size(66, 40);
            this.layoutItemLayoutConfig.Name = "layoutItemLayoutConfig";
            this.layoutItemLayoutConfig.OptionsTableLayoutItem.ColumnIndex = 5;
            this.layoutItemLayoutConfig.Size = new System.Drawing.Size(58, 71);
            this.layoutItemLayoutConfig.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemLayoutConfig.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemLayoutConfig.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(16, 0);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(1, 1);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(16, 71);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutItemViewerLayout
            // 
            this.layoutItemViewerLayout.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutItemViewerLayout.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutItemViewerLayout.Control = this.btnCCTVLayout;
            this.layoutItemViewerLayout.Location = new System.Drawing.Point(984, 0);
            this.layoutItemViewerLayout.Name = "layoutItemViewerLayout";
            this.layoutItemViewerLayout.OptionsTableLayoutItem.ColumnIndex = 6;
            this.layoutItemViewerLayout.Size = new System.Drawing.Size(58, 71);
            this.layoutItemViewerLayout.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemViewerLayout.TextVisible = false;
            // 
            // layoutItemSaveSurroundingCameras
            // 
            this.layoutItemSaveSurroundingCameras.Control = this.btnSaveSurroundingCameras;
            this.layoutItemSaveSurroundingCameras.Location = new System.Drawing.Point(926, 0);
            this.layoutItemSaveSurroundingCameras.MinSize = new System.Drawing.Size(50, 25);
            this.layoutItemSaveSurroundingCameras.Name = "layoutItemSaveSurroundingCameras";
            this.layoutItemSaveSurroundingCameras.OptionsTableLayoutItem.ColumnIndex = 5;
            this.layoutItemSaveSurroundingCameras.OptionsTableLayoutItem.ColumnSpan = 2;
            this.layoutItemSaveSurroundingCameras.Size = new System.Drawing.Size(116, 71);
            this.layoutItemSaveSurroundingCameras.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemSaveSurroundingCameras.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemSaveSurroundingCameras.TextVisible = false;
            this.layoutItemSaveSurroundingCameras.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // popupMenuViewerLayout
            // 
            this.popupMenuViewerLayout.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCreateCCTVLayout),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUpdateCCTVLayout),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEditCCTVLayoutSettings),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnReloadCCTVLayout)});
            this.popupMenuViewerLayout.Manager = this.barManager1;
            this.popupMenuViewerLayout.Name = "popupMenuViewerLayout";
            // 
            // btnCreateCCTVLayout
            // 
            this.btnCreateCCTVLayout.Caption = TS.Translate("Create New CCTV Layout");
            this.btnCreateCCTVLayout.Id = 0;
            this.btnCreateCCTVLayout.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.btnCreateCCTVLayout.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnCreateCCTVLayout.Name = "btnCreateCCTVLayout";
            this.btnCreateCCTVLayout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCreateCCTVLayout_ItemClick);
            // 
            // btnUpdateCCTVLayout
            // 
            this.btnUpdateCCTVLayout.Caption = TS.Translate("Update CCTV Layout");
            this.btnUpdateCCTVLayout.Id = 1;
            this.btnUpdateCCTVLayout.ImageOptions.SvgImage = ImageResources.Icon_Save;
            this.btnUpdateCCTVLayout.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnUpdateCCTVLayout.Name = "btnUpdateCCTVLayout";
            this.btnUpdateCCTVLayout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUpdateCctvLayout_ItemClick);
            // 
            // btnEditCCTVLayoutSettings
            // 
            this.btnEditCCTVLayoutSettings.Caption = TS.Translate("Edit CCTV Layout Settings");
            this.btnEditCCTVLayoutSettings.Id = 2;
            this.btnEditCCTVLayoutSettings.ImageOptions.Image = ImageResources.EditBar_CustomEditor_16x16;
            this.btnEditCCTVLayoutSettings.Name = "btnEditCCTVLayoutSettings";
            this.btnEditCCTVLayoutSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEditCCTVLayoutSettings_ItemClick);
            // 
            // btnReloadCCTVLayout
            // 
            this.btnReloadCCTVLayout.Caption = TS.Translate("Reload CCTV Layout");
            this.btnReloadCCTVLayout.Id = 3;
            this.btnReloadCCTVLayout.ImageOptions.SvgImage = ImageResources.Icon_Undo;
            this.btnReloadCCTVLayout.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnReloadCCTVLayout.Name = "btnReloadCCTVLayout";
            this.btnReloadCCTVLayout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReloadCctvLayout_ItemClick);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnCreateCCTVLayout,
            this.btnUpdateCCTVLayout,
            this.btnEditCCTVLayoutSettings,
            this.btnReloadCCTVLayout});
            this.barManager1.MaxItemId = 4;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.barDockControlTop.Size = new System.Drawing.Size(1042, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 71);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.barDockControlBottom.Size = new System.Drawing.Size(1042, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 71);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1042, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 71);
            // 
            // CctvLayoutBar
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "ctlCCTVCollectionControlBar";
            this.Size = new System.Drawing.Size(1042, 71);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.CctvLayoutBar_DragDrop);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.CctvLayoutBar_DragOver);
            ((System.ComponentModel.ISupportInitialize)(this.cboEditLayout.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollectionLayouts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTimeline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPlaybackControls)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLayoutConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemViewerLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSaveSurroundingCameras)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuViewerLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Owns the image collection, popup menu and bar manager, and Dispose releases them through
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboEditLayout;
        private DevExpress.Utils.SvgImageCollection svgImageCollectionLayouts;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private PlaybackTimelineControl ctlPlaybackTimeline1;
        private PlaybackControls ctlPlaybackControls1;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTimeline;
        private DevExpress.XtraEditors.SeparatorControl separatorControl3;
        private DevExpress.XtraEditors.SeparatorControl separatorControl2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemPlaybackControls;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLayoutConfig;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SimpleButton btnCCTVLayout;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemViewerLayout;
        private DevExpress.XtraBars.PopupMenu popupMenuViewerLayout;
        /// <summary>
        /// Hidden at construction unless the session has Create permission on CCTVLayout.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnCreateCCTVLayout;
        private DevExpress.XtraBars.BarButtonItem btnUpdateCCTVLayout;
        private DevExpress.XtraBars.BarButtonItem btnEditCCTVLayoutSettings;
        /// <summary>
        /// Visible only after RefreshLayoutState finds a loaded layout.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnReloadCCTVLayout;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        /// <summary>
        /// Its table cell is hidden until SetEditVisibility(true) replaces the layout combo and
        /// layout button with it.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnSaveSurroundingCameras;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSaveSurroundingCameras;
    }
}
