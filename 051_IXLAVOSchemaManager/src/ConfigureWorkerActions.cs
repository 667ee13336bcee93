/*
 * Runs the actions of the database configuration form: creating or updating the schema, repairing
 * it, dropping, backing up and restoring the database, showing table sizes and editing the
 * connection string. Each action takes the form or a connection string and hands the real work to
 * the schema manager passed to the constructor, reporting progress through form.UpdateStatusText.
 * The create, repair, drop, backup and restore actions catch exceptions and show the message in a
 * MessageBox instead of letting them reach the caller. Every method is virtual, so a subclass can
 * replace single steps.
 */
namespace IXLAVO.SchemaManager
{
    using System;
    using System.Windows.Forms;
    using IXLAVO.ORM.Driver;
    using IXLAVO.Util;

    public class ConfigureWorkerActions
    {
        /// <summary>
        /// Set once in the constructor and not checked for null there. It supplies the provider
        /// string, connection string, DDL execution and repair script used by the actions below.
        /// </summary>
        protected AbstractSchemaManager m_schemaManager;

        public ConfigureWorkerActions(AbstractSchemaManager schemaManager)
        {
            this.m_schemaManager = schemaManager;
        }

        /// <summary>
        /// Runs the DDL in Update mode and then checks the schema. The check comes second so it
        /// inspects the database the script just wrote; if the DDL throws, the check is skipped and
        /// only the message is shown.
        /// </summary>
        public virtual void CreateDone(frmDbConfiguration form)
        {
            try
            {
                form.UpdateStatusText(TS.Translate("Writing Database - Running DDL"));

                // perform the executing of the sql script.
                m_schemaManager.CreateDatabase(AbstractSchemaManager.DBAuthoringMethod.Update);

                form.UpdateStatusText(TS.Translate("Writing Database - Verifying Schema"));

                // now test the schema to highlight any inconsistencies...
                m_schemaManager.GetDatabaseCompatiblilty();
            }
            catch (System.Exception e2)
            {
                System.Windows.Forms.MessageBox.Show(e2.Message);
            }
        }

