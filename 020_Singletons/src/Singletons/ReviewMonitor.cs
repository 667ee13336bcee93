/*
 * Turns review records from a database-backed cache into messages and queues them on a panel
 * connection. Initialize builds the chain: the stream goes to the base connection, then through
 * the base class's buffered stream into a StreamTransport, which an Ademco685ASConnection wraps;
 * it also creates the review cache and a thread for ReviewLoop. The cache's ReviewInserted event
 * sets reviewSignal, and Stop sets the same signal. ProcessReview sends each review to an area or
 * input builder, which fills a PermissionRecord2 and queues its summary on the connection.
 * Initialize must run before Start; Start, Stop and Dispose share syncRoot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using IXLAVO.Util;
using IXLAVO.Util.Ademco685;
using System.IO;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using System.Threading;
using IXLAVO.Logging;

namespace Singletons
{
    // Logic relating to the xmit IP Communication but not really part of  the communications with the panel
    public partial class ReviewMonitor : SecureConnectionBase
    {
        private ASConnection connection;
        private StreamTransport transport;
        private Stream bufferedStream;
        private DatabaseManager serverConnection;
        /// <summary>
        /// Review cache bound to the same DatabaseManager; its ReviewInserted event is the only
        /// subscription this class makes to it, and Dispose removes it.
        /// </summary>
        private ReviewCache<ReviewJoinEntities> joinEntityReview;
        /// <summary>
        /// Created once in Initialize but only started by Start.
        /// </summary>
        private Thread joinEntityReviewThread;
        private IPXmitServiceSettings xmitSettings;
        /// <summary>
        /// Auto-reset: it frees one waiter and then clears itself, so several sets before anyone
        /// waits count as one wake-up.
        /// </summary>
        private readonly AutoResetEvent reviewSignal = new AutoResetEvent(false);

        public ReviewMonitor()
        {
        }

        /// <summary>
        /// Must run before Start, because Start uses connection and joinEntityReviewThread, which
        /// are only assigned here.
        /// </summary>
        internal void Initialize(Stream stream, DatabaseManager databaseManager, IPXmitServiceSettings settings)
        {
            // The base connection is set up first. The buffered stream read on the next line comes
            // from the base class and feeds the transport.
            base.Connect(stream, settings.ConnectionSettings);
            xmitSettings = settings;
            bufferedStream = GetBufferedStream();
            transport = new StreamTransport(bufferedStream, settings.SCheckTimeoutSec, settings.AckTimeoutSec);
            // Hooked before the connection is built, so a transport disconnect is reported through
            // OnClosed while the connection runs.
            transport.Disconnected += OnTransportDisconnected;
            connection = new Ademco685ASConnection(transport);
            serverConnection = databaseManager;
            joinEntityReview = new ReviewCache<ReviewJoinEntities>(databaseManager);
            joinEntityReview.Configure(DateTime.Now, "");
            // Inserts in the cache only set reviewSignal; the message is built and queued
            // elsewhere.
            joinEntityReview.ReviewInserted += OnReviewInserted;
            joinEntityReviewThread = new Thread(new ThreadStart(ReviewLoop));
        }

        /// <summary>
        /// Does nothing if already running. Otherwise it marks the monitor running, then starts the
        /// connection and the review thread in that order under syncRoot.
        /// </summary>
        public override void Start()
        {
            ThrowIfDisposed();

            if (!IsStopped)
            {
                return;
            }

            lock (syncRoot)
            {
                IsStopped = false;
                connection.Start();
                joinEntityReviewThread.Start();
            }
        }

        /// <summary>
        /// Does nothing if already stopped. Otherwise, under syncRoot, it sets reviewSignal first,
        /// then sets IsStopped and stops the connection, so a thread blocked on the signal is
        /// released.
        /// </summary>
        public override void Stop()
        {
            ThrowIfDisposed();

            lock (syncRoot)
            {
                if (IsStopped)
                {
                    return;
                }

                bool signalled = reviewSignal.Set();

                IsStopped = true;

                connection.Stop();
            }
        }

        #region Funcs

        private void QueueMessage(ASMessageContainer message)
        {
            // Queue the message
            connection.Enqueue(message);
        }

        private void OnReviewInserted(object sender, System.EventArgs e)
        {
            // Flag to the loop that there is an event to be serviced, the orm is caught up
            bool signalled = reviewSignal.Set();
        }

        /// <summary>
        /// Only the area-change type and the two input-change types produce a message. Every other
        /// review type is dropped without logging. A builder that returns false means nothing is
        /// queued.
        /// </summary>
        private void ProcessReview(ReviewJoinEntities review)
        {
            var reviewType = review.Type;
            switch (reviewType)
            {
                case ReviewBase.ReviewTypes.XmitAreaChg:
                    if (!TryCreateAreaMessage(review, out ASMessageContainer areaMessage))
                    {
                        return;
                    }
                    else
                    {
                        QueueMessage(areaMessage);
                    }
                    break;

                case ReviewBase.ReviewTypes.XmitInputChg:
                case ReviewBase.ReviewTypes.XmitInputChg2:
                    if (TryCreateInputMessage(review, out ASMessageContainer inputMessage))
                    {
                        QueueMessage(inputMessage);
                    }
                    break;

                default:
                    // This happens, don't log it as it's helpful, but high #
                    break;
            }
        }

        /// <summary>
        /// Succeeds only when Entity_1 is an Area. If Entity_1 is missing or another type, it
        /// returns false and writes no log. A transition that CreateAreaRecord does not accept
        /// throws out of this method instead of returning false.
        /// </summary>
        private bool TryCreateAreaMessage(ReviewJoinEntities review, out ASMessageContainer message)
        {
            message = null;

            var area = review.Entity_1 as Area;
            var entity = review.Entity_2;
            // The boxed Data becomes null when it is not an int, and the record then falls back to
            // the unknown user number.
            var data = (object)review.Data as int?;

            if (area != null)
            {
                var record =
                    CreateAreaRecord(data, area, entity,
                                     review.Transition);
                ASMessageContainer container = new ASMessageContainer();
                container.Payload = record.BuildSummary();
                message = container;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills the record from three choices. The qualification comes from the transition, the
        /// text suffix comes from the transition and whether the entity is a User, and the user
        /// number comes from the User or from data.
        /// </summary>
        private PermissionRecord2 CreateAreaRecord(int? data, Area area, Entity entity, ReviewBase.Transitions transition)
        {
            var user = entity as User;
            var qualification = PermissionRecord2.QualificationCode.Partial;

            // Arming, ForcedArming and AreaArmed give Restricted. Disarming and the two bulk
            // transitions give Empty. Any other transition throws.
            switch (transition)
            {
                case ReviewBase.Transitions.Arming:
                case ReviewBase.Transitions.ForcedArming:
                case ReviewBase.Transitions.AreaArmed:
                    qualification = PermissionRecord2.QualificationCode.Restricted;
                    break;

                case ReviewBase.Transitions.Disarming:
                case ReviewBase.Transitions.BulkForcedArming:
                case ReviewBase.Transitions.BulkArming:
                    qualification = PermissionRecord2.QualificationCode.Empty;
                    break;

                default:
                    throw new Exception("Call this method only with accepted transitions. Type: " + transition);
            }

            string suffix;

            // The forced kinds get " Forced" and BulkArming gets " Bulk". Everything else is "
            // Manual" when a User is present and " Auto" when not; for example, Disarming with no
            // user gives " Auto".
            switch (transition)
            {
                case ReviewBase.Transitions.ForcedArming:
                case ReviewBase.Transitions.BulkForcedArming:
                    suffix = " Forced";
                    break;

                case ReviewBase.Transitions.BulkArming:
                    suffix = " Bulk";
                    break;

                default:
                    if (user != null)
                    {
                        suffix = " Manual";
                    }
                    else
                    {
                        suffix = " Auto";
                    }

                    break;
            }

            int    areaNumber = area.Number;
            string areaText   = areaNumber.ToString();
            int    userNumber = 999; // Unknown user at start of index

            if (user != null)
            {
                // A User's number is the subkey of its ID and is not capped.
                userNumber = (int)NaturalKey.GetSubkey(user.ID);
            }
            else
            {
                if (data.HasValue)
                {
                    // Without a user, data is offset by 900, so data 5 gives 905. The cap on the
                    // next step also applies when data is missing, so 999 becomes 998. Data 200
                    // would give 1100 and is also capped to 998.
                    userNumber = data.Value + 900;
                }

                userNumber = Math.Min(998, userNumber);
            }

            // Partition is written in hexadecimal, so partition 10 gives "A". Area and user
            // numbers further down are decimal text, so area 12 gives "12".
            var record = new PermissionRecord2
                {
                    RawFlagsHex = area.Partition.ToString("X"),
                    RawCodeHex = xmitSettings.SystemEventClientCodeStr
                };
            record.MsgType = PermissionRecord2.MessageKind.Normal;
            record.QualCode = qualification;
            record.RawNumberHex  = suffix;
            record.RawKindHex    = areaText;
            record.RawCountHex   = userNumber.ToString();

            return record;
        }

        /// <summary>
        /// Needs all three entities (Area, Input and ProcessGroup) and a bool in Data. If any one
        /// is missing, it logs an error and returns false. InputOverride takes the override
        /// builder, and every other transition takes the event-code builder.
        /// </summary>
        private bool TryCreateInputMessage(ReviewJoinEntities review, out ASMessageContainer message)
        {
            message = null;

            var input = review.Entity_1 as Input; // can be null
            var area = review.Entity_2 as Area; // can be null
            var processGroup = review.Entity_3 as ProcessGroup; // can be null
            var state = (object)review.Data as bool?;

            if (area != null)
            {
                if ((input != null) && (processGroup != null))
                {
                    if (state.HasValue)
                    {
                        PermissionRecord2 record = null;

                        if (review.Transition == ReviewBase.Transitions.InputOverride)
                        {
                            record = CreateOverrideRecord(new ushort[32, 2], input, area, processGroup, state.Value);
                        }
                        else
                        {
                            record = CreateInputRecord(review.Transition, input, area, state.Value);
                        }

                        var container = new ASMessageContainer();
                        container.Payload = record.BuildSummary();
                        message = container;
                        return true;
                    }
                }
            }

            Log.Write(LogLevel.ERROR, "Unhandled input review transition: {0}", review.ToString());
            return false;
        }

        /// <summary>
        /// RawNumberHex gets the address from the input and process group. The same local then
        /// holds the Contact ID address for RawCountHex; this is safe because the first value was
        /// already written as text.
        /// </summary>
        private PermissionRecord2 CreateOverrideRecord(ushort[,] addressMap, Input input, Area area, ProcessGroup processGroup,
                                                 bool state)
        {
            var moduleType = input.ModuleType;
            byte moduleNumber = input.ModuleNumber;
            byte inputIndex = input.PointNumber;

            int row = (int)moduleType - 1;
            ushort baseAddress    = addressMap[row, 0];
            ushort addressCount = addressMap[row, 1];

            PermissionRecord2 record = new PermissionRecord2
                {
                    RawFlagsHex = area.Partition.ToString("X"),
                    RawCodeHex = xmitSettings.SystemEventClientCodeStr
                };
            ushort address = InputAddressMapper.GetAddress(input, processGroup);
            record.RawNumberHex = address.ToString();

            byte cidCode = InputAddressMapper.GetCidCode(xmitSettings.ContactIDMap,
                                                         area,
                                                         input);
            record.RawKindHex = cidCode.ToString();

            address = InputAddressMapper.ResolveCidAddress(xmitSettings.ContactIDMap,
                                                           input);
            record.RawCountHex = address.ToString();

            record.MsgType = PermissionRecord2.MessageKind.Normal;

            PermissionRecord2.QualificationCode qualification;

            // False gives Empty and true gives Restricted, the same rule CreateInputRecord uses.
            if (!state)
            {
                qualification = PermissionRecord2.QualificationCode.Empty;
            }
            else
            {
                qualification = PermissionRecord2.QualificationCode.Restricted;
            }

            record.QualCode = qualification;

            return record;
        }

        /// <summary>
        /// The switch picks a numeric event code that becomes RawNumberHex. The Contact ID code and
        /// address come from the ContactIDMap, and the bool state picks the qualification.
        /// </summary>
        private PermissionRecord2 CreateInputRecord(ReviewBase.Transitions transition, Input input, Area area, bool state)
        {
            // Default for any transition not listed below. For example, InputTrouble gives "388"
            // and an unlisted transition gives "140".
            int eventCode = 140;

            switch (transition)
            {
                case ReviewBase.Transitions.InputForced:
                    eventCode = 144;
                    break;

                case ReviewBase.Transitions.InputLongTerm:
                    eventCode = 381;
                    break;

                case ReviewBase.Transitions.InputShortTerm:
                    eventCode = 380;
                    break;

                case ReviewBase.Transitions.InputTrouble:
                    eventCode = 388;
                    break;

                case ReviewBase.Transitions.PointBypassed:
                    eventCode = 142;
                    break;

                case ReviewBase.Transitions.PointDoorAlarm:
                    eventCode = 141;
                    break;

                case ReviewBase.Transitions.PointDoorForced:
                    eventCode = 137;
                    break;

                case ReviewBase.Transitions.PointInhibited:
                    eventCode = 389;
                    break;

                case ReviewBase.Transitions.PointMasked:
                    eventCode = 384;
                    break;

                case ReviewBase.Transitions.PointTampered:
                    eventCode = 147;
                    break;

                case ReviewBase.Transitions.RelayForced:
                    eventCode = 382;
                    break;

                case ReviewBase.Transitions.SensorLost:
                    eventCode = 575;
                    break;

                case ReviewBase.Transitions.SensorLow:
                    eventCode = 577;
                    break;

                case ReviewBase.Transitions.SensorHigh:
                    eventCode = 570;
                    break;

                // No code of its own, so InputOverride keeps 140 if it ever reaches this method.
                case ReviewBase.Transitions.InputOverride:
                    break;
            }

            PermissionRecord2 record = new PermissionRecord2
                {
                    RawFlagsHex = area.Partition.ToString("X"),
                    RawCodeHex = xmitSettings.SystemEventClientCodeStr,
                    RawNumberHex = eventCode.ToString()
                };
            byte cidCode = InputAddressMapper.GetCidCode(xmitSettings.ContactIDMap,
                                                         area,
                                                         input);
            record.RawKindHex = cidCode.ToString();

            ushort address    = InputAddressMapper.ResolveCidAddress(xmitSettings.ContactIDMap,
                                                                     input);
            record.RawCountHex = address.ToString();

            record.MsgType = PermissionRecord2.MessageKind.Normal;

            PermissionRecord2.QualificationCode qualification;

            if (!state)
            {
                qualification = PermissionRecord2.QualificationCode.Empty;
            }
            else
            {
                qualification = PermissionRecord2.QualificationCode.Restricted;
            }

            record.QualCode = qualification;

            return record;
        }

        #endregion Funcs

        /// <summary>
        /// Runs under syncRoot, and Stop takes the same lock again, which Monitor allows for the
        /// thread that already holds it.
        /// </summary>
        public override void Dispose()
        {
            lock (syncRoot)
            {
                ThrowIfDisposed();

                Stop();
                // Unsubscribing before reviewSignal is disposed stops a later cache insert from
                // calling Set on a disposed event, which would throw ObjectDisposedException.
                joinEntityReview.ReviewInserted -= OnReviewInserted;

                joinEntityReview.Dispose();
                reviewSignal.Dispose();

                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Passes a transport disconnect to the base class through OnClosed. Nothing here stops the
        /// monitor.
        /// </summary>
        private void OnTransportDisconnected(object sender, System.EventArgs e)
        {
            OnClosed();
        }
    }
}
