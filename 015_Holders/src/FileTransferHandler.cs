/*
 * Converts file and firmware requests from the platform's message bus into controller protocol
 * commands sent on one channel, and turns the controller's replies back into result messages for
 * those requests. Each sent command's sequence number is stored with its originating request in a
 * dictionary guarded by a lock, and AddAsyncHandler later removes that entry and replies to the
 * request. An upload has two stages: the Write action loads the file bytes and creates a transfer
 * object, and only after the controller accepts the write command is that transfer attached to the
 * channel as its session. DATA replies then publish progress updates. The constructor registers
 * the instance as the channel's event sink.
 */
using IXLAVO.Integriti.WELLEVIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    public sealed class FileTransferHandler
    {
        private ControllerConnection3 connection;
        private ControllerChannel3 channel;
        /// <summary>
        /// The single upload in progress: created by the Write action, cleared by Abort, and read
        /// by the Write and DATA reply branches and by a firmware CANCEL. It is read and written
        /// outside criticalSectionLocker.
        /// </summary>
        private ControllerFileTransfer fileTransfer;
        /// <summary>
        /// Guards asyncMessageHandlers; every read or change of that dictionary in this class
        /// happens inside this lock.
        /// </summary>
        private readonly object criticalSectionLocker = new object();
        /// <summary>
        /// Maps the sequence number of each sent command to the request waiting for its answer. An
        /// entry is removed when AddAsyncHandler replies to it, so each request is answered at most
        /// once.
        /// </summary>
        private Dictionary<UInt16, IXLAVO.ORM.Message> asyncMessageHandlers = new Dictionary<UInt16, IXLAVO.ORM.Message>();

        public FileTransferHandler(ControllerConnection3 aConnection, ControllerChannel3 aChannel)
        {
            connection = aConnection;
            channel = aChannel;
            channel.SetEventSink(this);
        }


        /// <summary>
        /// Builds one controller command per requested action, sends it, and records the request
        /// under the command's sequence. Abort and any unlisted action build no command and return
        /// after the switch without registering anything.
        /// </summary>
        public void HandleFileIO(ControllerFileIOMessage apMessage)
        {
            ProtocolMessage lANCommsMessage = null;
            switch (apMessage.Action)
            {
                case FileAction.List:
                    lANCommsMessage = new FatDrivesCommand(channel.ChannelType);
                    break;

                case FileAction.ReadDir:
                    lANCommsMessage = new FatFilesCommand(channel.ChannelType)
                    {
                        drive = apMessage.FileInfo.DriveType.ToEnumValue<DRIVES_T>(),
                    };
                    break;

                case FileAction.Delete:
                    lANCommsMessage = new WELLEVIO_FAT16_DELETE_MESSAGE_T(channel.ChannelType)
                    {
                        eDrive = apMessage.FileInfo.DriveType.ToEnumValue<DRIVES_T>(),
                        swPath = apMessage.FileInfo.FileName,
                    };
                    break;

                case FileAction.Move:
                    // Move requests must be ControllerFileRenameMessage; any other request type
                    // with this action throws InvalidCastException here.
                    ControllerFileRenameMessage imm = (ControllerFileRenameMessage)apMessage;
                    lANCommsMessage = new Fat16RenameCommand(channel.ChannelType)
                    {
                        drive = apMessage.FileInfo.DriveType.ToEnumValue<DRIVES_T>(),
                        SourcePath = imm.FileInfo.FileName,
                        DestinationPath = imm.NewName,
                    };
                    break;

                case FileAction.Write:
                    // Both the total size and the bytes to read or write are set to the file's
                    // full size, so the write command describes the whole file as one transfer.
                    lANCommsMessage = new FileWriteCommand(channel.ChannelType)
                    {
                        drive = apMessage.FileInfo.DriveType.ToEnumValue<DRIVES_T>(),
                        file_name = apMessage.FileInfo.FileName,
                        total_file_size = (UInt32)apMessage.FileInfo.Size,
                        bytes_to_read_write = (UInt32)apMessage.FileInfo.Size,
                    };

                    // The stored bytes are looked up by the request's FileId, which requires the
                    // request to be an UploadFileMessage. A new transfer replaces any earlier one,
                    // and the IN_PROGRESS status is published before the command is sent.
                    ISession currentSession = ControllerCoordinator.Instance.CreateOrmSession();
                    try
                    {
                        ControllerFileDataObject fileData = currentSession.GetObject<ControllerFileDataObject>(((UploadFileMessage)apMessage).FileId);
                        fileTransfer = new ControllerFileTransfer(apMessage.ID, apMessage.ControllerID, apMessage.FileInfo, fileData.FileData);
                        FileTransferStatusUpdateMessage statusMessage = new FileTransferStatusUpdateMessage(AsyncOperationState.IN_PROGRESS, fileTransfer.ControllerID, apMessage.FileInfo, IXLAVO.Util.TS.Translate(StringResources.GetString(13940)));
                        ControllerCoordinator.Instance.PublishMessage(statusMessage);
                    }
                    finally
                    {
                        // The session is disposed even when the lookup or the publish throws; the
                        // exception then leaves this method and no command is sent.
                        if (currentSession != null)
                        {
                            currentSession.Dispose();
                        }
                    }
                    break;

                case FileAction.Abort:
                    ControllerCoordinator coordinator = ControllerCoordinator.Instance;
                    // Abort publishes a FAILED status for the current transfer and drops it. It
                    // sends nothing to the controller, so the method returns at the null check
                    // below.
                    FileTransferStatusUpdateMessage currentUpdate = new FileTransferStatusUpdateMessage(AsyncOperationState.FAILED, fileTransfer.ControllerID, fileTransfer.FileInfo, "");
                    currentUpdate.ErrorText = IXLAVO.Util.TS.Translate(StringResources.GetString(13995));
                    currentUpdate.Error = FileIOError.Unspecified;
                    coordinator.PublishMessage(currentUpdate);
                    fileTransfer = null;
                    break;

                case FileAction.SetFirmware:
                    lANCommsMessage = new FirmwareUpdateCommand(channel.ChannelType)
                    {
                        Drive = apMessage.FileInfo.DriveType.ToEnumValue<DRIVES_T>(),
                        FileName = apMessage.FileInfo.FileName,
                        Function = WELLEVIO_UPDATE_FUNCTION_T.INSTALL,
                    };
                    break;

                default:
                    break;
            }

            if (lANCommsMessage == null)
            {
                return;
            }

            // Sending and registering happen under the same lock that AddAsyncHandler takes, so a
            // reply cannot look up this sequence before the entry has been added.
            lock (criticalSectionLocker)
            {
                if (lANCommsMessage is Fat16Command)
                {
                    Fat16Command fileRequest = (Fat16Command)lANCommsMessage;
                    // For FAT16 commands the callback copies the assigned Sequence into
                    // return_seq. HandleFileIOResult later uses return_seq as the key to find this
                    // request.
                    channel.Send(fileRequest, () => fileRequest.return_seq = fileRequest.Sequence);
                }
                else
                {
                    channel.Send(lANCommsMessage, null);
                }
                // Sequence is read after Send. Dictionary.Add throws ArgumentException if a
                // request is still pending under the same sequence.
                asyncMessageHandlers.Add(lANCommsMessage.Sequence, apMessage);
            }
        }

        /// <summary>
        /// Only UPDATE_ALL and UPDATE_RUNTIME produce a command. CANCEL only releases the current
        /// transfer's packets, and every other function does nothing; both of these return without
        /// sending.
        /// </summary>
        public void HandleFirmwareUpdateRequest(FirmwareUpdateRequestMessage aMessage)
        {
            ProtocolMessage lANCommsMessage = null;

            FirmwareUpdateFunction func = aMessage.Function;

            if (func != FirmwareUpdateFunction.CANCEL)
            {
                if (func == FirmwareUpdateFunction.UPDATE_ALL || func == FirmwareUpdateFunction.UPDATE_RUNTIME)
                {
                    // With TFTP enabled, the controller is given this server's IP endpoint and
                    // machine id. Otherwise a module firmware update is sent, naming the target
                    // module type, device type and module addresses.
                    if (aMessage.GetEnableTFTPUpdate())
                    {
                        WELLEVIO_CHANNEL_TYPES_T ct = channel.ChannelType;
                        lANCommsMessage = new FirmwareUpdateCommand(ct)
                        {
                            Drive = aMessage.FileInfo.DriveType.ToEnumValue<DRIVES_T>(),
                            FileName = aMessage.FileInfo.FileName,
                            Function = aMessage.Function == FirmwareUpdateFunction.UPDATE_RUNTIME ? WELLEVIO_UPDATE_FUNCTION_T.UPDATE_RUNTIME : WELLEVIO_UPDATE_FUNCTION_T.UPDATE_ALL,
                            ServerEndPoint = GetServerEndPointInfo(),
                            PathType = WELLEVIO_PATH_TYPES_T.IP,
                            Id = Singletons.MachineSettings.MachineId,
                            Icrf = true,
                        };
                    }
                    else
                    {
                        lANCommsMessage = new ModuleFirmwareUpdateCommand(channel.ChannelType)
                        {
                            Drive = aMessage.FileInfo.DriveType.ToEnumValue<DRIVES_T>(),
                            FileName = aMessage.FileInfo.FileName,
                            ModuleType = aMessage.GetModuleType() != LANModuleType.MOD_UNKNOWN ?
                                aMessage.GetModuleType().ToEnumValue<MOD_TYPES_T>() :
                                ModuleTypeMap.Lookup(aMessage.GetModuleCategory()).ModuleType,
                            DeviceType = aMessage.GetPeripheralType().ToEnumValue<PERIPH_DEV_TYPE_T>(),
                            ModuleNumbers = aMessage.GetTargetModuleAddresses().Select(a => Convert.ToInt32(a)).ToList(),
                        };
                    }
                }
            }
            else if (fileTransfer != null)
            {
                fileTransfer.ReleasePackets();
            }

            if (lANCommsMessage == null)
            {
                return;
            }

            lock (criticalSectionLocker)
            {
                channel.Send(lANCommsMessage, null);
                asyncMessageHandlers.Add(lANCommsMessage.Sequence, aMessage);
            }
        }

        /// <summary>
        /// Reads the comms task for this connection's controller, keyed by its ID (narrowed to
        /// UInt16) and serial number, and builds the endpoint from the programmed IP address and
        /// port. It throws InvalidOperationException when the task or its programming is missing,
        /// and IPAddress.Parse throws FormatException for an unparsable address.
        /// </summary>
        private IPEndPoint GetServerEndPointInfo()
        {
            ISession session = ControllerCoordinator.Instance.CreateOrmSession();
            try
            {
                CommsTask commsTask = session.GetObject<CommsTask>(new EntityKey((UInt16)connection.Controller.ID, EntityType.CommsTask, connection.Controller.SerialNumber));
                if (commsTask != null)
                {
                    IntegritiCTProgramming programming = commsTask.GetProgramming() as IntegritiCTProgramming;
                    if (programming != null)
                    {
                        return new IPEndPoint(IPAddress.Parse(programming.IPAddress), programming.Port);
                    }
                }
            }
            finally
            {
                // The session is disposed on the return path, on the throw path and on any
                // exception from the lookup.
                if (session != null)
                {
                    session.Dispose();
                }
            }
            throw new InvalidOperationException(StringResources.GetString(14054));
        }


        /// <summary>
        /// Maps a FAT16 reply to a result message by its function, then routes it to the pending
        /// request keyed by return_seq. The DATA branch publishes directly and leaves message null,
        /// so AddAsyncHandler does nothing for it and the pending entry remains.
        /// </summary>
        internal void HandleFileIOResult(Fat16Command apE)
        {
            IXLAVO.ORM.Message message = null;
            switch (apE.function)
            {
                case WELLEVIO_FAT16_FUNCTION_T.LIST:
                    var binListMsg = new ControllerDirectoryListingFileIOMessage(connection.Controller.ID, FileAction.List);
                    binListMsg.Error = apE.return_status.ToEnumValue<FileIOError>();
                    // The cast selects the drive-list overload of ConvertToFileInfo; the READ_DIR
                    // branch below selects the directory overload.
                    binListMsg.Results = ConvertToFileInfo((FatDrivesCommand)apE);
                    message = binListMsg;
                    break;

                case WELLEVIO_FAT16_FUNCTION_T.READ_DIR:
                    var binReadMsg = new ControllerDirectoryListingFileIOMessage(connection.Controller.ID, FileAction.ReadDir);
                    binReadMsg.Error = apE.return_status.ToEnumValue<FileIOError>();
                    binReadMsg.Results = ConvertToFileInfo((FatFilesCommand)apE);
                    message = binReadMsg;
                    break;

                case WELLEVIO_FAT16_FUNCTION_T.MOVE:
                    var binMoveMsg = new ControllerFileIOResultMessage(connection.Controller.ID, FileAction.Move);
                    binMoveMsg.Error = apE.return_status.ToEnumValue<FileIOError>();
                    message = binMoveMsg;
                    break;

                case WELLEVIO_FAT16_FUNCTION_T.DELETE:
                    var binDeleteMsg = new ControllerFileIOResultMessage(connection.Controller.ID, FileAction.Delete);
                    binDeleteMsg.Error = apE.return_status.ToEnumValue<FileIOError>();
                    message = binDeleteMsg;
                    break;

                case WELLEVIO_FAT16_FUNCTION_T.WRITE:
                    // The reply to a Write request carries the GetWriteStatus action rather than
                    // Write.
                    var binWriteMsg = new ControllerFileIOResultMessage(connection.Controller.ID, FileAction.GetWriteStatus);
                    binWriteMsg.Error = apE.return_status.ToEnumValue<FileIOError>();
                    message = binWriteMsg;

                    // If the controller accepted the write and a transfer exists, the transfer
                    // becomes the channel's session. Otherwise the reply is replaced with a FAILED
                    // status update for the transfer.
                    if (apE.return_status == WELLEVIO_FAT16_STATUS_T.OK && fileTransfer != null)
                    {
                        channel.SetSession(fileTransfer);
                    }
                    else
                    {
                        message = new FileTransferStatusUpdateMessage(AsyncOperationState.FAILED, fileTransfer.ControllerID, fileTransfer.FileInfo, IXLAVO.Util.TS.Translate(StringResources.GetString(14127)));
                    }
                    break;

                case WELLEVIO_FAT16_FUNCTION_T.DATA:
                    // The field is copied into a local for the null check.
                    ControllerFileTransfer currentFileTransfer = fileTransfer;
                    if (currentFileTransfer != null)
                    {
                        var fileTransferUpdateMessage = new FileTransferStatusUpdateMessage(AsyncOperationState.IN_PROGRESS, currentFileTransfer.ControllerID, currentFileTransfer.FileInfo, "");
                        fileTransferUpdateMessage.WithData(fileTransfer.GetFileContents());
                        fileTransferUpdateMessage.BytesDone = (int)apE.bytes_written;
                        fileTransferUpdateMessage.FileInfo = fileTransfer.FileInfo;

                        // A written_blocks value of 65535 is taken as the end of the transfer and
                        // marks it COMPLETED.
                        if (apE.written_blocks == 65535)
                        {
                            fileTransferUpdateMessage.State = AsyncOperationState.COMPLETED;
                        }

                        // This check comes after the completion check, so a non-OK status
                        // overrides COMPLETED with FAILED. Example: written_blocks 65535 with a
                        // failing status publishes FAILED.
                        if (apE.return_status != WELLEVIO_FAT16_STATUS_T.OK)
                        {
                            fileTransferUpdateMessage.State = AsyncOperationState.FAILED;
                            fileTransferUpdateMessage.Error = apE.return_status.ToEnumValue<FileIOError>();
                            fileTransferUpdateMessage.ErrorText = IXLAVO.Util.TS.Translate(StringResources.GetString(14194));
                        }
                        ControllerCoordinator.Instance.PublishMessage(fileTransferUpdateMessage);
                    }
                    break;

                default:
                    break;
            }

            AddAsyncHandler(apE.return_seq, message);
        }

        /// <summary>
        /// Replies to the request registered under usCallerRef and forgets it. A null message or an
        /// unknown sequence is ignored, which also covers late replies after the entry is already
        /// gone.
        /// </summary>
        private void AddAsyncHandler(UInt16 usCallerRef, IXLAVO.ORM.Message message)
        {
            if (message == null)
            {
                return;
            }

            IXLAVO.ORM.Message existingMessage;

            lock (criticalSectionLocker)
            {
                if (!asyncMessageHandlers.TryGetValue(usCallerRef, out existingMessage))
                {
                    return;
                }
                // The entry is removed inside the lock before replying, so a second reply with the
                // same sequence finds nothing.
                asyncMessageHandlers.Remove(usCallerRef);
            }

            // Reply is called outside this method's own lock. When the caller already holds the
            // lock, as ReportFirmwareError does, the reply still runs inside it.
            existingMessage.Reply(message);
        }

        /// <summary>
        /// Reports a firmware command's status to the request registered under the command's
        /// ReplySequence.
        /// </summary>
        internal void ReportFileError(FirmwareUpdateCommand aFailedMessage)
        {
            FileIOError fileErrorValue = FileIOError.Unspecified;
            string fileIOErrorString = "";

            TranslateFirmwareUploadPrimaryStatus(aFailedMessage.UpdateStatus, out fileErrorValue, out fileIOErrorString);
            ControllerFileIOResultMessage resultMessage = new ControllerFileIOResultMessage(connection.Controller.ID, FileAction.SetFirmware);
            resultMessage.Error = fileErrorValue;
            resultMessage.ErrorText = fileIOErrorString;
            AddAsyncHandler(aFailedMessage.ReplySequence, resultMessage);
        }

        /// <summary>
        /// Module firmware replies are matched by file name rather than sequence. The match is a
        /// case-insensitive comparison against pending FirmwareUpdateRequestMessage entries, taking
        /// the lowest sequence first. Example: pending entries 7 and 3 both for "fw.bin" with a
        /// reply naming "FW.BIN" resolves entry 3.
        /// </summary>
        internal void ReportFirmwareError(ModuleFirmwareUpdateCommand aRequest)
        {
            FileIOError fileErrorValue = FileIOError.Unspecified;
            string fileIOErrorString = "";

            TranslateFirmwareUploadPrimaryStatus(aRequest.Result, out fileErrorValue, out fileIOErrorString);
            ControllerFileIOResultMessage resultMessage = new ControllerFileIOResultMessage(connection.Controller.ID, FileAction.SetFirmware);
            resultMessage.Error = fileErrorValue;
            resultMessage.ErrorText = fileIOErrorString;

            lock (criticalSectionLocker)
            {
                KeyValuePair<UInt16, IXLAVO.ORM.Message> pending = asyncMessageHandlers
                    .OrderBy(handler => handler.Key)
                    .FirstOrDefault(handler => handler.Value is FirmwareUpdateRequestMessage
                        && ((FirmwareUpdateRequestMessage)handler.Value).FileInfo.FileName.ToUpperInvariant().Equals(aRequest.FileName.ToUpperInvariant()));

                // When nothing matches, FirstOrDefault yields a default pair whose Value is null,
                // so no reply is sent.
                if (pending.Value != null)
                {
                    // C# locks are re-entrant for the same thread, so AddAsyncHandler can take
                    // criticalSectionLocker again here without blocking.
                    AddAsyncHandler(pending.Key, resultMessage);
                }
            }
        }

        /// <summary>
        /// Maps a controller update status to a FileIOError and translated text. OK gives None with
        /// empty text, and any unlisted status keeps Unspecified with empty text.
        /// </summary>
        private void TranslateFirmwareUploadPrimaryStatus(WELLEVIO_UPDATE_STATUS_T aError, out FileIOError aRetError, out string aMessageString)
        {
            aRetError = FileIOError.Unspecified;
            aMessageString = "";

            switch (aError)
            {
                case WELLEVIO_UPDATE_STATUS_T.OK:
                    aRetError = FileIOError.None;
                    break;
                case WELLEVIO_UPDATE_STATUS_T.NACK:
                    aRetError = FileIOError.REJECTED;
                    aMessageString = IXLAVO.Util.TS.Translate(StringResources.GetString(14392));
                    break;
                case WELLEVIO_UPDATE_STATUS_T.WRONG_INDEX:
                    aRetError = FileIOError.BAD_STATE;
                    aMessageString = IXLAVO.Util.TS.Translate(StringResources.GetString(14461));
                    break;
                case WELLEVIO_UPDATE_STATUS_T.FAILED_TO_WRITE:
                    aRetError = FileIOError.CLOCK_FAULT;
                    aMessageString = IXLAVO.Util.TS.Translate(StringResources.GetString(14528));
                    break;
                case WELLEVIO_UPDATE_STATUS_T.BUSY:
                    aRetError = FileIOError.LOCKED;
                    aMessageString = IXLAVO.Util.TS.Translate(StringResources.GetString(14613));
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// Builds one entry per directory item that has a non-empty name; items with a null or
        /// empty name are skipped. Every entry takes its drive from the command, and the
        /// modification time is converted to local time.
        /// </summary>
        private List<ControllerFileInfo> ConvertToFileInfo(FatFilesCommand aReadDir)
        {
            List<ControllerFileInfo> fileInfo = new List<ControllerFileInfo>();

            foreach (WELLEVIO_DIR_ENTRY_T entry in aReadDir.aEntries.Where(e => !string.IsNullOrEmpty(e.swName)))
            {
                ControllerFileInfo info = new ControllerFileInfo();
                info.DriveType = aReadDir.drive.ToEnumValue<DriveType>();
                info.FileName = entry.swName;
                info.WithIsFolder(entry.bIsDirectory);
                info.LastModified = entry.dtModified.LocalDateTime;
                fileInfo.Add(info);
            }

            return fileInfo;
        }

        /// <summary>
        /// Skips drives whose type cannot be parsed into DriveType. Each remaining drive is
        /// described by its status text, followed by a separator and the formatted size when the
        /// size is non-zero. Example: size 0 gives only the status text.
        /// </summary>
        private List<ControllerDriveInfo> ConvertToFileInfo(FatDrivesCommand aList)
        {
            List<ControllerDriveInfo> driveInfo = new List<ControllerDriveInfo>();

            foreach (DriveDescriptor driveStatus in aList.DriveList)
            {
                DriveType driveType = default(DriveType);
                if (!driveStatus.Type.TryParseTo(ref driveType))
                {
                    continue;
                }

                string text = "";
                switch (driveStatus.Status)
                {
                    case WELLEVIO_DRIVE_STATUS_T.NOT_INSERTED:
                        text = IXLAVO.Util.TS.Translate(StringResources.GetString(14947));
                        break;
                    case WELLEVIO_DRIVE_STATUS_T.UNREADABLE_FORMAT:
                        text = IXLAVO.Util.TS.Translate(StringResources.GetString(14954));
                        break;
                    case WELLEVIO_DRIVE_STATUS_T.INSERTED_AND_READY:
                        text = IXLAVO.Util.TS.Translate(StringResources.GetString(14965));
                        break;
                    case WELLEVIO_DRIVE_STATUS_T.LOCKED:
                        text = IXLAVO.Util.TS.Translate(StringResources.GetString(14992));
                        break;
                    case WELLEVIO_DRIVE_STATUS_T.NOT_APPLICABLE:
                        text = IXLAVO.Util.TS.Translate(StringResources.GetString(15005));
                        break;
                    default:
                        text = IXLAVO.Util.TS.Translate(StringResources.GetString(15010));
                        break;
                }

                if (driveStatus.Size > 0u)
                {
                    text = string.Concat(text, StringResources.GetString(15023), IXLAVO.Util.Misc.SmartFormatBytes(driveStatus.Size));
                }

                ControllerDriveInfo item = new ControllerDriveInfo();
                // This conversion runs only after TryParseTo has succeeded for the same type
                // value.
                item.Drive = driveStatus.Type.ToEnumValue<DriveType>();
                item.Description = text;
                driveInfo.Add(item);
            }

            return driveInfo;
        }
    }
}
