/*
 * Shows a non-modal window for one alert with two grids, one above the other: its response history
 * and its details, each with a toolbar button that prints or exports that grid. ShowForAlert
 * builds the form, calls BindAlert to give both grids queries filtered on the alert, and shows it
 * owned by the main form.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace App.Schematics;

public class AlertSummaryForm : XtraForm
{
	private IContainer components;

	private ActionListControl responseHistoryList;

	private ActionListControl alertDetailsList;

	private GroupControl responseHistoryGroup;

	private GroupControl alertDetailsGroup;

	private SplitContainerControl splitContainer;

	private BarManager barManager;

	private DevExpress.XtraBars.Bar toolBar;

	private BarButtonItem printExportResponseButton;

	private BarDockControl barDockControlTop;

	private BarDockControl barDockControlBottom;

	private BarDockControl barDockControlLeft;

	private BarDockControl barDockControlRight;

	private BarButtonItem printExportAlertDetailsButton;

	private BarButtonItem barButtonItem1;

	public AlertSummaryForm()
	{
		InitializeComponent();
		// Turns off the filtering that InitializeComponent enabled on both grids, because this
		// runs after it.
		alertDetailsList.AllowFilter = false;
		responseHistoryList.AllowFilter = false;
	}

	public void BindAlert(Alert alert)
	{
		// Each grid lists its own type, limited to rows whose Alert equals the given alert.
		alertDetailsList.SetDataSource(new App.Grid.ListQuery(typeof(AlertDetail), Filter.Equal("Alert", alert)));
		responseHistoryList.SetDataSource(new App.Grid.ListQuery(typeof(AlertResponse), Filter.Equal("Alert", alert)));
	}

	public static void ShowForAlert(Alert alert)
	{
		// A null alert opens nothing.
		if (alert != null)
		{
			AlertSummaryForm alertSummaryForm = new AlertSummaryForm();
			alertSummaryForm.BindAlert(alert);
			alertSummaryForm.Show(ClientMetadataHolder.Instance.MainForm);
		}
	}

	private void OnPrintExportResponseClick(object sender, ItemClickEventArgs e)
	{
		// Hands the helper the grid, the form's active look and feel and a translated report
		// title.
		ActionHelpers.ResetGridView(responseHistoryList.GridView.GridControl, ((UserLookAndFeel)base.LookAndFeel).ActiveLookAndFeel, TS.Translate("Harbor Systems Integriti Alert Response History Listing"));
	}

	private void OnPrintExportAlertDetailsClick(object sender, ItemClickEventArgs e)
	{
		ActionHelpers.ResetGridView(alertDetailsList.GridView.GridControl, ((UserLookAndFeel)base.LookAndFeel).ActiveLookAndFeel, TS.Translate("Harbor Systems Integriti Alert Details Listing"));
	}

	protected override void Dispose(bool disposing)
	{
		// The bar manager was created inside this container, so disposing it also releases the
		// toolbar.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		responseHistoryList = new ActionListControl();
		alertDetailsList = new ActionListControl();
		responseHistoryGroup = new DevExpress.XtraEditors.GroupControl();
		alertDetailsGroup = new DevExpress.XtraEditors.GroupControl();
		splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
		barManager = new DevExpress.XtraBars.BarManager(components);
		barDockControlTop = new DevExpress.XtraBars.BarDockControl();
		barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
		barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
		barDockControlRight = new DevExpress.XtraBars.BarDockControl();
		toolBar = new DevExpress.XtraBars.Bar();
		printExportResponseButton = new DevExpress.XtraBars.BarButtonItem();
		barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
		printExportAlertDetailsButton = new DevExpress.XtraBars.BarButtonItem();
		((System.ComponentModel.ISupportInitialize)responseHistoryGroup).BeginInit();
		((System.Windows.Forms.Control)responseHistoryGroup).SuspendLayout();
		((System.ComponentModel.ISupportInitialize)alertDetailsGroup).BeginInit();
		((System.Windows.Forms.Control)alertDetailsGroup).SuspendLayout();
		((System.ComponentModel.ISupportInitialize)splitContainer).BeginInit();
		((System.ComponentModel.ISupportInitialize)splitContainer.Panel1).BeginInit();
		((System.Windows.Forms.Control)splitContainer.Panel1).SuspendLayout();
		((System.ComponentModel.ISupportInitialize)splitContainer.Panel2).BeginInit();
		((System.Windows.Forms.Control)splitContainer.Panel2).SuspendLayout();
		((System.Windows.Forms.Control)splitContainer).SuspendLayout();
		((System.ComponentModel.ISupportInitialize)barManager).BeginInit();
		base.SuspendLayout();
		responseHistoryList.AllowFilter = true;
		responseHistoryList.AllowModifyColumns = true;
		responseHistoryList.AllowSort = true;
		responseHistoryList.Dock = System.Windows.Forms.DockStyle.Fill;
		responseHistoryList.ListEmptyText = null;
		responseHistoryList.Location = new System.Drawing.Point(2, 23);
		responseHistoryList.Name = "pgdListResponseHistory";
		responseHistoryList.LoadOnDemand = true;
		responseHistoryList.Size = new System.Drawing.Size(1082, 200);
		responseHistoryList.TabIndex = 0;
		alertDetailsList.AllowFilter = true;
		alertDetailsList.AllowModifyColumns = true;
		alertDetailsList.AllowSort = true;
		alertDetailsList.Dock = System.Windows.Forms.DockStyle.Fill;
		alertDetailsList.ListEmptyText = null;
		alertDetailsList.Location = new System.Drawing.Point(2, 23);
		alertDetailsList.Name = "pgdListAlertDetails";
		alertDetailsList.LoadOnDemand = true;
		alertDetailsList.Size = new System.Drawing.Size(1082, 194);
		alertDetailsList.TabIndex = 0;
		responseHistoryGroup.CaptionImageOptions.SvgImage = ImageResources.DBEdit_ResponsePlan;
		responseHistoryGroup.CaptionImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
		((System.Windows.Forms.Control)responseHistoryGroup).Controls.Add(responseHistoryList);
		responseHistoryGroup.Dock = System.Windows.Forms.DockStyle.Fill;
		responseHistoryGroup.Location = new System.Drawing.Point(0, 0);
		responseHistoryGroup.Name = "groupControl1";
		responseHistoryGroup.Size = new System.Drawing.Size(1086, 225);
		responseHistoryGroup.TabIndex = 1;
		((System.Windows.Forms.Control)responseHistoryGroup).Text = TS.Translate("Response History");
		alertDetailsGroup.CaptionImageOptions.Image = ImageResources.DBEdit_Alert_16x16;
		((System.Windows.Forms.Control)alertDetailsGroup).Controls.Add(alertDetailsList);
		alertDetailsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
		alertDetailsGroup.Location = new System.Drawing.Point(0, 0);
		alertDetailsGroup.Name = "groupControl2";
		alertDetailsGroup.Size = new System.Drawing.Size(1086, 219);
		alertDetailsGroup.TabIndex = 1;
		((System.Windows.Forms.Control)alertDetailsGroup).Text = TS.Translate("Alert Details");
		((System.Windows.Forms.Control)splitContainer).Dock = System.Windows.Forms.DockStyle.Fill;
		splitContainer.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
		splitContainer.Horizontal = false;
		((System.Windows.Forms.Control)splitContainer).Location = new System.Drawing.Point(0, 24);
		((System.Windows.Forms.Control)splitContainer).Name = "splitContainerControl1";
		((System.Windows.Forms.Control)splitContainer.Panel1).Controls.Add(responseHistoryGroup);
		((System.Windows.Forms.Control)splitContainer.Panel1).Text = TS.Translate("Panel1");
		((System.Windows.Forms.Control)splitContainer.Panel2).Controls.Add(alertDetailsGroup);
		((System.Windows.Forms.Control)splitContainer.Panel2).Text = TS.Translate("Panel2");
		((System.Windows.Forms.Control)splitContainer).Size = new System.Drawing.Size(1086, 454);
		splitContainer.SplitterPosition = 225;
		((System.Windows.Forms.Control)splitContainer).TabIndex = 2;
		((System.Windows.Forms.Control)splitContainer).Text = TS.Translate("splitContainerControl1");
		barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[1] { toolBar });
		barManager.DockControls.Add(barDockControlTop);
		barManager.DockControls.Add(barDockControlBottom);
		barManager.DockControls.Add(barDockControlLeft);
		barManager.DockControls.Add(barDockControlRight);
		barManager.Form = this;
		barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[3] { printExportResponseButton, barButtonItem1, printExportAlertDetailsButton });
		barManager.MaxItemId = 3;
		barDockControlTop.CausesValidation = false;
		barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
		barDockControlTop.Location = new System.Drawing.Point(0, 0);
		barDockControlTop.Manager = barManager;
		barDockControlTop.Size = new System.Drawing.Size(1086, 24);
		barDockControlBottom.CausesValidation = false;
		barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
		barDockControlBottom.Location = new System.Drawing.Point(0, 478);
		barDockControlBottom.Manager = barManager;
		barDockControlBottom.Size = new System.Drawing.Size(1086, 0);
		barDockControlLeft.CausesValidation = false;
		barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
		barDockControlLeft.Location = new System.Drawing.Point(0, 24);
		barDockControlLeft.Manager = barManager;
		barDockControlLeft.Size = new System.Drawing.Size(0, 454);
		barDockControlRight.CausesValidation = false;
		barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
		barDockControlRight.Location = new System.Drawing.Point(1086, 24);
		barDockControlRight.Manager = barManager;
		barDockControlRight.Size = new System.Drawing.Size(0, 454);
		toolBar.BarName = "Custom 2";
		toolBar.DockCol = 0;
		toolBar.DockRow = 0;
		toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
		toolBar.FloatLocation = new System.Drawing.Point(91, 134);
		toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[2]
		{
			new DevExpress.XtraBars.LinkPersistInfo(printExportResponseButton),
			new DevExpress.XtraBars.LinkPersistInfo(printExportAlertDetailsButton)
		});
		toolBar.OptionsBar.AllowQuickCustomization = false;
		toolBar.Text = TS.Translate("Custom 2");
		printExportResponseButton.Caption = TS.Translate("Print / Export Response History");
		printExportResponseButton.Id = 0;
		printExportResponseButton.ImageOptions.Image = ImageResources.DBEdit_Print_16x16;
		printExportResponseButton.Name = "btnPrintExportResponse";
		printExportResponseButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
		printExportResponseButton.ItemClick += OnPrintExportResponseClick;
		barButtonItem1.Caption = TS.Translate("barButtonItem1");
		barButtonItem1.Id = 1;
		barButtonItem1.Name = "barButtonItem1";
		printExportAlertDetailsButton.Caption = TS.Translate("Print / Export Alert Details");
		printExportAlertDetailsButton.Id = 2;
		printExportAlertDetailsButton.ImageOptions.Image = ImageResources.DBEdit_Print_16x16;
		printExportAlertDetailsButton.Name = "btnPrintExportAlertDetails";
		printExportAlertDetailsButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
		printExportAlertDetailsButton.ItemClick += OnPrintExportAlertDetailsClick;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(1086, 478);
		base.Controls.Add(splitContainer);
		base.Controls.Add(barDockControlLeft);
		base.Controls.Add(barDockControlRight);
		base.Controls.Add(barDockControlBottom);
		base.Controls.Add(barDockControlTop);
		base.IconOptions.ShowIcon = false;
		base.Name = "frmShowAlertSummary";
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		((System.Windows.Forms.Control)this).Text = TS.Translate("Alert Summary");
		((System.ComponentModel.ISupportInitialize)responseHistoryGroup).EndInit();
		((System.Windows.Forms.Control)responseHistoryGroup).ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)alertDetailsGroup).EndInit();
		((System.Windows.Forms.Control)alertDetailsGroup).ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)splitContainer.Panel1).EndInit();
		((System.Windows.Forms.Control)splitContainer.Panel1).ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)splitContainer.Panel2).EndInit();
		((System.Windows.Forms.Control)splitContainer.Panel2).ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)splitContainer).EndInit();
		((System.Windows.Forms.Control)splitContainer).ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)barManager).EndInit();
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
