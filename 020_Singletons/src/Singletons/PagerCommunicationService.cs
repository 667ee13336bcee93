/*
 * Sends queued pager messages to a device over a TCP or serial link, opening the link on demand
 * and closing it after a period of inactivity or after a configured number of messages.
 * ProcessMessage drives each cycle: it dequeues one message, closes an idle link, reopens through
 * OpenConnection (which runs a two-step handshake), then SendMessageToDevice formats, writes and
 * checks the reply. A non-null _stream marks an open link, and OpenConnection and CloseConnection
 * both test it, so neither runs twice in a row. State reports and sleeps are skipped unless
 * currentState2 is Level2.On.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.Communication.Interfaces;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Logging;

namespace Singletons
{
    /// <summary>
    /// This Communication service is used for sending messages to a Pager device on a Modem connection
    /// </summary>
    public class PagerCommunicationService : ThreadedMessageService
    {
        #region Private Fields
        /// <summary>
        /// Underlying link stream; null means no open connection, and OpenConnection and
        /// CloseConnection both rely on that.
        /// </summary>
        private Stream _stream;

        /// <summary>
        /// Synchronized wrapper over _stream used for every read; replaced on each open.
        /// </summary>
        private Stream _reader;

        /// <summary>
        /// Synchronized wrapper over the same stream used for every write.
        /// </summary>
        private Stream _writer;

        /// <summary>
        /// Despite the name, this counts messages sent on the current connection: it is reset on
        /// open, incremented per send, and compared with TAPMaxMessagesPerConnection.
        /// </summary>
        private Int32 _communicationFailedCounter;

        /// <summary>
        /// Time of the last handshake or send; the idle check in ProcessMessage measures against
        /// it.
        /// </summary>
        private DateTime _lastMessage = DateTime.MinValue;

        /// <summary>
        /// When false, SetRunningState turns a Running report into Failed; it is set true only
        /// after a message is sent successfully.
        /// </summary>
        private bool _lastConnectSuccessful = true;

        /// <summary>
        /// A reply equal to this exact two-character string counts as success in IsSuccessResponse.
        /// </summary>
        private static String _characterIgnoreList = "\x06\r";
        #endregion

        #region Properites
        /// <summary>
        /// The Pager Service Settings, which are the service's configuration
        /// </summary>
        public IXLAVO.Integriti.Common.Communication.PagerServiceSettings Settings
        {
            // The "as" cast yields null if the stored settings are another type, and every member
            // access through it would then throw.
            get { return this.settings as IXLAVO.Integriti.Common.Communication.PagerServiceSettings; }
        }
        #endregion

        #region Protected Methods
        protected override bool TryStart()
        {
            try
            {
                // Waits before the first connect, as CloseConnection does after a disconnect.
                this.WaitIfRunning(this.Settings.TAPQuietTimeAfterDisconnectMS);
                this.OpenConnection();
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "PagerService[{0}] Initialising Failed", this.Settings.Name);
                // A failed connect is logged and reported, but base.TryStart still runs, so later
                // ProcessMessage calls retry the connection.
                _lastConnectSuccessful = false;
                this.SetRunningState(RunningStates.Failed, "::Initialise Failed to connect");
            }

            return base.TryStart();
        }

        public override void Reset()
        {
            // Nothing to do while currentState2 still has its default value.
            if (this.currentState2 == default(Level2))
                return;
            try
            {
                // Closing first sends the end sequence to the device before the base class resets
                // its own state.
                this.CloseConnection("::StopCommunication Called");
                base.Reset();
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, ResourceStrings.FromMilliseconds(133708));
            }
        }

        public override CommonMessageServiceSettings GetSettings()
        {
            return this.Settings.CommonMessageSettings;
        }

        protected override void ProcessMessage()
        {
            CommunicationMessage message;
            // Locked because the queue is shared with the code that enqueues messages.
            lock (this.messageQueue)
                message = this.messageQueue.Dequeue();

            if (message != null)
                this.OnStatusChanged(new MessageStatusEventArgs(message.ID, CommunicationMessageStatus.Processing, "Sending pager message to the device"));

            if (_stream != null)
            {
                TimeSpan timeSinceLastMessage = DateTime.Now.Subtract(_lastMessage);
                // For example, with TAPSessionTimeoutMS 30000 and a last send 45 s ago, the link
                // is closed here and reopened below. This check runs even when the dequeued
                // message is null.
                if (timeSinceLastMessage.TotalMilliseconds > this.Settings.TAPSessionTimeoutMS)
                {
                    this.CloseConnection("::ProcessNextMessage");
                }
            }


            if (message == null)
                return;

            try
            {
                // Returns at once if the link is still open; otherwise connects and runs the
                // handshake.
                this.OpenConnection();
                this.SendMessageToDevice(message as PagerCommunicationMessage);

                _lastConnectSuccessful = true;

                RunningStates communicationState = RunningStates.Running;

                // Reported as Running only while _lastConnectSuccessful is true, which was set
                // just above.
                this.SetRunningState(communicationState, string.Format("::ProcessNextMessage ABC Completed {0}", DateTime.Now));

                this.OnStatusChanged(new MessageStatusEventArgs(message.ID, CommunicationMessageStatus.Completed, "Sent pager message successfully"));
                this.WaitIfRunning(this.Settings.TAPMessageCoolDownMS);
                return;
            }
            catch (Exception ex)
            {
                // The close runs before the flag is cleared, so its own Running report can still
                // go out; the Failed report follows two lines later.
                this.CloseConnection("::ProcessNextMessage Failed");
                _lastConnectSuccessful = false;
                Log.WriteException(LogLevel.ERROR, ex, "PagerService[{0}] Processing Message Failed", this.Settings.Name);

                this.OnStatusChanged(new MessageStatusEventArgs(message.ID, CommunicationMessageStatus.Failed, ex.Message));
                this.SetRunningState(RunningStates.Failed, "::ProcessNextMessage Failed to connect");
                // Delays the next message by RetryTimeMS after any failure.
                this.WaitIfRunning(this.Settings.ConnectionSettings.RetryTimeMS);

                return;
            }
            finally
            {
                // Runs after both returns, so a link is closed once it has carried
                // TAPMaxMessagesPerConnection messages, even on the success path.
                if (_communicationFailedCounter >= this.Settings.TAPMaxMessagesPerConnection)
                {
                    this.CloseConnection("::_connectionFailedCounter >= this.PagerServiceSettings.ConnectionStateChangedLimit");
                }
            }
        }

        /// <summary>
        /// Sends a message to the device connection
        /// </summary>
        /// <param name="message">The message to be sent</param>
        private void SendMessageToDevice(PagerCommunicationMessage message)
        {
            String formattedMessage = message.Content;

            // Other handling settings send the content unchanged. ASCII encoding replaces
            // characters outside ASCII with '?' in both cases below.
            switch (this.Settings.SpecialCharHandling)
            {
                case PagerServiceSettings.SpecialCharacterHandling.Strip:
                    {
                        // Drops every byte below 32; for example "A\nB" is sent as "AB".
                        formattedMessage = System.Text.Encoding.ASCII.GetString(System.Text.Encoding.ASCII.GetBytes(formattedMessage).Where(c => c >= 32).ToArray());
                    }
                    break;
                case PagerServiceSettings.SpecialCharacterHandling.Escape:
                    {
                        // Each byte below 32 becomes the two bytes 0x1A and 0x40 plus its value;
                        // for example '\n' (0x0A) becomes 0x1A 0x4A.
                        formattedMessage = System.Text.Encoding.ASCII.GetString(System.Text.Encoding.ASCII.GetBytes(formattedMessage).SelectMany(c =>
                        {
                            if (c < 32)

                                return new byte[] { 0x1a, (byte)(0x40 + c) };
                            return new byte[] { c };
                        }
                        ).ToArray());
                    }
                    break;
            }

            PagerMessage pagerMessage = new PagerMessage(LiftState.Pending);
            pagerMessage.DestinationPagerID = message.Destination;
            pagerMessage.Content = formattedMessage;

            // Counted and timed before the write, so a send that fails still counts toward the
            // per-connection limit.
            _communicationFailedCounter++;
            _lastMessage = DateTime.Now;

            this.WriteMessageToDevice(pagerMessage);
            Log.Write(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(134021), this.Settings.Name, message.Destination);

            // The read blocks until the reply ends with the expected terminator or the stream
            // reports end of data. On TCP the receive timeout set in OpenConnection ends the wait
            // for a silent device.
            String response = this.ReadUntilCarriageReturn(string.Format(ResourceStrings.FromMilliseconds(1800), '\r'));

            if (this.IsSuccessResponse(response))
            {
                Log.Write(LogLevel.INFO, ResourceStrings.FromMilliseconds(134086), this.Settings.Name, response);
                return;
            }

            // Any reply that IsSuccessResponse rejects fails the message; ProcessMessage catches
            // this and closes the link.
            throw new Exception(string.Format(ResourceStrings.FromMilliseconds(134139), message.ID, message.Destination, response));
        }

        #endregion
        #region Private Methods
        private bool IsSuccessResponse(String response)
        {
            // Because && binds tighter than ||, the configured TAPOkResponse is checked only when
            // it is non-empty. The reply is never null here, since ReadUntilCarriageReturn always
            // returns a string or throws.
            if (response == _characterIgnoreList
                || response.StartsWith(ResourceStrings.FromMilliseconds(134293))
                || response.StartsWith(ResourceStrings.FromMilliseconds(134304))
                || response.StartsWith(ResourceStrings.FromMilliseconds(117839))
                || response.Contains(ResourceStrings.FromMilliseconds(134311))
                || !string.IsNullOrEmpty(this.Settings.TAPOkResponse) && response.Contains(this.Settings.TAPOkResponse))
                return true;

            return false;
        }

        /// <summary>
        /// Reads from the device connection until a correctly ended message is received
        /// </summary>
        /// <returns></returns>
        private String ReadUntilCarriageReturn(String readUntilEnd)
        {
            Byte[] singleByte = new byte[1];
            StringBuilder sb = new StringBuilder();

            try
            {
                // Reads one byte per call and casts it straight to a char, so byte values map
                // directly to character codes.
                while (true)
                {
                    // A zero-byte read means the stream has ended; timeouts from either connection
                    // type arrive as exceptions instead.
                    if (_reader.Read(singleByte, 0, singleByte.Length) == 0)
                        throw new Exception("ReadUntilCarriageReturn Failed to read!");
                    sb.Append((char)singleByte[0]);
                    // If the service leaves Level2.On, the partial data read so far is returned
                    // and then judged by the caller.
                    if (this.currentState2 != Level2.On)
                        break;
                    if (CheckEnd(sb, readUntilEnd))
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logged only at TRACE level because the exception is rethrown to the caller,
                // which logs it again.
                Log.WriteException(LogLevel.TRACE, ex, "PagerService[{0}] Failed to read until End: ReadUntilEnd=\"{1}\" DataRead=\"{2}\"", this.Settings.Name, readUntilEnd, sb.ToString());
                throw;
            }

            return sb.ToString();
        }

        protected void SetRunningState(RunningStates state, string status)
        {
            // State changes are reported only while currentState2 is Level2.On.
            if (this.currentState2 != Level2.On)
                return;

            // Keeps a Running report from hiding a connection that has not succeeded since it last
            // failed.
            if (!_lastConnectSuccessful && state == RunningStates.Running)
                state = RunningStates.Failed;

            ServiceStateEventArgs message = new ServiceStateEventArgs(this.Settings.ID, state, status);

            this.RaiseStateChanged(message, true);
        }

        /// <summary>
        /// True when the builder ends with the given text, compared from the last character
        /// backward. For example, "OK\r" against "\r" compares index 2 with index 0 and matches. An
        /// empty terminator always matches.
        /// </summary>
        private static bool CheckEnd(StringBuilder _subJob, String process)
        {
            if (_subJob.Length < process.Length)
                return false;

            for(int i =0;i < process.Length;i++)
            {
                if (_subJob[(_subJob.Length - 1) - i] != process[(process.Length - 1) - i])
                    return false;
            }

            return true;
        }

        private void OpenConnection()
        {
            if (_stream != null)
                return;

            // The per-connection message count restarts with each new link.
            _communicationFailedCounter = 0;

            String lComment = "";

            switch (this.Settings.ConnectionSettings.ConnectionType)
            {
                case EConnectionType.TcpClient:
                    {
                        TcpClient _tcpClient = new TcpClient();

                        _tcpClient.LingerState.Enabled = false;
                        _tcpClient.NoDelay = true;

                        IPAddress lDestination;
                        // An IP literal connects directly; any other text is passed to Connect as
                        // a host name.
                        if (IPAddress.TryParse(this.Settings.ConnectionSettings.RemoteServerIP, out lDestination))
                        {
                            _tcpClient.Connect(lDestination, this.Settings.ConnectionSettings.Port);
                        }
                        else
                        {
                            _tcpClient.Connect(this.Settings.ConnectionSettings.RemoteServerIP, this.Settings.ConnectionSettings.Port);
                        }

                        _tcpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, true);
                        _tcpClient.SendTimeout = 5000;
                        // The 5000 ms receive timeout stops a read from waiting forever on a
                        // silent device.
                        _tcpClient.ReceiveTimeout = 5000;

                        _stream = _tcpClient.GetStream();
                        // Reader and writer wrap the same stream, so reads and writes on it are
                        // synchronized.
                        _reader = Stream.Synchronized(_stream);
                        _writer = Stream.Synchronized(_stream);

                        lComment = string.Format("[{0}]", _tcpClient.Client.RemoteEndPoint.ToString());
                    }
                    break;
                case EConnectionType.Serial:
                    {
                        SerialPort serialPort = new SerialPort();

                        serialPort.PortName = this.Settings.ConnectionSettings.SerialPortName;
                        serialPort.BaudRate = this.Settings.ConnectionSettings.BaudRate;
                        serialPort.DataBits = this.Settings.ConnectionSettings.DataBits;
                        serialPort.StopBits = this.Settings.ConnectionSettings.StopBits;
                        serialPort.Parity = this.Settings.ConnectionSettings.Parity;
                        serialPort.Handshake = this.Settings.ConnectionSettings.Handshake;
                        // Serial reads and writes also time out after 5000 ms, throwing instead of
                        // blocking.
                        serialPort.ReadTimeout = 5000;
                        serialPort.WriteTimeout = 5000;

                        serialPort.Open();

                        _stream = serialPort.BaseStream;
                        _reader = Stream.Synchronized(_stream);
                        _writer = Stream.Synchronized(_stream);

                        lComment = string.Format("[{0}]", serialPort.PortName);
                    }
                    break;
            }

            // Handshake: each message written must be answered with its terminator before the next
            // step. A failure propagates to the caller after _stream is already set.
            this.WriteMessageToDevice(new PagerMessage(LiftState.Unknown));
            String lDest = this.ReadUntilCarriageReturn("\r");
            this.WriteMessageToDevice(new PagerMessage(LiftState.Idle));
            String lResult = this.ReadUntilCarriageReturn(string.Format(ResourceStrings.FromMilliseconds(134555), '\r'));

            Log.Write(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(134566), this.Settings.Name, lComment, lResult);

            // Starts the idle timer from the moment of connection, so a fresh link is not closed
            // as idle before its first message.
            _lastMessage = DateTime.Now;
            // Reported as Failed instead while _lastConnectSuccessful is false, which lasts until
            // a message is sent successfully.
            this.SetRunningState(RunningStates.Running, ResourceStrings.FromMilliseconds(134671));
        }

        /// <summary>
        /// The Writes a message to the device
        /// </summary>
        /// <param name="message">The message to write</param>
        private void WriteMessageToDevice(PagerMessage message)
        {
            Byte[] encodedMessage = message.ToBytes();
            _writer.Write(encodedMessage, 0, encodedMessage.Length);
            // Flushes so that each message reaches the device before the reply is read.
            _writer.Flush();
        }

        private void CloseConnection(String reason)
        {
            if (_stream == null)
                return;

            try
            {
                // The end sequence is best effort: a write or read failure is logged, and the link
                // is closed anyway.
                this.WriteMessageToDevice(new PagerMessage(LiftState.Faulted));
                String lDest = this.ReadUntilCarriageReturn(string.Format(ResourceStrings.FromMilliseconds(10844), '\u0004', '\r'));
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "PagerService[{0}] Failed to Close the Connection correctly ", this.Settings.Name);
            }
            finally
            {
                try
                {
                    _stream.Close();
                }
                catch
                {

                    // Its not important that this works !
                }

                // Clearing this marks the link closed, so the next OpenConnection creates a new
                // one.
                _stream = null;

                Log.Write(LogLevel.DEBUG, "PagerService[{0}] [{1}] Closing Connection: Counter:{2}",
                    this.Settings.Name,
                    reason,
                    _communicationFailedCounter);

                this.SetRunningState(RunningStates.Running, "::CloseConnection Called");
                // The quiet time also delays any immediate reconnect, because the next
                // OpenConnection can only follow this call.
                this.WaitIfRunning(this.Settings.TAPQuietTimeAfterDisconnectMS);
            }
        }

        private void WaitIfRunning(int milliseconds)
        {
            // Skips the sleep unless the service is on, so stopping or resetting does not wait out
            // delays.
            if (this.currentState2 != Level2.On)
                return;

            // Blocks the calling thread, which is the one that processes messages, for the whole
            // interval.
            Thread.Sleep(milliseconds);
        }
        #endregion
    }
}
