/*
 * Loads protocol dump data from a folder into a grid through a CaptureSession whose Frames list is
 * bound to the grid via frameBindingSource. The constructors set a default folder and create the
 * session. LoadFrames then opens the folder with a start-time cutoff and exclusion list taken from
 * the radio buttons and the checked list. RefreshFrames, driven by refreshTimer, rebinds the grid
 * when the session reports a new log file and re-arms itself only while auto-refresh is ticked.
 * Reading runs on the UI thread, so the session's progress event pumps messages, which is how a
 * Cancel click reaches OnStartClick during a read.
 */
#pragma warning disable
namespace App
{
    using System;
    using System.IO;
    using System.Drawing;
    using System.Windows;
    using IXLAVO.RPC;
    using System.Diagnostics;
    using System.ComponentModel;
    using IXLAVO.Integriti.Client;
    using IXLAVO.Integriti.Common;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using System.Windows.Forms;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraBars;
    using DevExpress.XtraRichEdit;
    using Microsoft.Win32;
    using ProtocolDumpViewer;

    public sealed partial class MainForm : Form
    {
        private CaptureSession captureSession;
        private RegistryKey registryKey;
        private string lastFilePath;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar mainBar;
        private DevExpress.XtraBars.BarDockControl barDockTop;
        private DevExpress.XtraBars.BarDockControl barDockBottom;
        private DevExpress.XtraBars.BarDockControl barDockLeft;
        private DevExpress.XtraBars.BarDockControl barDockRight;
        private DevExpress.XtraBars.BarSubItem fileMenu;
        private DevExpress.XtraBars.BarButtonItem openButtonItem;
        private DevExpress.XtraBars.BarButtonItem saveButtonItem;
        private DevExpress.XtraBars.BarButtonItem exportButtonItem;
        private DevExpress.XtraBars.BarButtonItem printButtonItem;
        private DevExpress.XtraBars.BarButtonItem clearButtonItem;
        private DevExpress.XtraBars.BarButtonItem exitButtonItem;
        private DevExpress.XtraBars.BarButtonItem aboutButtonItem;
        private DevExpress.XtraBars.BarSubItem viewMenu;
        private DevExpress.XtraBars.BarButtonItem wrapButtonItem;
        private System.Windows.Forms.BindingSource frameBindingSource;
        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Timer refreshTimer;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label countLabel;
        private System.Windows.Forms.Label intervalLabel;
        private System.Windows.Forms.NumericUpDown hoursUpDown;
        private System.Windows.Forms.NumericUpDown rangeUpDown;
        private System.Windows.Forms.TextBox columnListTextBox;
        private System.Windows.Forms.Label pathLabel;
        private System.Windows.Forms.RadioButton lastHoursRadio;
        private System.Windows.Forms.RadioButton lastRangeRadio;
        private System.Windows.Forms.RadioButton allRadio;
        private System.Windows.Forms.CheckBox autoRefreshCheck;
        private System.Windows.Forms.FolderBrowserDialog folderDialog;
        private System.Windows.Forms.Button browseButton;
        private DevExpress.XtraGrid.GridControl framesGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn timeColumn;
        private DevExpress.XtraGrid.Columns.GridColumn directionColumn;
        private DevExpress.XtraGrid.Columns.GridColumn lengthColumn;
        private DevExpress.XtraGrid.Columns.GridColumn dataColumn;
        private DevExpress.XtraGrid.Columns.GridColumn sequenceColumn;
        private DevExpress.XtraGrid.Columns.GridColumn channelColumn;
        private DevExpress.XtraGrid.Columns.GridColumn typeColumn;
        private DevExpress.XtraGrid.Columns.GridColumn sourceColumn;
        private DevExpress.XtraGrid.Columns.GridColumn targetColumn;
        private DevExpress.XtraGrid.Columns.GridColumn statusColumn;
        private DevExpress.XtraGrid.Columns.GridColumn commentColumn;
        private System.Windows.Forms.Button selectAllButton;
        private System.Windows.Forms.CheckedListBox columnCheckList;
        private System.Windows.Forms.Timer filterTimer;
        private System.Windows.Forms.TextBox filterTextBox;
        private System.Windows.Forms.SplitContainer mainSplitter;
        private DevExpress.XtraGrid.Columns.GridColumn detailColumn;
        private System.Windows.Forms.FlowLayoutPanel buttonPanel;
        private System.Windows.Forms.Button firstToggleButton;
        private System.Windows.Forms.Button exportButton;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.Button copyButton;
        private System.Windows.Forms.Button fifthToggleButton;
        private System.Windows.Forms.Label detailLabel;
        private System.Windows.Forms.TextBox detailTextBox;
        private DevExpress.XtraRichEdit.RichEditControl editor;
        private System.Windows.Forms.Button hexButton;
        private System.Windows.Forms.Label searchLabel;
        private DevExpress.XtraGrid.Columns.GridColumn searchColumn;
        private DevExpress.XtraGrid.Columns.GridColumn indexColumn;
        private DevExpress.XtraGrid.Columns.GridColumn offsetColumn;
        private DevExpress.XtraGrid.Columns.GridColumn crcColumn;
        private DevExpress.XtraGrid.Columns.GridColumn flagsColumn;
        private DevExpress.XtraGrid.Columns.GridColumn versionColumn;
        private DevExpress.XtraGrid.Columns.GridColumn lengthHeaderColumn;
        private DevExpress.XtraGrid.Columns.GridColumn hashColumn;
        private System.Windows.Forms.Button resetButton;
        private DevExpress.XtraGrid.Columns.GridColumn selectionColumn;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button refreshButton;
        /// <summary>
        /// RefreshFrames and LoadFrames lock on this object; a Monitor lock is reentrant for the
        /// same thread, so calls nested through DoEvents on the UI thread are not blocked by it.
        /// </summary>
        private object selectedItem = new object();

