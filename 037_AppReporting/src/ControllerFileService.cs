/*
 * Sends operator requests for controller file work (drive and file listings, rename, delete,
 * upload, firmware test, boot, update and cancel) as broadcast messages on the database manager's
 * messaging service, and turns replies arriving on that same service into three public events. The
 * constructor subscribes to MessageReceived and Dispose unsubscribes, so an instance raises events
 * until it is disposed. Request methods return nothing; callers match replies by the request GUID
 * they passed in, except for auto updates, which make their own GUIDs. Every request except the
 * two listing calls checks the UpgradeControllerFirmware feature permission before it broadcasts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;

namespace App.Reporting
{
    public sealed class ControllerFileService : IControllerFileServices
    {
        /// <summary>
        /// Raised for file IO results, built by CreateFilesystemEventArgs from the action named in
        /// the reply.
        /// </summary>
        public event EventHandler<FilesystemOperationEventArgs> OnFilesystemOperation;

        /// <summary>
        /// Raised for progress messages from a file transfer, carrying the bytes done and the
        /// transfer state.
        /// </summary>
        public event EventHandler<FileTransferOperationEventArgs> OnFileTransfer;

        /// <summary>
        /// Raised both for firmware update status messages and for LAN download status messages
        /// converted into the same shape.
        /// </summary>
        public event EventHandler<FirmwareUpdateOperationEventArgs> OnFirmwareUpdate;

        public ControllerFileService()
        {
            ((IXLAVO.ORM.BaseDBManager)ServerApplication.Current.DbManager).MessagingServices.MessageReceived += new EventHandler<MessageReceivedEventArgs>(OnMessageReceived);
        }

        /// <summary>
        /// Removal works with a fresh delegate because C# delegates that share a target and method
        /// compare equal.
        /// </summary>
        public void Dispose()
        {
            ((IXLAVO.ORM.BaseDBManager)ServerApplication.Current.DbManager).MessagingServices.MessageReceived -= new EventHandler<MessageReceivedEventArgs>(OnMessageReceived);
        }

        /// <summary>
        /// A read-only listing, so no permission check; the reply comes back later through
        /// OnFilesystemOperation.
        /// </summary>
        public void GetDrives(Guid requestId, int controllerId)
        {
            var message = new ControllerFileIOMessage(requestId, controllerId, FileAction.GetControllerDrives);
            ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(message);
        }

        public void GetFiles(Guid requestId, int controllerId, DriveType drive)
        {
            var message = new ControllerFileIOMessage(requestId, controllerId, FileAction.ListControllerFiles)
            {
                Drive = drive
            };
            ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(message);
        }

        public void RenameFile(Guid requestId, int controllerId, ControllerFileInfo fileInfo, string newFileName)
        {
            // The check comes before the message is built, so nothing is broadcast for an operator
            // who fails it.
            OperatorContext2.OperatorContext.Permissions.ValidateFeaturePredicate(feature => feature.UpgradeControllerFirmware);
            var message = new ControllerFileRenameMessage(requestId, controllerId)
            {
                FileInfo = fileInfo,
                NewName = newFileName
            };
            ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(message);
        }

        public void DeleteFile(Guid requestId, int controllerId, ControllerFileInfo fileInfo)
        {
            OperatorContext2.OperatorContext.Permissions.ValidateFeaturePredicate(feature => feature.UpgradeControllerFirmware);
            var message = new ControllerFileIOMessage(requestId, controllerId, FileAction.DeleteControllerFile)
            {
                FileInfo = fileInfo
            };
            ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(message);
        }

        public void UploadFile(Guid requestId, int controllerId, long fileId, ControllerFileInfo fileInfo)
        {
            OperatorContext2.OperatorContext.Permissions.ValidateFeaturePredicate(feature => feature.UpgradeControllerFirmware);
            var message = new UploadFileMessage(requestId, controllerId)
            {
                FileInfo = fileInfo,
                FileId = fileId
            };
            ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(message);
        }

        public void TestFirmware(Guid requestId, int controllerId, ControllerFileInfo fileInfo)
        {
            OperatorContext2.OperatorContext.Permissions.ValidateFeaturePredicate(feature => feature.UpgradeControllerFirmware);
            var message = new ControllerFileIOMessage(requestId, controllerId, FileAction.TestFile){FileInfo = fileInfo};
            ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(message);
        }

        public void BootFirmware(Guid requestId, int controllerId, ControllerFileInfo fileInfo, bool withDefault)
        {
            OperatorContext2.OperatorContext.Permissions.ValidateFeaturePredicate(feature => feature.UpgradeControllerFirmware);
            // withDefault picks BootWithDefault, otherwise plain Boot; ModuleType NotModule aims
            // the boot at the controller rather than at a module.
            var firmwareUpdateFunction = withDefault ? FirmwareUpdateFunction.BootWithDefault : FirmwareUpdateFunction.Boot;
            var message = new FirmwareUpdateRequestMessage(requestId, controllerId, fileInfo, firmwareUpdateFunction)
            {
                ModuleType = ModuleType.NotModule
            };
            ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(message);
        }

        public void BootModuleFirmware(Guid requestId, int controllerId, ControllerFileInfo fileInfo, FirmwareUpdateFunction firmwareUpdateFunction, List<long> moduleIds)
        {
            OperatorContext2.OperatorContext.Permissions.ValidateFeaturePredicate(feature => feature.UpgradeControllerFirmware);
            // Unlike BootFirmware, the caller picks the function and the target modules, and
            // ModuleType keeps its default.
            var message = new FirmwareUpdateRequestMessage(requestId, controllerId, fileInfo, firmwareUpdateFunction)
            {
                IDsToUpdate = moduleIds
            };
            ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(message);
        }

        /// <summary>
        /// Groups module IDs by the partition that NaturalKey decodes from each one, treats each
        /// partition as a controller ID and sends one update message per controller listing only
        /// its own modules. For example, IDs in partitions 3 and 5 give two messages, to
        /// controllers 3 and 5. An empty list leaves moduleType null, so moduleType.Value throws
        /// InvalidOperationException before anything is sent.
        /// </summary>
        public void AutoUpdateFirmware(long fileId, ControllerFileInfo fileInfo, List<long> moduleIds, bool bForceDefault, UnibusType unibusType, LANModuleType lmt)
        {
            OperatorContext2.OperatorContext.Permissions.ValidateFeaturePredicate(feature => feature.UpgradeControllerFirmware);
            EntityType? moduleType = null;
            var partitions = new HashSet<Int32>();
            foreach (var id in moduleIds)
            {
                // All IDs need to be for catching modules of a type
                if (moduleType != null)
                {
                    // The first ID only sets moduleType; each later ID must decode to that same
                    // entity type.
                    if (moduleType.Value != NaturalKey.GetEntityType(id))
                    {
                        throw new ArgumentException(TS.Translate("You cannot do an auto update of mixed module types"));
                    }
                }

                moduleType = NaturalKey.GetEntityType(id);
                // Partitions go into a set, so a controller gets one message however many of its
                // modules are listed.
                partitions.Add((Int32)NaturalKey.GetPartition(id));
            }

            var firmwareUpdateFunction = bForceDefault ? FirmwareUpdateFunction.ForceDefault : FirmwareUpdateFunction.Update;
            var modType = EntityManager.GetEntityInfo(moduleType.Value).ModuleType;
            // Every key in the partition set also has a group here, so the lookup by controllerId
            // further down always finds its module IDs.
            var partitionGroups = moduleIds.GroupBy(x => NaturalKey.GetPartition(x)).ToDictionary(y => (int)y.Key);

            // We will need to repeat the File info so that it gets send to each controller
            fileInfo.DriveType = DriveType.Flash;

            // The same fileInfo object, already switched to Flash, goes into every message.
            foreach (var controllerId in partitions)
            {
                // A new GUID for each controller keeps their replies apart, but none is returned
                // to the caller.
                var requestId = Guid.NewGuid();
                var message = new FirmwareUpdateRequestMessage(requestId, controllerId, fileInfo, firmwareUpdateFunction)
                {
                    UnibusType = unibusType,
                    ModuleType = modType,
                    LanModuleType = lmt,
                    FileID = fileId,
                    IDsToUpdate = partitionGroups[controllerId].ToList()
                };
                ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(message);
            }
        }

        /// <summary>
        /// Unlike AutoUpdateFirmware, the caller gives the controllers and module type directly and
        /// no module IDs are set, so each message names no modules. The list is not deduplicated,
        /// so a repeated controller ID gets repeated messages.
        /// </summary>
        public void AutoUpdateFirmwareAllModules(long fileId, ControllerFileInfo fileInfo, ModuleType moduleType, List<int> controllerIds, bool bForceDefault, UnibusType unibusType, LANModuleType lmt)
        {
            var firmwareUpdateFunction = bForceDefault ? FirmwareUpdateFunction.ForceDefault : FirmwareUpdateFunction.Update;

            OperatorContext2.OperatorContext.Permissions.ValidateFeaturePredicate(feature => feature.UpgradeControllerFirmware);
            // We will need to repeat the File info so that it gets send to each controller
            fileInfo.DriveType = DriveType.Flash;

            foreach (var controllerId in controllerIds)
            {
                var requestId = Guid.NewGuid();
                var message = new FirmwareUpdateRequestMessage(requestId, controllerId, fileInfo, firmwareUpdateFunction)
                {
                    UnibusType = unibusType,
                    ModuleType = moduleType,
                    LanModuleType = lmt,
                    FileID = fileId
                };
                ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(message);
            }
        }

        public void CancelFirmwareUpdate(Guid requestId, int controllerId)
        {
            OperatorContext2.OperatorContext.Permissions.ValidateFeaturePredicate(feature => feature.UpgradeControllerFirmware);
            // A cancel carries no file information, only the caller's request and controller IDs.
            var message = new FirmwareUpdateRequestMessage(requestId, controllerId, null, FirmwareUpdateFunction.CancelUpdate);
            ServerApplication.Current.DbManager.MessagingServices.BroadcastMessage(message);
        }

        /// <summary>
        /// Checks the message type in a fixed order; each matching branch raises its event and
        /// returns. A branch is skipped when its event has no subscribers, and other message types
        /// are ignored.
        /// </summary>
        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            if (e.Message is FileTransferStatusUpdateMessage fileTransferMessage && OnFileTransfer != null)
            {
                // The null check in the condition already guarantees a subscriber; the transfer ID
                // becomes the event's request ID.
                OnFileTransfer?.Invoke(this, new FileTransferOperationEventArgs(fileTransferMessage.TransferID, fileTransferMessage.Error, fileTransferMessage.ErrorText)
                {
                    ControllerID = fileTransferMessage.ControllerID,
                    FileInfo = fileTransferMessage.FileInfo,
                    BytesDone = fileTransferMessage.BytesDone,
                    State = fileTransferMessage.State
                });
                return;
            }

            if (e.Message is ControllerFileIOResultMessage resultMessage && OnFilesystemOperation != null)
            {
                // CreateFilesystemEventArgs throws for an unknown action, and that exception
                // leaves this handler.
                OnFilesystemOperation(this, CreateFilesystemEventArgs(resultMessage));
                return;
            }

            if (e.Message is FirmwareUpdateStatusMessage firmwareUpdateStatusMessage && OnFirmwareUpdate != null)
            {
                OnFirmwareUpdate(this, new FirmwareUpdateOperationEventArgs(firmwareUpdateStatusMessage));
                return;
            }

            // Converts a LAN module download report into a FirmwareUpdateStatusMessage so that
            // subscribers handle a single firmware event shape.
            if (e.Message is LanDownloadStatusMessage lanDownloadStatusMessage && OnFirmwareUpdate != null)
            {
                string s = lanDownloadStatusMessage.StatusText;
                int pcnt = lanDownloadStatusMessage.PercentDone;
                // Only a Complete state with a Complete error code replaces the text and forces
                // 100 percent; otherwise the reported text and percent pass through.
                if (lanDownloadStatusMessage.DownloadState == ModuleState.FirmwareUpdateState.Complete)
                {
                    if (lanDownloadStatusMessage.DownloadError == ModuleState.FirmwareUpdateError.Complete)
                    {
                        s = TS.Translate("Operation completed successfully");
                        pcnt = 100;
                    }
                }

                // During replication the module's own progress is added to the text, so "Sending"
                // with ProcessPercentDone 40 becomes "Sending   Module is 40% done".
                if (lanDownloadStatusMessage.DownloadState == ModuleState.FirmwareUpdateState.ReplicationSent)
                {
                    s = TS.TranslateFS($"{s}   Module is {lanDownloadStatusMessage.ProcessPercentDone}% done");
                }

                // State is set to InProgress even for a completed download, and with Guid.Empty
                // and a blank file info, handlers can link the update only by controller ID.
                var statusMessage = new FirmwareUpdateStatusMessage(Guid.Empty, AsyncOperationState.InProgress,
                    lanDownloadStatusMessage.ControllerID, new ControllerFileInfo(), pcnt, s);

                OnFirmwareUpdate(this, new FirmwareUpdateOperationEventArgs(statusMessage));
            }
            
        }

        /// <summary>
        /// Maps a result message to the event args subtype for its action.
        /// </summary>
        private static FilesystemOperationEventArgs CreateFilesystemEventArgs(ControllerFileIOResultMessage message)
        {
            switch (message.Action)
            {
                case FileAction.GetControllerDrives:
                    // Listing replies are cast to ControllerDirectoryListingFileIOMessage and
                    // their Results cast item by item to ControllerDriveInfo; a reply of another
                    // class fails the cast.
                    return new FilesystemDriveListingEventArgs(message.RequestID,
                            message.Error, message.ErrorText)
                    {
                        Drives = ((ControllerDirectoryListingFileIOMessage)message).Results.Cast<ControllerDriveInfo>().ToList()
                    };
                case FileAction.ListControllerFiles:
                    return new FilesystemFileListingEventArgs(message.RequestID,
                            message.Error, message.ErrorText)
                    {
                        Files = ((ControllerDirectoryListingFileIOMessage)message).Results.Cast<ControllerFileInfo>().ToList()
                    };
                // Create, delete and test results carry only the request ID and error details.
                case FileAction.CreateControllerDirectory:
                case FileAction.DeleteControllerFile:
                case FileAction.TestFile:
                    return new FilesystemOperationEventArgs(message.RequestID,
                            message.Error, message.ErrorText);
                // TransferFile results use the transfer args type, without controller, file or
                // progress fields.
                case FileAction.TransferFile:
                    return new FileTransferOperationEventArgs(message.RequestID,
                            message.Error, message.ErrorText);
                default:
                    // Any other action, such as one with no case here, ends in this exception
                    // naming the action.
                    throw new InvalidOperationException($"Response message for {message.Action} is unknown");
            }
        }
    }
}
