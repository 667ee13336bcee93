#nullable disable

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Control;
using DevExpress.XtraPrinting.Preview;

namespace App.Schematics
{
	public partial class ReportForm : DevExpress.XtraBars.Ribbon.RibbonForm
	{
		/// <summary>
		/// Each ribbon item acts through its Command and the print controller; the report starts on
		/// Shown.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem11 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem11 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem12 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem12 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip13 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem13 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem13 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip14 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem14 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem14 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip15 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem15 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem15 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip16 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem16 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem16 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip17 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem17 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem17 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip18 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem18 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem18 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip19 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem19 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem19 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip20 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem20 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem20 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip21 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem21 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem21 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip22 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem22 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem22 = new DevExpress.Utils.ToolTipItem();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportForm));
			DevExpress.Utils.SuperToolTip superToolTip23 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem23 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem23 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip24 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem24 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem24 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip25 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem25 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem25 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip26 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem26 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem26 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip27 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem27 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem27 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip28 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem28 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem28 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip29 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem29 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem29 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip30 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem30 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem30 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip31 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem31 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem31 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip32 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem32 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem32 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip33 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem33 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem33 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip34 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem34 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem34 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip35 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem35 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem35 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip36 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem36 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem36 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip37 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem37 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem37 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip38 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem38 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem38 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip39 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem39 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem39 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip40 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem40 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem40 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip41 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem41 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem41 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip42 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem42 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem42 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip43 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem43 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem43 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip44 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem44 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem44 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip45 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem45 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem45 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip46 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem46 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem46 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip47 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem47 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem47 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip48 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem48 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem48 = new DevExpress.Utils.ToolTipItem();
			this.printRibbonController = new DevExpress.XtraPrinting.Preview.PrintRibbonController(this.components);
			this.printControl = new DevExpress.XtraPrinting.Control.PrintControl();
			this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.OpenFileItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.SaveFileItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.PrintItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.QuickPrintItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.PageSetupItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.EditPageHeaderFooterItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ScaleItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.HandToolItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.SelectToolItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.MagnifierItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ZoomOutItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ZoomInItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ZoomDropDownItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ZoomToPageWidthItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ZoomToWholePageItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ShowFirstPageItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ShowPreviousPageItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ShowNextPageItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ShowLastPageItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ContinuousScrollItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.SinglePageItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.FacingPagesItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ContinuousFacingPagesItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ShowWatermarkEditorItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ExportDocumentItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.SendEmailItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.FindTextItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.DocumentMapItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ParametersItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.EditingFieldsItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ShowDocumentMapItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ShowParametersItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.SaveToPdfItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.SaveToImageItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.SaveToExcelItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.SaveToWordItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.SaveToHtmlItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.SaveToTextItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.SaveToCsvItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.SaveToMhtItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.SaveToRtfItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.SaveToPptItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.MultiplePagesItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.BackgroundColorItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.ShowTextEditorItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.PageBorderItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.CustomizeRibbonItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.PageInfoStaticItem = new DevExpress.XtraPrinting.Preview.PrintPreviewStaticItem();
			this.StatusTextItem = new DevExpress.XtraBars.BarStaticItem();
			this.ReportProgressBarItem = new DevExpress.XtraPrinting.Preview.ProgressBarEditItem();
			this.ProgressBarRepository = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
			this.CancelReportItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
			this.CloseItem = new DevExpress.XtraBars.BarButtonItem();
			this.PageCountStaticItem = new DevExpress.XtraPrinting.Preview.PrintPreviewStaticItem();
			this.ZoomTrackBarItem = new DevExpress.XtraPrinting.Preview.ZoomTrackBarEditItem();
			this.ZoomTrackBarRepository = new DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar();
			this.PrintPreviewPage = new DevExpress.XtraPrinting.Preview.PrintPreviewRibbonPage();
			this.PrintGroup = new DevExpress.XtraPrinting.Preview.PrintPreviewRibbonPageGroup();
			this.NavigationGroup = new DevExpress.XtraPrinting.Preview.PrintPreviewRibbonPageGroup();
			this.ZoomGroup = new DevExpress.XtraPrinting.Preview.PrintPreviewRibbonPageGroup();
			this.ViewGroup = new DevExpress.XtraPrinting.Preview.PrintPreviewRibbonPageGroup();
			this.ExportGroup = new DevExpress.XtraPrinting.Preview.PrintPreviewRibbonPageGroup();
			this.EditGroup = new DevExpress.XtraPrinting.Preview.PrintPreviewRibbonPageGroup();
			this.ToolsGroup = new DevExpress.XtraPrinting.Preview.PrintPreviewRibbonPageGroup();
			this.StatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
			this.m_progress = new IXLAVO.UI.ctlProgress();
			((System.ComponentModel.ISupportInitialize)(this.printRibbonController)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ProgressBarRepository)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ZoomTrackBarRepository)).BeginInit();
			this.SuspendLayout();
			// 
			// printRibbonController
			// 
			this.printRibbonController.PrintControl = this.printControl;
			this.printRibbonController.RibbonControl = this.ribbonControl;
			this.printRibbonController.RibbonStatusBar = this.StatusBar;
			// 
			// printControl
			// 
			this.printControl.BackColor = System.Drawing.Color.Empty;
			this.printControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.printControl.ForeColor = System.Drawing.Color.Empty;
			this.printControl.IsMetric = true;
			this.printControl.Location = new System.Drawing.Point(0, 144);
			this.printControl.Name = "m_printControl";
			this.printControl.Size = new System.Drawing.Size(883, 504);
			this.printControl.TabIndex = 2;
			this.printControl.TooltipFont = new System.Drawing.Font("Tahoma", 8.25F);
			// 
			// ribbonControl
			// 
			this.ribbonControl.ExpandCollapseItem.Id = 0;
			this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.OpenFileItem,
            this.SaveFileItem,
            this.PrintItem,
            this.QuickPrintItem,
            this.PageSetupItem,
            this.EditPageHeaderFooterItem,
            this.ScaleItem,
            this.HandToolItem,
            this.SelectToolItem,
            this.MagnifierItem,
            this.ZoomOutItem,
            this.ZoomInItem,
            this.ZoomDropDownItem,
            this.ZoomToPageWidthItem,
            this.ZoomToWholePageItem,
            this.ShowFirstPageItem,
            this.ShowPreviousPageItem,
            this.ShowNextPageItem,
            this.ShowLastPageItem,
            this.ContinuousScrollItem,
            this.SinglePageItem,
            this.FacingPagesItem,
            this.ContinuousFacingPagesItem,
            this.ShowWatermarkEditorItem,
            this.ExportDocumentItem,
            this.SendEmailItem,
            this.FindTextItem,
            this.DocumentMapItem,
            this.ParametersItem,
            this.EditingFieldsItem,
            this.ShowDocumentMapItem,
            this.ShowParametersItem,
            this.SaveToPdfItem,
            this.SaveToImageItem,
            this.SaveToExcelItem,
            this.SaveToWordItem,
            this.SaveToHtmlItem,
            this.SaveToTextItem,
            this.SaveToCsvItem,
            this.SaveToMhtItem,
            this.SaveToRtfItem,
            this.SaveToPptItem,
            this.MultiplePagesItem,
            this.BackgroundColorItem,
            this.ShowTextEditorItem,
            this.PageBorderItem,
            this.CustomizeRibbonItem,
            this.PageInfoStaticItem,
            this.StatusTextItem,
            this.ReportProgressBarItem,
            this.CancelReportItem,
            this.CloseItem,
            this.PageCountStaticItem,
            this.ZoomTrackBarItem});
			this.ribbonControl.Location = new System.Drawing.Point(0, 0);
			this.ribbonControl.MaxItemId = 55;
			this.ribbonControl.Name = "m_ribon";
			this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.PrintPreviewPage});
			this.ribbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ProgressBarRepository,
            this.ZoomTrackBarRepository});
			this.ribbonControl.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2010;
			this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
			this.ribbonControl.Size = new System.Drawing.Size(883, 144);
			this.ribbonControl.StatusBar = this.StatusBar;
			this.ribbonControl.TransparentEditors = true;
			// 
			// OpenFileItem
			// 
			this.OpenFileItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.OpenFileItem.Caption = IXLAVO.Util.TS.Translate("Bookmarks");
			this.OpenFileItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.DocumentMap;
			this.OpenFileItem.ContextSpecifier = this.printRibbonController;
			this.OpenFileItem.Enabled = false;
			this.OpenFileItem.Glyph = ImageResources.RibbonPrintPreview_DocumentMap;
			this.OpenFileItem.Id = 1;
			this.OpenFileItem.LargeGlyph = ImageResources.RibbonPrintPreview_DocumentMapLarge;
			this.OpenFileItem.Name = "printPreviewBarItem1";
			superToolTip1.FixedTooltipWidth = true;
			toolTipTitleItem1.Text = IXLAVO.Util.TS.Translate("Document Map");
			toolTipItem1.LeftIndent = 6;
			toolTipItem1.Text = IXLAVO.Util.TS.Translate("Open the Document Map, which allows you to navigate through a structural view of the document.");
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			superToolTip1.MaxWidth = 210;
			this.OpenFileItem.SuperTip = superToolTip1;
			// 
			// SaveFileItem
			// 
			this.SaveFileItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.SaveFileItem.Caption = IXLAVO.Util.TS.Translate("Parameters");
			this.SaveFileItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Parameters;
			this.SaveFileItem.ContextSpecifier = this.printRibbonController;
			this.SaveFileItem.Enabled = false;
			this.SaveFileItem.Glyph = ImageResources.RibbonPrintPreview_Parameters;
			this.SaveFileItem.Id = 2;
			this.SaveFileItem.LargeGlyph = ImageResources.RibbonPrintPreview_ParametersLarge;
			this.SaveFileItem.Name = "printPreviewBarItem2";
			superToolTip2.FixedTooltipWidth = true;
			toolTipTitleItem2.Text = IXLAVO.Util.TS.Translate("Parameters");
			toolTipItem2.LeftIndent = 6;
			toolTipItem2.Text = IXLAVO.Util.TS.Translate("Open the Parameters pane, which allows you to enter values for report parameters.");
			superToolTip2.Items.Add(toolTipTitleItem2);
			superToolTip2.Items.Add(toolTipItem2);
			superToolTip2.MaxWidth = 210;
			this.SaveFileItem.SuperTip = superToolTip2;
			// 
			// PrintItem
			// 
			this.PrintItem.Caption = IXLAVO.Util.TS.Translate("Find");
			this.PrintItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Find;
			this.PrintItem.ContextSpecifier = this.printRibbonController;
			this.PrintItem.Enabled = false;
			this.PrintItem.Glyph = ImageResources.RibbonPrintPreview_Find;
			this.PrintItem.Id = 3;
			this.PrintItem.LargeGlyph = ImageResources.RibbonPrintPreview_FindLarge;
			this.PrintItem.Name = "printPreviewBarItem3";
			superToolTip3.FixedTooltipWidth = true;
			toolTipTitleItem3.Text = IXLAVO.Util.TS.Translate("Find");
			toolTipItem3.LeftIndent = 6;
			toolTipItem3.Text = IXLAVO.Util.TS.Translate("Show the Find dialog to find text in the document.");
			superToolTip3.Items.Add(toolTipTitleItem3);
			superToolTip3.Items.Add(toolTipItem3);
			superToolTip3.MaxWidth = 210;
			this.PrintItem.SuperTip = superToolTip3;
			// 
			// QuickPrintItem
			// 
			this.QuickPrintItem.Caption = IXLAVO.Util.TS.Translate("Options");
			this.QuickPrintItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Customize;
			this.QuickPrintItem.ContextSpecifier = this.printRibbonController;
			this.QuickPrintItem.Enabled = false;
			this.QuickPrintItem.Glyph = ImageResources.RibbonPrintPreview_Customize;
			this.QuickPrintItem.Id = 4;
			this.QuickPrintItem.LargeGlyph = ImageResources.RibbonPrintPreview_CustomizeLarge;
			this.QuickPrintItem.Name = "printPreviewBarItem4";
			superToolTip4.FixedTooltipWidth = true;
			toolTipTitleItem4.Text = IXLAVO.Util.TS.Translate("Options");
			toolTipItem4.LeftIndent = 6;
			toolTipItem4.Text = IXLAVO.Util.TS.Translate("Open the Print Options dialog, in which you can change printing options.");
			superToolTip4.Items.Add(toolTipTitleItem4);
			superToolTip4.Items.Add(toolTipItem4);
			superToolTip4.MaxWidth = 210;
			this.QuickPrintItem.SuperTip = superToolTip4;
			// 
			// PageSetupItem
			// 
			this.PageSetupItem.Caption = IXLAVO.Util.TS.Translate("Print");
			this.PageSetupItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Print;
			this.PageSetupItem.ContextSpecifier = this.printRibbonController;
			this.PageSetupItem.Enabled = false;
			this.PageSetupItem.Glyph = ImageResources.RibbonPrintPreview_Print;
			this.PageSetupItem.Id = 5;
			this.PageSetupItem.LargeGlyph = ImageResources.RibbonPrintPreview_PrintLarge;
			this.PageSetupItem.Name = "printPreviewBarItem5";
			superToolTip5.FixedTooltipWidth = true;
			toolTipTitleItem5.Text = IXLAVO.Util.TS.Translate("Print (Ctrl+P)");
			toolTipItem5.LeftIndent = 6;
			toolTipItem5.Text = IXLAVO.Util.TS.Translate("Select a printer, number of copies and other printing options before printing.");
			superToolTip5.Items.Add(toolTipTitleItem5);
			superToolTip5.Items.Add(toolTipItem5);
			superToolTip5.MaxWidth = 210;
			this.PageSetupItem.SuperTip = superToolTip5;
			// 
			// EditPageHeaderFooterItem
			// 
			this.EditPageHeaderFooterItem.Caption = IXLAVO.Util.TS.Translate("Quick Print");
			this.EditPageHeaderFooterItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.PrintDirect;
			this.EditPageHeaderFooterItem.ContextSpecifier = this.printRibbonController;
			this.EditPageHeaderFooterItem.Enabled = false;
			this.EditPageHeaderFooterItem.Glyph = ImageResources.RibbonPrintPreview_PrintDirect;
			this.EditPageHeaderFooterItem.Id = 6;
			this.EditPageHeaderFooterItem.LargeGlyph = ImageResources.RibbonPrintPreview_PrintDirectLarge;
			this.EditPageHeaderFooterItem.Name = "printPreviewBarItem6";
			superToolTip6.FixedTooltipWidth = true;
			toolTipTitleItem6.Text = IXLAVO.Util.TS.Translate("Quick Print");
			toolTipItem6.LeftIndent = 6;
			toolTipItem6.Text = IXLAVO.Util.TS.Translate("Send the document directly to the default printer without making changes.");
			superToolTip6.Items.Add(toolTipTitleItem6);
			superToolTip6.Items.Add(toolTipItem6);
			superToolTip6.MaxWidth = 210;
			this.EditPageHeaderFooterItem.SuperTip = superToolTip6;
			// 
			// ScaleItem
			// 
			this.ScaleItem.Caption = IXLAVO.Util.TS.Translate("Custom Margins...");
			this.ScaleItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.PageSetup;
			this.ScaleItem.ContextSpecifier = this.printRibbonController;
			this.ScaleItem.Enabled = false;
			this.ScaleItem.Id = 7;
			this.ScaleItem.Name = "printPreviewBarItem7";
			superToolTip7.FixedTooltipWidth = true;
			toolTipTitleItem7.Text = IXLAVO.Util.TS.Translate("Page Setup");
			toolTipItem7.LeftIndent = 6;
			toolTipItem7.Text = IXLAVO.Util.TS.Translate("Show the Page Setup dialog.");
			superToolTip7.Items.Add(toolTipTitleItem7);
			superToolTip7.Items.Add(toolTipItem7);
			superToolTip7.MaxWidth = 210;
			this.ScaleItem.SuperTip = superToolTip7;
			// 
			// HandToolItem
			// 
			this.HandToolItem.Caption = IXLAVO.Util.TS.Translate("Header/Footer");
			this.HandToolItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.EditPageHF;
			this.HandToolItem.ContextSpecifier = this.printRibbonController;
			this.HandToolItem.Enabled = false;
			this.HandToolItem.Glyph = ImageResources.RibbonPrintPreview_EditPageHF;
			this.HandToolItem.Id = 8;
			this.HandToolItem.LargeGlyph = ImageResources.RibbonPrintPreview_EditPageHFLarge;
			this.HandToolItem.Name = "printPreviewBarItem8";
			superToolTip8.FixedTooltipWidth = true;
			toolTipTitleItem8.Text = IXLAVO.Util.TS.Translate("Header and Footer");
			toolTipItem8.LeftIndent = 6;
			toolTipItem8.Text = IXLAVO.Util.TS.Translate("Edit the header and footer of the document.");
			superToolTip8.Items.Add(toolTipTitleItem8);
			superToolTip8.Items.Add(toolTipItem8);
			superToolTip8.MaxWidth = 210;
			this.HandToolItem.SuperTip = superToolTip8;
			// 
			// SelectToolItem
			// 
			this.SelectToolItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.SelectToolItem.Caption = IXLAVO.Util.TS.Translate("Scale");
			this.SelectToolItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Scale;
			this.SelectToolItem.ContextSpecifier = this.printRibbonController;
			this.SelectToolItem.Enabled = false;
			this.SelectToolItem.Glyph = ImageResources.RibbonPrintPreview_Scale;
			this.SelectToolItem.Id = 9;
			this.SelectToolItem.LargeGlyph = ImageResources.RibbonPrintPreview_ScaleLarge;
			this.SelectToolItem.Name = "printPreviewBarItem9";
			superToolTip9.FixedTooltipWidth = true;
			toolTipTitleItem9.Text = IXLAVO.Util.TS.Translate("Scale");
			toolTipItem9.LeftIndent = 6;
			toolTipItem9.Text = IXLAVO.Util.TS.Translate("Stretch or shrink the printed output to a percentage of its actual size.");
			superToolTip9.Items.Add(toolTipTitleItem9);
			superToolTip9.Items.Add(toolTipItem9);
			superToolTip9.MaxWidth = 210;
			this.SelectToolItem.SuperTip = superToolTip9;
			// 
			// MagnifierItem
			// 
			this.MagnifierItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.MagnifierItem.Caption = IXLAVO.Util.TS.Translate("Pointer");
			this.MagnifierItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Pointer;
			this.MagnifierItem.ContextSpecifier = this.printRibbonController;
			this.MagnifierItem.Down = true;
			this.MagnifierItem.Enabled = false;
			this.MagnifierItem.Glyph = ImageResources.RibbonPrintPreview_Pointer;
			this.MagnifierItem.GroupIndex = 1;
			this.MagnifierItem.Id = 10;
			this.MagnifierItem.Name = "printPreviewBarItem10";
			this.MagnifierItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			superToolTip10.FixedTooltipWidth = true;
			toolTipTitleItem10.Text = IXLAVO.Util.TS.Translate("Mouse Pointer");
			toolTipItem10.LeftIndent = 6;
			toolTipItem10.Text = IXLAVO.Util.TS.Translate("Show the mouse pointer.");
			superToolTip10.Items.Add(toolTipTitleItem10);
			superToolTip10.Items.Add(toolTipItem10);
			superToolTip10.MaxWidth = 210;
			this.MagnifierItem.SuperTip = superToolTip10;
			// 
			// ZoomOutItem
			// 
			this.ZoomOutItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.ZoomOutItem.Caption = IXLAVO.Util.TS.Translate("Hand Tool");
			this.ZoomOutItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.HandTool;
			this.ZoomOutItem.ContextSpecifier = this.printRibbonController;
			this.ZoomOutItem.Enabled = false;
			this.ZoomOutItem.Glyph = ImageResources.RibbonPrintPreview_HandTool;
			this.ZoomOutItem.GroupIndex = 1;
			this.ZoomOutItem.Id = 11;
			this.ZoomOutItem.Name = "printPreviewBarItem11";
			this.ZoomOutItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			superToolTip11.FixedTooltipWidth = true;
			toolTipTitleItem11.Text = IXLAVO.Util.TS.Translate("Hand Tool");
			toolTipItem11.LeftIndent = 6;
			toolTipItem11.Text = IXLAVO.Util.TS.Translate("Invoke the Hand tool to manually scroll through pages.");
			superToolTip11.Items.Add(toolTipTitleItem11);
			superToolTip11.Items.Add(toolTipItem11);
			superToolTip11.MaxWidth = 210;
			this.ZoomOutItem.SuperTip = superToolTip11;
			// 
			// ZoomInItem
			// 
			this.ZoomInItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.ZoomInItem.Caption = IXLAVO.Util.TS.Translate("Magnifier");
			this.ZoomInItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Magnifier;
			this.ZoomInItem.ContextSpecifier = this.printRibbonController;
			this.ZoomInItem.Enabled = false;
			this.ZoomInItem.Glyph = ImageResources.RibbonPrintPreview_Magnifier;
			this.ZoomInItem.GroupIndex = 1;
			this.ZoomInItem.Id = 12;
			this.ZoomInItem.Name = "printPreviewBarItem12";
			this.ZoomInItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
			superToolTip12.FixedTooltipWidth = true;
			toolTipTitleItem12.Text = IXLAVO.Util.TS.Translate("Magnifier");
			toolTipItem12.LeftIndent = 6;
			toolTipItem12.Text = IXLAVO.Util.TS.Translate("Invoke the Magnifier tool.\r\n\r\nClicking once on a document zooms it so that a single page becom" +
					"es entirely visible, while clicking another time zooms it to 100% of the normal" +
					" size.");
			superToolTip12.Items.Add(toolTipTitleItem12);
			superToolTip12.Items.Add(toolTipItem12);
			superToolTip12.MaxWidth = 210;
			this.ZoomInItem.SuperTip = superToolTip12;
			// 
			// ZoomDropDownItem
			// 
			this.ZoomDropDownItem.Caption = IXLAVO.Util.TS.Translate("Zoom Out");
			this.ZoomDropDownItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ZoomOut;
			this.ZoomDropDownItem.ContextSpecifier = this.printRibbonController;
			this.ZoomDropDownItem.Enabled = false;
			this.ZoomDropDownItem.Glyph = ImageResources.RibbonPrintPreview_ZoomOut;
			this.ZoomDropDownItem.Id = 13;
			this.ZoomDropDownItem.LargeGlyph = ImageResources.RibbonPrintPreview_ZoomOutLarge;
			this.ZoomDropDownItem.Name = "printPreviewBarItem13";
			superToolTip13.FixedTooltipWidth = true;
			toolTipTitleItem13.Text = IXLAVO.Util.TS.Translate("Zoom Out");
			toolTipItem13.LeftIndent = 6;
			toolTipItem13.Text = IXLAVO.Util.TS.Translate("Zoom out to see more of the page at a reduced size.");
			superToolTip13.Items.Add(toolTipTitleItem13);
			superToolTip13.Items.Add(toolTipItem13);
			superToolTip13.MaxWidth = 210;
			this.ZoomDropDownItem.SuperTip = superToolTip13;
			// 
			// ZoomToPageWidthItem
			// 
			this.ZoomToPageWidthItem.Caption = IXLAVO.Util.TS.Translate("Zoom In");
			this.ZoomToPageWidthItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ZoomIn;
			this.ZoomToPageWidthItem.ContextSpecifier = this.printRibbonController;
			this.ZoomToPageWidthItem.Enabled = false;
			this.ZoomToPageWidthItem.Glyph = ImageResources.RibbonPrintPreview_ZoomIn;
			this.ZoomToPageWidthItem.Id = 14;
			this.ZoomToPageWidthItem.LargeGlyph = ImageResources.RibbonPrintPreview_ZoomInLarge;
			this.ZoomToPageWidthItem.Name = "printPreviewBarItem14";
			superToolTip14.FixedTooltipWidth = true;
			toolTipTitleItem14.Text = IXLAVO.Util.TS.Translate("Zoom In");
			toolTipItem14.LeftIndent = 6;
			toolTipItem14.Text = IXLAVO.Util.TS.Translate("Zoom in to get a close-up view of the document.");
			superToolTip14.Items.Add(toolTipTitleItem14);
			superToolTip14.Items.Add(toolTipItem14);
			superToolTip14.MaxWidth = 210;
			this.ZoomToPageWidthItem.SuperTip = superToolTip14;
			// 
			// ZoomToWholePageItem
			// 
			this.ZoomToWholePageItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.ZoomToWholePageItem.Caption = IXLAVO.Util.TS.Translate("Zoom");
			this.ZoomToWholePageItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Zoom;
			this.ZoomToWholePageItem.ContextSpecifier = this.printRibbonController;
			this.ZoomToWholePageItem.Enabled = false;
			this.ZoomToWholePageItem.Glyph = ImageResources.RibbonPrintPreview_Zoom;
			this.ZoomToWholePageItem.Id = 15;
			this.ZoomToWholePageItem.LargeGlyph = ImageResources.RibbonPrintPreview_ZoomLarge;
			this.ZoomToWholePageItem.Name = "printPreviewBarItem15";
			superToolTip15.FixedTooltipWidth = true;
			toolTipTitleItem15.Text = IXLAVO.Util.TS.Translate("Zoom");
			toolTipItem15.LeftIndent = 6;
			toolTipItem15.Text = IXLAVO.Util.TS.Translate("Change the zoom level of the document preview.");
			superToolTip15.Items.Add(toolTipTitleItem15);
			superToolTip15.Items.Add(toolTipItem15);
			superToolTip15.MaxWidth = 210;
			this.ZoomToWholePageItem.SuperTip = superToolTip15;
			// 
			// ShowFirstPageItem
			// 
			this.ShowFirstPageItem.Caption = IXLAVO.Util.TS.Translate("First Page");
			this.ShowFirstPageItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ShowFirstPage;
			this.ShowFirstPageItem.ContextSpecifier = this.printRibbonController;
			this.ShowFirstPageItem.Enabled = false;
			this.ShowFirstPageItem.Glyph = ImageResources.RibbonPrintPreview_ShowFirstPage;
			this.ShowFirstPageItem.Id = 16;
			this.ShowFirstPageItem.LargeGlyph = ImageResources.RibbonPrintPreview_ShowFirstPageLarge;
			this.ShowFirstPageItem.Name = "printPreviewBarItem16";
			superToolTip16.FixedTooltipWidth = true;
			toolTipTitleItem16.Text = IXLAVO.Util.TS.Translate("First Page (Ctrl+Home)");
			toolTipItem16.LeftIndent = 6;
			toolTipItem16.Text = IXLAVO.Util.TS.Translate("Navigate to the first page of the document.");
			superToolTip16.Items.Add(toolTipTitleItem16);
			superToolTip16.Items.Add(toolTipItem16);
			superToolTip16.MaxWidth = 210;
			this.ShowFirstPageItem.SuperTip = superToolTip16;
			// 
			// ShowPreviousPageItem
			// 
			this.ShowPreviousPageItem.Caption = IXLAVO.Util.TS.Translate("Previous Page");
			this.ShowPreviousPageItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ShowPrevPage;
			this.ShowPreviousPageItem.ContextSpecifier = this.printRibbonController;
			this.ShowPreviousPageItem.Enabled = false;
			this.ShowPreviousPageItem.Glyph = ImageResources.RibbonPrintPreview_ShowPrevPage;
			this.ShowPreviousPageItem.Id = 17;
			this.ShowPreviousPageItem.LargeGlyph = ImageResources.RibbonPrintPreview_ShowPrevPageLarge;
			this.ShowPreviousPageItem.Name = "printPreviewBarItem17";
			superToolTip17.FixedTooltipWidth = true;
			toolTipTitleItem17.Text = IXLAVO.Util.TS.Translate("Previous Page (PageUp)");
			toolTipItem17.LeftIndent = 6;
			toolTipItem17.Text = IXLAVO.Util.TS.Translate("Navigate to the previous page of the document.");
			superToolTip17.Items.Add(toolTipTitleItem17);
			superToolTip17.Items.Add(toolTipItem17);
			superToolTip17.MaxWidth = 210;
			this.ShowPreviousPageItem.SuperTip = superToolTip17;
			// 
			// ShowNextPageItem
			// 
			this.ShowNextPageItem.Caption = IXLAVO.Util.TS.Translate("Next  Page ");
			this.ShowNextPageItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ShowNextPage;
			this.ShowNextPageItem.ContextSpecifier = this.printRibbonController;
			this.ShowNextPageItem.Enabled = false;
			this.ShowNextPageItem.Glyph = ImageResources.RibbonPrintPreview_ShowNextPage;
			this.ShowNextPageItem.Id = 18;
			this.ShowNextPageItem.LargeGlyph = ImageResources.RibbonPrintPreview_ShowNextPageLarge;
			this.ShowNextPageItem.Name = "printPreviewBarItem18";
			superToolTip18.FixedTooltipWidth = true;
			toolTipTitleItem18.Text = IXLAVO.Util.TS.Translate("Next Page (PageDown)");
			toolTipItem18.LeftIndent = 6;
			toolTipItem18.Text = IXLAVO.Util.TS.Translate("Navigate to the next page of the document.");
			superToolTip18.Items.Add(toolTipTitleItem18);
			superToolTip18.Items.Add(toolTipItem18);
			superToolTip18.MaxWidth = 210;
			this.ShowNextPageItem.SuperTip = superToolTip18;
			// 
			// ShowLastPageItem
			// 
			this.ShowLastPageItem.Caption = IXLAVO.Util.TS.Translate("Last  Page ");
			this.ShowLastPageItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ShowLastPage;
			this.ShowLastPageItem.ContextSpecifier = this.printRibbonController;
			this.ShowLastPageItem.Enabled = false;
			this.ShowLastPageItem.Glyph = ImageResources.RibbonPrintPreview_ShowLastPage;
			this.ShowLastPageItem.Id = 19;
			this.ShowLastPageItem.LargeGlyph = ImageResources.RibbonPrintPreview_ShowLastPageLarge;
			this.ShowLastPageItem.Name = "printPreviewBarItem19";
			superToolTip19.FixedTooltipWidth = true;
			toolTipTitleItem19.Text = IXLAVO.Util.TS.Translate("Last Page (Ctrl+End)");
			toolTipItem19.LeftIndent = 6;
			toolTipItem19.Text = IXLAVO.Util.TS.Translate("Navigate to the last page of the document.");
			superToolTip19.Items.Add(toolTipTitleItem19);
			superToolTip19.Items.Add(toolTipItem19);
			superToolTip19.MaxWidth = 210;
			this.ShowLastPageItem.SuperTip = superToolTip19;
			// 
			// ContinuousScrollItem
			// 
			this.ContinuousScrollItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.ContinuousScrollItem.Caption = IXLAVO.Util.TS.Translate("Many Pages");
			this.ContinuousScrollItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.MultiplePages;
			this.ContinuousScrollItem.ContextSpecifier = this.printRibbonController;
			this.ContinuousScrollItem.Enabled = false;
			this.ContinuousScrollItem.Glyph = ImageResources.RibbonPrintPreview_MultiplePages;
			this.ContinuousScrollItem.Id = 20;
			this.ContinuousScrollItem.LargeGlyph = ImageResources.RibbonPrintPreview_MultiplePagesLarge;
			this.ContinuousScrollItem.Name = "printPreviewBarItem20";
			superToolTip20.FixedTooltipWidth = true;
			toolTipTitleItem20.Text = IXLAVO.Util.TS.Translate("View Many Pages");
			toolTipItem20.LeftIndent = 6;
			toolTipItem20.Text = IXLAVO.Util.TS.Translate("Choose the page layout to arrange the document pages in preview.");
			superToolTip20.Items.Add(toolTipTitleItem20);
			superToolTip20.Items.Add(toolTipItem20);
			superToolTip20.MaxWidth = 210;
			this.ContinuousScrollItem.SuperTip = superToolTip20;
			// 
			// SinglePageItem
			// 
			this.SinglePageItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.SinglePageItem.Caption = IXLAVO.Util.TS.Translate("Page Color");
			this.SinglePageItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.FillBackground;
			this.SinglePageItem.ContextSpecifier = this.printRibbonController;
			this.SinglePageItem.Enabled = false;
			this.SinglePageItem.Glyph = ImageResources.RibbonPrintPreview_FillBackground;
			this.SinglePageItem.Id = 21;
			this.SinglePageItem.LargeGlyph = ImageResources.RibbonPrintPreview_FillBackgroundLarge;
			this.SinglePageItem.Name = "printPreviewBarItem21";
			superToolTip21.FixedTooltipWidth = true;
			toolTipTitleItem21.Text = IXLAVO.Util.TS.Translate("Background Color");
			toolTipItem21.LeftIndent = 6;
			toolTipItem21.Text = IXLAVO.Util.TS.Translate("Choose a color for the background of the document pages.");
			superToolTip21.Items.Add(toolTipTitleItem21);
			superToolTip21.Items.Add(toolTipItem21);
			superToolTip21.MaxWidth = 210;
			this.SinglePageItem.SuperTip = superToolTip21;
			// 
			// FacingPagesItem
			// 
			this.FacingPagesItem.Caption = IXLAVO.Util.TS.Translate("Watermark");
			this.FacingPagesItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Watermark;
			this.FacingPagesItem.ContextSpecifier = this.printRibbonController;
			this.FacingPagesItem.Enabled = false;
			this.FacingPagesItem.Glyph = ImageResources.RibbonPrintPreview_Watermark;
			this.FacingPagesItem.Id = 22;
			this.FacingPagesItem.LargeGlyph = ImageResources.RibbonPrintPreview_WatermarkLarge;
			this.FacingPagesItem.Name = "printPreviewBarItem22";
			superToolTip22.FixedTooltipWidth = true;
			toolTipTitleItem22.Text = IXLAVO.Util.TS.Translate("Watermark");
			toolTipItem22.LeftIndent = 6;
			toolTipItem22.Text = IXLAVO.Util.TS.Translate("Insert ghosted text or image behind the content of a page.\r\n\r\nThis is often used to" +
					" indicate that a document is to be treated specially.");
			superToolTip22.Items.Add(toolTipTitleItem22);
			superToolTip22.Items.Add(toolTipItem22);
			superToolTip22.MaxWidth = 210;
			this.FacingPagesItem.SuperTip = superToolTip22;
			// 
			// ContinuousFacingPagesItem
			// 
			this.ContinuousFacingPagesItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.ContinuousFacingPagesItem.Caption = IXLAVO.Util.TS.Translate("Export To");
			this.ContinuousFacingPagesItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportFile;
			this.ContinuousFacingPagesItem.ContextSpecifier = this.printRibbonController;
			this.ContinuousFacingPagesItem.Enabled = false;
			this.ContinuousFacingPagesItem.Glyph = ((System.Drawing.Image)(resources.GetObject("printPreviewBarItem23.Glyph")));
			this.ContinuousFacingPagesItem.Id = 23;
			this.ContinuousFacingPagesItem.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("printPreviewBarItem23.LargeGlyph")));
			this.ContinuousFacingPagesItem.Name = "printPreviewBarItem23";
			superToolTip23.FixedTooltipWidth = true;
			toolTipTitleItem23.Text = IXLAVO.Util.TS.Translate("Export To...");
			toolTipItem23.LeftIndent = 6;
			toolTipItem23.Text = IXLAVO.Util.TS.Translate("Export the current document in one of the available formats, and save it to the file" +
					" on a disk.");
			superToolTip23.Items.Add(toolTipTitleItem23);
			superToolTip23.Items.Add(toolTipItem23);
			superToolTip23.MaxWidth = 210;
			this.ContinuousFacingPagesItem.SuperTip = superToolTip23;
			// 
			// ShowWatermarkEditorItem
			// 
			this.ShowWatermarkEditorItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.ShowWatermarkEditorItem.Caption = IXLAVO.Util.TS.Translate("E-Mail As");
			this.ShowWatermarkEditorItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendFile;
			this.ShowWatermarkEditorItem.ContextSpecifier = this.printRibbonController;
			this.ShowWatermarkEditorItem.Enabled = false;
			this.ShowWatermarkEditorItem.Glyph = ((System.Drawing.Image)(resources.GetObject("printPreviewBarItem24.Glyph")));
			this.ShowWatermarkEditorItem.Id = 24;
			this.ShowWatermarkEditorItem.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("printPreviewBarItem24.LargeGlyph")));
			this.ShowWatermarkEditorItem.Name = "printPreviewBarItem24";
			superToolTip24.FixedTooltipWidth = true;
			toolTipTitleItem24.Text = IXLAVO.Util.TS.Translate("E-Mail As...");
			toolTipItem24.LeftIndent = 6;
			toolTipItem24.Text = IXLAVO.Util.TS.Translate("Export the current document in one of the available formats, and attach it to the" +
					" e-mail.");
			superToolTip24.Items.Add(toolTipTitleItem24);
			superToolTip24.Items.Add(toolTipItem24);
			superToolTip24.MaxWidth = 210;
			this.ShowWatermarkEditorItem.SuperTip = superToolTip24;
			// 
			// ExportDocumentItem
			// 
			this.ExportDocumentItem.Caption = IXLAVO.Util.TS.Translate("Close Print Preview");
			this.ExportDocumentItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ClosePreview;
			this.ExportDocumentItem.ContextSpecifier = this.printRibbonController;
			this.ExportDocumentItem.Enabled = false;
			this.ExportDocumentItem.Glyph = ImageResources.RibbonPrintPreview_ClosePreview;
			this.ExportDocumentItem.Id = 25;
			this.ExportDocumentItem.LargeGlyph = ImageResources.RibbonPrintPreview_ClosePreviewLarge;
			this.ExportDocumentItem.Name = "printPreviewBarItem25";
			superToolTip25.FixedTooltipWidth = true;
			toolTipTitleItem25.Text = IXLAVO.Util.TS.Translate("Close Print Preview");
			toolTipItem25.LeftIndent = 6;
			toolTipItem25.Text = IXLAVO.Util.TS.Translate("Close Print Preview of the document.");
			superToolTip25.Items.Add(toolTipTitleItem25);
			superToolTip25.Items.Add(toolTipItem25);
			superToolTip25.MaxWidth = 210;
			this.ExportDocumentItem.SuperTip = superToolTip25;
			// 
			// SendEmailItem
			// 
			this.SendEmailItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.SendEmailItem.Caption = IXLAVO.Util.TS.Translate("Orientation");
			this.SendEmailItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.PageOrientation;
			this.SendEmailItem.ContextSpecifier = this.printRibbonController;
			this.SendEmailItem.Enabled = false;
			this.SendEmailItem.Glyph = ImageResources.RibbonPrintPreview_PageOrientation;
			this.SendEmailItem.Id = 26;
			this.SendEmailItem.LargeGlyph = ImageResources.RibbonPrintPreview_PageOrientationLarge;
			this.SendEmailItem.Name = "printPreviewBarItem26";
			superToolTip26.FixedTooltipWidth = true;
			toolTipTitleItem26.Text = IXLAVO.Util.TS.Translate("Page Orientation");
			toolTipItem26.LeftIndent = 6;
			toolTipItem26.Text = IXLAVO.Util.TS.Translate("Switch the pages between portrait and landscape layouts.");
			superToolTip26.Items.Add(toolTipTitleItem26);
			superToolTip26.Items.Add(toolTipItem26);
			superToolTip26.MaxWidth = 210;
			this.SendEmailItem.SuperTip = superToolTip26;
			// 
			// FindTextItem
			// 
			this.FindTextItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.FindTextItem.Caption = IXLAVO.Util.TS.Translate("Size");
			this.FindTextItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.PaperSize;
			this.FindTextItem.ContextSpecifier = this.printRibbonController;
			this.FindTextItem.Enabled = false;
			this.FindTextItem.Glyph = ImageResources.RibbonPrintPreview_PaperSize;
			this.FindTextItem.Id = 27;
			this.FindTextItem.LargeGlyph = ImageResources.RibbonPrintPreview_PaperSizeLarge;
			this.FindTextItem.Name = "printPreviewBarItem27";
			superToolTip27.FixedTooltipWidth = true;
			toolTipTitleItem27.Text = IXLAVO.Util.TS.Translate("Page Size");
			toolTipItem27.LeftIndent = 6;
			toolTipItem27.Text = IXLAVO.Util.TS.Translate("Choose the paper size of the document.");
			superToolTip27.Items.Add(toolTipTitleItem27);
			superToolTip27.Items.Add(toolTipItem27);
			superToolTip27.MaxWidth = 210;
			this.FindTextItem.SuperTip = superToolTip27;
			// 
			// DocumentMapItem
			// 
			this.DocumentMapItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.DocumentMapItem.Caption = IXLAVO.Util.TS.Translate("Margins");
			this.DocumentMapItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.PageMargins;
			this.DocumentMapItem.ContextSpecifier = this.printRibbonController;
			this.DocumentMapItem.Enabled = false;
			this.DocumentMapItem.Glyph = ImageResources.RibbonPrintPreview_PageMargins;
			this.DocumentMapItem.Id = 28;
			this.DocumentMapItem.LargeGlyph = ImageResources.RibbonPrintPreview_PageMarginsLarge;
			this.DocumentMapItem.Name = "printPreviewBarItem28";
			superToolTip28.FixedTooltipWidth = true;
			toolTipTitleItem28.Text = IXLAVO.Util.TS.Translate("Page Margins");
			toolTipItem28.LeftIndent = 6;
			toolTipItem28.Text = IXLAVO.Util.TS.Translate("Select the margin sizes for the entire document.\r\n\r\nTo apply specific margin sizes to" +
					" the document, click Custom Margins.");
			superToolTip28.Items.Add(toolTipTitleItem28);
			superToolTip28.Items.Add(toolTipItem28);
			superToolTip28.MaxWidth = 210;
			this.DocumentMapItem.SuperTip = superToolTip28;
			// 
			// ParametersItem
			// 
			this.ParametersItem.Caption = IXLAVO.Util.TS.Translate("PDF File");
			this.ParametersItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendPdf;
			this.ParametersItem.ContextSpecifier = this.printRibbonController;
			this.ParametersItem.Description = IXLAVO.Util.TS.Translate("Adobe Portable Document Format");
			this.ParametersItem.Enabled = false;
			this.ParametersItem.Glyph = ImageResources.RibbonPrintPreview_SendPdf;
			this.ParametersItem.Id = 29;
			this.ParametersItem.LargeGlyph = ImageResources.RibbonPrintPreview_SendPdfLarge;
			this.ParametersItem.Name = "printPreviewBarItem29";
			superToolTip29.FixedTooltipWidth = true;
			toolTipTitleItem29.Text = IXLAVO.Util.TS.Translate("E-Mail As PDF");
			toolTipItem29.LeftIndent = 6;
			toolTipItem29.Text = IXLAVO.Util.TS.Translate("Export the document to PDF and attach it to the e-mail.");
			superToolTip29.Items.Add(toolTipTitleItem29);
			superToolTip29.Items.Add(toolTipItem29);
			superToolTip29.MaxWidth = 210;
			this.ParametersItem.SuperTip = superToolTip29;
			// 
			// EditingFieldsItem
			// 
			this.EditingFieldsItem.Caption = IXLAVO.Util.TS.Translate("Text File");
			this.EditingFieldsItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendTxt;
			this.EditingFieldsItem.ContextSpecifier = this.printRibbonController;
			this.EditingFieldsItem.Description = IXLAVO.Util.TS.Translate("Plain Text");
			this.EditingFieldsItem.Enabled = false;
			this.EditingFieldsItem.Glyph = ImageResources.RibbonPrintPreview_SendTxt;
			this.EditingFieldsItem.Id = 30;
			this.EditingFieldsItem.LargeGlyph = ImageResources.RibbonPrintPreview_SendTxtLarge;
			this.EditingFieldsItem.Name = "printPreviewBarItem30";
			superToolTip30.FixedTooltipWidth = true;
			toolTipTitleItem30.Text = IXLAVO.Util.TS.Translate("E-Mail As Text");
			toolTipItem30.LeftIndent = 6;
			toolTipItem30.Text = IXLAVO.Util.TS.Translate("Export the document to Text and attach it to the e-mail.");
			superToolTip30.Items.Add(toolTipTitleItem30);
			superToolTip30.Items.Add(toolTipItem30);
			superToolTip30.MaxWidth = 210;
			this.EditingFieldsItem.SuperTip = superToolTip30;
			// 
			// ShowDocumentMapItem
			// 
			this.ShowDocumentMapItem.Caption = IXLAVO.Util.TS.Translate("CSV File");
			this.ShowDocumentMapItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendCsv;
			this.ShowDocumentMapItem.ContextSpecifier = this.printRibbonController;
			this.ShowDocumentMapItem.Description = IXLAVO.Util.TS.Translate("Comma-Separated Values Text");
			this.ShowDocumentMapItem.Enabled = false;
			this.ShowDocumentMapItem.Glyph = ImageResources.RibbonPrintPreview_SendCsv;
			this.ShowDocumentMapItem.Id = 31;
			this.ShowDocumentMapItem.LargeGlyph = ImageResources.RibbonPrintPreview_SendCsvLarge;
			this.ShowDocumentMapItem.Name = "printPreviewBarItem31";
			superToolTip31.FixedTooltipWidth = true;
			toolTipTitleItem31.Text = IXLAVO.Util.TS.Translate("E-Mail As CSV");
			toolTipItem31.LeftIndent = 6;
			toolTipItem31.Text = IXLAVO.Util.TS.Translate("Export the document to CSV and attach it to the e-mail.");
			superToolTip31.Items.Add(toolTipTitleItem31);
			superToolTip31.Items.Add(toolTipItem31);
			superToolTip31.MaxWidth = 210;
			this.ShowDocumentMapItem.SuperTip = superToolTip31;
			// 
			// ShowParametersItem
			// 
			this.ShowParametersItem.Caption = IXLAVO.Util.TS.Translate("MHT File");
			this.ShowParametersItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendMht;
			this.ShowParametersItem.ContextSpecifier = this.printRibbonController;
			this.ShowParametersItem.Description = IXLAVO.Util.TS.Translate("Single File Web Page");
			this.ShowParametersItem.Enabled = false;
			this.ShowParametersItem.Glyph = ImageResources.RibbonPrintPreview_SendMht;
			this.ShowParametersItem.Id = 32;
			this.ShowParametersItem.LargeGlyph = ImageResources.RibbonPrintPreview_SendMhtLarge;
			this.ShowParametersItem.Name = "printPreviewBarItem32";
			superToolTip32.FixedTooltipWidth = true;
			toolTipTitleItem32.Text = IXLAVO.Util.TS.Translate("E-Mail As MHT");
			toolTipItem32.LeftIndent = 6;
			toolTipItem32.Text = IXLAVO.Util.TS.Translate("Export the document to MHT and attach it to the e-mail.");
			superToolTip32.Items.Add(toolTipTitleItem32);
			superToolTip32.Items.Add(toolTipItem32);
			superToolTip32.MaxWidth = 210;
			this.ShowParametersItem.SuperTip = superToolTip32;
			// 
			// SaveToPdfItem
			// 
			this.SaveToPdfItem.Caption = IXLAVO.Util.TS.Translate("XLS File");
			this.SaveToPdfItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendXls;
			this.SaveToPdfItem.ContextSpecifier = this.printRibbonController;
			this.SaveToPdfItem.Description = IXLAVO.Util.TS.Translate("Microsoft Excel 2000-2003 Workbook");
			this.SaveToPdfItem.Enabled = false;
			this.SaveToPdfItem.Glyph = ImageResources.RibbonPrintPreview_SendXls;
			this.SaveToPdfItem.Id = 33;
			this.SaveToPdfItem.LargeGlyph = ImageResources.RibbonPrintPreview_SendXlsLarge;
			this.SaveToPdfItem.Name = "printPreviewBarItem33";
			superToolTip33.FixedTooltipWidth = true;
			toolTipTitleItem33.Text = IXLAVO.Util.TS.Translate("E-Mail As XLS");
			toolTipItem33.LeftIndent = 6;
			toolTipItem33.Text = IXLAVO.Util.TS.Translate("Export the document to XLS and attach it to the e-mail.");
			superToolTip33.Items.Add(toolTipTitleItem33);
			superToolTip33.Items.Add(toolTipItem33);
			superToolTip33.MaxWidth = 210;
			this.SaveToPdfItem.SuperTip = superToolTip33;
			// 
			// SaveToImageItem
			// 
			this.SaveToImageItem.Caption = IXLAVO.Util.TS.Translate("XLSX File");
			this.SaveToImageItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendXlsx;
			this.SaveToImageItem.ContextSpecifier = this.printRibbonController;
			this.SaveToImageItem.Description = IXLAVO.Util.TS.Translate("Microsoft Excel 2007 Workbook");
			this.SaveToImageItem.Enabled = false;
			this.SaveToImageItem.Glyph = ImageResources.RibbonPrintPreview_SendXlsx;
			this.SaveToImageItem.Id = 34;
			this.SaveToImageItem.LargeGlyph = ImageResources.RibbonPrintPreview_SendXlsxLarge;
			this.SaveToImageItem.Name = "printPreviewBarItem34";
			superToolTip34.FixedTooltipWidth = true;
			toolTipTitleItem34.Text = IXLAVO.Util.TS.Translate("E-Mail As XLSX");
			toolTipItem34.LeftIndent = 6;
			toolTipItem34.Text = IXLAVO.Util.TS.Translate("Export the document to XLSX and attach it to the e-mail.");
			superToolTip34.Items.Add(toolTipTitleItem34);
			superToolTip34.Items.Add(toolTipItem34);
			superToolTip34.MaxWidth = 210;
			this.SaveToImageItem.SuperTip = superToolTip34;
			// 
			// SaveToExcelItem
			// 
			this.SaveToExcelItem.Caption = IXLAVO.Util.TS.Translate("RTF File");
			this.SaveToExcelItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendRtf;
			this.SaveToExcelItem.ContextSpecifier = this.printRibbonController;
			this.SaveToExcelItem.Description = IXLAVO.Util.TS.Translate("Rich Text Format");
			this.SaveToExcelItem.Enabled = false;
			this.SaveToExcelItem.Glyph = ImageResources.RibbonPrintPreview_SendRtf;
			this.SaveToExcelItem.Id = 35;
			this.SaveToExcelItem.LargeGlyph = ImageResources.RibbonPrintPreview_SendRtfLarge;
			this.SaveToExcelItem.Name = "printPreviewBarItem35";
			superToolTip35.FixedTooltipWidth = true;
			toolTipTitleItem35.Text = IXLAVO.Util.TS.Translate("E-Mail As RTF");
			toolTipItem35.LeftIndent = 6;
			toolTipItem35.Text = IXLAVO.Util.TS.Translate("Export the document to RTF and attach it to the e-mail.");
			superToolTip35.Items.Add(toolTipTitleItem35);
			superToolTip35.Items.Add(toolTipItem35);
			superToolTip35.MaxWidth = 210;
			this.SaveToExcelItem.SuperTip = superToolTip35;
			// 
			// SaveToWordItem
			// 
			this.SaveToWordItem.Caption = IXLAVO.Util.TS.Translate("Image File");
			this.SaveToWordItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendGraphic;
			this.SaveToWordItem.ContextSpecifier = this.printRibbonController;
			this.SaveToWordItem.Description = IXLAVO.Util.TS.Translate("BMP, GIF, JPEG, PNG, TIFF, EMF, WMF");
			this.SaveToWordItem.Enabled = false;
			this.SaveToWordItem.Glyph = ImageResources.RibbonPrintPreview_SendGraphic;
			this.SaveToWordItem.Id = 36;
			this.SaveToWordItem.LargeGlyph = ImageResources.RibbonPrintPreview_SendGraphicLarge;
			this.SaveToWordItem.Name = "printPreviewBarItem36";
			superToolTip36.FixedTooltipWidth = true;
			toolTipTitleItem36.Text = IXLAVO.Util.TS.Translate("E-Mail As Image");
			toolTipItem36.LeftIndent = 6;
			toolTipItem36.Text = IXLAVO.Util.TS.Translate("Export the document to Image and attach it to the e-mail.");
			superToolTip36.Items.Add(toolTipTitleItem36);
			superToolTip36.Items.Add(toolTipItem36);
			superToolTip36.MaxWidth = 210;
			this.SaveToWordItem.SuperTip = superToolTip36;
			// 
			// SaveToHtmlItem
			// 
			this.SaveToHtmlItem.Caption = IXLAVO.Util.TS.Translate("PDF File");
			this.SaveToHtmlItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportPdf;
			this.SaveToHtmlItem.ContextSpecifier = this.printRibbonController;
			this.SaveToHtmlItem.Description = IXLAVO.Util.TS.Translate("Adobe Portable Document Format");
			this.SaveToHtmlItem.Enabled = false;
			this.SaveToHtmlItem.Glyph = ImageResources.RibbonPrintPreview_ExportPdf;
			this.SaveToHtmlItem.Id = 37;
			this.SaveToHtmlItem.LargeGlyph = ImageResources.RibbonPrintPreview_ExportPdfLarge;
			this.SaveToHtmlItem.Name = "printPreviewBarItem37";
			superToolTip37.FixedTooltipWidth = true;
			toolTipTitleItem37.Text = IXLAVO.Util.TS.Translate("Export to PDF");
			toolTipItem37.LeftIndent = 6;
			toolTipItem37.Text = IXLAVO.Util.TS.Translate("Export the document to PDF and save it to the file on a disk.");
			superToolTip37.Items.Add(toolTipTitleItem37);
			superToolTip37.Items.Add(toolTipItem37);
			superToolTip37.MaxWidth = 210;
			this.SaveToHtmlItem.SuperTip = superToolTip37;
			// 
			// SaveToTextItem
			// 
			this.SaveToTextItem.Caption = IXLAVO.Util.TS.Translate("HTML File");
			this.SaveToTextItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportHtm;
			this.SaveToTextItem.ContextSpecifier = this.printRibbonController;
			this.SaveToTextItem.Description = IXLAVO.Util.TS.Translate("Web Page");
			this.SaveToTextItem.Enabled = false;
			this.SaveToTextItem.Glyph = ImageResources.RibbonPrintPreview_ExportHtm;
			this.SaveToTextItem.Id = 38;
			this.SaveToTextItem.LargeGlyph = ImageResources.RibbonPrintPreview_ExportHtmLarge;
			this.SaveToTextItem.Name = "printPreviewBarItem38";
			superToolTip38.FixedTooltipWidth = true;
			toolTipTitleItem38.Text = IXLAVO.Util.TS.Translate("Export to HTML");
			toolTipItem38.LeftIndent = 6;
			toolTipItem38.Text = IXLAVO.Util.TS.Translate("Export the document to HTML and save it to the file on a disk.");
			superToolTip38.Items.Add(toolTipTitleItem38);
			superToolTip38.Items.Add(toolTipItem38);
			superToolTip38.MaxWidth = 210;
			this.SaveToTextItem.SuperTip = superToolTip38;
			// 
			// SaveToCsvItem
			// 
			this.SaveToCsvItem.Caption = IXLAVO.Util.TS.Translate("Text File");
			this.SaveToCsvItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportTxt;
			this.SaveToCsvItem.ContextSpecifier = this.printRibbonController;
			this.SaveToCsvItem.Description = IXLAVO.Util.TS.Translate("Plain Text");
			this.SaveToCsvItem.Enabled = false;
			this.SaveToCsvItem.Glyph = ImageResources.RibbonPrintPreview_ExportTxt;
			this.SaveToCsvItem.Id = 39;
			this.SaveToCsvItem.LargeGlyph = ImageResources.RibbonPrintPreview_ExportTxtLarge;
			this.SaveToCsvItem.Name = "printPreviewBarItem39";
			superToolTip39.FixedTooltipWidth = true;
			toolTipTitleItem39.Text = IXLAVO.Util.TS.Translate("Export to Text");
			toolTipItem39.LeftIndent = 6;
			toolTipItem39.Text = IXLAVO.Util.TS.Translate("Export the document to Text and save it to the file on a disk.");
			superToolTip39.Items.Add(toolTipTitleItem39);
			superToolTip39.Items.Add(toolTipItem39);
			superToolTip39.MaxWidth = 210;
			this.SaveToCsvItem.SuperTip = superToolTip39;
			// 
			// SaveToMhtItem
			// 
			this.SaveToMhtItem.Caption = IXLAVO.Util.TS.Translate("CSV File");
			this.SaveToMhtItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportCsv;
			this.SaveToMhtItem.ContextSpecifier = this.printRibbonController;
			this.SaveToMhtItem.Description = IXLAVO.Util.TS.Translate("Comma-Separated Values Text");
			this.SaveToMhtItem.Enabled = false;
			this.SaveToMhtItem.Glyph = ImageResources.RibbonPrintPreview_ExportCsv;
			this.SaveToMhtItem.Id = 40;
			this.SaveToMhtItem.LargeGlyph = ImageResources.RibbonPrintPreview_ExportCsvLarge;
			this.SaveToMhtItem.Name = "printPreviewBarItem40";
			superToolTip40.FixedTooltipWidth = true;
			toolTipTitleItem40.Text = IXLAVO.Util.TS.Translate("Export to CSV");
			toolTipItem40.LeftIndent = 6;
			toolTipItem40.Text = IXLAVO.Util.TS.Translate("Export the document to CSV and save it to the file on a disk.");
			superToolTip40.Items.Add(toolTipTitleItem40);
			superToolTip40.Items.Add(toolTipItem40);
			superToolTip40.MaxWidth = 210;
			this.SaveToMhtItem.SuperTip = superToolTip40;
			// 
			// SaveToRtfItem
			// 
			this.SaveToRtfItem.Caption = IXLAVO.Util.TS.Translate("MHT File");
			this.SaveToRtfItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportMht;
			this.SaveToRtfItem.ContextSpecifier = this.printRibbonController;
			this.SaveToRtfItem.Description = IXLAVO.Util.TS.Translate("Single File Web Page");
			this.SaveToRtfItem.Enabled = false;
			this.SaveToRtfItem.Glyph = ImageResources.RibbonPrintPreview_ExportMht;
			this.SaveToRtfItem.Id = 41;
			this.SaveToRtfItem.LargeGlyph = ImageResources.RibbonPrintPreview_ExportMhtLarge;
			this.SaveToRtfItem.Name = "printPreviewBarItem41";
			superToolTip41.FixedTooltipWidth = true;
			toolTipTitleItem41.Text = IXLAVO.Util.TS.Translate("Export to MHT");
			toolTipItem41.LeftIndent = 6;
			toolTipItem41.Text = IXLAVO.Util.TS.Translate("Export the document to MHT and save it to the file on a disk.");
			superToolTip41.Items.Add(toolTipTitleItem41);
			superToolTip41.Items.Add(toolTipItem41);
			superToolTip41.MaxWidth = 210;
			this.SaveToRtfItem.SuperTip = superToolTip41;
			// 
			// SaveToPptItem
			// 
			this.SaveToPptItem.Caption = IXLAVO.Util.TS.Translate("XLS File");
			this.SaveToPptItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportXls;
			this.SaveToPptItem.ContextSpecifier = this.printRibbonController;
			this.SaveToPptItem.Description = IXLAVO.Util.TS.Translate("Microsoft Excel 2000-2003 Workbook");
			this.SaveToPptItem.Enabled = false;
			this.SaveToPptItem.Glyph = ImageResources.RibbonPrintPreview_ExportXls;
			this.SaveToPptItem.Id = 42;
			this.SaveToPptItem.LargeGlyph = ImageResources.RibbonPrintPreview_ExportXlsLarge;
			this.SaveToPptItem.Name = "printPreviewBarItem42";
			superToolTip42.FixedTooltipWidth = true;
			toolTipTitleItem42.Text = IXLAVO.Util.TS.Translate("Export to XLS");
			toolTipItem42.LeftIndent = 6;
			toolTipItem42.Text = IXLAVO.Util.TS.Translate("Export the document to XLS and save it to the file on a disk.");
			superToolTip42.Items.Add(toolTipTitleItem42);
			superToolTip42.Items.Add(toolTipItem42);
			superToolTip42.MaxWidth = 210;
			this.SaveToPptItem.SuperTip = superToolTip42;
			// 
			// MultiplePagesItem
			// 
			this.MultiplePagesItem.Caption = IXLAVO.Util.TS.Translate("XLSX File");
			this.MultiplePagesItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportXlsx;
			this.MultiplePagesItem.ContextSpecifier = this.printRibbonController;
			this.MultiplePagesItem.Description = IXLAVO.Util.TS.Translate("Microsoft Excel 2007 Workbook");
			this.MultiplePagesItem.Enabled = false;
			this.MultiplePagesItem.Glyph = ImageResources.RibbonPrintPreview_ExportXlsx;
			this.MultiplePagesItem.Id = 43;
			this.MultiplePagesItem.LargeGlyph = ImageResources.RibbonPrintPreview_ExportXlsxLarge;
			this.MultiplePagesItem.Name = "printPreviewBarItem43";
			superToolTip43.FixedTooltipWidth = true;
			toolTipTitleItem43.Text = IXLAVO.Util.TS.Translate("Export to XLSX");
			toolTipItem43.LeftIndent = 6;
			toolTipItem43.Text = IXLAVO.Util.TS.Translate("Export the document to XLSX and save it to the file on a disk.");
			superToolTip43.Items.Add(toolTipTitleItem43);
			superToolTip43.Items.Add(toolTipItem43);
			superToolTip43.MaxWidth = 210;
			this.MultiplePagesItem.SuperTip = superToolTip43;
			// 
			// BackgroundColorItem
			// 
			this.BackgroundColorItem.Caption = IXLAVO.Util.TS.Translate("RTF File");
			this.BackgroundColorItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportRtf;
			this.BackgroundColorItem.ContextSpecifier = this.printRibbonController;
			this.BackgroundColorItem.Description = IXLAVO.Util.TS.Translate("Rich Text Format");
			this.BackgroundColorItem.Enabled = false;
			this.BackgroundColorItem.Glyph = ImageResources.RibbonPrintPreview_ExportRtf;
			this.BackgroundColorItem.Id = 44;
			this.BackgroundColorItem.LargeGlyph = ImageResources.RibbonPrintPreview_ExportRtfLarge;
			this.BackgroundColorItem.Name = "printPreviewBarItem44";
			superToolTip44.FixedTooltipWidth = true;
			toolTipTitleItem44.Text = IXLAVO.Util.TS.Translate("Export to RTF");
			toolTipItem44.LeftIndent = 6;
			toolTipItem44.Text = IXLAVO.Util.TS.Translate("Export the document to RTF and save it to the file on a disk.");
			superToolTip44.Items.Add(toolTipTitleItem44);
			superToolTip44.Items.Add(toolTipItem44);
			superToolTip44.MaxWidth = 210;
			this.BackgroundColorItem.SuperTip = superToolTip44;
			// 
			// ShowTextEditorItem
			// 
			this.ShowTextEditorItem.Caption = IXLAVO.Util.TS.Translate("Image File");
			this.ShowTextEditorItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportGraphic;
			this.ShowTextEditorItem.ContextSpecifier = this.printRibbonController;
			this.ShowTextEditorItem.Description = IXLAVO.Util.TS.Translate("BMP, GIF, JPEG, PNG, TIFF, EMF, WMF");
			this.ShowTextEditorItem.Enabled = false;
			this.ShowTextEditorItem.Glyph = ImageResources.RibbonPrintPreview_ExportGraphic;
			this.ShowTextEditorItem.Id = 45;
			this.ShowTextEditorItem.LargeGlyph = ImageResources.RibbonPrintPreview_ExportGraphicLarge;
			this.ShowTextEditorItem.Name = "printPreviewBarItem45";
			superToolTip45.FixedTooltipWidth = true;
			toolTipTitleItem45.Text = IXLAVO.Util.TS.Translate("Export to Image");
			toolTipItem45.LeftIndent = 6;
			toolTipItem45.Text = IXLAVO.Util.TS.Translate("Export the document to Image and save it to the file on a disk.");
			superToolTip45.Items.Add(toolTipTitleItem45);
			superToolTip45.Items.Add(toolTipItem45);
			superToolTip45.MaxWidth = 210;
			this.ShowTextEditorItem.SuperTip = superToolTip45;
			// 
			// PageBorderItem
			// 
			this.PageBorderItem.Caption = IXLAVO.Util.TS.Translate("Open");
			this.PageBorderItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Open;
			this.PageBorderItem.ContextSpecifier = this.printRibbonController;
			this.PageBorderItem.Enabled = false;
			this.PageBorderItem.Glyph = ImageResources.RibbonPrintPreview_Open;
			this.PageBorderItem.Id = 46;
			this.PageBorderItem.LargeGlyph = ImageResources.RibbonPrintPreview_OpenLarge;
			this.PageBorderItem.Name = "printPreviewBarItem46";
			superToolTip46.FixedTooltipWidth = true;
			toolTipTitleItem46.Text = IXLAVO.Util.TS.Translate("Open (Ctrl + O)");
			toolTipItem46.LeftIndent = 6;
			toolTipItem46.Text = IXLAVO.Util.TS.Translate("Open a document.");
			superToolTip46.Items.Add(toolTipTitleItem46);
			superToolTip46.Items.Add(toolTipItem46);
			superToolTip46.MaxWidth = 210;
			this.PageBorderItem.SuperTip = superToolTip46;
			// 
			// CustomizeRibbonItem
			// 
			this.CustomizeRibbonItem.Caption = IXLAVO.Util.TS.Translate("Save");
			this.CustomizeRibbonItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Save;
			this.CustomizeRibbonItem.ContextSpecifier = this.printRibbonController;
			this.CustomizeRibbonItem.Enabled = false;
			this.CustomizeRibbonItem.Glyph = ImageResources.RibbonPrintPreview_Save;
			this.CustomizeRibbonItem.Id = 47;
			this.CustomizeRibbonItem.LargeGlyph = ImageResources.RibbonPrintPreview_SaveLarge;
			this.CustomizeRibbonItem.Name = "printPreviewBarItem47";
			superToolTip47.FixedTooltipWidth = true;
			toolTipTitleItem47.Text = IXLAVO.Util.TS.Translate("Save (Ctrl + S)");
			toolTipItem47.LeftIndent = 6;
			toolTipItem47.Text = IXLAVO.Util.TS.Translate("Save the document.");
			superToolTip47.Items.Add(toolTipTitleItem47);
			superToolTip47.Items.Add(toolTipItem47);
			superToolTip47.MaxWidth = 210;
			this.CustomizeRibbonItem.SuperTip = superToolTip47;
			// 
			// PageInfoStaticItem
			// 
			this.PageInfoStaticItem.Caption = IXLAVO.Util.TS.Translate("Nothing");
			this.PageInfoStaticItem.Id = 48;
			this.PageInfoStaticItem.LeftIndent = 1;
			this.PageInfoStaticItem.Name = "printPreviewStaticItem1";
			this.PageInfoStaticItem.RightIndent = 1;
			this.PageInfoStaticItem.TextAlignment = System.Drawing.StringAlignment.Near;
			this.PageInfoStaticItem.Type = "PageOfPages";
			// 
			// StatusTextItem
			// 
			this.StatusTextItem.Id = 49;
			this.StatusTextItem.Name = "barStaticItem1";
			this.StatusTextItem.TextAlignment = System.Drawing.StringAlignment.Near;
			this.StatusTextItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			// 
			// ReportProgressBarItem
			// 
			this.ReportProgressBarItem.ContextSpecifier = this.printRibbonController;
			this.ReportProgressBarItem.Edit = this.ProgressBarRepository;
			this.ReportProgressBarItem.EditHeight = 12;
			this.ReportProgressBarItem.Id = 50;
			this.ReportProgressBarItem.Name = "progressBarEditItem1";
			this.ReportProgressBarItem.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
			this.ReportProgressBarItem.Width = 150;
			// 
			// ProgressBarRepository
			// 
			this.ProgressBarRepository.Name = "repositoryItemProgressBar1";
			// 
			// CancelReportItem
			// 
			this.CancelReportItem.Caption = IXLAVO.Util.TS.Translate("Stop");
			this.CancelReportItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.StopPageBuilding;
			this.CancelReportItem.ContextSpecifier = this.printRibbonController;
			this.CancelReportItem.Enabled = false;
			this.CancelReportItem.Hint = "Stop";
			this.CancelReportItem.Id = 51;
			this.CancelReportItem.Name = "printPreviewBarItem48";
			this.CancelReportItem.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
			// 
			// CloseItem
			// 
			this.CloseItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
			this.CloseItem.Enabled = false;
			this.CloseItem.Id = 52;
			this.CloseItem.Name = "barButtonItem1";
			this.CloseItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			// 
			// PageCountStaticItem
			// 
			this.PageCountStaticItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.PageCountStaticItem.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
			this.PageCountStaticItem.Caption = IXLAVO.Util.TS.Translate("100%");
			this.PageCountStaticItem.Id = 53;
			this.PageCountStaticItem.Name = "printPreviewStaticItem2";
			this.PageCountStaticItem.TextAlignment = System.Drawing.StringAlignment.Near;
			this.PageCountStaticItem.Type = "ZoomFactorText";
			this.PageCountStaticItem.Width = 42;
			// 
			// ZoomTrackBarItem
			// 
			this.ZoomTrackBarItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.ZoomTrackBarItem.ContextSpecifier = this.printRibbonController;
			this.ZoomTrackBarItem.Edit = this.ZoomTrackBarRepository;
			this.ZoomTrackBarItem.EditValue = 90;
			this.ZoomTrackBarItem.Enabled = false;
			this.ZoomTrackBarItem.Id = 54;
			this.ZoomTrackBarItem.Name = "zoomTrackBarEditItem1";
			this.ZoomTrackBarItem.Range = new int[] {
        10,
        500};
			this.ZoomTrackBarItem.Width = 140;
			// 
			// ZoomTrackBarRepository
			// 
			this.ZoomTrackBarRepository.Alignment = DevExpress.Utils.VertAlignment.Center;
			this.ZoomTrackBarRepository.AllowFocused = false;
			this.ZoomTrackBarRepository.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.ZoomTrackBarRepository.Maximum = 180;
			this.ZoomTrackBarRepository.Middle = 5;
			this.ZoomTrackBarRepository.Name = "repositoryItemZoomTrackBar1";
			this.ZoomTrackBarRepository.ScrollThumbStyle = DevExpress.XtraEditors.Repository.ScrollThumbStyle.ArrowDownRight;
			// 
			// PrintPreviewPage
			// 
			this.PrintPreviewPage.ContextSpecifier = this.printRibbonController;
			this.PrintPreviewPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.PrintGroup,
            this.NavigationGroup,
            this.ZoomGroup,
            this.ViewGroup,
            this.ExportGroup,
            this.EditGroup,
            this.ToolsGroup});
			this.PrintPreviewPage.Name = "pagePrintPreview";
			this.PrintPreviewPage.Text = IXLAVO.Util.TS.Translate("Print Preview");
			// 
			// PrintGroup
			// 
			this.PrintGroup.ContextSpecifier = this.printRibbonController;
			this.PrintGroup.Glyph = ImageResources.RibbonPrintPreview_Document;
			this.PrintGroup.ItemLinks.Add(this.PageBorderItem);
			this.PrintGroup.ItemLinks.Add(this.CustomizeRibbonItem);
			this.PrintGroup.Kind = DevExpress.XtraPrinting.Preview.PrintPreviewRibbonPageGroupKind.Document;
			this.PrintGroup.Name = "printPreviewRibbonPageGroup1";
			this.PrintGroup.ShowCaptionButton = false;
			this.PrintGroup.Text = IXLAVO.Util.TS.Translate("Document");
			// 
			// NavigationGroup
			// 
			this.NavigationGroup.ContextSpecifier = this.printRibbonController;
			this.NavigationGroup.Glyph = ImageResources.RibbonPrintPreview_PrintDirect;
			this.NavigationGroup.ItemLinks.Add(this.PageSetupItem);
			this.NavigationGroup.ItemLinks.Add(this.EditPageHeaderFooterItem);
			this.NavigationGroup.ItemLinks.Add(this.QuickPrintItem);
			this.NavigationGroup.ItemLinks.Add(this.SaveFileItem);
			this.NavigationGroup.Kind = DevExpress.XtraPrinting.Preview.PrintPreviewRibbonPageGroupKind.Print;
			this.NavigationGroup.Name = "printPreviewRibbonPageGroup2";
			this.NavigationGroup.ShowCaptionButton = false;
			this.NavigationGroup.Text = IXLAVO.Util.TS.Translate("Print");
			// 
			// ZoomGroup
			// 
			this.ZoomGroup.ContextSpecifier = this.printRibbonController;
			this.ZoomGroup.Glyph = ImageResources.RibbonPrintPreview_PageMargins;
			this.ZoomGroup.ItemLinks.Add(this.HandToolItem);
			this.ZoomGroup.ItemLinks.Add(this.SelectToolItem);
			this.ZoomGroup.ItemLinks.Add(this.DocumentMapItem);
			this.ZoomGroup.ItemLinks.Add(this.SendEmailItem);
			this.ZoomGroup.ItemLinks.Add(this.FindTextItem);
			this.ZoomGroup.Kind = DevExpress.XtraPrinting.Preview.PrintPreviewRibbonPageGroupKind.PageSetup;
			this.ZoomGroup.Name = "printPreviewRibbonPageGroup3";
			superToolTip48.FixedTooltipWidth = true;
			toolTipTitleItem48.Text = IXLAVO.Util.TS.Translate("Page Setup");
			toolTipItem48.Appearance.Image = ImageResources.RibbonPrintPreview_PageSetupDialog;
			toolTipItem48.Appearance.Options.UseImage = true;
			toolTipItem48.Image = ImageResources.RibbonPrintPreview_PageSetupDialog;
			toolTipItem48.LeftIndent = 6;
			toolTipItem48.Text = IXLAVO.Util.TS.Translate("Show the Page Setup dialog.");
			superToolTip48.Items.Add(toolTipTitleItem48);
			superToolTip48.Items.Add(toolTipItem48);
			superToolTip48.MaxWidth = 318;
			this.ZoomGroup.SuperTip = superToolTip48;
			this.ZoomGroup.Text = IXLAVO.Util.TS.Translate("Page Setup");
			// 
			// ViewGroup
			// 
			this.ViewGroup.ContextSpecifier = this.printRibbonController;
			this.ViewGroup.Glyph = ImageResources.RibbonPrintPreview_Find;
			this.ViewGroup.ItemLinks.Add(this.PrintItem);
			this.ViewGroup.ItemLinks.Add(this.OpenFileItem);
			this.ViewGroup.ItemLinks.Add(this.ShowFirstPageItem, true);
			this.ViewGroup.ItemLinks.Add(this.ShowPreviousPageItem);
			this.ViewGroup.ItemLinks.Add(this.ShowNextPageItem);
			this.ViewGroup.ItemLinks.Add(this.ShowLastPageItem);
			this.ViewGroup.Kind = DevExpress.XtraPrinting.Preview.PrintPreviewRibbonPageGroupKind.Navigation;
			this.ViewGroup.Name = "printPreviewRibbonPageGroup4";
			this.ViewGroup.ShowCaptionButton = false;
			this.ViewGroup.Text = IXLAVO.Util.TS.Translate("Navigation");
			// 
			// ExportGroup
			// 
			this.ExportGroup.ContextSpecifier = this.printRibbonController;
			this.ExportGroup.Glyph = ImageResources.RibbonPrintPreview_Zoom;
			this.ExportGroup.ItemLinks.Add(this.MagnifierItem);
			this.ExportGroup.ItemLinks.Add(this.ZoomOutItem);
			this.ExportGroup.ItemLinks.Add(this.ZoomInItem);
			this.ExportGroup.ItemLinks.Add(this.ContinuousScrollItem);
			this.ExportGroup.ItemLinks.Add(this.ZoomDropDownItem);
			this.ExportGroup.ItemLinks.Add(this.ZoomToWholePageItem);
			this.ExportGroup.ItemLinks.Add(this.ZoomToPageWidthItem);
			this.ExportGroup.Kind = DevExpress.XtraPrinting.Preview.PrintPreviewRibbonPageGroupKind.Zoom;
			this.ExportGroup.Name = "printPreviewRibbonPageGroup5";
			this.ExportGroup.ShowCaptionButton = false;
			this.ExportGroup.Text = IXLAVO.Util.TS.Translate("Zoom");
			// 
			// EditGroup
			// 
			this.EditGroup.ContextSpecifier = this.printRibbonController;
			this.EditGroup.Glyph = ImageResources.RibbonPrintPreview_Watermark;
			this.EditGroup.ItemLinks.Add(this.SinglePageItem);
			this.EditGroup.ItemLinks.Add(this.FacingPagesItem);
			this.EditGroup.Kind = DevExpress.XtraPrinting.Preview.PrintPreviewRibbonPageGroupKind.Background;
			this.EditGroup.Name = "printPreviewRibbonPageGroup6";
			this.EditGroup.ShowCaptionButton = false;
			this.EditGroup.Text = IXLAVO.Util.TS.Translate("Page Background");
			// 
			// ToolsGroup
			// 
			this.ToolsGroup.ContextSpecifier = this.printRibbonController;
			this.ToolsGroup.Glyph = ImageResources.RibbonPrintPreview_ExportFile;
			this.ToolsGroup.ItemLinks.Add(this.ContinuousFacingPagesItem);
			this.ToolsGroup.ItemLinks.Add(this.ShowWatermarkEditorItem);
			this.ToolsGroup.ItemLinks.Add(this.ExportDocumentItem, true);
			this.ToolsGroup.Kind = DevExpress.XtraPrinting.Preview.PrintPreviewRibbonPageGroupKind.Export;
			this.ToolsGroup.Name = "printPreviewRibbonPageGroup7";
			this.ToolsGroup.ShowCaptionButton = false;
			this.ToolsGroup.Text = IXLAVO.Util.TS.Translate("Export");
			// 
			// StatusBar
			// 
			this.StatusBar.ItemLinks.Add(this.PageInfoStaticItem);
			this.StatusBar.ItemLinks.Add(this.StatusTextItem, true);
			this.StatusBar.ItemLinks.Add(this.ReportProgressBarItem);
			this.StatusBar.ItemLinks.Add(this.CancelReportItem);
			this.StatusBar.ItemLinks.Add(this.CloseItem);
			this.StatusBar.ItemLinks.Add(this.PageCountStaticItem);
			this.StatusBar.ItemLinks.Add(this.ZoomTrackBarItem);
			this.StatusBar.Location = new System.Drawing.Point(0, 648);
			this.StatusBar.Name = "ribbonStatusBar1";
			this.StatusBar.Ribbon = this.ribbonControl;
			this.StatusBar.Size = new System.Drawing.Size(883, 31);
			// 
			// m_progress
			// 
			this.m_progress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_progress.ButtonsVisible = true;
			this.m_progress.CanCancel = true;
			this.m_progress.Caption = IXLAVO.Util.TS.Translate("Please Wait");
			this.m_progress.Description = IXLAVO.Util.TS.Translate("Loading ...");
			this.m_progress.Location = new System.Drawing.Point(142, 348);
			this.m_progress.Name = "m_progress";
			this.m_progress.Size = new System.Drawing.Size(621, 102);
			this.m_progress.TabIndex = 5;
			this.m_progress.CancelButtonPressed += new System.EventHandler(this.OnCancelClicked);
			// 
			// ReportForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(883, 679);
			this.Controls.Add(this.m_progress);
			this.Controls.Add(this.printControl);
			this.Controls.Add(this.StatusBar);
			this.Controls.Add(this.ribbonControl);
			this.Name = "frmReportResults";
			this.Ribbon = this.ribbonControl;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			base.StatusBar = this.StatusBar;
			this.Text = IXLAVO.Util.TS.Translate("Report Results");
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
			this.Shown += new System.EventHandler(this.RunReport);
			((System.ComponentModel.ISupportInitialize)(this.printRibbonController)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ProgressBarRepository)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ZoomTrackBarRepository)).EndInit();
			this.ResumeLayout(false);

		}

	}
}
