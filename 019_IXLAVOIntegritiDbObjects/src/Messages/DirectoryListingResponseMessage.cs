/*
 * Defines the messages for controller file operations, directory listings, LAN firmware download
 * status and firmware update requests and status. Requests derive from ControllerFileIOMessage,
 * carrying an ID, a controller and a FileAction. Results derive from
 * ControllerFileIOResultMessage, adding Error and ErrorText. ControllerFileInfo is the shared file
 * descriptor that transfers, uploads and firmware messages carry. The controller and action set
 * through constructors cannot be changed afterwards, while the remaining fields are set freely by
 * callers.
 */
namespace IXLAVO.Integriti.DbObjects.Messages
{
    using IXLAVO.ORM;
    using IXLAVO.Util;
    using PostSharp.Patterns.Model;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;

    public class ControllerDriveInfo
    {
        public DriveType Drive { get; set; }
        public string Description { get; set; }

        public override string ToString()
        {
            // Null Description is shown as empty, so a drive whose enum description is "X" with no
            // Description formats as "X ()".
            return $"{EnumDescriptionTypeConverter.GetEnumDescription(Drive)} ({Description ?? ""})";
        }
    }

    public class ControllerFileInfo
    {
        public ControllerFileInfo() { }
        /// <summary>
        /// Copies name, version, size and modified time only; DriveType stays at its default. A
        /// null fileObject throws here.
        /// </summary>
        public ControllerFileInfo(ControllerFileObject fileObject)
        {
            FileName = fileObject.FileName;
            FileVersion = fileObject.Version;
            Size = fileObject.SizeBytes;
            LastModified = fileObject.LastModifiedTime;
        }

        public DriveType DriveType { get; set; }

        public string FileName { get; set; }

        public string FileVersion { get; set; }
        public long Size { get; set; }
        public DateTime LastModified { get; set; }
    }

    public class ControllerFileIOResultMessage : Message
    {
        /// <summary>
        /// ControllerID and Action have private setters, so they are fixed once the result is
        /// built.
        /// </summary>
        public ControllerFileIOResultMessage(int controllerId, FileAction action)
        {
            ControllerID = controllerId;
            Action = action;
        }

        public int ControllerID { get; private set; }
        public FileAction Action { get; private set; }
        public FileIOError Error { get; set; }
        public string ErrorText { get; set; }
    }

    public class FileTransferStatusUpdateMessage : ControllerFileIOResultMessage
    {
        /// <summary>
        /// Action is always UploadFile, whatever transfer this status describes. ErrorText defaults
        /// to an empty string rather than null.
        /// </summary>
        public FileTransferStatusUpdateMessage(AsyncOperationState state, int controllerId, ControllerFileInfo fileInfo, string errorText = "")
            :base(controllerId, FileAction.UploadFile)
        {
            State = state;
            FileInfo = fileInfo;
            ErrorText = errorText;
        }

        /// <summary>
        /// Not set by the constructor, so it stays Guid.Empty unless the sender assigns it.
        /// </summary>
        public Guid TransferID { get; set; }
        public AsyncOperationState State { get; set; }
        public ControllerFileInfo FileInfo { get; set; }
        public int BytesDone { get; set; }
    }

    public class LanDownloadStatusMessage : Message
    {
        public LanDownloadStatusMessage(int controllerId, ModuleState.FirmwareUpdateState downloadState, ModuleState.FirmwareUpdateError downloadError, int percentDone, int processPercentDone)
        {
            ControllerID = controllerId;
            DownloadState = downloadState;
            DownloadError = downloadError;
            PercentDone = percentDone;
            ProcessPercentDone = processPercentDone;
        }

        public int ControllerID { get; set; }

        public ModuleState.FirmwareUpdateState DownloadState { get; set; }

        public ModuleState.FirmwareUpdateError DownloadError { get; set; }

        public string StatusText
        {
            get
            {
                // Any error other than None wins over the state. With no error the text describes
                // DownloadState; with an error it describes only the error.
                return DownloadError != ModuleState.FirmwareUpdateError.None ?
                    EnumDescriptionTypeConverter.GetEnumDescription(DownloadError) : EnumDescriptionTypeConverter.GetEnumDescription(DownloadState);
            }
        }

