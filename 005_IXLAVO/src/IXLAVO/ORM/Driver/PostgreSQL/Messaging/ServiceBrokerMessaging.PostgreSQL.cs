/*
 * Carries Message objects between processes through stored procedures in an mlg schema of a
 * PostgreSQL database. Start runs the embedded setup script once, opens a conversation and
 * launches a dispatcher thread. That thread calls mlg.ReceiveMessages in a loop, deserializes each
 * row with MessageXmlSerializer and raises MessageReceived. Stop clears the shared m_bIsReceiving
 * flag that ends that loop and ends the conversation. The broadcast methods serialize messages and
 * pass the bytes to mlg.BroadcastMessage. A one-shot timer, rearmed after each run, calls
 * mlg.CleanupExpiredConversations, and Dispose stops the instance and disposes the timer.
 */
using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using IXLAVO.Logging;
using IXLAVO.ORM;
using Npgsql;
using System.Collections.Generic;
using NpgsqlTypes;
using App.Persistence;


namespace IXLAVO.ORM.Driver.PostgreSQL.Messaging
{
    public class ServiceBrokerMessaging : IMessagingServices, IDisposable
    {
        /// <summary>
        /// These bound the random cleanup delay in seconds. The minimum is also the time-to-live
        /// passed to mlg.CreateConversation.
        /// </summary>
        const int TIME_TO_LIVE_SEC_MIN  = 120;
        const int TIME_TO_LIVE_SEC_MAX  = 240;
        const int RECEIVE_TIMEOUT_MS    = 60;
        
        /// <summary>
        /// Built with the single-argument Timer constructor, so it has an infinite due time and
        /// does not fire until Start calls Change. After that, the callback rearms it.
        /// </summary>
        public System.Threading.Timer m_timer;

        public ServiceBrokerMessaging(string connectionString)
        {
            IRConnectionStringBuilder cb = new IRConnectionStringBuilder(connectionString);
            // The database name is lowercased before the connection string is rebuilt, and every
            // connection this class opens uses the rebuilt string.
            cb.InitialCatalog = cb.InitialCatalog.ToLower();

            m_connectionString = cb.ConnectionString;

            //create the queue cleanup timer
            m_timer = new System.Threading.Timer(
                new System.Threading.TimerCallback(m_queueCleanupTimer_Callback)
            );
        }

        private string m_connectionString;

        /// <summary>
        /// Volatile because the dispatcher thread reads it without the lock while Start and Stop
        /// set it under m_syncLock. Setting it to false ends the receive loop.
        /// </summary>
        private volatile bool   m_bIsReceiving = false;
        /// <summary>
        /// Not locked on its own; Start reaches Initialize while holding m_syncLock.
        /// </summary>
        private bool            m_bHasBeenInitialized = false;
        private Thread          m_MessageDispatchThread;
        /// <summary>
        /// Read by Stop to end the conversation, and replaced by the dispatcher thread when the
        /// server reports the conversation closed.
        /// </summary>
        private Guid            m_conversationID = Guid.Empty;
        
        private object          m_syncLock = new object();
        MessageXmlSerializer msgSerial = new MessageXmlSerializer();


        #region IMessagingServices Members

        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>
        /// Runs the setup script at most once per instance. If the script throws, the flag stays
        /// false and the next call runs it again.
        /// </summary>
        public void Initialize()
        {
            //don't reinitialize
            if (m_bHasBeenInitialized) return;

            CreateQueuesAndServices();

            m_bHasBeenInitialized = true;
        }

        public void Start()
        {
            lock (m_syncLock)
            {
                //don't start if we're already running
                if (m_bIsReceiving) return;
                // Set before setup so that a second Start sees the instance as running. The catch
                // resets it so a failed Start can be retried.
                m_bIsReceiving = true;


                try
                {
                    Initialize();

                    m_conversationID = CreateConversation();
                }
                catch
                {
                    m_bIsReceiving = false;
                    throw;
                }

                // The thread starts only after a conversation exists, because MessageDispatcher
                // passes m_conversationID on every receive.
                m_MessageDispatchThread = new Thread(MessageDispatcher);
                m_MessageDispatchThread.Name = "IXLAVO.ORM.Messaging.MessageDispatchThread";
                m_MessageDispatchThread.Start();

                //run the queue cleanup very soon after starting
                Random random = new Random();
                // random.Next(120, 240) gives 120 to 239, so the first cleanup runs 120000 to
                // 239000 ms after Start. A period of -1 makes the timer fire only once.
                m_timer.Change(random.Next(TIME_TO_LIVE_SEC_MIN, TIME_TO_LIVE_SEC_MAX) * 1000, -1);
            }
        }

