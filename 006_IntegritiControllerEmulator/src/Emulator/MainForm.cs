/*
 * Provides a Windows Forms editor for an emulator test configuration, stores it as JSON, and
 * starts a separate runner executable that is given that file's path. On load, two small text
 * files beside the assembly supply the remembered config path and runner path; the config is then
 * either read from disk or created through a save dialog. The shared config object moves between
 * disk and controls in fixed steps: LoadConfig replaces it, LoadControlsFromConfig copies it into
 * the controls, and ReadConfigFromControls copies the controls back into it. SaveConfig only
 * writes whatever the object holds, so every save path reads the controls first. Checkbox and
 * combo handlers switch which inputs are visible or enabled, Connect starts the runner process,
 * and Disconnect or closing the form kills it.
 */
namespace Emulator
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using Newtonsoft.Json;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Windows.Forms;
    
    /// <summary>
    /// Summary description for emulator Form.
    /// </summary>
    public sealed class MainForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Single shared configuration object. LoadConfig replaces it outright, so code must not
        /// keep references to an older instance across a load.
        /// </summary>
        private EmulatorConfig          config;
        /// <summary>
        /// Runner process started by Connect. A non-null value whose process has not exited blocks
        /// a second start. Disconnect only sets it back to null when it actually kills a live
        /// process.
        /// </summary>
        private Process                 _runnerProcess;
        /// <summary>
        /// Together with controllerDefaulted, encodes the three sync modes: Off = (defaulted true,
        /// create false), Manual = (false, false), Automatic = (false, true).
        /// ReadConfigFromControls turns the pair back into a SyncModeKind, and this flag takes
        /// priority there.
        /// </summary>
        private bool                    allowCreateEntities = false;
        private bool                    controllerDefaulted = true;
        /// <summary>
        /// Full path of the JSON config used by Connect, close and startup. Only the startup prompt
        /// and the Save button change it; the Load button does not.
        /// </summary>
        private string                  configFilePath;
        private string                  runnerExePath;

        /// <summary>
        /// Plain-text file beside the executing assembly that holds only the last config path, so
        /// the next launch reopens the same file.
        /// </summary>
        private static readonly string ConfigPathFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "configpath.txt");
        /// <summary>
        /// Companion pointer file for the runner executable path. Connect empties it when the
        /// stored path no longer exists.
        /// </summary>
        private static readonly string RunnerPathFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "runnerpath.txt");

        public MainForm()
        {
            config = new EmulatorConfig();
            InitializeComponent();

            // Makes the masked box try to parse its text as an IPAddress during validation, on top
            // of the digit mask.
            IPCtrlSelector.ValidatingType = typeof(System.Net.IPAddress);
        }

        /// <summary>
        /// Startup sequence. Read both pointer files, get a usable config (load it, or prompt and
        /// write a fresh default), then fill the controls and the derived displays.
        /// </summary>
        private void MainForm_Load(object sender, System.EventArgs e)
        {
            // Trim removes trailing newlines or spaces, for example when the file was edited by
            // hand, which would otherwise make File.Exists fail.
            if (File.Exists(ConfigPathFile))
                configFilePath = File.ReadAllText(ConfigPathFile).Trim();

            if (File.Exists(RunnerPathFile))
                runnerExePath = File.ReadAllText(RunnerPathFile).Trim();

            // A missing pointer file, a blank path, and a path to a deleted file all fall through
            // to the prompt.
            if (!string.IsNullOrEmpty(configFilePath) && File.Exists(configFilePath))
            {
                LoadConfig(configFilePath);
            }
            else
            {
                if (PromptForConfigPath() == false)
                {
                    // Without a config path there is nothing to load or save, so cancelling the
                    // first-run dialog ends the application.
                    Application.Exit();
                    return;
                }

                // Writes the default-constructed config to the chosen file straight away, so the
                // next start finds it and takes the LoadConfig branch.
                SaveConfig(configFilePath);
            }

            // Runs after config is settled on either branch. UpdateAccessTotal comes next because
            // it reads the spinners that this call has just filled.
            LoadControlsFromConfig();
            UpdateAccessTotal();
            UpdatePathDisplay();
        }

        /// <summary>
        /// Asks where the config file should live. On OK it updates configFilePath and the pointer
        /// file and returns true; on cancel it returns false and changes nothing.
        /// </summary>
        private bool PromptForConfigPath()
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Title    = "Please select a location and file name to save the test config file";
                sfd.Filter   = "Test configs file (*.config.json)|*.config.json|All Files|*.*";
                // The dialog appends this extension only when the typed name has none, for example
                // "run1" becomes "run1.config.json".
                sfd.DefaultExt = "config.json";
                sfd.FileName = "testconfig.config.json";
                if (sfd.ShowDialog() != DialogResult.OK)
                    return false;
                configFilePath = sfd.FileName;
                // Persisted immediately so the choice survives even if the app closes before any
                // config is written.
                SaveConfigPath();
                return true;
            }
        }

        private void SaveConfigPath()
        {
            File.WriteAllText(ConfigPathFile, configFilePath);
        }

        private void SaveRunnerPath()
        {
            File.WriteAllText(RunnerPathFile, runnerExePath);
        }

        /// <summary>
        /// Lets the user pick the runner. On OK it stores, persists and displays the path and
        /// returns true, which Connect uses to decide whether to carry on. Cancel leaves
        /// runnerExePath as it was.
        /// </summary>
        private bool BrowseForRunner()
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title      = "Please select the IntegritiControllerEmulatorRunner executable";
                ofd.Filter     = "Executable|*.exe|All Files|*.*";
                ofd.DefaultExt = "exe";
                ofd.FileName   = "IntegritiControllerEmulatorRunner.exe";
                if (ofd.ShowDialog() != DialogResult.OK)
                    return false;
                runnerExePath = ofd.FileName;
                SaveRunnerPath();
                UpdatePathDisplay();
                return true;
            }
        }

        private void UpdatePathDisplay()
        {
            // Either path may still be null here (no pointer file yet, or cleared by Connect), so
            // null is shown as an empty box.
            textConfigFilePath.Text = configFilePath ?? string.Empty;
            textRunnerExePath.Text  = runnerExePath ?? string.Empty;
        }

        private void buttonBrowseRunner_Click(object sender, EventArgs e)
        {
            BrowseForRunner();
        }

        /// <summary>
        /// Copies every config value into its control. Setting a control's value can fire its
        /// change handler, so the order of these assignments matters.
        /// </summary>
        private void LoadControlsFromConfig()
        {
            portSelector.Value            = config.Port;
            IPCtrlSelector.Text              = config.IPAddress;
            spinDoorAccesses.Value = config.NumberOfDoorAccess;
            spinInputsPerHour.Value = config.NumberOfInputEvents;
            textCtrlPrefix.Text            = config.SNPrefix;
            spinnerStartSN.Value          = config.SNStartNumber;
            spinnerNumCtrls.Value     = config.NumberOfControllers;
            spinDoors.Value         = config.NumberOfDoors;
            spinInputArea.Value        = config.NumberOfInputs;

            // Maps the two booleans onto the combo index: (Infiniti, IAC) → 3, (Infiniti, not IAC)
            // → 2, (not Infiniti, IAC) → 1, neither → 0. This is the reverse of the mapping in
            // ReadConfigFromControls. If the index actually changes to 1 or 3, the combo handler
            // forces spinDoors to 4, overriding the value loaded just above.
            if (config.IsInifinitiController)
            {
                if (config.IsIACController)
                    comboControllerType.SelectedIndex = 3;
                else
                    comboControllerType.SelectedIndex = 2;
            }
            else
            {
                if (config.IsIACController)
                    comboControllerType.SelectedIndex = 1;
                else
                    comboControllerType.SelectedIndex = 0;
            }

            cbUseSkyTunnel.Checked = config.UseSkytunnel;
            textSkyPath.Text = config.SkytunnelPath;

            // The flags are assigned directly as well, because the combo's SelectedIndexChanged
            // handler does not run when the index is already the target value. A SyncMode outside
            // the three listed leaves both the combo and the flags untouched.
            if (config.SyncMode == EmulatorConfig.SyncModeKind.Off)
            {
                comboSyncMode.SelectedIndex           = 0;
                controllerDefaulted     = true;
                allowCreateEntities     = false;
            }
            else if (config.SyncMode == EmulatorConfig.SyncModeKind.Manual)
            {
                comboSyncMode.SelectedIndex           = 1;
                controllerDefaulted     = false;
                allowCreateEntities     = false;
            }
            else if (config.SyncMode == EmulatorConfig.SyncModeKind.Automatic)
            {
                comboSyncMode.SelectedIndex           = 2;
                controllerDefaulted     = false;
                allowCreateEntities     = true;
            }

            // The order inside each branch matters because each CheckedChanged handler lays out
            // the controls from the other checkbox's state. In Custom, UesIRE is cleared first and
            // then cbCSVSerialNo is set, so the last handler to run leaves the file picker shown
            // and the serial-number fields hidden.
            if (config.ConfigurationType == EmulatorConfig.ConfigurationKind.Standard)
            {
                UesIRE.Checked = false;
                cbCSVSerialNo.Checked = false;
            }
            else if (config.ConfigurationType == EmulatorConfig.ConfigurationKind.Extended)
            {
                cbCSVSerialNo.Checked = false;
                UesIRE.Checked = true;
            }
            else if (config.ConfigurationType == EmulatorConfig.ConfigurationKind.Custom)
            {
                UesIRE.Checked = false;
                cbCSVSerialNo.Checked = true;
            }

            // Repeats the SkyTunnel handler's layout, because setting Checked to its current value
            // fires no event and the panel could otherwise stay out of step.
            if (cbUseSkyTunnel.Checked)
            {
                labelSkyTunnel.Visible      = true;
                textSkyPath.Visible         = true;
                labelServerAddresas.Visible = false;
                IPCtrlSelector.Visible      = false;
            }
            else
            {
                labelSkyTunnel.Visible      = false;
                textSkyPath.Visible         = false;
                labelServerAddresas.Visible = true;
                IPCtrlSelector.Visible      = true;
            }

            // Must come after the checkbox assignments above, because both checkbox handlers clear
            // textFileName when they fire.
            textFileName.Text = config.DataFileName;
            // Null AAI fields in older or partial JSON are shown as empty strings.
            textAAIConnectionString.Text = config.AAI_ConnectionString ?? string.Empty;
            textAAILoggedAttributes.Text = config.AAI_LoggedAttributes ?? string.Empty;
            textAAIIgnoreLevels.Text = config.AAI_IgnoreLogLevelsLessSevereThan ?? string.Empty;
            textAAITelemetries.Text = config.AAI_TelemetriesToLogCSV ?? string.Empty;
        }

        /// <summary>
        /// Starts the runner for the current settings. It refuses to start while one is still
        /// alive, makes sure a runner path is valid, saves the controls to disk, locks the inputs
        /// whose change would clear or re-lay out the data file, and launches the process.
        /// </summary>
        private void connectEMButton_Click(object sender, System.EventArgs e)
        {
            if (_runnerProcess != null && !_runnerProcess.HasExited)
                return;

            // A stale or missing path is wiped both in memory and in the pointer file before
            // asking again. If the user cancels the browse dialog, nothing is started and the
            // inputs stay editable.
            if (string.IsNullOrEmpty(runnerExePath) ||
                !File.Exists(runnerExePath))
            {
                runnerExePath = null;
                File.WriteAllText(RunnerPathFile, string.Empty);
                UpdatePathDisplay();
                MessageBox.Show("The runner executable could not be found.\nPlease select it now.",
                                "Runner Exe Not Found",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                if (!BrowseForRunner())
                    return;
            }

            // Must run before SaveConfig; otherwise the runner would read whatever was last saved
            // rather than what is on screen.
            ReadConfigFromControls();

            SaveConfig(configFilePath);
            UesIRE.Enabled       = false;
            cbCSVSerialNo.Enabled = false;
            connectEMButton.Enabled = false;
            textFileName.Enabled = false;
            buttonOpenFD.Enabled = false;
            cbUseSkyTunnel.Enabled = false;

            // The config path is wrapped in quotes so a path containing spaces reaches the runner
            // as a single argument. With shell execution off, CreateNoWindow keeps a console
            // runner from opening its own window.
            ProcessStartInfo psi = new ProcessStartInfo(
                runnerExePath,
                $"\"{configFilePath}\"")
            {
                UseShellExecute  = false,
                CreateNoWindow   = true
            };

            _runnerProcess = Process.Start(psi);
            progressBar.Position   = 0;
            // The null-conditional guards the case where Process.Start returns null; the label
            // then reads "Running (PID: )".
            progressLabel.Text     = $"Running (PID: {_runnerProcess?.Id})";
        }

        /// <summary>
        /// Unlocks the inputs that Connect disabled and stops the runner if it is alive. It also
        /// runs from FormClosed with null arguments, so it must not use sender or e.
        /// </summary>
        private void disconnectButton_Click(object sender, System.EventArgs e)
        {
            UesIRE.Enabled       = true;
            cbCSVSerialNo.Enabled = true;
            connectEMButton.Enabled = true;
            textFileName.Enabled = true;
            buttonOpenFD.Enabled = true;
            cbUseSkyTunnel.Enabled = true;

            if (_runnerProcess != null && !_runnerProcess.HasExited)
            {
                // The process can exit between the HasExited check and Kill, which then throws;
                // the exception is ignored because the goal is already met.
                try
                {
                    _runnerProcess.Kill();
                }
                catch { }
                _runnerProcess = null;
            }

            progressBar.Position   = 0;
            progressLabel.Text     = "Disconnected";
        }

        /// <summary>
        /// On close, it stops the runner and then saves the on-screen settings back to the current
        /// config file. SaveConfig returns silently if no path was ever chosen.
        /// </summary>
        private void MainForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            disconnectButton_Click(null, null);

            ReadConfigFromControls();
            SaveConfig(configFilePath);
        }

        private void textCtrlPrefix_TextChanged(object sender, System.EventArgs e)
        {
        }

        private void spinInputArea_ValueChanged(object sender, System.EventArgs e)
        {
        }

        private void spinDoorAccesses_ValueChanged(object sender, System.EventArgs e)
        {
            UpdateAccessTotal();
        }

        /// <summary>
        /// Total is accesses per controller times the number of controllers, for example 10
        /// accesses × 2 controllers gives "Total (20/hr).". It is called from both spinners' change
        /// handlers and once at startup.
        /// </summary>
        private void UpdateAccessTotal()
        {
            int accessesPerController = System.Convert.ToInt32(spinDoorAccesses.Value);
            int controllers = System.Convert.ToInt32(spinnerNumCtrls.Value);
            int total = accessesPerController * controllers;
            accessTotal.Text = string.Format("Total ({0}/hr).", total);
        }

        private void spinnerNumCtrls_ValueChanged(object sender, System.EventArgs e)
        {
            UpdateAccessTotal();
        }

        /// <summary>
        /// Toggles the extended (IREntities file) layout. When checked it hides every
        /// per-controller input and the CSV checkbox and shows only the file picker. When unchecked
        /// it restores the shared inputs and then picks between the CSV file picker and the
        /// serial-number inputs according to cbCSVSerialNo. Either way, the previous file name is
        /// cleared because it belonged to the other file type.
        /// </summary>
        private void UesIRE_CheckedChanged(object sender, System.EventArgs e)
        {
            // behaves like checkbox for Use iRE
            textFileName.Text = "";
            if (UesIRE.Checked)
            {
                labelCntrlPrefix.Hide();
                labelCntrlSN.Hide();
                labelNumCntrl.Hide();
                labelNumDoors.Hide();
                labelNumInputs.Hide();
                spinnerNumCtrls.Hide();
                spinDoors.Hide();
                spinInputArea.Hide();
                textCtrlPrefix.Hide();
                spinnerStartSN.Hide();
                comboControllerType.Hide();
                cbCSVSerialNo.Hide();

                labelIREFile.Show();
                buttonOpenFD.Show();
                textFileName.Show();
            }
            else
            {
                cbCSVSerialNo.Show();
                labelNumDoors.Show();
                labelNumInputs.Show();
                spinDoors.Show();
                spinInputArea.Show();
                comboControllerType.Show();

                // Needed because unchecking UesIRE re-shows cbCSVSerialNo with whatever state it
                // already had, and its own handler will not run again to fix the layout.
                if (cbCSVSerialNo.Checked)
                {
                    labelCntrlPrefix.Hide();
                    labelCntrlSN.Hide();
                    labelNumCntrl.Hide();
                    textCtrlPrefix.Hide();
                    spinnerStartSN.Hide();
                    spinnerNumCtrls.Hide();

                    labelIREFile.Show();
                    buttonOpenFD.Show();
                    textFileName.Show();
                }
                else
                {
                    labelIREFile.Hide();
                    buttonOpenFD.Hide();
                    textFileName.Hide();

                    labelCntrlPrefix.Show();
                    labelCntrlSN.Show();
                    labelNumCntrl.Show();

                    textCtrlPrefix.Show();
                    spinnerStartSN.Show();
                    spinnerNumCtrls.Show();
                }
            }
        }

        /// <summary>
        /// Swaps the serial-number range inputs (prefix, start number, count) for the CSV file
        /// picker, or back again. It clears the file name so a path chosen for one mode is not kept
        /// for the other.
        /// </summary>
        private void cbCSVSerialNo_CheckedChanged(object sender, System.EventArgs e)
        {
            // behaves like checkbox for CSV serial number source
            textFileName.Text = "";
            if (cbCSVSerialNo.Checked)
            {
                labelCntrlPrefix.Hide();
                labelCntrlSN.Hide();
                labelNumCntrl.Hide();
                textCtrlPrefix.Hide();
                spinnerStartSN.Hide();
                spinnerNumCtrls.Hide();

                labelIREFile.Show();
                buttonOpenFD.Show();
                textFileName.Show();
            }
            else
            {
                labelIREFile.Hide();
                buttonOpenFD.Hide();
                textFileName.Hide();
                labelCntrlPrefix.Show();
                labelCntrlSN.Show();
                labelNumCntrl.Show();

                textCtrlPrefix.Show();
                spinnerStartSN.Show();
                spinnerNumCtrls.Show();
            }
        }

        /// <summary>
        /// Uses one dialog for both file types by rewriting its extension, filter and title each
        /// time. UesIRE is checked first, matching its priority in ReadConfigFromControls. If
        /// neither box is checked, no dialog opens. Cancelling keeps the current text.
        /// </summary>
        private void buttonOpenFD_Click(object sender, System.EventArgs e)
        {
            if (UesIRE.Checked)
            {
                openFileDialogIRE.DefaultExt = "irentities";
                // Clearing FileName stops a path left over from the other file type from being
                // offered as the default.
                openFileDialogIRE.FileName   = "";
                openFileDialogIRE.Filter     = "IREntities File|*.irentities|all|*.*";
                openFileDialogIRE.Title      = "Select a IREntities file";
                if (openFileDialogIRE.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    textFileName.Text = openFileDialogIRE.FileName;
                }
            }
            else if (cbCSVSerialNo.Checked)
            {
                // CSV serial numbers
                openFileDialogIRE.DefaultExt = "csv";
                openFileDialogIRE.FileName   = "";
                openFileDialogIRE.Filter     = "Comma Separated|*.csv|all|*.*";
                openFileDialogIRE.Title      = "Select a CSV file";
                if (openFileDialogIRE.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    textFileName.Text = openFileDialogIRE.FileName;
                }
            }
        }

        void openFileDialogIRE_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Replaces config from the chosen file and refreshes the controls. configFilePath is not
        /// changed, so Connect and close keep writing to the previous file.
        /// </summary>
        private void butLoad_Click(object sender, System.EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string filePath = openFileDialog1.FileName;
                LoadConfig(filePath);
                LoadControlsFromConfig();
            }
        }

        /// <summary>
        /// Captures the controls before the dialog opens, then on OK makes the chosen file the new
        /// current config: the path is persisted, written and displayed. On cancel, config has
        /// still been refreshed from the controls, but nothing is written.
        /// </summary>
        private void butSave_Click(object sender, System.EventArgs e)
        {
            ReadConfigFromControls();
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                configFilePath = saveFileDialog1.FileName;
                SaveConfigPath();
                SaveConfig(configFilePath);
                UpdatePathDisplay();
            }
        }

        /// <summary>
        /// Serializes config to filePath with Newtonsoft defaults, replacing any existing file. A
        /// null or empty path is a silent no-op, which covers closing the form before any path was
        /// chosen.
        /// </summary>
        private void SaveConfig(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return;
            var serializer = new JsonSerializer();

            using (var streamWriter = new StreamWriter(filePath))
            using (JsonWriter writer = new JsonTextWriter(streamWriter))
            {
                serializer.Serialize(writer, config);
            }
        }

        /// <summary>
        /// Reads the whole JSON file and deserializes each top-level object it meets into config.
        /// Deserialize consumes a nested object completely, so only top-level objects count, and if
        /// a file holds several, the last one wins. A file with no object leaves config unchanged.
        /// A missing file throws from File.Open, since FileMode.Open does not create one.
        /// </summary>
        private void LoadConfig(string filePath)
        {
            var serializer = new JsonSerializer();

            using (var fileStream = File.Open(filePath, FileMode.Open))
            using (var streamReader = new StreamReader(fileStream))
            using (JsonReader reader = new JsonTextReader(streamReader))
            {
                while (reader.Read())
                {
                    if (reader.TokenType == JsonToken.StartObject)
                    {
                        config = serializer.Deserialize<EmulatorConfig>(reader);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the controls into config, the reverse of LoadControlsFromConfig. Spinner decimals
        /// are converted with Convert.ToInt32, which rounds half to even; the spinners shown here
        /// use no decimal places.
        /// </summary>
        private void ReadConfigFromControls()
        {
            config.Port = System.Convert.ToInt32(portSelector.Value);
            config.IPAddress = IPCtrlSelector.Text;
            config.NumberOfDoorAccess = System.Convert.ToInt32(spinDoorAccesses.Value);
            config.NumberOfInputEvents = System.Convert.ToInt32(spinInputsPerHour.Value);
            config.SNPrefix = textCtrlPrefix.Text;
            config.SNStartNumber = System.Convert.ToInt32(spinnerStartSN.Value);
            config.NumberOfControllers = System.Convert.ToInt32(spinnerNumCtrls.Value);
            config.NumberOfDoors = System.Convert.ToInt32(spinDoors.Value);
            config.NumberOfInputs = System.Convert.ToInt32(spinInputArea.Value);

            // A null Text gives a null length, which compares as false, so both null and empty are
            // stored as "".
            config.DataFileName = textFileName.Text?.Length > 0 ? textFileName.Text : "";

            // 0-Integriti, 1-IAC Integriti, 2-Infiniti, 3-IAC Infiniti
            
            if (comboControllerType.SelectedIndex == 1 || comboControllerType.SelectedIndex == 3)
                config.IsIACController = true;
            else
                config.IsIACController = false;

            // The index is read as two independent bits: IAC for 1 or 3, Infiniti for 2 or 3. For
            // example, 3 sets both, and -1 (nothing selected) sets neither, which is the same as
            // Integriti.
            if (comboControllerType.SelectedIndex == 2 || comboControllerType.SelectedIndex == 3)
                config.IsInifinitiController = true;
            else
                config.IsInifinitiController = false;

            if (cbUseSkyTunnel.Checked)
                config.UseSkytunnel = true;
            else
                config.UseSkytunnel = false;

            config.SkytunnelPath = textSkyPath.Text; 

            // Automatic wins whenever allowCreateEntities is set, regardless of
            // controllerDefaulted, and Manual is the fallback when both flags are false.
            if (allowCreateEntities)
                config.SyncMode= EmulatorConfig.SyncModeKind.Automatic;
            else if (controllerDefaulted)
                config.SyncMode = EmulatorConfig.SyncModeKind.Off;
            else
                config.SyncMode = EmulatorConfig.SyncModeKind.Manual;

            // UesIRE takes priority, so Extended is saved even if cbCSVSerialNo is also checked;
            // Custom requires only the CSV box to be checked.
            if (UesIRE.Checked)
                config.ConfigurationType = EmulatorConfig.ConfigurationKind.Extended;
            else if (cbCSVSerialNo.Checked)
                config.ConfigurationType = EmulatorConfig.ConfigurationKind.Custom;
            else
                config.ConfigurationType = EmulatorConfig.ConfigurationKind.Standard;

            config.AAI_ConnectionString = textAAIConnectionString.Text;
            config.AAI_LoggedAttributes = textAAILoggedAttributes.Text;
            config.AAI_IgnoreLogLevelsLessSevereThan = textAAIIgnoreLevels.Text;
            config.AAI_TelemetriesToLogCSV = textAAITelemetries.Text;
        }

        /// <summary>
        /// Shows either the SkyTunnel host box or the IP address box in the same spot. The hidden
        /// one keeps its text, and ReadConfigFromControls still saves both values.
        /// </summary>
        private void cbUseSkyTunnel_CheckedChanged(object sender, System.EventArgs e)
        {
            if (cbUseSkyTunnel.Checked)
            {
                labelSkyTunnel.Visible = true;
                textSkyPath.Visible = true;
                labelServerAddresas.Visible = false;
                IPCtrlSelector.Visible = false;
            }
            else
            {
                labelSkyTunnel.Visible = false;
                textSkyPath.Visible = false;
                labelServerAddresas.Visible = true;
                IPCtrlSelector.Visible = true;
            }
        }

        /// <summary>
        /// For IAC types (index 1 or 3), the door count is fixed at 4 and locked. Switching back to
        /// a non-IAC type only unlocks the spinner and leaves it at 4 until the user changes it.
        /// </summary>
        private void comboControllerType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // If Integriti IAC or Infiniti IAC selected, disable doors setting and set to 4.
            if (comboControllerType.SelectedIndex == 1 || comboControllerType.SelectedIndex == 3)
            {
                spinDoors.Enabled = false;
                spinDoors.Value = 4;
            }
            else
            {
                spinDoors.Enabled = true;
            }
        }

        /// <summary>
        /// Updates the sync flag pair for the selected item: 0 is Off, 1 is Manual, and any other
        /// index (including -1) is Automatic. The flags take effect only when
        /// ReadConfigFromControls next runs.
        /// </summary>
        private void comboSyncMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (comboSyncMode.SelectedIndex == 0)
            {
                controllerDefaulted = true;
                allowCreateEntities = false;

            }
            else if (comboSyncMode.SelectedIndex == 1)
            {
                controllerDefaulted = false;
                allowCreateEntities = false;
            }
            else
            {
                controllerDefaulted = false;
                allowCreateEntities = true;
            }
        }

        #region Windows.FormsInterface
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: managed components are released only on an explicit
            // Dispose, never from the finalizer path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region windowsInterface-Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            connectEMButton = new System.Windows.Forms.Button();
            disconnectButton = new System.Windows.Forms.Button();
            labelCntrlPrefix = new System.Windows.Forms.Label();
            textCtrlPrefix = new System.Windows.Forms.TextBox();
            labelCntrlSN = new System.Windows.Forms.Label();
            labelNumCntrl = new System.Windows.Forms.Label();
            spinnerNumCtrls = new System.Windows.Forms.NumericUpDown();
            spinnerStartSN = new System.Windows.Forms.NumericUpDown();
            IPCtrlSelector = new System.Windows.Forms.MaskedTextBox();
            labelServerAddresas = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            portSelector = new System.Windows.Forms.NumericUpDown();
            labelNumDoors = new System.Windows.Forms.Label();
            spinDoors = new System.Windows.Forms.NumericUpDown();
            labelNumInputs = new System.Windows.Forms.Label();
            spinInputArea = new System.Windows.Forms.NumericUpDown();
            labelND = new System.Windows.Forms.Label();
            spinDoorAccesses = new System.Windows.Forms.NumericUpDown();
            accessTotal = new System.Windows.Forms.Label();
            labelNIEPH = new System.Windows.Forms.Label();
            spinInputsPerHour = new System.Windows.Forms.NumericUpDown();
            UesIRE = new System.Windows.Forms.CheckBox();
            labelIREFile = new System.Windows.Forms.Label();
            openFileDialogIRE = new System.Windows.Forms.OpenFileDialog();
            textFileName = new System.Windows.Forms.TextBox();
            buttonOpenFD = new System.Windows.Forms.Button();
            butLoad = new System.Windows.Forms.Button();
            butSave = new System.Windows.Forms.Button();
            saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            cbCSVSerialNo = new System.Windows.Forms.CheckBox();
            progressBar = new DevExpress.XtraEditors.ProgressBarControl();
            progressLabel = new System.Windows.Forms.Label();
            cbUseSkyTunnel = new System.Windows.Forms.CheckBox();
            labelSkyTunnel = new System.Windows.Forms.Label();
            textSkyPath = new DevExpress.XtraEditors.TextEdit();
            label1 = new System.Windows.Forms.Label();
            comboControllerType = new DevExpress.XtraEditors.ComboBoxEdit();
            comboSyncMode = new DevExpress.XtraEditors.ComboBoxEdit();
            label2 = new System.Windows.Forms.Label();
            labelConfigFilePath = new System.Windows.Forms.Label();
            textConfigFilePath = new System.Windows.Forms.TextBox();
            labelRunnerExePath = new System.Windows.Forms.Label();
            textRunnerExePath = new System.Windows.Forms.TextBox();
            buttonBrowseRunner = new System.Windows.Forms.Button();
            labelAAIConnectionString = new System.Windows.Forms.Label();
            textAAIConnectionString = new System.Windows.Forms.TextBox();
            labelAAILoggedAttributes = new System.Windows.Forms.Label();
            textAAILoggedAttributes = new System.Windows.Forms.TextBox();
            labelAAIIgnoreLevels = new System.Windows.Forms.Label();
            textAAIIgnoreLevels = new System.Windows.Forms.TextBox();
            labelAAITelemetries = new System.Windows.Forms.Label();
            textAAITelemetries = new System.Windows.Forms.TextBox();
            buttonInfo = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)spinnerNumCtrls).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spinnerStartSN).BeginInit();
            ((System.ComponentModel.ISupportInitialize)portSelector).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spinDoors).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spinInputArea).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spinDoorAccesses).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spinInputsPerHour).BeginInit();
            ((System.ComponentModel.ISupportInitialize)progressBar.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textSkyPath.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)comboControllerType.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)comboSyncMode.Properties).BeginInit();
            SuspendLayout();
            // 
            // connectEMButton
            // 
            connectEMButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            connectEMButton.Location = new System.Drawing.Point(516, 442);
            connectEMButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            connectEMButton.Name = "button1";
            connectEMButton.Size = new System.Drawing.Size(145, 95);
            connectEMButton.TabIndex = 0;
            connectEMButton.Text = IXLAVO.Util.TS.Translate("connect");
            connectEMButton.UseVisualStyleBackColor = true;
            connectEMButton.Click += new System.EventHandler(connectEMButton_Click);
            // 
            // disconnectButton
            // 
            disconnectButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            disconnectButton.Location = new System.Drawing.Point(719, 442);
            disconnectButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            disconnectButton.Name = "button2";
            disconnectButton.Size = new System.Drawing.Size(165, 95);
            disconnectButton.TabIndex = 1;
            disconnectButton.Text = IXLAVO.Util.TS.Translate("Disconnect");
            disconnectButton.UseVisualStyleBackColor = true;
            disconnectButton.Click += new System.EventHandler(disconnectButton_Click);
            // 
            // labelCntrlPrefix
            // 
            labelCntrlPrefix.AutoSize = true;
            labelCntrlPrefix.Location = new System.Drawing.Point(53, 264);
            labelCntrlPrefix.Name = "labelCntrlPrefix";
            labelCntrlPrefix.Size = new System.Drawing.Size(124, 19);
            labelCntrlPrefix.TabIndex = 2;
            labelCntrlPrefix.Text = IXLAVO.Util.TS.Translate("Controller Prefix");
            // 
            // textCtrlPrefix
            // 
            textCtrlPrefix.CharacterCasing = CharacterCasing.Upper;
            textCtrlPrefix.Location = new System.Drawing.Point(222, 259);
            textCtrlPrefix.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            textCtrlPrefix.Name = "textCtrlPrefix";
            textCtrlPrefix.MaxLength = 2;
            textCtrlPrefix.ReadOnly = true;
            textCtrlPrefix.Size = new System.Drawing.Size(57, 27);
            textCtrlPrefix.TabIndex = 3;
            textCtrlPrefix.Text = IXLAVO.Util.TS.Translate("EM");
            textCtrlPrefix.TextChanged += new System.EventHandler(textCtrlPrefix_TextChanged);
            // 
            // labelCntrlSN
            // 
            labelCntrlSN.AutoSize = true;
            labelCntrlSN.Location = new System.Drawing.Point(53, 305);
            labelCntrlSN.Name = "labelCntrlSN";
            labelCntrlSN.Size = new System.Drawing.Size(148, 19);
            labelCntrlSN.TabIndex = 4;
            labelCntrlSN.Text = IXLAVO.Util.TS.Translate("Start Serial Number");
            // 
            // labelNumCntrl
            // 
            labelNumCntrl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelNumCntrl.Location = new System.Drawing.Point(364, 184);
            labelNumCntrl.Name = "labelNumCntrl";
            labelNumCntrl.Size = new System.Drawing.Size(348, 19);
            labelNumCntrl.TabIndex = 6;
            labelNumCntrl.Text = IXLAVO.Util.TS.Translate("Number Of Controllers");
            labelNumCntrl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // spinnerNumCtrls
            // 
            spinnerNumCtrls.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            spinnerNumCtrls.Location = new System.Drawing.Point(719, 179);
            spinnerNumCtrls.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            spinnerNumCtrls.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            spinnerNumCtrls.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            spinnerNumCtrls.Name = "spinnerNumCtrls";
            spinnerNumCtrls.Size = new System.Drawing.Size(120, 27);
            spinnerNumCtrls.TabIndex = 8;
            spinnerNumCtrls.Value = new decimal(new int[] { 2, 0, 0, 0 });
            spinnerNumCtrls.ValueChanged += new System.EventHandler(spinnerNumCtrls_ValueChanged);
            // 
            // spinnerStartSN
            // 
            spinnerStartSN.Location = new System.Drawing.Point(222, 302);
            spinnerStartSN.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            spinnerStartSN.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
            spinnerStartSN.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            spinnerStartSN.Name = "spinnerStartSN";
            spinnerStartSN.Size = new System.Drawing.Size(120, 27);
            spinnerStartSN.TabIndex = 9;
            spinnerStartSN.Value = new decimal(new int[] { 1120, 0, 0, 0 });
            // 
            // IPCtrlSelector
            // 
            IPCtrlSelector.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            IPCtrlSelector.Location = new System.Drawing.Point(198, 397);
            IPCtrlSelector.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            IPCtrlSelector.Mask = "###.###.###.###";
            IPCtrlSelector.Name = "IPCtrlSelector";
            IPCtrlSelector.Size = new System.Drawing.Size(188, 27);
            IPCtrlSelector.TabIndex = 10;
            IPCtrlSelector.Text = IXLAVO.Util.TS.Translate("127000000001");
            // 
            // labelServerAddresas
            // 
            labelServerAddresas.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            labelServerAddresas.AutoSize = true;
            labelServerAddresas.Location = new System.Drawing.Point(57, 402);
            labelServerAddresas.Name = "labelServerAddresas";
            labelServerAddresas.Size = new System.Drawing.Size(116, 19);
            labelServerAddresas.TabIndex = 11;
            labelServerAddresas.Text = IXLAVO.Util.TS.Translate("Server Address");
            // 
            // label5
            // 
            label5.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(634, 402);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(38, 19);
            label5.TabIndex = 12;
            label5.Text = IXLAVO.Util.TS.Translate("Port");
            // 
            // portSelector
            // 
            portSelector.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            portSelector.Location = new System.Drawing.Point(719, 395);
            portSelector.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            portSelector.Maximum = new decimal(new int[] { 65555, 0, 0, 0 });
            portSelector.Name = "portSelector";
            portSelector.Size = new System.Drawing.Size(85, 27);
            portSelector.TabIndex = 13;
            // 
            // labelNumDoors
            // 
            labelNumDoors.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelNumDoors.Location = new System.Drawing.Point(372, 223);
            labelNumDoors.Name = "labelNumDoors";
            labelNumDoors.Size = new System.Drawing.Size(340, 24);
            labelNumDoors.TabIndex = 17;
            labelNumDoors.Text = IXLAVO.Util.TS.Translate("Number Of Doors/Controller");
            labelNumDoors.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // spinDoors
            // 
            spinDoors.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            spinDoors.Location = new System.Drawing.Point(719, 221);
            spinDoors.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            spinDoors.Maximum = new decimal(new int[] { 250, 0, 0, 0 });
            spinDoors.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            spinDoors.Name = "spinDoors";
            spinDoors.Size = new System.Drawing.Size(120, 27);
            spinDoors.TabIndex = 18;
            spinDoors.Value = new decimal(new int[] { 8, 0, 0, 0 });
            // 
            // labelNumInputs
            // 
            labelNumInputs.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelNumInputs.Location = new System.Drawing.Point(364, 260);
            labelNumInputs.Name = "labelNumInputs";
            labelNumInputs.Size = new System.Drawing.Size(348, 26);
            labelNumInputs.TabIndex = 19;
            labelNumInputs.Text = IXLAVO.Util.TS.Translate("Number of inputs in Area");
            labelNumInputs.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // spinInputArea
            // 
            spinInputArea.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            spinInputArea.Location = new System.Drawing.Point(719, 260);
            spinInputArea.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            spinInputArea.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            spinInputArea.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            spinInputArea.Name = "spinInputArea";
            spinInputArea.Size = new System.Drawing.Size(120, 27);
            spinInputArea.TabIndex = 20;
            spinInputArea.Value = new decimal(new int[] { 3, 0, 0, 0 });
            spinInputArea.ValueChanged += new System.EventHandler(spinInputArea_ValueChanged);
            // 
            // labelND
            // 
            labelND.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelND.Location = new System.Drawing.Point(364, 304);
            labelND.Name = "labelND";
            labelND.Size = new System.Drawing.Size(348, 19);
            labelND.TabIndex = 21;
            labelND.Text = IXLAVO.Util.TS.Translate("Number of door accesses/hour/controller");
            labelND.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // spinDoorAccesses
            // 
            spinDoorAccesses.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            spinDoorAccesses.Location = new System.Drawing.Point(719, 299);
            spinDoorAccesses.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            spinDoorAccesses.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            spinDoorAccesses.Name = "spinDoorAccesses";
            spinDoorAccesses.Size = new System.Drawing.Size(120, 27);
            spinDoorAccesses.TabIndex = 22;
            spinDoorAccesses.Value = new decimal(new int[] { 10, 0, 0, 0 });
            spinDoorAccesses.ValueChanged += new System.EventHandler(spinDoorAccesses_ValueChanged);
            // 
            // accessTotal
            // 
            accessTotal.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            accessTotal.AutoSize = true;
            accessTotal.Location = new System.Drawing.Point(846, 304);
            accessTotal.Name = "accessTotal";
            accessTotal.Size = new System.Drawing.Size(71, 19);
            accessTotal.TabIndex = 23;
            accessTotal.Text = IXLAVO.Util.TS.Translate("Total (0)");
            // 
            // labelNIEPH
            // 
            labelNIEPH.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelNIEPH.Location = new System.Drawing.Point(399, 343);
            labelNIEPH.Name = "labelNIEPH";
            labelNIEPH.Size = new System.Drawing.Size(313, 25);
            labelNIEPH.TabIndex = 24;
            labelNIEPH.Text = IXLAVO.Util.TS.Translate("Number of input events/hour/controller");
            labelNIEPH.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // spinInputsPerHour
            // 
            spinInputsPerHour.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            spinInputsPerHour.Location = new System.Drawing.Point(719, 341);
            spinInputsPerHour.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            spinInputsPerHour.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            spinInputsPerHour.Name = "spinInputsPerHour";
            spinInputsPerHour.Size = new System.Drawing.Size(120, 27);
            spinInputsPerHour.TabIndex = 25;
            spinInputsPerHour.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // UesIRE
            // 
            UesIRE.AutoSize = true;
            UesIRE.Location = new System.Drawing.Point(57, 70);
            UesIRE.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            UesIRE.Name = "UesIRE";
            UesIRE.Size = new System.Drawing.Size(162, 23);
            UesIRE.TabIndex = 26;
            UesIRE.Text = IXLAVO.Util.TS.Translate("Use IREntities File");
            UesIRE.UseVisualStyleBackColor = true;
            UesIRE.CheckedChanged += new System.EventHandler(UesIRE_CheckedChanged);
            // 
            // labelIREFile
            // 
            labelIREFile.AutoSize = true;
            labelIREFile.Location = new System.Drawing.Point(57, 145);
            labelIREFile.Name = "labelIREFile";
            labelIREFile.Size = new System.Drawing.Size(54, 19);
            labelIREFile.TabIndex = 27;
            labelIREFile.Text = IXLAVO.Util.TS.Translate("  File: ");
            labelIREFile.TextAlign = System.Drawing.ContentAlignment.TopRight;
            labelIREFile.Visible = false;
            // 
            // openFileDialogIRE
            // 
            openFileDialogIRE.DefaultExt = "*.irentities";
            openFileDialogIRE.Filter = "IREntities|*.irentities|all|*.*";
            openFileDialogIRE.ReadOnlyChecked = true;
            openFileDialogIRE.Title = "Select a IREntities file";
            openFileDialogIRE.FileOk += new System.ComponentModel.CancelEventHandler(openFileDialogIRE_FileOk);
            // 
            // textFileName
            // 
            textFileName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textFileName.Location = new System.Drawing.Point(117, 140);
            textFileName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            textFileName.Name = "textFileName";
            textFileName.Size = new System.Drawing.Size(538, 27);
            textFileName.TabIndex = 28;
            textFileName.Visible = false;
            // 
            // buttonOpenFD
            // 
            buttonOpenFD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonOpenFD.Location = new System.Drawing.Point(661, 140);
            buttonOpenFD.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            buttonOpenFD.Name = "buttonOpenFD";
            buttonOpenFD.Size = new System.Drawing.Size(40, 26);
            buttonOpenFD.TabIndex = 29;
            buttonOpenFD.Text = IXLAVO.Util.TS.Translate("...");
            buttonOpenFD.UseVisualStyleBackColor = true;
            buttonOpenFD.Visible = false;
            buttonOpenFD.Click += new System.EventHandler(buttonOpenFD_Click);
            // 
            // butLoad
            // 
            butLoad.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            butLoad.Location = new System.Drawing.Point(37, 439);
            butLoad.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            butLoad.Name = "butLoad";
            butLoad.Size = new System.Drawing.Size(75, 32);
            butLoad.TabIndex = 30;
            butLoad.Text = IXLAVO.Util.TS.Translate("Load");
            butLoad.UseVisualStyleBackColor = true;
            butLoad.Click += new System.EventHandler(butLoad_Click);
            // 
            // butSave
            // 
            butSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            butSave.Location = new System.Drawing.Point(37, 480);
            butSave.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            butSave.Name = "butSave";
            butSave.Size = new System.Drawing.Size(75, 32);
            butSave.TabIndex = 31;
            butSave.Text = IXLAVO.Util.TS.Translate("Save");
            butSave.UseVisualStyleBackColor = true;
            butSave.Click += new System.EventHandler(butSave_Click);
            // 
            // saveFileDialog1
            // 
            saveFileDialog1.DefaultExt = "config.json";
            saveFileDialog1.Filter = "Test configs file (*.config.json)|*.config.json|All files (*.*)|*.*";
            // 
            // openFileDialog1
            // 
            openFileDialog1.DefaultExt = "config.json";
            openFileDialog1.FileName = "openFileDialog1";
            openFileDialog1.Filter = "Test configs file (*.config.json)|*.config.json|All files (*.*)|*.*";
            // 
            // cbCSVSerialNo
            // 
            cbCSVSerialNo.AutoSize = true;
            cbCSVSerialNo.Location = new System.Drawing.Point(57, 100);
            cbCSVSerialNo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            cbCSVSerialNo.Name = "cbCSVSerialNo";
            cbCSVSerialNo.Size = new System.Drawing.Size(258, 23);
            cbCSVSerialNo.TabIndex = 32;
            cbCSVSerialNo.Text = IXLAVO.Util.TS.Translate("Use CSV File for serial numbers");
            cbCSVSerialNo.UseVisualStyleBackColor = true;
            cbCSVSerialNo.CheckedChanged += new System.EventHandler(cbCSVSerialNo_CheckedChanged);
            // 
            // progressBar
            // 
            progressBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            progressBar.Location = new System.Drawing.Point(13, 585);
            progressBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            progressBar.Name = "progressBar";
            progressBar.Properties.Step = 1;
            progressBar.Size = new System.Drawing.Size(976, 26);
            progressBar.TabIndex = 34;
            // 
            // progressLabel
            // 
            progressLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            progressLabel.AutoSize = true;
            progressLabel.Location = new System.Drawing.Point(13, 557);
            progressLabel.Name = "progressLabel";
            progressLabel.Size = new System.Drawing.Size(70, 19);
            progressLabel.TabIndex = 35;
            progressLabel.Text = IXLAVO.Util.TS.Translate("progress");
            // 
            // cbUseSkyTunnel
            // 
            cbUseSkyTunnel.AutoSize = true;
            cbUseSkyTunnel.Location = new System.Drawing.Point(454, 70);
            cbUseSkyTunnel.Margin = new System.Windows.Forms.Padding(4);
            cbUseSkyTunnel.Name = "cbUseSkyTunnel";
            cbUseSkyTunnel.Size = new System.Drawing.Size(198, 23);
            cbUseSkyTunnel.TabIndex = 36;
            cbUseSkyTunnel.Text = IXLAVO.Util.TS.Translate("Connect Via SkyTunnel");
            cbUseSkyTunnel.UseVisualStyleBackColor = true;
            cbUseSkyTunnel.CheckedChanged += new System.EventHandler(cbUseSkyTunnel_CheckedChanged);
            // 
            // labelSkyTunnel
            // 
            labelSkyTunnel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            labelSkyTunnel.AutoSize = true;
            labelSkyTunnel.Location = new System.Drawing.Point(57, 402);
            labelSkyTunnel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            labelSkyTunnel.Name = "labelSkyTunnel";
            labelSkyTunnel.Size = new System.Drawing.Size(83, 19);
            labelSkyTunnel.TabIndex = 37;
            labelSkyTunnel.Text = IXLAVO.Util.TS.Translate("SkyTunnel");
            labelSkyTunnel.Visible = false;
            // 
            // textSkyPath
            // 
            textSkyPath.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textSkyPath.EditValue = "trunk-skytunnel.test.example";
            textSkyPath.Location = new System.Drawing.Point(189, 397);
            textSkyPath.Margin = new System.Windows.Forms.Padding(4);
            textSkyPath.Name = "textSkyPath";
            textSkyPath.Size = new System.Drawing.Size(408, 26);
            textSkyPath.TabIndex = 38;
            textSkyPath.Visible = false;
            // 
            // label1
            // 
            label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            label1.ForeColor = System.Drawing.Color.Red;
            label1.Location = new System.Drawing.Point(53, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(827, 58);
            label1.TabIndex = 40;
            label1.Text = IXLAVO.Util.TS.Translate("Warning. Donot use on a live system. It will overwrite existing data.\r\nDo a backup if you wish to keep Current test data.");
            // 
            // comboControllerType
            // 
            comboControllerType.EditValue = "Integriti";
            comboControllerType.Location = new System.Drawing.Point(225, 220);
            comboControllerType.Name = "comboControllerType";
            comboControllerType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            comboControllerType.Properties.Items.AddRange(new object[] { "Integriti", "Integriti IAC", "Infiniti", "Inifiniti IAC" });
            comboControllerType.Size = new System.Drawing.Size(150, 26);
            comboControllerType.TabIndex = 41;
            comboControllerType.SelectedIndexChanged += new System.EventHandler(comboControllerType_SelectedIndexChanged);
            // 
            // comboSyncMode
            // 
            comboSyncMode.EditValue = "Controllers defaulted/Emulator just started";
            comboSyncMode.Location = new System.Drawing.Point(61, 342);
            comboSyncMode.Name = "comboSyncMode";
            comboSyncMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            comboSyncMode.Properties.Items.AddRange(new object[] { "Controllers defaulted/Emulator Just started", "No Auto Sync", "Allow emulator to Create Entities" });
            comboSyncMode.Size = new System.Drawing.Size(332, 26);
            comboSyncMode.TabIndex = 42;
            comboSyncMode.SelectedIndexChanged += new System.EventHandler(comboSyncMode_SelectedIndexChanged);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(57, 221);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(135, 19);
            label2.TabIndex = 43;
            label2.Text = IXLAVO.Util.TS.Translate("Type of controller");
            // 
            // buttonInfo
            // 
            buttonInfo.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            buttonInfo.Location = new System.Drawing.Point(37, 521);
            buttonInfo.Name = "button3";
            buttonInfo.Size = new System.Drawing.Size(75, 32);
            buttonInfo.TabIndex = 44;
            buttonInfo.Text = IXLAVO.Util.TS.Translate("Info");
            buttonInfo.UseVisualStyleBackColor = true;
            buttonInfo.Click += new System.EventHandler(buttonInfo_Click);
            // 
            // labelConfigFilePath
            // 
            labelConfigFilePath.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            labelConfigFilePath.AutoSize = true;
            labelConfigFilePath.Location = new System.Drawing.Point(13, 618);
            labelConfigFilePath.Name = "labelConfigFilePath";
            labelConfigFilePath.Size = new System.Drawing.Size(90, 19);
            labelConfigFilePath.TabIndex = 50;
            labelConfigFilePath.Text = IXLAVO.Util.TS.Translate("Config File:");
            // 
            // textConfigFilePath
            // 
            textConfigFilePath.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textConfigFilePath.Location = new System.Drawing.Point(110, 615);
            textConfigFilePath.Name = "textConfigFilePath";
            textConfigFilePath.ReadOnly = true;
            textConfigFilePath.Size = new System.Drawing.Size(876, 27);
            textConfigFilePath.TabIndex = 51;
            textConfigFilePath.BackColor = System.Drawing.SystemColors.Control;
            // 
            // labelRunnerExePath
            // 
            labelRunnerExePath.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            labelRunnerExePath.AutoSize = true;
            labelRunnerExePath.Location = new System.Drawing.Point(13, 651);
            labelRunnerExePath.Name = "labelRunnerExePath";
            labelRunnerExePath.Size = new System.Drawing.Size(90, 19);
            labelRunnerExePath.TabIndex = 52;
            labelRunnerExePath.Text = IXLAVO.Util.TS.Translate("Runner Exe:");
            // 
            // textRunnerExePath
            // 
            textRunnerExePath.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textRunnerExePath.Location = new System.Drawing.Point(110, 648);
            textRunnerExePath.Name = "textRunnerExePath";
            textRunnerExePath.ReadOnly = true;
            textRunnerExePath.Size = new System.Drawing.Size(836, 27);
            textRunnerExePath.TabIndex = 53;
            textRunnerExePath.BackColor = System.Drawing.SystemColors.Control;
            // 
            // buttonBrowseRunner
            // 
            buttonBrowseRunner.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buttonBrowseRunner.Location = new System.Drawing.Point(952, 648);
            buttonBrowseRunner.Name = "buttonBrowseRunner";
            buttonBrowseRunner.Size = new System.Drawing.Size(34, 27);
            buttonBrowseRunner.TabIndex = 54;
            buttonBrowseRunner.Text = IXLAVO.Util.TS.Translate("...");
            buttonBrowseRunner.UseVisualStyleBackColor = true;
            buttonBrowseRunner.Click += new System.EventHandler(buttonBrowseRunner_Click);
            // 
            // labelAAIConnectionString
            // 
            labelAAIConnectionString.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            labelAAIConnectionString.AutoSize = true;
            labelAAIConnectionString.Location = new System.Drawing.Point(13, 684);
            labelAAIConnectionString.Name = "labelAAIConnectionString";
            labelAAIConnectionString.Size = new System.Drawing.Size(90, 19);
            labelAAIConnectionString.TabIndex = 55;
            labelAAIConnectionString.Text = IXLAVO.Util.TS.Translate("AAI Connection String:");
            // 
            // textAAIConnectionString
            // 
            textAAIConnectionString.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textAAIConnectionString.Location = new System.Drawing.Point(200, 681);
            textAAIConnectionString.Name = "textAAIConnectionString";
            textAAIConnectionString.Size = new System.Drawing.Size(786, 27);
            textAAIConnectionString.TabIndex = 56;
            // 
            // labelAAILoggedAttributes
            // 
            labelAAILoggedAttributes.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            labelAAILoggedAttributes.AutoSize = true;
            labelAAILoggedAttributes.Location = new System.Drawing.Point(13, 717);
            labelAAILoggedAttributes.Name = "labelAAILoggedAttributes";
            labelAAILoggedAttributes.Size = new System.Drawing.Size(90, 19);
            labelAAILoggedAttributes.TabIndex = 57;
            labelAAILoggedAttributes.Text = IXLAVO.Util.TS.Translate("AAI Logged Attributes:");
            // 
            // textAAILoggedAttributes
            // 
            textAAILoggedAttributes.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textAAILoggedAttributes.Location = new System.Drawing.Point(200, 714);
            textAAILoggedAttributes.Name = "textAAILoggedAttributes";
            textAAILoggedAttributes.Size = new System.Drawing.Size(786, 27);
            textAAILoggedAttributes.TabIndex = 58;
            // 
            // labelAAIIgnoreLevels
            // 
            labelAAIIgnoreLevels.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            labelAAIIgnoreLevels.AutoSize = true;
            labelAAIIgnoreLevels.Location = new System.Drawing.Point(13, 750);
            labelAAIIgnoreLevels.Name = "labelAAIIgnoreLevels";
            labelAAIIgnoreLevels.Size = new System.Drawing.Size(90, 19);
            labelAAIIgnoreLevels.TabIndex = 59;
            labelAAIIgnoreLevels.Text = IXLAVO.Util.TS.Translate("AAI Ignore Below Level:");
            // 
            // textAAIIgnoreLevels
            // 
            textAAIIgnoreLevels.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textAAIIgnoreLevels.Location = new System.Drawing.Point(200, 747);
            textAAIIgnoreLevels.Name = "textAAIIgnoreLevels";
            textAAIIgnoreLevels.Size = new System.Drawing.Size(786, 27);
            textAAIIgnoreLevels.TabIndex = 60;
            // 
            // labelAAITelemetries
            // 
            labelAAITelemetries.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            labelAAITelemetries.AutoSize = true;
            labelAAITelemetries.Location = new System.Drawing.Point(13, 783);
            labelAAITelemetries.Name = "labelAAITelemetries";
            labelAAITelemetries.Size = new System.Drawing.Size(90, 19);
            labelAAITelemetries.TabIndex = 61;
            labelAAITelemetries.Text = IXLAVO.Util.TS.Translate("AAI Telemetries CSV:");
            // 
            // textAAITelemetries
            // 
            textAAITelemetries.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textAAITelemetries.Location = new System.Drawing.Point(200, 780);
            textAAITelemetries.Name = "textAAITelemetries";
            textAAITelemetries.Size = new System.Drawing.Size(786, 27);
            textAAITelemetries.TabIndex = 62;
            // 
            // MainForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1000, 823);
            Controls.Add(buttonInfo);
            Controls.Add(labelConfigFilePath);
            Controls.Add(textConfigFilePath);
            Controls.Add(labelRunnerExePath);
            Controls.Add(textRunnerExePath);
            Controls.Add(buttonBrowseRunner);
            Controls.Add(labelAAIConnectionString);
            Controls.Add(textAAIConnectionString);
            Controls.Add(labelAAILoggedAttributes);
            Controls.Add(textAAILoggedAttributes);
            Controls.Add(labelAAIIgnoreLevels);
            Controls.Add(textAAIIgnoreLevels);
            Controls.Add(labelAAITelemetries);
            Controls.Add(textAAITelemetries);
            Controls.Add(label2);
            Controls.Add(comboSyncMode);
            Controls.Add(comboControllerType);
            Controls.Add(label1);
            Controls.Add(cbUseSkyTunnel);
            Controls.Add(progressLabel);
            Controls.Add(progressBar);
            Controls.Add(cbCSVSerialNo);
            Controls.Add(butSave);
            Controls.Add(butLoad);
            Controls.Add(UesIRE);
            Controls.Add(spinInputsPerHour);
            Controls.Add(labelNIEPH);
            Controls.Add(accessTotal);
            Controls.Add(spinDoorAccesses);
            Controls.Add(labelND);
            Controls.Add(spinInputArea);
            Controls.Add(labelNumInputs);
            Controls.Add(spinDoors);
            Controls.Add(labelNumDoors);
            Controls.Add(portSelector);
            Controls.Add(label5);
            Controls.Add(labelServerAddresas);
            Controls.Add(IPCtrlSelector);
            Controls.Add(spinnerStartSN);
            Controls.Add(spinnerNumCtrls);
            Controls.Add(labelCntrlSN);
            Controls.Add(textCtrlPrefix);
            Controls.Add(disconnectButton);
            Controls.Add(connectEMButton);
            Controls.Add(labelCntrlPrefix);
            Controls.Add(labelNumCntrl);
            Controls.Add(labelIREFile);
            Controls.Add(textFileName);
            Controls.Add(buttonOpenFD);
            Controls.Add(textSkyPath);
            Controls.Add(labelSkyTunnel);
            Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            Name = "Form1";
            Text = IXLAVO.Util.TS.Translate("Emulator");
            FormClosed += new System.Windows.Forms.FormClosedEventHandler(MainForm_FormClosed);
            Load += new System.EventHandler(MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)spinnerNumCtrls).EndInit();
            ((System.ComponentModel.ISupportInitialize)spinnerStartSN).EndInit();
            ((System.ComponentModel.ISupportInitialize)portSelector).EndInit();
            ((System.ComponentModel.ISupportInitialize)spinDoors).EndInit();
            ((System.ComponentModel.ISupportInitialize)spinInputArea).EndInit();
            ((System.ComponentModel.ISupportInitialize)spinDoorAccesses).EndInit();
            ((System.ComponentModel.ISupportInitialize)spinInputsPerHour).EndInit();
            ((System.ComponentModel.ISupportInitialize)progressBar.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)textSkyPath.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)comboControllerType.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)comboSyncMode.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button connectEMButton;
        private System.Windows.Forms.Button disconnectButton;
        private System.Windows.Forms.Label labelCntrlPrefix;
        private System.Windows.Forms.TextBox textCtrlPrefix;
        private System.Windows.Forms.Label labelCntrlSN;
        private System.Windows.Forms.Label labelNumCntrl;
        /// <summary>
        /// The spinner ranges set in InitializeComponent (1 to 999999 controllers, 1 to 250 doors,
        /// 1 to 15 inputs) limit what ReadConfigFromControls can write. A config value outside a
        /// range makes the assignment in LoadControlsFromConfig throw.
        /// </summary>
        private System.Windows.Forms.NumericUpDown spinnerNumCtrls;
        private System.Windows.Forms.NumericUpDown spinnerStartSN;
        private System.Windows.Forms.MaskedTextBox IPCtrlSelector;
        private System.Windows.Forms.Label labelServerAddresas;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown portSelector;
        private System.Windows.Forms.Label labelNumDoors;
        private System.Windows.Forms.NumericUpDown spinDoors;
        private System.Windows.Forms.Label labelNumInputs;
        private System.Windows.Forms.NumericUpDown spinInputArea;
        private System.Windows.Forms.Label labelND;
        private System.Windows.Forms.NumericUpDown spinDoorAccesses;
        private System.Windows.Forms.Label accessTotal;
        private System.Windows.Forms.Label labelNIEPH;
        private System.Windows.Forms.NumericUpDown spinInputsPerHour;
        /// <summary>
        /// Checked means the Extended configuration, where the per-controller inputs are hidden and
        /// textFileName holds an IREntities file path.
        /// </summary>
        private System.Windows.Forms.CheckBox UesIRE;
        private System.Windows.Forms.Label labelIREFile;
        private System.Windows.Forms.OpenFileDialog openFileDialogIRE;
        /// <summary>
        /// Shared by the IREntities and CSV modes. It is saved as DataFileName and cleared whenever
        /// either mode checkbox changes.
        /// </summary>
        private System.Windows.Forms.TextBox textFileName;
        private System.Windows.Forms.Button buttonOpenFD;
        private System.Windows.Forms.Button butLoad;
        private System.Windows.Forms.Button butSave;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// Checked, with UesIRE unchecked, means the Custom configuration, where serial numbers
        /// come from the CSV file instead of the prefix, start number and count.
        /// </summary>
        private System.Windows.Forms.CheckBox cbCSVSerialNo;
        private DevExpress.XtraEditors.ProgressBarControl progressBar;
        private System.Windows.Forms.Label progressLabel;
        private System.Windows.Forms.CheckBox cbUseSkyTunnel;
        private System.Windows.Forms.Label labelSkyTunnel;
        private DevExpress.XtraEditors.TextEdit textSkyPath;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Item order fixes the meaning of each index (0 Integriti, 1 Integriti IAC, 2 Infiniti, 3
        /// Inifiniti IAC), and both the load and read mappings depend on that order.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit comboControllerType;
        /// <summary>
        /// Item order (0 defaulted, 1 no auto sync, 2 create entities) must match the index checks
        /// in its handler and in LoadControlsFromConfig.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit comboSyncMode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelRunnerExePath;
        private System.Windows.Forms.TextBox textRunnerExePath;
        private System.Windows.Forms.Button buttonBrowseRunner;
        private System.Windows.Forms.Label labelAAIConnectionString;
        private System.Windows.Forms.TextBox textAAIConnectionString;
        private System.Windows.Forms.Label labelAAILoggedAttributes;
        private System.Windows.Forms.TextBox textAAILoggedAttributes;
        private System.Windows.Forms.Label labelAAIIgnoreLevels;
        private System.Windows.Forms.TextBox textAAIIgnoreLevels;
        private System.Windows.Forms.Label labelAAITelemetries;
        private System.Windows.Forms.TextBox textAAITelemetries;
        private System.Windows.Forms.Label labelConfigFilePath;
        private System.Windows.Forms.TextBox textConfigFilePath;
        private System.Windows.Forms.Button buttonInfo;
        #endregion
        /// <summary>
        /// Opens AboutForm modally, so the main form cannot be used until it closes.
        /// </summary>
        private void buttonInfo_Click(object sender, System.EventArgs e)
        {
            var frmAny = new AboutForm();
            frmAny.ShowDialog();
        }
    }
}
