// Stand-in for the public API of the Ixdalin VMS client SDK (Ixdalin.Vms.SDK), whose internal plumbing
// is part 063. No VMS management server is reached: RemoteServerApi reports that no server answered,
// so no event, alarm, camera or command ever goes through. Only the types and members that Security calls.
using System;
using System.Collections.Generic;
using Ixdalin.Vms.SDK.ServerApi;

// The SDK's own internals (part 063) reach its internal members.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Ixdalin.Vms.SDK")]

namespace Ixdalin.Vms.SDK
{
    /// <summary>The client of one VMS management server.</summary>
    public class RemoteServerApi
    {
        public RemoteServerApi(string remoteUri, string userName, string password)
        {
            throw new SdkException($"No VMS server answered at {remoteUri}");
        }

        public event EventHandler ConnectionLostEvent;

        public IEventManager EventManager { get; }
        public IAlarmManager AlarmManager { get; }
        public ICameraManager CameraManager { get; }
        public IDomeCameraManager DomeCameraManager { get; }
        public IVirtualInputManager VirtualInputManager { get; }
        public IRelayManager RelayManager { get; }
        public ISystemTimeManager SystemTimeManager { get; }

        internal void RaiseNotConnectedEvent() => ConnectionLostEvent?.Invoke(this, EventArgs.Empty);
    }

    public class SdkException : Exception
    {
        public SdkException(string message) : base(message) { }
        public SdkException(Exception innerException) : base(innerException.Message, innerException) { }
    }

    public class Device
    {
        public Guid Id { get; set; }
        public Guid ServerId { get; set; }
    }

    public class Camera : Device { }
    public class DomeCamera : Camera { }
    public class VirtualInput : Device { }
    public class Relay : Device { }

    public class DeviceInfo<T> where T : Device
    {
        public T Device { get; set; }
    }

    public enum ConnectionState { Disconnected, Connected }
    public enum RecordingMode { None }
    public enum RecordingType { None }
    public enum AsfQuality { None }
    public class CameraFilter { }
    public class RecordingInfo { }
    public class TriggeredRecordingData { }

    public interface IDeviceManager
    {
        Device GetDeviceById(Guid id);
        Device GetDeviceByName(string name);
        string GetName(Device device);
        ConnectionState GetConnectionState(Device device);
        IList<DeviceInfo<Device>> GetDeviceInfoList();
        void GetInitialStates();
    }

    public interface IEventReceiver
    {
        void OnEvent(EventData eventData);
    }

    /// <summary>Receives the events the receiver is registered for.</summary>
    public abstract class EventReceiver : MarshalByRefObject, IEventReceiver
    {
        public abstract void OnEvent(EventData eventData);
    }

    /// <summary>Receives the alarms of the server.</summary>
    public abstract class AlarmReceiver : MarshalByRefObject
    {
        public abstract void OnAlarm(AlarmData alarmData);
    }

    public class EventState
    {
        public bool IsValid { get; set; }
        public string New { get; set; }
    }

    public class EventData
    {
        public string Type { get; set; }
        public DateTime Time { get; set; }
        public Device Device { get; set; }
        public EventState State { get; set; } = new EventState();
    }

    public class AlarmData
    {
        public string DisplayName { get; set; }
        public DateTime CreationTimeUtc { get; set; }
        public Device Device { get; set; }
        public string State { get; set; }
    }

    public enum SystemInfoKind { Server, Client, System }

    public class SystemTimeInfo
    {
        public SystemTimeInfo(TimeZoneInfo timeZoneInfo, SystemInfoKind systemInfoKind)
        {
            TimeZoneInfo = timeZoneInfo;
            SystemInfoKind = systemInfoKind;
        }

        public TimeZoneInfo TimeZoneInfo { get; }
        public SystemInfoKind SystemInfoKind { get; }
    }

    public interface ISystemTimeManager
    {
        IEnumerable<SystemTimeInfo> GetSystemTimeInfo();
    }
}

namespace Ixdalin.Vms.SDK.ServerApi
{
    public interface ICameraManager : IDeviceManager
    {
        Camera GetCameraById(Guid id);
        Camera GetCameraByName(string name);
        Camera GetCameraByLogicalNumber(int logicalNumber);
        IList<DeviceInfo<Camera>> GetCameraInfoList();
        IList<DeviceInfo<Camera>> GetCameraInfoList(CameraFilter cameraFilter);
        int GetLogicalNumber(Camera camera);
        int GetVideoInputNumber(Camera camera);
        void StartManualRecording(Camera camera);
        RecordingMode StartRecordingInManualMode(Camera camera, Guid recordingId);
        void StopManualRecording(Camera camera);
        void StartAlarmRecording(Camera camera, bool protect, Guid alarmId, object metadata);
        RecordingMode StartRecordingInAlarmMode(Camera camera, Guid recordingId, bool isProtected);
        void StopAlarmRecording(Camera camera);
        bool StartRecording(Camera[] cameras, Guid recordingId, RecordingType recordingType, out Camera[] failedCameras);
        bool StopRecording(Guid recordingId, out Camera[] stillRecordingCameras);
        IEnumerable<TriggeredRecordingData> FindRecordings(Guid recordingId);
        RecordingMode GetRecordingMode(Camera camera);
        bool IsSignalKnown(Camera camera);
        bool IsSignalPresent(Camera camera);
        bool IsSignalTooBright(Camera camera);
        bool IsSignalTooDark(Camera camera);
        bool IsSignalTooNoisy(Camera camera);
        bool IsSignalTooBlurry(Camera camera);
        bool IsGlobalChange(Camera camera);
        void ExportNative(Camera[] cameras, DateTime from, DateTime to, string targetDirectory, string name);
        void ExportNative(Camera[] cameras, DateTime from, DateTime to, string targetDirectory, string name, string encryptionPassword);
        void ExportAsf(Camera[] cameras, DateTime from, DateTime to, string targetDirectory, string name, AsfQuality quality);
        void ExportMov(Camera[] cameras, DateTime from, DateTime to, string targetDirectory, string name);
        IEnumerable<RecordingInfo> FindRecordingById(Guid recordingId);
        void SendData(Camera camera, string application, DateTime dateTimeUtc, params string[] data);
        bool ProtectRecordings(Camera camera, DateTime from, DateTime to);
        bool UnprotectRecordings(Camera camera, DateTime from, DateTime to);
        bool IsAttachedToLogicalTree(Camera camera);
        bool IsBypassed(Camera camera);
        string GetComment(Camera camera);
    }

