/*
 * Watches serial ports and opens controller links over them, both by itself and on request. A
 * background thread loops: it drops stale links, then for each port that PortMonitor reports and
 * the OS lists, it connects unless a link is already open or the database shows that panel
 * connected another way. Between passes it waits up to ten seconds on syncRoot, and port changes
 * and Stop pulse that lock to cut the wait short. Connect requests that arrive as messages are
 * scheduled to ConnectRequested, which records the request so CreateController can copy its
 * settings into a new controller record.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using IXLAVO.Logging;

namespace Holders
{
    public sealed class ControllerConnection2 : ControllerConnectionBase
    {
        /// <summary>
        /// Set under syncRoot by Stop and read by the worker loop at the top of each pass.
        /// </summary>
        private bool stopRequested;
        private Singletons.DatabaseManager hostContext;
        private Thread workerThread;
        /// <summary>
        /// Kept by ConnectRequested for CreateController. Nothing here clears it, so its name and
        /// settings also feed controllers created by later connects.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Messages.MsgConnectRequest lastConnectRequest;
        private PortMonitor portMonitor = new PortMonitor();
        /// <summary>
        /// Links keyed by port name. An entry is added before its adapter is opened, so a port
        /// whose open or handshake fails still has an entry that GetOpenLink can later stop and
        /// remove.
        /// </summary>
        private Dictionary<string, ControllerLink> links = new Dictionary<string, ControllerLink>();
        /// <summary>
        /// Used only for Wait/Pulse between the worker loop and OnPortsChanged/Stop, not to guard
        /// links.
        /// </summary>
        private object syncRoot = new object();

        /// <summary>
        /// Set by every Connect and read by IsVersionSupported to limit which panel serial is
        /// accepted.
        /// </summary>
        private string expectedSerialNumber = StringResources.GetString(34751);
        /// <summary>
        /// Serial Service
        /// </summary>
        public ControllerConnection2(Singletons.DatabaseManager context)
        {
            this.hostContext = context;
            // The worker runs MonitorPorts. As a background thread it does not keep the process
            // alive at exit.
            this.workerThread = new Thread(new ThreadStart(this.MonitorPorts));

            this.workerThread.IsBackground = true;
        }

        public override void Start()
        {
            // Start may be called only once, because a Thread cannot be started a second time.
            this.hostContext.MessagingServices.MessageReceived += new EventHandler<IXLAVO.ORM.MessageReceivedEventArgs>(this.OnMessageReceived);
            this.portMonitor.PortsChanged += this.OnPortsChanged;
            this.portMonitor.Start();
            this.workerThread.Start();
            Logger.Write(LogLevel.Info, StringResources.GetString(37261));
        }

        private void OnPortsChanged(object sender, PortEventArgs e)
        {
            Logger.Write(LogLevel.Info, StringResources.GetString(37314), new object[]
            {
                e.Port.SerialNumber,
                e.Port.PortNumber
            });
            // Wakes the worker from its ten-second wait so a plugged-in port is tried at once.
            lock (this.syncRoot)
            {
                Monitor.PulseAll(this.syncRoot);
            }
        }

        public override void Stop()
        {
            this.hostContext.MessagingServices.MessageReceived -= new EventHandler<IXLAVO.ORM.MessageReceivedEventArgs>(this.OnMessageReceived);
            this.portMonitor.Dispose();
            // The flag is set and the worker pulsed under the same lock, so a worker inside
            // Monitor.Wait wakes, sees the flag and leaves its loop.
            lock (this.syncRoot)
            {
                this.stopRequested = true;
                Monitor.PulseAll(this.syncRoot);
            }
        }

        private void OnMessageReceived(object sender, IXLAVO.ORM.MessageReceivedEventArgs e)
        {
            ConnectContext context = new ConnectContext();
            context.owner = this;
            // Messages of any other type, or requests whose Path is not TcpIp, are ignored.
            context.request = e.Message as IXLAVO.Integriti.DbObjects.Messages.MsgConnectRequest;
            if (context.request == null)
                return;
            if (context.request.Path != IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes.TcpIp)
                return;
            e.Message.Reply(new IXLAVO.Integriti.DbObjects.Messages.MsgEnrolmentProgress(string.Format(StringResources.GetString(37446), new object[] { context.request.ControllerSerialNumber, 115200 })));
            // ConnectContext holds this instance and the request, so the scheduled action can call
            // ConnectRequested later with them.
            ActionScheduler.Schedule(new Action(context.ConnectNow), StringResources.GetString(21115));
        }

        private void ConnectRequested(IXLAVO.Integriti.DbObjects.Messages.MsgConnectRequest request)
        {
            ControllerLink link = this.GetOpenLink(request.COMPort);
            // A request for a port that already has an open link is only logged and does not
            // replace that link.
            if (link != null && link.IsOpen)
            {
                Logger.Write(LogLevel.Warning, StringResources.GetString(37561), new object[]
                {
                    request.ControllerSerialNumber,
                    request.COMPort
                });
            }
            else
            {
                ControllerLink.ComPort comPort = new ControllerLink.ComPort();
                comPort.PortName = request.COMPort;
                // Requests and the port monitor use the same line settings: 115200 baud, 8 data
                // bits, no parity, one stop bit.
                comPort.BaudRate = 115200;
                comPort.Parity = Parity.None;
                comPort.StopBits = StopBits.One;
                comPort.DataBits = 8;
                // Stored before connecting, because CreateController reads it while ConnectToPanel
                // creates the controller record.
                this.lastConnectRequest = request;
                this.Connect(comPort, request.ControllerSerialNumber, IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes.TcpIp);
            }
        }

        private void Connect(ControllerLink.ComPort comPort, string serialNumber, IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes connectionType)
        {
            this.expectedSerialNumber = serialNumber;
            string portName = comPort.PortName;
            DirectSerialPortAdapter adapter = new DirectSerialPortAdapter(comPort);
            ControllerLink link = new ControllerLink(adapter);
            // Replaces any earlier entry for this port name. ConnectRequested and MonitorPorts
            // check GetOpenLink first, so an open link is not overwritten through those paths.
            this.links[portName] = link;
            adapter.Open();
            link.Start();
            IXLAVO.Integriti.DbObjects.Messages.MsgConnectRequest connectRequest = new IXLAVO.Integriti.DbObjects.Messages.MsgConnectRequest();
            connectRequest.Path = connectionType;
            link.SendConnectRequest(connectRequest);
            // Waits up to 5000 ms for the handshake. On timeout the link is stopped and only an
            // Info entry is logged.
            if (!link.WaitForConnection(5000))
            {
                link.Stop();
                Logger.Write(LogLevel.Info, StringResources.GetString(37674), new object[]
                {
                    serialNumber
                });
            }
            else
            {
                // The connection type is converted strictly to the platform path enum, and the
                // receiver wraps the now-connected link.
                SerialReceiver receiver = new SerialReceiver(EnumMapper.ConvertEnumStrict<IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_PATH_TYPES_T>(connectionType), link);
                try
                {
                    receiver.SetOpen(null, true);
                    // A null result means the panel was not accepted, so the receiver is stopped.
                    ControllerConnection3 connection = this.ConnectToPanel(null, receiver, 0);
                    if (connection != null)
                    {
                        Logger.Write(LogLevel.Info, StringResources.GetString(37810), new object[]
                        {
                            serialNumber
                        });
                        this.RaiseStatusChanged(connection);
                    }
                    else
                    {
                        Logger.Write(LogLevel.Info, StringResources.GetString(37885), new object[]
                        {
                            serialNumber
                        });
                        receiver.Stop(null);
                    }
                }
                catch (Exception exc)
                {
                    // Any exception while opening the receiver or connecting stops the receiver,
                    // and the serial and port are logged as a warning. The exception is not
                    // rethrown.
                    receiver.Stop(null);
                    Logger.Write(LogLevel.Warning, exc, StringResources.GetString(38004), new object[]
                    {
                        serialNumber,
                        portName
                    });
                }
            }
        }

        protected override bool IsVersionSupported(string serialNumber)
        {
            // When the field is non-empty only that exact serial passes, for example a request for
            // one serial rejects any other panel on that port. When it is empty every serial
            // passes.
            if (this.expectedSerialNumber != "")
                return this.expectedSerialNumber == serialNumber;
            return true;
        }

        private ControllerLink GetOpenLink(string portName)
        {
            ControllerLink link;

            // Three outcomes: no entry gives null, an open link is returned, and a closed link is
            // stopped, removed and reported as null.
            if (!this.links.TryGetValue(portName, out link))
                return null;
            if (link.IsOpen)
                return link;
            try
            {
                link.Stop();
            }
            catch (Exception)
            {
                // The entry is removed before rethrowing, so a link whose Stop throws is not kept
                // in the dictionary.
                this.links.Remove(portName);
                throw;
            }
            this.links.Remove(portName);
            return null;
        }

        private void MonitorPorts()
        {
            // Each pass checks every reported port in turn. An exception on one port is logged and
            // the loop moves to the next.
            while (!this.stopRequested)
            {
                this.CloseRemovedPorts();
                foreach (PortIdentity port in this.portMonitor.Ports)
                {
                    try
                    {
                        ControllerLink link = this.GetOpenLink(port.PortNumber);
                        if (link != null && link.IsOpen)
                            continue;
                        ControllerLink.ComPort comPort = new ControllerLink.ComPort();
                        comPort.PortName = port.PortNumber;
                        comPort.BaudRate = 115200;
                        comPort.Parity = Parity.None;
                        comPort.StopBits = StopBits.One;
                        comPort.DataBits = 8;
                        // A port the monitor still reports but the OS no longer lists is skipped
                        // for this pass.
                        if (!this.IsPortPresent(comPort.PortName))
                            continue;
                        using (IXLAVO.ORM.ISession session = ControllerCoordinator.Instance.CreateOrmSession())
                        {
                            IXLAVO.Integriti.DbObjects.Controllers.ControllerState state = session.CreateQuery<IXLAVO.Integriti.DbObjects.Controllers.ControllerState>().Where(IXLAVO.ORM.Filter.Equal(StringResources.GetString(38125), port.SerialNumber)).FirstResult();
                            if (state != null)
                            {
                                IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes connectionTypes = state.CurrentConnectionType;
                                // A known controller is skipped when it is currently on a type
                                // other than ElmoIp and is not Offline. Unknown serials, and
                                // controllers already on ElmoIp or offline, are connected over
                                // ElmoIp.
                                if (connectionTypes != IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes.ElmoIp && state.ConnectionStatus != IXLAVO.Integriti.DbObjects.ControllerStateBase.ConnectStatus.Offline)
                                    continue;
                            }
                        }
                        this.Connect(comPort, port.SerialNumber, IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes.ElmoIp);
                    }
                    catch (Exception ex)
                    {
                        Logger.Write(LogLevel.Error, ex, StringResources.GetString(38172));
                    }
                }
                // Sleeps up to 10000 ms or until OnPortsChanged or Stop pulses.
                lock (this.syncRoot)
                    Monitor.Wait(this.syncRoot, 10000);
            }
        }

        private void CloseRemovedPorts()
        {
            try
            {
                // The delegate is built once and kept in a static field, then reused on later
                // passes.
                Func<PortIdentity, string> selector = ControllerConnection2.NameSelectors.nameSelector;
                if (selector == null)
                {
                    selector = new Func<PortIdentity, string>(ControllerConnection2.NameSelectors.Instance.SelectName);
                    ControllerConnection2.NameSelectors.nameSelector = selector;
                }
                // Link keys no longer among the monitor's port numbers go to GetOpenLink. A closed
                // link is removed there, but an open link stays until it closes. ToList takes a
                // copy first, because GetOpenLink can remove keys from links.
                foreach (string key in this.links.Keys.Except(this.portMonitor.Ports.Select(selector)).ToList())
                    this.GetOpenLink(key);
            }
            catch (Exception ex)
            {
                Logger.Write(LogLevel.Error, ex, StringResources.GetString(38172));
            }
        }

        protected override IXLAVO.Integriti.DbObjects.Controller CreateController(IXLAVO.ORM.ISession session, IXLAVO.Integriti.IntegritiPlatformDefinitions.PanelSerialNumber serialNumber, IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_PATH_TYPES_T pathType)
        {
            IXLAVO.Integriti.DbObjects.Controller controller = base.CreateController(session, serialNumber, pathType);
            // Panels on the RIP_ETH_ELMO path get ElmoIp and ControllerServer conflict handling.
            // All other paths get TcpIp, with the sync mode and address taken from the last
            // request, or UseExistingIfPresent and no address when there is none.
            if (pathType == IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_PATH_TYPES_T.RIP_ETH_ELMO)
            {
                controller.PrimaryConnectionType = IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes.ElmoIp;
                controller.ConflictResolutionMode = IXLAVO.Integriti.DbObjects.Controller.ConflictResolutionModes.ControllerServer;
            }
            else
            {
                controller.PrimaryConnectionType = IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes.TcpIp;
                controller.ConflictResolutionMode = this.lastConnectRequest == null ? IXLAVO.Integriti.DbObjects.Controller.ConflictResolutionModes.UseExistingIfPresent : this.lastConnectRequest.DataSyncMode;
                controller.ConnectionAddress = this.lastConnectRequest == null ? (string) null : this.lastConnectRequest.ConnectionAddress;
            }
            // The request's name is used only when it is non-null. Otherwise the name from the
            // base class is kept. ConnectionMode is set to None on both branches.
            controller.Name = (this.lastConnectRequest == null ? null : this.lastConnectRequest.ControllerName) ?? controller.Name;
            controller.ConnectionMode = IXLAVO.Integriti.DbObjects.Controller.ConnectionModes.None;
            return controller;
        }

        private bool IsPortPresent(string portName)
        {
            ControllerConnection2.PortMatchContext context = new ControllerConnection2.PortMatchContext();
            context.portName = portName;
            // Up to three checks with 200 ms between them, so a missing port costs about 400 ms of
            // sleep before the warning.
            for (int index = 0; index < 3; ++index)
            {
                if (index > 0)
                    Thread.Sleep(200);
                // The match delegate is created on the first check and reused after that.
                if (SerialPort.GetPortNames().Any(context.matchDelegate ?? (context.matchDelegate = new Func<string, bool>(context.MatchesName))))
                    return true;
            }
            Logger.Write(LogLevel.Warning, StringResources.GetString(38231), new object[]
            {
                context.portName
            });
            return false;
        }

        [Serializable]
        internal sealed class NameSelectors
        {
            /// <summary>
            /// Lazily filled cache for the selector. CloseRemovedPorts assigns it without locking.
            /// </summary>
            public static Func<PortIdentity, string> nameSelector;
            public static readonly ControllerConnection2.NameSelectors Instance = new ControllerConnection2.NameSelectors();

            internal string SelectName(PortIdentity port)
            {
                // Projects a port to its port number, the same string used as the key in links.
                return port.PortNumber;
            }
        }

        private sealed class ConnectContext
        {
            public ControllerConnection2 owner;
            public IXLAVO.Integriti.DbObjects.Messages.MsgConnectRequest request;

            internal void ConnectNow()
            {
                // Runs when ActionScheduler calls it and forwards the request captured in
                // OnMessageReceived.
                this.owner.ConnectRequested(this.request);
            }
        }

        private sealed class PortMatchContext
        {
            public string portName;
            public Func<string, bool> matchDelegate;

            internal bool MatchesName(string name)
            {
                // The match ignores case, so "com3" matches "COM3".
                return string.Equals(name, this.portName, StringComparison.InvariantCultureIgnoreCase);
            }
        }
    }
}
