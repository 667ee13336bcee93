/*
 * Defines the request and reply messages exchanged with an external CCTV viewer, and
 * ViewerIPCServices, which carries such messages over a pair of named pipes. Each side sends on a
 * pipe it serves and receives by connecting as a client to the pipe the other side serves, with
 * both names derived from one shared pipe name. Start launches a background thread that reads
 * length-prefixed frames, deserializes them and raises MessageReceived. BroadcastMessage
 * serializes a message and writes the same framing once the sender pipe has a connection. Start
 * must be called before sending, because BroadcastMessage drops messages while not listening, and
 * Stop or Dispose ends both directions.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO.Pipes;
using System.Runtime.Serialization;
using System.IO;
using IXLAVO.ORM;
using IXLAVO.Logging;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Util.CompactSerializer;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
    #region Playback Code

    /// <summary>
    /// Sends Playback commands (AdvancedCCTVPlaybackControlRequest)
    /// </summary>
    public class SendPlaybackIPCMessage : ViewerIPCMessage
    {
        /// <summary>
        /// Each request takes the processor type it is addressed to, and each reply class shown
        /// reports the same RequestType as its request.
        /// </summary>
        public SendPlaybackIPCMessage(ProcessorType targetProcessorType)
        {
            TargetProcessorType = targetProcessorType;
        }

        public override RequestType Type
        {
            get { return RequestType.SendPlaybackCommand; }
        }

        AdvancedCCTVPlaybackControlRequest m_commandParams;
        /// <summary>
        /// Holds the playback command to carry; it is null until set, since the constructor does
        /// not require it.
        /// </summary>
        public AdvancedCCTVPlaybackControlRequest CommandParams
        {
            get { return m_commandParams; }
            set { m_commandParams = value; }
        }
    }

    /// <summary>
    /// Send Playback Reply Message
    /// </summary>
    public class SendPlaybackIPCMessageReply : CCTVIPCMessage
    {
        public SendPlaybackIPCMessageReply()
        {
            // Success starts false, so a reply whose handler never sets it reports failure.
            m_success = false;
        }

        bool m_success;

        public bool Success
        {
            get { return m_success; }
            set { m_success = value; }
        }

        public override RequestType Type
        {
            get { return RequestType.SendPlaybackCommand; }
        }
    }

    /// <summary>
    /// Get Playback mode
    /// </summary>
    public class GetPlaybackModeIPCMessage : ViewerIPCMessage
    {
        public GetPlaybackModeIPCMessage(ProcessorType targetProcessorType)
        {
            TargetProcessorType = targetProcessorType;
        }

        public override RequestType Type
        {
            get { return RequestType.GetPlaybackMode; }
        }
    }

    /// <summary>
    /// GetPlaybackModeIPCMessageReply Reply Message
    /// </summary>
    public class GetPlaybackModeIPCMessageReply : CCTVIPCMessage
    {
        public GetPlaybackModeIPCMessageReply()
        {
            // Stop is reported as the mode until the handler sets the current one.
            m_currentMode = PlaybackCommand.Stop;
        }

        PlaybackCommand m_currentMode;

        public PlaybackCommand CurrentMode
        {
            get { return m_currentMode; }
            set { m_currentMode = value; }
        }

        public override RequestType Type
        {
            get { return RequestType.GetPlaybackMode; }
        }
    }
    #endregion Playback Code

    #region StreamingProfile Code

    /// <summary>
    /// StreamingProfile - Get Streaming Profile
    /// </summary>
    public class GetStreamingProfilesCommandIPCMessage : ViewerIPCMessage
    {
        public GetStreamingProfilesCommandIPCMessage(ProcessorType targetProcessorType)
        {
            TargetProcessorType = targetProcessorType;
        }

        public override RequestType Type
        {
            get { return RequestType.GetStreamingProfiles; }
        }
    }

    public class GetStreamingProfilesCommandIPCMessageReply : CCTVIPCMessage
    {
        public GetStreamingProfilesCommandIPCMessageReply()
        {

        }

        public override RequestType Type
        {
            get { return RequestType.GetStreamingProfiles; }
        }

        /// <summary>
        /// Starts as an empty list, so a reply listing no profiles carries an empty list rather
        /// than null unless the setter assigns null.
        /// </summary>
        List<StreamingProfileDetails> m_streamingProfiles = new List<StreamingProfileDetails>();

        public List<StreamingProfileDetails> StreamingProfiles
        {
            get { return m_streamingProfiles; }
            set { m_streamingProfiles = value; }
        }
    }

    /// <summary>
    /// StreamingProfile - Set Streaming Profile
    /// </summary>
    public class SetStreamingProfileCommandIPCMessage : ViewerIPCMessage
    {
        public SetStreamingProfileCommandIPCMessage(ProcessorType targetProcessorType)
        {
            TargetProcessorType = targetProcessorType;
        }

        public override RequestType Type
        {
            get { return RequestType.SetStreamingProfile; }
        }
         /// <summary>
         /// Identifies the profile to select on the target; it is null until set.
         /// </summary>
         string m_streamingProfileID;

        public string StreamingProfileID
        {
            get { return m_streamingProfileID; }
            set { m_streamingProfileID = value; }
        }
    }
    #endregion StreamingProfile Code

    #region ScanID Code

    /// <summary>
    /// ScanID - Scan ID with External Scan Id Device
    /// </summary>
    public class GetIdScannerDataIPCMessage : ViewerIPCMessage
    {
        public GetIdScannerDataIPCMessage(ProcessorType targetProcessorType)
        {
            TargetProcessorType = targetProcessorType;
        }

        public override RequestType Type
        {
            get { return RequestType.GetIdScannerData; }
        }

        Integration.IntegritiInterface.ScanIdRequestParams m_scanIdParams;
        public Integration.IntegritiInterface.ScanIdRequestParams ScanIdParams
        {
            get { return m_scanIdParams; }
            set { m_scanIdParams = value; }
        }
    }

    public class GetIdScannerDataIPCMessageReply : CCTVIPCMessage
    {
        public GetIdScannerDataIPCMessageReply()
        {

        }

        public override RequestType Type
        {
            get { return RequestType.GetIdScannerData; }
        }

        Integration.IntegritiInterface.ScanIdRequestResult m_scanIdData;
        public Integration.IntegritiInterface.ScanIdRequestResult ScanIdData
        {
            get { return m_scanIdData; }
            set { m_scanIdData = value; }
        }
    }
    #endregion ScanID Code

    #region ChildDevices Code

    /// <summary>
    /// Retrieves the Child Devices of an External Viewer Device
    /// </summary>
    public class GetChildDevicesIPCMessage : ViewerIPCMessage
    {
        public GetChildDevicesIPCMessage(ProcessorType targetProcessorType)
        {
            TargetProcessorType = targetProcessorType;
        }

        public override RequestType Type
        {
            get { return RequestType.GetChildDevices; }
        }

        Integration.IntegritiInterface.GetChildDevicesRequestParams m_requestParams;
        public Integration.IntegritiInterface.GetChildDevicesRequestParams RequestParams
        {
            get { return m_requestParams; }
            set { m_requestParams = value; }
        }
    }

    /// <summary>
    /// Gets the Camera Devices linked to an External Viewer Device
    /// </summary>
    public class GetChildDevicesIPCMessageReply : ViewerIPCMessage
    {
        public GetChildDevicesIPCMessageReply()
        {

        }

        public override RequestType Type
        {
            get { return RequestType.GetChildDevices; }
        }

        /// <summary>
        /// Unlike StreamingProfiles, this list has no initial value and stays null until set.
        /// </summary>
        List<DeviceInfo> m_childDevices;
        public List<DeviceInfo> ChildDevices
        {
            get { return m_childDevices; }
            set { m_childDevices = value; }
        }
    }

    #endregion ChildDevices Code
    #region State Code

    /// <summary>
    /// Tells the Viewer when a Device's state has changed.
    /// </summary>
    public class NotifyStateUpdateIPCMessage : CCTVIPCMessage
    {
        public NotifyStateUpdateIPCMessage()
        {
        }

        public override RequestType Type
        {
            get { return RequestType.NotifyStateUpdate; }
        }

        /// <summary>
        /// Together these say which device changed, its new DeviceState and a free-text status;
        /// none is required, so an unset DeviceId is Guid.Empty.
        /// </summary>
        Guid m_deviceId;
        DeviceState m_state;
        string m_status;

        public Guid DeviceId
        {
            get
            {
                return m_deviceId;
            }
            set
            {
                m_deviceId = value;
            }
        }
        public DeviceState State
        {
            get
            {
                return m_state;
            }
            set
            {
                m_state = value;
            }
        }
        public string Status
        {
            get
            {
                return m_status;
            }
            set
            {
                m_status = value;
            }
        }
    }
    #endregion State Code

    #region License Code

    /// <summary>
    /// Viewer Requests a refresh of the License Integrity
    /// </summary>
    public class RequestLicenseInfoIPCMessage : CCTVIPCMessage
    {
        public RequestLicenseInfoIPCMessage()
        {
        }

        /// <summary>
        /// Both this request and LicenseInfoIPCMessage, which carries the answer, report
        /// RequestType.LicenseInfo, so Type alone does not tell them apart.
        /// </summary>
        public override RequestType Type
        {
            get { return RequestType.LicenseInfo; }
        }
    }

    /// <summary>
    /// Carries the license XML
    /// </summary>
    public class LicenseInfoIPCMessage : CCTVIPCMessage
    {
        public LicenseInfoIPCMessage()
        {
        }

        public override RequestType Type
        {
            get { return RequestType.LicenseInfo; }
        }
        string m_licenseInfoXml;
        public string LicenseInfoXml
        {
            get
            {
                return m_licenseInfoXml;
            }
            set
            {
                m_licenseInfoXml = value;
            }
        }
    }
    #endregion License Code

    public class ViewerIPCServices : IMessagingServices, IDisposable
    {
        /// <summary>
        /// The receiver is the client end of the peer's sender pipe, and m_senderPipe is the server
        /// end that the peer's receiver connects to.
        /// </summary>
        NamedPipeClientStream m_receiverPipe;
        NamedPipeServerStream m_senderPipe;
        string m_receiverPipeName;

        /// <summary>
        /// The receive thread reads this flag without a lock, hence volatile. It gates the receive
        /// loop, BroadcastMessage, and whether errors are logged.
        /// </summary>
        private volatile bool m_bListening;

        private Thread m_installPipeThread;
        private IFormatter m_deserialiser;
        private IFormatter m_serialiser;
        /// <summary>
        /// _syncLock guards Start and Stop. _syncLooping keeps concurrent BroadcastMessage calls
        /// from interleaving their length and body writes on the pipe.
        /// </summary>
        private readonly object _syncLock = new Object();
        private readonly object _syncLooping = new Object();
        /// <summary>
        /// The connection callback sets this whether or not the connection succeeded, and nothing
        /// resets it.
        /// </summary>
        ManualResetEvent _waitForSenderPipeConnection = new System.Threading.ManualResetEvent(false);

        public ViewerIPCServices(string pipeName,bool clientSide)
        {
            //create names for the pipes based on the pipname string passed in
            //identifying them as server or client isn't as important as just having the pipes accessed in the correct
            //spot later
            string serverPipeString=pipeName+(clientSide?"_To_Client":"_To_Server");
            // For pipeName "X" with clientSide true, this side receives from "X_To_Client" and
            // sends on "X_To_Server". A peer built with clientSide false gets the reverse, so each
            // receiver connects to the other side's sender.
            string clientPipeString=pipeName+(clientSide?"_To_Server":"_To_Client");

            
            m_receiverPipeName = serverPipeString;
            // Start disposes this stream and replaces it before the receive thread uses it.
            m_receiverPipe = new NamedPipeClientStream(".", serverPipeString, PipeDirection.In);
            
            // The sender is an outbound server allowing up to 10 instances, in byte mode, with
            // asynchronous waits so the constructor does not block until the peer connects.
            m_senderPipe = new NamedPipeServerStream(
                                clientPipeString,
                                PipeDirection.Out, 
                                10, 
                                PipeTransmissionMode.Byte, 
                                PipeOptions.Asynchronous);


            // Waiting starts here, before Start, so the peer can connect to this side's sender
            // while the receiver is still idle.
            m_senderPipe.BeginWaitForConnection(new AsyncCallback(WaitForSenderPipeConnection_Callback), null);

            m_deserialiser = new Util.CompactSerializer.Formatter();
            m_serialiser = new Util.CompactSerializer.Formatter();
        }

        private void WaitForSenderPipeConnection_Callback(IAsyncResult iar)
        {
            try
            {
                // End waiting for the connection
                m_senderPipe.EndWaitForConnection(iar);
            }
            catch (Exception ex)
            {
                // A failed or aborted wait is only logged; the finally block still sets the event
                // that BroadcastMessage waits on.
                Log.WriteException(LogLevel.Warning, ex, "Sender Pipe did not receive a connection.");
            }
            finally
            {
                _waitForSenderPipeConnection.Set();
            }
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Start listening for IPC messages.
        /// </summary>
        public void Start()
        {
            lock (_syncLock)
            {
                if (m_bListening)
                    return;

                // The receiver is rebuilt on every Start, so Start after Stop reconnects with a
                // fresh client stream, while the sender pipe built in the constructor is kept.
                m_receiverPipe.Dispose();
                m_receiverPipe = new NamedPipeClientStream(".", m_receiverPipeName, PipeDirection.In);
                m_installPipeThread = new Thread(new ThreadStart(ReceiverPipe));
                m_installPipeThread.SetApartmentState(ApartmentState.MTA);
                m_installPipeThread.Name = "Named Pipe Learning Thread";
                m_installPipeThread.IsBackground = true;
                // The flag is set before the thread starts so the receive loop does not see false
                // and exit at once.
                m_bListening = true;

                m_installPipeThread.Start(); // Поток получения сообщений.
            }
        }

        public void Stop()
        {
            lock (_syncLock)
            {
                if (!m_bListening)
                    return;

                // The flag is cleared before closing, so exceptions that follow in the receive
                // thread or in BroadcastMessage are not logged.
                m_bListening = false;

                // Only connected pipes are closed, and any exception from closing is ignored.
                try
                {
                    if (m_receiverPipe.IsConnected)
                        m_receiverPipe.Close();
                    if (m_senderPipe.IsConnected)
                        m_senderPipe.Close();
                }
                catch { }
                Monitor.PulseAll(_syncLock);
            }
        }

        public void BroadcastMessage(Message message)
        {
            lock (_syncLooping)
            {
                if (!m_bListening)
                    return;

                try
                {
                    if (!m_senderPipe.IsConnected)
                    {												
						// Waits up to 5000 ms for the connection callback. Once the callback has
						// run, the event stays set, so later waits return at once and a
						// still-unconnected pipe fails in the write and is logged by the catch.
						if (!_waitForSenderPipeConnection.WaitOne(5000))
						{
							if (!m_senderPipe.IsConnected)
							{
								// Only this message is dropped; the method returns without
								// throwing.
								Log.Write(LogLevel.Fatal, "Shutting Down Viewer, IPC Connection Timed Out");
								return;
							}
						}
                    }
                    // Framing: for a 300-byte body the pipe receives 4 bytes holding 300 in
                    // BitConverter's native byte order, then the 300 body bytes. Only Length bytes
                    // of GetBuffer are written, because the buffer can be larger.
                    byte[] messageLengthBuff = null;

                    MemoryStream sendMemStream = new MemoryStream();
                    // Serializing into memory first gives the exact body length needed for the
                    // prefix.
                    m_serialiser.Serialize(sendMemStream, message);

                    //we have the message length, the message length is always sent to the sender
                    messageLengthBuff = BitConverter.GetBytes((Int32)sendMemStream.Length);

                    //write out the message length
                    m_senderPipe.Write(messageLengthBuff, 0, messageLengthBuff.Length);

                    //write out the message
                    m_senderPipe.Write(sendMemStream.GetBuffer(), 0, (int)sendMemStream.Length);
                    m_senderPipe.Flush();
                }
                catch (Exception ex)
                {
                    // Send errors are logged only while listening and are never rethrown, so
                    // callers cannot tell a lost message from a sent one.
                    if (m_bListening)
                        Log.WriteException(LogLevel.Error, ex, "Failed to IPC send message");
                }
            }
        }

        public void BroadcastMessages(IEnumerable<Message> messages)
        {
            // Each message is sent as its own frame and takes the lock separately, so frames from
            // other threads can fall between them.
            foreach (var message in messages)
                BroadcastMessage(message);
        }

        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>
        /// Runs on the background thread from Start until m_bListening is false. Every error is
        /// caught inside the loop, so a failed frame is logged and the loop goes on to the next
        /// connect or read.
        /// </summary>
        void ReceiverPipe()
        {
            byte[] messageLengthBuff = new byte[4];

            byte[] messageBuff = new byte[4096];
            // Connect(5000) throws TimeoutException when no peer serves the pipe within 5 seconds;
            // the catch below logs it and the loop tries again.
            while (m_bListening)
            {
                try
                {
                    //if were not connected we check
                    if (!m_receiverPipe.IsConnected)
                        m_receiverPipe.Connect(5000);

                    // Получаем длину сообщения.
                    int lenRead = 0;
                    // Read may return fewer bytes than asked for, so the 4-byte prefix is gathered
                    // in a loop, and a zero return means the peer closed the pipe.
                    while (lenRead < 4)
                    {
                        int r = m_receiverPipe.Read(messageLengthBuff, lenRead, 4 - lenRead);
                        if (r == 0)
                            throw new EndOfStreamException("IPC pipe closed while reading message length.");
                        lenRead += r;
                    }

                    // Stop may have run while this thread was blocked in Read, so the flag is
                    // checked before the body is read.
                    if (!m_bListening)
                        break;
                    int len = BitConverter.ToInt32(messageLengthBuff, 0);
                    // A negative length ends this frame with an exception, while a length of 0
                    // passes and an empty stream is deserialized.
                    if (len < 0)
                        throw new InvalidDataException("Invalid IPC message length received.");
                    // message Получаем сообщения
                    System.IO.MemoryStream recvMemStream = new System.IO.MemoryStream();
                    int offset = 0;
                    // The body is read in chunks of at most 4096 bytes until len is reached. A
                    // 10,000-byte body takes reads of 4096, 4096 and 1808. If Read returns 0 the
                    // pipe has closed, and the partial body is dropped.
                    while (offset < len)
                    {
                        int read = m_receiverPipe.Read(messageBuff, 0, Math.Min(messageBuff.Length, len - offset));
                        if (read == 0)
                            throw new EndOfStreamException("IPC pipe closed while reading message body.");
                        recvMemStream.Write(messageBuff, 0, read);
                        offset += read;
                    }
                    
                    recvMemStream.Position = 0;
                    // An object that is not a Message is deserialized and then ignored.
                    var messageObject = m_deserialiser.Deserialize(recvMemStream);

                    if (messageObject is Message)
                    {
                        // Handlers run on this receive thread, so a slow handler delays reading
                        // the next frame.
                        OnMessageReceived(messageObject as Message);
                    }

                    if (!m_bListening)
                        break;

                }
                catch (TimeoutException ex)
                {
                    // Ждем подключения.
                    if (m_bListening)
                        Log.WriteException(LogLevel.Error, ex, "Connection to PC Service upgrade Timed-Out!");
                }
                catch (Exception ex)
                {
                    if (m_bListening)
                        Log.WriteException(LogLevel.Error, ex, "Failed PC Services.");
                }
            }
        }

        private void OnMessageReceived(Message receivedMessage)
        {
            // Every received message is stamped with a fixed CCTV operator context using
            // Guid.Empty, replacing any context it carried.
            receivedMessage.OperatorContext = new OperatorContext("CCTV", "CCTV", Guid.Empty);

            if (MessageReceived != null)
                MessageReceived(this, new MessageReceivedEventArgs(receivedMessage));
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Stop runs first so the receive thread and BroadcastMessage stop logging errors
            // before the pipes are disposed.
            Stop();
            m_receiverPipe.Dispose();
            m_senderPipe.Dispose();
        }

        #endregion

        public void AnswerRequest(RequestFilterMessage request, Message answer)
        {
            // Only links the answer to the request by copying its ID; nothing is sent here, so
            // sending the answer is left to the caller.
            answer.RequestID = request.ID;
        }
    }
}