        public virtual bool SchemaRepair(frmDbConfiguration form)
        {
            // UpdateStatusText returns the previous status text, kept so it can be put back if the
            // user stops early.
            string saveLastUpdate = form.UpdateStatusText(TS.Translate("Analysing Database"));

            try
            {
                m_schemaManager.GetDatabaseCompatiblilty();

                // There is something to repair only when the manager produced a non-empty script;
                // a null or "" script counts as nothing to repair.
                bool proceed = (m_schemaManager.LastDatabaseRepairScript != null && m_schemaManager.LastDatabaseRepairScript.Length > 0);

                if (!proceed)
                {
                    // Answering Yes falls through to the preview even though the script is empty.
                    if (DialogResult.No == MessageBox.Show(TS.Translate("This Database does not need repairing.\r\n\r\nIf you choose to repair anyway, some database objects (triggers and views) will be deleted and re-created.\r\n\r\nWould you like to repair anyway?"), TS.Translate("Repair Anyway?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        form.UpdateStatusText(saveLastUpdate);
                        return false;
                    }
                }

                // The preview dialog's answer replaces proceed, so an earlier true can still
                // become false here.
                using (frmRepairDBScriptPreview preview = new frmRepairDBScriptPreview())
                {
                    preview.RepairScript = m_schemaManager.LastDatabaseRepairScript;
                    preview.RefreshCallback = GetRefreshDefinitionsCallback();
                    preview.ShowDialog();

                    proceed = preview.UserWantsToProceed;
                }

                if (proceed)
                {
                    form.UpdateStatusText(TS.Translate("Repairing Database"));

                    // perform the creation here
                    m_schemaManager.CreateDatabase(AbstractSchemaManager.DBAuthoringMethod.Repair);

                    form.UpdateStatusText(TS.Translate("Repairing Defaults"));
                }

                // True only when the user accepted the preview and the repair ran without
                // throwing.
                return proceed;
            }
            catch (System.Exception e2)
            {
                System.Windows.Forms.MessageBox.Show(e2.Message);
            }

            // Reached only after an exception has been shown.
            return false;
        }


        /// <summary>
        /// The delegate captures this instance's schema manager, so the preview refreshes
        /// definitions on the same manager whose repair script it shows.
        /// </summary>
        public virtual Action GetRefreshDefinitionsCallback()
        {
            return delegate()
            {
                m_schemaManager.RefreshScriptedObjectDefinitions();
            };
        }

        /// <summary>
        /// Uses the connection string passed in rather than the manager's own, and drops the
        /// catalog named as its initial catalog, only after the user answers Yes.
        /// </summary>
        public virtual void DropDBDone(string ConnectionString)
        {
            try
            {
                string msg = string.Format(TS.Translate("WARNING: This will permanently delete all data in the database. Are you sure you want to continue?"));
                if (DialogResult.Yes == MessageBox.Show(msg, TS.Translate("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                {
                    DriverConfiguration driverConfig = new DriverConfiguration(m_schemaManager.GetProviderString(), ConnectionString);
                    driverConfig.Helper.DropDatabase(driverConfig.GetInitialCatalog());
                }
            }
            catch (System.Exception e2)
            {
                System.Windows.Forms.MessageBox.Show(e2.Message);
            }
        }

        /// <summary>
        /// A Passed result returns true without asking. Any other result shows the state and reason
        /// and returns false only if the user picks Cancel.
        /// </summary>
        public virtual bool OKDone(frmDbConfiguration form, ServerConnectionTestResult result, string status)
        {
            if (result != ServerConnectionTestResult.Passed)
            {
                if (MessageBox.Show(TS.TranslateFS("The database is not correctly configured\n\nIf you proceed, you will need to run the configuration utility again to fix this installation.\r\n\r\nState: {0}\r\nReason: {1}", result, status), TS.Translate("Error Configuring Database"), MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Hook for subclasses; this version does nothing.
        /// </summary>
        public virtual void ConnectionStatusChanged(frmDbConfiguration form, ServerConnectionTestResult result, DBConnectionTest tester)
        {
            //not changed by default
        }


        /// <summary>
        /// Backs up the database named by the given connection string, using the manager's
        /// provider.
        /// </summary>
        public virtual void BackupDone(frmDbConfiguration form, string ConnectionString)
        {
            try
            {
                form.UpdateStatusText(TS.Translate("Backing up Database"));

                DriverConfiguration driverConfig = new DriverConfiguration(m_schemaManager.GetProviderString(), ConnectionString);
                frmBackupDatabase.Backup(driverConfig);
            }
            catch (TypeLoadException)
            {
                MessageBox.Show(TS.Translate("SQL Server has not been detected locally. To perform a database backup, please contact your System or Database Administrator."), TS.Translate("SQL on a different server"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (System.Exception ex)
            {
                // Adds up to two levels of inner exception. For example, outer "A", inner "B" and
                // its inner "C" give "A\n\nB\n\nC"; anything deeper is not shown.
                string msg = ex.Message;
                if (ex.InnerException != null)
                {
                    msg += "\n\n" + ex.InnerException.Message;
                    if (ex.InnerException.InnerException != null)
                        msg += "\n\n" + ex.InnerException.InnerException.Message;
                }

                MessageBox.Show(msg);
            }
        }

        /// <summary>
        /// Same steps and error handling as BackupDone, but restores instead of backing up.
        /// </summary>
        public virtual void RestoreDone(frmDbConfiguration form, string ConnectionString)
        {
            try
            {
                form.UpdateStatusText(TS.Translate("Restoring Database"));

                DriverConfiguration driverConfig = new DriverConfiguration(m_schemaManager.GetProviderString(), ConnectionString);
                frmRestoreDatabase.Restore(driverConfig);
            }
            catch (TypeLoadException)
            {
                MessageBox.Show(TS.Translate("SQL Server has not been detected locally. To perform a database restore, please contact your System or Database Administrator."), TS.Translate("SQL on a different server"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (System.Exception ex)
            {
                string msg = ex.Message;
                if (ex.InnerException != null)
                {
                    msg += "\n\n" + ex.InnerException.Message;
                    if (ex.InnerException.InnerException != null)
                        msg += "\n\n" + ex.InnerException.InnerException.Message;
                }

                MessageBox.Show(msg);
            }
        }

        public virtual void MaintenanceDone(frmDbConfiguration form)
        {
            // Uses the manager's own connection string, and has no try block, so any exception
            // goes back to the caller.
            DriverConfiguration driverConfig = new DriverConfiguration(m_schemaManager.GetProviderString(), m_schemaManager.GetConnectionString());
            frmTableSizeUsage frm = new frmTableSizeUsage(driverConfig);
            frm.ShowDialog();
        }

        /// <summary>
        /// Factory hook so subclasses can supply a different connection tester.
        /// </summary>
        public virtual DBConnectionTest GetTestConnection(DriverConfiguration driverConfig, AbstractSchemaManager schema)
        {
            return new DBConnectionTest(driverConfig, schema);
        }

        public virtual string ShowConnectionStringFrm(string ConnectionString)
        {
            // The builder is seeded with the current string; only an OK result replaces it,
            // otherwise the input comes back unchanged.
            using (frmConnectionStringBuilder frm = new frmConnectionStringBuilder(m_schemaManager.GetProviderString()))
            {
                frm.ConnectionString = ConnectionString;

                if (DialogResult.OK == frm.ShowDialog())
                {
                    ConnectionString = frm.ConnectionString;
                    return ConnectionString;
                }
            }

            return ConnectionString;
        }

        public virtual string ShowFindDatabaseInstance()
        {
            // Returns an empty string; a subclass can override this to return a found instance.
            return "";
        }


    }
}
