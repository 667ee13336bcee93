/*
 * Runs a saved report definition and exports the result to a file in the temp folder, telling
 * listeners about progress through ReportGenerated. Start creates a runner whose progress events
 * carry both data rows and global parameters; the handler sorts them into two buffers and reports
 * step 1 of 3. When the runner reports Completed, the export runs on a background task: it builds
 * a DevExpress report over the buffered rows (step 2), then writes it in the requested format
 * while page progress is reported (step 3). One shared result object is updated and raised at
 * every stage, including errors.
 */
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Integriti.Reports;
using static IXLAVO.Integriti.SharedTypes.DTO.ReportExportOptions;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Integriti.WebInterface.Controllers;
using IXLAVO.Util;
using ActionCommands;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static IXLAVO.Integriti.WebInterface.Controllers.WIReportController;

namespace App.Reporting
{
    /// <summary>
    /// Each instance serves one GenerateReportRequest; Start can be called again and resets the
    /// buffers, token source and runner before running.
    /// </summary>
    public sealed class ReportExportJob : IReportGenerator
    {
        private GenerateReportRequest _request;
        private GenerateReportResult _result;
        private ReportDefinition _definition;
        private ReportRunnerBase _reportRunner;
        private DevExpress.XtraReports.UI.XtraReport _xtraReport;
        /// <summary>
        /// Row objects gathered from runner progress, later bound as the report's data source.
        /// </summary>
        private ArrayList _reportData = new ArrayList();
        /// <summary>
        /// Parameters that arrived mixed in with the rows; they are added after the definition's
        /// own parameters at export time.
        /// </summary>
        private List<ReportGlobalParameter> _globalParameters = new List<ReportGlobalParameter>();

        public event EventHandler<GenerateReportResult> ReportGenerated;
        /// <summary>
        /// Replaced on every Start; its token is read when the export is launched, not when Start
        /// runs.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public ReportExportJob(GenerateReportRequest request)
        {
            _request = request;
            _definition = request.ReportDefinition;
            _result = new GenerateReportResult();
            _cancellationTokenSource = new CancellationTokenSource();
            // Called in the constructor, so it has already run before Start or any report
            // building.
            ReportHelper.RegisterDevExpressTrustedTypes();
        }
        public void Start()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            _reportData = new ArrayList();
            _globalParameters = new List<ReportGlobalParameter>();
            // A new runner is created per Start, and the handler is attached to that runner only.
            _reportRunner = ReportFactory.CreateReportRunner(_definition);
            if (_request.OperatorToRunAs != null)
            {
                _reportRunner.OperatorToRunAs = _request.OperatorToRunAs;
            }
            _reportRunner.ReportProgress += _reportRunner_ReportProgress;
            _reportRunner.RunReport();
        }

        /// <summary>
        /// Safe to call before Start: the runner is still null then, and the token source already
        /// exists from the constructor.
        /// </summary>
        public void Cancel()
        {
            _reportRunner?.CancelReport();
            _cancellationTokenSource?.Cancel();
        }

        private void _reportRunner_ReportProgress(object sender, ReportProgressEventArgs e)
        {
            // Only a collection payload adds anything; each item is routed by type, so one update
            // can hold both rows and parameters.
            if (e.UserState is ICollection myList)
            {
                foreach (var item in myList)
                {
                    if (item is ReportGlobalParameter)
                    {
                        _globalParameters.Add((ReportGlobalParameter)item);
                    }
                    else
                    {
                        _reportData.Add(item);
                    }
                }
            }

            _result.CurrentProgress = e.Current;
            _result.TotalProgress = e.Total;
            _result.Message = e.Text;
            // All runner updates count as step 1 of 3; ExportReportAsync moves to step 2 and the
            // page handler to step 3.
            _result.CurrentStep = 1;
            _result.TotalStep = 3;

            switch (e.Status)
            {
                case ProgressEventArgs.ProgressStatus.Started:
                    break;
                // Failed and Cancelled are handled the same way: the message becomes the exception
                // text, which is null when no exception was supplied.
                case ProgressEventArgs.ProgressStatus.Failed:
                case ProgressEventArgs.ProgressStatus.Cancelled:
                    _result.HasError = true;
                    _result.Message = e.Exception?.Message;
                    break;
                case ProgressEventArgs.ProgressStatus.InProgress:
                    break;
                case ProgressEventArgs.ProgressStatus.Completed:
                    break;
            }

            ReportGenerated?.Invoke(this, _result);

            // Listeners get the final runner update before the export is launched;
            // RunReportCompleted does nothing unless the status is Completed.
            if (e.IsCompleted)
            {
                RunReportCompleted(e.Status);
            }
        }

