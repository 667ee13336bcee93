/*
 * Runs a five-step wizard that imports a CSV file: preset selection, parsing configuration, field
 * mappings, synchronization options, then the import itself. A single CSVImportSettings object is
 * passed forward page by page. It is taken from the presets control, shared with the parser and
 * mapping controls, handed to the synchronization control and read back from it before importing.
 * The import runs on a background task through a remote import context that is created once per
 * form. Progress events are marshalled to the UI thread, and a custom Finish button is enabled
 * once the import ends.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.UI;
using IXLAVO.Util;

namespace App.Schematics
{
    public class CsvImportForm : XtraForm
    {
        public CsvImportForm()
        {
            this.InitializeComponent();
            this.InitCustomComponents();
        }

        /// <summary>
        /// Runs the parameterless constructor first so the controls exist. fileToImport must not be
        /// null, because Clone is called on it. The path is also kept in its own field because
        /// m_settings is replaced when the parsing page is entered, and the path is copied back
        /// from there.
        /// </summary>
        public CsvImportForm(string fileToImport) : this()
        {
            this.m_fileToImport = (string)fileToImport.Clone();
            this.m_settings.FilePath = fileToImport;
        }

        private void InitCustomComponents()
        {
            // The wizard's own Finish button is hidden on the importing page and replaced by this
            // one. It starts invisible and disabled, and is enabled only when the import completes
            // or faults.
            this.m_btnFinishButton = new WizardButton(this.m_wizard);
            this.m_btnFinishButton.Text = this.m_wizard.FinishText;
            this.m_btnFinishButton.Visible = false;
            this.m_btnFinishButton.TabIndex = 2;
            this.m_btnFinishButton.Enabled = false;
            this.m_btnFinishButton.Click += new EventHandler(this.OnFinishButtonClick);
        }

        /// <summary>
        /// Returns OK to the caller. The wizard's Cancel path closes without setting a result.
        /// </summary>
        private void OnFinishButtonClick(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        /// <summary>
        /// e.Page is the page being entered, so each branch prepares that page from the state left
        /// by the earlier pages. Only forward moves do any work.
        /// </summary>
        private void OnWizardSelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            // For example, entering the synchronization options page makes the button read "Import
            // >", because the next step starts the import.
            this.m_wizard.NextText = ((e.Page == this.pageSynchronizationOptions) ? TS.Translate("&Import >") : TS.Translate("&Next >"));
            bool flag = e.Direction == Direction.Forward && e.Page == this.pageFieldMappings;
            if (flag)
            {
                // Passes the column names found by the parser control to the mapping grid so it
                // can list them.
                this.m_csvFieldMappingsUI.ColumnNames = this.m_csvSettingsUI.ColumnNames;
            }
            else
            {
                bool flag2 = e.Direction == Direction.Forward && e.Page == this.pageConfigureParsing;
                if (flag2)
                {
                    // Replaces the working settings with the preset's settings, so edits made on
                    // later pages are lost after going back to the presets. Both the parser and
                    // mapping controls then share this one instance.
                    this.m_settings = this.m_cSVPresets1.Settings;
                    this.m_settings.FilePath = this.m_fileToImport;
                    this.m_csvSettingsUI.Settings = this.m_settings;
                    this.m_csvFieldMappingsUI.ImportSettings = this.m_settings;
                }
                else
                {
                    bool flag3 = e.Direction == Direction.Forward && e.Page == this.pageSynchronizationOptions;
                    if (flag3)
                    {
                        // If no column is marked for key lookup, the update mode is forced to
                        // CreateNew. An empty mapping list also passes TrueForAll and gives
                        // CreateNew.
                        if (this.m_settings.ColumnMappings.TrueForAll(delegate(CSVColumnMapping map)
                        {
                            return !map.KeyLookupSet;
                        }))
                        {
                            this.m_settings.UpdateMode = TypeImportBehaviour.CreateNew;
                        }
                        this.csvSynchronizationUI.ImportSettings = this.m_settings;
                    }
                    else
                    {
                        bool flag4 = e.Direction == Direction.Forward && e.Page == this.pageImporting;
                        if (flag4)
                        {
                            this.m_settings = this.csvSynchronizationUI.ImportSettings;
                            // Answering No cancels the page change, which leaves the user on the
                            // options page with nothing started.
                            bool flag5 = this.m_settings.ReSynchroniseNavigationGroup && MessageBox.Show(TS.TranslateFS("You are about to synchronize '{0}'.\r\nThat means every object within '{0}' which does not exist in your CSV file WILL BE DELETED.\r\n\r\nProceed?", new object[]
                            {
                                this.m_settings.NavigationGroup.Name
                            }), TS.Translate("Resynchronization Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.No;
                            if (flag5)
                            {
                                e.Cancel = true;
                            }
                            else
                            {
                                // Back stays disabled while the import runs. The progress handler
                                // or the fault continuation turns it on again.
                                this.pageImporting.AllowBack = false;
                                this.StartImport();
                            }
                        }
                    }
                }
            }
        }

        private void StartImport()
        {
            // The context is created on the first import and reused if the user goes back and
            // imports again. This means ImportProgress is subscribed only once.
            bool flag = this.m_importContext == null;
            if (flag)
            {
                this.m_importContext = ClientContext.ClientSession.Services.DataServices.CreateDataImportContext();
                this.m_importContext.ImportProgress += this.OnImportProgress;
            }
            // Resets the progress control before a new run.
            this.m_ctlProgress.InitializeUI();
            Task.Factory.StartNew(delegate
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ImportSettings));
                using (StringWriter stringWriter = new StringWriter())
                {
                    xmlSerializer.Serialize(stringWriter, this.m_settings);
                    // Sends the settings as XML text plus the whole file as bytes. The flag is
                    // true when the extension is .IRCSV, ignoring case: for example, "data.ircsv"
                    // gives true and "data.csv" gives false.
                    this.m_importContext.ImportData(stringWriter.ToString(), File.ReadAllBytes(this.m_settings.FilePath), Path.GetExtension(this.m_settings.FilePath).Equals(".IRCSV", StringComparison.OrdinalIgnoreCase));
                }
            }).ContinueWith(delegate(Task task)
            {
                // Reading Exception marks the faulted task's exception as observed. The
                // continuation runs only when the task faults. It shows the error on the progress
                // page on the UI thread and lets the user finish or go back.
                Exception exception = task.Exception.GetBaseException();
                // The user may have closed the form before the fault arrives, and BeginInvoke on a
                // disposed form would throw.
                if (!this.IsDisposed)
                {
                    this.BeginInvoke(new Action(delegate
                    {
                        this.m_ctlProgress.Description = exception.Message;
                        this.m_ctlProgress.SetCompletedError();
                        this.m_btnFinishButton.Enabled = true;
                        this.pageImporting.AllowBack = true;
                    }));
                }
            }, TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// The import context may raise this event off the UI thread. In that case the handler
        /// calls itself again, synchronously, through Invoke.
        /// </summary>
        private void OnImportProgress(object sender, ProgressEventArgs e)
        {
            bool invokeRequired = base.InvokeRequired;
            if (invokeRequired)
            {
                base.Invoke(new EventHandler<ProgressEventArgs>(this.OnImportProgress), new object[]
                {
                    sender, 
                    e
                });
            }
            else
            {
                // Without an exception, the text becomes the description. With one, the text
                // becomes the caption and the exception message becomes the description.
                bool flag = e.Exception == null;
                if (flag)
                {
                    this.m_ctlProgress.Description = e.Text;
                }
                else
                {
                    this.m_ctlProgress.Caption = e.Text;
                    this.m_ctlProgress.Description = e.Exception.Message;
                }
                switch (e.Status)
                {
                    // Only the running states move the bar, using Current out of Total. Statuses
                    // not listed here change neither the bar nor the completion state.
                    case ProgressEventArgs.ProgressStatus.Running:
                    case ProgressEventArgs.ProgressStatus.RunningCantCancel:
                        this.m_ctlProgress.UpdateProgress(e.Current, e.Total);
                        break;
                    case ProgressEventArgs.ProgressStatus.CompletedWarning:
                        this.m_ctlProgress.SetCompletedWarning();
                        break;
                    case ProgressEventArgs.ProgressStatus.CompletedOK:
                        this.m_ctlProgress.SetCompletedSuccess();
                        break;
                    case ProgressEventArgs.ProgressStatus.CompletedFail:
                        this.m_ctlProgress.SetCompletedError();
                        break;
                }
                // Once the import is complete, the user can finish or go back to adjust settings
                // and import again.
                bool isCompleted = e.IsCompleted;
                if (isCompleted)
                {
                    this.m_btnFinishButton.Enabled = true;
                    this.pageImporting.AllowBack = true;
                }
            }
        }

        /// <summary>
        /// Aborts the import context on any close, whether from Cancel or from Finish.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            IDataImportContext importContext = this.m_importContext;
            if (importContext != null)
            {
                importContext.Abort();
            }
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            bool flag = this.m_importContext != null;
            if (flag)
            {
                // Releases the remote context only after the form has closed, which is after the
                // abort in FormClosing.
                IXLAVO.RPC.Util.ReleaseRemoteObject(this.m_importContext);
            }
        }

        private void OnWizardCustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
        {
            // Places the custom button exactly over the built-in Finish button and hides the
            // built-in one. On every other page the custom button is hidden.
            bool flag = e.Page == this.pageImporting;
            if (flag)
            {
                this.m_btnFinishButton.Location = e.FinishButton.Location;
                this.m_btnFinishButton.Size = e.FinishButton.Size;
                this.m_btnFinishButton.Visible = true;
                e.FinishButton.Visible = false;
            }
            else
            {
                this.m_btnFinishButton.Visible = false;
            }
        }

        private void OnWizardCancelClick(object sender, CancelEventArgs e)
        {
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            bool flag = disposing && this.components != null;
            if (flag)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The wizard's step order comes from Pages.AddRange, not from Controls.Add. The importing
        /// page starts with both Back and Next disabled.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CsvImportForm));
            this.m_wizard = new WizardControl();
            this.pageConfigureParsing = new WizardPage();
            this.m_csvSettingsUI = new CsvParserSettingsControl();
            this.pageFieldMappings = new WizardPage();
            this.m_csvFieldMappingsUI = new CsvFieldMappingView();
            this.pageImporting = new WizardPage();
            this.m_ctlProgress = new ctlProgress();
            this.CSVPresetSelection = new WizardPage();
            this.m_cSVPresets1 = new CsvPresetsControl();
            this.pageSynchronizationOptions = new WizardPage();
            this.groupControl1 = new GroupControl();
            this.csvSynchronizationUI = new CsvSynchronizationOptionsControl();
            this.m_wizard.BeginInit();
            this.m_wizard.SuspendLayout();
            this.pageConfigureParsing.SuspendLayout();
            this.pageFieldMappings.SuspendLayout();
            this.pageImporting.SuspendLayout();
            this.CSVPresetSelection.SuspendLayout();
            this.pageSynchronizationOptions.SuspendLayout();
            this.groupControl1.BeginInit();
            this.groupControl1.SuspendLayout();
            base.SuspendLayout();
            this.m_wizard.Controls.Add(this.pageConfigureParsing);
            this.m_wizard.Controls.Add(this.pageFieldMappings);
            this.m_wizard.Controls.Add(this.pageImporting);
            this.m_wizard.Controls.Add(this.CSVPresetSelection);
            this.m_wizard.Controls.Add(this.pageSynchronizationOptions);
            this.m_wizard.Dock = DockStyle.Fill;
            this.m_wizard.Margin = new Padding(4);
            this.m_wizard.MinimumSize = new Size(150, 146);
            this.m_wizard.Name = "m_wizard";
            this.m_wizard.Pages.AddRange(new BaseWizardPage[]
            {
                this.CSVPresetSelection,
                this.pageConfigureParsing,
                this.pageFieldMappings,
                this.pageSynchronizationOptions,
                this.pageImporting
            });
            this.m_wizard.Size = new Size(1152, 647);
            this.m_wizard.SelectedPageChanging += new WizardPageChangingEventHandler(this.OnWizardSelectedPageChanging);
            this.m_wizard.CancelClick += new CancelEventHandler(this.OnWizardCancelClick);
            this.m_wizard.CustomizeCommandButtons += new WizardCustomizeCommandButtonsEventHandler(this.OnWizardCustomizeCommandButtons);
            this.pageConfigureParsing.Controls.Add(this.m_csvSettingsUI);
            this.pageConfigureParsing.DescriptionText = TS.Translate("Enter the parameters of the CSV file you are importing");
            this.pageConfigureParsing.Margin = new Padding(4);
            this.pageConfigureParsing.Name = "pageConfigureParsing";
            this.pageConfigureParsing.Size = new Size(1104, 434);
            this.pageConfigureParsing.Text = TS.Translate("CSV Configuration");
            this.m_csvSettingsUI.Dock = DockStyle.Fill;
            this.m_csvSettingsUI.Location = new Point(0, 0);
            this.m_csvSettingsUI.Margin = new Padding(6);
            this.m_csvSettingsUI.MinimumSize = new Size(855, 438);
            this.m_csvSettingsUI.Name = "m_csvSettingsUI";
            this.m_csvSettingsUI.Size = new Size(1104, 438);
            this.m_csvSettingsUI.TabIndex = 0;
            this.pageFieldMappings.Controls.Add(this.m_csvFieldMappingsUI);
            this.pageFieldMappings.DescriptionText = TS.Translate("Configure the mappings of imported .CSV fields to Integriti Entities");
            this.pageFieldMappings.Margin = new Padding(4);
            this.pageFieldMappings.Name = "pageFieldMappings";
            this.pageFieldMappings.Size = new Size(1104, 434);
            this.pageFieldMappings.Text = TS.Translate("Configure Field Mappings");
            this.m_csvFieldMappingsUI.Dock = DockStyle.Fill;
            this.m_csvFieldMappingsUI.Location = new Point(0, 0);
            this.m_csvFieldMappingsUI.Margin = new Padding(6);
            this.m_csvFieldMappingsUI.Name = "m_csvFieldMappingsUI";
            this.m_csvFieldMappingsUI.Size = new Size(1104, 434);
            this.m_csvFieldMappingsUI.TabIndex = 0;
            this.pageImporting.AllowBack = false;
            this.pageImporting.AllowNext = false;
            this.pageImporting.Controls.Add(this.m_ctlProgress);
            this.pageImporting.DescriptionText = TS.Translate("Your data is being imported into the Integriti System");
            this.pageImporting.Margin = new Padding(4);
            this.pageImporting.Name = "pageImporting";
            this.pageImporting.Size = new Size(1104, 434);
            this.pageImporting.Text = TS.Translate("Importing Entities");
            this.m_ctlProgress.ButtonsVisible = false;
            this.m_ctlProgress.CanCancel = true;
            this.m_ctlProgress.Caption = TS.Translate("Please Wait");
            this.m_ctlProgress.Description = TS.Translate("Loading ...");
            this.m_ctlProgress.Dock = DockStyle.Fill;
            this.m_ctlProgress.Location = new Point(0, 0);
            this.m_ctlProgress.Margin = new Padding(6);
            this.m_ctlProgress.Name = "m_ctlProgress";
            this.m_ctlProgress.Padding = new Padding(5);
            this.m_ctlProgress.Size = new Size(1104, 434);
            this.m_ctlProgress.TabIndex = 0;
            this.CSVPresetSelection.Controls.Add(this.m_cSVPresets1);
            this.CSVPresetSelection.DescriptionText = TS.Translate("Select a preset CSV Configuration or Configure as you go");
            this.CSVPresetSelection.Margin = new Padding(4);
            this.CSVPresetSelection.Name = "CSVPresetSelection";
            this.CSVPresetSelection.Size = new Size(1104, 434);
            this.CSVPresetSelection.Text = TS.Translate("CSV Presets");
            this.m_cSVPresets1.Dock = DockStyle.Fill;
            this.m_cSVPresets1.Location = new Point(0, 0);
            this.m_cSVPresets1.Margin = new Padding(6);
            this.m_cSVPresets1.Name = "m_ctlCSVPresets1";
            this.m_cSVPresets1.Size = new Size(1104, 434);
            this.m_cSVPresets1.TabIndex = 0;
            this.pageSynchronizationOptions.Controls.Add(this.groupControl1);
            this.pageSynchronizationOptions.DescriptionText = TS.Translate("Choose the way imported entities are handled");
            this.pageSynchronizationOptions.Margin = new Padding(4);
            this.pageSynchronizationOptions.Name = "pageSynchronizationOptions";
            this.pageSynchronizationOptions.Size = new Size(1104, 434);
            this.pageSynchronizationOptions.Text = TS.Translate("Configure Synchronization Options");
            this.groupControl1.Controls.Add(this.csvSynchronizationUI);
            this.groupControl1.Dock = DockStyle.Fill;
            this.groupControl1.Location = new Point(0, 0);
            this.groupControl1.Margin = new Padding(4);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(1104, 434);
            this.groupControl1.TabIndex = 1;
            this.groupControl1.Text = TS.Translate("Options");
            this.csvSynchronizationUI.Dock = DockStyle.Fill;
            this.csvSynchronizationUI.Location = new Point(2, 34);
            this.csvSynchronizationUI.Margin = new Padding(6);
            this.csvSynchronizationUI.Name = "m_csvSynchronization";
            this.csvSynchronizationUI.Size = new Size(1100, 398);
            this.csvSynchronizationUI.TabIndex = 1;
            base.AutoScaleDimensions = new SizeF(9f, 19f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(1152, 647);
            base.Controls.Add(this.m_wizard);
            base.IconOptions.Icon = (Icon)resources.GetObject("frmCsvImport.IconOptions.Icon");
            base.Margin = new Padding(4);
            base.Name = "frmCsvImport";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("CSV Import");
            base.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
            base.FormClosed += new FormClosedEventHandler(this.OnFormClosed);
            this.m_wizard.EndInit();
            this.m_wizard.ResumeLayout(false);
            this.pageConfigureParsing.ResumeLayout(false);
            this.pageFieldMappings.ResumeLayout(false);
            this.pageImporting.ResumeLayout(false);
            this.CSVPresetSelection.ResumeLayout(false);
            this.pageSynchronizationOptions.ResumeLayout(false);
            this.groupControl1.EndInit();
            this.groupControl1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Stays null until the first import starts. It is then used for that import, for any later
        /// import from the same form, and for the abort and release when the form closes.
        /// </summary>
        private IDataImportContext m_importContext;

        private string m_fileToImport;

        private WizardButton m_btnFinishButton;

        private IContainer components = null;

        private WizardControl m_wizard;

        private WizardPage pageConfigureParsing;

        private CsvParserSettingsControl m_csvSettingsUI;

        private WizardPage pageFieldMappings;

        private CsvFieldMappingView m_csvFieldMappingsUI;

        private WizardPage pageImporting;

        private ctlProgress m_ctlProgress;

        private WizardPage CSVPresetSelection;

        private CsvPresetsControl m_cSVPresets1;

        private WizardPage pageSynchronizationOptions;

        private GroupControl groupControl1;

        private CsvSynchronizationOptionsControl csvSynchronizationUI;

        /// <summary>
        /// Until the parsing page is entered, this instance carries only the file path set by the
        /// constructor.
        /// </summary>
        private CSVImportSettings m_settings = new CSVImportSettings();
    }
}
