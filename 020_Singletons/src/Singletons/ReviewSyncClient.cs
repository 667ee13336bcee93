/*
 * Pushes user card changes to a remote sync group over TCP, one request and one reply at a time.
 * ApplyChanges turns change records into Message2 requests, queues each with its row version and
 * wakes a background thread. Run, on that thread, connects, sends each queued request or a
 * heartbeat when idle, reads a reply whose id must match, records a review event and advances the
 * stored row version through a throttled save. Failures from either path close the socket, count
 * up, may raise Faulted past a configured limit and sleep before reconnecting. Start must run
 * first, because ApplyChanges ignores records while not running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Logging;
using System.Collections.Concurrent;
using System.Text;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Singletons
{
    class ReviewSyncClient : ISyncState
    {
        private readonly SchindlerLiftService2 service;
        TcpClient client;
        private Thread thread;
        /// <summary>
        /// Id stamped on each outgoing message and expected back in its reply; it cycles through 0
        /// to 99.
        /// </summary>
        private int messageIndex;
        private bool running;
        private SchindlerLiftCardSync cardSync;

        /// <summary>
        /// Set by ApplyChanges and Stop to wake Run early from its heartbeat wait; auto-reset, so
        /// each Set releases at most one wait.
        /// </summary>
        readonly AutoResetEvent signal = new AutoResetEvent(false);
        /// <summary>
        /// Each entry pairs a request with the row version of the change record it came from.
        /// </summary>
        ConcurrentQueue<(Message2, long)> queue = new ConcurrentQueue<(Message2, long)>();
        /// <summary>
        /// Highest row version whose message completed an exchange; SaveSyncState writes it to the
        /// service's status data.
        /// </summary>
        long lastRowVersion;
        ThrottledAction saveThrottle = new ThrottledAction(TimeSpan.FromSeconds(1));
        /// <summary>
        /// Counts failures since the last completed exchange; Run resets it to zero after every
        /// reply it accepts.
        /// </summary>
        private int userSyncErrorCount;
        private bool disabled;

        internal EventHandler Faulted;
        private long highestSyncedRowVersion;
        private long permissionedToOperatorId;
        private long highestSyncedStateRowVersion;

        public string LastError { get; private set; }

        public int UserSyncErrorCount { get => userSyncErrorCount; private set => userSyncErrorCount = value; }

        public Guid SourceId => this.service.Id;

        /// <summary>
        /// Builds a new set on each call, so a caller changing it does not change what later calls
        /// return.
        /// </summary>
        public HashSet<EntityType> SynchronisedTypes
        {
            get
            {
                var typesToSync = new HashSet<EntityType>();
                typesToSync.Add(EntityType.User);
                return typesToSync;
            }
        }
        public HashSet<Type> TypesToTriggerSync
        {
            get
            {
                var typesToSync = new HashSet<Type>();
                typesToSync.Add(typeof(Card));
                return typesToSync;
            }
        }

        public bool Disabled { get => disabled; set => disabled = value; }
        /// <summary>
        /// Reports the number of requests still queued and not yet taken by Run.
        /// </summary>
        public int ControllerId => queue.Count;
        public long HighestSyncedRowVersion { get => highestSyncedRowVersion; set => highestSyncedRowVersion = value; }
        /// <summary>
        /// Returns a new empty set on each call.
        /// </summary>
        public HashSet<int> ValidControllers => new HashSet<int>();

        public long PermissionedToOperatorId { get => permissionedToOperatorId; private set => permissionedToOperatorId = value; }

        public HashSet<EntityStateType> SynchronisedStateTypes
        {
            get
            {
                HashSet<EntityStateType> typesToSync = new HashSet<EntityStateType>();
                typesToSync.Add(EntityStateType.Online);
                return typesToSync;
            }
        }

        public long HighestSyncedStateRowVersion { get => highestSyncedStateRowVersion; set => highestSyncedStateRowVersion = value; }

        public ReviewSyncClient(SchindlerLiftService2 service)
        {
            this.service = service;
            // Both counters start from the persisted row version, so a restart resumes from the
            // last saved point.
            this.HighestSyncedRowVersion = this.lastRowVersion = this.service.SchindlerStatusData.UserSyncRowVersion;
            this.cardSync = new SchindlerLiftCardSync(this.service.Settings, this.service);
        }
        public void Start()
        {
            // Repeated calls while running do nothing, so only one sender thread exists per
            // running period.
            if (this.running)
            {
                return;
            }

            this.running = true;
            this.thread = new Thread(new ThreadStart(this.Run));
            // A background thread does not keep the process alive once foreground threads end.
            this.thread.IsBackground = true;
            this.thread.Start();
            DeviceSyncManager.Instance.Register(this);
            DeviceSyncManager.Instance.RequestSync(this.SourceId);
            this.service.RecordReviewEvent(ReviewBase.Levels.PermissionResolution, ReviewBase.Transitions.Begun_IN_Success, String.Format("Starting User Sync Client to syncgroup:{0}", this.service.Settings.Name));
        }

        public void ApplyChanges(ISession session, AclFilterBuilder filter, List<EntityChangeRecord> changes)
        {
            // Records arriving before Start or after Stop are dropped, not queued.
            if ((changes?.Any() != true) || !this.running)
            {
                return;
            }

            foreach (var record in changes)
            {
                try
                {
                    // A record that yields a card request is queued and never reaches the
                    // unsupported-record review below.
                    if (this.cardSync.TryBuildCardRequest(record.Entity, out var request))
                    {
                        this.queue.Enqueue((request, record.RowVersion));
                        continue;
                    }

                    Log.Write(LogLevel.WRN, String.Format("Unsupported event type for {0}. Id:{1}", this.service.Settings.Name, record.EntityID));

                    var review = new ReviewBuilder()
                        .ThenApply((r) =>
                        {
                            r.Level = ReviewBase.Levels.PermissionResolution;
                            r.Transition = ReviewBase.Transitions.Begun_IN_Success;
                            r.SetDescription(String.Concat(this.service.Settings.Name, ": ", "Syncing ")).Append(record.Entity?.ToString());
                        })
                        .WithActorUser(record.Entity as User)
                        .Build();

                    this.service.Host.CurrentProvider.TrackReview(review);
                }
                catch (Exception ex)
                {
                    if (this.running)
                    {
                        Log.WriteException(IXLAVO.Logging.LogLevel.ERR, ex, $"Something went wrong when processing incoming authority event.");
                    }
                    // HandleFailure also closes the socket Run is using and sleeps for the
                    // reconnect pace on this caller's thread, so one bad record forces the sender
                    // to reconnect.
                    this.HandleFailure(ex);
                }
            }

            // One Set after the whole batch is enough, since Run drains the queue before waiting
            // again.
            this.signal.Set();
        }
        public void Stop()
        {
            if (!this.running)
            {
                return;
            }

            this.running = false;
            // Leaving the sync manager first stops further ApplyChanges batches before the sender
            // is shut down.
            DeviceSyncManager.Instance.CancelPendingSync(this.SourceId);
            DeviceSyncManager.Instance.Unregister(this.SourceId);

            // Wakes Run from its wait so it sees running is false; closing the client unblocks a
            // pending connect or read, which then ends through the catch blocks.
            this.signal.Set();
            if (this.client != null)
            {
                this.client.Close();
            }
            // The pending throttled save is cancelled and the state is saved at once, so the final
            // row version is written before Stop returns.
            this.saveThrottle.Cancel();
            this.SaveSyncState();
            this.service.RecordReviewEvent(ReviewBase.Levels.PermissionResolution, ReviewBase.Transitions.Begun_IN_Success, String.Format("User Sync Client stopping sync to group:{0}", this.service.Settings.Name));
        }

        void Run()
        {
            while (this.running)
            {
                try
                {
                    // A new TcpClient on every attempt, because HandleFailure closes the previous
                    // one.
                    client = new TcpClient();
                    this.service.RecordReviewEvent(ReviewBase.Levels.PermissionResolution, ReviewBase.Transitions.Begun_IN_Success, "User Sync Client connected to server {0}:{1}.", this.service.Settings.Host, this.service.Settings.SDLdb_Port);
                    this.client.Connect(this.service.Settings.Host, this.service.Settings.SDLdb_Port);
                    this.service.RecordReviewEvent(ReviewBase.Levels.PermissionResolution, ReviewBase.Transitions.Begun_IN_Success, "User Sync Client connected.");
                    var stream = this.client.GetStream();
                    try
                    {
                        while (this.running)
                        {
                            if (this.queue.IsEmpty)
                            {
                                // The wait times out after the heartbeat period, so an idle link
                                // still sends a message at that interval.
                                this.signal.WaitOne(this.service.Settings.SDLdb_HeartbeatPeriodMS);
                            }

                            // On an empty queue the out tuple is default, so the heartbeat carries
                            // row version 0 and never advances lastRowVersion below.
                            if (!this.queue.TryDequeue(out var request))
                            {
                                request.Item1 = this.cardSync.CreateInactiveCard();
                            }

                            // Stamped just before sending, so a request whose exchange failed gets
                            // whatever index is current if it is sent again.
                            request.Item1.MsgID = this.messageIndex;
                            var message = request.Item1.ToString();
                            var data = Encoding.ASCII.GetBytes(message);

                            if (this.service.Settings.bDebugLoggingEnabled) //Unimportant, save on the string concat.
                            {
                                Log.Write(LogLevel.TRC, String.Format("{0} {1}:[{2}]", this.service.Settings.Name, "Sending event", message));
                            }
                            stream.Write(data, 0, data.Length);
                            stream.Flush();

                            // Blocks until a reply arrives or a timeout fires; an id that differs
                            // from messageIndex throws into the catch blocks below.
                            var response = this.ReadResponse(stream);
                            switch (response.FType)
                            {
                                // Reply types map to review outcomes; the log text labels the
                                // request's Params 0, 1 and 2 as row version, user id and status.
                                case Message2.MessageType.Poll:
                                    this.service.RecordReviewEvent(ReviewBase.Levels.PermissionResolution, ReviewBase.Transitions.Notify_OUT_Complete, "Sync event sent. Status:{0} UserId:{1} Row version:{2}", request.Item1.Params[2], request.Item1.Params[1], request.Item1.Params[0]);
                                    break;
                                case Message2.MessageType.Command:
                                    this.service.RecordReviewEvent(ReviewBase.Levels.PermissionResolution, ReviewBase.Transitions.Notify_OUT_Failed, "Sync event failed to send. Row version:{0}", request.Item1.Params[0]);
                                    break;
                                case Message2.MessageType.Ping:
                                    this.service.RecordReviewEvent(ReviewBase.Levels.PermissionResolution, ReviewBase.Transitions.Confirmed_IN_Resolved, "Recieved delivery confirmation for sync message. Recipient Status:{0} Recipient UserId:{1} Row version:{2}. Response:[{3}].", request.Item1.Params[2], request.Item1.Params[1], request.Item1.Params[0], String.Join(", ", response.Params));
                                    break;
                                case Message2.MessageType.Error:
                                    this.service.RecordReviewEvent(ReviewBase.Levels.PermissionResolution, ReviewBase.Transitions.Confirmed_IN_Failed, "Recipient failed to process sync event. Row version:{0}. Response:[{1}].", request.Item1.Params[0], String.Join(", ", response.Params));
                                    break;
                                case Message2.MessageType.Login:
                                    break;
                                case Message2.MessageType.Logout:
                                    break;
                                case Message2.MessageType.Ack:
                                    break;
                                case Message2.MessageType.Nack:
                                    break;
                                case Message2.MessageType.Reset:
                                    break;
                                default:
                                    break;
                            }

                            this.messageIndex++;
                            // Wraps the id to stay below 100, e.g. after 99 the next message uses
                            // 0.
                            this.messageIndex %= 100;
                            this.UserSyncErrorCount = 0;
                            this.service.ResetEnhancementState();
                            // Only a higher row version triggers a save, e.g. with 500 stored, a
                            // reply for 480 or a heartbeat leaves it at 500.
                            if (this.lastRowVersion < request.Item2) //Workaround so that it saves the syncstate less.
                            {
                                this.lastRowVersion = request.Item2;
                                this.saveThrottle.Debounce(this.SaveSyncState, true);
                            }
                        }
                    }
                    finally
                    {
                        // The inner loop only leaves normally when running goes false; any other
                        // exit is an exception handled below, after which the outer loop
                        // reconnects.
                        if (stream != null)
                        {
                            stream.Dispose();
                        }
                    }
                }
                catch (SocketException ex)
                {
                    if (this.running)
                    {
                        Log.WriteException(IXLAVO.Logging.LogLevel.ERR, ex, $"Something went wrong when sending socket message");
                    }
                    this.HandleFailure(ex);
                }
                catch (Exception ex)
                {
                    if (this.running)
                    {
                        Log.WriteException(IXLAVO.Logging.LogLevel.ERR, ex, $"Something went wrong when sending to operator");
                    }
                    this.HandleFailure(ex);
                }
            }
        }

        private void SaveSyncState()
        {
            this.service.SchindlerStatusData.UserSyncRowVersion = this.lastRowVersion;
            this.service.PublishServiceData();
        }

        /// <summary>
        /// Runs for failures in both Run and ApplyChanges, so both kinds add to the same counter.
        /// </summary>
        private void HandleFailure(Exception exception)
        {
            var errorCount = this.UserSyncErrorCount;
            this.LastError = exception.Message;
            this.UserSyncErrorCount = errorCount + 1;
            this.client?.Close();
            this.service.RecordReviewEvent(ReviewBase.Levels.PermissionResolution, ReviewBase.Transitions.Established_IN_Failed, "Connection to server failed, retrying after sleeping.");

            // A negative limit turns faulting off; with a limit of 3, the fourth failure in a row
            // raises Faulted and so does every later one until an exchange succeeds.
            if (this.service.Settings.SDLdb_ReconnectLimitCount >= 0)
            {
                if (this.UserSyncErrorCount > this.service.Settings.SDLdb_ReconnectLimitCount)
                {
                    this.RaiseFaulted();
                }
            }
            // Pauses before the caller retries, so a server that is down is not reconnected to in
            // a tight loop.
            Thread.Sleep(this.service.Settings.SDLdb_ReconnectPaceMS);
        }

        private Message2 ReadResponse(System.Net.Sockets.NetworkStream stream)
        {
            StringBuilder builder = new StringBuilder();
            try
            {
                // The first byte may wait the full connection timeout; a timeout there is rethrown
                // so Run treats a silent server as a failure.
                stream.ReadTimeout = this.service.Settings.SDLdb_ConnectionTimeoutMS;

                builder.Append((char)stream.ReadByte());
            }
            catch (System.IO.IOException)
            {
                throw;
            }
            try
            {
                // After the first byte, a shorter message timeout frames the reply: reading ends
                // at end of stream or when no byte arrives within that time, and that IOException
                // is swallowed.
                stream.ReadTimeout = this.service.Settings.SDLdb_MessageTimeoutMS;
                while (true)
                {
                    int value = stream.ReadByte();
                    if (value < 0)
                    {
                        break;
                    }
                    builder.Append((char)value);
                }
            }
            catch (System.IO.IOException)
            {
            }
            finally
            {
                // Restores the longer timeout, so the first byte of the next reply gets the full
                // wait.
                stream.ReadTimeout = this.service.Settings.SDLdb_ConnectionTimeoutMS;
            }

            string text = builder.ToString();

            if (this.service.Settings.bDebugLoggingEnabled) //Unimportant, save on the string concat.
            {
                Log.Write(LogLevel.TRC, String.Format("{0} {1}:[{2}]", this.service.Settings.Name, "Received response", text));
            }
            var response = Message2.Parse(text);
            // messageIndex is still the id just sent, since Run increments it only after this
            // returns.
            if (response.MsgID != this.messageIndex)
            {
                throw new IXLAVO.Integriti.Common.Exceptions.IntegritiException("Confirmation idx mismatch for sync event delivery");
            }
            return response;
        }

        private void RaiseFaulted()
        {
            // Copying the delegate to a local first keeps an unsubscribe on another thread from
            // emptying it between the null check and the call.
            var handler = this.Faulted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