        public MainForm()
        {
            InitializeComponent();
            // Registers the highlighter as the editor's syntax highlight service so the rich edit
            // control calls it when coloring text.
            editor.AddService(typeof(DevExpress.XtraRichEdit.Services.ISyntaxHighlightService), new KeywordHighlighter(editor));
            string logFilePath = System.IO.Path.Combine(System.Windows.Forms.Application.LocalUserAppDataPath, "Log.txt");
            // The second argument is relative, so Path.Combine appends it, and its leading ".."
            // cancels the Log.txt segment when the path is resolved, leaving a folder beside it
            // under the user's local app data.
            logFilePath = System.IO.Path.Combine(logFilePath, "..\\ProtocolDumper\\cca110c32610484472d69bf6930bfc620\\cfa0329e3720f42e8b90be1dafd309614\\c397adc872b6baa46f61f57ac4e8a3898");
            columnListTextBox.Text = logFilePath;
            // The folder dialog opens on the same default folder the text box shows.
            folderDialog.SelectedPath = columnListTextBox.Text;
            // Must run before LoadFrames or RefreshFrames, which both use captureSession.
            InitializeCaptureSession();
        }

        /// <summary>
        /// Opens on the dump file or folder given on the command line and reads it once shown.
        /// </summary>
        public MainForm(string path) : this()
        {
            // Runs after the default constructor, so the command-line path replaces the default
            // folder.
            columnListTextBox.Text = path;
            // Loading is deferred until the form is on screen, so the progress bar and status
            // label are visible while the read runs.
            Shown += (sender, e) => LoadFrames();
        }

        private void InitializeCaptureSession()
        {
            captureSession = new CaptureSession();
            captureSession.NewLine += OnCaptureProgress;
            // The grid sees the session's own Frames collection, so clearing or resetting
            // frameBindingSource acts on that list.
            frameBindingSource.DataSource = captureSession.Frames;
        }

