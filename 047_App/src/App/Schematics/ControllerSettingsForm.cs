/*
 * Holds three UI and report helpers. A nested class of ReportForm opens a report window on its own
 * STA thread with a chosen skin and palette. ControllerSettingsForm builds report settings from
 * its check boxes and asks the session's reporting services for a report. It then follows that
 * report's progress events until completion or cancel, and the shared CurrentReport field tracks
 * the one remote report in flight. The result text can then be saved to a file or printed page by
 * page. ReportDesignerLoader loads a designer assembly by name on first use and hands out
 * designers from the factory it creates.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class ReportForm : RibbonForm
    {
        #region Nested type: LookAndFeelState

        /// <summary>
        /// Keeps what a report window needs so it can open on its own thread, apart from the
        /// caller's message loop.
        /// </summary>
        private class LookAndFeelState
        {
            Thread thread;
            IXLAVO.Integriti.DbObjects.Reports.ReportDefinition reportDefinition;
            string skinName;
            string paletteName;
            public LookAndFeelState(IXLAVO.Integriti.DbObjects.Reports.ReportDefinition report, string skin, string palette)
            {
                reportDefinition = report;
                skinName = skin;
                paletteName = palette;
                // The thread is only created here and does not run until Launch is called.
                thread = new Thread(RunReportWindow);
                // WinForms windows need a single-threaded apartment, so this is set before the
                // thread starts.
                thread.SetApartmentState(ApartmentState.STA);
                // As a background thread, it does not keep the process alive once all foreground
                // threads end.
                thread.IsBackground = true;
            }

            void RunReportWindow()
            {
                try
                {
                    // The skin is registered and applied on this thread before the form is built,
                    // so the form uses it.
                    DevExpress.UserSkins.BonusSkins.Register();
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(skinName, paletteName);

                    // Start the form on a new UI thread
                    Application.Run(new ReportForm(reportDefinition, null, null));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, TS.Translate("Error Executing Report"));
                    IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, "Error Executing Report");
                }
            }

            /// <summary>
            /// Calling this starts the thread, and the window's message loop then runs until its
            /// form closes.
            /// </summary>
            internal void Launch()
            {
                thread.Start();
            }
        }

        #endregion
    }

    public class ControllerSettingsForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Holds the one remote report in flight, or null when none is running.
        /// </summary>
        IXLAVO.Integriti.SharedTypes.RPCInterfaces.IReport currentReport;
        PrintDocument printDocument = new PrintDocument();
        private int controllerID;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.MemoEdit txtData;
        private DevExpress.XtraEditors.CheckEdit chkIncludeUsers;
        private DevExpress.XtraEditors.CheckEdit chkIncludeFalseFlags;
        private DevExpress.XtraEditors.CheckEdit chkIncludeNullOrEmptyItems;
        private DevExpress.XtraEditors.SimpleButton btnGo;
        private IXLAVO.UI.ctlProgress m_progress;
        private DevExpress.XtraEditors.CheckEdit chkIncludeZero;
        private DevExpress.XtraEditors.CheckEdit chkIncludePropertylessEntities;
        private DevExpress.XtraEditors.SimpleButton btnSaveAs;
        private DevExpress.XtraEditors.SimpleButton btnPrint;
        private string PrintString;

        public ControllerSettingsForm()
        {
            InitializeComponent();
            // PrintPage fires once per page, and the handler below decides whether more pages
            // follow.
            printDocument.PrintPage += printDocument_PrintPage;
        }

        private void report_ReportProgress(object sender, ReportProgressEventArgs e)
        {
            // Progress can arrive on a thread other than the UI thread, so the call is sent back
            // to the UI thread before touching controls.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<ReportProgressEventArgs>(report_ReportProgress), sender, e);
                return;
            }
            m_progress.UpdateFrom(e);

            // On completion, the results are shown, Run Report is enabled again and the remote
            // report is released.
            if (e.IsCompleted)
            {
                if (e.ReportResults != null)
                {
                    txtData.Text = e.ReportResults.ToString();
                }
                btnGo.Enabled = true;
                IXLAVO.RPC.Util.ReleaseRemoteObject(CurrentReport);
                CurrentReport = null;
            }
        }

        private IReport CurrentReport
        {
            get { return currentReport; }
            set { currentReport = value; }
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            // Run Report stays disabled until the report completes or is cancelled.
            btnGo.Enabled = false;
            txtData.Text = "";
            HumanReadableReportSettings erv = new HumanReadableReportSettings
            {
                ControllerID = ControllerID,
                IncludeUsers = chkIncludeUsers.Checked,
                IncludeFalseFlags = chkIncludeFalseFlags.Checked,
                IncludeEmptyThings = chkIncludeNullOrEmptyItems.Checked,
                IncludeZeroedProperties = chkIncludeZero.Checked,
                IncludePropertylessEntities = chkIncludePropertylessEntities.Checked
            };
            
            // Any earlier remote report is released before it is replaced, so only one is held at
            // a time.
            if (CurrentReport != null)
                IXLAVO.RPC.Util.ReleaseRemoteObject(CurrentReport);
            
            CurrentReport = ClientContext.ClientSession.Services.ReportingServices.CreateHumanReadablePanelExportReport(erv);

            // The handler is attached before RunReport, so progress raised as the run starts is
            // not lost.
            CurrentReport.ReportProgress += report_ReportProgress;
            CurrentReport.RunReport();

        }

        public int ControllerID
        {
            get { return controllerID; }
            set { controllerID = value; }
        }

        /// <summary>
        /// Releases a report that is still held when the form closes.
        /// </summary>
        private void frmTextReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (CurrentReport != null)
            {
                IXLAVO.RPC.Util.ReleaseRemoteObject(CurrentReport);
                CurrentReport = null;
            }
        }

        /// <summary>
        /// Cancels the running report and returns the form to its idle state, just as completion
        /// does.
        /// </summary>
        private void m_progress_CancelButtonPressed(object sender, EventArgs e)
        {
            CurrentReport.CancelReport();
            IXLAVO.RPC.Util.ReleaseRemoteObject(CurrentReport);
            CurrentReport = null;
            m_progress.Visible = false;
            btnGo.Enabled = true;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            printDocument.DocumentName = TS.Translate("Controller Programming Report");
            // The text is copied here because the page handler trims this copy as it prints,
            // leaving the memo intact.
            this.PrintString = txtData.Text;

            PrintDialog pntDialog = new PrintDialog();
            pntDialog.Document = printDocument;
            if (pntDialog.ShowDialog() == DialogResult.OK)
                printDocument.Print();
        }

        /// <summary>
        /// MeasureString reports how many characters fit inside the margins, and those are cut from
        /// the front of PrintString. For example, with 5000 characters of which 3000 fit, page two
        /// starts with the remaining 2000. HasMorePages stays true until the string is empty.
        /// </summary>
        private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            int charactersOnPage = 0;
            int linesPerPage = 0;
            e.Graphics.MeasureString(PrintString, txtData.Font, e.MarginBounds.Size, StringFormat.GenericTypographic, out charactersOnPage, out linesPerPage);

            //This paints the text on our page
            e.Graphics.DrawString(PrintString, txtData.Font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
            PrintString = PrintString.Substring(charactersOnPage);
            // Checks if there is anymore content to print
            e.HasMorePages = PrintString.Length > 0;
        }

        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            
            SaveFileDialog saveReport = new SaveFileDialog();
            saveReport.FileName = "Panel_Export";
            saveReport.DefaultExt = "*txt";
            saveReport.AddExtension = true;
            saveReport.Filter = @"Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            if (DialogResult.OK != saveReport.ShowDialog())
                return;

            // The whole memo text is written as-is, and an existing file of that name is
            // overwritten.
            using (StreamWriter writer = new StreamWriter(saveReport.FileName))
            {
                writer.Write(txtData.Text);
                writer.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtData = new DevExpress.XtraEditors.MemoEdit();
            this.chkIncludeUsers = new DevExpress.XtraEditors.CheckEdit();
            this.chkIncludeFalseFlags = new DevExpress.XtraEditors.CheckEdit();
            this.chkIncludeNullOrEmptyItems = new DevExpress.XtraEditors.CheckEdit();
            this.btnGo = new DevExpress.XtraEditors.SimpleButton();
            this.chkIncludeZero = new DevExpress.XtraEditors.CheckEdit();
            this.chkIncludePropertylessEntities = new DevExpress.XtraEditors.CheckEdit();
            this.btnSaveAs = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrint = new DevExpress.XtraEditors.SimpleButton();
            this.m_progress = new IXLAVO.UI.ctlProgress();
            ((System.ComponentModel.ISupportInitialize)(this.txtData.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtData
            // 
            this.txtData.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.txtData.Location = new Point(230, 12);
            this.txtData.Name = "txtData";
            this.txtData.Properties.Appearance.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtData.Properties.Appearance.Options.UseFont = true;
            this.txtData.Size = new Size(756, 602);
            this.txtData.TabIndex = 0;
            // 
            // chkIncludeUsers
            // 
            this.chkIncludeUsers.AutoSize = true;
            this.chkIncludeUsers.Location = new Point(12, 50);
            this.chkIncludeUsers.Name = "chkIncludeUsers";
            this.chkIncludeUsers.Size = new Size(91, 17);
            this.chkIncludeUsers.TabIndex = 2;
            this.chkIncludeUsers.Text = TS.Translate("Include Users");
            // 
            // chkIncludeFalseFlags
            // 
            this.chkIncludeFalseFlags.AutoSize = true;
            this.chkIncludeFalseFlags.Location = new Point(12, 73);
            this.chkIncludeFalseFlags.Name = "chkIncludeFalseFlags";
            this.chkIncludeFalseFlags.Size = new Size(176, 17);
            this.chkIncludeFalseFlags.TabIndex = 3;
            this.chkIncludeFalseFlags.Text = TS.Translate("Include Properties set to 'False'");
            // 
            // chkIncludeNullOrEmptyItems
            // 
            this.chkIncludeNullOrEmptyItems.Location = new Point(12, 119);
            this.chkIncludeNullOrEmptyItems.Name = "chkIncludeNullOrEmptyItems";
            this.chkIncludeNullOrEmptyItems.Size = new Size(212, 33);
            this.chkIncludeNullOrEmptyItems.TabIndex = 4;
            this.chkIncludeNullOrEmptyItems.Text = TS.Translate("Include Properties set to 'Nothing' / blank");
            // 
            // btnGo
            // 
            this.btnGo.Location = new Point(12, 10);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new Size(212, 23);
            this.btnGo.TabIndex = 5;
            this.btnGo.Text = TS.Translate("Run Report");
            this.btnGo.Click += new EventHandler(this.btnGo_Click);
            // 
            // chkIncludeZero
            // 
            this.chkIncludeZero.AutoSize = true;
            this.chkIncludeZero.Location = new Point(12, 96);
            this.chkIncludeZero.Name = "chkIncludeZero";
            this.chkIncludeZero.Size = new Size(169, 17);
            this.chkIncludeZero.TabIndex = 8;
            this.chkIncludeZero.Text = TS.Translate("Include Properties set to Zero");
            // 
            // chkIncludePropertylessEntities
            // 
            this.chkIncludePropertylessEntities.Location = new Point(12, 158);
            this.chkIncludePropertylessEntities.Name = "chkIncludePropertylessEntities";
            this.chkIncludePropertylessEntities.Size = new Size(212, 38);
            this.chkIncludePropertylessEntities.TabIndex = 9;
            this.chkIncludePropertylessEntities.Text = TS.Translate("Include Entities with no displayed properties");
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnSaveAs.Location = new Point(12, 591);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new Size(103, 23);
            this.btnSaveAs.TabIndex = 10;
            this.btnSaveAs.Text = TS.Translate("Save As...");
            this.btnSaveAs.Click += new EventHandler(this.btnSaveAs_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnPrint.Location = new Point(121, 591);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new Size(103, 23);
            this.btnPrint.TabIndex = 11;
            this.btnPrint.Text = TS.Translate("Print...");
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            // 
            // m_progress
            // 
            this.m_progress.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.m_progress.CanCancel = true;
            this.m_progress.ButtonsVisible = true;
            this.m_progress.Caption = TS.Translate("Running Report");
            this.m_progress.Description = TS.Translate("Loading ...");
            this.m_progress.Location = new Point(307, 116);
            this.m_progress.Name = "m_progress";
            this.m_progress.Size = new Size(592, 102);
            this.m_progress.TabIndex = 7;
            this.m_progress.Visible = false;
            this.m_progress.CancelButtonPressed += new EventHandler(this.m_progress_CancelButtonPressed);
            // 
            // ControllerSettingsForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(993, 621);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.chkIncludePropertylessEntities);
            this.Controls.Add(this.chkIncludeZero);
            this.Controls.Add(this.m_progress);
            this.Controls.Add(this.btnGo);
            this.Controls.Add(this.chkIncludeNullOrEmptyItems);
            this.Controls.Add(this.chkIncludeFalseFlags);
            this.Controls.Add(this.chkIncludeUsers);
            this.Controls.Add(this.txtData);
            this.Name = "frmTextReport";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Human Readable Programming Summary");
            this.FormClosing += new FormClosingEventHandler(this.frmTextReport_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.txtData.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }

    public static class ReportDesignerLoader
    {
        /// <summary>
        /// Created once, then reused for every later designer.
        /// </summary>
        private static IReportDesignerFactory reportExecutor;

        private static object s_lockObject = new object();

        public static IReportDesigner CreateReportDesigner()
        {
            EnsureReportDesignerExists();
            return reportExecutor.CreateReportDesigner();
        }

        /// <summary>
        /// The lock keeps concurrent first calls to a single assembly load, and later callers find
        /// the factory already set and return.
        /// </summary>
        private static void EnsureReportDesignerExists()
        {
            lock (s_lockObject)
            {
                if (reportExecutor != null) return;

                Assembly designerAssembly = Assembly.Load("IXLAVO.Integriti.Client.ReportDesigner");
                reportExecutor = (IReportDesignerFactory)designerAssembly.CreateInstance("IXLAVO.Integriti.Client.ReportDesigner.ReportDesignerSource");
            }
        }
    }
}