        public int PercentDone { get; set; }

        public int ProcessPercentDone { get; set; }
    }

    public class FirmwareUpdateStatusMessage : Message
    {
        public FirmwareUpdateStatusMessage(Guid operationId, AsyncOperationState state, int controllerId, ControllerFileInfo fileInfo, int percentDone, string statusText)
        {
            // Sets the inherited RequestID to the same value, so replies can be matched against
            // the request that started the update.
            OperationID = RequestID = operationId;
            State = state;
            ControllerID = controllerId;
            FileInfo = fileInfo;
            PercentDone = percentDone;
            StatusText = statusText;
        }

        public Guid OperationID { get; set; }

        public int ControllerID { get; set; }

        public ControllerFileInfo FileInfo { get; set; }

        public AsyncOperationState State { get; set; }

        public string StatusText { get; set; }

        public int PercentDone { get; set; }
    }

    public class FirmwareUpdateRequestMessage : Message
    {
        public FirmwareUpdateRequestMessage(Guid operationId,
                                            int controllerId,
                                            ControllerFileInfo fileInfo,
                                            FirmwareUpdateFunction function)
        {
            // Defaults: LAN module type Auto, a non-null FileInfo even when null is passed, and an
            // empty IDsToUpdate list that callers can add to directly.
            LanModuleType = LANModuleType.Auto;
            OperationID = operationId;
            ControllerID = controllerId;
            FileInfo = fileInfo ?? new ControllerFileInfo();
            Function = function;
            IDsToUpdate = new System.Collections.Generic.List<long>();
        }

        public Guid OperationID { get; set; }

        public int ControllerID { get; set; }

        public ControllerFileInfo FileInfo { get; set; }

        public FirmwareUpdateFunction Function { get; set; }

        public long FileID { get; set; }

        public LANModuleType LanModuleType { get; set; }

        public ModuleType ModuleType { get; set; }

        public System.Collections.Generic.List<long> IDsToUpdate { get; set; }

        public UnibusType UnibusType { get; set; }

        /// <summary>
        /// True only for ControlModule with UnibusType None; for example, ControlModule with any
        /// other UnibusType gives false.
        /// </summary>
        public bool IsControllerUpdate => this.ModuleType == ModuleType.ControlModule && this.UnibusType == UnibusType.None;
    }

    public class ControllerDirectoryListingFileIOMessage : ControllerFileIOResultMessage
    {
        public ControllerDirectoryListingFileIOMessage(int controllerId, FileAction action)
            :base(controllerId, action)
        {

        }

        /// <summary>
        /// Non-generic list, so the element type is not fixed here and readers must cast each
        /// element.
        /// </summary>
        public IList Results { get; set; }
    }

    public class ControllerFileIOMessage : Message
    {
        public ControllerFileIOMessage(Guid id, int controllerId, FileAction action)
        {
            ID = id;
            ControllerID = controllerId;
            Action = action;
        }


        public int ControllerID { get; private set; }
        public FileAction Action { get; private set; }
        public ControllerFileInfo FileInfo { get; set; }

        /// <summary>
        /// Write-only setter that creates FileInfo on demand, so Drive may be set first. Assigning
        /// FileInfo afterwards replaces the object and discards the drive.
        /// </summary>
        public DriveType Drive { set { if (FileInfo == null) FileInfo = new ControllerFileInfo(); FileInfo.DriveType = value; } }
    }

    public class ControllerFileRenameMessage : ControllerFileIOMessage
    {
        /// <summary>
        /// Fixes the action to RenameFile; the new name travels in NewName while FileInfo describes
        /// the existing file.
        /// </summary>
        public ControllerFileRenameMessage(Guid id, int controllerId) : base(id, controllerId, FileAction.RenameFile)
        { }

        public string NewName { get; set; }
    }

    public class UploadFileMessage : ControllerFileIOMessage
    {
        /// <summary>
        /// Fixes the action to UploadFile. FileId is a separate identifier carried alongside
        /// FileInfo.
        /// </summary>
        public UploadFileMessage(Guid id, int controllerId) : base(id, controllerId, FileAction.UploadFile)
        { }

        public long FileId { get; set; }
    }
}
