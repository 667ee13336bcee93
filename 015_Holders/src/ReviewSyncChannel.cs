/*
 * Runs the review input channel for one controller, both to ask it for review data and to store
 * the data that comes back. SyncReviews builds a ReviewSyncRequest for the requested sync mode,
 * sets the shared clear and full flags on it, and sends it. SendPointerManipulation wraps a hold
 * or release request in a review-control envelope. Incoming messages arrive through HandleMessage.
 * Review lists go to StoreReviews, which translates each review and adds it to the database review
 * store. Review status messages go to HandleReviewStat, which raises a controller event, logs, or
 * updates the stored contiguous sequence, depending on the status.
 */
namespace Holders
{
    using System;
    using System.Net.Sockets;

    using System.Xml.Serialization;


    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.Common;
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;
    using IXLAVO.Integriti.WELLEVIO;
    using IXLAVO.Integriti.Scheduler;
    using IXLAVO.Logging;
    using IXLAVO.ORM;



    public sealed class ReviewSyncChannel : ChannelHandlerBase
    {
        public ReviewSyncChannel(ControllerConnection3 connection)
            : base(connection, WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_REV_INPUT) { }

        /// <summary>
        /// Send a message requesting review synchronisation to the WELLEVIO controller module.
        /// </summary>
        /// <param name="syncMode">Specifies which re-sychronisation mode to use</param>
        public void SyncReviews(IXLAVO.Integriti.DbObjects.Controller.ReviewSyncModes syncMode, bool forcedDbClear, bool forcedStatClear, bool full)
        {
            ReviewSyncRequest m;
            // The ORM session lives only for the mode switch and is disposed before the request is
            // sent.
            using (var session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                switch (syncMode)
                {
                    case IXLAVO.Integriti.DbObjects.Controller.ReviewSyncModes.Fastest:
                        Logger.Log(IXLAVO.Logging.LogLevel.DEBUG, "{0} - Requesting normal review sync. forcedDbClear={1} forcedStatClear={2}, full={3}", Connection.Controller.Name, full);
                        // Fastest sends a plain sync request and leaves its sequence and timestamp
                        // unset.
                        m = new ReviewSyncRequest(WELLEVIO_REVIEW_FUNCTION_T.WELLEVIO_REVIEW_SYNC);
                        break;

                    case IXLAVO.Integriti.DbObjects.Controller.ReviewSyncModes.ClearDbOnly:
                        Logger.Log(IXLAVO.Logging.LogLevel.DEBUG, "{0} - Requesting reset. forcedDbClear={1} forcedStatClear={2}, full={3}", Connection.Controller.Name, full);
                        m = new ReviewSyncRequest(WELLEVIO_REVIEW_FUNCTION_T.WELLEVIO_REVIEW_RESET);
                        // A reset restarts from sequence 0 at the minimum WELLEVIO time.
                        m.Sequence = 0;
                        m.SequenceTimestamp = WellevioTime.GetMinimum();
                        break;

                    case IXLAVO.Integriti.DbObjects.Controller.ReviewSyncModes.ByLastContiguousSequence:
                        {
                            // These defaults are used when the controller has no stored state, so
                            // the request then starts from sequence 0 at DateTimeOffset.MinValue.
                            UInt32 lastContiguousSequence = 0;
                            DateTimeOffset lastContiguousSequenceTimestamp = DateTimeOffset.MinValue;
                            IXLAVO.Integriti.DbObjects.Controllers.ControllerState s = ControllerStateHelper.GetControllerState(Connection.Controller.ID);

                            if (s != null)
                            {
                                // The stored record is cast to UInt32 for the request's sequence
                                // field.
                                lastContiguousSequence = (UInt32)s.LastContiguousReview_Record;
                                lastContiguousSequenceTimestamp = s.LastContiguousReview_Time;
                            }

                            Logger.Log(IXLAVO.Logging.LogLevel.DEBUG, "{0} - Requesting last contiguous review sync. lastContiguousSequence={1} lastContiguousSequenceTimestamp={2} forcedDbClear={3} forcedStatClear={4} full={5}", Connection.Controller.Name, lastContiguousSequence, lastContiguousSequenceTimestamp, full);

                            m = new ReviewSyncRequest(WELLEVIO_REVIEW_FUNCTION_T.WELLEVIO_REVIEW_SYNC_CONTIGUOUS);
                            m.Sequence = lastContiguousSequence;
                            m.SequenceTimestamp = lastContiguousSequenceTimestamp;
                        }
                        break;
                    case IXLAVO.Integriti.DbObjects.Controller.ReviewSyncModes.ReloadPanels:
                        Logger.Log(IXLAVO.Logging.LogLevel.DEBUG, "{0} - Requesting review Panel sync. forcedDbClear={1} forcedStatClear={2}, full={3}", Connection.Controller.Name, full);
                        m = new ReviewSyncRequest(WELLEVIO_REVIEW_FUNCTION_T.WELLEVIO_RV_PANEL_SYNC);
                        break;

                    default:
                        // Any mode not listed above returns without sending a request.
                        return;
                }
            }

            // These flags are applied after the switch, so each mode's request carries the same
            // three caller values.
            m.ForcedDbClear = forcedDbClear;
            m.ForcedStatClear = forcedStatClear;
            m.Full = full;

            base.SendMessage(m);
        }

