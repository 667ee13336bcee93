/*
 * Restores a database from a chosen backup. A subclass of the restore dialog adds one checkbox,
 * and a worker creates that dialog and then performs the restore. For PostgreSQL, the worker can
 * also restore data from the backup's folder and records a partition event once. GetForm must run
 * before Restore, because GetForm stores the driver configuration that Restore reads.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using IXLAVO.SchemaManager;
using IXLAVO.Util;
using System;
using System.IO;
using System.Windows.Forms;

namespace App.Maintenance
{
    internal sealed class RestoreOptionsForm : frmRestoreDatabase
    {
        /// <summary>
        /// Checkbox added below the inherited controls; its state is read back through
        /// IsAutomaticUpgradeChecked.
        /// </summary>
        private CheckEdit checkEditRestoreGlobalisation;

        public RestoreOptionsForm(DriverConfiguration driverConfig)
            : base(driverConfig)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Reports whether the user ticked the added checkbox; Restore uses this to decide whether
        /// to restore the backup folder's data.
        /// </summary>
        public bool IsAutomaticUpgradeChecked()
        {
            return this.checkEditRestoreGlobalisation.Checked;
        }

        /// <summary>
        /// Runs after the base constructor, so the checkbox is added to the base dialog's existing
        /// controls; anchoring it bottom-left keeps it at the bottom when the dialog is resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkEditRestoreGlobalisation = new CheckEdit();
            this.checkEditRestoreGlobalisation.Properties.BeginInit();
            this.SuspendLayout();
            ComponentInitializer.Initialize(this);
            this.checkEditRestoreGlobalisation.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
            this.checkEditRestoreGlobalisation.Location = new System.Drawing.Point(12, 286);
            this.checkEditRestoreGlobalisation.Name = "checkEditRestoreGlobalisation";
            this.checkEditRestoreGlobalisation.Properties.Caption = "Restore Language Data?";
            this.checkEditRestoreGlobalisation.Size = new System.Drawing.Size(262, 19);
            this.checkEditRestoreGlobalisation.TabIndex = 9;
            this.Controls.Add((System.Windows.Forms.Control)this.checkEditRestoreGlobalisation);
            this.checkEditRestoreGlobalisation.Properties.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    public sealed class DatabaseRestoreWorker : RestoreWorker
    {
        public DatabaseRestoreWorker()
        {
        }

        public override void Restore(frmRestoreDatabase form)
        {
            // The driver is released before the restore, and the restore uses the backup file and
            // index selected in the dialog.
            this.mDriverConfig.ReleaseDriver();
            this.mDriverConfig.Helper.RestoreDatabase(form.SelectedBackup.FileName, form.SelectedBackup.Index);
            RestoreOptionsForm restoreOptionsForm = form as RestoreOptionsForm;
            if (this.mDriverConfig.DBType == DriverConfiguration.ProvideType.ePostgreSQL)
            {
                if (restoreOptionsForm.IsAutomaticUpgradeChecked())
                {
                    form.SetSplashText(TS.Translate("Database has been restored !"));
                    // The folder restore is given the directory that contains the selected backup
                    // file.
                    BackupFolderHelper.Restore(this.mDriverConfig, Path.GetDirectoryName(form.SelectedBackup.FileName));
                }
                try
                {
                    // The partition step runs once: after it succeeds, the recorded event makes
                    // later restores skip it.
                    if (!BackupFolderHelper.IsEventRecorded(DefaultNames.EventId_ConfigurationSetup_PG_Partitions_Removed, this.mDriverConfig))
                    {
                        BackupFolderHelper.DDC(this.mDriverConfig, DefaultNames.EventId_ConfigurationSetup_PG_Partitions_Removed, true);
                    }
                }
                catch
                {
                    // Any failure in checking or running the partition step is turned into a
                    // warning box; the restore itself still counts as done.
                    int num = (int)XtraMessageBox.Show(TS.TranslateFS("rebuild data for the partitioned tables from version 22.0\\movenetwork: ", new object[0]), TS.Translate("Warning!"), MessageBoxButtons.OK);
                }
            }
        }

        public override frmRestoreDatabase GetForm(DriverConfiguration driverConfig)
        {
            // Stores the configuration for the later Restore call.
            this.mDriverConfig = driverConfig;
            return new RestoreOptionsForm(driverConfig);
        }
    }
}
