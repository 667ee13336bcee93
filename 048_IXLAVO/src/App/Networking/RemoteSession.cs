/*
 * Serves one remote client over a socket. Each incoming buffer is AES-decrypted, deserialized into
 * a NetObject and dispatched back to this class's IMessageHandler methods, which forward method
 * calls, event subscriptions, proxy requests and releases to the ClientSession. Replies, and
 * events raised by the session, go the other way through SendMessage, which serializes, encrypts
 * and sends each message under one lock. The SocketConnection owns the socket; when it closes, the
 * client session is disconnected and subscribers to Closed are notified.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using IXLAVO.Logging;
using IXLAVO.RPC.Protocol;
using System.Security.Cryptography;
using IXLAVO.Util;

namespace App.Networking
{
    public class RemoteSession : IMessageHandler, IConnectionStatistics
    {


        private EventHandler closedHandler;

        /// <summary>
        /// Custom accessors keep subscription lock-free: each builds a new delegate from a snapshot
        /// and only stores it if no other thread changed the field meanwhile.
        /// </summary>
        public event EventHandler Closed
        {
            add
            {
                EventHandler a, b;
                do
                {
                    a = closedHandler;
                    b = (EventHandler)Delegate.Combine(a, value);
                } while (Interlocked.CompareExchange(ref closedHandler, b, a) != a);
            }

            remove
            {
                EventHandler a, b;
                do
                {
                    a = closedHandler;
                    b = (EventHandler)Delegate.Remove(a, value);
                } while (Interlocked.CompareExchange(ref closedHandler, b, a) != a);
            }
        }


        private IStreamSerializer serializer;
        private AesEncryption encryption;

        /// <summary>
        /// Shared across all sessions and bumped atomically, so ids are unique per process and the
        /// first session gets 1.
        /// </summary>
        internal static long SessionCounter = 0L;
        internal long SessionId;

        public string Label
        {
            get => connection.LogName ?? "";
            // The setter prefixes the id, so with SessionId 3 and value "worker" the log name
            // becomes "Session3: worker"; the getter returns an empty string while no name is set.
            set => connection.LogName = $"Session{SessionId}: {value}";
        }


        private readonly ClientSession clientSession;

        internal ClientSession Session
        {
            get { return clientSession; }
        }

        private SocketConnection connection = new SocketConnection();

        internal RemoteSession(Socket socket, EndPoint endPoint, IObjectFactory objectFactory)
        {
            // Passing this lets the client session reach back to its transport.
            clientSession = new ClientSession(endPoint, objectFactory, this);

            SessionId = Interlocked.Increment(ref SessionCounter);
            connection.LogName = SessionId.ToString();

            // The serializer is built around the session, so serialization goes through the
            // session of this connection.
            serializer = new InterfaceSerializer(Session);
            encryption = new AesEncryption();

            // All handlers are wired before Attach, so they are already in place when the socket
            // is handed to the connection.
            Session.EventReceived += OnEventReceived;
            connection.DataReceived += OnDataReceived;

            connection.Closed += OnConnectionClosed;
            connection.Attach(socket);
        }

        /// <summary>
        /// Serializes SendMessage calls from the listener thread, task callbacks and session
        /// events, so each encrypted message is built and sent whole without interleaving.
        /// </summary>
        private readonly object sendLock = new object();

        long IConnectionStatistics.TxCount => connection.TxCount;

        long IConnectionStatistics.RxCount => connection.RxCount;

        DateTimeOffset IConnectionStatistics.TimeStarted => connection.TimeStarted;

        DateTimeOffset IConnectionStatistics.TimeLastReceived => connection.TimeLastReceived;

        public bool IsShuttingDown
        {
            get => connection.IsClosing;
            internal set { connection.IsClosing = value; }
        }

        public void Disconnect()
        {
            connection.Disconnect();
        }

        public void Terminate()
        {
            connection.Initialize();
        }

        private void CloseWithError(string closeError)
        {
            Disconnect();
        }

        private void OnUnexpectedObject(NetObject netObject)
        {
            CloseWithError($"Session received unexpected object from client | {netObject.GetType().Name} |");
        }

        /// <summary>
        /// Reads the handler field once through the null-conditional call, so a concurrent
        /// unsubscribe cannot cause a null invocation.
        /// </summary>
        private void OnConnectionClosed(object sender, EventArgs e)
        {
            Session.Disconnect();
            closedHandler?.Invoke(this, e);
        }

        /// <summary>
        /// Builds one self-contained encrypted payload per message: serialize into a CryptoStream
        /// over a MemoryStream, finish the cipher, then send the bytes. A log text such as
        /// "NetMethodReturn | GetItems |" is built from the message type and the optional
        /// description.
        /// </summary>
        protected void SendMessage(object message, string description)
        {
            lock (sendLock)
            {
                try
                {
                    string logString = IXLAVO.RPC.Util.DescribeObject(message);

                    if (!string.IsNullOrWhiteSpace(description))
                    {
                        logString += " | " + description + " |";
                    }

                    using (var autoLog = new AutoLog(LogLevel.Debug, "Sending object", logString, connection?.GetLogPrefix() ?? "null"))
                    {
                        // Thresholds of 500 ms and 10000 ms are set on the log scope around the
                        // whole encrypt-and-send step.
                        autoLog.IgnoreIfShorterThanMS(500);
                        autoLog.WarningIfLongerThanMS(10000);

                        // A fresh encryptor per message, so no cipher state carries over from one
                        // message to the next.
                        var cryptoTransform = encryption.CreateEncryptor();

                        using (var memoryStream = new MemoryStream())
                        {
                            using (var cryptoStream =
                                        new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write))
                            {
                                serializer.Serialize(cryptoStream, message);

                                // Writes the final padded block; without it the last block is
                                // missing from memoryStream and the receiver cannot decrypt.
                                cryptoStream.FlushFinalBlock();

                                autoLog.AppendToMessage("cryptolen", SizeFormatter.ToBytesString((ulong)memoryStream.Length));

                                // GetBuffer returns the internal array, which can be longer than
                                // the data, so the real length is passed explicitly.
                                connection.Send(memoryStream.GetBuffer(), 0, (int)memoryStream.Length, logString);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.WriteException(LogLevel.Exception, e, "c7a44513b44302b1af24defd76cf05f77.bba6f03a3637e9777d2f6e35c88386265", connection?.GetLogPrefix());
                    // Exceptions are logged with the connection prefix and then rethrown so
                    // callers can react, as HandleMethodInvoke does for SerializationException.
                    throw;
                }
            }
        }

        /// <summary>
        /// Decrypts with a fresh decryptor per buffer, so each received buffer must hold exactly
        /// one whole message as produced by SendMessage.
        /// </summary>
        private void OnDataReceived(object sender, DataReceivedEventArgs e)
        {
            ICryptoTransform cryptoTransform = encryption.CreateDecryptor();

            object deserialized;

            using (var memoryStream = new MemoryStream(e.Buffer))
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Read))
                {
                    deserialized = serializer.Deserialize(cryptoStream);
                }
            }

            // Anything that is not a NetObject closes the connection instead of being dispatched.
            if (!(deserialized is NetObject netObject))
            {
                CloseWithError($"Received {IXLAVO.RPC.Util.DescribeObject(deserialized)} object, expected {typeof(NetObject).Name}");
                return;
            }

            // Passes this session as the IMessageHandler, so the object can call back into one of
            // the Handle methods below.
            netObject.Accept(this);
        }

        private void OnEventReceived(object sender, RemoteEventArgs e)
        {
            // Forwards an event raised by the session to the client, with the instance name used
            // only as log description.
            NetEventRaise netEventRaise = new NetEventRaise(e.InstanceHandle, e.EventName, e.Args);

            SendMessage(netEventRaise, e.InstanceName);
        }

        internal string GetDescription() => connection.GetStatistics();

        void IMessageHandler.HandleMethodInvoke(NetMethodInvoke request)
        {
            //Occurs in the Listener thread, so need to fireaway any calls
            TaskContextStore.RunWithContext(Session, (state) =>
            {
                // A reply is always sent, either the method result or an exception, tagged with
                // request.ID so the client can match it to its call.
                NetMethodReturn netMethodReturn;

                try
                {
                    using (var autoLog = new AutoLog(LogLevel.Verbose, "Session: NetMethodInvoke Handler Wrapper", connection.GetLogPrefix(), request))
                    {
                        autoLog.IgnoreIfShorterThanMS(100);
                        netMethodReturn = Session.InvokeMethod(request);
                    }
                }
                catch (Exception e)
                {
                    // Reflection wraps target exceptions in TargetInvocationException; the inner
                    // one is sent so the client sees the real error, and the wrapper only when it
                    // has no inner exception.
                    Exception toThrow = e is TargetInvocationException ? e.InnerException ?? e : e;

                    netMethodReturn = new NetExceptionThrow(request.ID, toThrow);

                    Log.WriteException(LogLevel.Exception, toThrow, "NetMethodInvoke Exception {NetMethodInvoke} | {LogName}", request, connection.GetLogPrefix());
                }

                try
                {
                    SendMessage(netMethodReturn, request.MethodName);
                }
                catch (SerializationException e)
                {
                    SendMessage(new NetExceptionThrow(request.ID, e), $"Serialize NetMethodInvoke Result Exception");
                }
            }, null);
        }

        void IMessageHandler.HandleEventSubscribe(NetEventSubscribe subscribe)
        {
            Session.SubscribeEvent(subscribe);
        }

        void IMessageHandler.HandleEventUnsubscribe(NetEventUnsubscribe unsubscribe)
        {
            Session.UnsubscribeEvent(unsubscribe);
        }

        /// <summary>
        /// Any failure, whether creating the proxy or sending the reply, is answered with an
        /// exception for the same request ID.
        /// </summary>
        void IMessageHandler.HandleDefaultHandlerRequest(NetDefaultHandlerRequest request)
        {
            try
            {
                object returnObject = Session.CreateProxy(request);
                SendMessage(new NetDefaultReply(request.ID, returnObject), "NetDefaultReply");
            }
            catch (Exception e)
            {
                SendMessage(new NetExceptionThrow(request.ID, e), "Serialize NetDefaultReply Exception");
            }
        }

        void IMessageHandler.HandleReleaseSharedObject(NetReleaseSharedObject request)
        {
            bool success = Session.ReleaseObject(request);

            // Answers with the fixed value 0 as an acknowledgement tied to the request ID.
            SendMessage(new NetDefaultReply(request.ID, 0), "Send NetDefaultReply from ReleaseSharedObject");
        }

        /// <summary>
        /// Method returns and event raises only travel from this side to the client, so receiving
        /// either one closes the connection.
        /// </summary>
        void IMessageHandler.HandleMethodReturn(NetMethodReturn request)
        {
            OnUnexpectedObject(request);
        }

        void IMessageHandler.HandleEventRaise(NetEventRaise eventRaise)
        {
            OnUnexpectedObject(eventRaise);
        }
    }
}
