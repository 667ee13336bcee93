/*
 * A DevExpress user control that gathers the settings for a CCTV export and hands them to its host
 * through the ExportRequested event. The export can be a video clip around a chosen time, a
 * snapshot, or the current frame. Each save button first writes Command, StartTime, EndTime,
 * SaveToFile and either SaveDirectory or EvidenceComment into public properties, then raises the
 * event, so a handler reads those properties rather than the event arguments. AllowedExports and
 * the current-frame check box together decide which of the time editor, the video group and the
 * snapshot group are enabled. Setting Target rewrites the file-name and comment templates, which
 * hold brace-delimited tokens for a format-string editor.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.Integration.Interface;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.Client;

namespace App.Schematics
{
    public partial class CctvExportControl : XtraUserControl
    {
        /// <summary>
        /// Starts with the export time set to now, 5 seconds before and 20 seconds after. Setting
        /// the slider values goes through their EditValueChanged handlers, which rewrite the
        /// captions that the designer set to 0s. Target is still null here, so UpdateFileName takes
        /// its default branch.
        /// </summary>
        public CctvExportControl()
        {
            InitializeComponent();
            dateEditExportTime.DateTimeOffset = DateTimeOffset.Now;
            this.trackBarBefore.Value = 5;
            this.trackBarAfter.Value = 20;
            UpdateFileName();
        }

        public event EventHandler ExportRequested;
        /// <summary>
        /// Passes empty EventArgs, because the export settings travel in the control's properties;
        /// if nothing is subscribed, nothing happens.
        /// </summary>
        private void RaiseExportCommand()
        {
            ExportRequested?.Invoke(this, new EventArgs());
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public InterfaceTypes.ExportCommand Command { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SaveToFile { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SaveDirectory { get; set; }

        /// <summary>
        /// Reads the file-name box each time it is called, unlike the other properties, which
        /// change only when a save button is clicked.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FileName => this.txtFileName.Text;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTimeOffset StartTime { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTimeOffset EndTime { get; set; }

        /// <summary>
        /// Only the evidence-vault buttons set this; a Save As click leaves the earlier value in
        /// place.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string EvidenceComment { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SaveAsVisible
        {
            // Write-only; it shows or hides the snapshot and clip Save As buttons together.
            set { layoutItemSaveSnapshotAs.Visibility = layoutItemSaveClipAs.Visibility = value ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTimeOffset ExportTime
        {
            set { dateEditExportTime.DateTimeOffset = value; }
        }

        private DBObject _target;
        public DBObject Target
        {
            get { return _target; }
            set
            {
                _target = value;
                // Replaces any file name or comment the user has already typed with the templates
                // for the new target.
                UpdateFileName();
            }
        }

        private InterfaceTypes.ExportCommand _supportedExportCommands;
        /// <summary>
        /// Example: when only ExportCurrentFrame is set, the check box is enabled and checked, the
        /// video group is disabled, and the snapshot group stays enabled. When both ExportSnapshot
        /// and ExportCurrentFrame are set, the box is enabled but unchecked. When only ExportVideo
        /// is set, the box is disabled and the snapshot group is off.
        /// </summary>
        public InterfaceTypes.ExportCommand AllowedExports
        {
            get { return _supportedExportCommands; }
            set
            {
                _supportedExportCommands = value;
                layoutGroupExportVideo.Enabled = _supportedExportCommands.HasFlag(InterfaceTypes.ExportCommand.ExportVideo);
                chkCurrentFrame.Enabled = _supportedExportCommands.HasFlag(InterfaceTypes.ExportCommand.ExportCurrentFrame);
                // If this changes Checked, chkCurrentFrame_CheckedChanged runs at this point and
                // can override the video-group state set just above.
                chkCurrentFrame.Checked = chkCurrentFrame.Enabled && !_supportedExportCommands.HasFlag(InterfaceTypes.ExportCommand.ExportSnapshot);
                layoutGroupExportSnapshot.Enabled = _supportedExportCommands.HasFlag(InterfaceTypes.ExportCommand.ExportSnapshot) || _supportedExportCommands.HasFlag(InterfaceTypes.ExportCommand.ExportCurrentFrame);
                // When the current frame is the only still export allowed, the snapshot group is
                // usable only while the box is checked.
                if (_supportedExportCommands.HasFlag(InterfaceTypes.ExportCommand.ExportCurrentFrame) && !_supportedExportCommands.HasFlag(InterfaceTypes.ExportCommand.ExportSnapshot))
                    layoutGroupExportSnapshot.Enabled = layoutGroupExportSnapshot.Enabled & chkCurrentFrame.Checked;
            }
        }

        private void UpdateFileName()
        {
            // A null Target matches none of the type patterns and falls through to the default
            // branch, which also clears the comment.
            switch (Target)
            {
                case Review review:
                    txtFileName.Text = "{TargetReview.Transition}Review_{ExportDevice}_{ExportStartTime}";
                    txtComment.Text = "{TargetReview.Text}";
                    break;
                case Alert alert:
                    txtFileName.Text = "Alert_{ExportDevice}_{ExportStartTime}";
                    txtComment.Text = "{TargetAlert.Message}";
                    break;
                case Entity entity:
                    txtFileName.Text = "{TargetEntity}_{ExportDevice}_{ExportStartTime}";
                    txtComment.Text = "{TargetEntity}";
                    break;
                default: 
                    txtFileName.Text = "{ExportDevice}_{ExportStartTime}";
                    txtComment.Text = "";
                    break;
            }
        }

        /// <summary>
        /// Rewrites the caption so it shows the slider's value in seconds; the slider range is 0 to
        /// 60.
        /// </summary>
        private void trackBarBefore_EditValueChanged(object sender, EventArgs e)
        {
            layoutItemTimeBefore.Text = TS.TranslateFS("Time Before: {0}s", trackBarBefore.Value);
        }

        private void trackBarAfter_EditValueChanged(object sender, EventArgs e)
        {
            layoutItemTimeAfter.Text = TS.TranslateFS("Time After: {0}s", trackBarAfter.Value);
        }

        /// <summary>
        /// Shows the bare value with an s suffix while the slider is dragged.
        /// </summary>
        private void trackBarBefore_BeforeShowValueToolTip(object sender, DevExpress.XtraEditors.TrackBarValueToolTipEventArgs e)
        {
            e.ShowArgs.ToolTip = $"{trackBarBefore.Value}s";
        }

        private void trackBarAfter_BeforeShowValueToolTip(object sender, DevExpress.XtraEditors.TrackBarValueToolTipEventArgs e)
        {
            e.ShowArgs.ToolTip = $"{trackBarAfter.Value}s";
        }

        private void dateEditExportTime_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            DateTimeOffset NewDate = (DateTimeOffset)e.NewValue;
            // DateTimeOffset comparison uses the UTC instant, so a time entered with a different
            // offset is checked correctly against now.
            if (NewDate > DateTimeOffset.Now)
            {
                System.Windows.Forms.MessageBox.Show(IXLAVO.Util.TS.TranslateFS("The selected time '{0}' is invalid. Please specify a time in the past.", NewDate.ToString()), IXLAVO.Util.TS.Translate("CCTV Export"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                // Cancelling keeps the editor's previous value.
                e.Cancel = true;
            }
        }

        private void dateEditExportTime_InvalidValue(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
        {
            // Only tells the user; e.ExceptionMode is left as it was, so the editor's own
            // invalid-value handling still applies.
            System.Windows.Forms.MessageBox.Show(IXLAVO.Util.TS.TranslateFS("Invalid time selected: '{0}'. Please try again.", e.ErrorText), IXLAVO.Util.TS.Translate("CCTV Export"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }


        private void btnSaveClipAs_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbDialog = new FolderBrowserDialog())
            {
                // Cancelling the folder dialog leaves every export property unchanged and raises
                // nothing.
                if (fbDialog.ShowDialog() == DialogResult.Cancel)
                    return;
                this.SaveDirectory = fbDialog.SelectedPath;
            }
            this.Command = InterfaceTypes.ExportCommand.ExportVideo;
            // Example: export time 12:00:00 with 5 before and 20 after gives StartTime 11:59:55
            // and EndTime 12:00:20.
            this.StartTime = dateEditExportTime.DateTimeOffset + TimeSpan.FromSeconds(-trackBarBefore.Value);
            this.EndTime = dateEditExportTime.DateTimeOffset + TimeSpan.FromSeconds(trackBarAfter.Value);
            this.SaveToFile = true;
            RaiseExportCommand();
        }

        private void btnSaveClipToEvidenceVault_Click(object sender, EventArgs e)
        {
            // Same clip range as Save As, but no folder is chosen, so SaveDirectory keeps whatever
            // an earlier Save As stored.
            this.Command = InterfaceTypes.ExportCommand.ExportVideo;
            this.StartTime = dateEditExportTime.DateTimeOffset + TimeSpan.FromSeconds(-trackBarBefore.Value);
            this.EndTime = dateEditExportTime.DateTimeOffset + TimeSpan.FromSeconds(trackBarAfter.Value);
            this.EvidenceComment = txtComment.Text;
            this.SaveToFile = false;
            RaiseExportCommand();
        }

        private void btnSaveSnapshotAs_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbDialog = new FolderBrowserDialog())
            {
                if (fbDialog.ShowDialog() == DialogResult.Cancel)
                    return;
                this.SaveDirectory = fbDialog.SelectedPath;
            }
            // The check box picks between the current frame and a snapshot at the chosen time.
            this.Command = chkCurrentFrame.Checked ? InterfaceTypes.ExportCommand.ExportCurrentFrame : InterfaceTypes.ExportCommand.ExportSnapshot;
            // StartTime is the export time moved back by the Time Before slider, for example
            // 12:00:00 with 5 gives 11:59:55.
            this.StartTime = dateEditExportTime.DateTimeOffset + TimeSpan.FromSeconds(-trackBarBefore.Value);
            // Still exports set EndTime to DateTimeOffset.MinValue.
            this.EndTime = DateTimeOffset.MinValue;
            this.SaveToFile = true;
            RaiseExportCommand();
        }

        private void btnSaveSnapshotToEvidenceVault_Click(object sender, EventArgs e)
        {
            this.Command = chkCurrentFrame.Checked ? InterfaceTypes.ExportCommand.ExportCurrentFrame : InterfaceTypes.ExportCommand.ExportSnapshot;
            // StartTime is the export time itself, with no slider adjustment.
            this.StartTime = dateEditExportTime.DateTimeOffset;
            this.EndTime = DateTimeOffset.MinValue;
            this.EvidenceComment = txtComment.Text;
            this.SaveToFile = false;
            RaiseExportCommand();
        }

        /// <summary>
        /// This also runs from the AllowedExports setter. While the box is checked, the time editor
        /// and the whole video group are disabled.
        /// </summary>
        private void chkCurrentFrame_CheckedChanged(object sender, EventArgs e)
        {
            layoutItemExportTime.Enabled = !chkCurrentFrame.Checked;
            layoutGroupExportVideo.Enabled = !chkCurrentFrame.Checked;
            if (_supportedExportCommands.HasFlag(InterfaceTypes.ExportCommand.ExportCurrentFrame) && !_supportedExportCommands.HasFlag(InterfaceTypes.ExportCommand.ExportSnapshot))
                layoutGroupExportSnapshot.Enabled = chkCurrentFrame.Checked;

        }

        /// <summary>
        /// Uses the same type order as UpdateFileName, so the editor offers the fields that match
        /// the target kind. A null target gets the base result type.
        /// </summary>
        private Type GetExportReturnedResultType()
        {
            switch (Target)
            {
                case Review review:
                    return typeof(ExportReviewCCTVFootageResultDetails);
                case Alert alert:
                    return typeof(ExportAlertCCTVFootageResultDetails);
                case Entity entity:
                    return typeof(ExportEntityCCTVFootageResultDetails);
                default:
                    return typeof(ExportCCTVFootageResultDetailsBase);
            }
        }

        private void txtFileName_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // Only the ellipsis button opens the editor; the designer adds a default EditorButton
            // to this box.
            if (e.Button.Kind != ButtonPredefines.Ellipsis)
                return;

            var format = FormatStringEditorForm.EditFormatString(txtFileName.Text, GetExportReturnedResultType());
            string formatResult = string.Empty;
            // An empty or whitespace result from the editor clears the box. Otherwise the format
            // is converted with a null source, and the converted text replaces the template.
            if (!String.IsNullOrWhiteSpace(format))
                formatResult = new IXLAVO.Util.FormatString.FormatStringConverter(null, format).GetValue(true);
            txtFileName.Text = formatResult;
        }

        private void txtComment_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // Same flow as the file-name box, applied to the evidence comment text.
            if (e.Button.Kind != ButtonPredefines.Ellipsis)
                return;

            var format = FormatStringEditorForm.EditFormatString(txtComment.Text, GetExportReturnedResultType());
            string formatResult = string.Empty;
            if (!String.IsNullOrWhiteSpace(format))
                formatResult = new IXLAVO.Util.FormatString.FormatStringConverter(null, format).GetValue(true);
            txtComment.Text = formatResult;
        }
    }
}
#pragma warning restore 1591
