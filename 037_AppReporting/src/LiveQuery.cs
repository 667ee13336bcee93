/*
 * Keeps a paged, permission-filtered list of entity identities and tells listeners when it may be
 * out of date. SetQueryParameters builds the query and loads its identities; Refresh reloads them,
 * and IndexOf and GetRange read from the loaded list. Database messages arrive through
 * OnMessageReceived, and CheckChange sorts each one into a refresh kind. Data changes raise
 * DataChanged through one throttle; object-state changes collect IDs in pendingStateChanges and
 * raise StateChanged through another. Listeners then call GetStateChanges, which drains those IDs,
 * so each queued ID is reported once. Pausing holds back both events until resume.
 */
namespace App.Reporting
{
    using ChangeType = IXLAVO.ORM.ChangeType;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Messages;
    using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
    using IXLAVO.Logging;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.Util;
    using Microsoft.Win32;

    public sealed class LiveQuery : IDataQuery
    {
        /// <summary>
        /// Set while SetQueryParameters or Refresh is running so a reentrant call to either one
        /// throws InvalidOperationException instead of replacing the query mid-load. It is cleared
        /// in a finally block.
        /// </summary>
        private volatile bool isBusy;

        private ISession session;

        private IPagedQuery pagedQuery;

        /// <summary>
        /// True when the current filter tests an AffectedEntity property. CheckChange then reports
        /// state-type changes as EntityChanged, so listeners get a full data refresh instead of the
        /// per-ID state path.
        /// </summary>
        private bool filtersOnAffectedEntity;

        private ThrottledAction dataChangedThrottle;

        private ThrottledAction stateChangedThrottle;

        private bool refreshEnabled;

        private bool refreshPaused;

        /// <summary>
        /// Records that a data change was dropped while paused, so resuming knows whether to raise
        /// DataChanged. Pausing resets it to false.
        /// </summary>
        private bool dataChangedWhilePaused;

        private EntityRefreshTypes refreshTypes;

        private EventHandler dataChanged;

        private EventHandler stateChanged;

        /// <summary>
        /// State entity types linked to the tracked type, replaced on each SetQueryParameters. When
        /// it is empty, GetStateChanges returns an empty list.
        /// </summary>
        private HashSet<Type> stateTypes = new HashSet<Type>();

        private object stateChangesLock = new object();

        /// <summary>
        /// IDs from state-change messages that GetStateChanges has not yet collected. It is read
        /// and swapped only under stateChangesLock.
        /// </summary>
        private HashSet<object> pendingStateChanges = new HashSet<object>();

        public LiveQuery()
        {
            this.RefreshEnabled = true;
            // With None, every branch in CheckChange fails its flag test, so no message raises an
            // event until the caller sets RefreshTypes.
            this.RefreshTypes = EntityRefreshTypes.None;
            this.InitialiseThrottles();
            this.session = ServerApplication.Current.GetDatabaseSession();

            // Note we will spool all DataChanged messages off the database so that 
            // we only need to issue a single query to figure out which ID's in the result set were changed.
            ((BaseDBManager)ServerApplication.Current.DbManager).MessagingServices.MessageReceived += this.OnMessageReceived;
        }

