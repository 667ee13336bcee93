using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace Singletons
{
    /// <summary>
    /// The start-up steps the servers run on their database manager (037's ServerApplication, 015's
    /// ControllerCoordinator).
    /// </summary>
    public partial class DatabaseManager
    {
        private DataChangeSubscriber dataChangeSubscriber;

        /// <summary>
        /// Makes the records the servers read from the start: the system settings record when the
        /// database has none.
        /// </summary>
        public void InitializeDefaults()
        {
            using (ISession session = GetSession())
            {
                if (GetSystemSettings(session) == null)
                {
                    session.Save(new SystemSettings());
                }
            }
        }

        /// <summary>
        /// Starts the triggers on custom item changes (alert monitor, scheduled task triggers,
        /// changed-item triggers) through a DataChangeSubscriber; a second call does nothing.
        /// </summary>
        public void InitializeTriggers()
        {
            if (dataChangeSubscriber != null)
            {
                return;
            }
            dataChangeSubscriber = new DataChangeSubscriber(this);
            dataChangeSubscriber.Start();
        }

        /// <summary>
        /// Brings the database up to the mapping before the caller uses the table of entityType;
        /// the ORM updates the schema as a whole. The context names the caller in the log.
        /// </summary>
        public void EnsureTable(Type entityType, string context)
        {
            if (ConnectionManager.UpdateSchema())
            {
                Log.Write(LogLevel.Info, "{0}: {1}", context, entityType.Name);
            }
        }
    }
}
