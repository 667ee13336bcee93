/*
 * Lets an operator move one user shown in a muster view either to a chosen muster point or to
 * another area or location. The caller constructs the form and then calls LoadUserDetails, which
 * fetches the user and fills the name and location labels, the details memo, the muster point
 * combo and the photo, and limits the recent review grid to that user. Picking a review row, or
 * using the hyperlink's search button, sets m_selectedAreaOrLocation; the "other" button moves the
 * user there. The muster point button instead uses the selected combo item. Both buttons end in
 * MoveUserTo, which sends a set-user-area action through the client session's control context.
 */
using System.Linq;

namespace App.Schematics
{
    public class MoveMusterViewUserForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Set only in LoadUserDetails. The photo, the review filter and MoveUserTo all read it, so
        /// LoadUserDetails has to run before the form is shown and used.
        /// </summary>
        IXLAVO.Integriti.DbObjects.User m_user;
        /// <summary>
        /// Target for the "other area/location" button. Grid selection and the hyperlink picker
        /// each overwrite it, and whichever happened last wins. An empty selection or the Delete
        /// button clears it.
        /// </summary>
        IXLAVO.Integriti.DbObjects.Entity m_selectedAreaOrLocation;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.PictureEdit m_picUser;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.LabelControl m_lblCurrentLocation;
        private DevExpress.XtraEditors.LabelControl m_lblUserName;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutUserName;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutCurrentLocation;
        private DevExpress.XtraEditors.SimpleButton m_btnMoveToMusterPoint;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cmbMusterPoint;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutMusterAreaLocation;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private LimitedReviewGridView m_ctlRecentActivity;
        private DevExpress.XtraEditors.SimpleButton m_btnMoveToRecent;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.SimpleLabelItem m_lblSelectLocation;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraEditors.MemoEdit m_memoUserDetails;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutUserDetails;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_hlSelectedLocation;

        /// <summary>
        /// Categories offered by the find dialog in SelectedLocation_ButtonPressed. Only areas and
        /// locations are listed, so a pick is one of those two types.
        /// </summary>
        System.Collections.Generic.List<FindEntityForm.EntityCategory> m_locationCategories = new System.Collections.Generic.List<FindEntityForm.EntityCategory>()
        {
            new FindEntityForm.EntityCategory(
                "Areas",
                ImageResources.DBEdit_Area,
                typeof(IXLAVO.Integriti.DbObjects.Area),
                null,
                null)
            ,
            new FindEntityForm.EntityCategory(
                "Locations",
                ImageResources.DBEdit_Location_16x16,
                typeof(IXLAVO.Integriti.DbObjects.Location),
                null,
                null)
        };

        public MoveMusterViewUserForm()
        {
            InitializeComponent();
        }

        public void LoadUserDetails(IXLAVO.Integriti.Client.UI.Modules.MusterViewer.UserNode userNode, IXLAVO.Integriti.DbObjects.MusterView musterView, System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.Entity> musterPoints)
        {
            // Re-fetched by ID rather than taken from the node, so the format string, photo and
            // action all work on a full User object.
            m_user = ClientContext.ClientSession.DataServices.GetObjectById<IXLAVO.Integriti.DbObjects.User>(userNode.LongID);

            m_lblUserName.Text = userNode.EntityName;
            m_lblCurrentLocation.Text = userNode.CurrentLocation;

            // The muster view's details format string is expanded against m_user, and the result
            // is shown read-only.
            var converter = new IXLAVO.Util.FormatString.FormatStringConverter(m_user, musterView.UserDetailsFormatString);
            m_memoUserDetails.Text = converter.GetValue();

            // Each muster point becomes an item with its name as text and the entity as Value,
            // which MoveToMusterPoint_Click reads back. Items are appended to any already present,
            // not replaced.
            foreach (var musterPoint in musterPoints)
                m_cmbMusterPoint.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(musterPoint.Name, musterPoint));

            LoadUserPhoto();
            FilterRecentReviews(musterView);

