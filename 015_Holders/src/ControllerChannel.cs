/*
 * Sends controller-channel commands to a connected controller and processes the messages it
 * returns. Each outbound method builds a ChannelRecord or PayloadMessage, configures it and passes
 * it to the inherited SendMessage. Incoming messages are only queued by HandleMessage, and each
 * call to GetPendingCount hands one of them to Dispatch. Directory record packets are collected in
 * a StructRegistry and passed to the parent when the last packet arrives. Sync-complete notices
 * are acknowledged and reported to the ControllerSync listener, while signal and picture-data
 * messages go straight to that listener, so SetListener must be called before those messages are
 * dispatched.
 */
using Holders;
using System;
using System.Data.OleDb;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.Common;
using IXLAVO.Logging;
using IXLAVO.Util;
using IXLAVO.Integriti.WELLEVIO;
using IXLAVO.Integriti;
using IXLAVO.Integriti.Scheduler;
using IXLAVO.Integriti.IntegritiModelTranslator;
using IXLAVO.Integriti.DbObjects.Configuration;

namespace Holders
{
    public sealed class ControllerChannel : ChannelHandlerBase
    {
        /// <summary>
        /// Listener given by SetListener. Dispatch and FinishSync call it without a null check.
        /// </summary>
        private ControllerSync m_controllerSync;
        /// <summary>
        /// Inbound messages waiting to be dispatched. HandleMessage fills it and GetPendingCount
        /// drains it one at a time. Shutdown sets it to null, after which GetPendingCount reports
        /// 0.
        /// </summary>
        protected MessageQueue<ProtocolMessage> PendingMessages = new MessageQueue<ProtocolMessage>();
        /// <summary>
        /// Collects directory records across all packets of one record list until the last packet
        /// arrives.
        /// </summary>
        private StructRegistry m_directory = new StructRegistry();

        public ControllerChannel(ControllerConnection3 parent)
            : base(parent, WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_CONTROLLER)
        {

        }

        /// <summary>
        /// The base shutdown runs first, then the queue is disposed and dropped, so later
        /// GetPendingCount calls return 0 without touching a disposed queue.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
            PendingMessages?.Dispose();
            PendingMessages = null;
        }

        internal void SetListener(ControllerSync controllerSync)
        {
            m_controllerSync = controllerSync;
        }

        /// <summary>
        /// Builds a controller-channel record set up as a status request and sends it with no
        /// second argument to SendMessage.
        /// </summary>
        public void RequestStatus()
        {
            ChannelRecord statusCMD = new ChannelRecord(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_CONTROLLER);
            statusCMD.ConfigureStatusRequest();
            Logger.Log(LogLevel.INFO, "{0} received the command to trigger a RESTART", Origin(this), statusCMD.GetMessageTypeAsString());
            int ret = SendMessage(statusCMD, null);
        }
        /// <summary>
        /// Places one stream-in request between a start-sync and an end-sync message, so the
        /// controller receives the request between the two markers. The request carries the
        /// structure type as m_dirty_file with a low version of 0.
        /// </summary>
        public void SendFileUpdate(uint in_uid, STRUCT_TYPE_T in_struct_type)
        {
            SendStartSync();
            PayloadMessage<WELLEVIO_RCHANNEL_T> getDirtyFilesCMD = new PayloadMessage<WELLEVIO_RCHANNEL_T>(WELLEVIO_COMMAND_T.WELLEVIO_MSG_STREAM_IN, default(WELLEVIO_RCHANNEL_T));
            getDirtyFilesCMD.ConfigureWithChannelType(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_CONTROLLER);
            getDirtyFilesCMD.StreamInCommandOptions.m_type = WELLEVIO_RCHANNEL_TYPE_T.WELLEVIO_RCHANNEL_COUNTER_RESET;
            getDirtyFilesCMD.StreamInCommandOptions.m_dirty_file = in_struct_type;
            getDirtyFilesCMD.StreamInCommandOptions.m_low_version = 0;

            int ret = SendMessage(getDirtyFilesCMD, null);
            SendEndSync();
        }
        /// <summary>
        /// Builds a record that carries in_uid through ConfigureEntryRequest and sends it.
        /// </summary>
        public void SendEntryRequest(uint in_uid)
        {
            ChannelRecord entryRequestCMD = new ChannelRecord(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_CONTROLLER);
            entryRequestCMD.ConfigureEntryRequest(in_uid);
            Logger.Log(LogLevel.INFO, "{0} sending request to RESET state of uid: {1}", Origin(this), entryRequestCMD.GetMessageTypeAsString());
            int ret = SendMessage(entryRequestCMD, null);
        }

