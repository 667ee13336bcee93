using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace Holders
{
    // Call proxies of the firmware update session, each the one call its callers make.
    public sealed partial class FirmwareUpdateSession
    {
        // The request's fields the session reads.
        private static class InstanceHolder100 { internal static Guid Invoke(FirmwareUpdateRequestMessage m) => m.OperationID; }
        private static class ControllerIdHolder { internal static int Invoke(FirmwareUpdateRequestMessage m) => m.ControllerID; }
        private static class FileInfoHolder { internal static ControllerFileInfo Invoke(FirmwareUpdateRequestMessage m) => m.FileInfo; }
        private static class DirectFileActionHolder { internal static bool Invoke(FirmwareUpdateRequestMessage m) => m.IsControllerUpdate; }
        private static class SingletonHolder1134 { internal static FirmwareUpdateFunction Invoke(FirmwareUpdateRequestMessage m) => m.Function; }
        private static class Redstart { internal static long Invoke(FirmwareUpdateRequestMessage m) => m.FileID; }
        private static class Holder013 { internal static List<long> Invoke(FirmwareUpdateRequestMessage m) => m.IDsToUpdate; }
        private static class SingletonHolder0264 { internal static ModuleType Invoke(FirmwareUpdateRequestMessage m) => m.ModuleType; }
        private static class SingletonHolder1223 { internal static UnibusType Invoke(FirmwareUpdateRequestMessage m) => m.UnibusType; }
        private static class Brarozo { internal static LANModuleType Invoke(FirmwareUpdateRequestMessage m) => m.LanModuleType; }
        // The follow-up request's fields the session sets (PublishFollowUpRequest).
        private static class Holder0982 { internal static void Invoke(FirmwareUpdateRequestMessage m, List<long> value) => m.IDsToUpdate = value; }
        private static class ModuleTypeSetterHolder { internal static void Invoke(FirmwareUpdateRequestMessage m, ModuleType value) => m.ModuleType = value; }
        private static class TargetSetterHolder { internal static void Invoke(FirmwareUpdateRequestMessage m, UnibusType value) => m.UnibusType = value; }
        private static class ProtectedSingletonHolder028 { internal static void Invoke(FirmwareUpdateRequestMessage m, LANModuleType value) => m.LanModuleType = value; }
        private static class SingletonHolder0912 { internal static void Invoke(Message m, Guid value) => m.ID = value; }
        private static class InstanceHolder139 { internal static void InvokeStatic(FirmwareUpdateSession o, Guid value) => o.OperationID = value; }
        // Messages the session sends.
        private static class UpdateRequestFactoryHolder { internal static FirmwareUpdateRequestMessage InvokeStatic(Guid operationId, int controllerId, ControllerFileInfo fileInfo, FirmwareUpdateFunction function) => new FirmwareUpdateRequestMessage(operationId, controllerId, fileInfo, function); }
        private static class InstanceHolder115 { internal static UploadFileMessage InvokeStatic(Guid id, int controllerId) => new UploadFileMessage(id, controllerId); }
        private static class Holder0212 { internal static ControllerFileIOMessage InvokeStatic(Guid id, int controllerId, FileAction action) => new ControllerFileIOMessage(id, controllerId, action); }
        private static class SingletonHolder022 { internal static void Invoke(ControllerFileIOMessage m, ControllerFileInfo value) => m.FileInfo = value; }
        private static class FileDataIdSetterHolder { internal static void Invoke(UploadFileMessage m, long value) => m.FileId = value; }
        private static class SingletonHolder0534 { internal static FirmwareUpdateStatusMessage InvokeStatic(Guid operationId, AsyncOperationState state, int controllerId, ControllerFileInfo fileInfo, int percentDone, string statusText) => new FirmwareUpdateStatusMessage(operationId, state, controllerId, fileInfo, percentDone, statusText); }
        private static class SingletonHolder1024 { internal static Guid InvokeStatic() => Guid.NewGuid(); }
        // Results from the controller: matched by the request they answer.
        private static class Kelp { internal static Guid Invoke(Message m) => m.RequestID; }
        private static class Holder0732 { internal static bool InvokeStatic(Guid a, Guid b) => a != b; }
        private static class ProtectedSingletonHolder066 { internal static FileAction Invoke(ControllerFileIOResultMessage m) => m.Action; }
        private static class SingletonHolder1422 { internal static FileIOError Invoke(ControllerFileIOResultMessage m) => m.Error; }
        private static class SingletonHolder0633 { internal static string Invoke(ControllerFileIOResultMessage m) => m.ErrorText; }
        private static class Holder071 { internal static int Invoke(ControllerFileIOResultMessage m) => m.ControllerID; }
        private static class ProtectedSingletonHolder084 { internal static int Invoke(FileTransferStatusUpdateMessage m) => m.BytesDone; }
        private static class SingletonHolder0023 { internal static ControllerFileInfo Invoke(FileTransferStatusUpdateMessage m) => m.FileInfo; }
        private static class SingletonHolder0793 { internal static AsyncOperationState Invoke(FileTransferStatusUpdateMessage m) => m.State; }
        // File and controller fields.
        private static class FileNameHolder { internal static string Invoke(ControllerFileInfo f) => f.FileName; }
        private static class SingletonHolder017 { internal static string Invoke(ControllerFileInfo f) => f.FileVersion; }
        private static class Yellowhammer { internal static long Invoke(ControllerFileInfo f) => f.Size; }
        private static class SingletonHolder011 { internal static string Invoke(ControllerFileDataObject f) => f.Version; }
        private static class SharedHolder140 { internal static string Invoke(Controller c) => c.FirmwareVersionFormatted; }
        // The two controller names in the review texts (not pinned by the callers: name and serial number).
        private static class SingletonHolder16 { internal static string Invoke(Controller c) => c.Name; }
        private static class Laurel { internal static string Invoke(Controller c) => c.SerialNumber; }
        // Versions: parsed from text and compared part by part.
        private static class InstanceHolder0412 { internal static Version InvokeStatic(string text) => Version.Parse(text); }
        private static class SingletonHolder69 { internal static bool InvokeStatic(string text, ref Version version) => Version.TryParse(text, out version); }
        private static class Holder019 { internal static int Invoke(Version v) => v.Major; }
        private static class Holder0152 { internal static int Invoke(Version v) => v.Minor; }
        private static class SharedHolder124 { internal static int Invoke(Version v) => v.Build; }
        private static class SingletonHolder058 { internal static int Invoke(Version v) => v.Revision; }
        private static class MajorVersionHolder { internal static int Invoke(Version v) => v.Major; }
        private static class Holder1312 { internal static int Invoke(Version v) => v.Minor; }
        private static class ProtectedSingletonHolder060 { internal static int Invoke(Version v) => v.Build; }
        private static class SingletonHolder32 { internal static int Invoke(Version v) => v.Revision; }
        // Review texts, times and sessions.
        private static class SingletonHolder105 { internal static DateTimeOffset InvokeStatic() => DateTimeOffset.Now; }
        private static class SingletonHolder0053 { internal static string InvokeStatic(string format, object[] args) => string.Format(format, args); }
        private static class SingletonHolder0054 { internal static string InvokeStatic(Enum value) => EnumDescriptionTypeConverter.GetEnumDescription(value); }
        private static class SingletonHolder0124 { internal static void Invoke(ISession session) => session.Dispose(); }
        // The coordinator's firmware manager, told of a completed update.
        private static class FirmwareTrackerHolder { internal static FirmwareManager Invoke(ControllerCoordinator coordinator) => coordinator.FirmwareUpdateManager; }
    }
}
