/*
 * Serial-port enrolment of panels: connect requests arriving through the messaging services are
 * filtered to the two serial connection types, acknowledged and queued, and one background thread
 * takes them one at a time. For each request it opens a serial adapter and waits for the modem. It
 * then sends the connect request with retries and passes the working link to ConnectToPanel.
 * Progress and errors go back as replies to the request message. An abort message whose port
 * matches the adapter still being opened makes that adapter answer and reports Aborted.
 * currentRequest is shared with CreateController, which copies the request's modem settings into
 * new controllers.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;
using System.Threading;
using IXLAVO.Integriti.IntegritiModelTranslator.Utility;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.IntegritiModelTranslator;
using System.IO.Ports;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;


namespace Holders
{
    /// <summary>
    /// Keeps at most one ControllerLink per COM port name in connections; a new request for a port
    /// stops and removes the link already there.
    /// </summary>
    public sealed class PanelSerialConnector : ControllerConnectionBase
    {
        private readonly Singletons.DatabaseManager dataStore;
        private readonly Thread requestThread;
        /// <summary>
        /// Set only by Stop and checked at the top of each worker loop pass, so a pass already in
        /// progress runs to its end.
        /// </summary>
        private bool stopping;
        /// <summary>
        /// Holds the request being handled so CreateController can read its address, phone number,
        /// flow control, configuration string and port.
        /// </summary>
        private MsgConnectRequest currentRequest;
        /// <summary>
        /// Non-null from the moment an adapter is created until a ControllerLink takes it over;
        /// OnMessageReceived reads it to match abort messages by port name.
        /// </summary>
        private ManagedSerialPortAdapter pendingAdapter;

        /// <summary>
        /// One flag covers every port name passed to SetEnabled and IsEnabled.
        /// </summary>
        private bool enabled;
        private MessageQueue<MsgConnectRequest> requestQueue = new MessageQueue<MsgConnectRequest>();
        private readonly Dictionary<string, ControllerLink> connections = new Dictionary<string, ControllerLink>();

        public PanelSerialConnector(Singletons.DatabaseManager controller)
        {
            this.dataStore = controller;

            // The thread is built here but started in Start; as a background thread it does not
            // keep the process alive.
            var t = new Thread(() => this.ProcessRequests());
            t.IsBackground = true;
            this.requestThread = t;
        }

        #region Public Methods

        public void SetEnabled(string portName, bool enabled)
        {
            this.enabled = enabled;
        }

        public bool IsEnabled(string portName)
        {
            return this.enabled;
        }
        #endregion

        #region Protected Methods

        public override void Start()
        {
            // Subscribing before the worker starts means requests received early wait in the queue
            // instead of being lost.
            this.dataStore.MessagingServices.MessageReceived += this.OnMessageReceived;

            this.requestThread.Start();

            IXLAVO.SchemaManager.DBLogger.Log(IXLAVO.Logging.LogLevel.Verbose, StringResources.GetString(35962));
        }

        public override void Stop()
        {
            this.stopping = true;
            this.dataStore.MessagingServices.MessageReceived -= this.OnMessageReceived;

            this.requestQueue.Close();
            // Join waits at most 500 ms; if a connect attempt is still running, Stop goes on and
            // stops the links it has.
            this.requestThread.Join(500);
            foreach (var entry in this.connections)
            {
                entry.Value.Stop();
            }

            this.connections.Clear();

            IXLAVO.SchemaManager.DBLogger.Log(IXLAVO.Logging.LogLevel.Verbose, StringResources.GetString(36035));
        }

        private void ProcessRequests()
        {
            while (!this.stopping)
            {
                var request = this.requestQueue.Dequeue();
                // A null result from Dequeue is skipped and the loop checks stopping again.
                if (request != null)
                {
                    ControllerLink existing;
                    // Stopping and removing the old link first keeps the later connections.Add
                    // from meeting a duplicate port key.
                    if (this.connections.TryGetValue(request.COMPort, out existing))
                    {
                        existing.Stop();

                        var result =
                            this.connections.Remove(request.COMPort);
                    }
                    try
                    {
                        using (var session = this.dataStore.GetSession())
                        {
                            // GetObject may yield null for an unknown ControllerID;
                            // HandleConnectRequest then uses a placeholder name.
                            this.HandleConnectRequest(
                                session.GetObject<Controller>(request.ControllerID), request);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the lookup or the connection becomes an Error
                        // progress reply, and the loop keeps serving later requests.
                        var conRequest = request;
                        var progress = new MsgEnrolmentProgress(string.Format(StringResources.GetString(36108)));
                        progress.State = AsyncOperationState.Error;
                        conRequest.Reply(progress);
                        IXLAVO.SchemaManager.DBLogger.Log(LogLevel.Error, ex, StringResources.GetString(36143), request.COMPort);
                    }
                }
            }
        }

        private void HandleConnectRequest(Controller controller, MsgConnectRequest request)
        {
            this.currentRequest = request;

            // Serial_2400 gives 2400 baud; any other path, which after the filter in
            // OnMessageReceived is Serial_115200, gives 115200. The frame is always 8 data bits,
            // no parity, one stop bit.
            int baud = 115200;
            if (request.Path == Controller.ConnectionTypes.Serial_2400)
                baud = 2400;

            var ctrlName = controller != null
                ? controller.Name
                : "_Not_Initialised_";

            var csp = new ControllerLink.ComPort();
            csp.PortName = request.COMPort;
            csp.BaudRate = baud;
            csp.Parity = Parity.None;
            csp.StopBits = StopBits.One;
            csp.DataBits = 8;
            csp.FlowControl = request.FlowControl;
            csp.ModemInit = request.ConfigurationString;

            this.pendingAdapter = new ManagedSerialPortAdapter(csp);
            
            this.pendingAdapter.Open();

            request.Reply(new MsgEnrolmentProgress(string.Format(StringResources.GetString(36263), ctrlName, csp.PortName)));
            var waitTime = 40000; //40 sec
            // Waits up to 40000 ms. On timeout, if the modem is not Disconnected, Answer is called
            // and an Error reply is sent; if it is Disconnected, the method returns with no
            // further reply.
            if (!this.pendingAdapter.Controller.WaitForState(waitTime))
            {
                if (this.pendingAdapter.Controller.State !=
                    ModemDriver.ModemState.Disconnected)
                {
                    this.pendingAdapter.Controller.Answer();
                    DBLogger.Log(LogLevel.Verbose, StringResources.GetString(33003), StringResources.GetString(36302), ctrlName);
                    request.Reply(new MsgEnrolmentProgress(string.Format(StringResources.GetString(36108))) {State = AsyncOperationState.Error});
                }
                return;
            }

            request.Reply(new MsgEnrolmentProgress(string.Format(StringResources.GetString(36385))));

            var enrol = new ControllerLink(this.pendingAdapter);
            // Ownership of the adapter passes to the link; clearing the field means abort messages
            // no longer match it.
            this.pendingAdapter = null;

            enrol.Start();

            DBLogger.Log(LogLevel.Verbose, StringResources.GetString(33003), StringResources.GetString(36436), ctrlName);
            var wellevio_type = ConvertEnum<WELLEVIO_PATH_TYPES_T>(request.Path);


            enrol.SendConnectRequest(request);
            DBLogger.Log(LogLevel.Verbose, StringResources.GetString(33003), StringResources.GetString(36503), ctrlName);

            request.Reply(new MsgEnrolmentProgress(string.Format(StringResources.GetString(36592))));

            // Registering before the retries lets Stop, or a later request for the same port, stop
            // this link.
            this.connections.Add(request.COMPort, enrol);

            bool isConnected = false;
            // Up to four waits of 3000 ms each. After every timed-out wait, a progress reply
            // carrying attempts + 1 (1 to 4) is sent and the request is sent again. For example,
            // if the first wait fails and the second succeeds, one reply with 1 is sent.
            for (int attempts = 0; attempts < 4; attempts++)
            {
                if (enrol.WaitForConnection(3000))
                {
                    isConnected = true;
                    break;
                }

                request.Reply(new MsgEnrolmentProgress(string.Format(StringResources.GetString(36659), attempts + 1)));

                DBLogger.Log(LogLevel.Verbose, StringResources.GetString(33003), StringResources.GetString(36750), ctrlName);

                enrol.SendConnectRequest(request);
            }

            if (!isConnected)
            {
                DBLogger.Log(LogLevel.Verbose, StringResources.GetString(33003), StringResources.GetString(36831), ctrlName);
                request.Reply(new MsgEnrolmentProgress(string.Format(StringResources.GetString(36108)))
                {
                    State = AsyncOperationState.Error
                });
                enrol.Stop();
            }
            else
            {

                DBLogger.Log(LogLevel.Verbose, StringResources.GetString(33003), StringResources.GetString(36880), ctrlName);
                var actual = wellevio_type;
                var modelConnection = new SerialReceiver(actual, enrol);
                // The receiver is marked open only around ConnectToPanel and marked closed again
                // once that call returns.
                modelConnection.SetOpen(null, true);

                // If the base class creates a controller during this call, CreateController below
                // fills it from currentRequest; a null result is treated as failure.
                var ctrl = ConnectToPanel(null, modelConnection, 0);
                modelConnection.SetOpen(null, false);

                if (ctrl != null)
                {
                    request.Reply(new MsgEnrolmentProgress(string.Format(StringResources.GetString(36941), ctrl.Controller.Name)) {State = AsyncOperationState.In_Progress});
                    this.RaiseStatusChanged(ctrl);
                }
                else
                {
                    enrol.Stop();
                    request.Reply(new MsgEnrolmentProgress(string.Format(StringResources.GetString(36108))) {State = AsyncOperationState.Error});
                }
            }
        }

        /// <summary>
        /// Builds on the base result and copies the serial and modem settings from currentRequest,
        /// so it depends on HandleConnectRequest having set that field first.
        /// </summary>
        protected override Controller CreateController(ISession session, PanelSerialNumber serialNumber, WELLEVIO_PATH_TYPES_T wellevio_path)
        {
            var result = base.CreateController(session, serialNumber, wellevio_path);
            result.Address = this.currentRequest.Address;
            result.ModemPhoneNumber = this.currentRequest.TelephoneNumber;
            result.FlowControl = this.currentRequest.FlowControl;
            result.ModemConfigurationString = this.currentRequest.ConfigurationString;
            result.ModemPort = this.currentRequest.COMPort;
            result.ConnectionMode = Controller.ConnectionModes.Serial;

            return result;
        }
        #endregion

        #region Event Handlers

        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            var conRequest = e.Message as
                MsgConnectRequest;
            if (conRequest != null)
            {
                // Only the two serial connection types are acknowledged and queued; requests for
                // other types are ignored here.
                if (conRequest.Path == Controller.ConnectionTypes.Serial_115200 || conRequest.Path == Controller.ConnectionTypes.Serial_2400)
                {
                    conRequest.Reply(new MsgEnrolmentProgress(string.Format(StringResources.GetString(37040), conRequest.COMPort)));
                    this.requestQueue.Enqueue(conRequest);
                }
            }

            var conAbort = e.Message as
                MsgAbortConnectRequest;
            if (conAbort != null)
            {
                if (conAbort.ConnectionType == Controller.ConnectionTypes.Serial_115200 || conAbort.ConnectionType == Controller.ConnectionTypes.Serial_2400)
                {
                    if(this.pendingAdapter != null)
                    {
                        // An abort only acts on the adapter currently held in pendingAdapter, and
                        // only when PortNamesMatch accepts its port name against the one in the
                        // message.
                        if (PortNamesMatch(this.pendingAdapter.Controller.PortName, conAbort.SerialPort))
                        {
                            this.pendingAdapter.Controller.Answer();

                            DBLogger.Log(LogLevel.Verbose, StringResources.GetString(33003), StringResources.GetString(37149), conAbort.SerialPort);

                            var conRequest2 = conAbort;
                            var aopState = new MsgEnrolmentProgress(string.Format(StringResources.GetString(37208)));
                            aopState.State = AsyncOperationState.Aborted;
                            conRequest2.SendProgress(aopState);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
