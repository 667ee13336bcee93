/*
 * Runs one live controller connection over a transport. Incoming envelopes from the transport's
 * frame event are queued and decoded on a receive thread, and each decoded frame is dispatched to
 * the handler registered for its channel type. A send thread wakes on a signal, or after at most
 * one second, takes outgoing frames from the same handlers, packs them into one shared packet
 * builder up to a size limit and writes them to the transport. Panel info and the directory are
 * published under a lock and pulsed, so a caller waiting in TryLock can tell when the connection
 * is usable. The constructor builds everything but starts nothing: Start launches the threads and
 * notifies the handlers, and Stop tears down in a fixed order that ends with joining the threads
 * and disposing the settings.
 */
using IXLAVO.Integriti.WELLEVIO;
namespace Holders
{
    public sealed class ControllerConnection3
    {
        /// <summary>
        /// Size limit in bytes for one outgoing packet. SendLoop flushes the builder before adding
        /// a frame whose length plus the builder's current length would exceed it: with 1000 bytes
        /// pending and a 20-byte frame, 1020 &gt; 1016, so the pending packet is sent first.
        /// </summary>
        private const long MaxFrameSize = 1016L;

        // Fields
        private object startStopLock;

        /// <summary>
        /// Guards Directory and PanelInfo. UpdateDirectory and SavePanelInfo call PulseAll on it
        /// after each change, so a thread waiting on this monitor in TryLock can re-check IsOnline.
        /// </summary>
        private object panelInfoLock;

        /// <summary>
        /// Volatile because both worker threads poll it in their loop conditions while Stop and the
        /// loops' exception handlers set it from other threads. Once it is true, Start returns
        /// without doing anything.
        /// </summary>
        private volatile bool terminated;

        /// <summary>
        /// Stays null until UpdateDirectory runs, and IsOnline is false while it is null.
        /// </summary>
        private StructRegistry directory;

        private ChannelBase wellevioTransport;

        /// <summary>
        /// Filled by OnFrameReceived on the transport's event thread and drained by ReceiveLoop.
        /// Stop disposes it.
        /// </summary>
        private IXLAVO.Util.MessageQueue<SkytunnelEnvelope> receiveQueue;

        /// <summary>
        /// Also serves as the crypto provider (cast to IPanelCrypto) for the outgoing PacketBuilder
        /// and for every PacketDecoder. It supplies the per-channel sequence starts and the path
        /// type, and it is disposed at the end of Stop.
        /// </summary>
        private ControllerSettings settings;

        /// <summary>
        /// Used by the send thread through SendLoop and FlushOutgoing. Blocks accumulate here until
        /// a flush writes them as one envelope and resets the builder.
        /// </summary>
        private PacketBuilder outgoingPacket;

        private System.Threading.Thread receiveThread;

        private System.Threading.Thread sendThread;

        /// <summary>
        /// The six handlers created in CreateHandlers are also held in channelHandlers. These
        /// fields keep typed references so that operator requests can call them directly.
        /// </summary>
        private AccessRequestHandler accessRequestHandler;

        private ControllerChannel2 operationChannel;

        private ControllerChannel controllerChannel;

        private ControllerChannel3 licenseChannel;

        private ControllerStatusPoller statusPoller;

        private ReviewSyncChannel reviewSyncChannel;

        /// <summary>
        /// Not registered in channelHandlers. It never sees received frames and gets no OnConnected
        /// or Shutdown call, so Stop stops it explicitly.
        /// </summary>
        private ControllerSync controllerSync;

        private FileTransferHandler fileTransferHandler;

        /// <summary>
        /// Null unless the constructor's registry and licence check passes, which is why each use
        /// checks for null.
        /// </summary>
        private FileLogWriter fileLogWriter;

        /// <summary>
        /// Auto-reset, so one Set releases a single WaitOne in SendLoop. WakeSender and Stop set
        /// it.
        /// </summary>
        private System.Threading.AutoResetEvent sendSignal;

        /// <summary>
        /// Set at the start of Stop, so later calls return at once. Stop can be reached from the
        /// transport error handler, from either worker loop, from the heartbeat timeout or from an
        /// operator Disconnect.
        /// </summary>
        private bool isStopped;

        /// <summary>
        /// Computed once in the constructor and passed to every review sync call.
        /// </summary>
        private bool canSyncReviews;

        private IXLAVO.Integriti.DbObjects.Controller controllerRecord;

        private PanelInfoCommand panelInfo;

        private ConnectionRequest connectionRequest;

        /// <summary>
        /// Keyed by channel type. ReceiveLoop drops frames whose channel has no entry, and SendLoop
        /// polls every entry for outgoing frames.
        /// </summary>
        private System.Collections.Generic.Dictionary<IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CHANNEL_TYPES_T, ChannelHandlerBase> channelHandlers;

        /// <summary>
        /// Read from the communication path in the first received packet's header.
        /// CurrentConnectionType, by contrast, reads the live transport's path type on each access.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes configuredConnectionType;

        /// <summary>
        /// Zero means no sample has been taken yet (see UpdateLatency).
        /// </summary>
        private System.TimeSpan latency;

        /// <summary>
        /// Starts at MinValue, so the first due refresh in ReceiveLoop also gives a full online
        /// report.
        /// </summary>
        private System.DateTime nextStateReport;

        /// <summary>
        /// Starts at MinValue, so the first decoded envelope triggers a state refresh.
        /// </summary>
        private System.DateTimeOffset nextStateRefresh;

        /// <summary>
        /// The delegate instance is stored so that Stop can unsubscribe exactly the delegate that
        /// was added.
        /// </summary>
        private System.EventHandler<ConnectionLostEventArgs> transportErrorHandler;

        private System.EventHandler<PacketReceivedEventArgs> transportFrameHandler;