        public void Stop()
        {
            lock (m_syncLock)
            {
                //don't stop if we're not running
                if (!m_bIsReceiving) return;

                // Clearing the flag first lets the dispatcher leave its loop at its next check.
                // Stop does not wait for that thread to finish.
                m_bIsReceiving = false;

                using (NpgsqlConnection conn = new NpgsqlConnection(m_connectionString))
                {
                    conn.Open();
                    using (NpgsqlCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "mlg.StopConversation";
                        cmd.Parameters.AddWithValue("@conversationID", m_conversationID);
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;

                        // A failure to end the conversation is logged but not thrown, so the
                        // instance still counts as stopped.
                        try
                        {
                            cmd.ExecuteNonQuery();
                        }
                        catch (Npgsql.NpgsqlException se)
                        {
                            Log.WriteException(IXLAVO.Logging.LogLevel.ERROR, se,
                                "Service Broker Messaging, exception when stopping (EndConversation)");
                        }
                    }
                }
            }
        }


        public void BroadcastMessage(IXLAVO.ORM.Message message)
        {

            // The whole message is serialized in memory first, because the procedure takes it as a
            // single byte array parameter.
            MemoryStream ms = new MemoryStream();
            msgSerial.WriteMessage(ms, message);

            using (NpgsqlConnection conn = new NpgsqlConnection(m_connectionString))
            {
                conn.Open();

                byte[] bytes = ms.ToArray();

                using (NpgsqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "mlg.BroadcastMessage";
                    cmd.Parameters.AddWithValue("@message", bytes);
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;

                    // Errors are logged with the message text and rethrown to the caller.
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (NpgsqlException sqlE)
                    {
                        Log.WriteException(IXLAVO.Logging.LogLevel.ERROR, sqlE,
                            "Exception broadcasting message {0}", message.ToString());

                        throw sqlE;
                    }
                }
            }
        }


        public void BroadcastMessages(IEnumerable<Message> messages)
        {
            MemoryStream stream = new MemoryStream();

            using (NpgsqlConnection conn = new NpgsqlConnection(m_connectionString))
            {
                conn.Open();
                // All messages share one connection and transaction. If any call throws, Commit is
                // never reached and no part of the batch is committed.
                using (NpgsqlTransaction transaction = conn.BeginTransaction())
                {
                    foreach (Message message in messages)
                    {
                        // The stream is rewound and truncated before each message. Without
                        // SetLength(0), a shorter message would keep trailing bytes of the
                        // previous one in ToArray.
                        stream.Seek(0, SeekOrigin.Begin);
                        stream.SetLength(0);
                        msgSerial.WriteMessage(stream, message);
                        byte[] bytes = stream.ToArray();
                        using (NpgsqlCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = "mlg.BroadcastMessage";
                            cmd.Parameters.AddWithValue("@message", bytes);
                            cmd.CommandType = System.Data.CommandType.StoredProcedure;
                            cmd.Transaction = transaction;


                            try
                            {
                                cmd.ExecuteNonQuery();
                            }
                            catch (NpgsqlException sqlE)
                            {
                                Log.WriteException(IXLAVO.Logging.LogLevel.ERROR, sqlE,
                                    "Exception broadcasting message {0}", message.ToString());

                                throw sqlE;
                            }
                        }
                    }
                    transaction.Commit();
                }
            }
        }


        /// <summary>
        /// Explicit interface member that leaves the reply to the request message's own Reply
        /// method.
        /// </summary>
        void IMessagingServices.AnswerRequest(RequestFilterMessage requestFilterMessage, Message responseMessage)
        {
            //make sure the request filter message has a callback attached to it, and call it
            requestFilterMessage.Reply(responseMessage);
        }

        #endregion