        /// <summary>
        /// Handles the session's NewLine event while a read is in progress and reports how far it
        /// has got.
        /// </summary>
        private void OnCaptureProgress(object sender, RangeEventArgs e)
        {
            progressBar.Maximum = 1000;
            // Progress is scaled to 0 to 1000 from Length over Start; for example Length 250 and
            // Start 1000 give 250, a quarter of the bar.
            progressBar.Value = (int)(1000.0 * ((double)e.Length / (double)e.Start));

            if (e.Text.Length > 0)
            {
                statusLabel.Text = e.Text;
                // Refresh repaints the label at once, since the UI thread is busy reading.
                statusLabel.Refresh();
            }
            // Pumps pending messages so the window stays responsive and a click on applyButton,
            // then labelled "Cancel", is handled by OnStartClick mid-read.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Called by the timer tick and when auto-refresh is switched on.
        /// </summary>
        private void RefreshFrames()
        {
            try
            {
                lock (selectedItem)
                {
                    // Stopping first keeps ticks from queuing while this refresh runs; the timer
                    // is started again only at the end.
                    refreshTimer.Stop();
                    var sw = System.Diagnostics.Stopwatch.GetTimestamp();
                    if (captureSession.StartingNewLogFile())
                    {
                        // The false argument tells the binding that only the list contents
                        // changed, not its schema.
                        frameBindingSource.ResetBindings(false);
                    }
                    statusLabel.Text = $"Reading {captureSession.CurrentFilePath} to {captureSession.LastFile}...";
                    // The next interval is the elapsed Stopwatch ticks divided by 5, clamped to
                    // 800 to 5000; 10000 ticks give 2000, 1000 ticks give 200 and thus 800, and
                    // 100000 ticks give 20000 and thus 5000.
                    long msToProcess = (Stopwatch.GetTimestamp() - sw) / 5;
                    if (msToProcess < 800)
                    {
                        msToProcess = 800;
                    }
                    if (msToProcess > 5000)
                    {
                        msToProcess = 5000;
                    }
                    refreshTimer.Interval = (int)msToProcess;
                    // With auto-refresh unticked the timer stays stopped, so polling ends after
                    // this pass.
                    if (autoRefreshCheck.Checked)
                    {
                        refreshTimer.Start();
                    }

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reloads the grid from the folder named in the text box, replacing any frames already
        /// shown.
        /// </summary>
        private void LoadFrames()
        {
            lock (selectedItem)
            {
                refreshTimer.Stop();
                progressBar.Visible = true;
                // While Open runs, the button reads "Cancel" and is enabled, so OnStartClick
                // treats a click as a cancel request rather than a reload.
                applyButton.Text = "Cancel";
                applyButton.Enabled = true;
                captureSession.StartNewSource();
                frameBindingSource.Clear();
                captureSession.ExcludeFilter.Clear();
                var lst = columnCheckList.CheckedItems;
                foreach (var item in lst)
                {
                    var itemstring = item.ToString();
                    // Each checked item's text must contain a space; only the text before the
                    // first space is excluded, so "ABC def" adds "ABC".
                    captureSession.ExcludeFilter.Add(itemstring.Substring(0, itemstring.IndexOf(' ')));
                }
                // The selection column is shown as the first column only when two or more items
                // are checked.
                if (columnCheckList.CheckedItems.Count > 1)
                {
                    selectionColumn.Visible = true;
                    selectionColumn.VisibleIndex = 0;
                }
                if (lastRangeRadio.Checked)
                {
                    // The cast truncates, so a value of 2.5 days counts as 2; the cutoff is that
                    // many days before now in UTC.
                    captureSession.StartUtc = DateTime.UtcNow - TimeSpan.FromDays((int)rangeUpDown.Value);
                }
                else if (lastHoursRadio.Checked)
                {
                    captureSession.StartUtc = DateTime.UtcNow - TimeSpan.FromHours((int)hoursUpDown.Value);

                }
                else
                {
                    // The default DateTime, which is DateTime.MinValue, is used as the cutoff when
                    // reading everything.
                    captureSession.StartUtc = default(DateTime);
                }
                // Reads synchronously on the UI thread; progress and cancellation arrive through
                // OnCaptureProgress.
                captureSession.Open(columnListTextBox.Text);
                statusLabel.Text = $"Reading {captureSession.CurrentFilePath} to {captureSession.LastFile}...";
                // After the read the button is disabled until a source radio button changes, and
                // its label is no longer "Cancel", so the next click reloads.
                applyButton.Enabled = false;
                applyButton.Text = "Cancelling...";
                frameBindingSource.ResetBindings(false);
                progressBar.Visible = false;
                // The timer is started regardless of auto-refresh, so one RefreshFrames pass
                // always follows a load; that pass restarts the timer only if auto-refresh is
                // ticked.
                refreshTimer.Start();
            }

        }

        private void OnStartClick(object sender, EventArgs e)
        {
            // The label is "Cancel" only while LoadFrames is inside its read, so this branch runs
            // from a click pumped by DoEvents.
            if (applyButton.Text == "Cancel")
            {
                captureSession.Reset();
                // Unticking auto-refresh keeps the next RefreshFrames pass from re-arming the
                // timer after the cancel.
                autoRefreshCheck.Checked = false;
                return;
            }
            LoadFrames();
        }

        private void OnRefreshTick(object sender, EventArgs e)
        {
            RefreshFrames();
        }

        private void OnLoad(object sender, EventArgs e)
        {
        }

        private void OnBrowseClick(object sender, EventArgs e)
        {
            // Unticked first so that any pending refresh pass does not restart the timer while a
            // new folder is chosen.
            autoRefreshCheck.Checked = false;
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                columnListTextBox.Text = folderDialog.SelectedPath;
                // Nothing is reloaded if the dialog is cancelled.
                LoadFrames();
            }
        }

        /// <summary>
        /// CheckedChanged fires for both the radio button being cleared and the one being set, so
        /// the Checked test picks out the newly chosen one.
        /// </summary>
        private void OnSourceRadioChanged(object sender, EventArgs e)
        {
            // Re-enables the button that LoadFrames disabled, so a changed time range can be
            // applied.
            applyButton.Enabled = true;
            if (sender == allRadio)
            {
                if (allRadio.Checked)
                {
                    // Choosing to read everything turns off auto-refresh.
                    autoRefreshCheck.Checked = false;
                }
            }

        }

        private void OnAutoRefreshChanged(object sender, EventArgs e)
        {
            // Unticking does nothing here; RefreshFrames sees the cleared box and leaves the timer
            // stopped.
            if (!autoRefreshCheck.Checked)
            {
                return;
            }
            // Ticking refreshes at once, and that pass starts the timer because the box is now
            // ticked.
            RefreshFrames();
        }

        private void OnFramesRowStyle(object sender, RowStyleEventArgs e)
        {
            // Negative row handles do not refer to data rows, so there is no packet to color.
            if (e.RowHandle < 0)
            {
                return;
            }
            // Only rows holding a WellevioPacket are colored; any other row keeps the default
            // appearance.
            var pd = gridView.GetRow(e.RowHandle) as WellevioPacket;
            if (pd == null)
            {
                return;
            }
            // Received packets are shown dark orange and sent packets dark red; any other
            // direction keeps the default color.
            switch (pd.Direction)
            {
                case DumpDirection.Rx:
                    e.Appearance.ForeColor = Color.DarkOrange;
                    break;
                case DumpDirection.Tx:
                    e.Appearance.ForeColor = Color.DarkRed;
                    break;
            }
        }

        private void OnFramesRowCellClick(object sender, RowCellClickEventArgs e)
        {
        }
    }
}
