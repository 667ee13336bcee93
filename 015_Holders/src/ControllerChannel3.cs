/*
 * Sends database sync operations to a controller from its own background thread and tracks them
 * until the controller reports their outcome. Callers add operations with Enqueue, and the send
 * thread wakes on the event or after a one-second timeout. It turns each operation into a write or
 * delete command and, in the callback given to SendMessage, stores it with its sequence number in
 * a pending list. Write-status replies reaching HandleMessage either confirm pending entries per
 * slot up to an acknowledged sequence, passing row versions to the command sink, or remove a
 * failed entry and raise a controller event and hardware warning. The pending list is shared by
 * the send callback and the reply handlers, which lock on the list itself.
 */
using IXLAVO.Integriti.WELLEVIO;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using System; 
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using IXLAVO.Logging;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    /// <summary>Channel that writes queued database records to an integriti controller on a background thread
    /// and tracks which of them the controller has acknowledged.</summary>
    public sealed class ControllerChannel3 : ChannelHandlerBase
    {

        /// <summary>Creates channel.</summary>
        /// <param name="cont">The controller connection that owns the channel.</param>
        public ControllerChannel3(ControllerConnection3 cont) :
            base(cont, default(WELLEVIO_CHANNEL_TYPES_T))
        {
            // The thread is only created here; OnConnected starts it, so nothing is sent before
            // the channel is connected.
            sendThread = new Thread(sendThreadEntry);
            sendThread.CreateIdentifiableBackground(true);
        }

        /// <summary>True while fewer than 512 sent records are waiting for an acknowledgement.</summary>
        internal bool IsBacklogBelowLimit
        {
            get
            {
                // Counts every entry still in the pending list; sendQueuedMessages logs its
                // periodic backlog at warning level instead of trace once 512 or more are held.
                return queuedRecvMessages.Count < 512;
            }
        }

        /// <summary>Queues a record for sending and wakes the send thread.</summary>
        public void Enqueue(SyncOperation message)
        {
            this.queuedSendMessages.Enqueue(message);
            // Lets the send thread skip the rest of its one-second wait; several Enqueue calls
            // before it wakes collapse into one signal, which is enough because each pass drains
            // the whole queue.
            this.sleepingForCapacity.Set();
        }

        public override void OnConnected()
        {
            base.OnConnected();
            // Starts the thread built in the constructor.
            sendThread.Start();
        }

        public override void Shutdown()
        {
            base.Shutdown();
            // Signals the event so the send thread leaves its wait at once, rather than after up
            // to a second, and checks isStopped.
            sleepingForCapacity.Set();
        }

        internal void SetCommandSink(ControllerSync SkytunnelSchemaProc)
        {
            this.skytunnelSchemaProc = SkytunnelSchemaProc;
        }

        internal void SetEventSink(FileTransferHandler eventLogProc)
        {
            this.eventLogProc = eventLogProc;
        }

        internal void SetSession(ControllerFileTransfer licenseProc)
        {
            this.licenseProc = licenseProc;
            // WakeSender is called after the field is stored, so the new transfer is in place when
            // the sender runs.
            Connection.WakeSender();
        }

        internal override bool TryReceive(out Frame packet)
        {
            // Reads the field once into a local so a concurrent SetSession, or the clearing below,
            // cannot change it between the null check and NextPacket.
            var _=this.licenseProc;
            if (_!=null)
            {
                Fat16TransferCommand nextPacket = _.NextPacket();
                if (nextPacket != null)
                {
                    packet = new Frame(nextPacket);                   
                    return true;
                }
                else
                {
                    // An exhausted transfer is dropped so later calls go straight to the base
                    // channel's frames.
                    licenseProc = null;
                }
            }
            return base.TryReceive(out packet);
        }

        private void sendThreadEntry()
        {
            while (!isStopped)
            {
                try
                {
                    // True when Enqueue or Shutdown signalled, false after the one-second timeout;
                    // the queue is drained in both cases.
                    bool result = sleepingForCapacity.WaitOne(1000);
                    if (isStopped)
                    {
                        break;
                    }

                    if (result)
                    {
                        // After a signal the thread waits 200 ms so operations enqueued in quick
                        // succession go out in the same pass.
                        Thread.Sleep(200);
                    }

                    sendQueuedMessages();
                }
                catch (Exception e)
                {
                    // Logging and continuing keeps the thread alive; an exception from buildPacket
                    // ends the current pass, and operations still queued go out on the next one.
                    Logger.Log(LogLevel.ERROR, e, StringResources.GetString(44649), Connection.Controller);
                }
            }
            
        }

        private void sendQueuedMessages()
        {
            SyncOperation message;
            while (queuedSendMessages.TryDequeue(out message))
            {
                // A per-iteration copy is needed because message is declared outside the loop, so
                // the lambda would otherwise capture the variable that later TryDequeue calls
                // overwrite.
                SyncOperation sent = message;
                ProtocolMessage packet = buildPacket(message);
                SendMessage(packet, () =>
                {
                    // Sequence and the pending entry are set in the callback, not before
                    // SendMessage; the reply handlers match entries by this Sequence.
                    sent.Sequence = packet.Sequence;
                    lock (queuedRecvMessages)
                    {
                        queuedRecvMessages.Add(sent);
                        // Fires at sequences 500, 1000 and so on, giving a periodic backlog count.
                        if (packet.Sequence % 500 == 0)
                        {
                            Logger.Log(IsBacklogBelowLimit ? LogLevel.TRACE : LogLevel.WARNING, StringResources.GetString(51157),
                                Connection.Controller, packet.Sequence, queuedRecvMessages.Count);
                        }
                    }
                });
            }
        }

        private ProtocolMessage buildPacket(SyncOperation message)
        {
            switch (message.Operation)
            {
                case SyncOperation.Operations.Write:
                    {
                        EntityRecordCommand command = new EntityRecordCommand(ChannelType, Connection.Directory);
                        // Only write commands request an acknowledgement; the delete command below
                        // does not set RequiresAck.
                        command.RequiresAck = true;
                        EntityRecordCommand.EntityRecord record = new EntityRecordCommand.EntityRecord() { TheId = message.Entity };
                        record.FetchData = message.Record;
                        record.SpecialState = message.Flags;
                        command.Records.Add(record);
                        return command;
                    }
                case SyncOperation.Operations.Delete:
                    {
                        DeleteEntitiesCommand command = new DeleteEntitiesCommand(ChannelType);
                        command.Entities.Add(message.Entity);
                        return command;
                    }
            }
            // Reached for any operation other than Write or Delete; the exception ends the send
            // pass in sendThreadEntry.
            throw new InvalidOperationException(string.Format(StringResources.GetString(44714), message.Operation));
        }

        internal void Send(ProtocolMessage packet, System.Action onSent = null)
        {
            // Commands sent this way are not added to the pending list, unlike those from Enqueue.
            SendMessage(packet, onSent);
        }

        internal void UpdateLicenseKey(string name, byte[] licenseKey)
        {
            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                // Looks for a stored license key row matching both this controller and the key
                // bytes.
                ControllerLicenseKeyData existing = session.CreateQuery<ControllerLicenseKeyData>()
                    .Where(FilterExpression.And(new FilterExpression[]
                    {
                        IXLAVO.ORM.Filter.Equal(StringResources.GetString(13919), Connection.Controller),
                        IXLAVO.ORM.Filter.Equal(StringResources.GetString(44777), licenseKey)
                    }))
                    .FirstResult();
                if (existing != null)
                {
                    // A key already stored for this controller is not sent again.
                    return;
                }
            }
            // Sent with no completion callback and not tracked in the pending list.
            WriteSimLicenseCommand command = new WriteSimLicenseCommand(default(WELLEVIO_CHANNEL_TYPES_T));
            command.License = licenseKey;
            SendMessage(command, null);
        }

        /// <summary>Processes a message received from the controller.</summary>
        internal override void HandleMessage(ProtocolMessage message)
        {
            // Each case casts to the message type for its command; the null-conditional calls drop
            // file, firmware and delete-locals messages until the matching sink is set, and other
            // commands are ignored.
            switch (message.Command)
            {
                case WELLEVIO_COMMAND_T.WELLEVIO_WRITE_STATUS_CMD: processWriteStatus((WriteChannelStatus)message); break;
                case WELLEVIO_COMMAND_T.WELLEVIO_FILE_IO_CMD: eventLogProc?.HandleFileIOResult((Fat16Command)message); break;
                case WELLEVIO_COMMAND_T.WELLEVIO_FILE_ERROR_CMD: eventLogProc?.ReportFileError((FirmwareUpdateCommand)message); break;
                case WELLEVIO_COMMAND_T.WELLEVIO_FIRMWARE_ERROR_CMD: eventLogProc?.ReportFirmwareError((ModuleFirmwareUpdateCommand)message); break;
                case WELLEVIO_COMMAND_T.WELLEVIO_DELETE_LOCALS_CMD: skytunnelSchemaProc?.HandleDeleteLocals((PayloadMessage<WELLEVIO_DELETE_LOCALS_CMD_T>)message); break;
                default: break;
            }
        }

        private void processWriteStatus(WriteChannelStatus status)
        {
            // Error equal to the default value of GEN_RET_T takes the success path; any other
            // value goes to processWriteFailure.
            if (status.Error == default(GEN_RET_T))
            {
                // An AckSequence of 0 or uint.MaxValue confirms no writes.
                if (status.AckSequence != 0u && status.AckSequence != uint.MaxValue)
                {
                    confirmWrites(status.AckSequence, status.LastOkDbVersion);
                }
                // Deletes are confirmed separately from writes, up to their own last sequence.
                if (status.LastDeleteSequence != 0u)
                {
                    confirmDeletes((int)status.LastDeleteSequence);
                }
                return;
            }
            processWriteFailure(status.ChannelData);
        }

        private void processWriteFailure(WELLEVIO_WCHANNEL_T channel)
        {
            uint dbVersion = channel.m_last_ok_db_version;
            // A fail sequence of 0 or uint.MaxValue cannot be matched to a pending entry, so only
            // the error is logged.
            if (channel.m_fail_sequence == 0u || uint.MaxValue == channel.m_fail_sequence)
            {
                Logger.Log(LogLevel.ERROR, StringResources.GetString(44792),
                    Connection.Controller.Name, channel.m_fail_sequence, channel.m_error);
                return;
            }
            // Everything before the failed write is treated as written: for fail sequence 42,
            // writes with sequence 41 or less are confirmed, then 42 is taken out below; pending
            // deletes are left alone.
            confirmWrites(channel.m_fail_sequence - 1u, dbVersion);

            SyncOperation failed;
            lock (queuedRecvMessages)
            {
                failed = queuedRecvMessages.Find(x => x.Sequence == channel.m_fail_sequence);
                if (failed == null)
                {
                    Logger.Log(LogLevel.ERROR, StringResources.GetString(45042),
                        Connection.Controller.Name, channel.m_fail_sequence, channel.m_error);
                    return;
                }
                // The entry is removed under the lock, and the report runs after the lock is
                // released.
                queuedRecvMessages.Remove(failed);
            }
            reportWriteFailure(channel, failed);
        }

        private void reportWriteFailure(WELLEVIO_WCHANNEL_T channel, SyncOperation failed)
        {
            // entity may be null, hence the null-conditional uses in the details strings.
            Entity entity = EntityCache.Get(failed.EntityId, default(ControllerType));
            string summary = string.Format(StringResources.GetString(45330), channel.m_error, failed.Entity.ToString());
            // For error codes without a case below, the title stays equal to the summary and
            // details stay empty.
            string title = summary;
            string details = "";
            User clashUser = null;
            switch (channel.m_error)
            {
                case GEN_RET_T.GEN_RET_INVALID:
                    title = string.Format(StringResources.GetString(46771), EntityTypeInfo.Get(failed.Entity.Type).DisplayName);
                    details = string.Format(StringResources.GetString(46892), entity?.Type, entity?.Name);
                    break;
                case GEN_RET_T.GEN_RET_NO_SPACE:
                    title = string.Format(StringResources.GetString(47013), EntityTypeInfo.Get(failed.Entity.Type).DisplayName);
                    details = string.Format(StringResources.GetString(47145), entity?.Type, entity?.Name);
                    break;
                case GEN_RET_T.GEN_RET_NOT_LICENSED:
                    title = StringResources.GetString(45387);
                    details = string.Format(StringResources.GetString(45472), EntityTypeInfo.Get(failed.Entity.Type).DisplayName);
                    break;
                case GEN_RET_T.GEN_RET_DUPLICATE:
                    title = string.Format(StringResources.GetString(45718), EntityTypeInfo.Get(failed.Entity.Type).DisplayName);
                    details = string.Format(StringResources.GetString(45807), entity?.Name);
                    // m_item_number is mapped through EntityAddressMap to the clashing user; 0
                    // leaves clashUser null, so mergeUsers returns at once.
                    if (channel.m_item_number != 0u)
                    {
                        clashUser = (User)EntityCache.Get(EntityAddressMap.FindId(typeof(User), (int)channel.m_item_number, Connection.Controller));
                        switch (channel.m_collision_data)
                        {
                            case GL_CLASH_T.GL_CLASH_CARD: details += string.Format(StringResources.GetString(45858), clashUser.Name); break;
                            case GL_CLASH_T.GL_CLASH_PIN: details += string.Format(StringResources.GetString(45933), clashUser.Name); break;
                            case GL_CLASH_T.GL_CLASH_NAME: details += string.Format(StringResources.GetString(46006), clashUser.Name); break;
                            default: break;
                        }
                    }
                    mergeUsers(entity as User, clashUser);
                    break;
                case GEN_RET_T.GEN_RET_INVALID_REFERENCE:
                    title = string.Format(StringResources.GetString(46085), EntityTypeInfo.Get(failed.Entity.Type).DisplayName);
                    details = string.Format(StringResources.GetString(46180), entity?.Type, entity?.Name);
                    break;
                case GEN_RET_T.GEN_RET_DUPLICATE_NAME:
                    title = string.Format(StringResources.GetString(46426), EntityTypeInfo.Get(failed.Entity.Type).DisplayName);
                    details = string.Format(StringResources.GetString(46523), entity?.Type, entity?.Name);
                    break;
                default: break;
            }

            // The event carries the generic summary, while the warning below carries the per-error
            // title and details.
            ControllerCoordinator.Instance.GenerateControllerEvent(ReviewBase.Transitions.ControllerWriteFailed, ReviewBase.Levels.Warning, DateTime.Now,
                Connection.Controller,
                string.Format(StringResources.GetString(47389), Connection.Controller.Name, summary));

            Singletons.WarningCache watcher = Singletons.WarningCache.Instance;
            // confirmWritesForSlot builds a warning with the same warning type, error type and
            // source for an entity and clears it when a write of that entity is confirmed.
            HardwareWarning warning = new HardwareWarning(Connection.Controller, WarningType.ControllerWriteFailed, ErrorType.ControllerWriteFailed);
            warning.AffectedEntity = entity;
            warning.OtherEntity = clashUser;
            warning.Text = title;
            warning.Details = details;
            warning.Source = StringResources.GetString(47432);
            watcher.AddOrUpdateWarning(warning);
        }

        private void mergeUsers(User localUser, User clashUser)
        {
            if (localUser == null || clashUser == null)
            {
                return;
            }
            // In Ignore mode the duplicate is only reported.
            if (Connection.Controller.ConflictResolutionMode == Controller.ConflictResolutionModes.Ignore)
            {
                return;
            }
            // Deletes both users from the controller by address, then runs a stored database
            // command with both IDs; the deletes go out on the send thread's next pass.
            Enqueue(new SyncOperation(SyncOperation.Operations.Delete, Connection.Controller,
                new EntityKey(STRUCT_TYPE_T.STRUCT_TYPE_USER, localUser.Address)));
            Enqueue(new SyncOperation(SyncOperation.Operations.Delete, Connection.Controller,
                new EntityKey(STRUCT_TYPE_T.STRUCT_TYPE_USER, clashUser.Address)));
            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                session.ExecuteNonQuery(StringResources.GetString(47437), localUser.ID, clashUser.ID);
            }
        }

        private void confirmDeletes(int maxSequence)
        {
            // Slots run from 0 to request_limit - 1, so 0, 1 and 2.
            for (int slot = 0; slot < request_limit; slot++)
            {
                confirmDeletesForSlot(maxSequence, slot);
            }
        }

        private void confirmDeletesForSlot(int maxSequence, int slot)
        {
            long rowVersion;
            lock (queuedRecvMessages)
            {
                // Example: pending deletes in this slot at or below maxSequence with row versions
                // 10, 14 and 12 are all removed, and 14 is recorded.
                List<long> rowVersions = queuedRecvMessages
                    .Where(x => x.IsDelete && x.Sequence <= maxSequence && x.Slot == slot)
                    .Select(x => x.RowVersion)
                    .ToList();
                if (rowVersions.Count == 0)
                {
                    return;
                }
                rowVersion = rowVersions.Max();
                queuedRecvMessages.RemoveAll(x => x.IsDelete && x.Sequence <= maxSequence && x.Slot == slot);
            }
            // A maximum of zero or less is not recorded; the entries are already removed and only
            // a warning is logged.
            if (rowVersion > 0L)
            {
                skytunnelSchemaProc.RecordRowVersion(rowVersion, slot);
                return;
            }
            Logger.Log(LogLevel.WARNING, StringResources.GetString(47587), Connection.Controller.Name, slot);
        }

        private void confirmWrites(uint maxFailSequence, uint dbVersion)
        {
            for (int slot = 0; slot < request_limit; slot++)
            {
                confirmWritesForSlot(maxFailSequence, dbVersion, slot);
            }
        }

        private void confirmWritesForSlot(uint maxFailSequence, uint dbVersion, int slot)
        {
            List<Guid> removedIds = new List<Guid>();
            long rowVersion = 0L;
            lock (queuedRecvMessages)
            {
                // Only RemoveOnConfirm entries leave the list here; the others stay, marked
                // confirmed with dbVersion.
                foreach (var message in queuedRecvMessages.Where(x => !x.IsDelete && x.Sequence <= maxFailSequence && x.Slot == slot))
                {
                    if (message.RemoveOnConfirm)
                    {
                        removedIds.Add(message.RecordId);
                    }
                    else
                    {
                        message.MarkConfirmed(dbVersion);
                        // The highest row version among this slot's confirmed entries is passed to
                        // ApplyStateUpdate.
                        rowVersion = Math.Max(rowVersion, message.RowVersion);
                        if (message.EntityId != 0L)
                        {
                            Singletons.WarningCache watcher = Singletons.WarningCache.Instance;
                            HardwareWarning warning = new HardwareWarning(message.Controller, WarningType.ControllerWriteFailed, ErrorType.ControllerWriteFailed);
                            warning.AffectedEntity = EntityCache.Get(message.EntityId);
                            warning.Source = StringResources.GetString(47432);
                            // Clears the write-failed warning that reportWriteFailure may have
                            // raised for this entity.
                            watcher.ClearWarnings(warning);
                        }
                    }
                }
                if (removedIds.Any())
                {
                    // Removal waits until the foreach ends because a List cannot be changed while
                    // it is being enumerated.
                    queuedRecvMessages.RemoveAll(x => x.RemoveOnConfirm && removedIds.Contains(x.RecordId));
                }
            }
            // The database deletion of these record IDs runs after the lock is released.
            deleteRecords(removedIds);
            // Stays 0 when no entry was marked confirmed or all had row version 0.
            if (rowVersion != 0L)
            {
                skytunnelSchemaProc.ApplyStateUpdate(rowVersion, slot);
            }
        }

        internal void DeleteLocals(STRUCT_TYPE_T structType)
        {
            WELLEVIO_DELETE_LOCALS_CMD_T data = new WELLEVIO_DELETE_LOCALS_CMD_T() { m_struct_type_to_delete = structType };
            // Sends a delete-locals command carrying the struct type on this channel; incoming
            // messages with this command go to the command sink's HandleDeleteLocals.
            PayloadMessage<WELLEVIO_DELETE_LOCALS_CMD_T> command = new PayloadMessage<WELLEVIO_DELETE_LOCALS_CMD_T>(WELLEVIO_COMMAND_T.WELLEVIO_DELETE_LOCALS_CMD, data);
            command.Channel = ChannelType;
            SendMessage(command, null);
        }

        private void deleteRecords(List<Guid> recordIds)
        {
            // An empty list returns before any ORM session is opened.
            if (!recordIds.Any())
            {
                return;
            }
            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                // All IDs go as one parameter to a single statement.
                session.ExecuteNonQuery(StringResources.GetString(47777), recordIds);
            }
        }
     

        /// <summary>
        /// Set by SetCommandSink; it receives confirmed row versions per slot and delete-locals
        /// messages, and the confirm methods call it without a null check.
        /// </summary>
        private ControllerSync skytunnelSchemaProc;
        /// <summary>
        /// Set by SetEventSink; it receives file I/O, file error and firmware error messages.
        /// </summary>
        private FileTransferHandler eventLogProc;
        /// <summary>
        /// Set by SetSession and cleared by TryReceive once NextPacket returns null.
        /// </summary>
        private ControllerFileTransfer licenseProc;
        /// <summary>
        /// Number of slots checked on each confirmation.
        /// </summary>
        private const int request_limit = 3;

        /// <summary>
        /// Filled by Enqueue from any thread and drained only by the send thread.
        /// </summary>
        private ConcurrentQueue<SyncOperation> queuedSendMessages = new ConcurrentQueue<SyncOperation>();

		/// <summary>
		/// Auto-reset: each Set releases one wait and then resets.
		/// </summary>
		private AutoResetEvent sleepingForCapacity = new AutoResetEvent(false);
        /// <summary>
        /// Sent operations awaiting a write-status reply; the send callback adds entries and the
        /// confirm and failure handlers remove them, each under a lock on this list.
        /// </summary>
        private List<SyncOperation> queuedRecvMessages = new List<SyncOperation>();

		private Thread sendThread;
    }
}
