/*
 * Runs a report through a remote report object and collects the records it streams back. It then
 * binds them to a local report layout and shows the result in a ribbon print preview. RunReport
 * subscribes to progress events. OnReportProgress buffers global parameters and result records
 * under syncRoot, resolving references for non-modification reports. On completion,
 * HandleReportCompleted switches to the UI thread, releases the remote object and calls
 * CreateDocument, which binds the buffered data to the layout. PrepareAndRunReport gathers
 * late-bound parameter values, saves a review entry and launches the report.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Control;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraReports.UI;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Integriti.Reports;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.RPC;
using IXLAVO.UI;
using IXLAVO.Util;
using IXLAVO.Util.FastAccessors;

namespace App.Schematics
{
    public partial class ReportForm : RibbonForm
    {
        /// <summary>
        /// Remote report handle; null until created or after release, and cleared only inside
        /// ReleaseRemoteReport under remoteLock.
        /// </summary>
        private IReport remoteReport;
        private ReportDefinition reportDefinition;
        /// <summary>
        /// Local report layout; when passed to the constructor it is reused instead of being built
        /// from the definition.
        /// </summary>
        private XtraReport xtraReport;
        /// <summary>
        /// Accessors for the result type's properties marked ReportEntityParameter, built in
        /// RunReport and applied to every received record by ApplyPersistenceMapping.
        /// </summary>
        private List<IPropertyAccessor> propertyAccessors;
        private IContainer components;
        private PrintRibbonController printRibbonController;
        private PrintControl printControl;
        private RibbonControl ribbonControl;
        private PrintPreviewBarItem OpenFileItem;
        private PrintPreviewBarItem SaveFileItem;
        private PrintPreviewBarItem PrintItem;
        private PrintPreviewBarItem QuickPrintItem;
        private PrintPreviewBarItem PageSetupItem;
        private PrintPreviewBarItem EditPageHeaderFooterItem;
        private PrintPreviewBarItem ScaleItem;
        private PrintPreviewBarItem HandToolItem;
        private PrintPreviewBarItem SelectToolItem;
        private PrintPreviewBarItem MagnifierItem;
        private PrintPreviewBarItem ZoomOutItem;
        private PrintPreviewBarItem ZoomInItem;
        private PrintPreviewBarItem ZoomDropDownItem;
        private PrintPreviewBarItem ZoomToPageWidthItem;
        private PrintPreviewBarItem ZoomToWholePageItem;
        private PrintPreviewBarItem ShowFirstPageItem;
        private PrintPreviewBarItem ShowPreviousPageItem;
        private PrintPreviewBarItem ShowNextPageItem;
        private PrintPreviewBarItem ShowLastPageItem;
        private PrintPreviewBarItem ContinuousScrollItem;
        private PrintPreviewBarItem SinglePageItem;
        private PrintPreviewBarItem FacingPagesItem;
        private PrintPreviewBarItem ContinuousFacingPagesItem;
        private PrintPreviewBarItem ShowWatermarkEditorItem;
        private PrintPreviewBarItem ExportDocumentItem;
        private PrintPreviewBarItem SendEmailItem;
        private PrintPreviewBarItem FindTextItem;
        private PrintPreviewBarItem DocumentMapItem;
        private PrintPreviewBarItem ParametersItem;
        private PrintPreviewBarItem EditingFieldsItem;
        private PrintPreviewBarItem ShowDocumentMapItem;
        private PrintPreviewBarItem ShowParametersItem;
        private PrintPreviewBarItem SaveToPdfItem;
        private PrintPreviewBarItem SaveToImageItem;
        private PrintPreviewBarItem SaveToExcelItem;
        private PrintPreviewBarItem SaveToWordItem;
        private PrintPreviewBarItem SaveToHtmlItem;
        private PrintPreviewBarItem SaveToTextItem;
        private PrintPreviewBarItem SaveToCsvItem;
        private PrintPreviewBarItem SaveToMhtItem;
        private PrintPreviewBarItem SaveToRtfItem;
        private PrintPreviewBarItem SaveToPptItem;
        private PrintPreviewBarItem MultiplePagesItem;
        private PrintPreviewBarItem BackgroundColorItem;
        private PrintPreviewBarItem ShowTextEditorItem;
        private PrintPreviewBarItem PageBorderItem;
        private PrintPreviewBarItem CustomizeRibbonItem;
        private PrintPreviewStaticItem PageInfoStaticItem;
        private BarStaticItem StatusTextItem;
        private ProgressBarEditItem ReportProgressBarItem;
        private RepositoryItemProgressBar ProgressBarRepository;
        private PrintPreviewBarItem CancelReportItem;
        private BarButtonItem CloseItem;
        private PrintPreviewStaticItem PageCountStaticItem;
        private ZoomTrackBarEditItem ZoomTrackBarItem;
        private RepositoryItemZoomTrackBar ZoomTrackBarRepository;
        private PrintPreviewRibbonPage PrintPreviewPage;
        private PrintPreviewRibbonPageGroup PrintGroup;
        private PrintPreviewRibbonPageGroup NavigationGroup;
        private PrintPreviewRibbonPageGroup ZoomGroup;
        private PrintPreviewRibbonPageGroup ViewGroup;
        private PrintPreviewRibbonPageGroup ExportGroup;
        private PrintPreviewRibbonPageGroup EditGroup;
        private PrintPreviewRibbonPageGroup ToolsGroup;
        private RibbonStatusBar StatusBar;
        private ctlProgress m_progress;
        /// <summary>
        /// Persistence context over the session's default context, used to resolve references
        /// inside received records.
        /// </summary>
        private global::Singletons.RemotePersistenceContext persistenceMapper = new global::Singletons.RemotePersistenceContext(ClientContext.ClientSession.Services.DefaultPersistenceContext);
        /// <summary>
        /// Records received so far, written by the progress callback and read by CreateDocument, so
        /// every access takes syncRoot.
        /// </summary>
        private ArrayList progressObjects = new ArrayList();
        private object syncRoot = new object();
        /// <summary>
        /// Parameters sent back by the server with the results; CreateDocument appends them after
        /// the definition's own global parameters.
        /// </summary>
        private List<ReportGlobalParameter> globalParameters = new List<ReportGlobalParameter>();
        /// <summary>
        /// Runs from report start to the end of printing; documentStopwatch covers only document
        /// creation, and their difference is logged as execution time.
        /// </summary>
        private Stopwatch reportStopwatch = new Stopwatch();
        private Stopwatch documentStopwatch = new Stopwatch();

        /// <summary>
        /// Serializes ReleaseRemoteReport, which is called both when the report completes and when
        /// the form closes.
        /// </summary>
        private object remoteLock = new object();

        public ReportForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The optional layout and remote report let a caller supply prebuilt objects; any left
        /// null are created later in RunReport or CreateDocument.
        /// </summary>
        public ReportForm(ReportDefinition reportDef, XtraReport report = null, IReport reportObj = null)
            : this()
        {
            this.reportDefinition = reportDef;
            this.xtraReport = report;
            this.remoteReport = reportObj;
        }

        private void RunReport(object sender, EventArgs e)
        {
            try
            {
                var reportType = ReportHelper.GetResultType(this.reportDefinition.Configuration);

                // Only properties carrying ReportEntityParameter get per-record reference
                // resolution; other properties are left as received.
                this.propertyAccessors = reportType.GetProperties().Where(x => x.IsDefined(typeof(ReportEntityParameter), false)).Select(x => PropertyAccessorFactory.Instance.Create(x)).ToList();

                // A remote report given to the constructor is used as is; otherwise one is created
                // from the definition.
                if (this.remoteReport == null)
                    this.remoteReport = ClientContext.ClientSession.Services.ReportingServices.CreateReport(this.reportDefinition);

                // Timing and the progress subscription start before RunReport, so the total
                // includes server execution and no early progress event is missed.
                this.reportStopwatch.Start();
                this.remoteReport.ReportProgress += this.OnReportProgress;
                this.remoteReport.RunReport();
            }
            catch (Exception ex)
            {
                // Any failure in setup or starting the run shows the message and closes the form.
                MessageBox.Show(TS.TranslateFS("Unable to display report:\r\n{0}", ex.Message), TS.Translate("Error Displaying Report"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();

                // The error is shown and the form closed, then logged rather than rethrown, since
                // this runs from a UI event handler.
                Log.WriteException(LogLevel.ERROR, ex, "Error displaying report");
            }
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            this.ReleaseRemoteReport();
        }

        private void OnReportProgress(object sender, ReportProgressEventArgs e)
        {
            this.m_progress.UpdateFrom(e);

            // UserState may carry a batch of records; any other state only updates the progress
            // control.
            var resultArr = e.UserState as ICollection;
            if (resultArr != null)
                lock (this.syncRoot)
                    foreach (var rec in resultArr)
                        if (rec is ReportGlobalParameter)
                            this.globalParameters.Add((ReportGlobalParameter)rec);
                        else
                        {
                            // Modification reports skip reference resolution, but their records
                            // are still collected.
                            if (this.reportDefinition.ReportType != ReportTypes.Modification)
                                this.ApplyPersistenceMapping(rec);
                            this.progressObjects.Add(rec);
                        }

            // Completion is handled after the batch in the same event is stored, so the final
            // records reach the document.
            if (e.IsCompleted)
                this.HandleReportCompleted(e);
        }

        private void HandleReportCompleted(ReportProgressEventArgs e)
        {
            // Progress events can arrive off the UI thread; the call is re-run synchronously on
            // the UI thread before touching controls.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.HandleReportCompleted(e)));
                return;
            }

            this.m_progress.Visible = false;
            // A failed or cancelled status still falls through to build a document from the
            // records received so far.
            if (e.Status != ProgressEventArgs.ProgressStatus.CompletedOK)
                MessageBox.Show(TS.TranslateFS("{0}\n\nSee the Log for details", e.Text), TS.Translate("Report Creation Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);

            // The remote object is released before the document is built, so a later call from
            // OnFormClosed finds the field null and returns.
            this.ReleaseRemoteReport();
            this.CreateDocument();
        }

        private void ReleaseRemoteReport()
        {
            lock (this.remoteLock)
            {
                // The null check makes repeated calls harmless.
                if (this.remoteReport == null)
                    return;

                IXLAVO.RPC.Util.ReleaseRemoteObject(this.remoteReport);
                this.remoteReport = null;
            }
        }

        private void ApplyPersistenceMapping(object obj)
        {
            // A DBObject record is resolved as a whole first. Then each tagged property is read,
            // resolved and written back; with two tagged properties, that is two get/resolve/set
            // rounds per record.
            if (obj is DBObject)
                global::Singletons.RemotePersistenceContext.ResolveReferences(this.persistenceMapper, obj, false);

            foreach (var prop in this.propertyAccessors)
                prop.SetValue(obj, global::Singletons.RemotePersistenceContext.ResolveReferences(this.persistenceMapper, prop.GetValue(obj), false));
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            // Uses the remote report directly to ask the server to stop, then closes the form.
            this.remoteReport.CancelReport();
            this.Close();
        }

        private void CreateDocument()
        {
            try
            {
                // Starts document timing, which OnReportAfterPrint subtracts from the total to get
                // execution time.
                this.documentStopwatch.Start();
                if (this.xtraReport == null)
                {
                    this.xtraReport = XtraReportHelper.CreateReport(this.reportDefinition);
                    // The AfterPrint logging handler is attached only when the layout is created
                    // here, not when one was supplied to the constructor.
                    this.xtraReport.AfterPrint += this.OnReportAfterPrint;
                }

                lock (this.syncRoot)
                {
                    // Definition parameters come first, followed by those received from the
                    // server; both are bound while holding syncRoot alongside the collected
                    // records.
                    var param = this.reportDefinition.GetGlobalParameters().Concat(this.globalParameters);
                    XtraReportHelper.AttachDatasource(this.xtraReport, this.progressObjects, param);
                }

                // The preview is attached to the report's printing system before generation, so
                // pages appear as they are built; passing true builds the pages in the background.
                this.printControl.PrintingSystem = this.xtraReport.PrintingSystem;
                this.xtraReport.CreateDocument(true);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Error creating report");
                MessageBox.Show(TS.TranslateFS("{0}\n\nSee the Log for details", ex.Message), TS.Translate("Report Creation Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnReportAfterPrint(object sender, EventArgs e)
        {
            // Execution time is total minus document time; for example, a 12 s total with 5 s of
            // document creation logs 7 s of execution.
            Log.Write(LogLevel.DEBUG, "Report Generation Completed for '{0}' ({1}). Total Time: {2}, Report Execution: {3}, Document Creation: {4}", this.reportDefinition?.Name, this.reportDefinition?.ReportType, IXLAVO.Util.Misc.formatTimeSpan(this.reportStopwatch.Elapsed), IXLAVO.Util.Misc.formatTimeSpan(this.reportStopwatch.Elapsed - this.documentStopwatch.Elapsed), IXLAVO.Util.Misc.formatTimeSpan(this.documentStopwatch.Elapsed));
            this.reportStopwatch.Stop();
            this.documentStopwatch.Stop();
        }

        /// <summary>
        /// This method creates an operator review event and runs the report specified as well as handling late bound parameters
        /// </summary>
        public static void PrepareAndRunReport(ReportDefinition report)
        {
            // When late-bound parameters exist, the user must confirm the input dialog; cancelling
            // returns before any review is saved or report launched.
            if (report.HasLateBoundParameters())
            {
                var props = report.GetLateBoundParameters();
                var lateBindingForm = new UserParameterInputForm(props);
                if (lateBindingForm.ShowDialog() != DialogResult.OK)
                    return;

                // Each entered value is written into the definition's configuration through its
                // expression, so the run sees the user's choices.
                foreach (var prop in props)
                    prop.PropertyDescriptor.SetValue(report.Configuration, prop.FullExpression, null);
            }

            // Captures the current skin and SVG palette so the launched report uses the same look
            // as the calling UI.
            var launcher = new LookAndFeelState(report, UserLookAndFeel.Default.SkinName, UserLookAndFeel.Default.ActiveSvgPaletteName);
            var notes = TS.TranslateFS("'{0}' ran report {1}", ClientContext.ClientSession.CurrentOperator, report.Name);
            // A review entry naming the operator and report is saved before the report is
            // launched.
            var review = new Review(DateTimeOffset.Now, null, IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.ReportRun, IXLAVO.Integriti.DbObjects.ReviewBase.Levels.User, notes, null);
            ClientContext.ClientSession.Services.UtilityServices.SaveReview(review);
            launcher.Launch();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
    }
}