    public interface IDomeCameraManager : ICameraManager
    {
        DomeCamera GetDomeCameraById(Guid id);
        DomeCamera GetDomeCameraByName(string name);
        DomeCamera GetDomeCameraByLogicalNumber(int logicalNumber);
        IList<DeviceInfo<DomeCamera>> GetDomeCameraInfoList();
        void MoveToPredefinedPosition(DomeCamera camera, int predefinedPosition);
        void SavePosition(DomeCamera camera, int posId);
        void SendCommand(DomeCamera camera, int command);
        void AuxOn(DomeCamera camera, int command);
        void AuxOff(DomeCamera camera, int command);
        void PanTiltZoom(DomeCamera camera, int panSpeed, int tiltSpeed, int zoomSpeed);
        void Brarozo(DomeCamera camera, int speed);
        void Focus(DomeCamera camera, int speed);
    }

    public interface IEventManager
    {
        bool Register(EventReceiver eventReceiver, string eventType);
        bool Register(EventReceiver eventReceiver, Device device);
        bool Register(EventReceiver eventReceiver, IEnumerable<Device> devices);
        bool Register(EventReceiver eventReceiver);
        bool Unregister(EventReceiver eventReceiver);
        IEnumerable<string> GetAllEventTypes();
        IEnumerable<string> GetEventTypes(Device device);
        IEnumerable<EventData> GetInitialEvents();
    }

    /// <summary>The events that stand at the start, read in pieces.</summary>
    public interface ICurrentStateProvider
    {
        InitialEventsResult GetInitialEventsFirst();
        InitialEventsResult GetInitialEventsNext(Guid operationToken);
    }

    public class InitialEventsResult
    {
        public IEnumerable<EventData> InitialEvents { get; set; } = new EventData[0];
        public bool IsOperationFinished { get; set; }
        public Guid OperationToken { get; set; }
    }

    public interface IAlarmManager
    {
        bool Register(AlarmReceiver alarmReceiver);
        bool Unregister(AlarmReceiver alarmReceiver);
    }

    public interface IVirtualInputManager
    {
        VirtualInput GetVirtualInputByName(string name);
        void SwitchOn(VirtualInput virtualInput);
        void SwitchOff(VirtualInput virtualInput);
    }

    public interface IRelayManager
    {
        Relay GetRelayByName(string name);
        void Open(Relay relay);
        void Close(Relay relay);
    }
}

namespace Ixdalin.Vms.SDK.WcfServicesAccess
{
    /// <summary>Opens a WCF channel to a service of the server; no server answers.</summary>
    public class WcfServiceProvider<T> where T : class
    {
        public T CreateConnection()
        {
            throw new System.ServiceModel.EndpointNotFoundException("No VMS server answers the " + typeof(T).Name + " service");
        }
    }
}

namespace Ixdalin.Vms.SDK.WcfServicesAccess.SharedItems
{
    public class InvalidArgumentFault { public string Message { get; set; } }
    public class AuthorizationFault { public string Message { get; set; } }
    public class AuthorizationContext { }
}

namespace Ixdalin.Vms.SDK.WcfServicesAccess.DeviceControlService
{
    public class DeviceControlFault { public string Message { get; set; } }
}

namespace Ixdalin.Vms.SDK.Internal
{
    /// <summary>Encrypts a text with a key: AES with the key's SHA-256 hash, a random IV ahead of the cipher text, in Base64.</summary>
    internal sealed class AesEncryption
    {
        public static AesEncryption Instance { get; } = new AesEncryption();

        public string Encrypt(string text, string key)
        {
            using (var aes = System.Security.Cryptography.Aes.Create())
            using (var sha = System.Security.Cryptography.SHA256.Create())
            {
                aes.Key = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(key));
                var plain = System.Text.Encoding.UTF8.GetBytes(text);
                var cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                var result = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(result, 0);
                cipher.CopyTo(result, aes.IV.Length);
                return Convert.ToBase64String(result);
            }
        }
    }
}
