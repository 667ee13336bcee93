/*
 * Drives a modem on a serial port through a state machine held in ConnectedState. Connect runs
 * ConnectWorkerMethod on a worker thread, which opens the port, writes commands and pauses after
 * each. Meanwhile the port's DataReceived and PinChanged events parse replies in TextReceived and
 * move the state forward through HandleStateChangingEvents, which updates it under stateLock and
 * wakes WaitForState. Dial prepares the port on the caller's thread to wait for incoming calls,
 * counting rings until the answer command is written. Once a connect reply moves the state to
 * Closed, incoming bytes are treated as connection data for BinaryDataReceived and
 * TextDataReceived rather than parsed as replies. StrReceived and ConnectSubState are shared
 * between the thread writing commands and the serial event threads.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using IXLAVO.Logging;

namespace Holders
{
    /// <summary>
    /// Manages a modem attached to a serial port and provides modem operations.
    /// </summary>
    public sealed partial class ModemDriver : IDisposable
    {
        #region Modem Events

        //Binary data event
        public event EventHandler<BinaryDataEventArgs> BinaryDataReceived;

        //Text data event
        public event EventHandler<TextDataEventArgs> TextDataReceived;

        //connection state changed event
        public event EventHandler<StateChangedEventArgs> StateChanged;

        #endregion

        #region Local Variables

        /// <summary>
        /// Monitor used both to serialize state transitions in HandleStateChangingEvents and to
        /// block callers in WaitForState until a transition pulses it.
        /// </summary>
        private readonly object stateLock = new object();

        //serial port
        private SerialPort serialPort;

        //worker thread
        private Thread WorkerThread;

        //the last response received
        private string StrReceived;

        //the number of rings received so far
        private uint NumRings;

        #endregion

        #region Constructors

        /// <summary>
        /// Sets the defaults before any call can use them: empty port name and error, no parity,
        /// one stop bit, 8 data bits, tone dialing, text (non-numeric) replies, the Disconnected
        /// state, and an answer after 3 rings.
        /// </summary>
        public ModemDriver()
        {
            LastError = "";
            PortName = "";
            DataParity = Parity.None;
            DataStopBit = StopBits.One;
            DataBits = 8;
            ConnectSubState = ConnectStep.Idle;
            DisconnectState = DisconnectMode.Normal;
            ConnectedState = ModemState.Disconnected;
            ToneDialing = true;
            RingsToAnswer = 3u;
            NumRings = 0u;
            UseNumericResponseCodes = false;

            // The port is created once per instance and its four handlers are attached here;
            // Dispose is the only place shown that detaches them.
            serialPort = new SerialPort();
            serialPort.PinChanged += serialPort_PinChanged;
            serialPort.DataReceived += ConnectedDataHandler;
            serialPort.ErrorReceived += serialPort_ErrorReceived;
            serialPort.Disposed += serialPort_Disposed;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the serial port and its handlers
        /// exist, then overrides only the line settings and port name.
        /// </summary>
        public ModemDriver(Parity parity, int dataBits, StopBits stopBits, string portName) : this()
        {
            PortName = portName;
            DataParity = parity;
            DataStopBit = stopBits;
            DataBits = dataBits;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Helper function that converts a modem state into a friendly string.
        /// </summary>
        /// <param name="state">The state to convert</param>
        /// <returns>A friendly string describing the state.</returns>
        public static string DescribeState(ModemState state)
        {
            // Each defined ModemState maps to its own resource string; any value outside the enum
            // falls through to the default resource instead of throwing.
            switch (state)
            {
                case ModemState.Closed:
                    return StringResources.GetString(34507);
                case ModemState.Disconnected:
                    return StringResources.GetString(34526);
                case ModemState.Connecting:
                    return StringResources.GetString(34551);
                case ModemState.Connected:
                    return StringResources.GetString(34572);
                case ModemState.Unavailable:
                    return StringResources.GetString(34599);
                case ModemState.Faulted:
                    return StringResources.GetString(34630);
                case ModemState.Ringing:
                    return StringResources.GetString(34661);
                case ModemState.Dialing:
                    return StringResources.GetString(34680);
                case ModemState.Answering:
                    return StringResources.GetString(34709);
                case ModemState.Suspended:
                    return StringResources.GetString(34728);
                default:
                    return StringResources.GetString(34751);
            }
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Written only in HandleStateChangingEvents, just before ConnectedState changes, so it
        /// always holds the state that was current before the last transition.
        /// </summary>
        private ModemState PriorConnectedState { get; set; }

        private ConnectStep ConnectSubState { get; set; }

        private DisconnectMode DisconnectState { get; set; }

        #endregion

        #region External Properties

        /// <summary>
        /// Get the number of rings to wait until the modem answers.
        /// </summary>
        public uint RingsToAnswer { get; private set; }

        /// <summary>
        /// Get and set the parity setting in use during connection.
        /// </summary>
        public Parity DataParity { get; set; }

        /// <summary>
        /// Get and set the stop bits setting in use during connection.
        /// </summary>
        public StopBits DataStopBit { get; set; }

        /// <summary>
        /// Get the data bits used to talk to the modem.
        /// </summary>
        public int DataBits { get; set; }

        /// <summary>
        /// Get the port name to open.
        /// </summary>
        public string PortName { get; set; }

        /// <summary>
        /// Get and set the phone number to dial.
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Get/set whether tone dialing is used instead of pulse dialing.
        /// </summary>
        public bool ToneDialing { get; set; }

        /// <summary>
        /// Get the last error that occurred.
        /// </summary>
        public string LastError { get; set; }

        /// <summary>
        /// Get or sets the modem initialization config entry.
        /// </summary>
        public string InitializeConfig { get; set; }

        /// <summary>
        /// Whether numeric response codes are used when communicating with the modem.
        /// </summary>
        public bool UseNumericResponseCodes { get; set; }

        /// <summary>
        /// Get the serial port object used by this instance.
        /// </summary>
        public SerialPort Port => serialPort;

        /// <summary>
        /// Get the current connection state
        /// </summary>
        public ModemState ConnectedState { get; set; }

        #endregion

        //apply the port settings before opening
        private void AttachToModem()
        {
            // Copies the line settings onto the port; the port name is assigned separately, just
            // before Open in Dial and in ConnectWorkerMethod.
            serialPort.Handshake = Handshake.RequestToSend;
            // With a 200 ms read timeout, ReadLine and ReadByte throw TimeoutException when the
            // line is quiet. HandleResponseData and HandleConnectedData rely on that exception to
            // end their read loops.
            serialPort.ReadTimeout = 200;
            serialPort.Parity = DataParity;
            serialPort.StopBits = DataStopBit;
            serialPort.DataBits = DataBits;
        }

        /// <summary>
        /// Asynchronously connect to the modem and dial the current phone number.
        /// </summary>
        public void Connect()
        {
            //sanity checks
            if (ConnectedState == ModemState.Closed) throw new Exception(StringResources.GetString(34766));
            if (ConnectedState == ModemState.Connecting) throw new Exception(StringResources.GetString(34813));
            if (ConnectedState == ModemState.Connected) throw new Exception(StringResources.GetString(34864));
            if (ConnectedState == ModemState.Answering) throw new Exception(StringResources.GetString(34921));

            // A missing port name or phone number does not throw. It moves the state to Faulted,
            // records LastError and returns without starting the worker, so callers must check the
            // state or listen for StateChanged.
            if (string.IsNullOrEmpty(PortName))
            {
                HandleStateChangingEvents(ModemState.Faulted);
                LastError = StringResources.GetString(34986);
                return;
            }

            if (string.IsNullOrEmpty(PhoneNumber))
            {
                HandleStateChangingEvents(ModemState.Faulted);
                LastError = StringResources.GetString(35009);
                return;
            }

            // The state becomes Connecting before the worker starts, so a second Connect call made
            // while the worker runs hits the Connecting check above and throws.
            HandleStateChangingEvents(ModemState.Connecting);
            AttachToModem();
            // Connect returns as soon as the thread starts. Progress arrives only through
            // StateChanged, or through WaitForState, which returns true once the state reaches
            // Closed.
            WorkerThread = new Thread(ConnectWorkerMethod);
            WorkerThread.Start();
        }

        /// <summary>
        /// Asynchronously connect to the modem using the given initialization config and phone number.
        /// </summary>
        /// <param name="initializeConfig">The modem initialization config.</param>
        /// <param name="phoneNumber">The phone number to dial.</param>
        public void Connect(string initializeConfig, string phoneNumber)
        {
            // Stores both values on the instance before delegating, so the worker thread reads
            // them from the properties, not from these arguments.
            InitializeConfig = initializeConfig;
            PhoneNumber = phoneNumber;
            Connect();
        }

        /// <summary>
        /// Opens the port and sets the modem up to wait for incoming calls.
        /// </summary>
        public void Dial()
        {
            //sanity checks
            if (ConnectedState == ModemState.Closed) throw new Exception(StringResources.GetString(34766));
            if (ConnectedState == ModemState.Connecting) throw new Exception(StringResources.GetString(34813));
            if (ConnectedState == ModemState.Connected) throw new Exception(StringResources.GetString(34864));
            if (ConnectedState == ModemState.Answering) throw new Exception(StringResources.GetString(34921));

            if (string.IsNullOrEmpty(PortName))
            {
                HandleStateChangingEvents(ModemState.Faulted);
                LastError = StringResources.GetString(34986);
                return;
            }

            // Dialing is set before the port opens. An Open failure then replaces it with
            // Unavailable for UnauthorizedAccessException, or Faulted for any other exception,
            // with the exception message kept in LastError.
            HandleStateChangingEvents(ModemState.Dialing);
            AttachToModem();

            //if the port is open, close it down first.
            if (serialPort.IsOpen)
            {
                serialPort.Close();
            }

            //open the port so we can read from it
            try
            {
                // Reopening always uses the current PortName, because the port is closed first if
                // it was already open.
                serialPort.PortName = PortName;
                serialPort.Open();
            }
            catch (UnauthorizedAccessException failure)
            {
                LastError = failure.Message;
                HandleStateChangingEvents(ModemState.Unavailable);
                return;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                HandleStateChangingEvents(ModemState.Faulted);
                return;
            }

            // StrReceived is cleared before the first command is written, so any reply stored by
            // TextReceived during the pause belongs to this command.
            StrReceived = "";
            ConnectSubState = ConnectStep.AwaitingOk;

            // UseNumericResponseCodes picks which of two resource commands is sent first;
            // HandleResponseData reads replies in the matching mode.
            if (UseNumericResponseCodes)
                serialPort.Write(StringResources.GetString(35040));
            else
                serialPort.Write(StringResources.GetString(35059));

            // This whole method runs on the caller's thread, so these pauses block the caller.
            // Replies arrive meanwhile on the port's event thread and are handled by the Dialing
            // branch of TextReceived.
            Thread.Sleep(200);

            //send initialization config to modem
            if (!string.IsNullOrEmpty(InitializeConfig))
            {
                // The initialization string is sent only when one is set, followed by the same
                // resource terminator appended to every command.
                ConnectSubState = ConnectStep.AwaitingConnect;
                StrReceived = "";
                serialPort.Write(InitializeConfig + StringResources.GetString(35078));
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// Sets the initialization config and waits for incoming calls.
        /// </summary>
        /// <param name="initializeConfig">The modem initialization config.</param>
        public void Dial(string initializeConfig)
        {
            InitializeConfig = initializeConfig;
            Dial();
        }

        /// <summary>
        /// Resets the ring count, refuses to run while Disconnected, and otherwise starts HangUp on
        /// a new worker thread and returns at once. The final Disconnected change is reached only
        /// when serialPort is null, for example after Dispose.
        /// </summary>
        public void Answer()
        {
            NumRings = 0u;

            if (ConnectedState == ModemState.Disconnected)
                throw new Exception(StringResources.GetString(35081));

            if (serialPort != null)
            {
                WorkerThread = new Thread(HangUp);
                WorkerThread.Start();
                return;
            }

            HandleStateChangingEvents(ModemState.Disconnected);
        }

        /// <summary>
        /// Central transition point. The prior state, new state, StateChanged event and monitor
        /// pulse all happen inside stateLock, so StateChanged handlers run while the lock is held.
        /// Any other thread trying to change state or enter WaitForState blocks until the handlers
        /// return.
        /// </summary>
        private void HandleStateChangingEvents(ModemState stateChangingTo)
        {
            lock (stateLock)
            {
                // The prior state is saved before overwriting, so a StateChanged handler can
                // compare the two through PriorConnectedState.
                PriorConnectedState = ConnectedState;
                ConnectedState = stateChangingTo;

                //just fire the event
                EventHandler<StateChangedEventArgs> handlerCopy = StateChanged;
                // The handler is copied to a local before the null check, so an unsubscribe on
                // another thread between the check and the call cannot make the invocation hit
                // null.
                if (handlerCopy != null)
                    handlerCopy(this, new StateChangedEventArgs(stateChangingTo));

                // Wakes every thread blocked in WaitForState so each re-checks whether the state
                // is now Closed.
                Monitor.PulseAll(stateLock);
            }
        }

        //opens the port, initializes the modem and dials
        private void ConnectWorkerMethod()
        {
            // Runs on the worker thread started by Connect. Any exception not handled inside is
            // only logged, and the state stays whatever it was, typically Connecting.
            try
            {
                //close the port if already open
                if (serialPort.IsOpen)
                    serialPort.Close();

                // LastError is cleared before opening, so a non-empty value later in this method
                // means a handler reported an error during the attempt.
                LastError = "";

                //try to open the port
                try
                {
                    serialPort.PortName = PortName;
                    serialPort.Open();
                }
                catch (UnauthorizedAccessException failure)
                {
                    LastError = failure.Message;
                    HandleStateChangingEvents(ModemState.Unavailable);
                    return;
                }
                catch (Exception ex)
                {
                    LastError = ex.Message;
                    HandleStateChangingEvents(ModemState.Faulted);
                    return;
                }

                // AwaitingOk tells TextReceived to store matching replies in StrReceived while
                // this thread sleeps.
                ConnectSubState = ConnectStep.AwaitingOk;
                StrReceived = "";

                if (UseNumericResponseCodes)
                    serialPort.Write(StringResources.GetString(35040));
                else
                    serialPort.Write(StringResources.GetString(35059));

                // The 200 ms pause is the only synchronisation with the reply. A reply arriving
                // later is not seen by the check below, and the worker continues as if it had not
                // matched.
                Thread.Sleep(200);

                // The stored reply is compared with the resource string that the AwaitingConnect
                // branch of TextReceived also treats as a fault. When it matches, dialing is
                // skipped.
                if (StrReceived != StringResources.GetString(35134))
                {
                    //send initialization config to modem
                    if (!string.IsNullOrEmpty(InitializeConfig))
                    {
                        ConnectSubState = ConnectStep.AwaitingConnect;
                        StrReceived = "";
                        serialPort.Write(InitializeConfig + StringResources.GetString(35078));
                        Thread.Sleep(200);

                        // During the pause, TextReceived may have moved the state to Faulted after
                        // a rejected initialization string. The worker stops here rather than
                        // dialing in any state other than Connecting.
                        if (ConnectedState != ModemState.Connecting)
                            return;
                    }

                    // The dial command is the resource prefix, then the ToneDialing-selected
                    // suffix, then PhoneNumber, then the resource terminator.
                    string dialCommand = StringResources.GetString(35145);
                    if (ToneDialing)
                        dialCommand += StringResources.GetString(35152);
                    else
                        dialCommand += StringResources.GetString(35155);
                    dialCommand += PhoneNumber;
                    dialCommand += StringResources.GetString(35078);

                    // AwaitingDialTone hands control to TextReceived. There, a connect reply moves
                    // the state to Closed, and a failure reply moves it to Disconnected and closes
                    // the port.
                    StrReceived = "";
                    ConnectSubState = ConnectStep.AwaitingDialTone;
                    serialPort.Write(dialCommand);
                }
                else if (LastError.Length == 0)
                {
                    // Faulted is raised here only if no earlier error text was recorded, so an
                    // existing LastError is neither overwritten nor accompanied by a second
                    // Faulted transition.
                    LastError = StringResources.GetString(35158);
                    HandleStateChangingEvents(ModemState.Faulted);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from writing to the port or from Sleep are logged without changing
                // state.
                Logger.Log(LogLevel.ERROR, ex, StringResources.GetString(35193));
            }
        }

        #region Serial Port Event Handlers

        /// <summary>
        /// Handles the serial port being disposed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void serialPort_Disposed(object sender, EventArgs e)
        {
            // Raised when the port itself is disposed; the instance reports Disconnected with a
            // resource error text. Dispose detaches this handler first, so its own disposal does
            // not reach here.
            LastError = StringResources.GetString(35365);
            HandleStateChangingEvents(ModemState.Disconnected);
        }

        /// <summary>
        /// Handles the serial port's error event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void serialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            // Port errors are recorded only while in the Closed state, which is the state reached
            // after a connect reply. In every other state they are ignored.
            if (ConnectedState == ModemState.Closed)
            {
                if (e.EventType == SerialError.Frame)
                    LastError = StringResources.GetString(35402);
                else if (e.EventType == SerialError.Overrun)
                    LastError = StringResources.GetString(35429);
                else if (e.EventType == SerialError.RXOver)
                    LastError = StringResources.GetString(35458);
                else if (e.EventType == SerialError.RXParity)
                    LastError = StringResources.GetString(35505);
                else if (e.EventType == SerialError.TXFull)
                    LastError = StringResources.GetString(35530);
                else
                    LastError = StringResources.GetString(35559);

                HandleStateChangingEvents(ModemState.Faulted);
            }
        }

        /// <summary>
        /// Handles the modem pin changed (CD and ring) event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void serialPort_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            //CD changed
            if (e.EventType == SerialPinChange.CDChanged)
            {
                // Only a falling carrier-detect line acts in Connected, Closed and Answering. Each
                // of these paths resets the ring count, and all but the Connected path also close
                // the port.
                if (ConnectedState == ModemState.Connected)
                {
                    //CD went down, we are disconnected
                    if (!serialPort.CDHolding)
                    {
                        DisconnectState = DisconnectMode.Normal;
                        HandleStateChangingEvents(ModemState.Disconnected);
                        NumRings = 0u;
                    }
                }
                else if (ConnectedState == ModemState.Closed)
                {
                    //CD went down, the carrier was lost
                    if (!serialPort.CDHolding)
                    {
                        LastError = StringResources.GetString(35594);
                        NumRings = 0u;
                        HandleStateChangingEvents(ModemState.Disconnected);
                        if (serialPort.IsOpen)
                            serialPort.Close();
                    }
                }
                else if (ConnectedState == ModemState.Connecting)
                {
                    //CD went up, wait for the connect response
                    if (serialPort.CDHolding)
                    {
                        // While Connecting, a rising carrier moves the sub-step to AwaitingHangup.
                        // TextReceived then waits only for a connect or failure reply in that
                        // step.
                        ConnectSubState = ConnectStep.AwaitingHangup;
                    }
                    else
                    {
                        // A falling carrier while Connecting resets the sub-step to Idle before
                        // the Disconnected transition, so a later attempt does not resume
                        // mid-sequence.
                        ConnectSubState = ConnectStep.Idle;
                        LastError = StringResources.GetString(35594);
                        NumRings = 0u;
                        HandleStateChangingEvents(ModemState.Disconnected);
                        if (serialPort.IsOpen)
                            serialPort.Close();
                    }
                }
                else if (ConnectedState == ModemState.Answering)
                {
                    if (!serialPort.CDHolding)
                    {
                        LastError = StringResources.GetString(35594);
                        NumRings = 0u;
                        HandleStateChangingEvents(ModemState.Disconnected);
                        if (serialPort.IsOpen)
                            serialPort.Close();
                    }
                }
            }

            //a ring event occurs
            if (e.EventType == SerialPinChange.Ring)
            {
                // The ring pin matters only in Ringing, moving the state to Answering; rings are
                // counted from text replies in TextReceived, not here.
                if (ConnectedState == ModemState.Ringing)
                {
                    HandleStateChangingEvents(ModemState.Answering);
                }
            }
        }

        /// <summary>
        /// Handles the data received event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConnectedDataHandler(object sender, SerialDataReceivedEventArgs e)
        {
            // Eof notifications carry no data to read and are ignored.
            if (e.EventType == SerialData.Eof)
                return;

            try
            {
                // The current state picks the reader: in every state except Closed, bytes are
                // parsed as modem replies; in Closed, they are passed on as raw connection data.
                if (ConnectedState != ModemState.Closed)
                    HandleResponseData();
                else
                    HandleConnectedData();
            }
            catch (Exception failure)
            {
                // Any exception from reading or from subscribers' handlers is logged here, so it
                // does not propagate out of the serial port's event thread.
                Logger.Log(LogLevel.ERROR, failure, StringResources.GetString(35619));
            }
        }

        #endregion

        #region Data Handling Routines

        //read modem responses and pass them on
        private void HandleResponseData()
        {
            // Loops until no bytes remain, a read fails, or a reply moves the state to Closed, so
            // several queued replies are handled in one event.
            bool done = false;

            while (!done)
            {
                // The pending count is sampled once per pass and decides both how much to read and
                // whether the loop ends.
                int bytesToRead = serialPort.BytesToRead;

                try
                {
                    if (UseNumericResponseCodes)
                    {
                        if (bytesToRead != 0)
                        {
                            byte[] data = null;

                            // In numeric mode at most 3 bytes are read per pass. For example,
                            // with 7 bytes pending, 3 are read and the loop goes on to read
                            // the other 4.
                            if (3 < bytesToRead)
                                data = new byte[3];
                            else
                                data = new byte[bytesToRead];

                            // Reads at most the sampled count, so this read is not expected to
                            // wait for the read timeout.
                            serialPort.Read(data, 0, data.Length);

                            // The resource substrings are removed and the result trimmed before it
                            // is treated as a reply code.
                            TextReceived(Encoding.ASCII.GetString(data)
                                .Replace(StringResources.GetString(35686), "")
                                .Replace(StringResources.GetString(35078), "")
                                .Trim());
                        }

                        // The loop ends once a pass saw 3 bytes or fewer; with 0 pending, nothing
                        // is read and it ends at once.
                        done = 3 >= bytesToRead;

                        // When fewer than 3 bytes were pending and a reply has just moved the
                        // state to Closed, the remaining input is drained as connection data right
                        // away.
                        if (3 > bytesToRead)
                        {
                            if (ConnectedState == ModemState.Closed)
                                HandleConnectedData();
                        }
                    }
                    else if (bytesToRead != 0)
                    {
                        // Text mode reads one line per pass; a pass with nothing pending sets
                        // done.
                        TextReceived(serialPort.ReadLine().Trim());
                    }
                    else
                    {
                        done = true;
                    }
                }
                catch (IOException)
                {
                    done = true;
                }
                catch (TimeoutException timeout)
                {
                    // A ReadLine timeout means a partial line without a terminator. The bytes
                    // sampled earlier are read raw and passed on untrimmed, and the loop
                    // continues.
                    LastError = timeout.Message;

                    // With 0 bytes sampled, the timeout simply ends the loop.
                    if (bytesToRead != 0)
                    {
                        byte[] data = new byte[bytesToRead];
                        serialPort.Read(data, 0, data.Length);
                        TextReceived(Encoding.ASCII.GetString(data));
                    }
                    else
                    {
                        done = true;
                    }
                }
                catch (Exception ex)
                {
                    LastError = ex.Message;
                    done = true;
                }

                // Once a reply switches to the Closed state, the loop stops; later bytes go to
                // HandleConnectedData on the next DataReceived event.
                if (ConnectedState == ModemState.Closed)
                    done = true;
            }
        }

        //read connected data and send it out to anyone interested
        private void HandleConnectedData()
        {
            // Handlers are copied once, so the subscribers for the whole drain are fixed even if
            // others subscribe or unsubscribe meanwhile.
            EventHandler<BinaryDataEventArgs> binaryHandler = BinaryDataReceived;
            EventHandler<TextDataEventArgs> textHandler = TextDataReceived;

            // With no subscribers, the data is left in the port's buffer unread.
            if (textHandler != null || binaryHandler != null)
            {
                bool clear = false;

                while (!clear)
                {
                    int pos = 0;
                    // The array is cut to the count read before it is passed on. For example,
                    // 40 bytes followed by a read failure gives 40 data bytes.
                    byte[] receivedData = new byte[1100];

                    // Bytes are read one at a time into a 1100-byte chunk. A full chunk leaves
                    // clear false, so another chunk is read; for example, 2500 pending bytes give
                    // chunks of 1100, 1100 and 300.
                    for (; pos < 1100; pos++)
                    {
                        int byteRead = -1;

                        try
                        {
                            // ReadByte waits up to the 200 ms read timeout. The timeout exception,
                            // like any other failure, ends draining after the current chunk.
                            byteRead = serialPort.ReadByte();
                        }
                        catch (Exception)
                        {
                            clear = true;
                            break;
                        }

                        // A -1 result is treated like a failure and also ends draining after this
                        // chunk.
                        if (-1 == byteRead)
                        {
                            clear = true;
                            break;
                        }

                        receivedData[pos] = (byte)byteRead;
                    }

                    // If the first read of a pass fails, pos is 0 and the events still fire with
                    // an empty array.
                    Array.Resize(ref receivedData, pos);

                    // Binary subscribers receive the exact bytes read, including zero bytes.
                    if (binaryHandler != null)
                        binaryHandler(this, new BinaryDataEventArgs(receivedData));

                    if (textHandler != null)
                    {
                        StringBuilder sb = new StringBuilder();
                        int counter = 0;
                        // The dump starts with a line break, so the first value line begins on its
                        // own line; for example, 20 non-zero bytes give a break, 16 values, a
                        // break, then 4 values.
                        sb.AppendLine();

                        foreach (byte value in receivedData)
                        {
                            // Zero bytes are left out of the text dump, genuine zero data
                            // included. Each line holds at most 16 values.
                            if (value != 0)
                            {
                                if (counter == 16)
                                {
                                    counter = 0;
                                    sb.AppendLine();
                                }

                                // Each byte is formatted with a resource format string; counter
                                // tracks only non-zero values written to the current line.
                                sb.AppendFormat(StringResources.GetString(35689), value);
                                counter++;
                            }
                        }

                        // Text subscribers receive one dump per chunk, even when the chunk held
                        // only zero bytes and the dump is a single line break.
                        textHandler(this, new TextDataEventArgs(sb.ToString()));
                    }
                }
            }
        }

        //handles a response line from the modem
        private void TextReceived(string text)
        {
            // Every reply is echoed to TextDataReceived before parsing, with a resource suffix
            // appended; an empty reply is replaced by a fixed resource string.
            EventHandler<TextDataEventArgs> handlerCopy = TextDataReceived;
            if (handlerCopy != null)
            {
                if (!string.IsNullOrEmpty(text))
                    handlerCopy(this, new TextDataEventArgs(text + StringResources.GetString(3618)));
                else
                    handlerCopy(this, new TextDataEventArgs(StringResources.GetString(35708)));
            }

            // Matching is case-insensitive, because the text is uppercased here before any
            // comparison.
            text = text.ToUpper();

            // Closed-state replies only record a connect reply and reset the sub-step; they do not
            // change the state.
            if (ConnectedState == ModemState.Closed)
            {
                if (IsConnectResponse(text))
                {
                    ConnectSubState = ConnectStep.Idle;
                    StrReceived = text;
                }
            }
            else if (ConnectedState == ModemState.Connecting)
            {
                // In the Connecting state, the sub-step set by ConnectWorkerMethod or by the pin
                // handler picks which replies matter. Anything else is ignored.
                if (ConnectSubState == ConnectStep.AwaitingOk)
                {
                    if (text == StringResources.GetString(15005)
                        || text == StringResources.GetString(35723)
                        || text == StringResources.GetString(35134)
                        || text == StringResources.GetString(35726))
                    {
                        StrReceived = text;
                    }
                }
                else if (ConnectSubState == ConnectStep.AwaitingDialTone)
                {
                    if (text == StringResources.GetString(15005)
                        || text == StringResources.GetString(35723)
                        || text == StringResources.GetString(35134)
                        || text == StringResources.GetString(35726))
                    {
                        StrReceived = text;
                    }
                    else if (IsConnectResponse(text))
                    {
                        // A connect reply while dialing out moves the state to Closed, which
                        // releases WaitForState and switches DataReceived to HandleConnectedData.
                        HandleStateChangingEvents(ModemState.Closed);
                    }
                    else if (IsFailureResponse(text))
                    {
                        HandleStateChangingEvents(ModemState.Disconnected);
                        if (serialPort.IsOpen)
                            serialPort.Close();
                    }
                }
                else if (ConnectSubState == ConnectStep.AwaitingAnswer)
                {
                    if (text == StringResources.GetString(15005)
                        || text == StringResources.GetString(35723)
                        || text == StringResources.GetString(35134)
                        || text == StringResources.GetString(35726))
                    {
                        StrReceived = text;
                    }
                }
                else if (ConnectSubState == ConnectStep.AwaitingHangup)
                {
                    if (IsConnectResponse(text))
                    {
                        HandleStateChangingEvents(ModemState.Closed);
                    }
                    else if (IsFailureResponse(text))
                    {
                        HandleStateChangingEvents(ModemState.Disconnected);
                        if (serialPort.IsOpen)
                            serialPort.Close();
                    }
                }
                else if (ConnectSubState == ConnectStep.AwaitingConnect)
                {
                    // A rejected initialization string faults the attempt. LastError is the
                    // resource text followed by the configured string, and ConnectWorkerMethod
                    // stops after its pause because the state is no longer Connecting.
                    if (text == StringResources.GetString(35726) || text == StringResources.GetString(35134))
                    {
                        LastError = StringResources.GetString(35729);
                        LastError = LastError + InitializeConfig;
                        HandleStateChangingEvents(ModemState.Faulted);
                    }
                }
            }
            else if (ConnectedState == ModemState.Dialing)
            {
                // In the Dialing state set by Dial, a connect reply stores the text and moves the
                // state to Closed, while either of the two listed replies moves it to Ringing.
                if (IsConnectResponse(text))
                {
                    StrReceived = text;
                    HandleStateChangingEvents(ModemState.Closed);
                }
                else if (text == StringResources.GetString(35723) || text == StringResources.GetString(15005))
                {
                    StrReceived = text;
                    HandleStateChangingEvents(ModemState.Ringing);
                }
            }
            else if (ConnectedState == ModemState.Ringing || ConnectedState == ModemState.Answering)
            {
                // Once Ringing or Answering, the sub-step is reset to Idle on every reply,
                // whatever the reply is.
                ConnectSubState = ConnectStep.Idle;

                if (text == StringResources.GetString(35786) || text.StartsWith(StringResources.GetString(35789)))
                {
                    StrReceived = text;
                    // Each ring reply increments the count. With the default of 3, the answer
                    // command is written on the third ring and again on every later ring until the
                    // state changes.
                    NumRings++;

                    //answer once enough rings were counted
                    if (NumRings >= RingsToAnswer)
                        serialPort.Write(StringResources.GetString(35798));
                }
                else if (IsConnectResponse(text))
                {
                    StrReceived = text;
                    HandleStateChangingEvents(ModemState.Closed);
                }
                else if (text == StringResources.GetString(15005) || text == StringResources.GetString(35723))
                {
                    StrReceived = text;
                }
                else if (text == StringResources.GetString(35807) || text == StringResources.GetString(35828))
                {
                    HandleStateChangingEvents(ModemState.Disconnected);
                    if (serialPort.IsOpen)
                        serialPort.Close();
                }
            }
            else if (ConnectedState == ModemState.Connected)
            {
                // A Forced disconnect mode is consumed by the next reply, which resets it to
                // Normal and moves the state to Disconnected.
                if (DisconnectState == DisconnectMode.Forced)
                {
                    DisconnectState = DisconnectMode.Normal;
                    HandleStateChangingEvents(ModemState.Disconnected);
                    StrReceived = text;
                }

                // Any reply while Connected clears the ring count.
                NumRings = 0u;
            }
        }

        /// <summary>
        /// A reply counts as a connect when it starts with one resource prefix or equals any of
        /// twelve resource strings; comparison is exact against the already uppercased text.
        /// </summary>
        private bool IsConnectResponse(string response)
        {
            return response.StartsWith(StringResources.GetString(35831))
                || response == StringResources.GetString(35846)
                || response == StringResources.GetString(35849)
                || response == StringResources.GetString(35852)
                || response == StringResources.GetString(35857)
                || response == StringResources.GetString(35862)
                || response == StringResources.GetString(35867)
                || response == StringResources.GetString(35872)
                || response == StringResources.GetString(35877)
                || response == StringResources.GetString(35882)
                || response == StringResources.GetString(35887)
                || response == StringResources.GetString(35892)
                || response == StringResources.GetString(35897);
        }

        /// <summary>
        /// A reply counts as a failure when it equals one of eight resource strings; two of them
        /// also end a call in the Ringing/Answering branch of TextReceived.
        /// </summary>
        private bool IsFailureResponse(string response)
        {
            return response == StringResources.GetString(35902)
                || response == StringResources.GetString(35911)
                || response == StringResources.GetString(35934)
                || response == StringResources.GetString(35807)
                || response == StringResources.GetString(35953)
                || response == StringResources.GetString(35956)
                || response == StringResources.GetString(35959)
                || response == StringResources.GetString(35828);
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Dispose function - will pull the rug out from a current connection attempt.
        /// </summary>
        public void Dispose()
        {
            // After the first call, serialPort is null, so a second Dispose does nothing.
            if (serialPort != null)
            {
                //unhook events from the serial port
                serialPort.ErrorReceived -= serialPort_ErrorReceived;
                // Error and Disposed handlers are detached first, so disposing the port below
                // neither records errors nor raises a Disconnected change.
                serialPort.Disposed -= serialPort_Disposed;

                //if we're online, close 'er down
                if (ConnectedState == ModemState.Closed)
                    HangUp();

                //let the modem close
                if (ConnectedState == ModemState.Connected)
                    Thread.Sleep(2200);

                //unhook the final serial port events
                serialPort.PinChanged -= serialPort_PinChanged;
                serialPort.DataReceived -= ConnectedDataHandler;

                //done with serial port
                serialPort.Dispose();
                // Clearing the field makes a later Answer call skip HangUp and report Disconnected
                // directly.
                serialPort = null;
            }
        }

        /// <summary>
        /// Waits until the modem is online or the timeout elapses.
        /// </summary>
        /// <param name="timeout">The timeout in milliseconds.</param>
        /// <returns>True if the state was reached, false otherwise.</returns>
        internal bool WaitForState(int timeout)
        {
            // Uses an absolute deadline, so wake-ups from unrelated transitions do not extend the
            // wait. For example, with timeout 5000 and a pulse after 1200 ms, the next wait gets
            // about 3800 ms.
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeout);

            lock (stateLock)
            {
                while (!IsClosed())
                {
                    // The remaining time is recomputed after each wake-up; a zero or negative
                    // value ends the wait with false.
                    int remaining = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                    if (remaining <= 0)
                        return false;

                    // Monitor.Wait releases stateLock while waiting, which lets
                    // HandleStateChangingEvents enter, change the state and pulse the waiter
                    // awake.
                    Monitor.Wait(stateLock, remaining);
                }

                return true;
            }
        }

        private bool IsClosed()
        {
            return ConnectedState == ModemState.Closed;
        }

        #endregion

        #region Event Argument Interface

        //Binary data event arguments
        public sealed class BinaryDataEventArgs : EventArgs
        {
            /// <summary>
            /// Holds the chunk exactly as read; HandleConnectedData resizes the array to the count
            /// actually read before constructing this.
            /// </summary>
            public BinaryDataEventArgs(byte[] data)
            {
                DataReceived = data;
            }

            public byte[] DataReceived { get; private set; }
        }

        //Text data event arguments
        public sealed class TextDataEventArgs : EventArgs
        {
            public TextDataEventArgs(string data)
            {
                DataReceived = data;
            }

            public string DataReceived { get; private set; }
        }

        //connection state changed event arguments
        public sealed class StateChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Carries only the new state; the state before the transition is in
            /// PriorConnectedState.
            /// </summary>
            public StateChangedEventArgs(ModemState state)
            {
                State = state;
            }

            public ModemState State { get; private set; }
        }

        #endregion

        /// <summary>
        /// Closed is the state entered on a connect reply. WaitForState waits for it, and
        /// ConnectedDataHandler treats data received in it as connection data rather than modem
        /// replies.
        /// </summary>
        public enum ModemState
        {
            Closed = 0,
            Disconnected = 1,
            Connecting = 2,
            Connected = 3,
            Unavailable = 4,
            Faulted = 5,
            Ringing = 6,
            Dialing = 7,
            Answering = 8,
            Suspended = 9
        }

        /// <summary>
        /// Sub-steps of an outgoing attempt, set by ConnectWorkerMethod and the pin handler, and
        /// read by the Connecting branch of TextReceived.
        /// </summary>
        private enum ConnectStep
        {
            Idle = 0,
            AwaitingOk = 1,
            AwaitingConnect = 2,
            AwaitingDialTone = 3,
            AwaitingAnswer = 4,
            AwaitingHangup = 5,
            AwaitingCarrier = 6
        }

        private enum ResultCode
        {
            Ok = 0,
            Connect = 1,
            Ring = 2,
            NoCarrier = 3,
            Error = 4,
            NoDialTone = 5,
            Busy = 6,
            NoAnswer = 7,
            Prompt = 8,
            Unknown = 9
        }

        /// <summary>
        /// Forced is checked and reset to Normal in the Connected branch of TextReceived; the pin
        /// handler sets Normal when the carrier drops while Connected.
        /// </summary>
        private enum DisconnectMode
        {
            Normal = 0,
            Hangup = 1,
            Forced = 2
        }
    }
}
