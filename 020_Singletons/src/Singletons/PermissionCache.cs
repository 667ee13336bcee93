/*
 * Answers permission questions for one process-wide instance by delegating to an
 * IPermissionSummaryService, and keeps that service's cached summaries current from database
 * messages. Initialize must run first to create the instance. Start then obtains the service,
 * subscribes to messages and queues a clear through a throttled action, and Dispose undoes these
 * steps. Deleted permission groups and other instances' invalidation notices refresh specific
 * summaries. Relevant creates and updates debounce a full clear. Every query is timed through
 * AutoLog and returns false, Denied or an empty dictionary when no service is held.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.ServerCommon;

using IXLAVO.Util;

using IXLAVO.Logging;

namespace Singletons
{
    public class PermissionCache : IDisposable
    {
        /// <summary>
        /// Backing field for Instance. It stays null until Initialize runs, and each call to
        /// Initialize replaces it.
        /// </summary>
        static PermissionCache _singlton;

        DatabaseManager serverConnection;

        /// <summary>
        /// Source that Start reads the permission service from. When Initialize gets no server,
        /// this is a ReadOnlyViewFactory over the database.
        /// </summary>
        IValueSource _server;

        /// <summary>
        /// Null before Start and after Dispose. Most queries use ?. on it, so in those states they
        /// give negative answers instead of throwing.
        /// </summary>
        IPermissionSummaryService _oracle;

        /// <summary>
        /// Created in InitializePermissionCache with a 30-second TimeSpan, and used to debounce
        /// calls to Process.
        /// </summary>
        IXLAVO.Util.ThrottledAction _task;

        /// <summary>
        /// Passed to EvaluateAction so that GetActionAllowed can include state in its verdict.
        /// </summary>
        StateOracle _stateOracle = new StateOracle();

        PermissionCache(DatabaseManager db, IValueSource server)
        {
            this.serverConnection = db;
            this._server = server;
        }

        public static PermissionCache Instance => _singlton;

        public static void Initialize(DatabaseManager db, IValueSource server = null)
        {
            var s = server;

            if (server == null)
            {
                s = new ReadOnlyViewFactory(db);
            }
            _singlton = new PermissionCache(db, s);
        }

        public void Start()
        {
            // The service is read once here, so Start must follow Initialize and must come before
            // any query that should succeed.
            _oracle = _server.GetValue();
            InitializePermissionCache();
        }

        void InitializePermissionCache()
        {
            _task = new IXLAVO.Util.ThrottledAction(new TimeSpan(0, 0, 30));
            // The subscription is made before Process is queued, so change messages that arrive
            // during the first clear are still handled.
            serverConnection.MessagingServices.MessageReceived += OnMessageReceived;
            _task.Debounce(this.Process, true);
        }

        public void Dispose()
        {
            // Unsubscribing first stops new messages from reaching the handlers while the task and
            // service are being disposed.
            serverConnection.MessagingServices.MessageReceived -= OnMessageReceived;

            if(_task != null)
            {
                _task.Dispose();
            }

            if(_oracle != null)
            {
                _oracle.Dispose();
            }

            // Setting the field to null makes later queries fall back to their negative defaults.
            _oracle = null;
        }

        void OnMessageReceived(object sender, IXLAVO.ORM.MessageReceivedEventArgs e)
        {
            var message = e.Message;
            // Data-change messages go to OnPermissionChangers. Invalidation notices are handled
            // inline, and every other message type is ignored.
            var dataChanged = message as IXLAVO.ORM.DataChangedMessage;
            if(dataChanged == null)
            {
                var permChangeMsg = message as PermissionCachesInvalidatedMessage;
                if(permChangeMsg == null)
                {
                    return;
                }
                else
                {
                   var myId = serverConnection.ServerInstance?.ID ?? Guid.Empty;

                    // Only invalidation notices sent by other server instances trigger a
                    // refresh; notices from this instance are ignored here. With no server
                    // instance the id is Guid.Empty, so only messages carrying an empty originator
                    // are skipped.
                    if(permChangeMsg.OriginatingServerInstance != myId)
                    {
                        _oracle.RefreshSummaries(permChangeMsg.AffectedEntities);
                    }
                    return;
                }
            }


            OnPermissionChangers(dataChanged);
        }

        void OnPermissionChangers(IXLAVO.ORM.DataChangedMessage changed)
        {
            // Deleting a permission group refreshes only those group ids. Identities are filtered
            // to long, so for example {5L, "x"} refreshes 5. This path returns before the general
            // check, so deletes never schedule a full clear.
            if (typeof(PermissionGroup).IsAssignableFrom(changed.EntityType))
            {
                if (changed.ChangeType == IXLAVO.ORM.ChangeType.Delete)
                {
                    _oracle?.RefreshSummaries(changed.Identities.OfType<long>());
                    return;
                }
            }

            if (_oracle == null)
            {
                return;
            }

            // Only a create or update that affects permissions schedules Process, and bursts of
            // such changes are collapsed through the throttled action.
            bool invalidate = PermissionAffectingChange(changed);
            if (invalidate)
            {
                _task.DebounceWithNagles(this.Process, 60000u);
            }
        }

        /// <summary>
        /// Returns true only for Update or Create on a type assignable to PermissionGroup,
        /// IListEntity or Door. For example, an update to a Door gives true, a create of any other
        /// type gives false, and every Delete gives false.
        /// </summary>
        bool PermissionAffectingChange(IXLAVO.ORM.DataChangedMessage changed)
        {
            if (changed.ChangeType == IXLAVO.ORM.ChangeType.Update || changed.ChangeType == IXLAVO.ORM.ChangeType.Create)
            {
                if (!typeof(PermissionGroup).IsAssignableFrom(changed.EntityType ))
                {
                    if (!typeof(IListEntity).IsAssignableFrom(changed.EntityType))
                    {
                        return typeof(Door).IsAssignableFrom(changed.EntityType);
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears all summaries rather than refreshing them, and logs an error if the clear takes
        /// over 60 seconds.
        /// </summary>
        void Process()
        {
            const int timeoutMs = 60000;

            using (var flow = new AutoLog(LogLevel.Information, "Refreshing cache.", Array.Empty<object>()))
            {
                flow.ErrorIfLongerThanMS(timeoutMs);
                _oracle?.ClearSummaries();
            }
        }

        /// <summary>
        /// True when any ability listed for the entity's type passes. For a door id, UnlockLock,
        /// Open and View are checked in that order, and Any stops at the first true.
        /// </summary>
        public bool HasPermission(IPermissionContainer container, long entityId)
        {
            return _whatThisUserCanDoOnTheseEntities(entityId).Any(ability => HasAbility(container, entityId, ability));
        }

        /// <summary>
        /// Logs a warning above 200 ms and an error above 1000 ms. Returns false when no service is
        /// held.
        /// </summary>
        bool HasAbility(IPermissionContainer container, long entityId, PermissionAbilities ability)
        {
            const int timeoutMs = 1000;

            using (var flow = new AutoLog(LogLevel.Debug, "Check ({0}) action {1} on {2}.", container.EntityID, ability, entityId))
            {
                flow.WarningIfLongerThanMS(200);
                flow.ErrorIfLongerThanMS(timeoutMs);

                return _oracle?.HasPermission(container, new WhatAction(entityId, ability)) ?? false;
            }
        }

        /// <summary>
        /// Checks a numeric permission id directly instead of an ability, with the same timing
        /// thresholds and the same false fallback.
        /// </summary>
        public bool HasPermissionById(IPermissionContainer container, int permissionId)
        {
            const int timeoutMs = 1000;

            using (var flow = new AutoLog(LogLevel.Debug, "Check ({0}) permission id {1}.", container.EntityID, permissionId))
            {
                flow.WarningIfLongerThanMS(200);
                flow.ErrorIfLongerThanMS(timeoutMs);

                return _oracle?.HasPermissionById(container, permissionId) ?? false;
            }
        }

        /// <summary>
        /// Unlike HasPermission, an ability counts only if EvaluateAction, given the state oracle,
        /// returns exactly Allowed.
        /// </summary>
        public bool HasAllowedAbility(IPermissionContainer container, long entityId)
        {
            return _whatThisUserCanDoOnTheseEntities(entityId).Any(ability => GetActionAllowed(container, entityId, ability) == ActionAllowed.Allowed);
        }

        /// <summary>
        /// Returns Denied when no service is held, so callers must treat a missing service as
        /// refusal.
        /// </summary>
        public ActionAllowed GetActionAllowed(IPermissionContainer container, long entityId, PermissionAbilities ability)
        {

            const int timeoutMs = 1000;


            using (var flow = new AutoLog(LogLevel.Debug, "Check ({0}) permission group {1} on {2}.", container.EntityID, ability, entityId))
            {
                flow.WarningIfLongerThanMS(200);
                flow.ErrorIfLongerThanMS(timeoutMs);

                return _oracle?.EvaluateAction(container, new WhatAction(entityId, ability), _stateOracle)
                    ?? ActionAllowed.Denied;
            }
        }

        /// <summary>
        /// When no service is held, a new empty map is returned, so callers never receive null.
        /// </summary>
        public Dictionary<WhatAction, WhenCondition> GetActionMap(IPermissionContainer container)
        {

            const int timeoutMs = 1000;

            using (var flow = new AutoLog(LogLevel.Debug, "What can I do with {0}.", container.EntityID))
            {
                flow.WarningIfLongerThanMS(200);
                flow.ErrorIfLongerThanMS(timeoutMs);

                return _oracle?.GetActionConditions(container)
                    ?? new Dictionary<WhatAction, WhenCondition>();
            }
        }

        /// <summary>
        /// Passes summaryLookup through so the caller controls where summaries come from. An empty
        /// map is returned when no service is held.
        /// </summary>
        public Dictionary<WhatAction, WhenCondition> GetActionMap(IPermissionContainer container, Func<long, PermissionSummary> summaryLookup)
        {
            const int timeoutMs = 1000;

            using (var flow = new AutoLog(LogLevel.Debug, "What can I do with {0}.", container.EntityID))
            {
                flow.WarningIfLongerThanMS(200);
                flow.ErrorIfLongerThanMS(timeoutMs);

                return _oracle?.GetActionConditions(container, summaryLookup) ?? new Dictionary<WhatAction, WhenCondition>();
            }
        }

        /// <summary>
        /// The given entity-type set is passed through to the service to limit which conditions
        /// come back.
        /// </summary>
        public Dictionary<WhatAction, WhenCondition> GetActionMap(IPermissionContainer container, HashSet<EntityType> whatThisUserCanDoOnTheseEntities)
        {

            const int timeoutMs = 1000;

            using (var flow = new AutoLog(LogLevel.Debug, "What can I do with {0}.", container.EntityID))
            {
                flow.WarningIfLongerThanMS(200);
                flow.ErrorIfLongerThanMS(timeoutMs);

                return _oracle?.GetActionConditions(container, whatThisUserCanDoOnTheseEntities)
                    ?? new Dictionary<WhatAction, WhenCondition>();
            }
        }

        /// <summary>
        /// returns the <see cref="PermissionSummary"/> for the specified ids
        /// </summary>
        public Dictionary<long, PermissionSummary> GetPermissionSummaries(IXLAVO.ORM.ISession session, IEnumerable<long> ids)
        {
            // This empty dictionary is returned only when the service is missing. Otherwise the
            // service's own result is returned as is.
            var result = new Dictionary<long, PermissionSummary>();

            if (_oracle == null)
            {
                return result;
            }

            return _oracle.LoadSummaries(session, ids);
        }
        /// <summary>
        /// Derives the entity type from the id through NaturalKey and builds a new list on each
        /// call. Doors get three abilities, areas get four, and every other type gets only View.
        /// </summary>
        List<PermissionAbilities> _whatThisUserCanDoOnTheseEntities(long entityId)
        {
            EntityType t = NaturalKey.GetEntityType(entityId);

            switch (t)
            {
                case EntityType.Door:
                {
                    var c = new List<PermissionAbilities>();
                    c.Add(PermissionAbilities.UnlockLock);
                    c.Add(PermissionAbilities.Open);
                    c.Add(PermissionAbilities.View);
                    return c;
                }
                case EntityType.Area:
                {
                    var c = new List<PermissionAbilities>();
                    c.Add(PermissionAbilities.DisarmArm);
                    c.Add(PermissionAbilities.ReadOnly);
                    c.Add(PermissionAbilities.View);
                    c.Add(PermissionAbilities.Control);
                    return c;
                }
                default:
                {
                    var c = new List<PermissionAbilities>();
                    c.Add(PermissionAbilities.View);
                    return c;
                }
            }
        }
    }
}
