/*
 * Connects local message listeners to a message bus. Outgoing messages are flagged, handed
 * synchronously to each subscriber of MessageReceived, and then passed to a MessageBusBroker.
 * Messages arriving from the bus through OnRpcMessageReceived are deduplicated by ID and delivered
 * only to local listeners. Start launches a background worker that creates the broker and calls
 * ConnectAll again every five seconds until Stop clears mRunning and pulses the shared lock; until
 * that broker exists, broadcasts reach local listeners only. The dedup cache and the
 * aggregated-trace timer are static, so all instances share them.
 */
using IXLAVO.ORM;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace Singletons
{
    public class MessageBroadcaster : IMessagingServices, IDisposable
    {

        IXLAVO.Logging.ILogger Logger { get { return serverConnection.Logger; } }
        public MessageBroadcaster(DatabaseManager Manager)
        {
            this.serverConnection = Manager;
        }

        DatabaseManager serverConnection;
        System.Threading.Thread mThread;
        /// <summary>
        /// Volatile because the worker loop reads it without holding the lock while Stop writes it
        /// from another thread.
        /// </summary>
        volatile bool mRunning = false;
        /// <summary>
        /// Guards Start and Stop, and is also the monitor the worker waits on between connection
        /// attempts, so a Pulse here wakes it early.
        /// </summary>
        object obj = new object();

        /// <summary>
        /// Assigned only on the worker thread, so it stays null until Start has run and the worker
        /// has begun; readers check for null.
        /// </summary>
        MessageBusBroker MessageBus;

        /// <summary>
        /// Measured in DateTime ticks, not milliseconds, and shared by every instance.
        /// </summary>
        static long mLastMessageBroadcastAggregatedTime = IntegritiTime.Now.UtcDateTime.Ticks;
        /// <summary>
        /// Maps a received message ID to the Environment.TickCount value when it first arrived; an
        /// ID already present means a duplicate.
        /// </summary>
        static ConcurrentDictionary<Guid, int> mMessageSendTimestampCache = new ConcurrentDictionary<Guid, int>();
        static int mLastMessageSendCacheClearedTimestamp = Environment.TickCount;

        internal DatabaseManager Host
        {
            get
            {
                return serverConnection;
            }
        }

        public string ChannelName
        {
            get
            {
                return MessageBus?.ConnectionSummary ?? "Not Initialised";
            }
        }

        public bool IsConnected
        {
            get
            {
                return MessageBus?.AllConnected ?? false;
            }
        }

        public event EventHandler<IXLAVO.ORM.MessageReceivedEventArgs> MessageReceived;

        public void Initialize()
        {
        }



        public void Start()
        {
            lock (obj)
            {
                if (mRunning)
                {
                    return;
                }

                mThread = new System.Threading.Thread(Worker);
                mThread.Name = "Messaging Services";
                mThread.IsBackground = true;
                mRunning = true;
                mThread.Start();
            }
        }

        public void Stop()
        {
            lock (obj)
            {
                if (!mRunning)
                {
                    return;
                }

                // Interrupt breaks the worker out of a blocking call. Setting mRunning false
                // before the Pulse makes the woken loop exit instead of reconnecting.
                mThread.Interrupt();
                mRunning = false;
                System.Threading.Monitor.Pulse(obj);
            }
            // Joined outside the lock because the worker must reacquire obj to return from
            // Monitor.Wait; after 5000 ms Stop returns even if the worker is still running.
            mThread.Join(5000);
        }

        public void BroadcastMessage(Message message)
        {
            try
            {
                // Local listeners run first, so they see the message even when the bus is not yet
                // created.
                FlagMessageForBroadcast(message);
                if (MessageBus == null)
                {
                    return;
                }
                MessageBus.SendMessage(message);
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, "MessagingServices::PoolMessageReceived Exception");
            }
        }


        public void BroadcastMessages(IEnumerable<Message> messages)
        {

            try
            {
                foreach (var message in messages)
                {
                    FlagMessageForBroadcast(message);
                }

                if (MessageBus == null)
                {
                    return;
                }

                //this will be null if the MessageBus worker thread is not running
                MessageBus.SendMessages(messages);
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, "MessagingServices::PoolMessagesReceived Exception");
            }
        }

        /// <summary>
        /// just going to ensure that all messages go through this function and we mark them for broadcast here
        /// </summary>
        /// <param name="message"></param>
        void FlagMessageForBroadcast(Message message)
        {
            message.FlagAsSentForBroadcast(this);
            // Copies the delegate so handlers added or removed on other threads during delivery do
            // not change this run.
            var messageReceived = MessageReceived;
            if (messageReceived == null)
            {
                return;
            }

            var sw = Stopwatch.StartNew();
            bool logAggregated = false;
            // When the stored value plus 30000 ticks is behind the current time, the timer resets
            // and this message gets a summary trace even if it was fast.
            if (mLastMessageBroadcastAggregatedTime + 30000 < IntegritiTime.Now.UtcDateTime.Ticks)
            {
                mLastMessageBroadcastAggregatedTime = IntegritiTime.Now.UtcDateTime.Ticks;
                logAggregated = true;
            }

            var invocations = messageReceived.GetInvocationList();
            try
            {
                var mra = new IXLAVO.ORM.MessageReceivedEventArgs(message);
                // Each handler is called separately so that an exception in one is logged and the
                // remaining handlers still run.
                foreach (var l in invocations.OfType<EventHandler<IXLAVO.ORM.MessageReceivedEventArgs>>())
                {
                    try
                    {
                        var tsw = sw.ElapsedMilliseconds;
                        l(this, mra);
                        var listenerExecutionTime = sw.ElapsedMilliseconds - tsw;
                        // A handler taking, for example, 300 ms of the shared stopwatch's time
                        // crosses the 250 ms threshold and is logged by name.
                        if (listenerExecutionTime > 250)
                        {
                            Logger.Information("[SLOWRUNNINGLISTENER] For message {0}{1} Took {2}ms Listener {3}", message, message.Target is IXLAVO.ORM.DBObject ? "" : $" ({message.Target})", listenerExecutionTime, l.Target.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing handler also forces the summary trace in the finally block.
                        logAggregated = true;
                        Logger.Error(ex, " Exception in Broadcasting Message Received For Listener {0}", l.Target.ToString());
                    }
                }
            }
            finally
            {
                sw.Stop();
                // Traces the whole delivery if all handlers together took over 750 ms, the
                // aggregation window expired, or a handler threw.
                if (sw.ElapsedMilliseconds > 750 || logAggregated)
                {
                    Logger.Trace("[SLOWRUNNINGMESSAGE] For message {0}{1} Took{2}ms Listeners {3}", message, message.Target is IXLAVO.ORM.DBObject ? "" : $" ({message.Target})", sw.ElapsedMilliseconds, invocations.Length);
                }
            }
        }


        private void Worker()
        {
            try
            {
                MessageBus = new MessageBusBroker(this);
                while (mRunning)
                {
                    try
                    {
                        // A failed connection attempt is logged and retried after the five-second
                        // wait below, rather than ending the worker.
                        MessageBus.ConnectAll();
                        if (!mRunning)
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Warning(ex, "MessagingServices::Worker Exception");
                    }
                    try
                    {
                        lock (obj)
                        {
                            // Returns after 5000 ms or when Stop pulses obj; an interrupt during
                            // the wait is swallowed so the loop re-checks mRunning.
                            System.Threading.Monitor.Wait(obj, 5000);
                        }
                    }
                    catch (ThreadInterruptedException)
                    {
                    }
                }
                // Reached only when the loop ends normally; an exception jumps past it to the
                // catch below.
                MessageBus.DisconnectAll();
            }
            catch (Exception ex)
            {
                // An exception arriving after Stop has set mRunning false logs at Information
                // rather than Critical.
                Logger.Log(mRunning ? IXLAVO.Logging.LogLevel.Critical : IXLAVO.Logging.LogLevel.Information, ex, "MessagingServices::Worker Stopped With Exception");
            }
            Logger.Debug("Integriti-s Messaging Services Stopped");
        }
        /// <summary>
        /// Handles messages arriving from the bus and delivers each distinct ID once to local
        /// listeners only; it does not send the message back to the bus.
        /// </summary>
        internal void OnRpcMessageReceived(object o, IXLAVO.Integriti.SharedTypes.RPCInterfaces.RPCMessageBusReceivedEventArgs e)
        {
            int messageTimestamp = Environment.TickCount;
            // TryAdd fails when the ID is already cached, so a second copy of the same message
            // within about 30 seconds is dropped.
            if (!mMessageSendTimestampCache.TryAdd(e.Message.ID, messageTimestamp))
            {
                return;
            }
            ClearDeadTimestampedMessages(messageTimestamp);

            e.Message.FlagAsSentForBroadcast(this);
            FlagMessageForBroadcast(e.Message);
        }

        /// <summary>
        /// Prunes the shared cache at most once every 10000 ms. With the last clear at 45000 and
        /// newest at 50000 the gap is 5000 and it returns; at 60000 it removes entries stamped
        /// before 30000.
        /// </summary>
        private static void ClearDeadTimestampedMessages(int newestMessageTimestamp)
        {
            //if the cache has been cleared recently reject
            if (newestMessageTimestamp - mLastMessageSendCacheClearedTimestamp < 10000)
            {
                return;
            }
            int dummy = 0;
            foreach (var timestampItem in mMessageSendTimestampCache)
            {
                //if older than 30 seconds
                if (newestMessageTimestamp - timestampItem.Value > 30000)
                {
                    mMessageSendTimestampCache.TryRemove(timestampItem.Key, out dummy);
                }
            }
            // Stamps the current tick count rather than the argument, so the next prune is at
            // least 10 seconds from now.
            mLastMessageSendCacheClearedTimestamp = Environment.TickCount;
        }

        public void SyncServerAddresses()
        {

            using (var session = serverConnection.GetSession())
            {
                var server = serverConnection.ServerInstance;

                // Builds one candidate row per bound IPv4 address for this server instance.
                var addresses = IXLAVO.Util.QueryLocalEnvironment.GetBoundIPV4Addresses().Select(x => new IXLAVO.Integriti.DbObjects.ServerIPAddress(server, x.IpV4Address.ToString())).ToList();

                var existing = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.ServerIPAddress>().Where(x => x.ServerInstance == server).ToList();
                // Rows are matched on the IPAddress string alone through ServerIPAddressComparer,
                // so stored rows whose address is no longer bound count as removed.
                var removed = existing.Where(x => !addresses.Contains(x, new ServerIPAddressComparer())).ToList();

                // Only addresses not already stored are saved, so calling this again with
                // unchanged addresses writes nothing new.
                foreach (var address in addresses.Where(x => !existing.Contains(x, new ServerIPAddressComparer())).ToList())
                {
                    session.Save(address);
                }

                foreach (var address in removed)
                {
                    session.Delete(address);
                }

                try
                {
                    // Also deletes rows with no server instance; any failure here is ignored so it
                    // cannot undo the sync above.
                    foreach (var address in session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.ServerIPAddress>().Where(x => x.ServerInstance == null).ToList())
                    {
                        session.Delete(address);
                    }
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Only suppresses finalization; the worker thread and bus connections are ended by Stop,
        /// not here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public void AnswerRequest(RequestFilterMessage request, IXLAVO.ORM.Message answer)
        {
            request.AnswerRequest(answer);
        }

        /// <summary>
        /// Treats two rows as equal when their IPAddress strings match ordinally and
        /// case-sensitively, ignoring which server they belong to.
        /// </summary>
        private class ServerIPAddressComparer : IEqualityComparer<IXLAVO.Integriti.DbObjects.ServerIPAddress>
        {
            public bool Equals(IXLAVO.Integriti.DbObjects.ServerIPAddress x, IXLAVO.Integriti.DbObjects.ServerIPAddress y)
            {
                //Check whether the compared objects reference the same data.
                if (x is null)
                {
                    if (y is null)
                    {
                        return true;
                    }
                }

                // Check whether any of the compared objects is null.
                if (x is null || y is null)
                {
                    return false;
                }

                // Two rows that both lack an address compare equal, matching the zero hash code
                // below.
                if (x.IPAddress is null)
                {
                    if (y.IPAddress is null)
                    {
                        return true;
                    }
                }

                // Check whether any of the compared objects is null.
                if (x.IPAddress is null || y.IPAddress is null)
                {
                    return false;
                }

                //Check whether the addresses are equal.
                return string.Equals(x.IPAddress, y.IPAddress);
            }

            // If Equals() returns true for a pair of objects 
            // then GetHashCode() must return the same value for these objects.
            public int GetHashCode(IXLAVO.Integriti.DbObjects.ServerIPAddress obj)
            {
                // Hashes the address string alone, or 0 for a null row or null address, so it
                // agrees with Equals.
                return obj?.IPAddress?.GetHashCode() ?? 0;
            }

        }
    }
}
