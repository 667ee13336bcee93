/*
 * Runs a separate viewer process that receives CCTV IPC messages over a named pipe, hosts viewer
 * windows under parent window handles sent in the requests, and forwards device commands to the
 * viewer interfaces that plugins supply. Initialize creates the single ViewerServer, and Start
 * loads plugins, opens the IPC channel and broadcasts a request for license information. Each
 * incoming message is filtered by processor type, triggers a one-time parallel initialization of
 * plugins, and is passed to MessageReceived subscribers. It is then queued to the thread of a
 * hidden form, where a switch hands it to a handler. Handlers find the viewer by id in
 * m_viewerMap, test the stored device type against capability interfaces, and run the call on the
 * viewer form through Execute. Stop tears down the IPC channel, the viewers and the plugins, then
 * ends the message loop.
 */
namespace IXLAVO.Integriti.Integration.ViewerCommon
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Integration.Common;
    using Integration.Common.ViewerIPC;
    using Integration.Interface;
    using Logging;
    using ORM;
    using Util;
    using Message = ORM.Message;
    using InterfaceTypes = Integration.Interface.InterfaceTypes;

    /// <summary>
    /// As an ApplicationContext this object can drive a WinForms message loop, and the ExitThread
    /// call queued by Stop ends that loop.
    /// </summary>
    public class ViewerServer : ApplicationContext
    {
        /// <summary>
        /// Set once by Initialize and read through Instance. It stays null until Initialize has
        /// run.
        /// </summary>
        private static ViewerServer s_instance = null;
        /// <summary>
        /// IPC channel for the pipe name given to the constructor. Its MessageReceived event is
        /// hooked in the constructor and unhooked at the start of Stop.
        /// </summary>
        private IMessagingServices m_viewerIPC = null;
        /// <summary>
        /// Viewers keyed by id. Handlers read and change it on the message form's thread. Stop
        /// copies its values with ToList before iterating them.
        /// </summary>
        private Dictionary<int, ViewerInformation> m_viewerMap = new Dictionary<int, ViewerInformation>();
        /// <summary>
        /// Next viewer id. It is post-incremented, so the first viewer gets 0 and the next gets 1.
        /// Ids are not handed out again after a viewer is destroyed.
        /// </summary>
        private int m_idCounter = 0;
        /// <summary>
        /// Becomes true once the first plugin initialization pass has finished, so later messages
        /// skip that pass.
        /// </summary>
        private bool m_pluginsInitialized = false;
        /// <summary>
        /// Hidden form used only as a target for BeginInvoke. Its window handle ties queued work to
        /// the thread that created it.
        /// </summary>
        private Form m_messageForm = null;

        /// <summary>
        /// Hooks the IPC event and builds MessageSync over the same channel, but leaves the channel
        /// unstarted. Start must run before any message is received.
        /// </summary>
        public ViewerServer(string pipeName)
        {
            Log.Write(LogLevel.Verbose, "Integration Viewer process started");
            m_viewerIPC = new Common.ViewerIPC.ViewerIPCServices(pipeName, false);
            m_viewerIPC.MessageReceived += m_viewerIPC_MessageReceived;
            MessageSync = new SynchronousRequestManager(m_viewerIPC);
            m_messageForm = new Form();
            // Reading Handle forces the hidden form's window to be created on this thread.
            // BeginInvoke on a control that has no handle throws InvalidOperationException, so
            // without this read neither message dispatch nor the ExitThread call in Stop could be
            // queued.
            var form_handle = m_messageForm.Handle;
        }

        public static ViewerServer Instance => s_instance;

        /// <summary>
        /// A second call returns at once and creates no second server, whatever pipe name it
        /// passes.
        /// </summary>
        public static void Initialize(string pipeName)
        {
            if (s_instance != null)
            {
                return;
            }

            s_instance = new ViewerServer(pipeName);
            s_instance.Start();
        }

        /// <summary>
        /// Raised inside the IPC callback after plugins are initialized and after MessagingServices
        /// is set on the message. It fires before the request is queued to the form thread, and it
        /// is skipped for filtered and exit messages.
        /// </summary>
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public SynchronousRequestManager MessageSync { get; private set; }

        /// <summary>
        /// Stays null until a LicenseInfo message arrives. Each such message replaces the value
        /// with the FeatureBox deserialized from its XML.
        /// </summary>
        public FeatureBox LicenseInfo { get; set; }

        public Common.PluginManager PluginManager { get; set; }

        /// <summary>
        /// Plugins are loaded first, then the IPC channel is initialized and started, then the
        /// license request goes out. InitialiseIntegrations later waits up to 15000 if
        /// PluginManager does not yet report PluginsLoaded.
        /// </summary>
        internal void Start()
        {
            PluginManager = new Common.PluginManager();
            // Plugins are chosen to match this process's bitness: a 64-bit process passes x64, any
            // other passes x86.
            PluginManager.LoadPlugins(Environment.Is64BitProcess ? ProcessorType.x64 : ProcessorType.x86, false);

            m_viewerIPC.Initialize();
            m_viewerIPC.Start();

            // The license information comes back as a LicenseInfo message, and the message handler
            // stores it in LicenseInfo.
            BroadcastMessage(new RequestLicenseInfoIPCMessage());

            Log.Write(LogLevel.Verbose, "Integration Viewer process initialized");
        }

        public void BroadcastMessage(CCTVIPCMessage msg)
        {
            m_viewerIPC.BroadcastMessage(msg);
        }

        /// <summary>
        /// Started on a background thread when an ExitIPCMessage arrives. Each teardown step has
        /// its own try, so a failure in one step does not skip the steps after it.
        /// </summary>
        internal void Stop()
        {
            Log.Write(LogLevel.Verbose, "Integration Viewer process stop requested");

            try
            {
                try
                {
                    // The handler is unhooked before the channel stops, so no new request is
                    // dispatched to a viewer while the viewers are being destroyed.
                    m_viewerIPC.MessageReceived -= m_viewerIPC_MessageReceived;
                    m_viewerIPC.Stop();
                }
                catch
                {
                }

                // Each viewer is destroyed and then closed. Entries stay in m_viewerMap, and a
                // failure on one viewer does not stop the loop.
                foreach (var viewer in m_viewerMap.Values.ToList())
                {
                    try
                    {
                        viewer.ViewForm.Destroy();
                        viewer.ViewForm.Close();
                    }
                    catch
                    {
                    }
                }

                try
                {
                    // Plugins are shut down only after every viewer form has been handled.
                    PluginManager.Shutdown();
                }
                catch
                {
                }
            }
            finally
            {
                // ExitThread ends the ApplicationContext message loop even when a shutdown step
                // threw outside the inner catches. It runs on the loop's own thread, because Mono
                // ends a message loop only from that thread.
                m_messageForm.BeginInvoke(new MethodInvoker(ExitThread));
            }
        }

        /// <summary>
        /// A message is dropped unless it is a CCTVIPCMessage whose TargetProcessorType has the
        /// flag for this process's bitness. For example, a message targeting only x86 that arrives
        /// in a 64-bit process fails HasFlag(x64) and returns here.
        /// </summary>
        private void m_viewerIPC_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            var cctvMessage = e.Message as CCTVIPCMessage;
            if (cctvMessage == null || (!cctvMessage.TargetProcessorType.HasFlag(ProcessorType.x64) && Environment.Is64BitProcess) || (!cctvMessage.TargetProcessorType.HasFlag(ProcessorType.x86) && !Environment.Is64BitProcess))
            {
                return;
            }

            // Stop runs on a new background thread, so this callback returns at once, and that
            // thread does not keep the process alive. The exit message never reaches plugin
            // initialization, subscribers or the switch.
            if (cctvMessage is ExitIPCMessage)
            {
                var stopThread = new Thread(() => Stop()) { IsBackground = true };
                stopThread.Start();
                return;
            }

            // After storing the license, the message carries on through plugin initialization and
            // the event. The switch has no LicenseInfo case, so it falls to default there.
            if (cctvMessage.Type == CCTVIPCMessage.RequestType.LicenseInfo)
            {
                LicenseInfo = SerializeHelper.DeserializeItem<FeatureBox>(((LicenseInfoIPCMessage)cctvMessage).LicenseInfoXml);
            }

            // The first message that passes the filter blocks this callback until every plugin has
            // initialized or timed out.
            InitialiseIntegrations();

            // Subscribers receive the message with MessagingServices pointing at this server's
            // channel.
            e.Message.MessagingServices = m_viewerIPC;
            MessageReceived?.Invoke(sender, e);

            // Handlers run on the hidden form's thread, one at a time and in arrival order, so
            // viewer forms are created there and m_viewerMap changes there. This callback does not
            // wait for the handler to finish. Each case casts with as, so a message whose class
            // does not match its Type reaches the handler as null.
            m_messageForm.BeginInvoke(new MethodInvoker(() =>
            {
                switch (cctvMessage.Type)
                {
                    case CCTVIPCMessage.RequestType.CreateNewViewer:
                        {
                            CreateNewViewer(cctvMessage as CreateViewerIPCMessage);
                        }

                        break;
                    case CCTVIPCMessage.RequestType.InitializeViewer:
                        {
                            InitializeViewer(cctvMessage as InitializeViewerIPCMessage);
                        }

                        break;
                    case CCTVIPCMessage.RequestType.DestroyViewer:
                        {
                            DestroyViewer(cctvMessage as DestroyViewerIPCMessage);
                        }

                        break;
                    case CCTVIPCMessage.RequestType.GetDeviceCapabilities:
                        {
                            GetDeviceCapabilities(cctvMessage as GetDeviceCapabilitiesIPCMessage);
                        }

                        break;
                    case CCTVIPCMessage.RequestType.SendPlaybackCommand:
                        {
                            SendPlaybackCommand(cctvMessage as SendPlaybackIPCMessage);
                        }

                        break;
                    case CCTVIPCMessage.RequestType.GetPlaybackMode:
                        {
                            GetPlaybackMode(cctvMessage as GetPlaybackModeIPCMessage);
                        }

                        break;
                    case CCTVIPCMessage.RequestType.SendPtzCommand:
                        {
                            SendPtzCommand(cctvMessage as SendPtzCommandIPCMessage);
                        }

                        break;
                    case CCTVIPCMessage.RequestType.SendAudioCommand:
                        {
                            SendAudioCommand(cctvMessage as SendAudioCommandIPCMessage);
                        }

                        break;
                    case CCTVIPCMessage.RequestType.SendExportCommand:
                        {
                            SendExportCommand(cctvMessage as SendExportCommandIPCMessage);
                        }

                        break;
                    case CCTVIPCMessage.RequestType.GetCustomViewerCommands:
                        {
                            GetCustomViewerCommands(cctvMessage as GetCustomViewerCommandsIPCMessage);
                        }

                        break;
                    case CCTVIPCMessage.RequestType.InvokeCustomViewerCommand:
                        {
                            InvokeCustomViewerCommand(cctvMessage as InvokeCustomViewerCommandIPCMessage);
                        }

                        break;
                    case CCTVIPCMessage.RequestType.SetStreamingProfile:
                        {
                            SetStreamingProfiles(cctvMessage as SetStreamingProfileCommandIPCMessage);
                        }

                        break;
                    case CCTVIPCMessage.RequestType.GetChildDevices:
                        {
                            GetChildDevices(cctvMessage as GetChildDevicesIPCMessage);
                        }

                        break;
                    case CCTVIPCMessage.RequestType.GetScannerCapabilities:
                        {
                            GetScannerCapabilities(cctvMessage as GetScannerDeviceCapabilitiesIPCMessage);
                        }

                        break;
                    case CCTVIPCMessage.RequestType.GetIdScannerData:
                        {

                            GetIdScannerData(cctvMessage as GetIdScannerDataIPCMessage);
                        }

                        break;
                    // Request types with no case, LicenseInfo among them, are ignored here.
                    default:
                        {
                        }
                        break;
                }
            }));
        }

        /// <summary>
        /// The wait for plugin loading runs on every call, even after initialization is done. A
        /// timeout only logs a warning, and initialization goes ahead with the plugins that are
        /// present.
        /// </summary>
        private void InitialiseIntegrations()
        {
            if (!PluginManager.PluginsLoaded && !PluginManager.WaitUntilPluginsLoaded(15000))
            {
                Log.Write(LogLevel.WARN, "Unable to load all plugins: Some plugins may not initialize correctly");
            }

            if (m_pluginsInitialized)
            {
                return;
            }

            // Plugins initialize concurrently. Parallel.ForEach returns only when every body has
            // finished or timed out, so the flag is set only after all of them have been tried.
            Parallel.ForEach(PluginManager.GetPlugins(), plugin =>
            {
                using (var autoLog = new AutoLog(LogLevel.Verbose, "Initialized Plugin {0}", plugin.PluginName))
                {
                    autoLog.WarningIfLongerThanMS(10000);
                    try
                    {
                        // The token cancels after four minutes. Wait(token) then throws
                        // OperationCanceledException and the caller stops waiting. The task itself
                        // goes on running, because the token only stops a task that has not yet
                        // started and Initialize never observes it.
                        var cancellationSource = new CancellationTokenSource(TimeSpan.FromMinutes(4));
                        Task.Factory.StartNew(() =>
                        {
                            try
                            {
                                // Each plugin gets its own HostInterface. Exceptions are caught
                                // inside the task, so a plugin's failure is logged as a warning
                                // instead of surfacing from Wait.
                                plugin.Initialize(new HostInterface());
                            }
                            catch (Exception ex)
                            {
                                Log.WriteException(LogLevel.WARN, ex, "Exception occurred initializing Plugin {0}", plugin.PluginName);
                                autoLog.SetMessage("Exception occurred initializing Plugin {0}", plugin.PluginName);
                            }
                        }, cancellationSource.Token).Wait(cancellationSource.Token);
                    }
                    catch (OperationCanceledException)
                    {
                        Log.Write(LogLevel.ERROR, "Initialising {0} timed out", plugin.PluginName);
                        autoLog.SetMessage("Initialising {0} timed out", plugin.PluginName);
                    }
                    catch (Exception ex)
                    {
                        // Catches any other failure from starting or waiting on the task. One
                        // plugin's error never stops the others from initializing.
                        Log.WriteException(LogLevel.ERROR, ex, "Error initializing plugin {0} with HostInterface", plugin.PluginName);
                        autoLog.SetMessage("Error initializing plugin {0} with HostInterface", plugin.PluginName);
                    }
                }
            });

            m_pluginsInitialized = true;
        }

        /// <summary>
        /// A null message is ignored: no reply is sent and the counter does not move. Otherwise the
        /// current counter becomes the id, so a counter of 3 gives viewer 3 and leaves 4.
        /// </summary>
        private void CreateNewViewer(CreateViewerIPCMessage msg)
        {
            if (msg == null)
            {
                return;
            }

            CreateNewViewer(msg, m_idCounter++);
        }

        /// <summary>
        /// The caller picks the id, and an existing entry with the same id is overwritten.
        /// </summary>
        internal void CreateNewViewer(CreateViewerIPCMessage msg, int viewerId)
        {
            var reply = new CreateViewerIPCMessageReply();

            // An unknown viewer type throws here, before the try block. In that case no map entry
            // is made and no reply is sent.
            var viewForm = CreateViewerForm(msg, viewerId);
            // Reading Handle creates the viewer's window. The requester receives this handle
            // together with the id.
            reply.WindowHandle = viewForm.Handle;
            reply.ViewerId = viewerId;

            var viewerInfo = new ViewerInformation();
            // This type drives every later capability check. GetDeviceType returns null for DSLR
            // viewers, and IsAssignableFrom(null) is false, so DSLR forms are matched by their
            // form class instead.
            viewerInfo.DeviceType = GetDeviceType(msg);
            viewerInfo.ViewForm = viewForm;
            // The entry is stored before Show. If showing or replying throws, the viewer stays
            // registered even though the requester gets no reply.
            m_viewerMap[viewerId] = viewerInfo;

            try
            {
                viewForm.CreateControl();
                viewForm.Show();
                msg.Reply(reply);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.WARN, ex, "Unknown Error occurred creating viewer ID {0}", viewerId);
            }
        }

        /// <summary>
        /// Every form gets the viewer id and the parent window handle from the request. Any other
        /// viewer type throws.
        /// </summary>
        private ViewerForm CreateViewerForm(CreateViewerIPCMessage msg, int viewerId)
        {
            switch (msg.ViewerType)
            {
                case IntegrationViewerType.CCTV:
                    return new CCTVViewerForm(viewerId, new IntPtr(msg.ParentWindowHandle));
                case IntegrationViewerType.DSLRCamera:
                    return new DSLRCameraViewerForm(viewerId, new IntPtr(msg.ParentWindowHandle));
                case IntegrationViewerType.IdScanner:
                    return new IdScannerViewerForm(viewerId, new IntPtr(msg.ParentWindowHandle));
                default:
                    throw new Exception(string.Format("Unable to create Viewer of type {0}", msg.ViewerType));
            }
        }

        /// <summary>
        /// CCTV and IdScanner viewers ask the plugin for the connection type of CameraInfo. Every
        /// other viewer type gets null and so fails each interface check.
        /// </summary>
        private Type GetDeviceType(CreateViewerIPCMessage msg)
        {
            var plugin = this.PluginManager.GetInterface(msg.PluginId);

            switch (msg.ViewerType)
            {
                case IntegrationViewerType.CCTV:
                    return plugin.RetrieveDeviceConnectionType(msg.CameraInfo);
                case IntegrationViewerType.IdScanner:
                    return plugin.RetrieveDeviceConnectionType(msg.CameraInfo);
                default:
                    return null;
            }
        }

        /// <summary>
        /// An unknown id is logged and gets no reply. Errors from the form's Initialize are logged
        /// as warnings and are not passed back to the requester.
        /// </summary>
        private void InitializeViewer(InitializeViewerIPCMessage msg)
        {
            if (!m_viewerMap.TryGetValue(msg.ViewerId, out ViewerInformation viewerInfo))
            {
                Log.Write(LogLevel.WARN, "Could not execute InitializeViewer command, viewer ID {0} was unknown", msg.ViewerId);
                return;
            }

            try
            {
                viewerInfo.ViewForm.Execute(vf =>
                {
                    vf.Initialize(msg.PluginId, msg.CameraInfo);
                });
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.WARN, ex, "Unknown Error occurred initializing viewer ID {0}", msg.ViewerId);
            }
        }

        /// <summary>
        /// Unknown ids get the same empty reply as a real destroy, so destroying an id twice is
        /// harmless. The entry is removed before Destroy runs, and the form is not closed here,
        /// unlike in Stop.
        /// </summary>
        private void DestroyViewer(DestroyViewerIPCMessage msg)
        {
            if (msg == null)
            {
                return;
            }

            if (!m_viewerMap.ContainsKey(msg.ViewerId))
            {
                msg.Reply(new DestroyViewerIPCMessageReply());
                return;
            }

            var viewerInfo = m_viewerMap[msg.ViewerId];
            m_viewerMap.Remove(msg.ViewerId);

            viewerInfo.ViewForm.Destroy();

            msg.Reply(new DestroyViewerIPCMessageReply());
        }

        /// <summary>
        /// Every path past the null check sends a reply. DSLR forms answer with their current
        /// camera capabilities. Other forms answer through the device type's
        /// ISpecifyDeviceCapabilities, and an empty reply goes out when the type lacks it.
        /// </summary>
        private void GetDeviceCapabilities(GetDeviceCapabilitiesIPCMessage msg)
        {
            if (msg == null)
            {
                return;
            }

            if (!m_viewerMap.ContainsKey(msg.ViewerId))
            {
                Log.Write(LogLevel.WARN, "Could not execute GetDeviceCapabilities command, viewer ID {0} was unknown", msg.ViewerId);
                msg.Reply(new GetDeviceCapabilitiesIPCMessageReply());
                return;
            }

            if (m_viewerMap[msg.ViewerId].ViewForm is DSLRCameraViewerForm localForm)
            {
                localForm.Execute(vf =>
                {
                    msg.Reply(new GetDeviceCapabilitiesIPCMessageReply()
                    {
                        DeviceCapabilities = ((DSLRCameraViewerForm)vf).GetCurrentCameraCapabilities()
                    });
                });
            }
            else if (!typeof(ISpecifyDeviceCapabilities).IsAssignableFrom(m_viewerMap[msg.ViewerId].DeviceType))
            {
                msg.Reply(new GetDeviceCapabilitiesIPCMessageReply());
                return;
            }

            // Runs for device types that implement ISpecifyDeviceCapabilities. It also runs after
            // the DSLR branch, which does not return. A form that is not an IntegrationViewerForm
            // returns here without replying.
            m_viewerMap[msg.ViewerId].ViewForm.Execute(vf =>
            {
                var viewForm = vf as IntegrationViewerForm;
                if (viewForm == null)
                {
                    return;
                }

                // Errors from the plugin are swallowed, and the reply then goes out with no
                // capabilities set.
                var replyMsg = new GetDeviceCapabilitiesIPCMessageReply();
                try
                {
                    var deviceCapable = vf.ViewerInterface as ISpecifyDeviceCapabilities;
                    if (deviceCapable != null)
                    {
                        replyMsg.DeviceCapabilities = deviceCapable.GetDeviceCapabilities(viewForm.DeviceInfo);
                    }
                }
                catch
                {
                    // no nothing
                }

                msg.Reply(replyMsg);
            });
        }

        /// <summary>
        /// Every path past the null check replies. The reply is empty for an unknown id, for a
        /// device type without ISupportCustomViewerCommands, or when the plugin throws.
        /// </summary>
        private void GetCustomViewerCommands(GetCustomViewerCommandsIPCMessage msg)
        {
            if (msg == null)
            {
                return;
            }

            if (!m_viewerMap.ContainsKey(msg.ViewerId))
            {
                Log.Write(LogLevel.WARN, "Could not execute GetCustomViewerCommands command, viewer ID {0} was unknown", msg.ViewerId);
                msg.Reply(new GetCustomViewerCommandsIPCMessageMessageReply());
                return;
            }

            if (!typeof(ISupportCustomViewerCommands).IsAssignableFrom(m_viewerMap[msg.ViewerId].DeviceType))
            {
                msg.Reply(new GetCustomViewerCommandsIPCMessageMessageReply());
                return;
            }

            m_viewerMap[msg.ViewerId].ViewForm.Execute(vf =>
            {
                var replyMsg = new GetCustomViewerCommandsIPCMessageMessageReply();
                try
                {
                    var viewForm = vf.ViewerInterface as ISupportCustomViewerCommands;
                    if (viewForm != null)
                    {
                        replyMsg.CustomViewerCommands = viewForm.GetCustomViewerCommands();
                    }
                }
                catch
                {
                    // Ignored
                }

                msg.Reply(replyMsg);
            });
        }

        /// <summary>
        /// Success is set only when the plugin call returns. A missing viewer, an unsupported type
        /// or a throwing plugin leaves it at its default in the reply.
        /// </summary>
        private void InvokeCustomViewerCommand(InvokeCustomViewerCommandIPCMessage msg)
        {
            if (msg == null)
            {
                return;
            }

            if (!m_viewerMap.ContainsKey(msg.ViewerId))
            {
                Log.Write(LogLevel.WARN, "Could not execute InvokeCustomViewerCommand command, viewer ID {0} was unknown", msg.ViewerId);
                msg.Reply(new InvokeCustomViewerCommandIPCMessageReply());
                return;
            }

            if (!typeof(ISupportCustomViewerCommands).IsAssignableFrom(m_viewerMap[msg.ViewerId].DeviceType))
            {
                msg.Reply(new InvokeCustomViewerCommandIPCMessageReply());
                return;
            }

            m_viewerMap[msg.ViewerId].ViewForm.Execute(vf =>
            {
                var replyMsg = new InvokeCustomViewerCommandIPCMessageReply();
                try
                {
                    var viewerInterface = vf.ViewerInterface as ISupportCustomViewerCommands;

                    if (viewerInterface != null)
                    {
                        replyMsg.Success = viewerInterface.InvokeCustomViewerCommand(msg.CommandId, msg.CommandData);
                    }
                }
                catch
                {
                    // Ignored
                }

                msg.Reply(replyMsg);
            });
        }

        /// <summary>
        /// No reply is sent on any path. The checks run in order: unknown id, no ICCTVVideoViewer,
        /// GoLive, advanced control, basic control. The first one that matches decides what
        /// happens.
        /// </summary>
        private void SendPlaybackCommand(SendPlaybackIPCMessage msg)
        {
            if (msg == null)
            {
                return;
            }
                
            if (!m_viewerMap.ContainsKey(msg.ViewerId))
            {
                Log.Write(LogLevel.WARN, "Could not execute SendPlaybackCommand command, viewer ID {0} was unknown", msg.ViewerId);
                return;
            }

            if (!typeof(ICCTVVideoViewer).IsAssignableFrom(m_viewerMap[msg.ViewerId].DeviceType))
            {
                Log.Write(LogLevel.Debug, "Could not execute SendPlaybackCommand command {0}, viewer ID {1} does not support it", msg.CommandParams.PlaybackCommand, msg.ViewerId);
                return;
            }

            // GoLive is tested before the advanced interface, so even viewers that have advanced
            // control get SendLiveCommand for it.
            if (msg.CommandParams.PlaybackCommand == InterfaceTypes.PlaybackCommand.GoLive)
            {
                m_viewerMap[msg.ViewerId].ViewForm.Execute(vf =>
                {
                    ((ICCTVVideoViewer) vf.ViewerInterface).SendLiveCommand();
                });
                return;
            }

            // Advanced viewers receive the whole CommandParams, including any specific time, and
            // the time handling below is skipped.
            if (typeof(IAdvancedCCTVPlaybackControl).IsAssignableFrom(m_viewerMap[msg.ViewerId].DeviceType))
            {
                m_viewerMap[msg.ViewerId].ViewForm.Execute(
                    vf => ((IAdvancedCCTVPlaybackControl)vf.ViewerInterface).SendPlaybackCommand(msg.CommandParams));
                return;
            }

            if (!typeof(ICCTVPlaybackControl).IsAssignableFrom(m_viewerMap[msg.ViewerId].DeviceType))
            {
                Log.Write(LogLevel.Debug, "Could not execute SendPlaybackCommand command {0}, viewer ID {1} does not support it", msg.CommandParams.PlaybackCommand, msg.ViewerId);
                return;
            }
                
            // DateTime.MinValue means no time was given. ToLocalTime treats a value of Unspecified
            // kind as UTC. With a time set, Play seeks and plays, Pause seeks without playing, and
            // any other command seeks without playing and then also sends that command.
            if (msg.CommandParams.SpecificTime > DateTime.MinValue)
            {
                m_viewerMap[msg.ViewerId].ViewForm.Execute(
                    vf => ((ICCTVPlaybackControl) vf.ViewerInterface).GotoPlaybackTime(msg.CommandParams.SpecificTime.ToLocalTime(), msg.CommandParams.PlaybackCommand == InterfaceTypes.PlaybackCommand.Play));
                    if (msg.CommandParams.PlaybackCommand != InterfaceTypes.PlaybackCommand.Play &&
                        msg.CommandParams.PlaybackCommand != InterfaceTypes.PlaybackCommand.Pause)
                    {
                        m_viewerMap[msg.ViewerId].ViewForm.Execute(
                            vf => ((ICCTVPlaybackControl) vf.ViewerInterface).SendPlaybackCommand(msg.CommandParams.PlaybackCommand));
                    }

            }
            else
            {
                m_viewerMap[msg.ViewerId].ViewForm.Execute(
                    vf => ((ICCTVPlaybackControl) vf.ViewerInterface).SendPlaybackCommand(msg.CommandParams.PlaybackCommand));
            }
        }

        /// <summary>
        /// An unknown id gets an empty reply. A device type without ICCTVPlaybackControl returns
        /// with no reply at all.
        /// </summary>
        private void GetPlaybackMode(GetPlaybackModeIPCMessage msg)
        {
            if (msg == null)
            {
                return;
            }

            if (!m_viewerMap.ContainsKey(msg.ViewerId))
            {
                Log.Write(LogLevel.WARN, "Could not execute GetPlaybackMode command, viewer ID {0} was unknown", msg.ViewerId);
                msg.Reply(new GetPlaybackModeIPCMessageReply());
                return;
            }

            if (!typeof(ICCTVPlaybackControl).IsAssignableFrom(m_viewerMap[msg.ViewerId].DeviceType))
            {
                return;
            }

            m_viewerMap[msg.ViewerId].ViewForm.Execute(vf =>
            {
                // A throwing plugin still produces a reply, with CurrentMode left unset.
                var replyMsg = new GetPlaybackModeIPCMessageReply();
                try
                {
                    var viewForm = vf.ViewerInterface as ICCTVPlaybackControl;
                    if (viewForm != null)
                    {
                        replyMsg.CurrentMode = viewForm.GetPlaybackMode();
                    }
                }
                catch
                {
                    // ignored
                }

                msg.Reply(replyMsg);
            });
        }

        /// <summary>
        /// No reply is sent. DSLR forms take the whole CommandParams first. Advanced PTZ devices
        /// come next, and basic PTZ devices are handled last.
        /// </summary>
        private void SendPtzCommand(SendPtzCommandIPCMessage msg)
        {
            if (msg == null)
            {
                return;
            }

            if (!m_viewerMap.ContainsKey(msg.ViewerId))
            {
                Log.Write(LogLevel.WARN, "Could not execute SendPtzCommand command, viewer ID {0} was unknown", msg.ViewerId);
                return;
            }

            if (m_viewerMap[msg.ViewerId].ViewForm is DSLRCameraViewerForm viewer)
            {
                viewer.Execute(vf => { ((DSLRCameraViewerForm)vf).HandlePtzCommand(msg.CommandParams); });
                return;
            }
            if (typeof(IAdvancedCCTVPtzControl).IsAssignableFrom(m_viewerMap[msg.ViewerId].DeviceType))
            {
                m_viewerMap[msg.ViewerId].ViewForm.Execute(vf => ((IAdvancedCCTVPtzControl) vf.ViewerInterface).SendPTZCommand(msg.CommandParams));
                return;
            }
            if (!typeof(ICCTVPtzControl).IsAssignableFrom(m_viewerMap[msg.ViewerId].DeviceType))
            {
                Log.Write(LogLevel.Debug, "Could not execute SendPtzCommand command {0}, viewer ID {1} does not support it", msg.CommandParams.Command, msg.ViewerId);
                return;
            }

            int presetInt;
            // A preset is used only when the command's numeric value is 16384 and PresetIdentifier
            // parses as an int. An identifier of "5" goes to preset 5, while a non-numeric
            // identifier with the same command falls through to SendPtzCommand.
            if ((int) msg.CommandParams.Command == 16384 &&
                int.TryParse(msg.CommandParams.PresetIdentifier, out presetInt))
            {
                m_viewerMap[msg.ViewerId].ViewForm.Execute(vf => { ((ICCTVPtzControl) vf.ViewerInterface).GotoPtzPreset(presetInt); });
            }
            else
            {
                // StartMovement is passed as 1 when true and 0 when false.
                m_viewerMap[msg.ViewerId].ViewForm.Execute(
                    vf => ((ICCTVPtzControl) vf.ViewerInterface).SendPtzCommand(msg.CommandParams.Command, msg.CommandParams.StartMovement ? 1 : 0));
            }
        }

        /// <summary>
        /// No reply is sent on any path. Device types without ICCTVAudioControl are ignored without
        /// logging.
        /// </summary>
        private void SendAudioCommand(SendAudioCommandIPCMessage msg)
        {
            if (msg == null)
            {
                return;
            }

            if (!m_viewerMap.ContainsKey(msg.ViewerId))
            {
                Log.Write(LogLevel.WARN, "Could not execute SendAudioCommand command, viewer ID {0} was unknown", msg.ViewerId);
                return;
            }

            if (!typeof(ICCTVAudioControl).IsAssignableFrom(m_viewerMap[msg.ViewerId].DeviceType))
            {
                return;
            }

            m_viewerMap[msg.ViewerId].ViewForm.Execute(vf =>
            {
                var viewer = vf.ViewerInterface as ICCTVAudioControl;
                if (viewer != null)
                {
                    viewer.SendAudioCommand(msg.Command, msg.Argument);
                }
            });
        }

        /// <summary>
        /// An unknown id gets no reply. Every other path replies: DSLR forms send the current frame
        /// as png, exporters send their footage, and any other viewer gets an empty reply.
        /// </summary>
        private void SendExportCommand(SendExportCommandIPCMessage msg)
        {
            if (msg == null)
            {
                return;
            }

            if (!m_viewerMap.ContainsKey(msg.ViewerId))
            {
                Log.Write(LogLevel.WARN, "Could not execute SendExportCommand command, viewer ID {0} was unknown", msg.ViewerId);
                return;
            }

            // Runs for every known viewer before its type is checked. Because it runs on the form
            // thread, any time it takes holds up the handlers queued after it.
            IntegrationHelper.ExecuteExportDelay(msg.Command, msg.ExportPreperationWaitTime, msg.EndTime);

            if (m_viewerMap[msg.ViewerId].ViewForm is DSLRCameraViewerForm localForm)
            {
                localForm.Execute(vf =>
                {
                    try
                    {
                        msg.Reply(new SendExportCommandIPCMessageReply
                        {
                            ExportData = ((DSLRCameraViewerForm)vf).ExportCurrentFrame(),
                            FileExtension = "png",
                        });
                    }
                    catch (Exception ex) 
                    {
                        // A failed frame export still replies, carrying the exception message
                        // instead of data.
                        msg.Reply(new SendExportCommandIPCMessageReply { Message = ex.Message });
                    }
                });
            }
            else if (typeof(IExportCCTVFootage).IsAssignableFrom(m_viewerMap[msg.ViewerId].DeviceType))
            {
                m_viewerMap[msg.ViewerId].ViewForm.Execute(vf =>
                {
                    var viewer = vf.ViewerInterface as IExportCCTVFootage;
                    if (viewer != null)
                    {
                        ExportFootage(viewer, msg);
                    }
                });
            }
            else
            {
                msg.Reply(new SendExportCommandIPCMessageReply());
                return;
            }
        }

        /// <summary>
        /// Exactly one reply is sent. A null result or empty ExportData is turned into an
        /// exception, which is logged, and the reply carries its message instead of data.
        /// </summary>
        private void ExportFootage(IExportCCTVFootage exporter, SendExportCommandIPCMessage msg)
        {
            var reply = new SendExportCommandIPCMessageReply();
            try
            {
                var res = exporter.Export(new ExportCCTVFootageRequest(msg.Command, msg.DeviceInfo, msg.StartTime, msg.EndTime));
                if (res?.ExportData == null || !res.ExportData.Any())
                {
                    throw new Exception("Unable to retrieve exported footage");
                }

                reply.ExportData = res?.ExportData;
                reply.FileExtension = res?.FileExtension;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Error occurred while exporting CCTV footage");
                reply.Message = ex.Message;
            }

            msg.Reply(reply);
        }

        /// <summary>
        /// Works from the plugin id rather than a viewer. A null message, parameters, parent or
        /// plugin id returns with no reply.
        /// </summary>
        private void GetChildDevices(GetChildDevicesIPCMessage msg)
        {
            if (msg?.RequestParams?.Parent == null || msg.RequestParams == null || msg.RequestParams.PluginId == null)
            {
                return;
            }

            try
            {
                // Item1 is the plugin's IHasLocalChildDevices implementation. A failure to get it
                // is caught below and reported in the reply's Message.
                var result = IntegrationHelper.ValidateDeviceAndRetrieveInterface<IHasLocalChildDevices>(this.PluginManager, msg.RequestParams.PluginId, true);

                var childDeviceInfoList = result.Item1.RefreshLocalChildDevices(msg.RequestParams.Parent);

                msg.Reply(new GetChildDevicesIPCMessageReply() { ChildDevices = childDeviceInfoList });
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, $"Error occurred while retrieving child devices for {msg.RequestParams.Parent}");
                msg.Reply(new GetChildDevicesIPCMessageReply() { Message = ex.Message });
            }
        }

        /// <summary>
        /// Only IdScannerViewerForm viewers are handled. Other forms and unknown ids get no reply.
        /// </summary>
        private void GetScannerCapabilities(GetScannerDeviceCapabilitiesIPCMessage msg)
        {
            if (msg == null)
            {
                return;
            }

            if (!m_viewerMap.ContainsKey(msg.ViewerId))
            {
                Log.Write(LogLevel.WARN, "Could not execute GetScannerDeviceCapabilities command, viewer ID {0} was unknown", msg.ViewerId);
                return;
            }

            var viewerIntegration = m_viewerMap[msg.ViewerId].ViewForm;
            var scannerDeviceConnection = viewerIntegration as IdScannerViewerForm;

            scannerDeviceConnection?.Execute(vf =>
            {
                try
                {
                    // A null result is turned into an exception, so the requester gets the error
                    // text in Message instead of an empty capabilities reply.
                    var result = ((IdScannerViewerForm)vf).GetScannerDeviceCapabilities();
                    if (result == null)
                    {
                        throw new Exception(string.Format("Did not get a response from the scanner device {0}, the result was null", scannerDeviceConnection?.DeviceInfo));
                    }

                    msg.Reply(new GetScannerDeviceCapabilitiesIPCMessageReply() { ScannerCapabilities = result });

                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.ERROR, ex, $"Error occurred while retrieving scanner capabilities for {scannerDeviceConnection?.DeviceInfo}");
                    msg.Reply(new GetScannerDeviceCapabilitiesIPCMessageReply() { Message = ex.Message });
                }
            });
        }

        /// <summary>
        /// Only IdScannerViewerForm viewers are handled. A scan is passed ScanIdParams, and a null
        /// result is reported back through Message.
        /// </summary>
        private void GetIdScannerData(GetIdScannerDataIPCMessage msg)
        {
            if (msg == null)
            {
                return;
            }

            if (!m_viewerMap.ContainsKey(msg.ViewerId))
            {
                Log.Write(LogLevel.WARN, "Could not execute GetIdScannerData command, viewer ID {0} was unknown", msg.ViewerId);
                return;
            }

            var viewerIntegration = m_viewerMap[msg.ViewerId].ViewForm;
            var scannerDeviceConnection = viewerIntegration as IdScannerViewerForm;


            scannerDeviceConnection?.Execute(vf =>
            {
                try
                {
                    var result = ((IdScannerViewerForm)vf).GetIdScannerData(msg.ScanIdParams);
                    if (result == null)
                    {
                        throw new Exception(string.Format("Identification data from the scanner device {0} was null", scannerDeviceConnection?.DeviceInfo));
                    }
                    msg.Reply(new GetIdScannerDataIPCMessageReply() { ScanIdData = result });
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.ERROR, ex, $"Error occurred while scanning document");
                    msg.Reply(new GetIdScannerDataIPCMessageReply() { Message = ex.Message });
                }
            });
        }

        /// <summary>
        /// Only DSLR forms reply, with their available cameras as streaming profiles. An unknown id
        /// or any other form gets no reply.
        /// </summary>
        private void GetStreamingProfiles(GetStreamingProfilesCommandIPCMessage msg)
        {
            if (msg == null)
            {
                return;
            }

            try
            {
                if (!m_viewerMap.ContainsKey(msg.ViewerId))
                {
                    Log.Write(LogLevel.WARN, "Could not execute SendAudioCommand command, viewer ID {0} was unknown", msg.ViewerId);
                    return;
                }

                var viewerIntegration = m_viewerMap[msg.ViewerId].ViewForm;
                var localForm = viewerIntegration as DSLRCameraViewerForm;

                localForm?.Execute(vf =>
                {
                    msg.Reply(new GetStreamingProfilesCommandIPCMessageReply
                    {
                        StreamingProfiles = localForm.GetAvailableCameras()
                    });
                });
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "Error occurred getting streaming profiles");
                msg.Reply(new GetStreamingProfilesCommandIPCMessageReply() { Message = ex.Message });
            }

        }

        /// <summary>
        /// No reply is sent on any path. DSLR forms treat the profile id as the camera to select.
        /// Other viewers need ISpecifyStreamingProfile on their device type, and types without it
        /// are ignored without logging.
        /// </summary>
        private void SetStreamingProfiles(SetStreamingProfileCommandIPCMessage msg)
        {
            if (msg == null)
            {
                return;
            }


            if (!m_viewerMap.ContainsKey(msg.ViewerId))
            {
                Log.Write(LogLevel.WARN, "Could not execute SendAudioCommand command, viewer ID {0} was unknown", msg.ViewerId);
                return;
            }

            var viewerIntegration = m_viewerMap[msg.ViewerId].ViewForm;
            var localForm = viewerIntegration as DSLRCameraViewerForm;

            if (localForm != null)
            {
                localForm.Execute(vf =>
                {
                    localForm.SetSelectedCamera(msg.StreamingProfileID);
                });
                return;
            }


            if (!typeof(ISpecifyStreamingProfile).IsAssignableFrom(m_viewerMap[msg.ViewerId].DeviceType))
            {
                return;
            }

            m_viewerMap[msg.ViewerId].ViewForm.Execute(vf =>
            {
                var viewer = vf.ViewerInterface as ISpecifyStreamingProfile;
                if (viewer != null)
                {
                    viewer.SetStreamingProfile(msg.StreamingProfileID);
                }
            });
        }
    }
}
