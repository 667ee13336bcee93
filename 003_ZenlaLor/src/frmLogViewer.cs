/*
 * Loads log records from a folder into a grouped grid through LogDataSource, filtered by checked
 * severities, message text and a time range, and can keep polling the folder for new records. The
 * constructor parses command-line options and picks the folder, then the Shown event runs the
 * first full load in RestartLog. While Live is checked, a timer calls UpdateLog for incremental
 * updates, with an interval scaled to how long the last update took. The Apply button reads
 * "Cancel" while a load runs and cancels it if pressed. The form also zips matching log files with
 * a site-information text for export, deletes log files, and removes its temporary zip-extraction
 * folder on dispose.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Ionic.Zip;
using Microsoft.VisualBasic.Devices;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;

namespace ZenlaLor
{

    public partial class frmLogViewer : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Key in the settings XML that holds the folder last picked in the browse dialog.
        /// </summary>
        const string cLastUsedLogFolderSettingName = @"Last used log folder path";
        /// <summary>
        /// Used when the command line, saved setting and registry give no path, and when reading
        /// the registry throws.
        /// </summary>
        const string cDefaultLogFolderPath = @"c:\IR_Log";

        /// <summary>
        /// Owns the record list; logRecordBindingSource points at m_ds.LogRecords, so the grid only
        /// shows changes after ResetBindings.
        /// </summary>
        readonly LogDataSource m_ds;
        /// <summary>
        /// Set only when a .zip is passed on the command line; OnDispose deletes this folder and
        /// its contents.
        /// </summary>
        string _tmpLogDirectory;

        public frmLogViewer()
        {
            // PopulateCommandLineArgs must run before the hideFilePath check and GetLogFolderPath,
            // since both read m_commandLineArgs.
            InitializeComponent();

            // Every LogLevel goes into the severity list, pre-checked when it sorts at or below
            // Warning; RestartLog later passes each check state to m_ds.
            foreach (LogLevel level in Enum.GetValues(typeof(LogLevel)))
                cboSeverityFilter.Properties.Items.Add(level, level <= LogLevel.Warning);

            PopulateCommandLineArgs();

            // Only a value that parses to a nonzero integer hides the folder row and Clear Logs
            // button: "/hideFilePath=1" hides them, while a bare "/hideFilePath" stores an empty
            // value that fails int.TryParse and hides nothing.
            if(m_commandLineArgs.TryGetValue("hideFilePath", out var hideFilePathValue) && int.TryParse(hideFilePathValue, out var hideFilePath) && hideFilePath != 0)
            {
                layoutItemLogFolder.Visibility = layoutItemClearLogs.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;              
            }

            var settingslogFolder = GetLogFolderPath();
            txtLogFolder.Text = settingslogFolder;

            // Sets a grid-side auto-filter on the level column, separate from the severity filter
            // that m_ds applies while loading.
            gridView1.SetAutoFilterValue(colLogLevel, LogLevel.Warning, AutoFilterCondition.LessOrEqual);

            // m_ds is created after the folder text is set; the TextChanged handler raised by that
            // only touches btnApply, so it does not need m_ds.
            m_ds = new LogDataSource();
            m_ds.updateNotification += m_ds_updateNotification;
            logRecordBindingSource.DataSource = m_ds.LogRecords;
        }

        /// <summary>
        /// Both registry fragments are empty here, so GetLogFolderPath concatenates them into the
        /// key path without effect.
        /// </summary>
        private readonly string m_sReg_Suffix = "";
        private readonly string m_sReg_NODE = "";
        /// <summary>
        /// Option name to value; options given without "=value" map to an empty string, and a
        /// repeated option keeps the last value.
        /// </summary>
        private readonly Dictionary<string, string> m_commandLineArgs = new();

        private async void frmLogViewer_Shown(object sender, EventArgs e)
        {
            // DoEvents lets the form paint in its normal state before the first load, which can
            // run for a while.
            WindowState = FormWindowState.Normal;
            Application.DoEvents();

            await RestartLog();
        }

        private static string GetAppSettingsFilePath()
        {
            // CommonApplicationData is machine-wide, so every user of the machine shares the same
            // saved folder.
            var appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            var irAppFolder = Path.Combine(appDataFolder, "DorteVio\\IR_Log_Viewer");
            return Path.Combine(irAppFolder, "ApplicationSettings.xml");
        }

        /// <summary>
        /// Returns null both when the file is missing and when loading throws; callers treat either
        /// as no saved setting.
        /// </summary>
        private static ApplicationSettings? GetAppSettings()
        {
            try
            {
                var strAppSettingsFilePath = GetAppSettingsFilePath();
                if (File.Exists(strAppSettingsFilePath))
                {
                    var appSettings = new ApplicationSettings();
                    appSettings.Load(strAppSettingsFilePath);
                    return appSettings;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Any save exception is swallowed, so the last-used folder is then simply not remembered.
        /// </summary>
        private static void SaveAppSettings(ApplicationSettings settings)
        {
            try
            {
                settings.Save(GetAppSettingsFilePath());
            }
            catch
            {
                // Silently fail
            }
        }

        /// <summary>
        /// Precedence: command-line logDirectory (outer quotes trimmed), then the saved setting,
        /// then the registry value, then cDefaultLogFolderPath.
        /// </summary>
        public string GetLogFolderPath()
        {
            if(m_commandLineArgs.TryGetValue("logDirectory", out var filepath) && !string.IsNullOrEmpty(filepath))
            {
                return ProcessCommandLineLogDirectory(filepath.Trim('"'));
            }

            var lastUsedLogFolderPath = GetLastUsedLogFolderPath();
            if (!string.IsNullOrEmpty(lastUsedLogFolderPath))
                return lastUsedLogFolderPath;

            string? value = null;
            try
            {
                // Registry.GetValue returns the given default when the key exists but the value
                // does not, and null when the key is missing; the ToString on null then throws and
                // the catch returns the default.
                value = Microsoft.Win32.Registry
                    .GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\" + m_sReg_NODE + "DorteVio\\Integriti" + m_sReg_Suffix + @"\LOG", "Log Folder", cDefaultLogFolderPath)
                    .ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return cDefaultLogFolderPath;
            }
            if (!string.IsNullOrEmpty(value))
                return value;

            return cDefaultLogFolderPath;
        }

        /// <summary>
        /// An existing directory is used as is; an existing file ending in lowercase ".zip" is
        /// extracted to temp; any other path is returned unchanged. The extension check is
        /// case-sensitive, so ".ZIP" falls through unchanged.
        /// </summary>
        private string ProcessCommandLineLogDirectory(string logDirectory)
        {
            if(Directory.Exists(logDirectory))
            {
                return logDirectory;
            }

            if (File.Exists(logDirectory) && Path.GetExtension(logDirectory) == ".zip")
            {

                // A new GUID folder per extraction keeps separate runs from colliding.
                _tmpLogDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

                using (var zip1 = Ionic.Zip.ZipFile.Read(logDirectory))
                {
                    // The password is set on the archive before ExtractAll, which uses it for
                    // encrypted entries.
                    zip1.Password = "ZIP_PASSWORD_PLACEHOLDER";
                    zip1.ExtractAll(_tmpLogDirectory);
                }

                // "logs" is the folder btnZipForExport puts entries under, so an archive exported
                // by this form opens straight at its log files; a second known subfolder is
                // checked next, else the extraction root is used.
                if (Directory.Exists(Path.Combine(_tmpLogDirectory, "logs")))
                    return Path.Combine(_tmpLogDirectory, "logs");

                if (Directory.Exists(Path.Combine(_tmpLogDirectory, "webtegriti-app")))
                    return Path.Combine(_tmpLogDirectory, "webtegriti-app");

                return _tmpLogDirectory;
            }

            return logDirectory;
        }

        /// <summary>
        /// Null for a missing or unreadable settings file and for an empty stored value, so
        /// GetLogFolderPath falls through to the registry.
        /// </summary>
        public static string? GetLastUsedLogFolderPath()
        {
            var settings = GetAppSettings();
            if (settings == null)
                return null;

            var value = settings.GetApplicationSetting(cLastUsedLogFolderSettingName);
            if (!string.IsNullOrEmpty(value))
                return value;

            return null;
        }

        private void PopulateCommandLineArgs()
        {
            foreach (var arg in Environment.GetCommandLineArgs())
            {
                // Accepts "--", "-" or "/" prefixes. "--logDirectory=C:\Logs" gives option
                // "logDirectory", value "C:\Logs"; "/hideFilePath" gives an empty value. The value
                // must start with a non-space and runs to the end, so quotes stay and are trimmed
                // later.
                var match = Regex.Match(arg, @"(--|-|/)((?<option>\w+)\s*=\s*(?<value>\S.*)|(?<option>\w+))$");
                if (match.Success)
                {
                    m_commandLineArgs[match.Groups["option"].Value] = match.Groups["value"].Value;
                }
            }
        }

        public static void SaveLastUsedLogFolderPath(string strLastUsedFolderPath)
        {
            // Loads existing settings first so other entries survive the save; starts empty if
            // there are none.
            var settings = GetAppSettings() ?? new ApplicationSettings();
            settings.SetApplicationSetting(cLastUsedLogFolderSettingName, strLastUsedFolderPath);
            SaveAppSettings(settings);
        }

        private async void btnApply_Click(object sender, EventArgs e)
        {
            // RestartLog sets this text while loading; cancelling also unchecks Live so the
            // timer's later ticks do nothing.
            if(btnApply.Text == "Cancel")
            {
                m_ds.CancelUpdate();
                chkLive.Checked = false;
                return;
            }

            await RestartLog();
        }
        private async void txtLogFolder_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // Live is turned off before the dialog opens, so no timed update runs against the old
            // folder meanwhile.
            chkLive.Checked = false;

            using (FolderBrowserDialog folderBrowser = new FolderBrowserDialog())
            {

                folderBrowser.SelectedPath = txtLogFolder.Text;

                if (folderBrowser.ShowDialog() == DialogResult.OK)
                {
                    txtLogFolder.Text = folderBrowser.SelectedPath;
                    await RestartLog();
                    // The path is saved only after the reload finishes.
                    SaveLastUsedLogFolderPath(txtLogFolder.Text);
                }
            }
        }

        /// <summary>
        /// Filter and folder edits only enable Apply; nothing is reloaded until Apply is pressed.
        /// </summary>
        private void ctlTimeRangeSelect1_TimeRangeChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        private void cboSeverityFilter_EditValueChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        private void txtLogFolder_TextChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }
        private void txtMessageFilter_TextChanged(object sender, EventArgs e)
        {
            btnApply.Enabled = true;
        }

        private async void chkLive_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking just returns: UpdateLog and the tick handler then stop restarting the
            // timer. Checking runs an update at once.
            if (!chkLive.Checked)
                return;

            await UpdateLog();
        }

        private async Task RestartLog()
        {
            // Full reload: stop polling, push every filter into m_ds, load the folder, refresh the
            // grid, restart the timer.
            timerUpdateLog.Stop();

            btnZipForExport.Visible = false;
            btnApply.Text = "Cancel";
            btnApply.Enabled = true;

            // Compares m_ds.LogPath with the text box before the new folder is monitored, so the
            // check reflects a folder switch.
            var logDirectoryChanged = m_ds.LogPath != txtLogFolder.Text;

            m_ds.ClearDS();

            logRecordBindingSource.SuspendBinding();

            // Each item's Value is the LogLevel added in the constructor; its check state turns
            // that level on or off in m_ds.
            foreach (CheckedListBoxItem item in cboSeverityFilter.Properties.Items)
                m_ds.SetSeverityFilter((int)item.Value,
                    item.CheckState == CheckState.Checked);

            m_ds.MessageFilter = new text_filter(txtMessageFilter.Text);

            // A "show all" range is DateTime.MinValue to DateTime.MaxValue, matching the test in
            // ShouldIncludeInExport.
            var timeRange = ctlTimeRangeSelect1.GetTimeRange();
            m_ds.StartTime = timeRange.start;
            m_ds.EndTime = timeRange.end;

            await m_ds.StartMonitoring(txtLogFolder.Text);

            // This retry only runs after a folder switch; re-applying a narrow range on the same
            // folder leaves an empty grid as it is.
            if(logDirectoryChanged && m_ds.VisibleRows==0)
            {
                // We want to handle the user having the total wrong time (past or future) set when they are reading logs
                // If there are no logs in the directory. Basically if we read the head-end logs (for example)
                // Then they should maybe be able to see them?
                m_ds.ClearDS();
                ctlTimeRangeSelect1.UpdateTimeRangeType(ReviewTimePeriod.ShowAll);
                m_ds.StartTime = DateTime.MinValue;
                m_ds.EndTime = DateTime.MaxValue; 
                await m_ds.StartMonitoring(txtLogFolder.Text);
            }

            // "###,###,##0" groups digits and prints 0 for zero, e.g. 1234567 shows as "1,234,567"
            // with the current culture's separator.
            lblSummary.Text = $"Visible Messages: {m_ds.VisibleRows:###,###,##0}    Hidden: {m_ds.HiddenRows:###,###,##0}";
            btnApply.Enabled = false;
            btnApply.Text = "Apply";

            // false tells the grid the list contents changed but its columns did not.
            logRecordBindingSource.ResetBindings(false);

            btnZipForExport.Visible = true;

            // Expand first group
            gridView1.SetGroupLevelExpanded(0, true, false);

            // The timer starts even with Live unchecked; timerUpdateLog_Tick checks Live before
            // doing anything.
            timerUpdateLog.Start();
        }

        private async Task UpdateLog()
        {
            timerUpdateLog.Stop();

            var nStart = Environment.TickCount;

            // Rebinds only when m_ds.Update reports a change, so quiet folders don't redraw the
            // grid.
            if (await m_ds.Update())
                logRecordBindingSource.ResetBindings(false);

            lblSummary.Text = $"Visible Messages: {m_ds.VisibleRows:###,###,##0}    Hidden: {m_ds.HiddenRows:###,###,##0}";

            // Next interval is a fifth of the update time, clamped to 800–5000 ms: 10,000 ms gives
            // 2000; 1,000 ms gives 200, raised to 800; 40,000 ms gives 8000, cut to 5000.
            var cost = (Environment.TickCount - nStart) / 5;
            if (cost < 800) cost = 800;
            if (cost > 5000) cost = 5000;

            timerUpdateLog.Interval = (int)cost;
            // Only restarted while Live is checked, so unchecking stops polling after the running
            // update.
            if (chkLive.Checked)
                timerUpdateLog.Start();
        }

        private void m_ds_updateNotification(object sender, updateNotificationEventArgs e)
        {
            // Pumps the message queue on each data-source notification, letting repaints and
            // clicks such as Cancel be handled during a long load.
            Application.DoEvents();
        }

        private async void timerUpdateLog_Tick(object sender, EventArgs e)
        {
            if (!chkLive.Checked)
                return;

            await UpdateLog();
        }

        private void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Negative row handles are group rows with no record behind them.
            if (e.RowHandle < 0) return;
            var view = sender as GridView;
            var rec = view?.GetRow(e.RowHandle) as LogRecord;
            if (rec == null) return;

            // Levels not listed keep the grid's default text color.
            switch (rec.LogLevelCode)
            {
                case (int)LogLevel.Error: e.Appearance.ForeColor = Color.Red; break;
                case (int)LogLevel.Critical: e.Appearance.ForeColor = Color.OrangeRed; break;
                case (int)LogLevel.Warning: e.Appearance.ForeColor = Color.DarkOrange; break;
                case (int)LogLevel.Debug: e.Appearance.ForeColor = Color.Gray; break;
                case (int)LogLevel.Trace: e.Appearance.ForeColor = Color.DarkBlue; break;
                default: break;
            }
        }

        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Moves the time-range control's marker to the focused record's time; does nothing
            // when no record is focused.
            var rec = gridView1.GetFocusedRow() as LogRecord;
            if(rec!=null)
                ctlTimeRangeSelect1.UpdateSelectedEventTime(rec.Time);
        }

        /// <summary>
        /// Reuses the focus handler with null args, which it never reads.
        /// </summary>
        private void gridView1_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e) => gridView1_FocusedRowChanged(sender, null);

        private void txtLogFolder_DragEnter(object sender, DragEventArgs e)
        {
            // Only file-drop data is accepted, shown as a copy.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        private void txtLogFolder_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
                return;
            // Only the first dropped path is used, and it is taken as is; zip extraction happens
            // only for the command-line path.
            var droppedPath = ((string[])e.Data.GetData(DataFormats.FileDrop)).FirstOrDefault();
            txtLogFolder.Text = droppedPath;
            // Goes through the Apply handler, so a drop during a load reads "Cancel" and cancels
            // instead of loading.
            btnApply_Click(null, null);
        }

        private void btnZipForExport_Click(object sender, EventArgs e)
        {
            btnZipForExport.Enabled = false;
            try
            {
                // The name has seconds resolution and is written to the temp folder.
                var outputPath = Path.Combine(
                    Path.GetTempPath(),
                    $"IR_Logs_{DateTime.Now:yyyyMMddHHmmss}.zip");

                // Same "*__*.log" pattern Clear Logs deletes, so only files with a double
                // underscore in the name are exported.
                var logFiles = Directory.GetFiles(txtLogFolder.Text, "*__*.log")
                    .Where(ShouldIncludeInExport).ToList();

                // Get the screen in an updated state before wandering off into the
                // unknown while we're ziping up
                Refresh();

                // Refreshes at most every half second while adding files, keeping the window
                // painted without a refresh per file.
                var nLastWait = DateTime.UtcNow;
                using (var zip = System.IO.Compression.ZipFile.Open(outputPath, ZipArchiveMode.Create))
                {
                    // WriteSiteInfo opens an input box, so no log files are added until the user
                    // answers it.
                    using (var st = new StreamWriter(zip.CreateEntry("SiteInfo.txt").Open()))
                    {
                        WriteSiteInfo(st);
                    }

                    foreach (var file in logFiles)
                    {
                        if ((DateTime.UtcNow - nLastWait).TotalSeconds > 0.5)
                        {
                            // Don't lock the app up!
                            // Keep overcoming that pesky windows message queue!
                            Refresh();
                            nLastWait = DateTime.UtcNow;
                        }

                        // Entries go flat under "logs/", the folder ProcessCommandLineLogDirectory
                        // looks for when this archive is opened.
                        zip.CreateEntryFromFile(file,
                            $@"logs/{Path.GetFileName(file)}");
                    }
                }

                // Open Windows Explorer with the file selected
                Process.Start("explorer.exe", $"/select,\"{outputPath}\"");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message);
            }
            finally
            {
                // Runs on success and on error, so the button is always re-enabled.
                Application.DoEvents();
                btnZipForExport.Enabled = true;
            }
        }

        /// <summary>
        /// With range 09:00–10:00, a file last written at 08:30 or created at 10:30 is left out, as
        /// is an empty file. If reading file info throws, the file is included.
        /// </summary>
        private bool ShouldIncludeInExport(string file)
        {
            // No time range selected, include everything!
            var range = ctlTimeRangeSelect1.GetTimeRange();
            if(range.start == DateTime.MinValue && range.end == DateTime.MaxValue)
                return true;

            try
            {
                FileInfo info = new FileInfo(file);
                if (info.LastWriteTime < range.start)
                    return false;
                if (info.CreationTime > range.end)
                    return false;

                if (info.Length <= 0)
                    return false;
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>
        /// Any exception stops adding lines but whatever was gathered is still written.
        /// </summary>
        private void WriteSiteInfo(StreamWriter s)
        {
            // Write system info

            StringBuilder sb = new StringBuilder();

            try
            {
                var info = new ComputerInfo();

                var customerComment = Microsoft.VisualBasic.Interaction.InputBox("Please briefly describe the issue", "Export Log");
                sb.AppendLine($"Customer Comment: {customerComment}");

                sb.AppendLine($"Computer Name  : {Environment.MachineName}");
                if (info != null)
                {
                    // Bytes divided by 1048576 gives MB: 17179869184 bytes prints as 16,384 MB.
                    sb.AppendLine($"RAM            : {info.TotalPhysicalMemory / 1048576.0:n0} MB");
                    sb.AppendLine($"OS             : {info.OSFullName}  {Environment.OSVersion.ServicePack}  {info.OSVersion}");
                }
                sb.AppendLine($"CPUs           : {Environment.ProcessorCount}");
                sb.AppendLine($"User           : {Environment.UserName}");
                sb.AppendLine($"Domain         : {Environment.UserDomainName}");
                sb.AppendLine($"");
                sb.AppendLine($"Logs From      : {txtLogFolder.Text}");
                sb.AppendLine($"");
                sb.AppendLine($"Msg Filter     : {txtMessageFilter.Text}");
                sb.AppendLine($"");
                sb.AppendLine($"Installed Products:");

                try
                {
                    // Each product subkey gets one line; if the key is missing the exception is
                    // caught and the list stays empty.
                    var key = Registry.LocalMachine.OpenSubKey(@"Software\DorteVio");
                    foreach (var subKeyName in key.GetSubKeyNames())
                    {
                        sb.AppendLine($"   - {subKeyName}  :  {DescribeRegProd(key, subKeyName)}");
                    }
                }
                catch (Exception)
                {
                }


                try
                {
                    // The 32-bit registry view lists subkey names only, with no details.
                    var key = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\DorteVio");
                    foreach (var subKeyName in key.GetSubKeyNames())
                    {
                        sb.AppendLine($"   - wow3264 - {subKeyName}");
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
                // Ignore, we can't do anything about it!
            }

            s.WriteLine(sb.ToString());
        }

        /// <summary>
        /// Joins the licensed version, product key and activation code (the last two formatted by
        /// Helpers.FormatBytesAsProductKey) from the product's Server subkey; gives "" when that
        /// subkey is missing or reading fails.
        /// </summary>
        private object DescribeRegProd(RegistryKey key, string prod)
        {
            try
            {
                var description = "";
                var serverKey = key.OpenSubKey(prod + "\\Server");
                if (serverKey != null)
                {
                    var version = serverKey.GetValue("LicensedVersion");
                    if (version != null)
                        description += $"  Licensed Version: {version.ToString()}";

                    var productKey = serverKey.GetValue("ProductKey") as byte[];
                    if (productKey != null)
                        description += $"  Product Key: {Helpers.FormatBytesAsProductKey(productKey)}";

                    var activationCode = serverKey.GetValue("ActivationCode") as byte[];
                    if (activationCode != null)
                        description += $"  Activation: {Helpers.FormatBytesAsProductKey(activationCode)}";
                }

                return description;
            }
            catch (Exception)
            {

            }

            return "";
        }

        private async void btnClearLogs_Click(object sender, EventArgs e)
        {
            // Only OK proceeds; the prompt names the folder shown in the text box.
            if (MessageBox.Show("Proceeding will permanemtly delete ALL log data from:\n\n" + txtLogFolder.Text,
                "Clear Log", MessageBoxButtons.OKCancel) != DialogResult.OK)
                return;

            // Starts empty so the delete loop does nothing if listing the folder throws; the view
            // is still reloaded.
            string[] logFiles = new string[] { };

            try
            {
                logFiles = Directory.GetFiles(txtLogFolder.Text, "*__*.log");
            }
            catch (Exception)
            {

            }

            foreach (var file in logFiles)
            {
                // Just try to delete them - no panicing!
                try
                {
                    // Each file is tried separately, so one locked file doesn't stop the rest from
                    // being deleted.
                    File.Delete(file);
                }
                catch (Exception)
                {

                }
            }

            await RestartLog();
        }

        private void OnDispose()
        {
            // Deletes the zip-extraction folder recursively; with no extraction the field is null
            // and this is skipped.
            if(!string.IsNullOrWhiteSpace(_tmpLogDirectory) && Directory.Exists(_tmpLogDirectory))
                Directory.Delete(_tmpLogDirectory, true);
        }

        protected override void Dispose(bool disposing)
        {
            // Runs on both the disposing and finalizer paths, before components are released.
            OnDispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
