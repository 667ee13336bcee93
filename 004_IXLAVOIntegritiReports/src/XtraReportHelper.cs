using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using IXLAVO.Integriti.DbObjects.Reports;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace IXLAVO.Integriti.Reports
{
    public static class XtraReportHelper
    {

        /// <summary>
        /// Create a new xtraReport object from a report definition object
        /// </summary>
        public static XtraReport CreateReport(ReportDefinition reportDefinition)
        {
           
            // Registration happens before the layout is loaded, since the layout XML can name
            // types to be created.
            ReportHelper.RegisterDevExpressTrustedTypes();


            var xtraReport = new XtraReport();
            // A blank layout yields an empty report instead of a load failure.
            if (!string.IsNullOrWhiteSpace(reportDefinition.ReportLayoutXML))
            {
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(reportDefinition.ReportLayoutXML)))
                    xtraReport.LoadLayoutFromXml(stream, false);
            }

            //strip illegal chars from filename
            var tempDisplayNname = reportDefinition.Name + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
            // Invalid characters are removed rather than replaced, so a name made only of them
            // leaves just "_yyyyMMdd_HHmmss".
            foreach (char x in Path.GetInvalidFileNameChars())
                tempDisplayNname = tempDisplayNname.Replace(x.ToString(), "");

            xtraReport.DisplayName = tempDisplayNname;


            return xtraReport;

        }



        /// <summary>
        /// attach data source to report
        /// </summary>
        public static void AttachDatasource(XtraReport xtraReport, ICollection dataSoruce, System.Collections.Generic.IEnumerable<ReportGlobalParameter> parameters)
        {
            // Parameters are set before the data source, so a parameter missing from the layout is
            // added rather than skipped.
            foreach (var parameter in parameters)
                UpdateOrCreateParameter(xtraReport.Parameters, parameter);
            // An empty collection leaves any DataSource set by the loaded layout untouched. The
            // element type comes from the first item only, so mixed item types all share that
            // type.
            if (dataSoruce.Count > 0)
                xtraReport.DataSource = new ReportsTypedList(dataSoruce.Cast<object>().First().GetType(), dataSoruce);
        }


        /// <summary>
        /// updates or adds a new parameter to the reports parameters
        /// </summary>
        public static void UpdateOrCreateParameter(this ParameterCollection parameters, ReportGlobalParameter rgp) 
        {
            //find the parameter by name
            var param = parameters.OfType<Parameter>().FirstOrDefault(x => x.Name == rgp.Name);

            //if not found add a new one
            if (param == null)
            {
                param = new Parameter { Name = rgp.Name };
                parameters.Add(param);
            }

            //update the parameter properties
            if (rgp.Description != null)
                param.Description = rgp.Description;
            // Type is taken from the runtime value, so a null Value throws here; the parameter is
            // already added to the collection by then.
            param.Type = rgp.Value.GetType();
            param.Value = rgp.Value;
            param.Visible = rgp.Visible;
        }
    }
}
