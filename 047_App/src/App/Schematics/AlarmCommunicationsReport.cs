/*
 * Defines a DevExpress report that prints A4 pages of CIDCommissioningReportResult rows as a
 * six-column table of input address, input name, process group, code, group and point. Rows are
 * grouped by Area.ID, and each group header shows the area and client code, then the column
 * titles. The top margin holds the heading and the bottom margin holds the page count and two
 * images.
 */
namespace App.Schematics
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms.VisualStyles;
	using DevExpress.Drawing;
	using DevExpress.Drawing.Printing;
	using DevExpress.Utils;
	using DevExpress.XtraPrinting;
	using DevExpress.XtraReports.Configuration;
	using DevExpress.XtraReports.UI;
	using IXLAVO.Util;

	public class AlarmCommunicationsReport : DevExpress.XtraReports.UI.XtraReport
	{
		private IContainer components;
		private XRTableCell tableCell4;
		private TopMarginBand topMarginBand1;
		private XRLabel lblHeading;
		private XRTableCell tableCell7;
		private XRTableCell tableCell9;
		private XRTableCell tableCell14;
		private XRTableCell tableCell12;
		private XRPictureBox pictureBox2;
		private XRPageInfo pageInfo1;
		private XRTableCell tableCell10;
		/// <summary>
		/// Sorts groups by Area.ID ascending and repeats the header on every page, so the column
		/// titles stay visible when a group spans pages.
		/// </summary>
		private GroupHeaderBand GroupHeader1;
		private XRTable table3;
		private XRTableRow tableRow3;
		private XRTableCell tableCell13;
		private XRTableCell tableCell16;
		private XRTableCell tableCell15;
		private XRTable table2;
		private XRTableRow tableRow2;
		private XRTableCell tableCell8;
		private XRTableCell tableCell11;
		private XRPictureBox pictureBox1;
		private XRTableCell tableCell5;
		private DetailBand detailBand1;
		private XRTable table1;
		private XRTableRow tableRow1;
		private XRTableCell tableCell2;
		private XRTableCell tableCell1;
		private XRTableCell tableCell3;
		private XRTableCell tableCell6;
		private BottomMarginBand bottomMarginBand1;
		private BindingSource bindingSource1;

		public AlarmCommunicationsReport()
		{
			// This must run before the heading is set, because lblHeading is created here; the
			// text below then replaces the translated designer heading.
			InitializeComponent();
			
			// if its an cs show cs labels, else its a pro and will show pro labels
			if(AuthenticationSettings.AssemplyNameContainsCS())
			{
				lblHeading.Text = "Contoso Security " + IRDefaults.PRODUCT_NAME + " CS Alarm Communications Report";
			}
			else
			{
				lblHeading.Text = "Contoso Security " + IRDefaults.PRODUCT_NAME + " Pro Alarm Communications Report";
			}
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
		/// Each header cell shares its Weight with the detail cell below it, so the columns line
		/// up. For example, tableCell4 and tableCell2 both use 0.1845 within the 627-wide tables.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AlarmCommunicationsReport));
			this.tableCell4 = new XRTableCell();
			this.topMarginBand1 = new TopMarginBand();
			this.tableCell7 = new XRTableCell();
			this.tableCell9 = new XRTableCell();
			this.tableCell14 = new XRTableCell();
			this.tableCell12 = new XRTableCell();
			this.pictureBox2 = new XRPictureBox();
			this.pageInfo1 = new XRPageInfo();
			this.tableCell10 = new XRTableCell();
			this.GroupHeader1 = new GroupHeaderBand();
			this.tableCell15 = new XRTableCell();
			this.tableCell8 = new XRTableCell();
			this.tableRow3 = new XRTableRow();
			this.pictureBox1 = new XRPictureBox();
			this.tableCell5 = new XRTableCell();
			this.tableCell16 = new XRTableCell();
			this.detailBand1 = new DetailBand();
			this.table1 = new XRTable();
			this.bottomMarginBand1 = new BottomMarginBand();
			this.lblHeading = new XRLabel();
			this.tableRow2 = new XRTableRow();
			this.table2 = new XRTable();
			this.tableRow1 = new XRTableRow();
			this.tableCell13 = new XRTableCell();
			this.tableCell3 = new XRTableCell();
			this.tableCell1 = new XRTableCell();
			this.tableCell11 = new XRTableCell();
			this.tableCell6 = new XRTableCell();
			this.table3 = new XRTable();
			this.tableCell2 = new XRTableCell();
			this.bindingSource1 = new BindingSource(this.components);
			((ISupportInitialize)this.table1).BeginInit();
			((ISupportInitialize)this.table2).BeginInit();
			((ISupportInitialize)this.table3).BeginInit();
			((ISupportInitialize)this.bindingSource1).BeginInit();
			((ISupportInitialize)this).BeginInit();
			// 
			// tableCell4
			// 
			this.tableCell4.Name = "tableCell4";
			this.tableCell4.Text = TS.Translate("Address");
			this.tableCell4.Weight = 0.18452911723559423D;
			// 
			// topMarginBand1
			// 
			this.topMarginBand1.Controls.AddRange(new XRControl[] { this.lblHeading });
			this.topMarginBand1.HeightF = 80.00001F;
			this.topMarginBand1.Name = "topMarginBand1";
			// 
			// tableCell7
			// 
			this.tableCell7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Point") });
			this.tableCell7.Name = "tableCell7";
			this.tableCell7.Text = TS.Translate("tableCell7");
			this.tableCell7.Weight = 0.07971324746817463D;
			// 
			// tableCell9
			// 
			this.tableCell9.Name = "tableCell9";
			this.tableCell9.Text = TS.Translate("Process Group");
			this.tableCell9.Weight = 0.244809361674917D;
			// 
			// tableCell14
			// 
			this.tableCell14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Area.Name") });
			this.tableCell14.Name = "tableCell14";
			this.tableCell14.Text = TS.Translate("tableCell14");
			this.tableCell14.Weight = 3.8121429443359376D;
			// 
			// tableCell12
			// 
			this.tableCell12.Name = "tableCell12";
			this.tableCell12.Text = TS.Translate("Point");
			this.tableCell12.Weight = 0.07971324746817463D;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = (Image)resources.GetObject("pictureBox2.Image");
			this.pictureBox2.LocationFloat = new PointFloat(515.5416F, 10F);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.SizeF = new SizeF(111.4584F, 33.83332F);
			// 
			// pageInfo1
			// 
			this.pageInfo1.Font = new DXFont("Arial", 9.75F);
			this.pageInfo1.Format = "Page {0} of {1}";
			this.pageInfo1.LocationFloat = new PointFloat(110.4167F, 10.00001F);
			this.pageInfo1.Name = "pageInfo1";
			this.pageInfo1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.pageInfo1.SizeF = new SizeF(405.1248F, 22.99998F);
			this.pageInfo1.StylePriority.UseFont = false;
			this.pageInfo1.StylePriority.UseTextAlignment = false;
			this.pageInfo1.TextAlignment = TextAlignment.TopCenter;
			// 
			// tableCell10
			// 
			this.tableCell10.Name = "tableCell10";
			this.tableCell10.Text = TS.Translate("Code");
			this.tableCell10.Weight = 0.11682965733393419D;
			// 
			// GroupHeader1
			// 
			this.GroupHeader1.Controls.AddRange(new XRControl[] { this.table3, this.table2 });
			this.GroupHeader1.GroupFields.AddRange(new GroupField[] { new GroupField("Area.ID", XRColumnSortOrder.Ascending) });
			this.GroupHeader1.HeightF = 56.04169F;
			this.GroupHeader1.Name = "GroupHeader1";
			this.GroupHeader1.RepeatEveryPage = true;
			// 
			// tableCell15
			// 
			this.tableCell15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ClientCode") });
			this.tableCell15.Name = "tableCell15";
			this.tableCell15.StylePriority.UseTextAlignment = false;
			this.tableCell15.Text = TS.Translate("tableCell15");
			this.tableCell15.TextAlignment = TextAlignment.TopLeft;
			this.tableCell15.Weight = 0.957976684570312D;
			// 
			// tableCell8
			// 
			this.tableCell8.Name = "tableCell8";
			this.tableCell8.Text = TS.Translate("Name");
			this.tableCell8.Weight = 0.37371639505172116D;
			// 
			// tableRow3
			// 
			this.tableRow3.Cells.AddRange(new XRTableCell[] { this.tableCell13, this.tableCell14, this.tableCell16, this.tableCell15 });
			this.tableRow3.Name = "tableRow3";
			this.tableRow3.Weight = 1D;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
			this.pictureBox1.LocationFloat = new PointFloat(0F, 10.00001F);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.SizeF = new SizeF(110.4167F, 27.16666F);
			// 
			// tableCell5
			// 
			this.tableCell5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Code") });
			this.tableCell5.Name = "tableCell5";
			this.tableCell5.Text = TS.Translate("tableCell5");
			this.tableCell5.Weight = 0.11682965733393419D;
			// 
			// tableCell16
			// 
			this.tableCell16.Font = new DXFont("Arial Narrow", 11F, DXFontStyle.Bold);
			this.tableCell16.Name = "tableCell16";
			this.tableCell16.StylePriority.UseFont = false;
			this.tableCell16.Text = TS.Translate("Client Code:");
			this.tableCell16.Weight = 0.8019638061523443D;
			// 
			// detailBand1
			// 
			this.detailBand1.Controls.AddRange(new XRControl[] { this.table1 });
			this.detailBand1.Font = new DXFont("Arial Narrow", 9.75F);
			this.detailBand1.HeightF = 25F;
			this.detailBand1.Name = "detailBand1";
			this.detailBand1.StylePriority.UseFont = false;
			// 
			// table1
			// 
			this.table1.LocationFloat = new PointFloat(0F, 0F);
			this.table1.Name = "table1";
			this.table1.Rows.AddRange(new XRTableRow[] { this.tableRow1 });
			this.table1.SizeF = new SizeF(627F, 25F);
			// 
			// bottomMarginBand1
			// 
			this.bottomMarginBand1.Controls.AddRange(new XRControl[] { this.pageInfo1, this.pictureBox2, this.pictureBox1 });
			this.bottomMarginBand1.HeightF = 75.70833F;
			this.bottomMarginBand1.Name = "bottomMarginBand1";
			// 
			// lblHeading
			// 
			this.lblHeading.Font = new DXFont("Arial", 11.25F, DXFontStyle.Bold);
			this.lblHeading.LocationFloat = new PointFloat(0F, 57.00001F);
			this.lblHeading.Name = "label1";
			this.lblHeading.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.lblHeading.SizeF = new SizeF(627F, 23F);
			this.lblHeading.StylePriority.UseFont = false;
			this.lblHeading.StylePriority.UseTextAlignment = false;
			this.lblHeading.Text = TS.Translate("DorteVio Integriti-CS Alarm Communications Report");
			this.lblHeading.TextAlignment = TextAlignment.TopCenter;
			// 
			// tableRow2
			// 
			this.tableRow2.Cells.AddRange(new XRTableCell[] { this.tableCell4, this.tableCell8, this.tableCell9, this.tableCell10, this.tableCell11, this.tableCell12 });
			this.tableRow2.Name = "tableRow2";
			this.tableRow2.Weight = 11.5D;
			// 
			// table2
			// 
			this.table2.Font = new DXFont("Arial Narrow", 9.75F, DXFontStyle.Bold);
			this.table2.LocationFloat = new PointFloat(0F, 32.70836F);
			this.table2.Name = "table2";
			this.table2.Rows.AddRange(new XRTableRow[] { this.tableRow2 });
			this.table2.SizeF = new SizeF(627F, 23.33333F);
			this.table2.StylePriority.UseFont = false;
			// 
			// tableRow1
			// 
			this.tableRow1.Cells.AddRange(new XRTableCell[] { this.tableCell2, this.tableCell1, this.tableCell3, this.tableCell5, this.tableCell6, this.tableCell7 });
			this.tableRow1.Name = "tableRow1";
			this.tableRow1.Weight = 11.5D;
			// 
			// tableCell13
			// 
			this.tableCell13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Area.Address") });
			this.tableCell13.Font = new DXFont("Arial Narrow", 11F, DXFontStyle.Bold);
			this.tableCell13.Name = "tableCell13";
			this.tableCell13.StylePriority.UseFont = false;
			this.tableCell13.Text = TS.Translate("tableCell13");
			this.tableCell13.Weight = 0.6979165649414063D;
			// 
			// tableCell3
			// 
			this.tableCell3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ProcessGroup.Name") });
			this.tableCell3.Name = "tableCell3";
			this.tableCell3.Text = TS.Translate("tableCell3");
			this.tableCell3.Weight = 0.244809361674917D;
			// 
			// tableCell1
			// 
			this.tableCell1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Input.Name") });
			this.tableCell1.Name = "tableCell1";
			this.tableCell1.Text = TS.Translate("tableCell1");
			this.tableCell1.Weight = 0.37371639505172116D;
			// 
			// tableCell11
			// 
			this.tableCell11.Name = "tableCell11";
			this.tableCell11.Text = TS.Translate("Group");
			this.tableCell11.Weight = 0.11682965345256471D;
			// 
			// tableCell6
			// 
			this.tableCell6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Group") });
			this.tableCell6.Name = "tableCell6";
			this.tableCell6.Text = TS.Translate("tableCell6");
			this.tableCell6.Weight = 0.11682965345256471D;
			// 
			// table3
			// 
			this.table3.BackColor = Color.FromArgb(199, 11, 70);
			this.table3.Font = new DXFont("Arial Narrow", 11F);
			this.table3.ForeColor = Color.White;
			this.table3.LocationFloat = new PointFloat(0F, 0F);
			this.table3.Name = "table3";
			this.table3.Rows.AddRange(new XRTableRow[] { this.tableRow3 });
			this.table3.SizeF = new SizeF(627F, 25F);
			this.table3.StylePriority.UseBackColor = false;
			this.table3.StylePriority.UseFont = false;
			this.table3.StylePriority.UseForeColor = false;
			// 
			// tableCell2
			// 
			this.tableCell2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Input.Address") });
			this.tableCell2.Name = "tableCell2";
			this.tableCell2.Text = TS.Translate("tableCell2");
			this.tableCell2.Weight = 0.18452911723559423D;
			// 
			// bindingSource1
			// 
			this.bindingSource1.DataSource = typeof(IXLAVO.Integriti.DbObjects.Reports.CIDCommissioningReportResult);
			// 
			// AlarmCommunicationsReport
			// 
			this.Bands.AddRange(new Band[] { this.topMarginBand1, this.detailBand1, this.bottomMarginBand1, this.GroupHeader1 });
			this.DataSource = this.bindingSource1;
			this.Margins = new DXMargins(100, 100, 80, 76);
			this.PageHeight = 1169;
			this.PageWidth = 827;
			this.PaperKind = DXPaperKind.A4;
			this.Version = "12.2";
			((ISupportInitialize)this.table1).EndInit();
			((ISupportInitialize)this.table2).EndInit();
			((ISupportInitialize)this.table3).EndInit();
			((ISupportInitialize)this.bindingSource1).EndInit();
			((ISupportInitialize)this).EndInit();
		}

	}
}