        /// <summary>
        /// Both throttles share one interval. It defaults to 500 ms, and a registry value under the
        /// server key can override it. If the registry read throws, the exception is logged at
        /// Trace level and 500 ms is kept.
        /// </summary>
        private void InitialiseThrottles()
        {
            int milliseconds = 500;

            try
            {
                milliseconds = (int)RegistryHelper.GetValueSetDefault(
                    Registry.LocalMachine,
                    RegistryPaths.ServerRegistryKey,
                    StringPool.ReadString(29818),
                    milliseconds);
            }
            catch (Exception exception)
            {
                Log.WriteException(LogLevel.Trace, exception, "DataQuery register setting failed", new object[0]);
            }

            this.dataChangedThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(milliseconds));
            this.stateChangedThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(milliseconds));
        }

        public bool RefreshEnabled
        {
            get
            {
                return this.refreshEnabled;
            }

            set
            {
                this.refreshEnabled = value;
            }
        }

        /// <summary>
        /// Setting the current value again does nothing. Pausing clears dataChangedWhilePaused.
        /// Resuming always debounces a StateChanged, because state IDs keep building up while
        /// paused, and debounces a DataChanged only if a data change arrived during the pause.
        /// </summary>
        public bool RefreshPaused
        {
            get
            {
                return this.refreshPaused;
            }

            set
            {
                if (this.refreshPaused == value)
                {
                    return;
                }

                this.refreshPaused = value;
                if (this.refreshPaused)
                {
                    this.dataChangedWhilePaused = false;
                    return;
                }

                // When unpausing we raise state changed, and data changed if anything
                // happened whilst we were paused.
                this.stateChangedThrottle.Debounce(this.RaiseStateChangedOnResume, false);
                if (this.dataChangedWhilePaused)
                {
                    this.dataChangedThrottle.Debounce(this.RaiseDataChangedOnResume, false);
                }
            }
        }

        public EntityRefreshTypes RefreshTypes
        {
            get
            {
                return this.refreshTypes;
            }

            set
            {
                this.refreshTypes = value;
            }
        }

        /// <summary>
        /// Lock-free add and remove: the handler list is rebuilt from a snapshot and swapped in
        /// with CompareExchange. If another thread changed the field in between, the exchange
        /// returns a different delegate and the loop retries with it.
        /// </summary>
        public event EventHandler DataChanged
        {
            add
            {
                EventHandler previous, current = this.dataChanged;
                do
                {
                    previous = current;
                    var combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref this.dataChanged, combined, previous);
                }
                while (current != previous);
            }

            remove
            {
                EventHandler previous, current = this.dataChanged;
                do
                {
                    previous = current;
                    var combined = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref this.dataChanged, combined, previous);
                }
                while (current != previous);
            }
        }

        public event EventHandler StateChanged
        {
            add
            {
                EventHandler previous, current = this.stateChanged;
                do
                {
                    previous = current;
                    var combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref this.stateChanged, combined, previous);
                }
                while (current != previous);
            }

            remove
            {
                EventHandler previous, current = this.stateChanged;
                do
                {
                    previous = current;
                    var combined = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref this.stateChanged, combined, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Returns the number of identities loaded. The operator's permission filter is combined
        /// with the caller's filter before the query is built. Criteria text is logged on a
        /// best-effort basis, and any failure to render it is swallowed.
        /// </summary>
        public int SetQueryParameters(Type entityType, IXLAVO.ORM.Criteria.QParams queryCriteria)
        {
            if (this.isBusy)
            {
                throw new InvalidOperationException("The query has reentrantly tried to set parameters, this cannot be affected.");
            }

            var context = OperatorContext2.IsAvailable ?
                OperatorContext2.OperatorContext : null;
            using (var autoLog = new AutoLog(
                LogLevel.Debug,
                "DataQuery.Register(type=[{0}], Operator=[{1}] Address=[{2}])",
                entityType.Name,
                context?.CurrentOperator?.Name ?? "?",
                context?.ClientHostName ?? "?"))
            {
                autoLog.WarningIfLongerThanMS(4000);
                try
                {
                    autoLog.AppendToMessage(" the query criteria was: [{0}]", queryCriteria?.Filter?.ToString() ?? "NULL");
                }
                catch (Exception)
                {
                }

                // Matches a property name that starts with AffectedEntity, or has AffectedEntity
                // right after a '>' that is not the first character. For example,
                // "Site>AffectedEntity.Name" has '>' at index 4, and index 5 onward starts with
                // "AffectedEntity", so it matches. ">AffectedEntity" does not match, because n is
                // 0.
                this.filtersOnAffectedEntity = queryCriteria?.Filter != null && queryCriteria.Filter.Enumerate().OfType<PropertyExpression>()
                        .Any(c => c.PropertyName.StartsWith("AffectedEntity") || (c.PropertyName.IndexOf('>') is var n && n > 0 && c.PropertyName.Substring(n + 1).StartsWith("AffectedEntity")));

                try
                {
                    this.isBusy = true;
                    QParams filteredCriteria = queryCriteria.Where(
                        this.ApplyPermissions(entityType, queryCriteria.Filter));
                    IPagedQuery query = this.session.CreatePagedQuery(
                        entityType, filteredCriteria);
                    int count = query.LoadIdentities();
                    // Assigned only after LoadIdentities returns, so a load that throws leaves the
                    // previous query and its stateTypes in place.
                    this.pagedQuery = query;
                    this.stateTypes = IntegritiObjectStateMap.GetStateTypes(this.pagedQuery.Type);

                    autoLog.AppendToMessage(
                        " returned {0}",
                        count);
                    return count;
                }
                finally
                {
                    this.isBusy = false;
                }
            }
        }

        /// <summary>
        /// Reloads the identities of the existing query with the same criteria and returns the new
        /// count. It is logged only if it takes at least 1000 ms, and warned about past 4000 ms.
        /// </summary>
        public int Refresh()
        {
            if (this.isBusy)
            {
                throw new InvalidOperationException("The query has reentrantly tried to refresh");
            }

            try
            {
                this.isBusy = true;

                var context = OperatorContext2.IsAvailable ?
                    OperatorContext2.OperatorContext : null;
                using (var autoLog = new AutoLog(
                    LogLevel.Debug,
                    "DataQuery.Refresh(Operator=[{0}] Address=[{1}]) query[{2}]",
                    context?.CurrentOperator?.Name ?? "?",
                    context?.ClientHostName ?? "?",
                    this.pagedQuery?.Type?.Name ?? "?"))
                {
                    autoLog.IgnoreIfShorterThanMS(1000);
                    autoLog.WarningIfLongerThanMS(4000);

                    return this.pagedQuery.LoadIdentities();
                }
            }
            finally
            {
                this.isBusy = false;
            }
        }

        public int IndexOf(object id)
        {
            if (this.pagedQuery == null)
            {
                // -1 is returned before any query parameters have been set.
                return -1;
            }

            return this.pagedQuery.IndexOf(id);
        }

        public IList GetRange(int index, int count)
        {
            return this.pagedQuery.GetRange(index, count);
        }

        /// <summary>
        /// The pending set is swapped for a fresh one under the lock, so messages that arrive
        /// during the database read go into the next batch, not this one. The read uses its own
        /// session and a ReadUncommitted transaction, not the session held for the paged query.
        /// </summary>
        public IList GetStateChanges()
        {
            HashSet<object> changedIds;
            lock (this.stateChangesLock)
            {
                if (this.stateTypes.Count == 0 || this.pendingStateChanges.Count == 0)
                {
                    return new ArrayList();
                }

                changedIds = this.pendingStateChanges;
                this.pendingStateChanges = new HashSet<object>();
            }

            var context = OperatorContext2.IsAvailable ?
                OperatorContext2.OperatorContext : null;
            using (var autoLog = new AutoLog(
                LogLevel.Debug,
                "DataQuery.GetStateChanges(Operator=[{0}] Address=[{1}]) query=[{2}]",
                context?.CurrentOperator?.Name ?? "?",
                context?.ClientHostName ?? "?",
                this.pagedQuery?.Type?.Name ?? "?"))
            {
                autoLog.IgnoreIfShorterThanMS(1000);
                autoLog.WarningIfLongerThanMS(4000);
                using (var stateSession = ServerApplication.Current.GetDatabaseSession())
                {
                    using (stateSession.BeginTransaction(IsolationLevel.ReadUncommitted))
                    {
                        // One linked state type is queried directly; with two or more, the query
                        // uses the EntityState base type so one query covers them all.
                        Type stateType = this.stateTypes.Count == 1 ?
                            this.stateTypes.First() : typeof(EntityState);
                        return stateSession.CreateQuery(stateType)
                            .Where(Filter.AnyOf("ReferencedEntityOrID", changedIds))
                            .List();
                    }
                }
            }
        }

        /// <summary>
        /// Ignores everything while RefreshEnabled is false, including state IDs, so those IDs are
        /// never queued. A paused query still queues state IDs and notes data changes, but raises
        /// nothing until it is resumed.
        /// </summary>
        private void OnMessageReceived(object sender, IXLAVO.ORM.MessageReceivedEventArgs e)
        {
            if (!this.RefreshEnabled)
            {
                return;
            }

            EntityRefreshTypes refreshType;
            if (this.pagedQuery == null ||
                (refreshType = this.CheckChange(e.Message)) == EntityRefreshTypes.None)
            {
                return;
            }

            // Every refresh kind other than ObjectStateChanged, such as EntityChanged,
            // DependentChanged or AlertsChanged, goes through the data-changed path.
            if (refreshType != EntityRefreshTypes.ObjectStateChanged)
            {
                if (this.RefreshPaused)
                {
                    this.dataChangedWhilePaused = true;
                }
                else
                {
                    this.dataChangedThrottle.Debounce(this.RaiseDataChanged, true);
                }
            }

            if (refreshType == EntityRefreshTypes.ObjectStateChanged)
            {
                lock (this.stateChangesLock)
                {
                    // The cast relies on CheckChange returning ObjectStateChanged only for
                    // DataChangedMessage instances.
                    this.pendingStateChanges.UnionWith(((IXLAVO.ORM.DataChangedMessage)e.Message).Identities);
                }

                if (!this.RefreshPaused)
                {
                    this.stateChangedThrottle.Debounce(this.RaiseStateChanged, true);
                }
            }
        }

        /// <summary>
        /// Checks are tried in order, and the first match wins: the tracked type or a subtype
        /// changed, then a linked state type changed, then a SystemWarning about an entity of the
        /// tracked type, then a running-alert update for the tracked type. Each check is gated by
        /// its RefreshTypes flag. Runs longer than 250 ms are trace-logged.
        /// </summary>
        private EntityRefreshTypes CheckChange(Message message)
        {
            var trackedClassType = this.pagedQuery.Type;
            using (var autoLog = new AutoLog(LogLevel.Trace, "CheckChange({0})", trackedClassType.Name.ToString()))
            {
                autoLog.IgnoreIfShorterThanMS(250);
                var dataChangedMessage = message as DataChangedMessage;
                if (dataChangedMessage != null)
                {
                    if (this.RefreshTypes.HasFlag(EntityRefreshTypes.EntityChanged))
                    {
                        if (trackedClassType.IsAssignableFrom(dataChangedMessage.EntityType))
                        {
                            return EntityRefreshTypes.EntityChanged;
                        }
                    }

                    if (this.RefreshTypes.HasFlag(EntityRefreshTypes.ObjectStateChanged) && this.stateTypes != null)
                    {
                        if (this.stateTypes.Contains(dataChangedMessage.EntityType))
                        {
                            return this.filtersOnAffectedEntity ? EntityRefreshTypes.EntityChanged : EntityRefreshTypes.ObjectStateChanged;
                        }
                    }

                    if (this.RefreshTypes.HasFlag(EntityRefreshTypes.DependentChanged))
                    {
                        if (typeof(SystemWarning).IsAssignableFrom(dataChangedMessage.EntityType))
                        {
                            if (typeof(Entity).IsAssignableFrom(trackedClassType))
                            {
                                // On insert, the message identity is cast to long and used
                                // directly. Otherwise the warning is loaded in a short-lived
                                // session, and its AffectedEntity ID is used; entityId stays 0 if
                                // the warning or its affected entity is missing. Any stops at the
                                // first identity whose entity type is assignable to the tracked
                                // type.
                                if (dataChangedMessage.Identities.Any(identity =>
                                {
                                    long entityId = 0;
                                    if (dataChangedMessage.ChangeType == ChangeType.Inserted)
                                    {
                                        entityId = (long)identity;
                                    }
                                    else
                                    {
                                        using (var warningSession = ServerApplication.Current.GetDatabaseSession())
                                        {
                                            var warning = warningSession.GetObject<SystemWarning>(identity);
                                            if (warning != null)
                                            {
                                                if (warning.AffectedEntity != null)
                                                {
                                                    entityId = warning.AffectedEntity.ID;
                                                }
                                            }
                                        }
                                    }

                                    var affectedType = EntityManager.GetEntityInfo(NaturalKey.GetEntityType(entityId)).Type;
                                    return trackedClassType.IsAssignableFrom(affectedType);
                                }))
                                {
                                    return EntityRefreshTypes.DependentChanged;
                                }
                            }
                        }
                    }
                }

                var alertUpdated = message as AlertUpdatedMessage;
                if (alertUpdated != null)
                {
                    // Only updates flagged RunningAlertsChanged are considered. A single affected
                    // identifier of the tracked type or a subtype is enough to report
                    // AlertsChanged.
                    if (alertUpdated.ChangeType.HasFlag(AlertUpdateChangeType.RunningAlertsChanged))
                    {
                        if (this.RefreshTypes.HasFlag(EntityRefreshTypes.AlertsChanged))
                        {
                            if (typeof(Entity).IsAssignableFrom(trackedClassType))
                            {
                                foreach (TypedIdentifier identifier in alertUpdated.AffectedEntityIDs)
                                {
                                    if (trackedClassType.IsAssignableFrom(identifier.Type))
                                    {
                                        return EntityRefreshTypes.AlertsChanged;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return EntityRefreshTypes.None;
        }

        /// <summary>
        /// Uses the ambient operator context without checking whether one is available, unlike the
        /// logging code, which checks IsAvailable first.
        /// </summary>
        private IXLAVO.ORM.Criteria.FilterExpression ApplyPermissions(Type entityType, IXLAVO.ORM.Criteria.FilterExpression filter)
        {
            return OperatorContext2.OperatorContext.Permissions.BuildFilter(entityType, filter);
        }

        /// <summary>
        /// Throttles are disposed and the handler is detached from the messaging service before the
        /// session is closed.
        /// </summary>
        public void Dispose()
        {
            this.dataChangedThrottle.Dispose();
            this.stateChangedThrottle.Dispose();
            ((BaseDBManager)ServerApplication.Current.DbManager).MessagingServices.MessageReceived -= this.OnMessageReceived;

            // Close the session when the data query goes away to clean up any transactions, locks, table latches and IO caused by queries.
            this.session.Dispose();
        }

        /// <summary>
        /// Resume paths call these handlers, which invoke with null sender and null args, as the
        /// message-driven versions do.
        /// </summary>
        private void RaiseStateChangedOnResume()
        {
            this.stateChanged?.Invoke(null, null);
        }

        private void RaiseDataChangedOnResume()
        {
            this.dataChanged?.Invoke(null, null);
        }

        private void RaiseDataChanged()
        {
            this.dataChanged?.Invoke(null, null);
        }

        private void RaiseStateChanged()
        {
            this.stateChanged?.Invoke(null, null);
        }
    }
}
