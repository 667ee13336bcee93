/*
 * Keeps a TCP connection to the Schindler host, reads its stream of XML message elements, turns
 * each child element into a review and passes it to the host's current provider, reconnecting
 * after any error. Start subscribes to data-change messages, loads the floors and launches a
 * background thread that loops through connect, read and reconnect while MRunning is true. Stop
 * clears that flag, closes the current client so a blocked read ends, and unsubscribes.
 * LoggerErrorCount counts consecutive failures, is reset after each processed message, and raises
 * ReviewChanged once it passes the configured limit.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace Singletons
{
    public class ReviewListener
    {
        public ReviewListener(SchindlerLiftService2 service, SchindlerLiftFloorCache reviewConverter)
        {
            Service = service;
            LoggerErrorCount = 0;
            ReviewConverter = reviewConverter;
        }

        /// <summary>
        /// Raised by CommunicationErrorEvent on the receive thread, so handlers run on that thread.
        /// </summary>
        internal EventHandler ReviewChanged;

        /// <summary>
        /// Consecutive connection or read failures since the last fully processed message.
        /// </summary>
        public int LoggerErrorCount { get; private set; }

        public string LastError { get; private set; }
        
        public SchindlerLiftFloorCache ReviewConverter { get; private set; }
        private readonly SchindlerLiftService2 Service;
        /// <summary>
        /// Replaced on every connection attempt and shared with Stop, which closes whichever client
        /// is current at that moment.
        /// </summary>
        private TcpClient TcpClient;
        private bool MRunning;
        private Thread ClientThread;
        
        public void Start()
        {
            // A second Start returns here without adding another message handler or receive
            // thread.
            if (MRunning)
                return;
            
            MRunning = true;
            Service.Host.MessagingServices.MessageReceived += OnMessageReceived;
                
            // Perform an initial load of the floors.
            ReviewConverter.LoadFloors();

            // A background thread does not keep the process alive at shutdown.
            var thread = new Thread(Receive_Thread){IsBackground = true};
            ClientThread = thread;
            ClientThread.Start();
            
            Service.RecordReviewEvent(Levels.Warning, Transitions.AuxStatusChanging, TS.Translate("Schindler Lift Service started."), Array.Empty<object>());
        }

        public void Stop()
        {
            if (!MRunning)
                return;
            // The flag is cleared before the client is closed, so the receive loops exit and the
            // catch blocks skip logging the exception that closing the socket causes.
            MRunning = false;

            //Close the tcp client.
            TcpClient?.Close();

            //Remove the handler
            Service.Host.MessagingServices.MessageReceived -= OnMessageReceived;

            Service.RecordReviewEvent(Levels.Warning, Transitions.AuxStatusChanging, TS.Translate("Schindler Lift Service stopped."), Array.Empty<object>());
        }

        private void Receive_Thread()
        {
            while (MRunning)
            {
                try
                {
                    // A new client is made on each pass because a closed one cannot be reused.
                    TcpClient = new TcpClient();
                    Service.RecordReviewEvent(Levels.Warning, Transitions.AuxStatusChanging, TS.Translate("Attempting connection to Schindler Host on '{0}:{1}'."), new object[] { Service.Settings.Host, Service.Settings.SDLPort_Port });
                    TcpClient.Connect(Service.Settings.Host, Service.Settings.SDLPort_Port);
                    Service.RecordReviewEvent(Levels.Warning, Transitions.AuxStatusChanging, TS.Translate("Schindler Host successfully connected."), Array.Empty<object>());
                    // The setting is in seconds and the property in milliseconds; for example, 30
                    // becomes 30000. A read that waits longer throws, the general catch handles it
                    // and the connection is rebuilt, so a silent host is treated as lost.
                    TcpClient.ReceiveTimeout = Service.Settings.SDLPort_HeartbeatTimeoutSec * 1000;
                    using (XmlTextReader xReader = new XmlTextReader(TcpClient.GetStream()))
                    {
                        xReader.DtdProcessing = DtdProcessing.Ignore;
                        while (MRunning)
                        {
                            // Content that is not an element, such as whitespace or a declaration,
                            // is stepped over so the next read starts on a message element.
                            // MoveToContent returns None at end of stream, where Skip and Read do
                            // nothing, so a stream the host has closed throws and the outer loop
                            // reconnects.
                            while (xReader.MoveToContent() != XmlNodeType.Element)
                            {
                                // Without this check the loop would never end at end of stream.
                                if (xReader.EOF)
                                    throw new EndOfStreamException();
                                xReader.Skip();
                                xReader.Read();
                            }

                            // The subtree reader covers exactly one top-level element, so each
                            // host message is loaded as its own document.
                            using (var reader = xReader.ReadSubtree())
                            {
                                // Moves the subtree reader onto the element so that ReadOuterXml
                                // returns the whole element.
                                reader.Read();
                                var content = reader.ReadOuterXml();
                                var xDoc = new XmlDocument();
                                xDoc.LoadXml(content);
                                HostMessageSend(xDoc);

                                //Reset the logging
                                LoggerErrorCount = 0;
                                // Only reached once HostMessageSend has returned, so a fully
                                // handled message clears the failure count before the floor state
                                // is reset.
                                Service.ResetFloorState();
                            }
                        }
                    }
                }
                catch (SocketException ex)
                {
                    // While stopping, a closed socket is expected to throw, so the error is not
                    // logged, although the failure is still counted and the thread still waits.
                    if (MRunning)
                        Log.WriteException(LogLevel.Info, ex, "Receive Thread error.", Array.Empty<object>());

                    OnHostErrorEvent(ex);
                }
                catch (Exception ex)
                {
                    if (MRunning)
                        Log.WriteException(LogLevel.Info, ex, "Receive Thread error.", Array.Empty<object>());

                    OnHostErrorEvent(ex);
                }
            }
        }
        
        /// <summary>
        /// Closes the client after an error and waits before the next connection attempt.
        /// </summary>
        /// <param name="ex"></param>
        private void OnHostErrorEvent(Exception ex)
        {
            int loggerCount = LoggerErrorCount;
            LastError = ex.Message;

            //Increment the local int
            LoggerErrorCount = loggerCount + 1;
            
            //Close the client.
            TcpClient?.Close();
            Service.RecordReviewEvent(Levels.Warning, Transitions.AuxStatusChanged, TS.Translate("Tcp Client has been closed to attempt reconnection."), Array.Empty<object>());

            //If we pass our max log count, fire the event
            if (Service.Settings.SDLPort_ReconnectLimitCount >= 0)
                if (LoggerErrorCount > Service.Settings.SDLPort_ReconnectLimitCount)
                    CommunicationErrorEvent();

            //Wait for the next set amount of time.
            Thread.Sleep(Service.Settings.SDLPort_ReconnectPaceMS);
        }

        /// <summary>
        /// Fire the error event
        /// </summary>
        private void CommunicationErrorEvent() 
        {
            ReviewChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Converts each message in the document into a review and passes it on.
        /// </summary>
        private void HostMessageSend(XmlDocument xDoc)
        {
            // An empty document produces no reviews.
            if (!xDoc.HasChildNodes)
                return;
            
            var root = xDoc.DocumentElement;
            // The root element name is passed with every child as RootName and appears in the
            // unknown-type warning.
            var logType = root.Name;
            foreach (XmlNode node in root.ChildNodes)
            {
                // The parsed value is used only as a check. The first child with an unknown name
                // ends handling of that whole message, so the children after it are dropped as
                // well.
                if (!Enum.TryParse(node.Name, out IXLAVO.Integriti.ServerCommon.Communication.SchindlerLift.LogMessageTypes logMessageType))
                {
                    Service.RecordReviewEvent(Levels.Warning, Transitions.TransferFailed, TS.Translate("{0}: Received unknown message type '{1}'."), new object[] { logType, node.OuterXml });
                    return;
                }

                // Failures here are logged per child and the loop moves on; they do not add to
                // LoggerErrorCount.
                try
                {
                    var envelope = new XmlEventEnvelope()
                    {
                        RootName = logType,
                        XmlEvent = node
                    };
                    Review review = ReviewConverter.GetReview(envelope);
                    Service.Host.CurrentProvider.TrackReview(review);
                }
                catch (InvalidDataException ex)
                {
                    Log.WriteException(LogLevel.Warning, ex, "Issue occurred handling the data message recieved from Schindler Host IP: {0}.", new object[] { Service.Settings.Name });
                    Service.RecordReviewEvent(Levels.Error, Transitions.TransferFailed, "Exception occurred handling the data message recieved from Schindler Host IP: {0}", new object[] { Service.Settings.Name, TS.Translate("Invalid data received.") });
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Warning, ex, "Issue occurred handling the data message recived from Schindler Host.", Array.Empty<object>());
                    Service.RecordReviewEvent(Levels.Error, Transitions.AuxStatusChanged, "Exception occurred handling the data message recieved from Schindler Host IP: {0}", new object[] { Service.Settings.Name, TS.Translate("Issue occurred handling the data message recived from Schindler Host.") });
                }
            }
        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // Only data changes to LiftFloor entities update the cache; all other messages are
            // ignored.
            var message = e.Message as DataChangedMessage;
            if (message == null || message.EntityType != typeof(LiftFloor))
                return;

            // Identities that are not long values are dropped here.
            var floorIds = message.Identities.OfType<long>().ToList();
            // The cache refresh runs off the messaging thread with its own list of ids.
            ThreadHelper.RunAsync(new System.Action(() => ReviewConverter.CacheFloorsByIds(floorIds)));
        }
    }
}