            // Selection changes only start feeding m_selectedAreaOrLocation from this point, after
            // the grid filter is in place.
            m_ctlRecentActivity.GridView.SelectionChanged += RecentActivity_SelectionChanged;
            this.ActiveControl = m_picUser;
        }

        void LoadUserPhoto()
        {
            // With no user or no photo, imageData is null and the picture stays empty. Any
            // exception raised while assigning the bytes is swallowed, so the form still opens
            // without a photo.
            var imageData = m_user?.Photo?.ImageData;
            try
            {
                if (imageData != null)
                {
                    m_picUser.EditValue = imageData;
                }
            }
            catch
            {
                // ignored
            }
        }

        void FilterRecentReviews(IXLAVO.Integriti.DbObjects.MusterView musterView)
        {
            // Filter The Recent Review Control to the User
            var userFilter = IXLAVO.ORM.Filter.Equal("Entity_2_ID", ((IXLAVO.Integriti.DbObjects.Entity)m_user).ID);

            IXLAVO.Integriti.DbObjects.RecentReviewTimeFilter timeFilter;
            // A positive muster window limits history to that span. Zero or a negative span falls
            // back to 7300 days, about twenty years, which in practice removes the time limit.
            if (musterView.MusterWindow > System.TimeSpan.Zero)
            {
                timeFilter = new IXLAVO.Integriti.DbObjects.RecentReviewTimeFilter(musterView.MusterWindow);
            }
            else
            {
                // Arbitrary large value
                timeFilter = new IXLAVO.Integriti.DbObjects.RecentReviewTimeFilter(System.TimeSpan.FromDays(7300));
            }

            m_ctlRecentActivity.ApplyFilters(timeFilter, null, userFilter);
        }

        void RecentActivity_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // Take the currently selected Review, determine what Area or Location that it belongs to and select that
            var selectedReviews = m_ctlRecentActivity.GetSelectedRows<object>();
            // With nothing selected, both the hyperlink and the field are cleared, so
            // MoveToRecent_Click shows its warning.
            if (!selectedReviews.Any())
            {
                m_hlSelectedLocation.EditValue = null;
                m_selectedAreaOrLocation = null;

                return;
            }

            // Only the first selected row counts. Its Area is preferred and its Location is used
            // only when Area is null. The cast to Entity gives both operands of ?? a common type.
            var areaOrLocation =
                (IXLAVO.Integriti.DbObjects.Entity)(selectedReviews[0] as IXLAVO.Integriti.DbObjects.Review).Area
                ?? (selectedReviews[0] as IXLAVO.Integriti.DbObjects.Review).Location;

            // The reference is reloaded by ID to get a full Entity. If that lookup returns null,
            // the row is treated as having no area or location.
            if (areaOrLocation != null)
                areaOrLocation =
                    ClientContext.ClientSession.DataServices.GetObjectById<IXLAVO.Integriti.DbObjects.Entity>(areaOrLocation.ID);

            if (areaOrLocation == null)
            {
                m_hlSelectedLocation.EditValue = null;
                m_selectedAreaOrLocation = null;
                return;
            }

            m_hlSelectedLocation.EditValue = areaOrLocation;
            this.m_selectedAreaOrLocation = areaOrLocation;
        }

        private void SelectedLocation_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The first editor button clears the target. Any other button, here the second editor
            // button, opens the area/location picker.
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                m_hlSelectedLocation.EditValue = null;
                this.m_selectedAreaOrLocation = null;

                return;
            }

            var selected = FindEntityForm.SelectObject<IXLAVO.Integriti.DbObjects.Entity>(
                m_locationCategories, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);

            // Cancelling the dialog keeps the previous target unchanged.
            if (selected == null)
                // Nothing was selected
                return;

            m_hlSelectedLocation.EditValue = selected;
            this.m_selectedAreaOrLocation = selected;
        }

        void MoveToMusterPoint_Click(object sender, System.EventArgs e)
        {
            var musterPoint = m_cmbMusterPoint.EditValue as IXLAVO.Integriti.DbObjects.Entity;
            // The target comes from the selected item's Value, the entity stored by
            // LoadUserDetails. With no item selected this is null and the warning below is shown.
            musterPoint = (m_cmbMusterPoint.SelectedItem as DevExpress.XtraEditors.Controls.ImageComboBoxItem)?.Value as IXLAVO.Integriti.DbObjects.Entity;
            if (musterPoint == null)
            {
                System.Windows.Forms.MessageBox.Show(
                    IXLAVO.Util.TS.Translate("No muster point was selected, please select a muster point from the drop down list to move this User to."),
                    IXLAVO.Util.TS.Translate("No Muster Point Selected"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }

            MoveUserTo(musterPoint);
        }

        void MoveToRecent_Click(object sender, System.EventArgs e)
        {
            // Null when no review was selected, the selection was cleared, or the chosen review
            // had neither an area nor a location.
            if (m_selectedAreaOrLocation == null)
            {
                System.Windows.Forms.MessageBox.Show(
                    IXLAVO.Util.TS.Translate("There was no associated Area or Location associated with the selected review record or no review was selected, please select a review record"),
                    IXLAVO.Util.TS.Translate("Review Contained No Area/Location"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }

            MoveUserTo(m_selectedAreaOrLocation);
        }

        void MoveUserTo(IXLAVO.Integriti.DbObjects.Entity areaOrLocation)
        {
            // The action is bound to m_user and the target, set to act on assert and never on
            // de-assert, and then invoked with an Assert edge. The result is not checked, and the
            // form stays open afterwards.
            var action = new IXLAVO.Integriti.DbObjects.SetUserAreaAction();
            action.SetAffectedObject(m_user);
            action.AreaOrLocation = areaOrLocation;
            action.OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Always;
            action.OnDeAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Never;
            ClientContext.ClientSession.Services.ControlContext.InvokeAction(action, IXLAVO.Integriti.DbObjects.ActionEdgeType.Assert);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.m_memoUserDetails = new DevExpress.XtraEditors.MemoEdit();
            this.m_btnMoveToRecent = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnMoveToMusterPoint = new DevExpress.XtraEditors.SimpleButton();
            this.m_cmbMusterPoint = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_lblCurrentLocation = new DevExpress.XtraEditors.LabelControl();
            this.m_lblUserName = new DevExpress.XtraEditors.LabelControl();
            this.m_picUser = new DevExpress.XtraEditors.PictureEdit();
            this.m_hlSelectedLocation = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutUserName = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutCurrentLocation = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutMusterAreaLocation = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_lblSelectLocation = new DevExpress.XtraLayout.SimpleLabelItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.m_layoutUserDetails = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_ctlRecentActivity = new LimitedReviewGridView();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_memoUserDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cmbMusterPoint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_hlSelectedLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutUserName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutCurrentLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutMusterAreaLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lblSelectLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutUserDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.layoutControl1);
            this.splitContainerControl1.Panel1.Text = IXLAVO.Util.TS.Translate("Panel1");
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.m_ctlRecentActivity);
            this.splitContainerControl1.Panel2.Text = IXLAVO.Util.TS.Translate("Panel2");
            this.splitContainerControl1.Size = new System.Drawing.Size(829, 489);
            this.splitContainerControl1.SplitterPosition = 226;
            this.splitContainerControl1.TabIndex = 1;
            this.splitContainerControl1.Text = IXLAVO.Util.TS.Translate("splitContainerControl1");
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.m_memoUserDetails);
            this.layoutControl1.Controls.Add(this.m_btnMoveToRecent);
            this.layoutControl1.Controls.Add(this.m_btnMoveToMusterPoint);
            this.layoutControl1.Controls.Add(this.m_cmbMusterPoint);
            this.layoutControl1.Controls.Add(this.m_lblCurrentLocation);
            this.layoutControl1.Controls.Add(this.m_lblUserName);
            this.layoutControl1.Controls.Add(this.m_picUser);
            this.layoutControl1.Controls.Add(this.m_hlSelectedLocation);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(829, 226);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // m_memoUserDetails
            // 
            this.m_memoUserDetails.Location = new System.Drawing.Point(205, 70);
            this.m_memoUserDetails.Name = "m_memoUserDetails";
            this.m_memoUserDetails.Properties.ReadOnly = true;
            this.m_memoUserDetails.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.m_memoUserDetails.Size = new System.Drawing.Size(612, 42);
            this.m_memoUserDetails.StyleController = this.layoutControl1;
            this.m_memoUserDetails.TabIndex = 11;
            // 
            // m_btnMoveToRecent
            // 
            this.m_btnMoveToRecent.Location = new System.Drawing.Point(538, 192);
            this.m_btnMoveToRecent.Name = "m_btnMoveToRecent";
            this.m_btnMoveToRecent.Size = new System.Drawing.Size(279, 22);
            this.m_btnMoveToRecent.StyleController = this.layoutControl1;
            this.m_btnMoveToRecent.TabIndex = 10;
            this.m_btnMoveToRecent.Text = IXLAVO.Util.TS.Translate("Move User To Other Area/Location");
            this.m_btnMoveToRecent.Click += MoveToRecent_Click;
            // 
            // m_btnMoveToMusterPoint
            // 
            this.m_btnMoveToMusterPoint.Location = new System.Drawing.Point(538, 132);
            this.m_btnMoveToMusterPoint.Name = "m_btnMoveToMusterPoint";
            this.m_btnMoveToMusterPoint.Size = new System.Drawing.Size(279, 22);
            this.m_btnMoveToMusterPoint.StyleController = this.layoutControl1;
            this.m_btnMoveToMusterPoint.TabIndex = 9;
            this.m_btnMoveToMusterPoint.Text = IXLAVO.Util.TS.Translate("Move User To Muster Point");
            this.m_btnMoveToMusterPoint.Click += MoveToMusterPoint_Click;
            // 
            // m_cmbMusterPoint
            // 
            this.m_cmbMusterPoint.Location = new System.Drawing.Point(205, 132);
            this.m_cmbMusterPoint.Name = "m_cmbMusterPoint";
            this.m_cmbMusterPoint.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.m_cmbMusterPoint.Size = new System.Drawing.Size(329, 20);
            this.m_cmbMusterPoint.StyleController = this.layoutControl1;
            this.m_cmbMusterPoint.TabIndex = 8;
            // 
            // m_lblCurrentLocation
            // 
            this.m_lblCurrentLocation.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.m_lblCurrentLocation.Appearance.Options.UseFont = true;
            this.m_lblCurrentLocation.Location = new System.Drawing.Point(538, 28);
            this.m_lblCurrentLocation.Name = "m_lblCurrentLocation";
            this.m_lblCurrentLocation.Padding = new System.Windows.Forms.Padding(2);
            this.m_lblCurrentLocation.Size = new System.Drawing.Size(73, 22);
            this.m_lblCurrentLocation.StyleController = this.layoutControl1;
            this.m_lblCurrentLocation.TabIndex = 6;
            this.m_lblCurrentLocation.Text = IXLAVO.Util.TS.Translate("Unknown");
            // 
            // m_lblUserName
            // 
            this.m_lblUserName.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.m_lblUserName.Appearance.Options.UseFont = true;
            this.m_lblUserName.Location = new System.Drawing.Point(205, 28);
            this.m_lblUserName.Name = "m_lblUserName";
            this.m_lblUserName.Padding = new System.Windows.Forms.Padding(2);
            this.m_lblUserName.Size = new System.Drawing.Size(73, 22);
            this.m_lblUserName.StyleController = this.layoutControl1;
            this.m_lblUserName.TabIndex = 5;
            this.m_lblUserName.Text = IXLAVO.Util.TS.Translate("Unknown");
            // 
            // m_picUser
            // 
            this.m_picUser.Location = new System.Drawing.Point(12, 12);
            this.m_picUser.Name = "m_picUser";
            this.m_picUser.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
            this.m_picUser.Properties.ReadOnly = true;
            this.m_picUser.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.m_picUser.Properties.ShowMenu = false;
            this.m_picUser.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.m_picUser.Size = new System.Drawing.Size(179, 202);
            this.m_picUser.StyleController = this.layoutControl1;
            this.m_picUser.TabIndex = 4;
            // 
            // m_hlSelectedLocation
            // 
            this.m_hlSelectedLocation.Location = new System.Drawing.Point(205, 192);
            this.m_hlSelectedLocation.Name = "m_hlSelectedLocation";
            this.m_hlSelectedLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete), new DevExpress.XtraEditors.Controls.EditorButton() });
            this.m_hlSelectedLocation.Properties.ReadOnly = false;
            this.m_hlSelectedLocation.Size = new System.Drawing.Size(329, 20);
            this.m_hlSelectedLocation.StyleController = this.layoutControl1;
            this.m_hlSelectedLocation.TabIndex = 12;
            this.m_hlSelectedLocation.ButtonPressed += SelectedLocation_ButtonPressed;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem1, this.m_layoutUserName, this.m_layoutCurrentLocation, this.m_layoutMusterAreaLocation, this.layoutControlItem4, this.emptySpaceItem1, this.layoutControlItem2, this.m_lblSelectLocation, this.emptySpaceItem3, this.m_layoutUserDetails, this.layoutControlItem3 });
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(829, 226);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.m_picUser;
            this.layoutControlItem1.FillControlToClientArea = false;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(183, 206);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // m_layoutUserName
            // 
            this.m_layoutUserName.Control = this.m_lblUserName;
            this.m_layoutUserName.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_layoutUserName.FillControlToClientArea = false;
            this.m_layoutUserName.Location = new System.Drawing.Point(193, 0);
            this.m_layoutUserName.Name = "m_layoutUserName";
            this.m_layoutUserName.Size = new System.Drawing.Size(333, 42);
            this.m_layoutUserName.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.m_layoutUserName.Text = IXLAVO.Util.TS.Translate("User Name");
            this.m_layoutUserName.TextLocation = DevExpress.Utils.Locations.Top;
            this.m_layoutUserName.TextSize = new System.Drawing.Size(265, 13);
            // 
            // m_layoutCurrentLocation
            // 
            this.m_layoutCurrentLocation.Control = this.m_lblCurrentLocation;
            this.m_layoutCurrentLocation.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_layoutCurrentLocation.FillControlToClientArea = false;
            this.m_layoutCurrentLocation.Location = new System.Drawing.Point(526, 0);
            this.m_layoutCurrentLocation.Name = "m_layoutCurrentLocation";
            this.m_layoutCurrentLocation.Size = new System.Drawing.Size(283, 42);
            this.m_layoutCurrentLocation.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.m_layoutCurrentLocation.Text = IXLAVO.Util.TS.Translate("Current Location");
            this.m_layoutCurrentLocation.TextLocation = DevExpress.Utils.Locations.Top;
            this.m_layoutCurrentLocation.TextSize = new System.Drawing.Size(265, 13);
            // 
            // m_layoutMusterAreaLocation
            // 
            this.m_layoutMusterAreaLocation.Control = this.m_cmbMusterPoint;
            this.m_layoutMusterAreaLocation.Location = new System.Drawing.Point(193, 104);
            this.m_layoutMusterAreaLocation.Name = "m_layoutMusterAreaLocation";
            this.m_layoutMusterAreaLocation.Size = new System.Drawing.Size(333, 42);
            this.m_layoutMusterAreaLocation.Text = IXLAVO.Util.TS.Translate("View Muster Point:");
            this.m_layoutMusterAreaLocation.TextLocation = DevExpress.Utils.Locations.Top;
            this.m_layoutMusterAreaLocation.TextSize = new System.Drawing.Size(265, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.m_btnMoveToMusterPoint;
            this.layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutControlItem4.FillControlToClientArea = false;
            this.layoutControlItem4.Location = new System.Drawing.Point(526, 104);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(283, 42);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItem4.Text = IXLAVO.Util.TS.Translate(" ");
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(265, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(193, 146);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(0, 17);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(10, 17);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(616, 17);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.m_btnMoveToRecent;
            this.layoutControlItem2.Location = new System.Drawing.Point(526, 180);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(283, 26);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // m_lblSelectLocation
            // 
            this.m_lblSelectLocation.AllowHotTrack = false;
            this.m_lblSelectLocation.Location = new System.Drawing.Point(193, 163);
            this.m_lblSelectLocation.Name = "m_lblSelectLocation";
            this.m_lblSelectLocation.Size = new System.Drawing.Size(616, 17);
            this.m_lblSelectLocation.Text = IXLAVO.Util.TS.Translate("Other Area or Location (below or from Recent History):");
            this.m_lblSelectLocation.TextSize = new System.Drawing.Size(265, 13);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(183, 0);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(10, 0);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(10, 206);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // m_layoutUserDetails
            // 
            this.m_layoutUserDetails.Control = this.m_memoUserDetails;
            this.m_layoutUserDetails.Location = new System.Drawing.Point(193, 42);
            this.m_layoutUserDetails.MinSize = new System.Drawing.Size(236, 20);
            this.m_layoutUserDetails.Name = "m_layoutUserDetails";
            this.m_layoutUserDetails.Size = new System.Drawing.Size(616, 62);
            this.m_layoutUserDetails.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_layoutUserDetails.Text = IXLAVO.Util.TS.Translate("User Details");
            this.m_layoutUserDetails.TextLocation = DevExpress.Utils.Locations.Top;
            this.m_layoutUserDetails.TextSize = new System.Drawing.Size(265, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.m_hlSelectedLocation;
            this.layoutControlItem3.Location = new System.Drawing.Point(193, 180);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(333, 26);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // m_ctlRecentActivity
            // 
            this.m_ctlRecentActivity.ActiveDisplayTheme = null;
            this.m_ctlRecentActivity.AllowFilter = false;
            this.m_ctlRecentActivity.AllowModifyColumns = true;
            this.m_ctlRecentActivity.AllowSort = true;
            this.m_ctlRecentActivity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ctlRecentActivity.ExtraCriteria = null;
            this.m_ctlRecentActivity.ListEmptyText = null;
            this.m_ctlRecentActivity.Location = new System.Drawing.Point(0, 0);
            this.m_ctlRecentActivity.Name = "m_ctlRecentActivity";
            this.m_ctlRecentActivity.Size = new System.Drawing.Size(829, 258);
            this.m_ctlRecentActivity.TabIndex = 0;
            // 
            // MoveMusterViewUserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(829, 489);
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "frmMoveMusterViewUser";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = IXLAVO.Util.TS.Translate("Move Muster View User:");
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_memoUserDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cmbMusterPoint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_hlSelectedLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutUserName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutCurrentLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutMusterAreaLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lblSelectLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutUserDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
