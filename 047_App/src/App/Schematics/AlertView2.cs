namespace App.Schematics
{
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraGrid.Views.Grid;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using IXLAVO.Integriti.Common.Licensing;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Alert;
    using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.Util;
    using Image = System.Drawing.Image;

    /// <summary>
    /// Represents a user control to display alerts.
    /// </summary>
    public partial class AlertView2 : ActionListControl
    {
        /// <summary>
        /// Stores the alert definitions, keyed by their identifier.
        /// </summary>
        private Dictionary<Guid, AlertDefinition> m_alertDefinitions;

        /// <summary>
        /// Indicates whether alerts claimed by other operators are hidden.
        /// </summary>
        private bool m_hideClaimedByOthers;

        /// <summary>
        /// Stores the additional filter applied to this view.
        /// </summary>
        private FilterExpression m_filter;

        /// <summary>
        /// Stores a reference to groups that are displayed by this view.
        /// </summary>
        private List<AlertGroup> m_currentGroups = new List<AlertGroup>();

        /// <summary>
        /// Stores the control action items currently added to the context menu.
        /// </summary>
        private List<BarItem> ControlActions = new List<BarItem>();

        /// <summary>
        /// Initializes a new instance of the <see cref="AlertView2"/> class.
        /// </summary>
        public AlertView2()
        {
            this.InitializeComponent();

            this.View.DoubleClick += this.M_gridViewOperation_DoubleClick;
            this.View.MouseUp += this.M_gridViewOperation_MouseUp;
            if (EntityInfo.HasRegistry)
            {
                // Without the ActionAlerts feature, the Action button is relabelled as Finalize.
                if (!global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo, FeatureType.AdvancedAlertFeatures))
                {
                    this.FeatureNotLicenced();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [hide claimed by other operators].
        /// </summary>
        /// <value><c>true</c> if [hide claimed by other operators]; otherwise, <c>false</c>.</value>
        public bool HideClaimedByOthers
        {
            get => m_hideClaimedByOthers;
            set => this.SetHideClaimedByOthers(value);
        }



        /// <summary>
        /// Gets or sets a value representing the serialized layout data for the grid control.
        /// </summary>
        public string Layout
        {
            get
            {
                using (var stream = new System.IO.MemoryStream())
                {
                    this.View.SaveLayoutToStream(stream);
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    // The stream is rewound so the reader starts at the beginning of the saved
                    // layout.
                    return new System.IO.StreamReader(stream).ReadToEnd();
                }
            }

            set
            {
                // The layout string is encoded as UTF-8 for restoring.
                var stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(value));
                this.RestoreLayoutFromStream(stream);
            }
        }

        /// <summary>
        /// Gets the index of the focused row.
        /// </summary>
        public int FocusedIndex
        {
            get { return this.FocusedRowIndex; }
        }

        /// <summary>
        /// Gets or sets the Filter expression that is added to limit the results returned by this View.
        /// </summary>
        public IXLAVO.ORM.Criteria.FilterExpression CustomFilter
        {
            get => m_filter;
            set
            {
                // Set the filter
                this.m_filter = value;

                // Refresh the data
                this.SetupServerInfo();
            }
        }

        private void ctlAlertView_Load(object sender, EventArgs e)
        {
            // Returns before any server work while the control has no parent form, for example in
            // the designer.
            if (this.ParentForm == null)
            {
                return;
            }

            if (EntityInfo.HasRegistry)
            {
                // Definitions are loaded before the query is set up.
                this.LoadAlertDefinitions();
                this.SetupServerInfo();
            }
        }

        /// <summary>
        /// Switches the action button to finalization when alert actioning is not licensed.
        /// </summary>
        private void FeatureNotLicenced()
        {
            this.btnAction.Caption = TS.Translate("Finalize");
            this.btnAction.ImageOptions.Image = ImageResources.DBEdit_Alert_Finalize_16x16;
            this.btnForceFinalize.ImageOptions.SvgImage = ImageResources.DBEdit_Alert_Finalised;
        }

        /// <summary>
        /// Loads the alert definitions.
        /// </summary>
        private void LoadAlertDefinitions()
        {
            // ToDictionary throws if two definitions share an ID.
            this.m_alertDefinitions = ClientContext.ClientSession.DataServices.ListAll<AlertDefinition>().ToDictionary(d => d.ID);
        }

        /// <summary>
        /// Applies the groups of the given alert view and refreshes the data.
        /// </summary>
        /// <param name="alertView">The alert view to apply.</param>
        public void ApplyAlertView(IXLAVO.Integriti.DbObjects.Alert.AlertView alertView)
        {
            if (alertView != null)
            {
                // A null view keeps the current groups but still refreshes.
                this.m_currentGroups = alertView.AssociatedGroups;
            }

            this.SetupServerInfo();
        }

        /// <summary>
        /// Applies style information (row background and foreground colours) to each row
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override RowStyleInfo GetRowAppearance(RowStyleEventArgs e)
        {
            var alert = this.View.GetRow(e.RowHandle) as Alert;
            if (alert == null)
            {
                return null;
            }

            // Zero in both colours means no custom styling, and the grid defaults are used. Zero
            // is treated as unset, so fully transparent black cannot be chosen.
            if (alert.BackgroundColor == 0 && alert.ForegroundColor == 0)
            {
                return null;
            }

            var i = new RowStyleInfo() { RowAppearanceType = RowAppearanceType.Row };

            if (alert.BackgroundColor != 0)
            {
                // The stored int is an ARGB value, so the alpha byte comes from the data as well.
                i.BackColour = System.Drawing.Color.FromArgb(alert.BackgroundColor);
            }

            if (alert.ForegroundColor != 0)
            {
                i.ForeColour = System.Drawing.Color.FromArgb(alert.ForegroundColor);
            }

            return i;
        }
        private void M_contextMenu_BeforePopup(object sender, CancelEventArgs e)
        {
            DBObject o = this.CurrentEntity as DBObject;
            if (o == null)
            {
                return;
            }

            // BeginUpdate/EndUpdate batches the item removals and additions. The finally block
            // makes sure updates resume even if building the actions throws.
            this.barManager1.BeginUpdate();
            try
            {
                // Clear out the old commads
                foreach (var c in ControlActions)
                {
                    c.ItemClick -= C_ItemClick;
                    this.barManager1.Items.Remove(c);
                }

                ControlActions.Clear();

                // Update the control actions
                var actions = EntityInfo.Registry.GetInstanceCommands(o);
                foreach (var a in actions)
                {
                    var c = new BarButtonItem(this.barManager1, a.Caption)
                    {
                        Tag = a.Command
                    };

                    c.ItemClick += this.C_ItemClick;
                    c.ImageOptions.Image = a.Icon;
                    c.ImageOptions.SvgImage = a.IconSvg;
                    c.ImageOptions.SvgImageColorizationMode = SvgImageColorizationMode.Full;


                    ControlActions.Add(c);
                    var miClearFilter = this.m_contextMenu.AddItem(c);
                    miClearFilter.BeginGroup = a.BeginsGroup;
                    
                    // Items flagged Include are drawn in bold.
                    if (a.CommandType.HasFlag(CommandFlags.Include))
                    {
                        miClearFilter.Item.ItemAppearance.Normal.Font = new Font(miClearFilter.Font, FontStyle.Bold);
                    }
                }
            }
            finally
            {
                this.barManager1.EndUpdate();
            }
        }
        /// <summary>
        /// Handles the MouseUp event of the M_gridViewOperation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void M_gridViewOperation_MouseUp(object sender, MouseEventArgs e)
        {
            // right click selects the row
            var hit = this.View.CalcHitInfo(e.Location);
            if (e.Button == MouseButtons.Right && hit.InRowCell)
            {
                // Negative handles are group rows and other non-data rows, so no menu is shown for
                // them.
                if (hit.RowHandle >= 0)
                {
                    this.m_contextMenu.ShowPopup(MousePosition);
                }
            }
        }

        private void C_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var command = e.Item.Tag as EntityTarget;
                if (command == null)
                {
                    return;
                }

                var focusedRow = this.View.GetFocusedRow();
                var selected = this.GetSelectedEntities<DBObject>();

                // Passes both the focused row and the full selection, so the command can act on
                // one entity or many.
                ActionHelpers.DispatchCommand(command, focusedRow, selected);
            }
            catch (System.Security.SecurityException ex)
            {
                MessageBox.Show(ex.Message, TS.Translate("Cannot issue control action"));
            }
        }

        private FilterExpression GetFilterExpression()
        {
            // Finalized alerts are always excluded. Every other condition is ANDed onto this root,
            // so an empty group list or a null custom filter just leaves the condition out.
            var expression = Filter.And(Filter.DoesNotEqual(nameof(Alert.State), Alert.AlertStates.Finalized));
            if (this.m_currentGroups.Count > 0)
            {
                // Matches alerts belonging to any of the selected groups. With no groups, alerts
                // from all groups are shown.
                expression.SubExpressions.Add(Filter.CollectionContains(nameof(Alert.Groups), this.m_currentGroups.Select(f => f.ID).ToArray()));
            }

            if (this.m_hideClaimedByOthers)
            {
                // Keeps alerts claimed by the current operator or not claimed at all, which hides
                // only those claimed by others.
                expression.SubExpressions.Add(Filter.Or(Filter.Equal(nameof(Alert.Actor), ClientContext.ClientSession.CurrentOperator.Actor), Filter.IsNull(nameof(Alert.Actor))));
            }

            if (this.CustomFilter != null)
            {
                expression.SubExpressions.Add(this.CustomFilter);
            }

            return expression;
        }

        /// <summary>
        /// Updates the server information. Used to second level filter
        /// </summary>
        public void SetupServerInfo()
        {
            // Any entity change triggers a refresh, so claims made elsewhere show up.
            this.RefreshType = EntityRefreshTypes.All;

            var lvFilter = this.GetFilterExpression();

            // When the control is bound to a type other than Alert, a fresh query source is
            // installed. Otherwise only the server filter is replaced on the existing source.
            if (this.AssignedType != typeof(Alert))
            {
                this.SetDataSource(new App.Grid.ListQuery(typeof(Alert), lvFilter));
            }
            else
            {
                this.FilterExpression = lvFilter;
            }
        }

        private void btnClaim_ItemClick(object sender, ItemClickEventArgs e)
        {
            ActionHelpers.ClaimAlerts(this.GetSelectedEntities<Alert>());
        }

        private void btnClaimNextAlert_ItemClick(object sender, ItemClickEventArgs e)
        {
            // An empty grid means there is nothing to claim, so the server query is skipped. The
            // query below does not read the grid rows.
            if (this.Entities.Count == 0)
            {
                return;
            }

            //// Setup a base query
            var baseExpression = this.GetFilterExpression();

            //// Add filter for claimed by this operator or not claimed yet
            baseExpression = Filter.And(baseExpression, Filter.Or(Filter.Equal(nameof(Alert.State), Alert.AlertStates.Pending), Filter.Equal(nameof(Alert.Actor), ClientContext.ClientSession.CurrentOperator.Actor)));

            // Highest Priority wins. Ties are then ordered by Actor descending, which places
            // alerts already claimed by this operator ahead of unclaimed ones when nulls sort
            // lowest. FirstResult returns null when nothing matches.
            var alert = ClientContext.ClientSession.DataServices.CreateQuery<Alert>().Where(baseExpression).OrderBy(nameof(Alert.Priority), IXLAVO.ORM.SortOrder.Descending).OrderBy(nameof(Alert.Actor), IXLAVO.ORM.SortOrder.Descending).FirstResult();
            if (alert == null)
            {
                return;
            }

            // The alert is claimed first so that ProcessSelectedAlert acts on an alert this
            // operator now owns.
            ActionHelpers.ClaimAlerts(new List<Alert> { alert });
            ActionHelpers.ProcessSelectedAlert(alert);
        }

        private void btnOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            ActionHelpers.ProcessSelectedAlert(this.CurrentEntity as Alert);
        }

        private void btnMuteAlert_ItemClick(object sender, ItemClickEventArgs e)
        {
            ActionHelpers.MuteAlerts(this.GetSelectedEntities<Alert>());
        }

        private void M_gridViewOperation_DoubleClick(object sender, EventArgs e)
        {
            ActionHelpers.ProcessSelectedAlert(this.CurrentEntity as Alert);
        }

        private void btnMute_ItemClick(object sender, ItemClickEventArgs e)
        {
            var selected = this.GetSelectedEntities<Alert>();
            var errors = new List<string>();
            foreach (var alert in selected)
            {
                try
                {
                    // This handler is wired to the Un Mute button. Each alert is un-muted
                    // separately, so one failure does not stop the rest. The gathered messages are
                    // not shown.
                    ClientContext.ClientSession.Services.AlertServices.UnMuteAlert(alert.ID, null);
                }
                catch (Exception ex)
                {
                    errors.Add(ex.Message);
                }
            }
        }
        private void btnUnClaim_ItemClick(object sender, ItemClickEventArgs e)
        {
            ActionHelpers.UnclaimAlerts(this.GetSelectedEntities<Alert>());
        }
        private void btnForceFinalize_ItemClick(object sender, ItemClickEventArgs e)
        {
            ActionHelpers.FinalizeAlertsWithoutResponse(this.GetSelectedEntities<Alert>());
        }
        private void btnHideClaimedByOthers_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Wired to DownChanged rather than ItemClick, so this runs for clicks and for
            // programmatic changes to Down. The toggle state is the source of truth for the field.
            this.m_hideClaimedByOthers = this.btnHideClaimedByOthers.Down;
            this.SetupServerInfo();
        }

        public void SetHideClaimedByOthers(bool hideClaimed)
        {
            m_hideClaimedByOthers = hideClaimed;
            // Setting Down raises DownChanged, whose handler stores the flag and calls
            // SetupServerInfo again, so the filter is built more than once. The field is assigned
            // before Down so that handler reads the same value.
            this.btnHideClaimedByOthers.Down = hideClaimed;
            this.SetupServerInfo();
        }
    }
}
