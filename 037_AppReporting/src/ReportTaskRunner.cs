/*
 * Runs a scheduled report task from start to finish. Run loads the ReportDefinition, creates a
 * runner through ReportFactory, subscribes to its progress events and starts it. Each progress
 * event's collection is split into extra global parameters and data rows, and both are accumulated
 * across events. The completing event builds a DevExpress XtraReport from them, exports it
 * (optionally as encrypted CSV or a password-protected AES zip), optionally prints it and records
 * a review entry. doneEvent is set on completion whatever the status, and WaitForCompletion blocks
 * on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Integriti.Reports;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Reporting
{
    /// <summary>
    /// This class is used to generate and export a report to disk or email.
    /// </summary>
    public sealed class ReportTaskRunner
    {
        /// <summary>
        /// The Report Action containing the parameters required to generate the report
        /// </summary>
        private readonly ExecuteReportTaskAction m_Action;

        private ReportDefinition m_ReportDefinition;
        private ReportRunnerBase m_ReportBase;
        private DevExpress.XtraReports.UI.XtraReport m_Report;
        /// <summary>
        /// NumLines receives the data item count, and Path receives the output file. Path stays
        /// null when neither SaveToDisk nor SendAsEmail is set.
        /// </summary>
        public Scheduling.FileScanResult result;
        /// <summary>
        /// Holds every non-parameter item from every progress event, untyped and in arrival order.
        /// It becomes the report's data source.
        /// </summary>
        private readonly ArrayList m_ReportResults = new ArrayList();
        /// <summary>
        /// Parameters emitted by the runner while it runs. They are appended after the definition's
        /// own global parameters when the data source is attached.
        /// </summary>
        private readonly List<ReportGlobalParameter> m_AdditionalGlobalParameters = new List<ReportGlobalParameter>();

        /// <summary>
        /// Event used to wait for completion
        /// </summary>
        public readonly AutoResetEvent doneEvent = new AutoResetEvent(false);

        public ReportTaskRunner(ExecuteReportTaskAction action)
        {
            m_Action = action;
            result = new Scheduling.FileScanResult();
            ReportHelper.RegisterDevExpressTrustedTypes();
        }

        internal void Run()
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // The session is disposed right after loading, and the definition object is used
                // from then on without it.
                m_ReportDefinition = session.GetObject<ReportDefinition>(m_Action.ReportToRunId);
            }

            // Instantiate the report based off the definition
            m_ReportBase = ReportFactory.CreateReportRunner(m_ReportDefinition);

            // Assign an operator if one has been specified otherwise it uses default
            if (m_Action.OperatorToRunAs != null)
                m_ReportBase.OperatorToRunAs = m_Action.OperatorToRunAs;

            // When our progress event is fired. Store the report results and when we get the final progress event build a report
            m_ReportBase.ReportProgress += OnResultsReady;

            // Run our report
            m_ReportBase.RunReport();
        }


        /// <summary>
        /// Only ICollection user states are harvested. Any other user state adds nothing, but
        /// IsCompleted is still checked. The finally block disposes the enumerator the way foreach
        /// would.
        /// </summary>
        private void OnResultsReady(object sender, ReportProgressEventArgs args)
        {
            // Store our report lines
            if (args.UserState is ICollection)
            {
                IEnumerator enumerator = ((ICollection) args.UserState).GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        var obj = enumerator.Current;
                        if (obj is ReportGlobalParameter)
                        {
                            m_AdditionalGlobalParameters.Add((ReportGlobalParameter) obj);
                            continue;
                        }
                        m_ReportResults.Add(obj);
                    }
                }
                finally
                {
                    (enumerator as IDisposable)?.Dispose();
                }
            }
            if (args.IsCompleted)
                CreateReport(args.Status);
        }

        /// <summary>
        /// Only a Success status builds, exports and prints the report. Any other status goes
        /// straight to doneEvent.Set, so waiters wake with no output and result.Path still null.
        /// </summary>
        private void CreateReport(ProgressEventArgs.ProgressStatus status)
        {
            // Create an XtraReport
            if (status == ProgressEventArgs.ProgressStatus.Success)
            {
                m_Report = XtraReportHelper.CreateReport(m_ReportDefinition);
                XtraReportHelper.AttachDatasource(
                    m_Report, m_ReportResults, m_ReportDefinition.GetGlobalParameters().Concat(m_AdditionalGlobalParameters));

                // Create the document (using the report document so that pages will already be rendered)
                m_Report.CreateDocument();
                
                // Counts data items only, because ReportGlobalParameter items were routed to the
                // other list.
                result.NumLines = m_ReportResults.Count;
                ExportReport();
                PrintReport();
                // The review text names the operator when one was supplied. In that message the
                // operator name is {0} and the report name is {1}.
                if (m_Action.OperatorToRunAs != null)
                    ServerApplication.Current.DbManager.CurrentProvider.TrackReview(new IXLAVO.Integriti.DbObjects.Review(DateTimeOffset.Now, null,
                        ReviewBase.Transitions.PerformAction, ReviewBase.Levels.Event,
                        TS.TranslateFS("Report {1} was exported with user {0} permissions.", m_Action.OperatorToRunAs.Name, m_ReportDefinition?.Name), null));
                else
                    ServerApplication.Current.DbManager.CurrentProvider.TrackReview(new IXLAVO.Integriti.DbObjects.Review(DateTimeOffset.Now, null,
                        ReviewBase.Transitions.PerformAction, ReviewBase.Levels.Event,
                        TS.TranslateFS("Report {0} was exported with Service permissions.", m_ReportDefinition?.Name), null));
            }
            doneEvent.Set();
        }

        private void PrintReport()
        {
            if (!m_Action.Print)
                return;

            using (var pt = new DevExpress.XtraReports.UI.ReportPrintTool(m_Report, false))
            {
                // Runs only when m_Action.Print is true, and sends the rendered document to the
                // printer named in the action.
                pt.Print(m_Action.PrinterName);
            }
        }

        private void ExportReport()
        {
            // Create export options
            var exportOptions = new DevExpress.XtraPrinting.ExportOptions();
            try
            {
                // The XML options are written as UTF-8 into memory, flushed so the writer's buffer
                // reaches the stream, then rewound to position 0 so RestoreFromStream reads from
                // the start. If anything throws, the default ExportOptions created above are used.
                using (var ms = new MemoryStream())
                {
                    var sw = new StreamWriter(ms, Encoding.UTF8);
                    sw.Write(m_Action.XmlExportOptions);
                    sw.Flush();
                    ms.Position = 0;
                    exportOptions.RestoreFromStream(ms);
                }
            }
            catch (Exception)
            {
            }


            // Build our export filename
            var extension = m_Action.ExportFormat != ReportExportOptions.ReportExportTypes.Image
                                ? m_Action.ExportFormat.ToString().ToLower()
                                : exportOptions.Image.Format.ToString().ToLower();
            // SaveToDisk takes priority and uses SaveDirectory as the full output path. For email,
            // a timestamped name in the temp folder is built from a 12-hour clock, ending in .zip
            // when zipping and otherwise in the format's extension.
            if (m_Action.SaveToDisk)
                result.Path = m_Action.SaveDirectory;
            else if (m_Action.SendAsEmail)
                result.Path = Path.Combine(Path.GetTempPath(), $"{DateTime.Now:dd-M-yyyy_hh-mm-ss}.{(m_Action.ExportToEncryptedZip ? "zip" : extension)}");

            // With no output path nothing is exported, but CreateReport still calls PrintReport
            // afterwards.
            if(result.Path == null)
                return;

            // If we're exporting to a zip file, create a temporary file name that will be zipped
            var outputPath = result.Path;
            // When zipping, the report is first exported to a temp file named from result.Path's
            // base name. Example: result.Path "report.zip" with Pdf gives "report.csv.pdf", which
            // also becomes the zip entry name.
            var exportPath = m_Action.ExportToEncryptedZip ? Path.Combine(Path.GetTempPath(),Path.GetFileNameWithoutExtension(result.Path) +  ".csv." + extension) : result.Path;
            
            // Export the report
            switch (m_Action.ExportFormat)
            {
                case ReportExportOptions.ReportExportTypes.Csv:
                    m_Report.ExportToCsv(exportPath, exportOptions.Csv);
                    break;
                case ReportExportOptions.ReportExportTypes.Html:
                    m_Report.ExportToHtml(exportPath, exportOptions.Html);
                    break;
                case ReportExportOptions.ReportExportTypes.Image:
                    m_Report.ExportToImage(exportPath, exportOptions.Image);
                    break;
                case ReportExportOptions.ReportExportTypes.Mht:
                    m_Report.ExportToMht(exportPath, exportOptions.Mht);
                    break;
                case ReportExportOptions.ReportExportTypes.Pdf:
                    m_Report.ExportToPdf(exportPath, exportOptions.Pdf);
                    break;
                case ReportExportOptions.ReportExportTypes.Rtf:
                    m_Report.ExportToRtf(exportPath, exportOptions.Rtf);
                    break;
                case ReportExportOptions.ReportExportTypes.Text:
                    m_Report.ExportToText(exportPath, exportOptions.Text);
                    break;
                case ReportExportOptions.ReportExportTypes.Xls:
                    m_Report.ExportToXls(exportPath, exportOptions.Xls);
                    break;
                case ReportExportOptions.ReportExportTypes.Xlsx:
                    m_Report.ExportToXlsx(exportPath, exportOptions.Xlsx);
                    break;
                case ReportExportOptions.ReportExportTypes.CsvEncrypt:
                    // The plain CSV goes to a temp file and is then encrypted, with compression
                    // and m_Action.Password, into exportPath. The finally block removes the temp
                    // file even if encryption throws.
                    var tempFile = Path.GetTempFileName();
                    m_Report.ExportToCsv(tempFile, exportOptions.Csv);

                    try
                    {
                        var crypto = new EasyCrypto(new Guid("00000000-0000-0000-0000-000000000000")) {Compress = true};
                        using (var inputStream = File.OpenRead(tempFile))
                        using (var outputStream = File.Open(exportPath, FileMode.Create, FileAccess.Write))
                        {
                            crypto.EncryptStream(inputStream, outputStream, m_Action.Password, null);
                        }
                    }
                    finally
                    {
                        File.Delete(tempFile);
                    }
                    break;
            }

            // If we have selected to export encrypted zip, zip the exported file
            if (m_Action.ExportToEncryptedZip)
            {   
                try
                {
                    // The zip is written to outputPath, the original result.Path. Level 9 is the
                    // strongest compression, and AESKeySize 256 makes the entry AES-encrypted with
                    // the action's password.
                    using (ZipOutputStream stream = new ZipOutputStream(File.Create(outputPath)))
                    {
                        byte[] buffer = new byte[4096];
                        stream.SetLevel(9);
                        stream.Password = m_Action.Password;
                        ZipEntry entry = new ZipEntry(Path.GetFileName(exportPath))
                        {
                            AESKeySize = 256
                        };
                        
                        stream.PutNextEntry(entry);
                        using (FileStream reader = File.OpenRead(exportPath))
                        {
                            int readBytes;
                            do
                            {
                                // The loop copies in 4096-byte chunks. The final read returns 0,
                                // writes nothing and ends the loop.
                                readBytes = reader.Read(buffer, 0, buffer.Length);
                                stream.Write(buffer, 0, readBytes);
                            }
                            while (readBytes > 0);
                        }
                        stream.Finish();
                        stream.Close();
                    }
                }
                finally
                {
                    // Delete the exported file once zip has been created
                    File.Delete(exportPath);
                }
               
            }
        }


        /// <summary>
        /// Blocks for up to timeout milliseconds until CreateReport sets doneEvent. AutoResetEvent
        /// resets itself after releasing one waiter.
        /// </summary>
        internal void WaitForCompletion(int timeout)
        {
            // Wait untill report is completed
            var completed = doneEvent.WaitOne(timeout);
        }
    }
}