        // Constructors
        public ControllerConnection3(IXLAVO.Integriti.DbObjects.Controller controller, ControllerSettings settings,
            ChannelBase transport, System.Collections.Generic.List<ReceivedPacket> receivedPackets)
        {
            this.startStopLock = new System.Object();
            this.panelInfoLock = new System.Object();
            this.receiveQueue = new IXLAVO.Util.MessageQueue<SkytunnelEnvelope>();
            this.sendSignal = new System.Threading.AutoResetEvent(false);
            this.channelHandlers = new System.Collections.Generic.Dictionary<IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CHANNEL_TYPES_T, ChannelHandlerBase>();
            this.latency = System.TimeSpan.Zero;
            this.nextStateReport = System.DateTime.MinValue;
            this.nextStateRefresh = System.DateTimeOffset.MinValue;
            this.Controller = controller;
            this.settings = settings;
            this.WellevioTransport = transport;
            // The configured type comes from the first received packet and the connection request
            // from the last, so receivedPackets must hold at least one entry. With a single entry,
            // both come from the same packet.
            EnumMapper.TryConvertEnum<IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes>(receivedPackets[0].EncryptedHeader.CommunicationPath, out this.configuredConnectionType);
            // Loads the stored state so Controller.State is set before Start replaces it with the
            // online state.
            this.Controller.State = ControllerStateHelper.GetState(this.Controller.ID);
            this.transportErrorHandler = new System.EventHandler<ConnectionLostEventArgs>(this.OnTransportError);
            // Subscribing here means frames can arrive before Start. They wait in receiveQueue
            // until ReceiveLoop begins draining.
            this.WellevioTransport.ErrorRaised += this.transportErrorHandler;
            this.transportFrameHandler = new System.EventHandler<PacketReceivedEventArgs>(this.OnFrameReceived);
            this.WellevioTransport.FrameReceived += this.transportFrameHandler;
            this.outgoingPacket = new PacketBuilder(transport.PathType, (IPanelCrypto)this.settings);
            ReceivedPacket lastPacket = receivedPackets[receivedPackets.Count - 1];
            // The first channel packet of the last received packet is parsed as the connection
            // request. The explicit cast throws InvalidCastException if Create returns some other
            // message type.
            this.ConnectionRequest = (ConnectionRequest)(object)ProtocolMessage.Create(lastPacket.ChannelPackets[0], null);
            // All three conditions must hold: for example, AutoReviewSync and SupportsReviewSync
            // both true over a SerialReceiver still give false.
            this.canSyncReviews = this.Controller.AutoReviewSync & this.settings.SupportsReviewSync & !(transport is SerialReceiver);
            // Must run before the threads can start, because both loops iterate channelHandlers.
            // It also relies on settings, which is assigned above.
            this.CreateHandlers();
            // Background threads, so they do not keep the process alive. Their names combine a
            // resource string with the controller ID.
            this.receiveThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.ReceiveLoop));
            this.receiveThread.IsBackground = true;
            this.receiveThread.Name = StringResources.GetString(20875) + controller.ID.ToString();
            this.sendThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.SendLoop));
            this.sendThread.IsBackground = true;
            this.sendThread.Name = StringResources.GetString(20894) + controller.ID.ToString();
            // Frame logging to file starts only when the per-serial-number registry value is
            // exactly 1 and the protocol-log feature is licensed; otherwise fileLogWriter
            // stays null and every later use checks for null.
            if (1 == (int)Singletons.RegistryPaths.GetValue(Microsoft.Win32.Registry.LocalMachine, Singletons.RegistryPaths.SettingsKey, StringResources.GetString(20915) + this.Controller.SerialNumber, (object)0) &&
               Singletons.LicenseManager2.Instance.HasFeature(IXLAVO.Integriti.Common.Licensing.FeatureType.EnableWELLEVIOProtocolLog))
            {
                this.fileLogWriter = new FileLogWriter(this, receivedPackets);
            }
        }

        // Properties
        public ChannelBase WellevioTransport
        {
            get
            {
                return this.wellevioTransport;
            }
            private set
            {
                this.wellevioTransport = value;
            }
        }

        internal System.TimeSpan Latency
        {
            get
            {
                return this.latency;
            }
            private set
            {
                this.latency = value;
            }
        }

        /// <summary>
        /// Keeps the smallest plausible one-way delay: half the round trip, ignored if negative or
        /// above two seconds. For example, a 300 ms round trip gives 150 ms, which replaces a
        /// stored 200 ms; a later 500 ms round trip gives 250 ms and is not kept. A zero stored
        /// value counts as no sample, so the first valid sample is taken whatever its size.
        /// </summary>
        internal void UpdateLatency(System.TimeSpan roundTrip)
        {
            System.TimeSpan oneWay = System.TimeSpan.FromSeconds(roundTrip.TotalSeconds / 2d);
            if (oneWay < System.TimeSpan.Zero || oneWay > System.TimeSpan.FromSeconds(2d))
            {
                return;
            }
            if (this.Latency == System.TimeSpan.Zero || this.Latency > oneWay)
            {
                this.Latency = oneWay;
            }
        }

        public string Name
        {
            get
            {
                return this.WellevioTransport.ComponentName;
            }
        }

        public IXLAVO.Integriti.DbObjects.Controller Controller
        {
            get
            {
                return this.controllerRecord;
            }
            private set
            {
                this.controllerRecord = value;
            }
        }

        public PanelInfoCommand PanelInfo
        {
            get
            {
                return this.panelInfo;
            }
            private set
            {
                this.panelInfo = value;
            }
        }

        public StructRegistry Directory
        {
            get
            {
                return this.directory;
            }
            private set
            {
                this.directory = value;
            }
        }

        public ConnectionRequest ConnectionRequest
        {
            get
            {
                return this.connectionRequest;
            }
            private set
            {
                this.connectionRequest = value;
            }
        }

        /// <summary>
        /// Recomputed on each read from the transport's current path type, so it can differ from
        /// ConfiguredConnectionType.
        /// </summary>
        public IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes CurrentConnectionType
        {
            get
            {
                IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes result = new IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes();
                EnumMapper.TryConvertEnum<IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes>(this.WellevioTransport.PathType, out result);
                return result;
            }
        }

        public IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes ConfiguredConnectionType
        {
            get
            {
                return this.configuredConnectionType;
            }
        }

        /// <summary>
        /// Gives just the type name when current and configured match. Otherwise it formats both
        /// with a resource string, current first and configured second.
        /// </summary>
        public string ConnectionDescription
        {
            get
            {
                if (this.ConfiguredConnectionType == this.CurrentConnectionType)
                {
                    return this.CurrentConnectionType.ToString();
                }
                return string.Format(StringResources.GetString(19386), this.CurrentConnectionType.ToString(), this.ConfiguredConnectionType.ToString());
            }
        }

        /// <summary>
        /// Raised by Stop with null event args, after the controller has been marked disconnected.
        /// </summary>
        public event System.EventHandler<ConnectionLostEventArgs> StatusChanged;

        public bool IsStopped
        {
            get
            {
                return this.isStopped;
            }
        }

        public event System.EventHandler<LoadBalancerStatusMessage> MessageReceived;

        /// <summary>
        /// controllerSync and fileTransferHandler take controllerChannel and licenseChannel, so
        /// they are built after those handlers exist. Calling this twice would throw on the
        /// duplicate dictionary keys.
        /// </summary>
        private void CreateHandlers()
        {
            this.RegisterHandler(this.accessRequestHandler = new AccessRequestHandler(this));
            this.RegisterHandler(this.operationChannel = new ControllerChannel2(this));
            this.RegisterHandler(this.controllerChannel = new ControllerChannel(this));
            this.RegisterHandler(this.licenseChannel = new ControllerChannel3(this));
            this.RegisterHandler(this.reviewSyncChannel = new ReviewSyncChannel(this));
            this.RegisterHandler(this.statusPoller = new ControllerStatusPoller(this));
            this.controllerSync = new ControllerSync(this, ControllerCoordinator.Instance.DataGenerator, this.controllerChannel, this.licenseChannel, this.settings.SyncOptions);
            this.fileTransferHandler = new FileTransferHandler(this, this.licenseChannel);
        }

        /// <summary>
        /// Seeds each handler's sequence from the settings for its channel type before registering
        /// it. Dictionary.Add throws ArgumentException if two handlers report the same ChannelType.
        /// </summary>
        private void RegisterHandler(ChannelHandlerBase handler)
        {
            IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CHANNEL_TYPES_T channelType = handler.ChannelType;
            uint sequence = this.settings.GetSequenceStart(channelType);
            handler.CheckSequence(sequence);
            this.channelHandlers.Add(channelType, handler);
        }

        /// <summary>
        /// A null controller, name or description becomes an empty string; the transport's text
        /// goes in the third slot.
        /// </summary>
        public override System.String ToString()
        {
            string format = StringResources.GetString(19403);
            IXLAVO.Integriti.DbObjects.Controller current = this.Controller;
            string name = (current != null ? current.Name : null) ?? "";
            IXLAVO.Integriti.DbObjects.Controller described = this.Controller;
            string description = (described != null ? described.Description : null) ?? "";
            return string.Format(format, name, description, this.WellevioTransport.ToString());
        }

        /// <summary>
        /// Holds startStopLock so it cannot interleave with the locked part of Stop, and returns
        /// without effect if that teardown has already set terminated. It publishes an online
        /// state, clears any offline warning, starts both threads and the optional frame log, calls
        /// OnConnected on each handler and registers with CacheCleaner. Thread.Start throws if a
        /// thread was already started, so a second Start on a live connection fails.
        /// </summary>
        public void Start()
        {
            lock (this.startStopLock)
            {
                if (this.terminated)
                {
                    return;
                }
                // Each state wraps the next one as its inner value: timestamp, connected-since,
                // transport name, connection type, server machine ID and finally Online status.
                ControllerStateHelper.ControllerStateBase state = new ControllerStateHelper.TimestampState(System.DateTime.UtcNow,
                    new ControllerStateHelper.ConnectedSinceState(System.DateTime.UtcNow,
                    new ControllerStateHelper.TransportState(this.WellevioTransport.ComponentName,
                    new ControllerStateHelper.ConnectionTypeState(EnumMapper.ConvertEnumStrict<IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes>(this.settings.PathType),
                    new ControllerStateHelper.ServerState(Singletons.MachineSettings.MachineId.ToString(),
                    new ControllerStateHelper.ConnectStatusState(IXLAVO.Integriti.DbObjects.ControllerStateBase.ConnectStatus.Online, null))))));
                // On serial paths a serial-port state showing the transport's display name wraps
                // the whole chain as the outermost layer.
                if (this.settings.PathType == IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_PATH_TYPES_T.Serial)
                {
                    state = new ControllerStateHelper.SerialPortState(this.WellevioTransport.DisplayName, state);
                }
                this.Controller.State = ControllerStateHelper.CreateState(this.Controller.ID, this.Controller.SerialNumber, state, false, false);
                Singletons.WarningCache.Instance.ClearWarnings(new IXLAVO.Integriti.DbObjects.HardwareWarning(this.Controller, IXLAVO.Integriti.DbObjects.WarningType.ControllerOffline, IXLAVO.Integriti.DbObjects.ErrorType.None));
                PollingService.EnsureStarted();
                this.receiveThread.Start();
                this.sendThread.Start();
                if (this.fileLogWriter != null)
                {
                    this.fileLogWriter.Start();
                }
                foreach (ChannelHandlerBase handler in this.channelHandlers.Values)
                {
                    handler.OnConnected();
                }
                CacheCleaner.Register(this);
            }
        }

        /// <summary>
        /// Order matters. The transport is stopped and unsubscribed first, so nothing new reaches
        /// receiveQueue. Sync is then stopped, the controller is marked offline, StatusChanged is
        /// raised and the log writer is stopped, all outside the lock. Handler shutdown, the
        /// termination flag, thread joins and settings disposal follow under startStopLock.
        /// </summary>
        public void Stop()
        {
            if (this.isStopped)
            {
                return;
            }
            this.isStopped = true;
            this.WellevioTransport.Stop(this.Controller.SerialNumber);
            this.WellevioTransport.ErrorRaised -= this.transportErrorHandler;
            this.WellevioTransport.FrameReceived -= this.transportFrameHandler;
            this.controllerSync.Stop();
            this.MarkDisconnected();
            this.StatusChanged(this, null);
            if (this.fileLogWriter != null)
            {
                this.fileLogWriter.Stop();
            }
            lock (this.startStopLock)
            {
                CacheCleaner.Unregister(this);
                foreach (ChannelHandlerBase handler in this.channelHandlers.Values)
                {
                    handler.Shutdown();
                }
                // Set before the queue is disposed and the signal is raised, so both loops find it
                // true at their next check and exit.
                this.terminated = true;
                this.receiveQueue.Dispose();
                // Wakes SendLoop from its wait of up to one second, so joining it does not wait
                // for the timeout.
                this.sendSignal.Set();
                // If Stop runs before Start, the receive thread is still Unstarted, and
                // Thread.Join would throw ThreadStateException, so joining is skipped.
                if ((this.receiveThread.ThreadState & System.Threading.ThreadState.Unstarted) == 0)
                {
                    this.JoinThreads();
                }
                // Disposed last, after the joins, because the worker threads use these settings
                // for decoding and encoding.
                this.settings.Dispose();
            }
        }

        /// <summary>
        /// Skips the expiry request when the controller has IgnoreReject set. Card info and a
        /// status request are sent in either case.
        /// </summary>
        public void RefreshState()
        {
            if (!this.Controller.IgnoreReject)
            {
                this.accessRequestHandler.SendExpiryRequest();
            }
            this.accessRequestHandler.SendCardInfo();
            this.controllerChannel.RequestStatus();
        }

        /// <summary>
        /// True only once UpdateDirectory and SavePanelInfo have both published non-null values. It
        /// reads them under panelInfoLock.
        /// </summary>
        public bool IsOnline
        {
            get
            {
                lock (this.panelInfoLock)
                {
                    return null != this.Directory && null != this.PanelInfo;
                }
            }
        }

        /// <summary>
        /// The condition passed to MonitorHelper.WaitFor succeeds once IsOnline is true, and then
        /// updates module names before returning true. The PulseAll calls in UpdateDirectory and
        /// SavePanelInfo are what wake waiters on panelInfoLock so they can re-check.
        /// </summary>
        public bool TryLock(System.Int32 timeout)
        {
            return MonitorHelper.WaitFor(this.panelInfoLock, timeout, () => {
                if (this.IsOnline)
                {
                    this.RefreshPanelNames();
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// Needs Directory and PanelInfo both non-null. TryLock calls it only after IsOnline has
        /// confirmed that.
        /// </summary>
        internal void RefreshPanelNames()
        {
            this.Directory.UpdateModules(this.PanelInfo.NumberOfModulesConnected);
        }

        internal void UpdateDirectory(StructRegistry newDirectory)
        {
            // Logged before taking the lock, so writing the log does not block readers of
            // IsOnline.
            DirectoryLog.LogDirectory(this.Controller.ID, newDirectory);
            lock (this.panelInfoLock)
            {
                this.Directory = newDirectory;
                System.Threading.Monitor.PulseAll(this.panelInfoLock);
            }
        }

        /// <summary>
        /// Saves the firmware version to the stored controller record and copies it onto the
        /// in-memory Controller, then records the module count and hardware version as state. It
        /// raises a ConfigurationMismatch warning when the panel's language differs from the
        /// terminal code page. PanelInfo is published last, so IsOnline turns true only after the
        /// database work is done.
        /// </summary>
        internal void SavePanelInfo(PanelInfoCommand info)
        {
            IXLAVO.Util.DeadlockVictimAvenger.SaveVictim(StringResources.GetString(19432), () => {
                using (IXLAVO.ORM.ISession session = ControllerCoordinator.Instance.CreateOrmSession())
                {
                    IXLAVO.Integriti.DbObjects.Controller stored = session.GetObject<IXLAVO.Integriti.DbObjects.Controller>(this.Controller.ID);
                    stored.FirmwareVersionFormatted = info.PanelVersionNumber.ToString();
                    stored.FirmwareVersionStream = (uint)info.PanelVersionNumber.Build;
                    this.Controller.FirmwareVersionFormatted = stored.FirmwareVersionFormatted;
                    this.Controller.FirmwareVersionStream = stored.FirmwareVersionStream;
                    session.Save(stored);
                    ControllerStateHelper.CreateState(this.Controller.ID, this.Controller.SerialNumber,
                        new ControllerStateHelper.ModulesState(info.NumberOfModulesConnected, new ControllerStateHelper.FirmwareState(info.HardwareVersion, null)), false, false);
                }
            }, 5);
            // Compares the panel's reported language with the server's terminal ISO-8859 code
            // page. On a mismatch, an event names the panel value and the server encoding.
            if (info.Language != IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.GetCurrentTerminalISO8859CodePage())
            {
                string message = string.Format(StringResources.GetString(19459), new object[] { info.Language, info.Language, IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.GetCurrentTerminalEncoder().EncodingName });
                ControllerCoordinator.Instance.GenerateControllerEvent(IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.ConfigurationMismatch, IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Warning, System.DateTimeOffset.UtcNow, message);
            }
            System.Text.Encoding encoding = IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.GetCurrentTerminalEncoder();
            if (encoding != null)
            {
                Logger.Write(IXLAVO.Logging.LogLevel.Info, StringResources.GetString(19747), encoding.EncodingName, encoding.CodePage, encoding.WebName);
            }
            // Publishing under the lock and pulsing lets TryLock waiters see the new value.
            lock (this.panelInfoLock)
            {
                this.PanelInfo = info;
                System.Threading.Monitor.PulseAll(this.panelInfoLock);
            }
        }

        /// <summary>
        /// Resets unlocked doors and areas, then asks for a state reset and fresh panel info. It
        /// pings the controller channel and finally switches the status poller through ClearPages.
        /// </summary>
        internal void ClearControllerState()
        {
            this.operationChannel.ResetUnlockedDoorsAndAreas();
            this.operationChannel.HandleUserOperation(IXLAVO.Integriti.DbObjects.Messages.ControllerOperationMessage.Operation.ResetState, null);
            this.operationChannel.HandleUserOperation(IXLAVO.Integriti.DbObjects.Messages.ControllerOperationMessage.Operation.RequestPanelInfo, null);
            this.controllerChannel.SendPing();
            this.ClearPages();
        }

        /// <summary>
        /// Allows a full state report at most once every 60 seconds and moves the deadline as a
        /// side effect. A call at 10:00:00 returns true and sets 10:01:00; calls before then return
        /// false.
        /// </summary>
        private bool ShouldReportState()
        {
            if (System.DateTime.UtcNow < this.nextStateReport)
            {
                return false;
            }
            this.nextStateReport = System.DateTime.UtcNow + System.TimeSpan.FromSeconds(60d);
            return true;
        }

        /// <summary>
        /// True when the first frame is an HW_INFO_GET_REQ, or when the refresh deadline has
        /// passed. An empty list leaves only the time check.
        /// </summary>
        private bool IsStateRefreshDue(System.Collections.Generic.List<Frame> packets)
        {
            if (0 != packets.Count)
            {
                if (packets[0].Header.Command == IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.HW_INFO_GET_REQ)
                {
                    return true;
                }
            }
            return System.DateTimeOffset.UtcNow > this.nextStateRefresh;
        }

        /// <summary>
        /// Each pass waits for one envelope up to the heartbeat timeout, decodes it, refreshes the
        /// connection state when due, copies it to the frame log and dispatches its frames to the
        /// channel handlers. A timeout with no envelope, a decode failure or any exception stops
        /// the connection.
        /// </summary>
        private void ReceiveLoop()
        {
            // Read once when the thread starts, so a later change to HeartbeatTimeoutMSecs does
            // not affect this connection.
            int timeout = this.Controller.HeartbeatTimeoutMSecs;
            SkytunnelEnvelope frame = default(SkytunnelEnvelope);
            while (!this.terminated)
            {
                try
                {
                    if (!this.receiveQueue.TryDequeue(out frame, timeout))
                    {
                        if (this.terminated)
                        {
                            break;
                        }
                        Logger.Write(IXLAVO.Logging.LogLevel.Warning, StringResources.GetString(19858), this.Controller.Name);
                        this.Stop();
                        // Stop has set terminated on its full path, so the loop condition ends the
                        // thread.
                        continue;
                    }
                    // A new decoder is made for each envelope, so no decode state carries over
                    // between envelopes.
                    PacketDecoder reader = new PacketDecoder("", (IPanelCrypto)this.settings);
                    if (!reader.TryDecodeResponse(frame))
                    {
                        try
                        {
                            string baseDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
                            // Extra diagnostic logging happens only when the base directory
                            // contains one of two resource strings. Any error while checking is
                            // swallowed so the FormatException below is still thrown and handled
                            // by the outer catch.
                            if (baseDirectory.ToLowerInvariant().Contains(StringResources.GetString(20118)) || baseDirectory.ToLowerInvariant().Contains(StringResources.GetString(20133)))
                            {
                                Logger.Write(IXLAVO.Logging.LogLevel.Info, StringResources.GetString(20154), baseDirectory, reader.ErrorMessage);
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                        throw new System.FormatException();
                    }
                    if (this.IsStateRefreshDue(reader.ObjectsInDataStore))
                    {
                        // For example, a refresh at 10:00:00 sets the next one for 10:00:11.
                        // Envelopes before then change no state unless they start with
                        // HW_INFO_GET_REQ.
                        this.nextStateRefresh = System.DateTimeOffset.UtcNow.AddSeconds(11d);
                        // A full online report, which also clears the offline warning, happens at
                        // most once a minute. Other due refreshes only update the timestamp.
                        if (this.ShouldReportState())
                        {
                            ControllerStateHelper.CreateState(this.Controller.ID, this.Controller.SerialNumber,
                                new ControllerStateHelper.TimestampState(System.DateTime.UtcNow,
                                new ControllerStateHelper.ConnectStatusState(IXLAVO.Integriti.DbObjects.ControllerStateBase.ConnectStatus.Online, null)), true, true);
                            Singletons.WarningCache.Instance.ClearWarnings(new IXLAVO.Integriti.DbObjects.HardwareWarning(this.Controller, IXLAVO.Integriti.DbObjects.WarningType.ControllerOffline, IXLAVO.Integriti.DbObjects.ErrorType.None));
                        }
                        else
                        {
                            ControllerStateHelper.CreateState(this.Controller.ID, this.Controller.SerialNumber,
                                new ControllerStateHelper.TimestampState(System.DateTime.UtcNow, null), false, false);
                        }
                    }
                    if (this.fileLogWriter != null)
                    {
                        this.fileLogWriter.ErrorQueue.Enqueue(new ReceivedPacket(frame, reader));
                    }
                    // Frames on unregistered channels are dropped. A handler gets HandleMessage
                    // only when its TryProcess parses the frame.
                    foreach (Frame packet in reader.ObjectsInDataStore)
                    {
                        ChannelHandlerBase handler;
                        if (this.channelHandlers.TryGetValue(packet.Header.Channel, out handler))
                        {
                            ProtocolMessage message;
                            if (handler.TryProcess(packet, out message))
                            {
                                handler.HandleMessage(message);
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Write(IXLAVO.Logging.LogLevel.Error, ex, StringResources.GetString(20207), this.Controller.Name);
                    this.Stop();
                    // Stop returns at once if it already ran on another thread, and it may not
                    // have set terminated yet, so the flag is set here to make sure this loop
                    // exits.
                    this.terminated = true;
                }
            }
        }

        internal System.Int32 GetChannelCount()
        {
            // Returns the controller channel's pending count.
            return this.controllerChannel.GetPendingCount();
        }

        /// <summary>
        /// Lets SendLoop drain outgoing frames now rather than after its one-second timeout.
        /// </summary>
        internal void WakeSender()
        {
            this.sendSignal.Set();
        }

        /// <summary>
        /// Each outer pass waits for the signal or the one-second timeout, then drains. Inside,
        /// every handler gets one chance per round to give one frame, and rounds repeat while any
        /// handler gave one. Frames are packed into the shared builder and flushed when full,
        /// around each MCU_PUMP, and once more after the drain.
        /// </summary>
        private void SendLoop()
        {
            while (!this.terminated)
            {
                // The loop returns here only when the wait timed out and terminated is set.
                // Otherwise it falls through to drain, so a timeout still gives a send pass about
                // once a second.
                if (!this.sendSignal.WaitOne(1000) && this.terminated)
                {
                    return;
                }
                try
                {
                    System.Boolean sentAny;
                    do
                    {
                        sentAny = false;
                        foreach (ChannelHandlerBase handler in this.channelHandlers.Values)
                        {
                            Frame packet;
                            if (handler.TryReceive(out packet))
                            {
                                sentAny = true;
                                System.Boolean isPump = packet.Header.Command == IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.MCU_PUMP;
                                // Flush first when the frame would overflow the packet, or when it
                                // is a pump. For example, 900 bytes pending plus a 200-byte frame
                                // is 1100 > 1016, so the 900 bytes are sent before the frame is
                                // added.
                                if (packet.Length + this.outgoingPacket.PacketLength > MaxFrameSize | isPump)
                                {
                                    this.FlushOutgoing();
                                }
                                this.outgoingPacket.TryAddBlock(packet);
                                // Flushing again right after adding the pump sends it as a packet
                                // on its own.
                                if (isPump)
                                {
                                    this.FlushOutgoing();
                                }
                                handler.Forward(packet);
                            }
                        }
                    }
                    while (!this.terminated & sentAny);
                    // Sends the last partial packet left after the handlers have nothing more to
                    // give.
                    this.FlushOutgoing();
                }
                catch (System.Exception ex)
                {
                    Logger.Write(IXLAVO.Logging.LogLevel.Info, ex, StringResources.GetString(20286), this.Controller.Name, this.Controller.SerialNumber);
                    this.Stop();
                    // Set for the same reason as in ReceiveLoop: Stop may have returned early
                    // because it already ran elsewhere.
                    this.terminated = true;
                }
            }
        }

        /// <summary>
        /// Does nothing when no blocks are pending. Otherwise it writes one envelope addressed to
        /// this controller's serial number, queues a copy for the frame log while the builder still
        /// holds it, and then resets the builder for the next packet.
        /// </summary>
        private void FlushOutgoing()
        {
            if (!this.outgoingPacket.HasBlocks())
            {
                return;
            }
            SkytunnelEnvelope frame = this.outgoingPacket.GetEnvelope();
            this.WellevioTransport.WriteFrame(frame, this.Controller.SerialNumber);
            if (this.fileLogWriter != null)
            {
                this.fileLogWriter.LogQueue.Enqueue(new ReceivedPacket(System.DateTime.Now, frame, this.outgoingPacket));
            }
            this.outgoingPacket.ResetDefaults();
        }

        internal System.Int32 GetPendingCount()
        {
            // Returns the access request handler's result from sending a status request.
            return this.accessRequestHandler.SendStatusRequest();
        }

        private void OnTransportError(System.Object sender, ConnectionLostEventArgs e)
        {
            // Runs on whichever thread the transport raises its error from.
            this.Stop();
        }

        /// <summary>
        /// Returns early when no state exists or the controller is already offline, so repeated
        /// calls add no duplicate warnings or database writes. It then marks the controller offline
        /// in state and raises or clears the offline warning depending on ConnectionMode. Finally
        /// it sets the controller's module record offline in a serializable transaction. Any
        /// exception is logged and swallowed so that Stop continues.
        /// </summary>
        private void MarkDisconnected()
        {
            try
            {
                IXLAVO.Integriti.DbObjects.Controllers.ControllerState state = ControllerStateHelper.GetState(this.Controller.ID);
                if (null == state || state.ConnectionStatus == IXLAVO.Integriti.DbObjects.ControllerStateBase.ConnectStatus.Offline)
                {
                    return;
                }
                ControllerStateHelper.CreateState(this.Controller.ID, this.Controller.SerialNumber,
                    new ControllerStateHelper.ConnectStatusState(IXLAVO.Integriti.DbObjects.ControllerStateBase.ConnectStatus.Offline, null), true, false);
                IXLAVO.Integriti.DbObjects.HardwareWarning warning;
                if (this.Controller.ConnectionMode == IXLAVO.Integriti.DbObjects.Controller.ConnectionModes.Unknown)
                {
                    Singletons.WarningCache manager = Singletons.WarningCache.Instance;
                    warning = new IXLAVO.Integriti.DbObjects.HardwareWarning(this.Controller, IXLAVO.Integriti.DbObjects.WarningType.ControllerOffline, IXLAVO.Integriti.DbObjects.ErrorType.None);
                    warning.Source = this.Controller.Name;
                    // state was read before the offline state was written, so the details show the
                    // status the controller had before disconnecting.
                    warning.Details = string.Format(StringResources.GetString(20440), new object[] { this.Controller, state.ConnectionStatus });
                    manager.AddOrUpdateWarning(warning);
                }
                else
                {
                    Singletons.WarningCache.Instance.ClearWarnings(new IXLAVO.Integriti.DbObjects.HardwareWarning(this.Controller, IXLAVO.Integriti.DbObjects.WarningType.ControllerOffline, IXLAVO.Integriti.DbObjects.ErrorType.None));
                }
                using (IXLAVO.ORM.ISession session = ControllerCoordinator.Instance.CreateOrmSession())
                {
                    using (IXLAVO.ORM.ITransaction transaction = session.BeginTransaction(System.Data.IsolationLevel.Serializable))
                    {
                        // The module update is bracketed by two resource-defined SQL commands, one
                        // run before the change and one after the commit.
                        SqlCommands.For(session).Execute(session, StringResources.GetString(20539));
                        // The controller's own module record, keyed by its ID, the Controller
                        // entity type and 1.
                        IXLAVO.Integriti.DbObjects.ModuleState module = session.GetObject<IXLAVO.Integriti.DbObjects.ModuleState>(IXLAVO.Integriti.DbObjects.NaturalKey.Create((ushort)this.Controller.ID, IXLAVO.Integriti.DbObjects.EntityType.Controller, 1u));
                        module.Online = false;
                        session.Save(module);
                        transaction.Commit();
                        SqlCommands.For(session).Execute(session, StringResources.GetString(20546));
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Write(IXLAVO.Logging.LogLevel.Warning, ex, StringResources.GetString(20559));
            }
        }

        private void JoinThreads()
        {
            // Stop can run on the receive or send thread itself, and a thread joining itself would
            // block forever, so the current thread is skipped.
            if (this.receiveThread.ManagedThreadId != System.Threading.Thread.CurrentThread.ManagedThreadId)
            {
                this.receiveThread.Join();
            }
            if (this.sendThread.ManagedThreadId != System.Threading.Thread.CurrentThread.ManagedThreadId)
            {
                this.sendThread.Join();
            }
        }

        private void OnFrameReceived(System.Object sender, PacketReceivedEventArgs e)
        {
            // A null serial number is accepted. Otherwise frames for other controllers sharing the
            // transport are ignored.
            if (e.SerialNumber != null)
            {
                if (e.SerialNumber != this.Controller.SerialNumber)
                {
                    return;
                }
            }
            // Only queues the envelope; decoding happens on the receive thread.
            this.receiveQueue.Enqueue(e.Packet);
        }

        internal void ProcessInvokeAction(IXLAVO.Integriti.DbObjects.Messages.InvokeActionMessage message)
        {
            this.operationChannel.HandleInvokeAction(message);
        }

        internal void ProcessVirtualCardRead(IXLAVO.Integriti.DbObjects.Messages.InvokeVirtualCardReadMessage message)
        {
            this.operationChannel.HandleVirtualCardRead(message);
        }

        /// <summary>
        /// Returns true only for a GlobalEntity whose non-zero PartitionOrControllerID differs from
        /// the controller's PartitionID. For example, 3 against partition 2 gives true, while 0,
        /// null or a non-global entity gives false. HandleOperation treats true as grounds to
        /// refuse the operation.
        /// </summary>
        public bool IsSameEntity(IXLAVO.Integriti.DbObjects.Entity entity)
        {
            if (null == entity)
            {
                return false;
            }
            IXLAVO.Integriti.DbObjects.GlobalEntity globalEntity = entity as IXLAVO.Integriti.DbObjects.GlobalEntity;
            if (null == globalEntity)
            {
                return false;
            }
            if (0 != globalEntity.PartitionOrControllerID)
            {
                if (globalEntity.PartitionOrControllerID != this.Controller.PartitionID)
                {
                    return true;
                }
            }
            return false;
        }

        public void HandleOperation(IXLAVO.Integriti.DbObjects.Messages.ControllerOperationMessage message)
        {
            // A refused operation is logged as a warning with the action, the target (or a
            // resource text when the target is null) and the controller name, and nothing is sent.
            if (this.IsSameEntity(message.Target))
            {
                IXLAVO.Logging.LogLevel level = IXLAVO.Logging.LogLevel.Warning;
                System.String format = StringResources.GetString(20650);
                System.Object[] args = new System.Object[3];
                args[0] = message.Action.ToString();
                IXLAVO.Integriti.DbObjects.User target = message.Target;
                System.String targetText = (target != null) ? target.ToString() : null;
                if (targetText == null)
                {
                    targetText = StringResources.GetString(20866);
                }
                args[1] = targetText;
                args[2] = this.Controller.Name;
                Logger.Write(level, format, args);
                return;
            }
            switch (message.Action)
            {
                case IXLAVO.Integriti.DbObjects.Messages.ControllerOperationMessage.Operation.Disconnect:
                {
                    // Stop joins the worker threads, so this call blocks until they end.
                    this.Stop();
                    break;
                }

                case IXLAVO.Integriti.DbObjects.Messages.ControllerOperationMessage.Operation.Reset:
                {
                    this.ResetController();
                    break;
                }

                case IXLAVO.Integriti.DbObjects.Messages.ControllerOperationMessage.Operation.Enable:
                {
                    this.EnableController();
                    break;
                }

                case IXLAVO.Integriti.DbObjects.Messages.ControllerOperationMessage.Operation.ClearAlarms:
                {
                    this.ClearAlarms();
                    break;
                }

                case IXLAVO.Integriti.DbObjects.Messages.ControllerOperationMessage.Operation.SendUser:
                {
                    this.operationChannel.SendUserCardUpdate(message.Target, false);
                    break;
                }

                case IXLAVO.Integriti.DbObjects.Messages.ControllerOperationMessage.Operation.RemoveUser:
                {
                    this.operationChannel.SendUserCardUpdate(message.Target, true);
                    break;
                }

                case IXLAVO.Integriti.DbObjects.Messages.ControllerOperationMessage.Operation.ForceSync:
                {
                    this.accessRequestHandler.SendExpiryRequest();
                    break;
                }

                // Virtual door, state, action and card-read operations go through
                // HandleControllerOperation with the whole message.
                case IXLAVO.Integriti.DbObjects.Messages.ControllerOperationMessage.Operation.VirtualDoorLock:
                case IXLAVO.Integriti.DbObjects.Messages.ControllerOperationMessage.Operation.VirtualDoorUnlock:
                case IXLAVO.Integriti.DbObjects.Messages.ControllerOperationMessage.Operation.VirtualStateOn:
                case IXLAVO.Integriti.DbObjects.Messages.ControllerOperationMessage.Operation.VirtualStateOff:
                case IXLAVO.Integriti.DbObjects.Messages.ControllerOperationMessage.Operation.InvokeAction:
                case IXLAVO.Integriti.DbObjects.Messages.ControllerOperationMessage.Operation.VirtualCardRead:
                {
                    this.operationChannel.HandleControllerOperation(message);
                    break;
                }

                // Any other action, including ones with no case here, goes to HandleUserOperation
                // with its target.
                default:
                {
                    this.operationChannel.HandleUserOperation(message.Action, message.Target);
                    break;
                }
            }
        }

        /// <summary>
        /// Resets the user, review and config sync progress states to zero, then stops and restarts
        /// the controller sync so that it starts again from scratch.
        /// </summary>
        private void EnableController()
        {
            ControllerStateHelper.CreateState(this.Controller.ID, this.Controller.SerialNumber,
                new ControllerStateHelper.UserSyncState(0L, new ControllerStateHelper.UserSyncProgressState(0L, true, null)), true, false);
            ControllerStateHelper.CreateState(this.Controller.ID, this.Controller.SerialNumber,
                new ControllerStateHelper.ReviewSyncState(0L, new ControllerStateHelper.ReviewSyncProgressState(0L, true, null)), true, false);
            ControllerStateHelper.CreateState(this.Controller.ID, this.Controller.SerialNumber,
                new ControllerStateHelper.ConfigSyncState(0L, new ControllerStateHelper.ConfigSyncProgressState(0L, true, null)), true, false);
            this.controllerSync.Stop();
            this.controllerSync.StartSync();
        }

        /// <summary>
        /// Zeroes the reset count state and prepares the sync for a restart before sending a
        /// remove-entry command with argument 0.
        /// </summary>
        private void ResetController()
        {
            ControllerStateHelper.CreateState(this.Controller.ID, this.Controller.SerialNumber,
                new ControllerStateHelper.ResetCountState(0u, null), true, false);
            this.controllerSync.PrepareRestart();
            this.controllerChannel.SendRemoveEntry(0u);
        }

        private void ClearAlarms()
        {
            // Prepares the sync for a restart, then sends a clear-alarms structure update with
            // argument 0.
            this.controllerSync.PrepareRestart();
            this.controllerChannel.SendFileUpdate(0u, IXLAVO.Integriti.IntegritiPlatformDefinitions.STRUCT_TYPE_T.STRUCT_WELLEVIO_CMD_CLEAR_ALARMS);
        }

        internal void ProcessFileIO(IXLAVO.Integriti.DbObjects.Messages.ControllerFileIOMessage message)
        {
            this.fileTransferHandler.HandleFileIO(message);
        }

        internal void ProcessFirmwareUpdate(IXLAVO.Integriti.DbObjects.Messages.FirmwareUpdateRequestMessage message)
        {
            this.fileTransferHandler.HandleFirmwareUpdateRequest(message);
        }

        internal void ProcessChallengeResponse(IXLAVO.Integriti.DbObjects.Messages.OperatorChallengeResponseMessage message)
        {
            this.accessRequestHandler.HandleChallengeResponse(message);
        }

        public void WriteLicense(IXLAVO.Integriti.DbObjects.Messages.WriteControllerLicenseMessage message)
        {
            this.licenseChannel.UpdateLicenseKey(message.ConnectUri, message.LicenseData);
        }

        /// <summary>
        /// Does nothing for a controller that must be claimed. Otherwise it switches the status
        /// poller via SetModeOne.
        /// </summary>
        public void ClearPages()
        {
            if (this.Controller.MustBeClaimed)
            {
                return;
            }
            this.statusPoller.SetModeOne();
        }

        public void RefreshCount()
        {
            this.controllerSync.StartSync();
        }

        /// <summary>
        /// With a full sync licence, the review sync starts from the oldest review whatever the
        /// controller's configured ReviewSyncMode.
        /// </summary>
        public void SyncReview()
        {
            if (LicenseService.Instance.IsFullSyncLicensed())
            {
                this.reviewSyncChannel.SyncReviews(IXLAVO.Integriti.DbObjects.Controller.ReviewSyncModes.Oldest, true, false, this.canSyncReviews);
                return;
            }
            this.reviewSyncChannel.SyncReviews(this.Controller.ReviewSyncMode, true, false, this.canSyncReviews);
        }

        /// <summary>
        /// Messages that carry channels manipulate the review pointer directly. Others run a review
        /// sync using the mode given in the message.
        /// </summary>
        public void ManipulateReviewPointer(IXLAVO.Integriti.DbObjects.Messages.ReviewPointerManipulationMessage message)
        {
            if (message.HasChannels)
            {
                this.reviewSyncChannel.SendPointerManipulation(message, this.canSyncReviews);
                return;
            }
            this.reviewSyncChannel.SyncReviews(message.ReviewMode, true, false, this.canSyncReviews);
        }

        internal void SetAddress(System.Net.IPAddress address)
        {
            this.accessRequestHandler.SendConnectCommand(address);
        }

        /// <summary>
        /// Raises MessageReceived with this connection as the sender.
        /// </summary>
        internal void RaiseMessageReceived(LoadBalancerStatusMessage args)
        {
            this.MessageReceived(this, args);
        }
    }
}
