// Stand-in for the Ixdalin Cameo SDK (Ixdalin.Vms.CameoSdk), the VMS session that finds cameras and
// exports footage. No VMS server answers: Startup reports that it could not connect, so no camera is
// found and nothing is exported. Only the types and members that Security calls.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Ixdalin.Vms.CameoSdk
{
    public enum StartupMode { ManualOnly }
    public enum StartupResult { Success, NoConnection }
    public enum ServerConnectionState { Disconnected, Connected }

    public class CameoSdkParameters
    {
        public CameoSdkParameters(string applicationName, string pluginLocation, bool showErrors, Form invokeForm)
        {
            ApplicationName = applicationName;
        }

        public string ApplicationName { get; }
    }

    public static class EntryPoint
    {
        public static ICameoSdk GetSdk(CameoSdkParameters parameters) => new CameoSdkSession();
    }

    public interface ICameoSdk
    {
        ICameoDeviceManager DeviceManager { get; }
        IExporterFactory ExporterFactory { get; }
        StartupResult Startup(string serverAddress, string userName, string password, StartupMode mode);
        ServerConnectionState GetServerConnectionState(string serverAddress);
        void WaitForServerConnection();
        bool IsInitializingConfiguration();
        void Shutdown();
    }

    /// <summary>A session that no server ever answers.</summary>
    internal class CameoSdkSession : ICameoSdk, ICameoDeviceManager, IExporterFactory
    {
        public ICameoDeviceManager DeviceManager => this;
        public IExporterFactory ExporterFactory => this;
        public StartupResult Startup(string serverAddress, string userName, string password, StartupMode mode) => StartupResult.NoConnection;
        public ServerConnectionState GetServerConnectionState(string serverAddress) => ServerConnectionState.Disconnected;
        public void WaitForServerConnection() { }
        public bool IsInitializingConfiguration() => false;
        public void Shutdown() { }
        public IEnumerable<T> GetDevices<T>() where T : IDevice => new T[0];
        public IDevice GetDevice(InstanceId id) => null;
        public IExporter CreateMp4Exporter() => throw new InvalidOperationException("No VMS server is connected");
        public IExporter CreateMovExporter() => throw new InvalidOperationException("No VMS server is connected");
    }

    public interface ICameoDeviceManager
    {
        IEnumerable<T> GetDevices<T>() where T : IDevice;
        IDevice GetDevice(InstanceId id);
    }

    public class InstanceId
    {
        public InstanceId(Guid serverId, Guid deviceId)
        {
            ServerId = serverId;
            DeviceId = deviceId;
        }

        public Guid ServerId { get; }
        public Guid DeviceId { get; }
    }

    public interface IDevice
    {
        InstanceId Id { get; }
        string DisplayName { get; }
    }

    public interface ICamera : IDevice
    {
        string NetworkAddress { get; }
        int LogicalNumber { get; }
    }

    public class DeviceFinder
    {
        public bool IsDetecting { get; private set; }
        public void StopDetect() => IsDetecting = false;
    }

    public interface IExporterFactory
    {
        IExporter CreateMp4Exporter();
        IExporter CreateMovExporter();
    }

    public class ProgressChangedEventArgs : EventArgs
    {
        public int ProgressPercent { get; set; }
    }

    public class ExportCompleteEventArgs : EventArgs
    {
        public IEnumerable<ICamera> Succeeded { get; set; } = new ICamera[0];
    }

    public interface IExporter
    {
        event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        event EventHandler<ExportCompleteEventArgs> ExportComplete;
        void AddCamera(ICamera camera);
        void StartExportAsync(DateTime startUtc, DateTime endUtc, string targetDirectory, string name);
        void Cancel();
    }
}
