/*
 * Keeps a list of emulated controller configurations and connects them in the background, one at a
 * time, from a queue of timed connect requests. Callers register configurations with AddController
 * and ask for connections with QueueConnect. A dedicated thread, started by the constructor,
 * dequeues requests, connects those that are due, and re-queues those that are not. When a
 * connected session reports it is no longer active, its controller is disconnected and queued
 * again, so connections are retried until Stop ends the loop. StatusChanged reports the connected
 * and pending counts as requests are queued and processed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using IXLAVO.Logging;
using IXLAVO.RPC;
using IXLAVO.Util;

namespace Emulator
{
    public sealed class ControllerManager
    {
        /// <summary>
        /// Registered configurations, searched linearly by serial number ignoring case; holds
        /// controllers whether or not they are connected.
        /// </summary>
        private List<ControllerBase> controllers;

        /// <summary>
        /// Connect requests in arrival order; a request that is not yet due is moved to the back,
        /// so the order rotates while waiting.
        /// </summary>
        private ConcurrentQueue<ConnectRequest> pendingConnections =
            new ConcurrentQueue<ConnectRequest>();

        /// <summary>
        /// Live emulated sessions keyed by serial number ignoring case, so "ab1" and "AB1" count as
        /// the same controller.
        /// </summary>
        private ConcurrentDictionary<string, EmulatorController> connectedControllers;

        private bool running = true;
        /// <summary>
        /// Runs ReconnectLoop until running is cleared; it is started from the constructor, so
        /// requests can be handled as soon as the manager exists.
        /// </summary>
        private Thread reconnectThread;

        /// <summary>
        /// Base pause in milliseconds after each connect attempt; ReconnectLoop multiplies it by 5
        /// or 10.
        /// </summary>
        private int waitConnectTime;

        /// <summary>
        /// Guards the check-then-enqueue in QueueConnect and OnControllerStateChanged so two
        /// callers cannot queue the same serial twice.
        /// </summary>
        private object syncRoot = new object();


        public ControllerManager()
        {
            controllers = new List<ControllerBase>();
            connectedControllers =
                new ConcurrentDictionary<string, EmulatorController>(
                    StringComparer.InvariantCultureIgnoreCase);
            reconnectThread = new Thread(ReconnectLoop) {
                Name = "EmulatorManager ReconnectThread"
            };
            reconnectThread.Start();
            WaitConnectTime = 100;
        }

        public event EventHandler<ConnectionStatus> StatusChanged;

        /// <summary>
        /// Read by the reconnect thread for every successful connect, so a change applies to the
        /// next pause.
        /// </summary>
        public int WaitConnectTime
        {
            get { return waitConnectTime; }
            set { waitConnectTime = value; }
        }

        public void OnStatusChanged(ConnectionStatus args)
        {
            EventHandler<ConnectionStatus> handler = StatusChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Only clears the flag; the loop notices after its current sleep, which can last up to ten
        /// seconds.
        /// </summary>
        public void Stop()
        {
            running = false;
        }

        /// <summary>
        /// Handles at most one request per pass, then sleeps for a time chosen by what happened in
        /// that pass.
        /// </summary>
        private void ReconnectLoop()
        {
            while (running)
            {
                // Also the pause after a failed connect, because the catch block leaves this value
                // unchanged.
                int millisecondsTimeout = 5000;
                ConnectRequest request;
                if (pendingConnections.TryDequeue(out request))
                {
                    // DueTicks uses DateTime.Now ticks, so a request becomes due once wall-clock
                    // time passes it.
                    if (request.DueTicks > DateTime.Now.Ticks)
                    {
                        // Not due yet: put it at the back. With other requests waiting, the loop
                        // checks again after 1 s; if this is the only one, after 10 s.
                        pendingConnections.Enqueue(request);
                        if (GetPendingCount() > 1)
                        {
                            millisecondsTimeout = 1000;
                        }
                        else
                        {
                            millisecondsTimeout = 10000;
                        }
                    }
                    else
                    {
                        try
                        {
                            ConnectController(request.SerialNumber);
                            OnStatusChanged(new ConnectionStatus(ConnectionStatus.ConnectionState.Connecting, connectedControllers.Count, GetPendingCount(), request.SerialNumber));
                            // Paces connections by queue length. With WaitConnectTime 100 and 3
                            // pending, the pause is 100*5 = 500 ms; with 12 pending, 100*10 = 1000
                            // ms.
                            millisecondsTimeout = WaitConnectTime * ((GetPendingCount() < 9) ? 5 : 10);
                        }
                        catch (Exception ex)
                        {
                            // The request was already dequeued and is not re-queued here, so a
                            // failed attempt is dropped unless the session later reports inactive.
                            Log.WriteException(LogLevel.CRITICAL, ex, "Failed connecting controller {0}", request.SerialNumber);
                        }
                    }
                }
                else
                {
                    millisecondsTimeout = 5000;
                }
                // The only place the loop waits; an empty queue means it polls every 5 s.
                Thread.Sleep(millisecondsTimeout);
            }
        }

        public bool IsConnected(string serialNumber)
        {
            return connectedControllers.ContainsKey(serialNumber);
        }

        /// <summary>
        /// Does nothing if the serial is already connected or already waiting. Otherwise it queues
        /// a request that is due at once and raises a Connecting status with an empty serial.
        /// </summary>
        public void QueueConnect(string serialNumber, bool useSkyTunnel)
        {
            SerialFilter filter = new SerialFilter();
            filter.SerialNumber = serialNumber;
            if (IsConnected(filter.SerialNumber))
            {
                return;
            }

            lock (syncRoot)
            {
                // FirstOrDefault walks the queue's contents with a case-insensitive serial match;
                // null means no request for this serial is waiting.
                if (pendingConnections.FirstOrDefault(filter.MatchesSerial) == null)
                {
                    pendingConnections.Enqueue(new ConnectRequest(filter.SerialNumber, DateTime.Now.Ticks, useSkyTunnel));
                    OnStatusChanged(new ConnectionStatus(ConnectionStatus.ConnectionState.Connecting, connectedControllers.Count, GetPendingCount(), ""));
                }
            }
        }

        /// <summary>
        /// Throws if the serial is already connected. If no registered configuration matches, it
        /// returns without connecting, and the request is simply consumed.
        /// </summary>
        private void ConnectController(string serialNumber)
        {
            if (IsConnected(serialNumber))
            {
                throw new Exception("controller :" + serialNumber + " already connected");
            }

            foreach (ControllerBase controller in controllers)
            {
                if (controller.SerialNumber.Equals(serialNumber, StringComparison.OrdinalIgnoreCase))
                {
                    EmulatorController value = new EmulatorController(controller);
                    // The handler is attached before Connect, and the session is stored only after
                    // Connect returns. A state change raised during Connect therefore finds the
                    // serial not yet connected.
                    value.StateChanged += OnControllerStateChanged;
                    value.Connect();
                    connectedControllers[serialNumber] = value;
                    return;
                }
            }
        }

        /// <summary>
        /// TryRemove lets only one caller claim the session, so the handler is detached and
        /// Disconnect is called once per connection.
        /// </summary>
        public void Disconnect(string serialNumber)
        {
            EmulatorController controller;
            if (connectedControllers.TryRemove(serialNumber, out controller))
            {
                controller.StateChanged -= OnControllerStateChanged;
                controller.Disconnect();
            }
        }

        public bool HasController(string serialNumber)
        {
            foreach (ControllerBase controller in controllers)
            {
                if (controller.SerialNumber.Equals(serialNumber, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        public ControllerBase GetController(string serialNumber)
        {
            foreach (ControllerBase controller in controllers)
            {
                if (controller.SerialNumber.Equals(serialNumber, StringComparison.OrdinalIgnoreCase))
                {
                    return controller;
                }
            }

            return null;
        }

        /// <summary>
        /// Removes the first configuration that matches; the loop stops at once, so the list is
        /// never changed while it is still being enumerated. An open session for that serial is
        /// left running.
        /// </summary>
        public void RemoveController(string serialNumber)
        {
            foreach (ControllerBase controller in controllers)
            {
                if (controller.SerialNumber.Equals(serialNumber, StringComparison.OrdinalIgnoreCase))
                {
                    controllers.Remove(controller);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns null when the serial, taken from registry.Database, is already registered.
        /// Otherwise it builds a ControllerConfig from the registry and adds it.
        /// </summary>
        public ControllerBase AddController(ConfigRegistry registry)
        {
            if (HasController(registry.Database))
            {
                return null;
            }

            StructRegistry context = new StructRegistry();
            // Gives every STRUCT_TYPE_T value a directory record. Version and size come from
            // CommonCodebase for both the remote and local fields, and the record count comes from
            // GetMaxCount.
            foreach (STRUCT_TYPE_T type in Enum.GetValues(typeof(STRUCT_TYPE_T)))
            {
                context.Add(new DirectoryRecord {
                    FileType = type,
                    Version = (ushort)CommonCodebase.GenericStructVersion(type),
                    Length = (ushort)CommonCodebase.GenericStructSize(type),
                    LocalVersion = (ushort)CommonCodebase.GenericStructVersion(type),
                    LocalSize = (ushort)CommonCodebase.GenericStructSize(type),
                    RecordCount = GetMaxCount(type)
                });
            }
            context.Version = 264U;
            ControllerConfig config = new ControllerConfig(registry.Database, "01", context, registry);
            controllers.Add(config);
            return config;
        }

        /// <summary>
        /// Same directory setup as the registry overload, but builds a ControllerConfigMessage and
        /// sets its encryption flag. Returns null if the serial is already registered.
        /// </summary>
        public ControllerBase AddController(string serialNumber, bool encryptionEnabled)
        {
            if (HasController(serialNumber))
            {
                return null;
            }

            StructRegistry context = new StructRegistry();
            foreach (STRUCT_TYPE_T type in Enum.GetValues(typeof(STRUCT_TYPE_T)))
            {
                context.Add(new DirectoryRecord {
                    FileType = type,
                    Version = (ushort)CommonCodebase.GenericStructVersion(type),
                    Length = (ushort)CommonCodebase.GenericStructSize(type),
                    LocalVersion = (ushort)CommonCodebase.GenericStructVersion(type),
                    LocalSize = (ushort)CommonCodebase.GenericStructSize(type),
                    RecordCount = GetMaxCount(type)
                });
            }
            context.Version = 264U;
            ControllerConfigMessage controller = new ControllerConfigMessage(serialNumber, "01", context);
            controller.EncryptionEnabled = encryptionEnabled;
            controllers.Add(controller);
            return controller;
        }

        /// <summary>
        /// Acts only when the session is no longer active: it disconnects the controller and,
        /// unless a request for it is already waiting, queues a reconnect.
        /// </summary>
        private void OnControllerStateChanged(object sender, SessionContext args)
        {
            EventArgsFilter filter = new EventArgsFilter();
            filter.Args = args;
            if (!filter.Args.IsActive)
            {
                if (IsConnected(filter.Args.Data.SerialNumber))
                {
                    Disconnect(filter.Args.Data.SerialNumber);
                }

                lock (syncRoot)
                {
                    if (pendingConnections.FirstOrDefault(filter.MatchesSerial) == null)
                    {
                        // Delays the retry by 20000 ticks, which is 2 ms since a tick is 100 ns,
                        // and keeps the session's sky-tunnel choice.
                        pendingConnections.Enqueue(new ConnectRequest(filter.Args.Data.SerialNumber, DateTime.Now.Ticks + 20000L, filter.Args.Data.UseSkyTunnel));
                    }
                }
            }
        }

        /// <summary>
        /// Disconnects every registered controller that is connected, then clears both the
        /// configurations and the queue. Any requests still waiting are lost.
        /// </summary>
        internal void ResetControllers()
        {
            foreach (ControllerBase controller in controllers)
            {
                if (IsConnected(controller.SerialNumber))
                {
                    Disconnect(controller.SerialNumber);
                }
            }

            controllers.Clear();
            ConnectRequest request;
            // ConcurrentQueue has no Clear here, so the queue is emptied by dequeuing until it is
            // empty.
            while (pendingConnections.TryDequeue(out request))
            {
            }
        }

        public void ClearPendingConnections()
        {
            ConnectRequest request;
            while (pendingConnections.TryDequeue(out request))
            {
            }
        }

        public int GetConnectionCount()
        {
            return connectedControllers.Count;
        }

        public int GetPendingCount()
        {
            return pendingConnections.Count;
        }

        public int GetTotalDoorAccessPerHour()
        {
            // Adds up NumberOfDoorAccessPerHour over connected sessions only; gives 0 when none
            // are connected.
            return connectedControllers.Values.Sum((EmulatorController controller) => controller.Config.NumberOfDoorAccessPerHour);
        }

        /// <summary>
        /// Sets the record capacity for each struct type by its numeric enum value. Grouped cases
        /// share one value, for example 16 and 17 both give 10000. Any value not listed gives 0.
        /// </summary>
        private uint GetMaxCount(STRUCT_TYPE_T structType)
        {
            switch ((int)structType)
            {
                case 1:
                    return 100000U;
                case 5:
                    return 25000U;
                case 6:
                    return 250U;
                case 7:
                    return 1000U;
                case 8:
                    return 250U;
                case 9:
                    return 1U;
                case 10:
                    return 32U;
                case 11:
                    return 250U;
                case 12:
                    return 500U;
                case 13:
                    return 1000U;
                case 14:
                    return 10000U;
                case 15:
                    return 250U;
                case 16:
                case 17:
                    return 10000U;
                case 18:
                    return 2000U;
                case 19:
                    return 1000U;
                case 20:
                    return 250U;
                case 21:
                case 22:
                    return 1000U;
                case 23:
                case 24:
                case 25:
                case 26:
                    return 250U;
                case 27:
                    return 10U;
                case 28:
                    return 128U;
                case 29:
                    return 3U;
                case 31:
                    return 8U;
                case 32:
                    return 128U;
                case 35:
                    return 2000U;
                case 36:
                    return 4U;
                case 37:
                    return 10U;
                case 38:
                    return 128U;
                case 40:
                    return 1000U;
                case 41:
                    return 250U;
                case 42:
                    return 24U;
                case 45:
                case 46:
                case 47:
                case 48:
                case 49:
                case 50:
                case 51:
                case 52:
                case 53:
                case 56:
                case 58:
                case 59:
                    return 250U;
                case 60:
                    return 1000U;
                case 61:
                    return 10U;
                case 64:
                    return 1U;
                case 65:
                case 75:
                case 80:
                case 81:
                case 82:
                case 83:
                case 84:
                case 96:
                    return 99U;
                default:
                    return 0U;
            }
        }


        /// <summary>
        /// Holds the serial number for the case-insensitive match used in QueueConnect's duplicate
        /// check.
        /// </summary>
        private sealed class SerialFilter
        {
            public string SerialNumber;

            public SerialFilter()
            {
            }

            internal bool MatchesSerial(ConnectRequest request)
            {
                return string.Compare(request.SerialNumber, SerialNumber, ignoreCase: true) == 0;
            }
        }


        /// <summary>
        /// Same match as SerialFilter, but reads the serial from a session's data, for the
        /// duplicate check in OnControllerStateChanged.
        /// </summary>
        private sealed class EventArgsFilter
        {
            public SessionContext Args;

            public EventArgsFilter()
            {
            }

            internal bool MatchesSerial(ConnectRequest request)
            {
                return string.Compare(request.SerialNumber, Args.Data.SerialNumber, ignoreCase: true) == 0;
            }
        }

        /// <summary>
        /// A queued connect: the serial, the DateTime tick time at which it becomes due, and
        /// whether the sky tunnel is wanted.
        /// </summary>
        private sealed class ConnectRequest
        {
            private long dueTicks;

            private bool useSkyTunnel;

            private string serialNumber = "";


            public ConnectRequest(string serialNumber, long dueTicks, bool useSkyTunnel)
            {
                SerialNumber = serialNumber;
                DueTicks = dueTicks;
                UseSkyTunnel = useSkyTunnel;
            }

            public string SerialNumber
            {
                get { return serialNumber; }
                set { serialNumber = value; }
            }

            public long DueTicks
            {
                get { return dueTicks; }
                set { dueTicks = value; }
            }

            public bool UseSkyTunnel
            {
                get { return useSkyTunnel; }
                set { useSkyTunnel = value; }
            }
        }
    }
}
