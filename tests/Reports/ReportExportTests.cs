using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DevExpress.XtraReports.UI;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Integriti.Reports;
using Xunit;

namespace Security.Tests
{
    public class ReportExportTests
    {
        public class DoorRow
        {
            public string Door { get; set; }
            public int Count { get; set; }
        }

        static string Layout()
        {
            var design = new XtraReport();
            var detail = new DetailBand();
            foreach (var (field, x) in new[] { ("Door", 0f), ("Count", 100f) })
            {
                var label = new XRLabel { LocationFloat = new DevExpress.Utils.PointFloat(x, 0) };
                label.DataBindings.Add(new XRBinding("Text", null, field));
                detail.Controls.Add(label);
            }
            design.Bands.Add(detail);
            using (var ms = new MemoryStream()) { design.SaveLayoutToXml(ms); return Encoding.UTF8.GetString(ms.ToArray()); }
        }

        [Fact]
        public void StoredReportExportsItsRowsToCsv()
        {
            var def = new ReportDefinition { Name = "Door use", ReportLayoutXML = Layout() };
            var rows = new List<DoorRow>
            {
                new DoorRow { Door = "Front", Count = 7 },
                new DoorRow { Door = "Loading dock", Count = 12 },
            };
            var report = XtraReportHelper.CreateReport(def);
            XtraReportHelper.AttachDatasource(report, rows, new[] { new ReportGlobalParameter(ReportDefinition.rp_Subject, "Site A", "Subject") });
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            try
            {
                report.ExportToCsv(path);
                var text = File.ReadAllText(path);
                Assert.Contains("Front", text);
                Assert.Contains("7", text);
                Assert.Contains("Loading dock", text);
                Assert.Contains("12", text);
                Assert.Equal("Site A", report.Parameters[ReportDefinition.rp_Subject].Value);
                Assert.StartsWith("Door use_", report.DisplayName);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void ParameterStoredInTheLayoutIsUpdatedNotAddedTwice()
        {
            var design = new XtraReport();
            design.Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter { Name = ReportDefinition.rp_Subject, Type = typeof(string), Value = "old", Visible = true });
            string xml;
            using (var ms = new MemoryStream()) { design.SaveLayoutToXml(ms); xml = Encoding.UTF8.GetString(ms.ToArray()); }
            var report = XtraReportHelper.CreateReport(new ReportDefinition { Name = "p", ReportLayoutXML = xml });

            XtraReportHelper.AttachDatasource(report, new List<DoorRow>(), new[] { new ReportGlobalParameter(ReportDefinition.rp_Subject, "Site B", null) { Visible = false } });

            Assert.Equal(1, report.Parameters.Count);
            var p = report.Parameters[ReportDefinition.rp_Subject];
            Assert.Equal("Site B", p.Value);
            Assert.False(p.Visible);
            // An empty data source is not attached.
            Assert.Null(report.DataSource);
        }
    }
}