        private void RunReportCompleted(ProgressEventArgs.ProgressStatus status)
        {
            // The token is read before the task starts, so a later Start that swaps in a new
            // source does not affect this export; Cancel on the same run cancels both the runner
            // and this export.
            var reportCancelToken = _cancellationTokenSource.Token;
            if (status == ProgressEventArgs.ProgressStatus.Completed)
            {
                // Export runs on a thread-pool task so the progress handler returns at once; the
                // task is not awaited, so errors reach listeners only through ReportGenerated.
                var task = Task.Run(async () => {
                    try
                    {
                        await ExportReportAsync(reportCancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    catch (Exception e)
                    {
                        _result.HasError = true;
                        _result.Message = e.Message;
                        ReportGenerated?.Invoke(this, _result);
                    }
                }, reportCancelToken);
            }
        }

        /// <summary>
        /// Progress counters restart at zero here because CurrentProgress now tracks the printing
        /// system rather than the runner.
        /// </summary>
        private async Task ExportReportAsync(CancellationToken reportCancelToken)
        {
            _result.Message = "Building Report";
            _result.CurrentProgress = 0;
            _result.CurrentStep = 2;
            ReportGenerated?.Invoke(this, _result);

            _xtraReport = XtraReportHelper.CreateReport(_definition);
            // Parameters from the definition come first, followed by those collected during the
            // run.
            IEnumerable<ReportGlobalParameter> allGlobalParameters = _definition.GetGlobalParameters().Concat(_globalParameters);
            XtraReportHelper.AttachDatasource(_xtraReport, _reportData, allGlobalParameters);

            var options = new DevExpress.XtraPrinting.ExportOptions();
            // Images are embedded inside HTML output so it is a single file; all other formats
            // keep their default options.
            options.Html.EmbedImagesInHTML = true;

            // Attached to the report built just above, so each export listens only to its own
            // printing system.
            _xtraReport.PrintingSystem.ProgressReflector.PositionChanged += ProgressReflector_PositionChanged;
            // The document must exist before any export call; if the token is cancelled, the
            // exception thrown here is swallowed by the task in RunReportCompleted.
            await _xtraReport.CreateDocumentAsync(reportCancelToken);

            // The timestamp format avoids colons, and characters that cannot appear in a file name
            // are then removed, e.g. a name of "A/B" becomes "AB".
            string exportedFileNameNoExtension = _definition.Name + " Report Run Made On " + DateTime.Now.ToString("yyyy-MM-dd HHmmss");
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                exportedFileNameNoExtension = exportedFileNameNoExtension.Replace(c.ToString(), "");
            }
            _result.ExportedFileName = exportedFileNameNoExtension;

            if(_request.ExportType == ReportExportTypes.Image)
            {
                //Image export uses the actual image format as the file extension
                _result.ExportedFileName = string.Format("{0}.{1}", exportedFileNameNoExtension, options.Image.Format);
            }
            else
            {
                // The extension is the enum member's name as declared, e.g. Pdf gives "….Pdf".
                _result.ExportedFileName = string.Format("{0}.{1}", exportedFileNameNoExtension, Enum.GetName(typeof(ReportExportTypes), _request.ExportType));
            }
            
            // GetTempPath returns a path ending in a directory separator, so plain concatenation
            // forms the full path.
            var path = Path.GetTempPath() + _result.ExportedFileName;
            switch (_request.ExportType)
            {
                case ReportExportTypes.Csv:
                    await _xtraReport.ExportToCsvAsync(path, options.Csv, reportCancelToken);
                    break;
                case ReportExportTypes.Html:
                    await _xtraReport.ExportToHtmlAsync(path, options.Html, reportCancelToken);
                    break;
                case ReportExportTypes.Image:
                    await _xtraReport.ExportToImageAsync(path, options.Image, reportCancelToken);
                    break;
                case ReportExportTypes.Mht:
                    await _xtraReport.ExportToMhtAsync(path, options.Mht, reportCancelToken);
                    break;
                case ReportExportTypes.Pdf:
                    await _xtraReport.ExportToPdfAsync(path, options.Pdf, reportCancelToken);
                    break;
                case ReportExportTypes.Rtf:
                    await _xtraReport.ExportToRtfAsync(path, options.Rtf, reportCancelToken);
                    break;
                case ReportExportTypes.Text:
                    await _xtraReport.ExportToTextAsync(path, options.Text, reportCancelToken);
                    break;
                case ReportExportTypes.Xls:
                    await _xtraReport.ExportToXlsAsync(path, options.Xls, reportCancelToken);
                    break;
                case ReportExportTypes.Xlsx:
                    await _xtraReport.ExportToXlsxAsync(path, options.Xlsx, reportCancelToken);
                    break;
                // An unlisted export type writes no file but still falls through to the success
                // message below.
                default:
                    break;
            }

            // Completed is set only after the export has finished writing the file.
            _result.Message = "Report Successfully Completed";
            _result.Completed = true;
            ReportGenerated?.Invoke(this, _result);
        }

        /// <summary>
        /// Fires both while pages are being built and while they are being exported; IsCreating
        /// tells the two phases apart.
        /// </summary>
        private void ProgressReflector_PositionChanged(object sender, EventArgs e)
        {
            DevExpress.XtraPrinting.ProgressReflector reporter = (DevExpress.XtraPrinting.ProgressReflector)sender;
            int pageCount = _xtraReport.PrintingSystem.PageCount;

            if (_xtraReport.PrintingSystem.Document.IsCreating)
                _result.Message = TS.TranslateFS("{0} pages built", pageCount);
            else
            {
                _result.CurrentStep = 3;
                // Treats Position as a percentage of pages, e.g. 40 pages at Position 25 gives
                // floor(40 / 100 × 25) = 10, shown as "Exported 10 of 40 Pages".
                int currentPage = (int)Math.Floor(pageCount / 100.0D * reporter.Position);
                _result.Message = TS.TranslateFS("Exported {0} of {1} Pages", currentPage, pageCount);
            }

            // In both phases CurrentProgress holds the reflector position, not a page number.
            _result.CurrentProgress = reporter.Position;
            ReportGenerated?.Invoke(this, _result);
        }
    }
}
