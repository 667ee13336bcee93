namespace App.Schematics
{
	using DevExpress.XtraReports.UI;

	/// <summary>
	/// The flat layouts of the commissioning and list contents reports: a heading row of captions and
	/// one detail row per result record, one cell for each field.
	/// </summary>
	internal static class ReportLayouts
	{
		internal static void Build(XtraReport report, string heading, string[] captions, string[] fields)
		{
			var header = new XRTableRow();
			var detail = new XRTableRow();
			for (int i = 0; i < fields.Length; i++)
			{
				header.Cells.Add(new XRTableCell { Text = IXLAVO.Util.TS.Translate(captions[i]) });
				var cell = new XRTableCell();
				cell.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, fields[i]) });
				detail.Cells.Add(cell);
			}
			var headerTable = new XRTable();
			headerTable.Rows.Add(header);
			var detailTable = new XRTable();
			detailTable.Rows.Add(detail);
			var pageHeader = new PageHeaderBand();
			pageHeader.Controls.AddRange(new XRControl[] { new XRLabel { Text = IXLAVO.Util.TS.Translate(heading) }, headerTable });
			var detailBand = new DetailBand();
			detailBand.Controls.Add(detailTable);
			report.Bands.AddRange(new Band[] { pageHeader, detailBand });
			report.DisplayName = IXLAVO.Util.TS.Translate(heading);
		}
	}

	/// <summary>Alarm communications report, every column on one row (for CSV output).</summary>
	public class AlarmCommsReportExtended : XtraReport
	{
		public AlarmCommsReportExtended()
		{
			ReportLayouts.Build(this, "Alarm Communications Report",
				new[] { "Area", "Area Address", "Client Code", "Group", "Point", "Code", "Process Group", "Input", "Input Address" },
				new[] { "Area.Name", "Area.Address", "ClientCode", "Group", "Point", "Code", "ProcessGroup.Name", "Input.Name", "Input.Address" });
		}
	}

	/// <summary>List contents report: each list with one of its entries.</summary>
	public class ListContentsReportBasic : XtraReport
	{
		public ListContentsReportBasic()
		{
			ReportLayouts.Build(this, "List Contents Report", new[] { "List", "Entry" }, new[] { "List.Name", "Entity.Name" });
		}
	}

	/// <summary>List contents report with the entries' addresses (for CSV output).</summary>
	public class ListContentsReportExtended : XtraReport
	{
		public ListContentsReportExtended()
		{
			ReportLayouts.Build(this, "List Contents Report",
				new[] { "List", "List Address", "Entry", "Entry Address" },
				new[] { "List.Name", "List.Address", "Entity.Name", "Entity.Address" });
		}
	}
}
