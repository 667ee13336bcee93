using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Singletons
{
    /// <summary>
    /// The database-specific part of the review store and of the server's raw queries, handed out
    /// by ProviderExtensions.ToDialect for a session or connection. ReviewPostgreSqlDriver
    /// overrides every member; a member a dialect does not override reports that it is not
    /// supported there.
    /// </summary>
    public abstract class DatabaseAccessBase
    {
        protected NotSupportedException Unsupported()
        {
            return new NotSupportedException(GetType().Name + " does not support this review database operation.");
        }

        /// <summary>
        /// Appends the placeholder ("@n", as ISession binds its parameter array) of value to the
        /// statement text; a value seen before reuses its placeholder, a new one is added to the
        /// parameter list. Every value but the last is followed by a comma.
        /// </summary>
        public static void AppendCachedParameter(StringBuilder text, Dictionary<object, string> placeholders, List<object> parameters, object value, bool last)
        {
            string placeholder;
            if (value == null || !placeholders.TryGetValue(value, out placeholder))
            {
                placeholder = "@" + parameters.Count;
                parameters.Add(value);
                if (value != null)
                    placeholders.Add(value, placeholder);
            }
            text.Append(placeholder);
            if (!last)
                text.Append(", ");
        }

        internal virtual System.Data.IDataReader OpenRangeReader(IXLAVO.ORM.ISession session, long minimum, long maximum) { throw Unsupported(); }
        /// <summary>
        /// Stamps the user's last-modified time in the database (the session saves the user row).
        /// </summary>
        public void UpdateLastModified(IXLAVO.ORM.ISession session, long userId)
        {
            var user = session.GetObject<IXLAVO.Integriti.DbObjects.User>(userId);
            if (user == null)
                return;
            user.MarkModified();
            session.Save(user);
        }

        /// <summary>
        /// Stores a permission group's serialised summary in its PermissionGroupPermissionSummary
        /// row (made when the group has none yet), stamped with the time it was saved.
        /// </summary>
        public bool SavePermissionSummary(IXLAVO.ORM.ISession session, long permissionGroupId, byte[] summary)
        {
            var row = session.GetObject<IXLAVO.Integriti.DbObjects.PermissionGroupPermissionSummary>(permissionGroupId)
                ?? new IXLAVO.Integriti.DbObjects.PermissionGroupPermissionSummary { ID = permissionGroupId };
            row.PermissionSummarySerialised = summary;
            row.LastUpdated = DateTimeOffset.Now;
            session.Save(row);
            return true;
        }

        public virtual long CountLinksBetween(IXLAVO.ORM.ISession session, long current, long limit, bool force) { throw Unsupported(); }
        public virtual string GetNameByGuid(IXLAVO.ORM.ISession session, System.Guid guid) { throw Unsupported(); }
        public virtual int GetIdByName(IXLAVO.ORM.ISession session, string name) { throw Unsupported(); }
        public virtual System.Collections.Generic.List<string> ListColumnNames(IXLAVO.ORM.ISession session, ReviewCacheBase.SyncState state, bool includeAll = false) { throw Unsupported(); }
        public virtual long ReadBlobWithName(IDbCommand command, ref string name, out byte[] attachment) { throw Unsupported(); }
        public virtual long? ExecuteNullableLong(IDbCommand command) { throw Unsupported(); }
        public virtual void SetSortOrder(IXLAVO.ORM.ISession session, ReviewCacheBase.SettingsLevel level, System.Collections.Generic.List<string> columns, string sortName) { throw Unsupported(); }
        public virtual bool InsertReview(IDbCommand command, IXLAVO.Integriti.DbObjects.Review review) { throw Unsupported(); }
        public virtual bool DeleteReview(IDbCommand command, IXLAVO.Integriti.DbObjects.Review review) { throw Unsupported(); }
        public virtual bool UpdateReview(IDbCommand command, IXLAVO.Integriti.DbObjects.Review review) { throw Unsupported(); }
        public virtual void AddBinaryParameter(IDbCommand command, string name, byte[] attachment) { throw Unsupported(); }
        public virtual string BuildSqlText(ReviewCacheBase cache, IXLAVO.ORM.ISession session, string dateText, FiscalQuarter quarter) { throw Unsupported(); }
        public virtual string QuoteName(string name) { throw Unsupported(); }
        public virtual string GetTableName() { throw Unsupported(); }
        public virtual string GetKeyColumn() { throw Unsupported(); }
        public virtual void ConfigureDriver(IXLAVO.ORM.ISession session, IXLAVO.ORM.Driver.DriverConfiguration configuration) { throw Unsupported(); }
        public virtual void RunSchemaCommand(DatabaseManager manager) { throw Unsupported(); }
        public virtual void RunMaintenance(IXLAVO.ORM.ISession session, IXLAVO.Integriti.DbObjects.ServerInstance server) { throw Unsupported(); }
        public virtual void SetLastUpdated(DatabaseManager manager, System.DateTime lastUpdated) { throw Unsupported(); }
        public virtual void SetSessionValue(IXLAVO.ORM.ISession session, string key, object value) { throw Unsupported(); }
        public virtual long GetSequenceValue(IXLAVO.ORM.ISession session, string name) { throw Unsupported(); }
        public virtual long GetLastInsertId(IXLAVO.ORM.ISession session, string name) { throw Unsupported(); }
        public virtual long GetIdentityValue(IXLAVO.ORM.ISession session, string name) { throw Unsupported(); }
        public virtual bool HasAccessGrant(IXLAVO.ORM.ISession session, int grantType, int ownerId, long targetId) { throw Unsupported(); }
        public virtual bool HasDelegation(IXLAVO.ORM.ISession session, int ownerId, long targetId) { throw Unsupported(); }
        public virtual bool HasPermission(IXLAVO.ORM.ISession session, int ownerId, long targetId) { throw Unsupported(); }
        public virtual long GetTotalCount(IXLAVO.ORM.ISession session) { throw Unsupported(); }
        public virtual long CountByKey(IXLAVO.ORM.ISession session, int key) { throw Unsupported(); }
        public virtual long CountByOwner(IXLAVO.ORM.ISession session, int key) { throw Unsupported(); }
        public virtual long CountByGroup(IXLAVO.ORM.ISession session, int key) { throw Unsupported(); }
        public virtual bool HasExportTasks(IXLAVO.ORM.ISession session) { throw Unsupported(); }
        public virtual System.Collections.Generic.Dictionary<int, System.Tuple<int, int>> GetPendingSyncAndWarningCounts(IXLAVO.ORM.ISession session) { throw Unsupported(); }
        public virtual void ExecuteRawScript(IXLAVO.ORM.ISession session, string script) { throw Unsupported(); }
        public virtual void SaveCrossReferences(IXLAVO.ORM.ISession session, System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.XRef> references) { throw Unsupported(); }
        public virtual bool SaveReviewRecord(System.Data.Common.DbCommand command, IXLAVO.Integriti.DbObjects.Review review, string tableName, string commandFormat, string description, bool keepAddedTime) { throw Unsupported(); }
        public virtual bool SyncReviews(System.Data.IDbConnection connection, ReviewCache2 cache, System.Collections.Generic.IEnumerable<IXLAVO.Integriti.DbObjects.Review> reviews, string description, bool keepAddedTime, out System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.Review> savedReviews, out System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.Review> failedReviews) { throw Unsupported(); }
        public virtual System.Data.IDataReader OpenDataReader(IXLAVO.ORM.ISession session) { throw Unsupported(); }
        public virtual IXLAVO.ORM.Criteria.RawSQLExpression BuildRawExpression(System.Type type, bool withPrefix) { throw Unsupported(); }
        public virtual void ProcessSourceRecords(IXLAVO.ORM.ISession session, string tableName, System.Collections.Generic.List<System.Guid> guids) { throw Unsupported(); }
        public virtual void AcquireLock(IXLAVO.ORM.ISession session, string lockName) { throw Unsupported(); }
        public virtual System.DateTime QueryDateTime(IXLAVO.ORM.ISession session, string expression) { throw Unsupported(); }
        public virtual long GetMaxRowVersion(IXLAVO.ORM.ISession session, string filter) { throw Unsupported(); }
        public virtual long GetLicenseCount(IXLAVO.ORM.ISession session, string filter) { throw Unsupported(); }
        public virtual IXLAVO.Integriti.DbObjects.Card FindCardByNumber(IXLAVO.ORM.ISession session, string cardNumber) { throw Unsupported(); }
        /// <summary>
        /// Whether the controller the natural key names is among the first limit controllers of its
        /// kind (Integriti or third-party, as ControllerBase.IsControllerIntegritiController tells),
        /// counted in ID order (LicenseManager2.CanOperateEntity).
        /// </summary>
        public virtual bool IsWithinLimit(IXLAVO.ORM.ISession session, long id, int limit)
        {
            int controllerId = IXLAVO.Integriti.DbObjects.NaturalKey.GetPartitionOrControllerID(id);
            bool integriti = IXLAVO.Integriti.DbObjects.ControllerBase.IsControllerIntegritiController(controllerId);
            int earlier = System.Linq.Enumerable.Count(session.CreateQuery<IXLAVO.Integriti.DbObjects.ControllerBase>().List(), c => c.ID < controllerId && IXLAVO.Integriti.DbObjects.ControllerBase.IsControllerIntegritiController(c.ID) == integriti);
            return earlier < limit;
        }
        public virtual void AssignDeviceType(IXLAVO.ORM.ISession session, System.Guid deviceGuid, IXLAVO.Integriti.DbObjects.IntegratedDeviceType deviceType) { throw Unsupported(); }
    }
}
