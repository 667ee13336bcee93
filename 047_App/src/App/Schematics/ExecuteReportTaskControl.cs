/*
 * Edits a scheduled report task: which report to run, its timeout, the export format and that
 * format's detailed settings, an optional password-protected ZIP, and whether to save, email or
 * print the result. Assigning DataSource stores the task and binds it to ActionBindingSource, so
 * the designer's bindings write most edits straight into task properties. Export settings are kept
 * in a separate ExportOptions object and stored on the task as an XML string. RefreshFromTask
 * restores that object from the XML, and SaveOptionsToTask writes it back; reading DataSource
 * calls SaveOptionsToTask first. UpdateBindings enables or shows layout items to match the check
 * boxes and the format, and each change handler calls it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraPrinting;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.Util;
using ReportExportOptions = IXLAVO.Integriti.SharedTypes.DTO.ReportExportOptions;

namespace App.Schematics
{
	/// <summary>
	/// Control to configure an ExecuteReportTaskAction
	/// </summary>
	public class ExecuteReportTaskControl : XtraUserControl, ITaskActionEditor
	{
        /// <summary>
        /// The ExecuteReportTaskAction item being edited
        /// </summary>
		private IXLAVO.Integriti.Scheduler.Actions.ExecuteReportTaskAction _taskAction;


        /// <summary>
        /// Holds DevExpress export settings for every format at once. It is created in the
        /// constructor, filled from the task's XML in RefreshFromTask, and edited per format
        /// through the settings dialog.
        /// </summary>
        private ExportOptions exportOptions;
        /// <summary>
        /// The ExecuteReportTaskAction item being edited
        /// </summary>
		public TaskAction DataSource
		{
			// Reading is not free of side effects: the current export options are first serialized
			// into the task, so the caller gets a task whose XmlExportOptions matches any dialog
			// edits.
			get
			{
                SaveOptionsToTask();
                return _taskAction;
			}
			set
			{
                // A task of another action type becomes null here, and RefreshFromTask then binds
                // null and skips loading options and the report.
                _taskAction = value as ExecuteReportTaskAction;
                RefreshFromTask();
			}
		}

        /// <summary>
        /// Binds the task to the editors, then loads what the bindings don't cover: the export
        /// options from XML and the report object for ReportToRunId. When XmlExportOptions is
        /// blank, neither the report lookup nor UpdateBindings runs here.
        /// </summary>
        public void RefreshFromTask()
        {
            ActionBindingSource.DataSource = _taskAction;
            if (_taskAction != null && !string.IsNullOrWhiteSpace(_taskAction.XmlExportOptions))
            {
                // A malformed or incompatible XML string throws inside this block; the exception
                // is ignored and loading goes on with the report lookup.
                try
                {
                    using (var ms = new MemoryStream())
                    {
                        // The XML text is written as UTF-8 into a memory stream. Flush pushes the
                        // writer's buffer into the stream, and rewinding to 0 lets
                        // RestoreFromStream read from the start.
                        System.IO.StreamWriter sw = new StreamWriter(ms, System.Text.Encoding.UTF8);
                        sw.Write(_taskAction.XmlExportOptions);
                        sw.Flush();
                        ms.Position = 0;
                        exportOptions.RestoreFromStream(ms);
                    }

                }
                catch (Exception)
                {
                    // that's fine, carry on
                }
                // The editor shows the report entity found for the stored ID, while the ID itself
                // stays on the task unchanged.
                txtReport.EditValue = ClientContext.ClientSession.DataServices.GetObjectById<ReportDefinition>(_taskAction.ReportToRunId);

                UpdateBindings();
            }
        }

        /// <summary>
        /// The reverse of the restore in RefreshFromTask: the options are saved to a stream as XML,
        /// the stream is rewound, and the text is read back as UTF-8 into the task. It runs on
        /// every read of DataSource.
        /// </summary>
        public void SaveOptionsToTask()
        {
            // store the Export Options as an XML string
            if (exportOptions != null)
            {
                using (var stream = new MemoryStream())
                {
                    exportOptions.SaveToStream(stream);
                    stream.Position = 0;
                    StreamReader sr = new StreamReader(stream, System.Text.Encoding.UTF8);
                    _taskAction.XmlExportOptions = sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Returns false when saving is on with a blank path, or printing is on with no printer.
        /// For example, SaveToDisk true with SaveDirectory "  " fails. Every other combination
        /// passes, including one with no output chosen.
        /// </summary>
        public bool ValidateInput()
        {
            if (_taskAction.SaveToDisk && string.IsNullOrWhiteSpace(_taskAction.SaveDirectory))
            {
                return false;
            }
            else if (_taskAction.Print && string.IsNullOrWhiteSpace(_taskAction.PrinterName))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecuteReportTaskControl"/> class.
        /// </summary>
		public ExecuteReportTaskControl()
		{
			// Must come first, because it creates the combo boxes filled below.
			InitializeComponent();
            exportOptions = new ExportOptions();
            // Selecting index 0 gives the format combo a value before any task is bound, so
            // GetCurrentOptionsBase has a format to switch on.
            ActionHelpers.PopulateEnumItems(cboExportFormat, typeof(ReportExportOptions.ReportExportTypes));
            cboExportFormat.SelectedIndex = 0;
            // If listing the printers or selecting the first one throws, printing is unchecked and
            // its check box disabled, so Print can't be turned on without a printer list.
            try
            {
                foreach (string s in PrinterSettings.InstalledPrinters)
                {
                    cboPrinter.Properties.Items.Add(s);
                }
                cboPrinter.SelectedIndex = 0;
            }
            catch (Exception)
            {
                chkPrint.Checked = false;
                chkPrint.Enabled = false;
            }

            // Lets a save path written as a format string display in resolved form while the
            // stored value is left as typed.
            txtSaveDirectory.CustomDisplayText += new CustomDisplayTextEventHandler(txtSaveDirectory_CustomDisplayText);
		}


        /// <summary>
        /// A non-blank value starting with "&lt;" is resolved against the task's context type and
        /// shown in place of the raw text. Any other path shows as typed. Because this goes through
        /// the DataSource getter, each call also serializes the export options into the task.
        /// </summary>
        void txtSaveDirectory_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            if (e.Value != null && !string.IsNullOrWhiteSpace(e.Value.ToString()))
            {
                if (e.Value != null && e.Value.ToString().StartsWith("<"))
                {
                    string formattedValue = new IXLAVO.Util.FormatString.FormatStringConverter(DataSource.ContextType,
                    e.Value.ToString()).GetValue();
                    e.DisplayText = formattedValue;
                }
            }
        }


        /// <summary>
        /// Shows the export options dialog for the selected format
        /// </summary>
        private void ShowExportOptionsDialog()
        {
            // Returns early when the selected format has no settings object, so no dialog opens.
            var options = GetCurrentOptionsBase();
            if (options == null)
                return;

            var controllersExportModes = new List<ExportOptionKind>();

            // The dialog edits a clone, so Cancel leaves the live settings untouched.
            var optionsCopy = DevExpress.XtraPrinting.Native.ExportOptionsHelper.CloneOptions(options);

            // The controller found for the options' type decides which setting lines the dialog
            // lists and which caption it shows.
            var optionController = DevExpress.XtraPrinting.Native.ExportOptionsControllers.ExportOptionsControllerBase.GetControllerByOptions(options);

            // Every value of each export-mode enum is passed as available, and the results are
            // cast to BaseLine for LinesForm.
            var exportLines = optionController.GetExportLines(
                optionsCopy,
                new DevExpress.XtraPrinting.Native.Lines.LineFactory(),
                new DevExpress.XtraPrinting.Native.AvailableExportModes(
                Enum.GetValues(typeof(RtfExportMode)).Cast<RtfExportMode>(),
                Enum.GetValues(typeof(DocxExportMode)).Cast<DocxExportMode>(),
                Enum.GetValues(typeof(HtmlExportMode)).Cast<HtmlExportMode>(),
                Enum.GetValues(typeof(ImageExportMode)).Cast<ImageExportMode>(),
                Enum.GetValues(typeof(XlsExportMode)).Cast<XlsExportMode>(),
                Enum.GetValues(typeof(XlsxExportMode)).Cast<XlsxExportMode>()),
                controllersExportModes)
                .Select(c => (DevExpress.XtraPrinting.Native.Lines.BaseLine)c)
                .ToArray();

            // A format with no editable lines opens no dialog.
            if (exportLines.Length == 0)
                return;

            using (var form = new DevExpress.XtraPrinting.Native.Lines.LinesForm(
                exportLines,
                new DevExpress.LookAndFeel.UserLookAndFeel(optionsCopy),
                DevExpress.XtraPrinting.Localization.PreviewLocalizer.GetString(optionController.CaptionStringId)))
            {
                // Only OK copies the edited clone back into the shared ExportOptions. The change
                // reaches the task at the next SaveOptionsToTask.
                if (DevExpress.XtraPrinting.Native.DialogRunner.ShowDialog(form) == DialogResult.OK)
                    options.Assign(optionsCopy);

            }
        }
        private void btnChangeSettings_Click(object sender, EventArgs e)
        {
            ShowExportOptionsDialog();
        }



        /// <summary>
        /// Get the data element for format the user has set
        /// </summary>
        private ExportOptionsBase GetCurrentOptionsBase()
        {
            // Guards the case where the options object is missing, so callers only ever get null
            // rather than an exception.
            if (exportOptions == null)
                return null;

            // Csv and CsvEncrypt share the Csv options, so a change made under one
            // format also applies to the other. A format not listed here returns null, and no
            // settings dialog opens.
            switch ((ReportExportOptions.ReportExportTypes)cboExportFormat.EditValue)
            {
                case ReportExportOptions.ReportExportTypes.Csv:
                case ReportExportOptions.ReportExportTypes.CsvEncrypt:
                    return exportOptions.Csv;
                case ReportExportOptions.ReportExportTypes.Html:
                    return exportOptions.Html;
                case ReportExportOptions.ReportExportTypes.Image:
                    return exportOptions.Image;
                case ReportExportOptions.ReportExportTypes.Mht:
                    return exportOptions.Mht;
                case ReportExportOptions.ReportExportTypes.Pdf:
                    return exportOptions.Pdf;
                case ReportExportOptions.ReportExportTypes.Rtf:
                    return exportOptions.Rtf;
                case ReportExportOptions.ReportExportTypes.Text:
                    return exportOptions.Text;
                case ReportExportOptions.ReportExportTypes.Xls:
                    return exportOptions.Xls;
                case ReportExportOptions.ReportExportTypes.Xlsx:
                    return exportOptions.Xlsx;
            }
            return null;
        }

        /// <summary>
        /// Recomputes enabled and visible state from the editors' current values. The printer item
        /// follows Print, and both the save path and Format String button follow Save.
        /// </summary>
        private void UpdateBindings()
        {
            layoutItemPrinterName.Enabled = chkPrint.Checked;
            layoutItemSaveDirectory.Enabled = chkSave.Checked;
            layoutItemFormatString.Enabled = chkSave.Checked;

            // The password field shows when the encrypted ZIP box is checked or the format is
            // CsvEncrypt. The is test keeps the cast from failing when EditValue is null or not
            // the enum, such as before a task is bound.
            layoutItemPassword.Visibility = chkExportToEncryptedZip.Checked || cboExportFormat.EditValue is ReportExportOptions.ReportExportTypes && (ReportExportOptions.ReportExportTypes)cboExportFormat.EditValue == ReportExportOptions.ReportExportTypes.CsvEncrypt ?
                DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        private void btnBrowseFile_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Only the ellipsis button opens the file dialog.
            if(e.Button.Kind== DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    // Picks the default extension: "zip" for an encrypted ZIP, the image subformat
                    // for Image (for example Png gives "png"), and otherwise the export type's
                    // name in lower case (Pdf gives "pdf").
                    if (_taskAction.ExportToEncryptedZip)
                    {
                        sfd.DefaultExt = "zip";
                    }
                    else if (_taskAction.ExportFormat == ReportExportOptions.ReportExportTypes.Image)
                    {
                        sfd.DefaultExt = this.exportOptions.Image.Format.ToString().ToLower();
                    }
                    else
                    {
                        sfd.DefaultExt = Enum.GetName(typeof(ReportExportOptions.ReportExportTypes), _taskAction.ExportFormat).ToLower();
                    }
                    // The filter lists the current extension first, then all files.
                    sfd.Filter = string.Format("Current Type|*.{0}|All Files|*.*", sfd.DefaultExt);

                    // set initial folder if we have a path already
                    if (!string.IsNullOrWhiteSpace(txtSaveDirectory.EditValue as string))
                    {
                        // An existing path is split into its folder and its name without an
                        // extension, so the dialog opens where the last file was chosen.
                        sfd.InitialDirectory = Path.GetDirectoryName(txtSaveDirectory.EditValue as string);
                        sfd.FileName = Path.GetFileNameWithoutExtension(txtSaveDirectory.EditValue as string);
                    }

                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        // The full chosen file path, not only a folder, is written to both the
                        // editor and SaveDirectory.
                        txtSaveDirectory.EditValue = sfd.FileName;
                        _taskAction.SaveDirectory = sfd.FileName;
                    }
                }
            }
        }

        private void btnFormatStringPath_Click(object sender, EventArgs e)
        {
            // The result of the format string editor replaces SaveDirectory, and the editor is
            // then refreshed from it.
            _taskAction.SaveDirectory = FormatStringEditorForm.EditFormatString(txtSaveDirectory.EditValue as string, DataSource.ContextType);
            txtSaveDirectory.EditValue = _taskAction.SaveDirectory;
        }

        private void cboExportFormat_SelectedValueChanged(object sender, EventArgs e)
        {
            UpdateBindings();
        }

        private void chkExportToEncryptedZip_EditValueChanged(object sender, EventArgs e)
        {
            UpdateBindings();
        }

        private void chkPrint_CheckedChanged(object sender, EventArgs e)
        {
            UpdateBindings();
        }

        private void chkSave_CheckedChanged(object sender, EventArgs e)
        {
            UpdateBindings();
        }

        private void txtReport_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // The Delete button clears the displayed report and the ReportToRunId on the task.
            if(e.Button.Kind== DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                txtReport.EditValue = null;
                // Resets the ID to its type's default value, so the task no longer refers to any
                // report.
                _taskAction.ReportToRunId = default;
                return;
            }

            // Any button other than Delete opens the report picker.
            ReportDefinition rptDef = FindEntityForm.SelectObject<ReportDefinition>((IEnumerable<FindEntityForm.EntityCategory>)null, FindEntityForm.CategoryLoadMode.Combined, (IXLAVO.Integriti.DbObjects.ControllerBase)null, 0);

            // A cancelled pick returns null and keeps the current report.
            if (rptDef == null)
                return;
            txtReport.EditValue = rptDef;
            // The editor holds the report object, but only its ID is stored on the task.
            _taskAction.ReportToRunId = rptDef.ID;
        }

        private void txtPassword_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Each click flips masking and swaps the glyph to match: an eye while masked, an eye
            // with a slash while the text is visible.
            txtPassword.Properties.UseSystemPasswordChar = !txtPassword.Properties.UseSystemPasswordChar;
            EditorButton toggleButton = txtPassword.Properties.Buttons.Cast<EditorButton>().FirstOrDefault(b => b.Kind == ButtonPredefines.Glyph);
            if (toggleButton == null)
                return;
            toggleButton.ImageOptions.SvgImage = txtPassword.Properties.UseSystemPasswordChar ? ImageResources.Icon_Eye : ImageResources.Icon_Eye_Slash;
        }

        /// <summary>
        /// Clearing the password makes the toggle button visible again. Non-empty text returns
        /// early and leaves its visibility as it is.
        /// </summary>
        private void txtPassword_EditValueChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtPassword.Text))
                return;
            EditorButton toggleButton = txtPassword.Properties.Buttons.Cast<EditorButton>().FirstOrDefault(b => b.Kind == ButtonPredefines.Glyph);
            if (toggleButton == null)
                return;
            toggleButton.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns ActionBindingSource.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private IRHyperlinkEdit txtReport;
        private BindingSource ActionBindingSource;
        private ImageComboBoxEdit cboExportFormat;
        private SimpleButton btnChangeSettings;
        private CheckEdit chkSave;
        private CheckEdit chkEmail;
        private CheckEdit chkPrint;
        private ComboBoxEdit cboPrinter;
        private CheckEdit chkSkipIfReportEmpty;
        private SimpleButton btnFormatStringPath;
        private TimeSpanEdit timeSpanActionWaitForDataLoad;
        private LayoutControl layoutControl1;
        private ButtonEdit txtSaveDirectory;
        private LayoutControlGroup Root;
        private LayoutControlItem layoutItemReport;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlItem layoutItemExecutionTimeout;
        private LayoutControlItem layoutItemFormat;
        private LayoutControlItem layoutItemChangeSettings;
        private EmptySpaceItem emptySpaceItem2;
        private LayoutControlItem layoutItemSaveDirectory;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutItemFormatString;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutItemPrinterName;
        private LayoutControlItem layoutItemPassword;
        private ButtonEdit txtPassword;
        private CheckEdit chkExportToEncryptedZip;
        private LayoutControlItem layoutControlItem2;

        /// <summary>
        /// Designer layout. Each DataBindings entry ties an editor's EditValue to an
        /// ExecuteReportTaskAction property by name, so those names must match the task's
        /// properties. BeginInit and SuspendLayout are paired with EndInit and ResumeLayout at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
            SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject3 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject4 = new SerializableAppearanceObject();
            this.cboExportFormat = new ImageComboBoxEdit();
            this.ActionBindingSource = new BindingSource(this.components);
            this.layoutControl1 = new LayoutControl();
            this.chkExportToEncryptedZip = new CheckEdit();
            this.chkSkipIfReportEmpty = new CheckEdit();
            this.cboPrinter = new ComboBoxEdit();
            this.chkPrint = new CheckEdit();
            this.btnFormatStringPath = new SimpleButton();
            this.chkEmail = new CheckEdit();
            this.timeSpanActionWaitForDataLoad = new TimeSpanEdit();
            this.txtReport = new IRHyperlinkEdit();
            this.btnChangeSettings = new SimpleButton();
            this.txtSaveDirectory = new ButtonEdit();
            this.chkSave = new CheckEdit();
            this.txtPassword = new ButtonEdit();
            this.Root = new LayoutControlGroup();
            this.layoutItemReport = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.layoutItemExecutionTimeout = new LayoutControlItem();
            this.layoutItemFormat = new LayoutControlItem();
            this.layoutItemChangeSettings = new LayoutControlItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.layoutItemSaveDirectory = new LayoutControlItem();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutItemFormatString = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.layoutControlItem5 = new LayoutControlItem();
            this.layoutItemPrinterName = new LayoutControlItem();
            this.layoutItemPassword = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.cboExportFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ActionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkExportToEncryptedZip.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSkipIfReportEmpty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboPrinter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSpanActionWaitForDataLoad.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSaveDirectory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSave.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemExecutionTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemChangeSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSaveDirectory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemFormatString)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPrinterName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // cboExportFormat
            // 
            this.cboExportFormat.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cboExportFormat.DataBindings.Add(new Binding("EditValue", this.ActionBindingSource, "ExportFormat", true));
            this.cboExportFormat.Location = new Point(112, 60);
            this.cboExportFormat.Name = "cboExportFormat";
            this.cboExportFormat.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.cboExportFormat.Size = new Size(353, 20);
            this.cboExportFormat.StyleController = this.layoutControl1;
            this.cboExportFormat.TabIndex = 3;
            this.cboExportFormat.SelectedValueChanged += new EventHandler(this.cboExportFormat_SelectedValueChanged);
            // 
            // ActionBindingSource
            // 
            this.ActionBindingSource.DataSource = typeof(IXLAVO.Integriti.Scheduler.Actions.ExecuteReportTaskAction);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.chkExportToEncryptedZip);
            this.layoutControl1.Controls.Add(this.chkSkipIfReportEmpty);
            this.layoutControl1.Controls.Add(this.cboPrinter);
            this.layoutControl1.Controls.Add(this.chkPrint);
            this.layoutControl1.Controls.Add(this.btnFormatStringPath);
            this.layoutControl1.Controls.Add(this.chkEmail);
            this.layoutControl1.Controls.Add(this.timeSpanActionWaitForDataLoad);
            this.layoutControl1.Controls.Add(this.txtReport);
            this.layoutControl1.Controls.Add(this.cboExportFormat);
            this.layoutControl1.Controls.Add(this.btnChangeSettings);
            this.layoutControl1.Controls.Add(this.txtSaveDirectory);
            this.layoutControl1.Controls.Add(this.chkSave);
            this.layoutControl1.Controls.Add(this.txtPassword);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Location = new Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(2);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(542, 156, 650, 400);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new Size(477, 238);
            this.layoutControl1.TabIndex = 18;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // chkExportToEncryptedZip
            // 
            this.chkExportToEncryptedZip.DataBindings.Add(new Binding("EditValue", this.ActionBindingSource, "ExportToEncryptedZip", true));
            this.chkExportToEncryptedZip.Location = new Point(12, 84);
            this.chkExportToEncryptedZip.Name = "chkExportToEncryptedZip";
            this.chkExportToEncryptedZip.Properties.Caption = TS.Translate("Export to password-protected ZIP");
            this.chkExportToEncryptedZip.Size = new Size(224, 20);
            this.chkExportToEncryptedZip.StyleController = this.layoutControl1;
            this.chkExportToEncryptedZip.TabIndex = 19;
            this.chkExportToEncryptedZip.EditValueChanged += new EventHandler(this.chkExportToEncryptedZip_EditValueChanged);
            // 
            // chkSkipIfReportEmpty
            // 
            this.chkSkipIfReportEmpty.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.chkSkipIfReportEmpty.DataBindings.Add(new Binding("EditValue", this.ActionBindingSource, "SkipIfReportEmpty", true));
            this.chkSkipIfReportEmpty.Location = new Point(232, 160);
            this.chkSkipIfReportEmpty.Name = "chkSkipIfReportEmpty";
            this.chkSkipIfReportEmpty.Properties.Caption = TS.Translate("Skip If Report Empty");
            this.chkSkipIfReportEmpty.Size = new Size(233, 20);
            this.chkSkipIfReportEmpty.StyleController = this.layoutControl1;
            this.chkSkipIfReportEmpty.TabIndex = 13;
            // 
            // cboPrinter
            // 
            this.cboPrinter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cboPrinter.DataBindings.Add(new Binding("EditValue", this.ActionBindingSource, "PrinterName", true));
            this.cboPrinter.Enabled = false;
            this.cboPrinter.Location = new Point(235, 184);
            this.cboPrinter.Name = "cboPrinter";
            this.cboPrinter.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.cboPrinter.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.cboPrinter.Size = new Size(230, 20);
            this.cboPrinter.StyleController = this.layoutControl1;
            this.cboPrinter.TabIndex = 10;
            // 
            // chkPrint
            // 
            this.chkPrint.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.chkPrint.DataBindings.Add(new Binding("EditValue", this.ActionBindingSource, "Print", true));
            this.chkPrint.Location = new Point(12, 184);
            this.chkPrint.Name = "chkPrint";
            this.chkPrint.Properties.Caption = TS.Translate("Print Report");
            this.chkPrint.Size = new Size(119, 20);
            this.chkPrint.StyleController = this.layoutControl1;
            this.chkPrint.TabIndex = 8;
            this.chkPrint.CheckedChanged += new EventHandler(this.chkPrint_CheckedChanged);
            // 
            // btnFormatStringPath
            // 
            this.btnFormatStringPath.Location = new Point(381, 134);
            this.btnFormatStringPath.Name = "btnFormatStringPath";
            this.btnFormatStringPath.Size = new Size(84, 22);
            this.btnFormatStringPath.StyleController = this.layoutControl1;
            this.btnFormatStringPath.TabIndex = 15;
            this.btnFormatStringPath.Text = TS.Translate("Format String...");
            this.btnFormatStringPath.Click += new EventHandler(this.btnFormatStringPath_Click);
            // 
            // chkEmail
            // 
            this.chkEmail.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.chkEmail.DataBindings.Add(new Binding("EditValue", this.ActionBindingSource, "SendAsEmail", true));
            this.chkEmail.Location = new Point(12, 160);
            this.chkEmail.Name = "chkEmail";
            this.chkEmail.Properties.Caption = TS.Translate("Set As Email Attachment");
            this.chkEmail.Size = new Size(216, 20);
            this.chkEmail.StyleController = this.layoutControl1;
            this.chkEmail.TabIndex = 7;
            // 
            // timeSpanActionWaitForDataLoad
            // 
            this.timeSpanActionWaitForDataLoad.DataBindings.Add(new Binding("EditValue", this.ActionBindingSource, "TaskExecutionTimeout", true));
            this.timeSpanActionWaitForDataLoad.EditValue = TimeSpan.Parse("00:00:00");
            this.timeSpanActionWaitForDataLoad.Location = new Point(112, 36);
            this.timeSpanActionWaitForDataLoad.Name = "timeSpanActionWaitForDataLoad";
            this.timeSpanActionWaitForDataLoad.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.timeSpanActionWaitForDataLoad.Properties.MaskSettings.Set("mask", "hh.mm:ss");
            this.timeSpanActionWaitForDataLoad.Size = new Size(353, 20);
            this.timeSpanActionWaitForDataLoad.StyleController = this.layoutControl1;
            this.timeSpanActionWaitForDataLoad.TabIndex = 16;
            // 
            // txtReport
            // 
            this.txtReport.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtReport.Location = new Point(12, 12);
            this.txtReport.Name = "irHyperlinkReport";
            this.txtReport.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Delete),
            new EditorButton()});
            this.txtReport.Properties.ReadOnly = false;
            this.txtReport.Size = new Size(453, 20);
            this.txtReport.StyleController = this.layoutControl1;
            this.txtReport.TabIndex = 1;
            this.txtReport.ButtonPressed += new ButtonPressedEventHandler(this.txtReport_ButtonPressed);
            // 
            // btnChangeSettings
            // 
            this.btnChangeSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.btnChangeSettings.Location = new Point(106, 108);
            this.btnChangeSettings.Name = "btnChangeSettings";
            this.btnChangeSettings.Size = new Size(359, 22);
            this.btnChangeSettings.StyleController = this.layoutControl1;
            this.btnChangeSettings.TabIndex = 4;
            this.btnChangeSettings.Text = TS.Translate("Change Settings");
            this.btnChangeSettings.Click += new EventHandler(this.btnChangeSettings_Click);
            // 
            // txtSaveDirectory
            // 
            this.txtSaveDirectory.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSaveDirectory.DataBindings.Add(new Binding("EditValue", this.ActionBindingSource, "SaveDirectory", true));
            this.txtSaveDirectory.Location = new Point(106, 134);
            this.txtSaveDirectory.Name = "txtSaveDirectory";
            this.txtSaveDirectory.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.txtSaveDirectory.Size = new Size(271, 20);
            this.txtSaveDirectory.StyleController = this.layoutControl1;
            this.txtSaveDirectory.TabIndex = 9;
            this.txtSaveDirectory.ButtonPressed += new ButtonPressedEventHandler(this.btnBrowseFile_ButtonClick);
            // 
            // chkSave
            // 
            this.chkSave.DataBindings.Add(new Binding("EditValue", this.ActionBindingSource, "SaveToDisk", true));
            this.chkSave.Location = new Point(12, 134);
            this.chkSave.Name = "chkSave";
            this.chkSave.Properties.Caption = TS.Translate("Save As");
            this.chkSave.Size = new Size(90, 20);
            this.chkSave.StyleController = this.layoutControl1;
            this.chkSave.TabIndex = 6;
            this.chkSave.CheckedChanged += new EventHandler(this.chkSave_CheckedChanged);
            // 
            // txtPassword
            // 
            this.txtPassword.DataBindings.Add(new Binding("EditValue", this.ActionBindingSource, "UIPassword", true));
            this.txtPassword.Location = new Point(291, 84);
            this.txtPassword.Margin = new System.Windows.Forms.Padding(2);
            this.txtPassword.Name = "txtPassword";
            editorButtonImageOptions1.SvgImage = ImageResources.Icon_Eye;
            editorButtonImageOptions1.SvgImageSize = new Size(16, 12);
            this.txtPassword.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Glyph, "", -1, true, false, false, editorButtonImageOptions1, new KeyShortcut(Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, ToolTipAnchor.Default)});
            this.txtPassword.Properties.UseSystemPasswordChar = true;
            this.txtPassword.Size = new Size(174, 20);
            this.txtPassword.StyleController = this.layoutControl1;
            this.txtPassword.TabIndex = 18;
            this.txtPassword.ButtonClick += new ButtonPressedEventHandler(this.txtPassword_ButtonClick);
            this.txtPassword.EditValueChanged += new EventHandler(this.txtPassword_EditValueChanged);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new BaseLayoutItem[] {
            this.layoutItemReport,
            this.emptySpaceItem1,
            this.layoutItemExecutionTimeout,
            this.layoutItemFormat,
            this.layoutItemChangeSettings,
            this.emptySpaceItem2,
            this.layoutItemSaveDirectory,
            this.layoutControlItem1,
            this.layoutItemFormatString,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutItemPrinterName,
            this.layoutControlItem2,
            this.layoutItemPassword});
            this.Root.Name = "Root";
            this.Root.Size = new Size(477, 238);
            this.Root.TextVisible = false;
            // 
            // layoutItemReport
            // 
            this.layoutItemReport.Control = this.txtReport;
            this.layoutItemReport.Location = new Point(0, 0);
            this.layoutItemReport.Name = "layoutItemReport";
            this.layoutItemReport.Size = new Size(457, 24);
            this.layoutItemReport.TextSize = new Size(0, 0);
            this.layoutItemReport.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new Point(0, 196);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(457, 22);
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // layoutItemExecutionTimeout
            // 
            this.layoutItemExecutionTimeout.Control = this.timeSpanActionWaitForDataLoad;
            this.layoutItemExecutionTimeout.Location = new Point(0, 24);
            this.layoutItemExecutionTimeout.Name = "layoutItemExecutionTimeout";
            this.layoutItemExecutionTimeout.Size = new Size(457, 24);
            this.layoutItemExecutionTimeout.Text = TS.Translate("Execution Timeout");
            this.layoutItemExecutionTimeout.TextSize = new Size(88, 13);
            // 
            // layoutItemFormat
            // 
            this.layoutItemFormat.Control = this.cboExportFormat;
            this.layoutItemFormat.Location = new Point(0, 48);
            this.layoutItemFormat.Name = "layoutItemFormat";
            this.layoutItemFormat.Size = new Size(457, 24);
            this.layoutItemFormat.Text = TS.Translate("Format");
            this.layoutItemFormat.TextSize = new Size(88, 13);
            // 
            // layoutItemChangeSettings
            // 
            this.layoutItemChangeSettings.Control = this.btnChangeSettings;
            this.layoutItemChangeSettings.Location = new Point(94, 96);
            this.layoutItemChangeSettings.Name = "layoutItemChangeSettings";
            this.layoutItemChangeSettings.Size = new Size(363, 26);
            this.layoutItemChangeSettings.TextSize = new Size(0, 0);
            this.layoutItemChangeSettings.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new Point(0, 96);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new Size(94, 26);
            this.emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // layoutItemSaveDirectory
            // 
            this.layoutItemSaveDirectory.Control = this.txtSaveDirectory;
            this.layoutItemSaveDirectory.Location = new Point(94, 122);
            this.layoutItemSaveDirectory.Name = "layoutItemSaveDirectory";
            this.layoutItemSaveDirectory.Size = new Size(275, 26);
            this.layoutItemSaveDirectory.TextSize = new Size(0, 0);
            this.layoutItemSaveDirectory.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.chkSave;
            this.layoutControlItem1.Location = new Point(0, 122);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(94, 26);
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutItemFormatString
            // 
            this.layoutItemFormatString.Control = this.btnFormatStringPath;
            this.layoutItemFormatString.Location = new Point(369, 122);
            this.layoutItemFormatString.Name = "layoutItemFormatString";
            this.layoutItemFormatString.Size = new Size(88, 26);
            this.layoutItemFormatString.TextSize = new Size(0, 0);
            this.layoutItemFormatString.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.chkEmail;
            this.layoutControlItem3.Location = new Point(0, 148);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new Size(220, 24);
            this.layoutControlItem3.TextSize = new Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.chkSkipIfReportEmpty;
            this.layoutControlItem4.Location = new Point(220, 148);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new Size(237, 24);
            this.layoutControlItem4.TextSize = new Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.chkPrint;
            this.layoutControlItem5.Location = new Point(0, 172);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new Size(123, 24);
            this.layoutControlItem5.TextSize = new Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutItemPrinterName
            // 
            this.layoutItemPrinterName.Control = this.cboPrinter;
            this.layoutItemPrinterName.Location = new Point(123, 172);
            this.layoutItemPrinterName.Name = "layoutItemPrinterName";
            this.layoutItemPrinterName.Size = new Size(334, 24);
            this.layoutItemPrinterName.Text = TS.Translate("Printer Name");
            this.layoutItemPrinterName.TextSize = new Size(88, 13);
            // 
            // layoutItemPassword
            // 
            this.layoutItemPassword.Control = this.txtPassword;
            this.layoutItemPassword.Location = new Point(228, 72);
            this.layoutItemPassword.Name = "layoutItemPassword";
            this.layoutItemPassword.Size = new Size(229, 24);
            this.layoutItemPassword.Text = TS.Translate("Password");
            this.layoutItemPassword.TextAlignMode = TextAlignModeItem.AutoSize;
            this.layoutItemPassword.TextSize = new Size(46, 13);
            this.layoutItemPassword.TextToControlDistance = 5;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.chkExportToEncryptedZip;
            this.layoutControlItem2.Location = new Point(0, 72);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new Size(228, 24);
            this.layoutControlItem2.TextSize = new Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // ExecuteReportTaskControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ctlExecuteReportTaskAction";
            this.Size = new Size(477, 238);
            ((System.ComponentModel.ISupportInitialize)(this.cboExportFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ActionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkExportToEncryptedZip.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSkipIfReportEmpty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboPrinter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeSpanActionWaitForDataLoad.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSaveDirectory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSave.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemExecutionTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemChangeSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSaveDirectory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemFormatString)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPrinterName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
