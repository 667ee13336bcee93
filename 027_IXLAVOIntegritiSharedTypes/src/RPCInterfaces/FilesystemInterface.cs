/*
 * Event data for asynchronous filesystem and firmware operations on controllers. Drive listing,
 * file listing and file transfer args all derive from a base that carries a request id, an error
 * code and error text. The request id is fixed at construction, while the error fields and payload
 * properties stay settable. As a result, payloads such as Drives or Files remain null until
 * someone assigns them. Firmware update args stand apart and only wrap a status message.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects.Messages;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public class FilesystemOperationEventArgs : EventArgs
    {
        /// <summary>
        /// When errorText is omitted it is an empty string, not null. Error and ErrorText can still
        /// be changed after construction, but RequestID cannot.
        /// </summary>
        public FilesystemOperationEventArgs(Guid requestId, FileIOError error, string errorText = "")
        {
            RequestID = requestId;
            Error = error;
            ErrorText = errorText;
        }

        public Guid RequestID { get; private set; }
        public FileIOError Error { get; set; }
        public string ErrorText { get; set; }
    }

    public class FilesystemDriveListingEventArgs : FilesystemOperationEventArgs
    {
        public FilesystemDriveListingEventArgs (Guid requestId, FileIOError error, string errorText = "") : base(requestId, error, errorText)
        {
        }

        public List<ControllerDriveInfo> Drives { get; set; }
    }

    public class FilesystemFileListingEventArgs : FilesystemOperationEventArgs
    {
        public FilesystemFileListingEventArgs(Guid requestId, FileIOError error, string errorText = "") : base(requestId, error, errorText)
        {
        }

        public DriveType Drive { get; set; }

        public List<ControllerFileInfo> Files { get; set; }
    }

    public class FileTransferOperationEventArgs : FilesystemOperationEventArgs
    {
        public FileTransferOperationEventArgs(Guid requestId, FileIOError error, string errorText = "") : base(requestId, error, errorText)
        {
        }

        public AsyncOperationState State { get; set; }

        public int ControllerID { get; set; }
        public ControllerFileInfo FileInfo { get; set; }
        public int BytesDone { get; set; }
    }


    /// <summary>
    /// Derives straight from EventArgs, so it has no request id or error fields of its own; all
    /// detail sits in Message.
    /// </summary>
    public class FirmwareUpdateOperationEventArgs
        : EventArgs
    {
        public FirmwareUpdateOperationEventArgs(FirmwareUpdateStatusMessage message)
        {
            Message = message;
        }

        public FirmwareUpdateStatusMessage Message { get; set; }
    }
}
