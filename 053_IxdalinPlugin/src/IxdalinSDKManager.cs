/*
 * Manages one process-wide Cameo SDK session that every caller shares through static state.
 * EnsureRecorderConnected works under a lock and reads the recorder's serialized attributes,
 * remembering them per device ID. It creates the SDK if none exists and runs Startup when the
 * attributes changed, the instance is new or the server reports Disconnected. It can also start a
 * background thread running a Windows Forms message loop for the hidden form given to the SDK, and
 * then runs the one-time InitialiseVideoSdk. OnDeviceDetected merges reported devices into
 * s_videoSdkDevices keyed by IP address, while StopScan and ShutdownVideoSdk tear the scan and
 * session down.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Ixdalin.Vms.CameoSdk;
using Ixdalin.VideoSDK;
using Ixdalin.VideoSDK.Device;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IxdalinPlugin.PluginDescription;
using IxdalinPlugin.Utility;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace IxdalinPlugin
{

    /// <summary>
    /// This class is the primary driver for detecting Ixdalin equipment via SDK. Access to Ixdalin.Vms.CameoSdk is via the Cameo SDK.
    /// </summary>
    public class IxdalinSDKManager
    {
        /// <summary>
        /// The shared SDK session, created by CreateInstance and reused by every later caller.
        /// </summary>
        private static ICameoSdk s_cameoSdk;
        private static DeviceFinder _deviceFinder;
        private static DelayHelper _scanTimeout;
        /// <summary>
        /// Last DeviceInfo seen for each device ID, compared with the incoming one to decide
        /// whether a fresh Startup is needed.
        /// </summary>
        private static Dictionary<Guid, InterfaceTypes.DeviceInfo> CameoOrders = new Dictionary<Guid, InterfaceTypes.DeviceInfo>();

        /// <summary>
        /// Guards connecting and SDK shutdown so the two cannot overlap.
        /// </summary>
        private static readonly object _lockObject = new object();
        /// <summary>
        /// Holds one entry per IP address, chosen by the replacement rules in OnDeviceDetected.
        /// </summary>
        public static ConcurrentDictionary<string, DeviceInfo> s_videoSdkDevices = new ConcurrentDictionary<string, DeviceInfo>();

        /// <summary>
        /// Hidden form handed to the SDK in CreateInstance; its window handle is created on
        /// s_thread so that thread's message loop serves it.
        /// </summary>
        private static readonly Form _invisibleForm = new Form();

        /// <summary>
        /// Runs as a background thread so it does not keep the process alive; a Thread can be
        /// started only once, which is why EnsureRecorderConnected checks for Unstarted.
        /// </summary>
        private static readonly Thread s_thread = new Thread(ThreadedCode) { Name = "Sdk Host Thread", IsBackground = true };

        /// <summary>
        /// Once this is true, later InitialiseVideoSdk calls return straight away.
        /// </summary>
        private static bool _isVideoSdkInitialised = false;
        private static string NameOfShameStr => nameof(IxdalinSDKManager);

        private static bool IsVideoSdkInitialised
        {
            get { return _isVideoSdkInitialised; }
            set { _isVideoSdkInitialised = value; }
        }

        /// <summary>
        /// Clears the remembered orders, so the next EnsureRecorderConnected for any ID sees no
        /// earlier attributes; a Startup then still depends on a null SDK or a disconnected server.
        /// </summary>
        internal static void ResetDeviceCache()
        {
            CameoOrders = new Dictionary<Guid, InterfaceTypes.DeviceInfo>();
        }
        
        /// <summary>
        /// Initialises the video SDK for association with a recorder.
        /// </summary>
        /// <param name="instanceIdentifier"></param>
        /// <param name="recorderData"></param>
        public static void InitialiseVideoSdk(string instanceIdentifier, RecorderConnectionDetails recorderData)
        {
            Trace.WriteLine("Starting SDK Camera Scan");

            // The trace above is written on every call, but only the first call gets past this
            // point.
            if (IsVideoSdkInitialised)
                return;
            
            // When this is called directly, the SDK may not exist yet, so it is created here; no
            // Startup is run on this path.
            if (s_cameoSdk == null)
            {
                Trace.WriteLine("SdkNull!");
                CreateInstance(instanceIdentifier, recorderData);
            }

            LoggingOracle log = new LoggingOracle(NameOfShameStr, IxdalinPluginDescription.HostInterface);

            log.WriteToLog(LogLevel.Info, "Initialising VideoSDK.  Marking `Needs Initialise` as false");

            // A new CoreClass is cast to the GCALib security interface so its SecurityProperties
            // value can be set.
            var securityProperties = (Ixdalin.VideoSDK.GCALib.ISecurityProperties)new CoreClass();

            securityProperties.SecurityProperties = 23;

            // Set only after the property assignment succeeds, so if that assignment throws, the
            // flag stays false and a later call retries.
            IsVideoSdkInitialised = true;
        }

        public static bool DeviceScanInProgress => _deviceFinder.IsDetecting;

        /// <summary>
        /// Stops device detection and releases the scan timeout. Errors are ignored.
        /// </summary>
        /// <param name="state">ignored</param>
        private static void StopScan(object state)
        {
            try
            {
                // If StopDetect throws, Release is skipped; the exception is swallowed either way.
                _deviceFinder.StopDetect();
                _scanTimeout.Release();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stops any running scan and shuts the SDK down.
        /// </summary>
        internal static void ShutdownVideoSdk()
        {
            // The scan is stopped outside the lock, while the SDK shutdown below runs inside it so
            // it cannot interleave with EnsureRecorderConnected.
            StopScan(null);
            lock (_lockObject)
            {
                try
                {
                    // Does nothing if no session was ever created; any shutdown error is ignored.
                    s_cameoSdk?.Shutdown();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Records a device found by the scan, keeping recorder entries over other devices at the same IP address.
        /// </summary>
        /// <param name="deviceInfo"></param>
        private static void OnDeviceDetected(DeviceInfo deviceInfo)
        {
            Trace.WriteLine("Detected device " + deviceInfo.URL + ", IP " + deviceInfo.IPAddress);
            // Every detection calls Postpone(5000) on the scan timeout, including ones ignored
            // below.
            _scanTimeout.Postpone(5000);

            // The first device at an IP is always stored; a recorder always replaces the entry; a
            // device of non-default type replaces only a non-recorder entry. For example, a camera
            // reported after a recorder at the same IP is dropped and the recorder is kept.
            if (!s_videoSdkDevices.TryGetValue(deviceInfo.IPAddress, out DeviceInfo existingDevice))
            {
                Trace.WriteLine("Adding new device " + deviceInfo.IPAddress + " at " + deviceInfo.URL);
                s_videoSdkDevices[deviceInfo.IPAddress] = deviceInfo;
            }
            else if (deviceInfo.Type == DeviceTypeEnum.eRecorderDevice)
            {
                s_videoSdkDevices[deviceInfo.IPAddress] = deviceInfo;
            }
            else if (deviceInfo.Type != default(DeviceTypeEnum) && existingDevice.Type != DeviceTypeEnum.eRecorderDevice)
            {
                s_videoSdkDevices[deviceInfo.IPAddress] = deviceInfo;
            }
            else
            {
                // Ignored detections return here, before anything is logged.
                return;
            }

            LoggingOracle log = new LoggingOracle(NameOfShameStr, IxdalinPluginDescription.HostInterface);

            log.WriteToLog(LogLevel.Verbose, string.Format("Found Device {0} With IP Address {1} Type {2} and Subtype {3}", deviceInfo.Name, deviceInfo.URL, deviceInfo.Type, deviceInfo.SubType));
        }

        /// <summary>
        /// Obtains a handle to the sdk session.
        /// It does instantiate a new session and start it up if one is not present or the device settings have changed.
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <param name="instanceIdentifier"></param>
        /// <param name="startFormThread"></param>
        /// <returns></returns>
        internal static ICameoSdk EnsureRecorderConnected(InterfaceTypes.DeviceInfo deviceInfo, string instanceIdentifier, bool startFormThread)
        {
            Trace.WriteLine("SDKManager Attempting To Connect To Server");

            lock (_lockObject)
            {
                // A null deserialization result, or a missing ServerAddress, leads to the
                // ArgumentException below.
                var recorderData = IntegrationSerializeHelper.DeserializeItem<IxdalinRecorderData>(deviceInfo.Attributes)?.DeviceConfigurationAttributes;

                if (recorderData == null || recorderData.ServerAddress == null)
                    throw new ArgumentException("There Was Insufficient Device Information to Connect to Host");

                var log = new LoggingOracle(NameOfShameStr, IxdalinPluginDescription.HostInterface, recorderData.LogVerbosity);

                var address = recorderData.ServerAddress;
                bool needInitialise = false;

                if (CameoOrders.TryGetValue(deviceInfo.ID, out var existingOrder))
                {
                    // A first sighting of an ID never forces Startup; only a changed Attributes
                    // value for a known ID does.
                    if (existingOrder.Attributes != deviceInfo.Attributes)
                    {
                        log.LogSdkManagerAttributesChanged(deviceInfo);
                        needInitialise = true;
                    }
                }

                // Stored before connecting, so if Startup throws, the next call with the same
                // attributes sees no change and relies on the connection-state check.
                CameoOrders[deviceInfo.ID] = deviceInfo;

                if (s_cameoSdk == null)
                {
                    Trace.WriteLine("SdkNull!");
                    log.WriteToLog(LogLevel.Info, string.Format("Null SDK connecting with {0}", deviceInfo.Name));
                    CreateInstance(instanceIdentifier, recorderData);
                    Trace.WriteLine("SDK Instance Created.");
                    needInitialise = true;
                }

                // Any exception while querying the state counts as Disconnected, which leads to
                // another Startup attempt.
                if (needInitialise || GetServerConnectionState(address) == ServerConnectionState.Disconnected)
                {
                    log.LogSdkManagerConnecting(deviceInfo, address, recorderData.Username);
                    Trace.WriteLine("SDK Not Connected.");
                    // A result other than Success throws out of the lock, and the created instance
                    // is kept for the next attempt.
                    var startupResult = s_cameoSdk.Startup(address, recorderData.Username, recorderData.Password, StartupMode.ManualOnly);
                    Trace.WriteLine("SDK Startup Finished.");
                    if (startupResult != StartupResult.Success)
                        throw new Exception(string.Format("SDK Startup For {0} Failed: {1}", deviceInfo.Name, startupResult));
                }

                if (startFormThread)
                {
                    // Starts the form thread only if the form has no handle yet and the thread has
                    // never run; a second Start would throw ThreadStateException.
                    if (!_invisibleForm.IsHandleCreated && (s_thread.ThreadState & System.Threading.ThreadState.Unstarted) != 0)
                    {
                        s_thread.Start();
                    }
                }

                Trace.WriteLine("SDKManager Connection Success.");
                // Runs after connecting, so the SDK already exists; only the first call does any
                // work.
                InitialiseVideoSdk(instanceIdentifier, recorderData);
                Trace.WriteLine("SDKManager Initialisation Complete.");

                return s_cameoSdk;
            }
        }

        /// <summary>
        /// Create new CameoSdk instance
        /// </summary>
        /// <param name="instanceIdentifier"></param>
        /// <param name="connectionDetails"></param>
        private static void CreateInstance(string instanceIdentifier, RecorderConnectionDetails connectionDetails)
        {
            // The SDK loads from the directory holding this assembly, gets the hidden form, and is
            // named from instanceIdentifier.
            s_cameoSdk = EntryPoint.GetSdk(
                new CameoSdkParameters($"{instanceIdentifier} CameoSdk SDK", System.IO.Path.GetDirectoryName(typeof(IxdalinSDKManager).Assembly.Location), true, _invisibleForm));
        }

        /// <summary>
        /// The canonical windows forms thread. Required due to the fact the sdk uses windows forms to allow people to show video on a device.
        /// </summary>
        private static void ThreadedCode()
        {
            // Reading Handle creates the window on this thread, tying it to the message loop that
            // Application.Run starts next and keeps running for the life of the thread.
            var _ = _invisibleForm.Handle;
            System.Windows.Forms.Application.Run();
        }

        private static ServerConnectionState GetServerConnectionState(string address)
        {
            try
            {
                // Any exception, including one from a session that does not exist yet, is reported
                // as Disconnected.
                return s_cameoSdk.GetServerConnectionState(address);
            }
            catch (Exception)
            {
                return ServerConnectionState.Disconnected;
            }
        }


        /// <summary>Waits until the SDK session has reached its server.</summary>
        internal static void WaitForServerConnection()
        {
            // Needs a session created first, usually by EnsureRecorderConnected.
            s_cameoSdk.WaitForServerConnection();
        }

        /// <summary>Whether the SDK session is still synchronising the server's configuration.</summary>
        internal static bool IsInitializingConfiguration()
        {
            return s_cameoSdk.IsInitializingConfiguration();
        }

        public static Uri AddressToUri(string address)
        {
            if (string.IsNullOrEmpty(address))
                return null;

            if (address.Contains("://"))
                return new Uri(address);//no guesswork necessary

            if (address.Contains("http:"))
                return new Uri("http://" + address);

            return new Uri("http://" + address);
        }
    }
}
