/*
 * A WinForms user control that lists the visits of one visitor management configuration that are
 * checked in but not checked out, and offers a toolbar to add a visit, assign a card, message the
 * host, check out and print. The host must call SetConfiguration before the control loads, because
 * the Load handler builds the grid query from that configuration and reads its contact-host
 * settings. Each toolbar handler first checks an operator permission through
 * VisitorManagerOperations and throws if it is missing. It then passes the selected visit, or each
 * selected visit, to the matching operation. HasCheckedInVisits runs the same checked-in filter
 * directly against the data services, independent of the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// UserControl which will be used as a placeholder for Current Visitors
    /// Supports Adding a new Visitor, Programming Cards, and Printing
    /// </summary>
    public class CurrentVisitorsControl : XtraUserControl
    {
        /// <summary>
        /// Local copy of the configuration on the visit
        /// </summary>
        private VisitorManagementConfiguration _visitorConfig;

        /// <summary>
        /// Default constructor
        /// </summary>
        public CurrentVisitorsControl()
        {
            // Builds the toolbar and grid and wires the click and Load events; no visits are
            // queried until Load runs.
            InitializeComponent();
        }

        /// <summary>
        /// Sets the configuration
        /// </summary>
        /// <param name="pConfiguration">Override Visitor Management Configuration</param>
        public void SetConfiguration(VisitorManagementConfiguration pConfiguration)
        {
            // Only the reference is stored. It is read later by Load for the grid filter and the
            // Send Message visibility, by Add New Visitor, and by HasCheckedInVisits, so it must
            // be set before the control is shown.
            _visitorConfig = pConfiguration;
        }

        /// <summary>
        /// Returns the currently selected visitor
        /// </summary>
        public VisitorManagerVisit GetSelectedVisit()
        {
            // A null SelectedObject casts to null, so callers get null when no row is selected and
            // must handle that, as the click handlers here do.
            return (VisitorManagerVisit)ctlEntityListCurrentVisits1.SelectedObject;
        }

        /// <summary>
        /// Returns the current visits control
        /// </summary>
        public EntityListView GetGrid()
        {
            // Returns the grid control itself, so callers can read or change its view and
            // selection directly.
            return ctlEntityListCurrentVisits1;
        }

        /// <summary>
        /// Returns the `Add Card` Bar Button item so that it can be updated via the form
        /// </summary>
        /// <returns></returns>
        public BarButtonItem GetAddCardItem()
        {
            // Hands the button to the containing form so the form can change its state, for
            // example enabled or visible.
            return btnAddCard;
        }

        // ========= UI Events ==========

        /// <summary>
        /// Event handler when the `Add New Visitor` button is clicked
        /// Will add a new visit with the current configuration active
        /// </summary>
        private void btnAddNewVisitor_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Missing permission throws rather than showing a message, so no visit is created and
            // the exception leaves the click handler.
            if (!VisitorManagerOperations.CanCreateVisits())
            {
                throw new Exception(TS.Translate("Operator missing permissions to edit Visit. Please check the Visitor Management Manual to view the required Operator Type Permissions."));
            }
            //Open Add form in Add Mode
            VisitorManagerOperations.CreateNewVisit(_visitorConfig, true);
        }

        /// <summary>
        /// Event handler when the `Add Card` button is clicked
        /// Will open the Visit selected in the list if there is a visit selected
        /// </summary>
        private void btnAddCard_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!VisitorManagerOperations.CanUseCardManagement())
            {
                throw new Exception(TS.Translate("Operator missing permissions to edit Visit. Please check the Visitor Management Manual to view the required Operator Type Permissions."));
            }
            // InitializeComponent sets MultiSelect to false, so this branch only runs if
            // multi-select is turned on elsewhere; even then only the grid's single SelectedObject
            // is passed on.
            if (ctlEntityListCurrentVisits1.GridView.GetSelectedRows().Length > 1)
            {
                VisitorManagerOperations.AssignCredentials((VisitorManagerVisit)ctlEntityListCurrentVisits1.SelectedObject);
                return;
            }
            VisitorManagerVisit visitorManagerVisit = (VisitorManagerVisit)ctlEntityListCurrentVisits1.SelectedObject;
            // Null means no row is selected; the operator gets a message and AssignCredentials is
            // not called.
            if (visitorManagerVisit == null)
            {
                XtraMessageBox.Show(TS.Translate("Please select a Visit"), TS.Translate("Cannot Add Card"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            VisitorManagerOperations.AssignCredentials(visitorManagerVisit);
        }

        /// <summary>
        /// Event handler when the `Check Out` button is clicked.
        /// Will Open a Check Out confirmation if there is an active visit selected
        /// </summary>
        private void btnCheckout_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!VisitorManagerOperations.CanManageVisits())
            {
                throw new Exception(TS.Translate("Operator missing permissions to edit Visit. Please check the Visitor Management Manual to view the required Operator Type Permissions."));
            }
            // GetSelectedRows returns grid row handles, not visits; with MultiSelect off there is
            // at most one handle.
            var rowHandles = ctlEntityListCurrentVisits1.GridView.GetSelectedRows();
            List<VisitorManagerVisit> visitorManagerVisits = new List<VisitorManagerVisit>();

            if (rowHandles.Length > 1)
            {
                // Every handle is resolved to its visit with GetRow before any checkout runs, so
                // the set of visits is fixed before the second loop acts on them.
                foreach (var v in rowHandles)
                {
                    var thisRow = (VisitorManagerVisit)ctlEntityListCurrentVisits1.GridView.GetRow(v);
                    visitorManagerVisits.Add(thisRow);
                }

                foreach (VisitorManagerVisit visit in visitorManagerVisits)
                {
                    VisitorManagerOperations.CheckOutVisitor(visit);
                }
            }
            else
            {
                // Zero or one selected row: SelectedObject gives the visit, or null when nothing
                // is selected.
                VisitorManagerVisit visitorManagerVisit = (VisitorManagerVisit)ctlEntityListCurrentVisits1.SelectedObject;
                if (visitorManagerVisit == null)
                {
                    XtraMessageBox.Show(TS.Translate("Please select a Visit"), TS.Translate("Cannot Checkout Visitor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                VisitorManagerOperations.CheckOutVisitor(visitorManagerVisit);
            }
        }

        /// <summary>
        /// Event handler when the `Send Message` button is clicked.
        /// Will Open a Message to the Host
        /// </summary>
        private void btnSendMessage_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The permission is checked on every click, even though Load may already have hidden
            // this button.
            if (!VisitorManagerOperations.CanManageContactHost())
            {
                throw new Exception(TS.Translate("Operator missing permissions to edit Visit. Please check the Visitor Management Manual to view the required Operator Type Permissions."));
            }
            var rowHandles = ctlEntityListCurrentVisits1.GridView.GetSelectedRows();
            List<VisitorManagerVisit> visitorManagerVisits = new List<VisitorManagerVisit>();

            if (rowHandles.Length > 1)
            {
                foreach (var v in rowHandles)
                {
                    var thisRow = (VisitorManagerVisit)ctlEntityListCurrentVisits1.GridView.GetRow(v);
                    visitorManagerVisits.Add(thisRow);
                }

                foreach (VisitorManagerVisit visit in visitorManagerVisits)
                {
                    // Each selected visit is passed separately, so a multi-row selection sends one
                    // request per visit.
                    VisitorManagerOperations.StoreHostMessageSender(visit);
                }
            }
            else
            {
                VisitorManagerVisit visitorManagerVisit = (VisitorManagerVisit)ctlEntityListCurrentVisits1.SelectedObject;
                if (visitorManagerVisit == null)
                {
                    XtraMessageBox.Show(TS.Translate("Please select a Visit"), TS.Translate("Cannot Message Host"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                VisitorManagerOperations.StoreHostMessageSender(visitorManagerVisit);
            }
        }

        /// <summary>
        /// Event handler when the `Print Card` button is clicked.
        /// Will Open a Print Window if there is an active visit selected
        /// </summary>
        private void btnPrintCard_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Printing is gated by the card-format view permission rather than a visit-edit
            // permission, and its message names Print Card.
            if (!VisitorManagerOperations.CanViewCardFormats())
            {
                throw new Exception(TS.Translate("Operator missing permissions to Print Card. Please check the Visitor Management Manual to view the required Operator Type Permissions."));
            }
            var rowHandles = ctlEntityListCurrentVisits1.GridView.GetSelectedRows();
            List<VisitorManagerVisit> visitorManagerVisits = new List<VisitorManagerVisit>();

            if (rowHandles.Length > 1)
            {
                foreach (var v in rowHandles)
                {
                    var thisRow = (VisitorManagerVisit)ctlEntityListCurrentVisits1.GridView.GetRow(v);
                    visitorManagerVisits.Add(thisRow);
                }

                foreach (VisitorManagerVisit visit in visitorManagerVisits)
                {
                    // Print Card hands each visit to NotifyVisitor; this loop and the single-visit
                    // branch below both go through that call.
                    VisitorManagerOperations.NotifyVisitor(visit);
                }
            }
            else
            {
                VisitorManagerVisit visitorManagerVisit = (VisitorManagerVisit)ctlEntityListCurrentVisits1.SelectedObject;
                if (visitorManagerVisit == null)
                {
                    XtraMessageBox.Show(TS.Translate("Please select a Visit"), TS.Translate("Cannot Print Card"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                VisitorManagerOperations.NotifyVisitor(visitorManagerVisit);
            }
        }

        /// <summary>
        /// Event handler when the user control is loaded
        /// Adds event handlers to the data and adds filters to the underlying data
        /// </summary>
        private void CtlCurrentVisitors_Load(object sender, EventArgs e)
        {
            // In the designer _visitorConfig is never set and no data session exists, so the rest
            // of Load would fail there.
            if (DesignMode)
            {
                return; //Stop Loading in Designer mode
            }

            // Every grid row deletion now passes through the permission check in
            // GridViewEntityList_RowDeleting first.
            ctlEntityListCurrentVisits1.GridView.RowDeleting += GridViewEntityList_RowDeleting;
            // The grid shows only visits with a CheckInTime, no CheckOutTime and this
            // configuration. Example: a visit checked in at 9:00 appears, and once a CheckOutTime
            // is stored it no longer matches the filter.
            ctlEntityListCurrentVisits1.ApplyItemPermissions(new App.Grid.ListQuery(typeof(VisitorManagerVisit),
                Filter.And(
                    Filter.IsNull("CheckOutTime"),
                    Filter.IsNotNull("CheckInTime"),
                    Filter.Equal("AssociatedVisitConfiguration", _visitorConfig)
                    )));

            // Names are compared exactly against each column's FieldName, so an entry such as
            // "Visitor State" only hides a column whose FieldName is exactly that string.
            List<string> columnNames = new List<string>
            {
                "ScheduledArrivalTime",
                "CheckOutTime",
                "VisitNotes",
                "Visitor State",
                "Credentials"
            };

            //This Filter Hides the columns that are probably no longer needed to be seen.
            foreach (GridColumn col in ctlEntityListCurrentVisits1.GridView.Columns.Cast<GridColumn>().Where(column => columnNames.Any(name => name.Equals(column.FieldName))))
            {
                // Matching columns are only hidden, not removed from the view.
                col.Visible = false;
            }

            // Clearing first drops any sort from the layout XML, leaving a single descending sort
            // on ScheduledDepatureTime, spelled as the field name is. Visits with the latest
            // scheduled departure come first.
            ctlEntityListCurrentVisits1.GridView.SortInfo.Clear();
            ctlEntityListCurrentVisits1.GridView.SortInfo.Add(new GridColumnSortInfo(ctlEntityListCurrentVisits1.GridView.Columns["ScheduledDepatureTime"], DevExpress.Data.ColumnSortOrder.Descending));
            ctlEntityListCurrentVisits1.FilterRegExSearch("Name");

            // The button is visible only when host contact is not set to Disable and a
            // communication service is configured. If either condition fails, the button is never
            // shown.
            btnSendMessage.Visibility =
                _visitorConfig.ContactHostType != VisitorManagementConfiguration.HostContactOptions.Disable &&
                _visitorConfig.ContactHostCommunicationService != null
                    ? BarItemVisibility.Always
                    : BarItemVisibility.Never;
        }

        /// <summary>
        /// Throwing stops the deletion when the operator lacks delete permission; otherwise the
        /// handler returns and the delete goes ahead.
        /// </summary>
        private void GridViewEntityList_RowDeleting(object sender, RowDeletingEventArgs e)
        {
            if (!VisitorManagerOperations.CanDeleteVisits())
            {
                throw new Exception(TS.Translate("Operator missing permissions to delete Visit. Please check the Visitor Management Manual to view the required Operator Type Permissions."));
            }
        }

        /// <summary>
        /// Returns if there are any current visits with cards assigned.
        /// </summary>
        public bool HasCheckedInVisits()
        {
            //Verify that credentials are assigned to any of those visits
            FilterExpression filter = Filter.And(
                Filter.IsNull("CheckOutTime"),
                Filter.IsNotNull("CheckInTime"),
                Filter.Equal("AssociatedVisitConfiguration", _visitorConfig)
            );
            //Get a list of all the visits with credentials cards
            var allCurrentVisitors = ClientContext.ClientSession.DataServices.CreateQuery<VisitorManagerVisit>().Where(filter).List();
            //Enumerate and determine if any visits have cards.
            return allCurrentVisitors.Any(visit => visit.Visitor.Cards.Any());
        }

        // ==========================

        #region Designer generated code

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar barTools;
        private DevExpress.XtraBars.BarLargeButtonItem btnAddNewVisitor;
        private DevExpress.XtraBars.BarLargeButtonItem btnCheckout;
        /// <summary>
        /// Exposed through GetAddCardItem so the containing form can adjust it.
        /// </summary>
        private DevExpress.XtraBars.BarLargeButtonItem btnAddCard;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private System.Windows.Forms.BindingSource visitorManagerVisitBindingSource;
        /// <summary>
        /// The grid every handler reads its selection from; its query and visible columns are set
        /// in Load, not in InitializeComponent.
        /// </summary>
        private EntityListView ctlEntityListCurrentVisits1;
        /// <summary>
        /// Its visibility depends on the configuration and is decided in Load.
        /// </summary>
        private BarLargeButtonItem btnSendMessage;
        private BarLargeButtonItem btnPrintCard;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container holds the bar manager and binding source; the grid and dock
            // controls are child controls and are disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CurrentVisitorsControl));
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barTools = new DevExpress.XtraBars.Bar();
            this.btnAddNewVisitor = new DevExpress.XtraBars.BarLargeButtonItem();
            this.btnAddCard = new DevExpress.XtraBars.BarLargeButtonItem();
            this.btnSendMessage = new DevExpress.XtraBars.BarLargeButtonItem();
            this.btnCheckout = new DevExpress.XtraBars.BarLargeButtonItem();
            this.btnPrintCard = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.visitorManagerVisitBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ctlEntityListCurrentVisits1 = new EntityListView();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitorManagerVisitBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barTools});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnAddNewVisitor,
            this.btnCheckout,
            this.btnAddCard,
            this.btnSendMessage,
            this.btnPrintCard});
            this.barManager1.MaxItemId = 5;
            // 
            // barTools
            // 
            this.barTools.BarName = "Tools";
            this.barTools.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.barTools.DockCol = 0;
            this.barTools.DockRow = 0;
            this.barTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddNewVisitor),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddCard),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSendMessage),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCheckout),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPrintCard)});
            this.barTools.OptionsBar.AllowQuickCustomization = false;
            this.barTools.OptionsBar.DrawDragBorder = false;
            this.barTools.OptionsBar.UseWholeRow = true;
            this.barTools.Text = IXLAVO.Util.TS.Translate("Tools");
            // 
            // btnAddNewVisitor
            // 
            this.btnAddNewVisitor.Caption = IXLAVO.Util.TS.Translate("Add New Visitor");
            this.btnAddNewVisitor.Id = 0;
            this.btnAddNewVisitor.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.btnAddNewVisitor.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnAddNewVisitor.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddNewVisitor.ItemAppearance.Normal.Options.UseFont = true;
            this.btnAddNewVisitor.Name = "btnAddNewVisitor";
            toolTipItem1.Text = IXLAVO.Util.TS.Translate("Add a new Visit and Automatically Check In the Visitor.\r\nThis will open the Edit Visit window that allows you to Create a new Visit for a Visitor.");
            superToolTip1.Items.Add(toolTipItem1);
            this.btnAddNewVisitor.SuperTip = superToolTip1;
            this.btnAddNewVisitor.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAddNewVisitor_ItemClick);
            // 
            // btnAddCard
            // 
            this.btnAddCard.Caption = IXLAVO.Util.TS.Translate("Add Card");
            this.btnAddCard.Id = 3;
            this.btnAddCard.ImageOptions.SvgImage = ImageResources.Icon_AddCredential;
            this.btnAddCard.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnAddCard.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddCard.ItemAppearance.Normal.Options.UseFont = true;
            this.btnAddCard.Name = "btnAddCard";
            toolTipItem3.Text = resources.GetString("toolTipItem2.Text");
            superToolTip3.Items.Add(toolTipItem3);
            this.btnAddCard.SuperTip = superToolTip3;
            this.btnAddCard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAddCard_ItemClick);
            // 
            // btnSendMessage
            // 
            this.btnSendMessage.Caption = IXLAVO.Util.TS.Translate("Send Message");
            this.btnSendMessage.Id = 4;
            this.btnSendMessage.ImageOptions.SvgImage = ImageResources.Icon_SendMessage;
            this.btnSendMessage.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnSendMessage.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSendMessage.ItemAppearance.Normal.Options.UseFont = true;
            this.btnSendMessage.Name = "btnSendMessage";
            toolTipItem4.Text = resources.GetString("toolTipItem3.Text");
            superToolTip4.Items.Add(toolTipItem4);
            this.btnSendMessage.SuperTip = superToolTip4;
            this.btnSendMessage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSendMessage_ItemClick);
            // 
            // btnCheckout
            // 
            this.btnCheckout.Caption = IXLAVO.Util.TS.Translate("Check Out Visitor");
            this.btnCheckout.Id = 2;
            this.btnCheckout.ImageOptions.SvgImage = ImageResources.Icon_Check_Out;
            this.btnCheckout.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnCheckout.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCheckout.ItemAppearance.Normal.Options.UseFont = true;
            this.btnCheckout.Name = "btnCheckout";
            toolTipItem5.Text = IXLAVO.Util.TS.Translate("Select a Visitor then press this button to Check Out the relevant Visitor.\r\nOn Confirmation the Visitor will be checked out and moved out from the Current Visitors List.");
            superToolTip5.Items.Add(toolTipItem5);
            this.btnCheckout.SuperTip = superToolTip5;
            this.btnCheckout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCheckout_ItemClick);
            // 
            // btnPrintCard
            // 
            this.btnPrintCard.Caption = IXLAVO.Util.TS.Translate("Print Card");
            this.btnPrintCard.Id = 5;
            this.btnPrintCard.ImageOptions.SvgImage = ImageResources.CCTV_Export_PrintSnapshot;
            this.btnPrintCard.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnPrintCard.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintCard.ItemAppearance.Normal.Options.UseFont = true;
            this.btnPrintCard.Name = "btnPrintCard";
            this.btnPrintCard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPrintCard_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(529, 59);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 395);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(529, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 59);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 336);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(529, 59);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 336);
            // 
            // visitorManagerVisitBindingSource
            // 
            this.visitorManagerVisitBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.VisitorManagerVisit);
            // 
            // ctlEntityListCurrentVisits1
            // 
            this.ctlEntityListCurrentVisits1.AllowFilter = true;
            this.ctlEntityListCurrentVisits1.AllowModifyColumns = true;
            this.ctlEntityListCurrentVisits1.AllowSort = true;
            this.ctlEntityListCurrentVisits1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEntityListCurrentVisits1.LayoutXml = resources.GetString("ctlEntityListCurrentVisits.GridViewLayout");
            this.ctlEntityListCurrentVisits1.ListEmptyText = null;
            this.ctlEntityListCurrentVisits1.Location = new System.Drawing.Point(0, 59);
            this.ctlEntityListCurrentVisits1.Margin = new System.Windows.Forms.Padding(6);
            this.ctlEntityListCurrentVisits1.Name = "ctlEntityListCurrentVisits";
            this.ctlEntityListCurrentVisits1.CurrentIndex = -1;
            this.ctlEntityListCurrentVisits1.LiveRefreshPaused = false;
            this.ctlEntityListCurrentVisits1.Size = new System.Drawing.Size(529, 336);
            this.ctlEntityListCurrentVisits1.TabIndex = 14;
            this.ctlEntityListCurrentVisits1.GridView.OptionsSelection.MultiSelect = false;
            // 
            // CtlCurrentVisitors
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ctlEntityListCurrentVisits1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "CtlCurrentVisitors";
            this.Size = new System.Drawing.Size(529, 395);
            this.Load += new System.EventHandler(this.CtlCurrentVisitors_Load);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitorManagerVisitBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
