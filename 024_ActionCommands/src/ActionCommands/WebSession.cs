/*
 * Keeps the state of one logged-in operator's web session: its login, activity and expiry times,
 * its feature permission checks, and a set of report streams keyed by stream request ID. A stream
 * is first attached to a caller-supplied Stream, then given a report request or an entity type to
 * monitor. The push methods open a session on the web interface environment, look for changed
 * data, and write JSON messages to each stream whose report type matches. After each broadcast,
 * streams whose writer has become null are dropped. CloseSession finishes and closes every stream
 * and unhooks the review filter event.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.WebInterface;
using IXLAVO.Integriti.WebInterface.Controllers;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects.Permissions;
using Newtonsoft.Json;

namespace ActionCommands
{
    public class WebSession
    {
        /// <summary>
        /// Expiry starts at now plus the operator type's web client timeout. A missing operator,
        /// operator type, permission set or timeout, or a zero timeout, gives DateTime.MaxValue,
        /// which the rest of the class treats as never expiring.
        /// </summary>
        public WebSession(Guid sessionID, Operator @operator, OperatorPermissionSet operatorPermissions, IWebInterfaceEnvironment webInterfaceServer)
        {
            SessionID = sessionID;
            Operator = @operator;
            _sessionIncrementalChangeTracker = webInterfaceServer;
            OperatorPermissions = operatorPermissions;
            LoginTimeUtc = LastActivityUtc = DateTime.UtcNow;
            TimeSpan? timeout = @operator?.OperatorType?.FeaturePermissions?.WebClientTimeoutTime;
            if (timeout == null || timeout == TimeSpan.Zero)
            {
                //no expiry by default
                ExpiryTimeUtc = DateTime.MaxValue;
            }
            else
            {
                ExpiryTimeUtc = DateTime.UtcNow + timeout.Value;
            }

            // Seeding the checkpoint with the environment's current ticks means the first entity
            // push reports only changes made after the session was created.
            _lastEntityChecksumCheckPoint = webInterfaceServer.GetUtcTicks();
        }


        public Guid SessionID { get; set; }
        /// <summary>
        /// The operator for this session
        /// </summary>
        public Operator Operator { get; private set; }

        /// <summary>
        /// Operator Permissions 
        /// </summary>
        public OperatorPermissionSet OperatorPermissions { get; private set; }

        public DateTime LoginTimeUtc { get; private set; }

        public DateTime LastActivityUtc { get; private set; }
        public DateTime ExpiryTimeUtc { get; private set; }

        /// <summary>
        /// A MaxValue expiry is never reached, so sessions without a timeout never report expired.
        /// </summary>
        public bool IsExpired => ExpiryTimeUtc <= DateTime.UtcNow;


        private ReviewCache _ReviewRequest;


        public ReviewCache ReviewRequest
        {
            get => _ReviewRequest;
            set
            {
                _ReviewRequest = value;
            }
        }

        /// <summary>
        /// The cache is created lazily and OnReviewRequestChanged is subscribed only at creation,
        /// so repeated calls share one cache and one subscription. A cache assigned through the
        /// ReviewRequest setter is returned without that subscription.
        /// </summary>
        public ReviewCache GetOrCreateReviewRequest()
        {
            if (_ReviewRequest == null)
            {
                //when the request filter is set we need to keep track of the criteria so that we can execute it for subsequent reviews 
                _ReviewRequest = new ReviewCache();
                _ReviewRequest.FilterChanged += OnReviewRequestChanged;
            }

            return _ReviewRequest;

        }


        /// <summary>
        /// Holds one writer per stream request ID. Attach, cleanup and close change it while the
        /// push methods enumerate it, and ConcurrentDictionary enumeration tolerates such changes.
        /// </summary>
        private ConcurrentDictionary<long, ReportStreamWriter> _streamingResults = new ConcurrentDictionary<long, ReportStreamWriter>();

        private IWebInterfaceEnvironment _sessionIncrementalChangeTracker;
        /// <summary>
        /// Exclusive lower bound of the tick window queried by PushEntityChanges; it moves to the
        /// upper bound after each push.
        /// </summary>
        private long _lastEntityChecksumCheckPoint;

        /// <summary>
        /// Checks the operator for required permissions.
        /// </summary>
        /// <param name="getPermission"></param>
        /// <returns></returns>
        public bool CheckFeaturePermissions(Predicate<FeaturePermissions> getPermission)
        {
            // A session without an operator type is granted every feature, and the predicate is
            // never called.
            if (Operator?.OperatorType == null)
            {
                return true;
            }

            return getPermission(Operator.OperatorType.FeaturePermissions);
        }


        /// <summary>
        /// Slides the expiry to last activity plus timeout; for example, a 20 minute timeout and
        /// activity at 10:05 give 10:25. An expiry of MaxValue stays indefinite even if a timeout
        /// is now configured.
        /// </summary>
        internal void RefreshExpiry()
        {
            LastActivityUtc = DateTime.UtcNow;

            TimeSpan? timeout = Operator?.OperatorType?.FeaturePermissions?.WebClientTimeoutTime;

            if (timeout == null || timeout == TimeSpan.Zero)
            {
                // indefinite session expiry
                return;
            }

            if (ExpiryTimeUtc != DateTime.MaxValue)
            {
                //if we have an expiry time, then extend it from the last activity
                ExpiryTimeUtc = LastActivityUtc + timeout.Value;
            }
        }

        /// <summary>
        /// Any writer already registered under this ID is closed first, so each ID has at most one
        /// writer. The new writer writes an opening entry with no payload before it is registered.
        /// </summary>
        public void AttachConnection(Stream wh, long streamRequestId)
        {
            if (_streamingResults.TryRemove(streamRequestId, out var exportState))
            {
                //cancel and remove any existing one
                exportState.CloseWriter();
            }

            exportState = new ReportStreamWriter(wh, streamRequestId, _sessionIncrementalChangeTracker);
            var intResult = exportState.WriteEntry(EmbeddedStrings.ReadInternedString(1984), null);
            var result = _streamingResults.TryAdd(streamRequestId, exportState);
        }


        /// <summary>
        /// Acts only on a stream attached earlier under the same ID; otherwise the request is
        /// ignored.
        /// </summary>
        public void SendReportRequest(WIReportController.GenerateReportRequest ent, long streamRequestId)
        {
            if (_streamingResults.TryGetValue(streamRequestId, out var exportState))
            {
                //if the state already exists it will have been initiated by the export, so no need to try and remove or add
                exportState.StartReport(ent);
            }


        }

        /// <summary>
        /// Releases the writer's resources but leaves its entry in place; the cleanup pass drops it
        /// only once its writer is null.
        /// </summary>
        public void ProcessDisconnect(long streamRequestId)
        {
            if (_streamingResults.TryGetValue(streamRequestId, out var exportState))
            {
                exportState.ReleaseResources();
            }

        }

        /// <summary>
        /// Clears the stream's report type rather than removing the stream; the push methods choose
        /// streams by report type.
        /// </summary>
        internal void NotifyDisconnected(long streamRequestId)
        {
            if (_streamingResults.TryGetValue(streamRequestId, out var exportState))
            {
                exportState.ClearReportType();
            }

        }

        /// <summary>
        /// The stream becomes a target of PushEntityChanges for this entity type, or of the review
        /// pushes when the type is Review.
        /// </summary>
        internal void NotifyObjectChanged(DBObjectTypeInfo entity, long streamRequestId)
        {
            if (_streamingResults.TryGetValue(streamRequestId, out var exportState))
            {
                exportState.SetReportType(entity.Type);
            }
        }



        #region IncrementalAPI

        /// <summary>
        /// Matches by exact type equality, so a stream monitoring a base type gets nothing for
        /// derived types. The returned list is a snapshot.
        /// </summary>
        List<ReportStreamWriter> GetMonitoringReportsForTypes(Type entityType)
        {
            return _streamingResults.Values.Where(r => r.ReportType == entityType).ToList();
        }

        /// <summary>
        /// Checks the review request for reviews that have occurred since the last fetch, 
        /// if so dispatch a report notify event.
        /// </summary>
        /// <param name="generatedTime"></param>
        public void PushReviewUpdates(GeneratedTimeEventArgs generatedTime)
        {

            // With no review cache or no stream monitoring Review, it returns before any session
            // is opened.
            if (ReviewRequest == null)
            {
                return;
            }

            var monitoringReports = GetMonitoringReportsForTypes(typeof(Review));

            if (!monitoringReports.Any())
            {
                //early exit if no reports are enabled
                return;
            }

            OnReviewInsertedResult result = null;

            // The read session is disposed before anything is written. Only a result flagged as
            // having new reviews is serialized and sent.
            using (ISession reviewWatcher = _sessionIncrementalChangeTracker.OpenReadSession(this))
            {
                // look for new review events
                var changeResult = ReviewRequest.CheckForNewReviews(reviewWatcher, generatedTime);

                if (changeResult.NewReviewAvailable)
                {
                    result = changeResult;
                }
            }


            if (result != null)
            {
                //send results
                NotifyAllMonitorReports(monitoringReports, EmbeddedStrings.ReadInternedString(2003), JsonConvert.SerializeObject(result));
            }
        }



        /// <summary>
        /// For each listed type that has matching streams and implements IRowVersionedObject, it
        /// sends each row whose checksum field lies in the window from the last checkpoint
        /// (exclusive) to now (inclusive). For example, with checkpoint 1000 and now 1500, values
        /// 1001 to 1500 are sent and the next call starts from 1500. Other types are skipped. With
        /// no streams at all it returns without moving the checkpoint.
        /// </summary>
        public void PushEntityChanges(List<Type> entityTypesRecordChanged)
        {
            // if theres no monitors enabled, quickly return;
            if (!_streamingResults.Any())
            {
                return;
            }

            // Loops are skipped instead of making serialization throw on entities with back
            // references, and output stays on one line.
            var settings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Formatting = Formatting.None
            };

            //We save the timestamp as an entity checksum we are reporting on, so therefore when we query the next batch, we will only record changes from this timestamp
            var entityChecksumCheckPoint = _sessionIncrementalChangeTracker.GetUtcTicks();


            using (ISession readOnlySessionMonitoring = _sessionIncrementalChangeTracker.OpenSession(this))
            {
                foreach (var entityType in entityTypesRecordChanged)
                {

                    //are there any reports concerning these types

                    var activeReports = GetMonitoringReportsForTypes(entityType);

                    if (!activeReports.Any())
                    {
                        continue;
                    }


                    if (typeof(IRowVersionedObject).IsAssignableFrom(entityType))
                    {
                        // Only EntityState results are kept. Each entity is sent as its own
                        // message, whose type is the embedded prefix plus the entity type's short
                        // name.
                        var enumerable =
                            readOnlySessionMonitoring.CreateQuery(entityType).Where(Filter.And(Filter.Greater(EmbeddedStrings.ReadInternedString(2032), _lastEntityChecksumCheckPoint), Filter.LessOrEqual(EmbeddedStrings.ReadInternedString(2032), entityChecksumCheckPoint))).List().OfType<EntityState>().Select(i => i.Entity);

                        foreach (var entity in enumerable)
                        {
                            var message = JsonConvert.SerializeObject(new WIMonitorController.MonitoringResult(entity), settings);

                            NotifyAllMonitorReports(activeReports, EmbeddedStrings.ReadInternedString(2053) + entityType.Name, message);
                        }

                    }

                }
            }

            // The checkpoint advances even when no stream matched a type, so changes in this
            // window are not sent again later.
            _lastEntityChecksumCheckPoint = entityChecksumCheckPoint;


        }

        /// <summary>
        /// Sends the new filter criteria to the streams monitoring Review.
        /// </summary>
        void OnReviewRequestChanged(object sender, ReviewFilter criteria)
        {
            var monitoringReports = GetMonitoringReportsForTypes(typeof(Review));

            if (!monitoringReports.Any())
            {
                //early exit if no reports are enabled
                return;
            }
            string result = JsonConvert.SerializeObject(criteria);
            NotifyAllMonitorReports(monitoringReports, EmbeddedStrings.ReadInternedString(2068), result);

        }


        /// <summary>
        /// Write results are ignored; afterwards every stream whose writer is now null is pruned.
        /// </summary>
        void NotifyAllMonitorReports(List<ReportStreamWriter> activeReports, string msgType, string message)
        {
            foreach (var monitoringReport in activeReports)
            {
                var result = monitoringReport.WriteEntry(msgType, message);
            }
            RemoveExportConnectionsWithOfflineMonitoringReports();
        }
        #endregion


        /// <summary>
        /// Indefinite sessions send nothing. Otherwise the current expiry goes to every stream,
        /// whatever its report type, under the writer's footer line message type.
        /// </summary>
        internal void BroadcastExpiry()
        {
            if (ExpiryTimeUtc == DateTime.MaxValue)
            {
                // indefinite session expiry
                return;
            }

            foreach (var monitoringReport in _streamingResults.Values)
            {
                var result = monitoringReport.WriteEntry(ReportStreamWriter.FooterLine, JsonConvert.SerializeObject(new ExpiryValue<DateTime>(ExpiryTimeUtc)));
            }
            RemoveExportConnectionsWithOfflineMonitoringReports();
        }
        #region HelperMethods
        /// <summary>
        /// Iterates a snapshot copy, so entries can be removed during the loop.
        /// </summary>
        void RemoveExportConnectionsWithOfflineMonitoringReports()
        {
            foreach (var entry in _streamingResults.ToList())
            {
                var monitoringReport = entry.Value;
                if (monitoringReport.writer == null)
                {
                    //the connection has been closed, so remove the reporting state
                    var removed = _streamingResults.TryRemove(entry.Key, out var statetoRemove);
                }
            }

        }

        /// <summary>
        /// Every header is written before any writer is closed. Clearing the dictionary makes later
        /// pushes exit early, and unsubscribing stops the review cache from calling back into this
        /// session.
        /// </summary>
        public void CloseSession()
        {
            foreach (var monitoringReport in _streamingResults.Values)
            {
                monitoringReport.WriteHeader();
            }

            foreach (var monitoringReport in _streamingResults.Values)
            {
                monitoringReport.CloseWriter();
            }

            _streamingResults.Clear();

            if (ReviewRequest != null)
            {
                ReviewRequest.FilterChanged -= OnReviewRequestChanged;
            }

        }

        #endregion
    }
}