        /// <summary>
        /// Logs a warning first, then builds a remove-entry record for in_uid and sends it.
        /// </summary>
        public void SendRemoveEntry(uint in_uid)
        {
            Logger.Log(LogLevel.WARNING, StringResources.GetString(43655), Origin(this));

            ChannelRecord removeEntryCMD = new ChannelRecord(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_CONTROLLER);

            removeEntryCMD.ConfigureRemoveEntry(in_uid);

            Logger.Log(LogLevel.INFO, "{0} sending request to CANCEL picture of uid: {1}", Origin(this), removeEntryCMD.GetMessageTypeAsString());

            int ret = SendMessage(removeEntryCMD, null);
        }

        public void SendStartSync()
        {
            Logger.Log(LogLevel.WARNING, "{0} received the command to trigger a Download of Picture again", Origin(this));
            ChannelRecord startSyncCMD = new ChannelRecord(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_CONTROLLER);
            startSyncCMD.ConfigureStartSync();
            Logger.Log(LogLevel.INFO, StringResources.GetString(43978), Origin(this), startSyncCMD.GetMessageTypeAsString());
            int ret = SendMessage(startSyncCMD, null);
        }

        /// <summary>
        /// After the end-sync record is sent, the controller state is queried through
        /// ControllerStateHelper, using this channel's logging and database objects and the options
        /// (1, true, null).
        /// </summary>
        public void SendEndSync()
        {
            Logger.Log(LogLevel.WARNING, StringResources.GetString(43655), Origin(this));
            ChannelRecord endSyncCMD = new ChannelRecord(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_CONTROLLER);
            endSyncCMD.ConfigureEndSync();
            int ret = SendMessage(endSyncCMD, null);
            ControllerState m_state = ControllerStateHelper.GetStateOfController(Logger.GetAsLoggingObjectFromObjectIShouldHaveDerivedFrom(this), Database.GetAsLoggingObjectFromObjectIShouldHaveDerivedFrom(this), new ControllerStateHelper.ControllerMPStateStateOptions(1, true, null), false, false);
        }

        /// <summary>
        /// Sends a sync-acknowledge record that carries the value in its MinimumSupportedVersion
        /// field. FinishSync uses this to echo the uid of a completed sync, so uid 42 goes out as
        /// MinimumSupportedVersion 42.
        /// </summary>
        public void SendChannelValue(uint in_value)
        {
            ChannelRecord valueCMD = new ChannelRecord(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_CONTROLLER);
            valueCMD.Channel = WELLEVIO_RCHANNEL_TYPE_T.WELLEVIO_RCHANNEL_SYNC_ACK;
            valueCMD.MinimumSupportedVersion = in_value;
            int ret = SendMessage(valueCMD, null);
        }
        internal void SendReset()
        {
            ChannelRecord resetCMD = new ChannelRecord(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_CONTROLLER);
            resetCMD.ConfigureReset();
            int ret = SendMessage(resetCMD, null);
        }
        internal void SendPing()
        {
            ChannelRecord pingCMD = new ChannelRecord(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_CONTROLLER);
            pingCMD.ConfigurePing();
            int ret = SendMessage(pingCMD, null);
        }
        /// <summary>
        /// Dispatches at most one queued message per call and returns the number still queued, so a
        /// caller can loop until it gets 0. With 3 queued, the first call dispatches one and
        /// returns 2. An empty or null queue returns 0 without dispatching anything.
        /// </summary>
        internal int GetPendingCount()
        {
            if (PendingMessages == null || PendingMessages.Count() == 0)
            {
                return 0;
            }

            Dispatch(PendingMessages.Dequeue());

            // The queue is checked for null again after Dispatch, so a queue cleared during
            // dispatch gives 0.
            return PendingMessages != null ? PendingMessages.Count() : 0;
        }