        /// <summary>
        /// Request review Hold or Release action.
        /// </summary>
        /// <param name="message">Review pointer manipulation request</param>
        /// <param name="hold">True for hold operation;False for release operation</param>
        internal void SendPointerManipulation(IXLAVO.Integriti.DbObjects.Messages.ReviewPointerManipulationMessage message, bool hold)
        {
            WELLEVIO_REVIEW_CONTROL2_T cmd;

            cmd = new WELLEVIO_REVIEW_CONTROL2_T();

            cmd.m_function = WELLEVIO_REVIEW_FUNCTION_T.WELLEVIO_REVIEW_CONTROL;

            // Convert to UTC
            WellevioTime.ToWellevioTimestamp(new DateTimeOffset(message.StartTimeUTC, TimeSpan.Zero), ref cmd.m_tstamp);
            // The cast keeps only the low 16 bits, so a pointer id of 70000 becomes 4464.
            cmd.m_number = (ushort)message.ReviewPointerId;

            var envelope = new ReplyEnvelope<WELLEVIO_REVIEW_CONTROL2_T>(WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_REVIEW_CONTROL2, cmd);
            // The channel is set explicitly to review input, the same channel this handler owns.
            envelope.SetChannel(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_REV_INPUT);
            // The reader and buzzer flags are set on every request; only the hold flag varies,
            // with true for hold and false for release.
            envelope.Payload.m_irc.m_rdr = true;
            envelope.Payload.m_irc.m_buzzer = true;
            envelope.Payload.m_irc.m_hold = hold;

            base.SendMessage(envelope);
        }

        internal override void HandleMessage(ProtocolMessage message)
        {
            // Commands not listed here are ignored without any log entry.
            switch (message.Command)
            {
                case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_REVIEW_CONTRIG:
                case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_RV_CONVECTOR_STAT2:
                case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_REVIEW_CONTRIG2:
                    // All three commands are cast to ReviewPointerList; a message of another type
                    // would throw InvalidCastException.
                    StoreReviews((ReviewPointerList)message);
                    break;

                case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_REVIEW_STAT2:
                    HandleReviewStat((ReviewStatMessage)message);
                    break;
            }
        }


        private void StoreReviews(ReviewPointerList reviewList)
        {
            foreach (var v in reviewList.Reviews)
            {
                //
                // Store new data
                //
                Logger.Log(IXLAVO.Logging.LogLevel.TRACE, "{0} review received. Review={1}", v.Description);

                // Each review is translated against this connection's controller and flagged for
                // short-name expansion before it is stored.
                var newRev = ControllerCoordinator.Instance.ReviewConverter.Translate(v, Connection.Controller);
                newRev.m_bNeedsShortNameExpansion = true;

                //
                // It is possible that the review logged is foreign (controller has no idea about it)
                //
                if (0 != v.Header.m_controller_id)
                {
                    if (v.Header.m_rfg.m_foreign)    // If the reviewis foreign
                    {
                        newRev.m_nForeignControllerID = v.Header.m_controller_id;
                    }
                    // else this information is unref'd
                }

                // Reviews are added one at a time, in list order; an exception partway through
                // leaves the earlier ones added.
                ControllerCoordinator.Instance.Database.Reviews.Add(newRev);
            }
        }

        private void HandleReviewStat(ReviewStatMessage stat)
        {
            switch (stat.Status)
            {
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_RV_STAT_T.WELLEVIO_RV_STAT_CONTIGUOUS_REV_UPDATE:
                    {
                        ControllerCoordinator db = ControllerCoordinator.Instance;

                        {
                            const IXLAVO.Integriti.DbObjects.ReviewBase.Transitions transition = ReviewBase.Transitions.PointerManipulation;
                            const IXLAVO.Integriti.DbObjects.ReviewBase.Levels currentLevel = ReviewBase.Levels.None;
                            // The event's timestamp is the local time of receipt, not a time taken
                            // from the message.
                            DateTimeOffset timestamp = DateTimeOffset.Now;
                            Controller controller = Connection.Controller;
                            // The source text carries both wrap pointers, A and B, as record
                            // numbers with their converted timestamps.
                            string source = string.Format("Controller in contiguous review sync: {0}, PointerA: {1} {2} PointerB: {3} {4}", Connection.Controller.Name, stat.StatData.m_data.m_rev_wrap.m_pointA.m_record, IXLAVO.Integriti.Common.WellevioTime.ToDateTimeOffset(stat.StatData.m_data.m_rev_wrap.m_pointA.m_timestamp), stat.StatData.m_data.m_rev_wrap.m_pointB.m_record, IXLAVO.Integriti.Common.WellevioTime.ToDateTimeOffset(stat.StatData.m_data.m_rev_wrap.m_pointB.m_timestamp));

                            db.GenerateControllerEvent(transition, currentLevel, timestamp, controller, source);
                        }
                        break;
                    }
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_RV_STAT_T.WELLEVIO_RV_STAT_FILTERED_REV_UPDATE:
                    // Filtered updates and held reviews are only logged, and any status not listed
                    // falls through with no action.
                    Logger.Log(IXLAVO.Logging.LogLevel.DEBUG, "{0} signalled filtered review update", Connection.Controller.Name);
                    break;

                case IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_RV_STAT_T.WELLEVIO_RV_STAT_REV_HELD:
                    Logger.Log(IXLAVO.Logging.LogLevel.DEBUG, "{0} review evaluated in hold. Review updates echoed", Connection.Controller.Name);
                    break;

                case IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_RV_STAT_T.WELLEVIO_RV_STAT_CONTIGUOUS_SEQUENCE_STATUS:
                    {
                        ReviewStore rS = ControllerCoordinator.Instance.Database.Reviews;

                        int cid = Connection.Controller.ID;
                        var r = stat.StatData.m_data.m_rev_contiguous;

                        // The contiguous sequence is copied into a variable named bitmap and
                        // stored with its converted timestamp against this controller's id.
                        UInt32 bitmap = r.m_sequence;
                        var ts = WellevioTime.ToDateTimeOffset(r.m_timestamp);

                        rS.UpdateContiguousSequence(cid, bitmap, ts);

                        break;
                    }
            }
        }
    }
}
