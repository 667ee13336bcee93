/*
 * Remote file and firmware operations on a controller's filesystem. Most calls take a request Guid
 * and a controller id and return nothing, so outcomes can only come back through the three events.
 * Firmware can be tested, booted on the controller or on chosen modules, auto-updated across
 * modules or controllers, and cancelled.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.RPC;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface IControllerFileServices : IRPCInterface
    {
        event EventHandler<FilesystemOperationEventArgs> OnFilesystemOperation;
        event EventHandler<FileTransferOperationEventArgs> OnFileTransfer;
        event EventHandler<FirmwareUpdateOperationEventArgs> OnFirmwareUpdate;

        void GetDrives(Guid requestId, int controllerId);
        void GetFiles(Guid requestId, int controllerId, DriveType drive);
        void RenameFile(Guid requestId, int controllerId, ControllerFileInfo fileInfo, string newFileName);
        void DeleteFile(Guid requestId, int controllerId, ControllerFileInfo fileInfo);
        void UploadFile(Guid requestId, int controllerId, long fileId, ControllerFileInfo fileInfo);
        void TestFirmware(Guid requestId, int controllerId, ControllerFileInfo fileInfo);
        void BootFirmware(Guid requestId, int controllerId, ControllerFileInfo fileInfo, bool withDefault);

        void BootModuleFirmware(Guid requestId, int controllerId, ControllerFileInfo fileInfo, FirmwareUpdateFunction firmwareUpdateFunction, System.Collections.Generic.List<long> moduleIds);
        /// <summary>
        /// The auto-update calls take no request id, unlike the calls above; the first names
        /// modules by id, the second picks them by module type across the given controllers.
        /// </summary>
        void AutoUpdateFirmware(long fileId, ControllerFileInfo fileInfo, System.Collections.Generic.List<long> moduleIds, bool bForceDefault, UnibusType unibusType, LANModuleType lmt);
        void AutoUpdateFirmwareAllModules(long fileId, ControllerFileInfo fileInfo, ModuleType moduleType, System.Collections.Generic.List<int> controllerIds, bool bForceDefault, UnibusType unibusType, LANModuleType lmt);

        void CancelFirmwareUpdate(Guid requestId, int controllerId);
    }
}