        /// <summary>
        /// Casts each message to the concrete type expected for its command. A message whose
        /// runtime type doesn't match throws InvalidCastException, and commands not listed here are
        /// dropped with no action.
        /// </summary>
        internal void Dispatch(ProtocolMessage msg)
        {
            switch (msg.Command)
            {
                case WELLEVIO_COMMAND_T.WELLEVIO_MSG_DIRTY_LIST:
                    {
                        HandleRecords((RecordsCommand)msg);
                        return;
                    }
                case WELLEVIO_COMMAND_T.WELLEVIO_MSG_STREAM_IN:
                    {
                        HandleControllerCommand((ChannelRecord)msg);
                        return;
                    }
                // Both signal variants go to the listener as pending uploads, handled the same
                // way.
                case WELLEVIO_COMMAND_T.WELLEVIO_MSG_STREAM_SIGNAL:
                case WELLEVIO_COMMAND_T.WELLEVIO_MSG_STREAM_SIGNAL_EXT:
                    {
                        m_controllerSync.ProcessPendingUploads((EntityRecordCommand)msg);
                        return;
                    }
                case WELLEVIO_COMMAND_T.WELLEVIO_MSG_DOWNLOAD_END:
                    {
                        HandleEmptyCommand((EmptyCommand)msg);
                        return;
                    }
                case WELLEVIO_COMMAND_T.WELLEVIO_MSG_PICTURE_DATA:
                    {
                        m_controllerSync.ProcessDataSync((GenericCommand)msg);
                        return;
                    }
            }
        }

        /// <summary>
        /// Only enqueues the message. The work happens later, inside whichever caller runs
        /// GetPendingCount, and not within this call.
        /// </summary>
        internal override void HandleMessage(ProtocolMessage wellevio_msg)
        {
            PendingMessages.Enqueue(wellevio_msg);
        }

        /// <summary>
        /// Records of type STRUCT_NONE are skipped. Records that fail the version or CRC check are
        /// logged as warnings but are still added unless deleted, so the check reports problems
        /// without filtering records out.
        /// </summary>
        private void HandleRecords(RecordsCommand recordsMessage)
        {
            foreach (ControllerRecord record in recordsMessage.Records)
            {
                if (record.StructType != STRUCT_TYPE_T.STRUCT_NONE)
                {
                    if (!record.IsVersionValid() || !record.IsCrcValid())
                    {
                        string detail = string.Format(StringResources.GetString(44116), Origin(this), Logger.GetAsLoggingObjectFromObjectIShouldHaveDerivedFrom(this), record.StructType, record.Version, record.Crc, StructTypeHelper.GetName(record.StructType), StructTypeHelper.GetSize(record.StructType));
                        Logger.Log(LogLevel.WARNING, StringResources.GetString(44386), detail);
                    }
                    // Deleted records are left out of the directory.
                    if (!record.IsDeleted())
                    {
                        m_directory.Add(record);
                    }
                }
            }
            if (recordsMessage.IsLastPacket())
            {
                // The completed directory is handed over and a fresh one is started, so a later
                // record set begins empty.
                Parent.UpdateDirectory(m_directory);
                m_directory = new StructRegistry();
                Logger.Log(LogLevel.INFO, StringResources.GetString(44479), Origin(this));
            }
        }

        private void HandleControllerCommand(ChannelRecord command)
        {
            // Only sync-complete records are acted on. Stream-in records on other channels are
            // ignored.
            if (command.Channel == WELLEVIO_RCHANNEL_TYPE_T.WELLEVIO_RCHANNEL_SYNC_COMPLETE)
            {
                FinishSync(command);
            }
        }

        /// <summary>
        /// Runs three steps in order: query the controller state for the uid, acknowledge it
        /// through SendChannelValue with that uid, then tell the listener that the sync for the uid
        /// has finished.
        /// </summary>
        private void FinishSync(ChannelRecord command)
        {
            Logger.Log(LogLevel.NOTICE, "{0} received picture data from device for {1}", Origin(this), command.Uid);
            ControllerState m_state = ControllerStateHelper.GetStateOfController(Logger.GetAsLoggingObjectFromObjectIShouldHaveDerivedFrom(this), Database.GetAsLoggingObjectFromObjectIShouldHaveDerivedFrom(this), new ControllerStateHelper.ControllerUidStateOptions(command.Uid, null), false, false);
            SendChannelValue(command.Uid);
            m_controllerSync.FinishSync(command.Uid);
        }

        /// <summary>
        /// Download-end messages are consumed here with no effect.
        /// </summary>
        private void HandleEmptyCommand(EmptyCommand command)
        {
        }
    }
}