        /// <summary>
        /// Loads the embedded setup script and runs it batch by batch, in file order, on one
        /// connection.
        /// </summary>
        private void CreateQueuesAndServices()
        {
            //load the database schema
            string sql = null;
            using (StreamReader sr = new StreamReader(
                     this.GetType().Assembly.GetManifestResourceStream("IXLAVO.ORM.Driver.PostgreSQL.Messaging.ServiceBrokerSetup.sql")))
            {
                sql = sr.ReadToEnd();
            }

            // Only a GO line framed by CRLF counts as a separator, and empty pieces are dropped.
            string[] sqlParts = sql.Split(new string[] { "\r\nGO\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            using (NpgsqlConnection conn = new NpgsqlConnection(m_connectionString))
            {
                conn.Open();

                //executed each query
                foreach (string q in sqlParts)
                {
                    using (NpgsqlCommand c = conn.CreateCommand())
                    {
                        c.CommandText = q;

                        // A failing batch throws out of Initialize, and the batches before it stay
                        // applied.
                        c.ExecuteNonQuery();
                    }
                }
            }
        }


        /// <summary>
        /// Dispatcher thread body. Each pass makes sure a connection is open, receives rows,
        /// converts them to messages and, once the reader is closed, raises MessageReceived for
        /// each one.
        /// </summary>
        private void MessageDispatcher()
        {
            NpgsqlConnection conn               = null;
            // Reused across passes and cleared before each receive.
            List<Message> messages = new List<Message>();
            

            while (m_bIsReceiving)
            {
                //if the connection is closed for whatever reason, create a new one
                if (conn == null || conn.State != ConnectionState.Open)
                {
                    try
                    {
                        // A connection that is not open is disposed and replaced. If opening
                        // fails, the thread waits one second and loops back to try again.
                        if (conn != null) conn.Dispose();
                        conn = new NpgsqlConnection(m_connectionString);
                        conn.Open();
                    }
                    catch (Exception openE)
                    {
                        Log.WriteException(IXLAVO.Logging.LogLevel.ERROR, openE, "Message dispatcher, exception opening connection");
                        Thread.Sleep(1000);
                        continue;
                    }
                }

                using (NpgsqlCommand cmd = conn.CreateCommand())
                {
                    //try and select a message from the message queue
                    messages.Clear();

                    cmd.CommandText = "mlg.ReceiveMessages";

                    cmd.Parameters.AddWithValue("@conversationID", m_conversationID);
                    // @timeOut receives 60 * 1000 = 60000, and CommandTimeout, which Npgsql counts
                    // in seconds, receives 60 + 1000 = 1060.
                    cmd.Parameters.AddWithValue("@timeOut", RECEIVE_TIMEOUT_MS * 1000);
                    

                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandTimeout = (RECEIVE_TIMEOUT_MS + 1000);


                    try
                    {
                        //receive messages, blocking until a timeout
                        using (NpgsqlDataReader reader = cmd.ExecuteReader(CommandBehavior.Default))
                        {
                            //convert to objects while we have control
                            while (reader.Read())
                            {
                                // Columns are looked up by name, and NULL becomes 0, Guid.Empty or
                                // null through GetValueOrDefault. Only the message body is used
                                // after this.
                                long msgID = GetValueOrDefault<long>(reader, "message_sequence_number");
                                Guid conversationID = GetValueOrDefault<Guid>(reader, "conversation_id");
                                byte[] data = GetValueOrDefault<byte[]>(reader, "message_body");

                                //if the message receiving is supposed to stop, don't even process the current message
                                //and return
                                if (!m_bIsReceiving) return;

                                // Rows with a null or empty body are skipped. A body that fails to
                                // deserialize is logged as a warning and dropped, so one bad row
                                // does not stop the batch.
                                if (data != null && data.Length > 0)
                                {
                                   MemoryStream ms = new MemoryStream(data);

                                    try
                                    {
                                        Message m = msgSerial.ReadMessage(ms);
                                        // Every received message is given this instance as its
                                        // MessagingServices.
                                        m.MessagingServices = this;
                                        messages.Add(m);
                                    }
                                    catch (Exception mE)
                                    {
                                        Log.WriteException(IXLAVO.Logging.LogLevel.WARNING, mE,
                                            "Error Receiving Service Broker Message");
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Log.WriteException(IXLAVO.Logging.LogLevel.ERROR, e, "Message dispatcher, exception receiving messages");

                        // A closed conversation is recognized by its error text, and a new
                        // conversation ID is created for the next pass. Any other error is logged
                        // and the loop goes back to the connection check.
                        if (e is NpgsqlException && e.Message.Contains("The conversation handle used by your connection has been closed or disposed. Create a new conversation"))
                        {
                            try
                            {
                                m_conversationID = CreateConversation();
                            }
                            catch (Exception ce)
                            {
                                Log.WriteException(IXLAVO.Logging.LogLevel.ERROR, ce, "Message dispatcher, exception recreating conversation");
                            }
                        }
                        continue;
                    }
                }

                //dispatch the messages we've found without polling the database
                foreach (Message message in messages)
                {
                    try
                    {
                        // Handlers run on this thread after the reader and command are disposed. A
                        // handler exception is logged, and the remaining messages are still
                        // dispatched.
                        DispatchMessage(message);
                    }
                    catch (Exception e)
                    {
                        Log.WriteException(IXLAVO.Logging.LogLevel.WARNING, e, "Error Dispatching Service Broker Message");
                    }
                }

                //if there weren't any messages, the process will block for a while before calling ReceiveMessage
                //again

            }


            //close out the connection when we're done here
            if (conn != null)
            {
                // Reached once the flag is found cleared at the top of the loop, and the
                // connection is then closed and disposed.
                if (conn.State == ConnectionState.Open) conn.Close();
                conn.Dispose();
            }
        }

        /// <summary>
        /// Opens a conversation on its own connection and returns the ID that the procedure writes
        /// to its Uuid output parameter. Errors are logged with the database name and rethrown.
        /// </summary>
        private Guid CreateConversation()
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(m_connectionString))
            {
                conn.Open();
                using (NpgsqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "mlg.CreateConversation";

                    NpgsqlParameter outCID = cmd.Parameters.Add("@conversationID", NpgsqlTypes.NpgsqlDbType.Uuid);
                    outCID.Direction = ParameterDirection.Output;

                    // The time-to-live is the 120-second minimum, which is also the lower bound of
                    // the random cleanup delay.
                    cmd.Parameters.AddWithValue("@timeToLiveSec", TIME_TO_LIVE_SEC_MIN);

                    cmd.CommandType = CommandType.StoredProcedure;

                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (NpgsqlException e)
                    {
                        Log.WriteException(IXLAVO.Logging.LogLevel.ERROR, e,
                           "Exception creating message queue for database {0}", conn.Database);

                        throw e;
                    }

                    return (Guid)outCID.Value;
                }
            }
        }


        /// <summary>
        /// Runs on a timer thread, so it opens its own connection. Any failure is logged as a
        /// warning, and the finally block rearms the timer either way.
        /// </summary>
        void m_queueCleanupTimer_Callback(object state)
        {
            try
            {
                using (IXLAVO.Logging.AutoLog autolog = new IXLAVO.Logging.AutoLog(IXLAVO.Logging.LogLevel.DEBUG, "Cleaning up Orphaned Service Broker Queues..."))
                {
                    autolog.WarningIfLongerThanMS(5000);
                    autolog.ErrorIfLongerThanMS(20000);
                    autolog.IgnoreIfShorterThanMS(200);

                    //need a new connection since this runs on a timer thread
                    using (IDbConnection conn = new NpgsqlConnection(m_connectionString))
                    {
                        conn.Open();
                        IDbCommand cmd = conn.CreateCommand();
                        cmd.CommandText = "mlg.CleanupExpiredConversations";
                        cmd.CommandType = CommandType.StoredProcedure;


                        StringBuilder sb = new StringBuilder();
                        int closed = 0;
                        // Each returned row is one closed conversation. For rows a and b, the log
                        // reads Closed 2 Conversations (a, b).
                        using (IDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                closed++;
                                if (sb.Length > 0) sb.Append(", ");
                                sb.Append(rdr.GetValue(rdr.GetOrdinal("conversation_id")));
                            }
                        }

                        if (closed > 0)
                        {
                            autolog.AppendToMessage("Closed {0} Conversations ({1})", closed, sb.ToString());
                        }
                        else
                        {
                            autolog.AppendToMessage("No queues to clean up");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteException(IXLAVO.Logging.LogLevel.WARNING, e, "Error Cleaning up Orphaned Service Broker Queues");
            }
            finally
            {
                //restart the timer, with a new random wait
                Random random = new Random();
                try
                {
                    // Rearmed as a one-shot with a new delay of 120000 to 239000 ms. After
                    // Dispose, Change throws ObjectDisposedException, which is caught so the
                    // callback ends quietly.
                    m_timer.Change(random.Next(TIME_TO_LIVE_SEC_MIN, TIME_TO_LIVE_SEC_MAX) * 1000, -1);
                }
                catch (ObjectDisposedException) { }
            }
        }

        /// <summary>
        /// Raised on the dispatcher thread. With no subscribers, the message is dropped.
        /// </summary>
        private void DispatchMessage(Message message)
        {
            //fire the message received event
            if (MessageReceived != null)
                MessageReceived(this, new MessageReceivedEventArgs(message));
        }

        /// <summary>
        /// Maps database NULL to default(T) and otherwise casts the value directly, so T must match
        /// the boxed type the provider returns or the cast throws InvalidCastException.
        /// </summary>
        private static T GetValueOrDefault<T>(IDataReader reader, string columnName)
        {
            int ordinal = reader.GetOrdinal(columnName);
            if (reader.IsDBNull(ordinal)) return default(T);
            return (T)reader.GetValue(ordinal);
        }

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                // Errors from Stop, such as a failed connection, are ignored so the timer is still
                // disposed.
                this.Stop();
            }
            catch (Exception) { }

            m_timer.Dispose();
        }

        #endregion
    }
}
