namespace IXLAVO.SchemaManager
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Drawing;
    using System.Windows.Forms;
    using IXLAVO.ORM.DBHelper;
    using IXLAVO.ORM.Driver;
    using IXLAVO.Util;

    /// <summary>
    /// Shows the size of each table of the configured database.
    /// </summary>
    public class frmTableSizeUsage : Form
    {
        private readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        public frmTableSizeUsage(DriverConfiguration driverConfig)
        {
            Text = TS.Translate("Table Size Usage");
            Size = new Size(800, 500);
            Controls.Add(m_grid);

            DataTable table = new DataTable();
            using (DbDataAdapter adapter = driverConfig.Helper.GetSizeAdapter())
                adapter.Fill(table);
            m_grid.DataSource = table;
        }
    }

    /// <summary>
    /// Asks where to back up the configured database and writes the backup there.
    /// </summary>
    public class frmBackupDatabase : Form
    {
        public static void Backup(DriverConfiguration driverConfig)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = TS.Translate("Backup Database");
                dlg.FileName = driverConfig.GetInitialCatalog() + DriverConfiguration.BACKUP_EXT;
                dlg.Filter = "*" + DriverConfiguration.BACKUP_EXT + "|*" + DriverConfiguration.BACKUP_EXT;
                if (dlg.ShowDialog() == DialogResult.OK)
                    driverConfig.Helper.BackupDatabase(dlg.FileName, true, false);
            }
        }
    }

    /// <summary>
    /// Chooses the form and carries out the restore; subclasses add their own steps.
    /// </summary>
    public class RestoreWorker
    {
        protected DriverConfiguration mDriverConfig;

        public virtual frmRestoreDatabase GetForm(DriverConfiguration driverConfig)
        {
            mDriverConfig = driverConfig;
            return new frmRestoreDatabase(driverConfig);
        }

        public virtual void Restore(frmRestoreDatabase form)
        {
            mDriverConfig.ReleaseDriver();
            mDriverConfig.Helper.RestoreDatabase(form.SelectedBackup.FileName, form.SelectedBackup.Index);
        }
    }

    /// <summary>
    /// Lists the backups found in the server's backup directory and restores the one chosen.
    /// </summary>
    public class frmRestoreDatabase : Form
    {
        /// <summary>
        /// The worker Restore uses; a host may set its own.
        /// </summary>
        public static RestoreWorker Worker { get; set; } = new RestoreWorker();

        private readonly ListBox m_list = new ListBox { Location = new Point(12, 12), Size = new Size(560, 260), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
        private readonly Label m_splash = new Label { Location = new Point(12, 312), Size = new Size(400, 20), Anchor = AnchorStyles.Left | AnchorStyles.Bottom };

        public frmRestoreDatabase(DriverConfiguration driverConfig)
        {
            Text = TS.Translate("Restore Database");
            ClientSize = new Size(584, 340);
            Button ok = new Button { Text = TS.Translate("Restore"), DialogResult = DialogResult.OK, Location = new Point(416, 282), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            Button cancel = new Button { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(497, 282), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            Controls.AddRange(new Control[] { m_list, ok, cancel, m_splash });
            AcceptButton = ok;
            CancelButton = cancel;

            m_list.DisplayMember = "BackupName";
            foreach (BackupData backup in driverConfig.Helper.GetBackupData(null))
                m_list.Items.Add(backup);
        }

        public BackupData SelectedBackup
        {
            get { return m_list.SelectedItem as BackupData; }
        }

        public void SetSplashText(string text)
        {
            m_splash.Text = text;
            m_splash.Refresh();
        }

        public static void Restore(DriverConfiguration driverConfig)
        {
            using (frmRestoreDatabase form = Worker.GetForm(driverConfig))
            {
                if (form.ShowDialog() == DialogResult.OK && form.SelectedBackup != null)
                    Worker.Restore(form);
            }
        }
    }

    /// <summary>
    /// Edits a connection string key by key.
    /// </summary>
    public class frmConnectionStringBuilder : Form
    {
        private readonly PropertyGrid m_grid = new PropertyGrid { Dock = DockStyle.Fill };
        private readonly IRConnectionStringBuilder m_builder = new IRConnectionStringBuilder();

        public frmConnectionStringBuilder(string provider)
        {
            Text = TS.Translate("Connection String") + " (" + provider + ")";
            ClientSize = new Size(420, 360);
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 35 };
            Button ok = new Button { Text = TS.Translate("OK"), DialogResult = DialogResult.OK, Location = new Point(252, 6) };
            Button cancel = new Button { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(333, 6) };
            buttons.Controls.AddRange(new Control[] { ok, cancel });
            Controls.Add(m_grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            m_grid.SelectedObject = m_builder;
        }

        public string ConnectionString
        {
            get { return m_builder.ConnectionString; }
            set
            {
                m_builder.ConnectionString = value;
                m_grid.Refresh();
            }
        }
    }

    /// <summary>
    /// Shows the repair script and asks for the final go-ahead.
    /// </summary>
    public class frmRepairDBScriptPreview : Form
    {
        private readonly TextBox m_script = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };

        public frmRepairDBScriptPreview()
        {
            Text = TS.Translate("Repair Database");
            ClientSize = new Size(640, 480);
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 35 };
            Button refresh = new Button { Text = TS.Translate("Refresh"), Location = new Point(6, 6) };
            Button proceed = new Button { Text = TS.Translate("Repair"), DialogResult = DialogResult.OK, Location = new Point(472, 6) };
            Button cancel = new Button { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(553, 6) };
            refresh.Click += delegate { RefreshCallback?.Invoke(); };
            proceed.Click += delegate { UserWantsToProceed = true; };
            buttons.Controls.AddRange(new Control[] { refresh, proceed, cancel });
            Controls.Add(m_script);
            Controls.Add(buttons);
        }

        public string RepairScript
        {
            get { return m_script.Text; }
            set { m_script.Text = value; }
        }

        public Action RefreshCallback { get; set; }

        public bool UserWantsToProceed { get; private set; }
    }
}
