/*
 * Sends and receives Message objects through SQL Server Service Broker, using stored procedures in
 * the mlg schema. Start runs an embedded setup script once, opens a conversation, starts a
 * dispatcher thread and arms a one-shot cleanup timer. The thread keeps calling
 * mlg.ReceiveMessages, decodes each body with MessageSerializer and raises MessageReceived, while
 * the timer calls mlg.CleanupExpiredConversations and rearms itself. The broadcast methods
 * serialize messages the same way and pass the bytes to mlg.BroadcastMessage. The caller's thread,
 * the dispatcher thread and Stop share m_bActive and m_conversationID, and Dispose stops messaging
 * before disposing the timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;
using IXLAVO.Logging;
using IXLAVO.Util;
using App.Persistence;

namespace IXLAVO.ORM.Driver.MSSQL.Messaging
{
    public class ServiceBrokerMessaging : IMessagingServices, IDisposable
    {
        #region Constants
        /// <summary>
        /// Both limits are in seconds. The minimum is passed to mlg.CreateConversation as the
        /// conversation lifetime. The cleanup timer waits rand.Next(120, 240) seconds, which leaves
        /// out the upper bound, so 120 to 239 seconds, times 1000 for milliseconds.
        /// </summary>
        private const int TIME_TO_LIVE_MIN = 2 * 60;    //  Min
        private const int TIME_TO_LIVE_MAX = 4 * 60;    //  Max
        private const int CLEANUP_DELAY = 60;   //  Secs between cleanups - keep constant
        #endregion

        #region Data Members
        /// <summary>
        /// Created in the constructor with no due time, so it does not fire until Start arms it; it
        /// runs once per arming, and the callback rearms it after each run.
        /// </summary>
        public Timer m_timer;
        private string m_strConnection;
        /// <summary>
        /// Volatile because the dispatcher thread reads it without taking m_threadLock, while Start
        /// and Stop change it under the lock.
        /// </summary>
        private volatile bool m_bActive;
        /// <summary>
        /// Set only after the setup script has run without error, so a failed run is tried again on
        /// the next Initialize.
        /// </summary>
        private bool m_bInitialized;

        private Thread m_dispatcherThread;

        /// <summary>
        /// Set by Start and replaced by the dispatcher thread when the server reports the
        /// conversation closed; read by Stop and by each receive call.
        /// </summary>
        private Guid m_conversationID = Guid.Empty;
        private object m_threadLock = new object();
        private EventHandler<MessageReceivedEventArgs> m_evMessageReceived;
        /// <summary>
        /// One serializer instance is shared by the send methods and the dispatcher thread.
        /// </summary>
        private MessageSerializer m_serializer = new MessageSerializer();
        #endregion

        #region Constructor
        public ServiceBrokerMessaging(string connectionString)
        {
            m_strConnection = connectionString;

            m_timer = new Timer(CleanUpTimer);
        }
        #endregion

        #region IMessaging Members
        public event EventHandler<MessageReceivedEventArgs> MessageReceived
        {
            add
            {
                m_evMessageReceived += value;
            }
            remove
            {
                m_evMessageReceived -= value;
            }
        }
        #endregion

        #region Public Methods
        public void Initialize()
        {
            if (!m_bInitialized)
            {
                CreateServices();
                m_bInitialized = true;
            }
        }
        /// <summary>
        /// Repeat calls while active return at once. If setup or conversation creation throws, the
        /// flag is cleared again, so a later Start retries.
        /// </summary>
        public void Start()
        {
            // Start and Stop both take m_threadLock, so they never run at the same time.
            lock (m_threadLock)
            {
                if (m_bActive)
                {
                    return;
                }

                // Set before the dispatcher thread starts, so its loop condition is already true.
                m_bActive = true;

                try
                {
                    //  Ensures that the services are properly initialized.
                    Initialize();


                    m_conversationID = CreateConversation();
                }
                catch
                {
                    m_bActive = false;
                    throw;
                }

                // Each successful Start creates a new dispatcher thread; Stop does not wait for
                // the previous one to end.
                m_dispatcherThread = new Thread(DispatchServiceBrokerMessages);
                m_dispatcherThread.Name = "IXLAVO.ORM.Messaging.MessageDispatchThread";
                m_dispatcherThread.Start();

                Random rand = new Random();
                // Arms the first cleanup 120 to 239 seconds from now with no period; CleanUpTimer
                // sets each next run.
                m_timer.Change(rand.Next(TIME_TO_LIVE_MIN, TIME_TO_LIVE_MAX) * 1000, Timeout.Infinite);
            }
        }
        /// <summary>
        /// Clearing the flag lets the dispatcher thread leave its loop once its current receive
        /// call returns, and the conversation is then ended through mlg.StopConversation. A
        /// SqlException from the procedure is only logged. A failure opening the connection
        /// propagates, with the flag already cleared.
        /// </summary>
        public void Stop()
        {
            lock (m_threadLock)
            {
                //  Check active flag, if not true return
                if (!m_bActive)
                {
                    return;
                }

                m_bActive = false;

                using (SqlConnection conn = new SqlConnection(m_strConnection))
                {
                    conn.Open();

                    using (SqlCommand comm = conn.CreateCommand())
                    {
                        comm.CommandText = "mlg.StopConversation";
                        comm.Parameters.AddWithValue("@conversationID", m_conversationID);
                        comm.CommandType = CommandType.StoredProcedure;

                        try
                        {
                            comm.ExecuteNonQuery();
                        }
                        catch (SqlException se)
                        {
                            Log.WriteException(LogLevel.ERROR, se, "Service Broker Messaging, exception when stopping (EndConversation)");
                        }
                    }
                }                
            }
        }        
        #endregion

        #region Send Messages
        /// <summary>
        /// Serializes the message into memory and sends the bytes to mlg.BroadcastMessage on a new
        /// connection; a SqlException is logged with the message text and thrown again.
        /// </summary>
        public void BroadcastMessage(Message message)
        {
            #region Serialize to XML
            MemoryStream stream = new MemoryStream();
            m_serializer.WriteMessage(stream, message);
            #endregion
            #region Send to Service Broker
            using (SqlConnection conn = new SqlConnection(m_strConnection))
            {
                conn.Open();
                byte[] data = stream.ToArray();
                using (SqlCommand comm = conn.CreateCommand())
                {
                    comm.CommandText = "mlg.BroadcastMessage";
                    comm.Parameters.AddWithValue("@message", data);
                    comm.CommandType = CommandType.StoredProcedure;
                    try
                    {
                        comm.ExecuteNonQuery();
                    }
                    catch (SqlException se)
                    {
                        Log.WriteException(LogLevel.ERROR, se, "Exception broadcasting message {0}", message.ToString());
                        throw se;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Sends every message in one transaction on one connection. Either all are committed, or,
        /// when any call throws, the transaction is disposed without Commit and rolled back. An
        /// empty sequence commits an empty transaction.
        /// </summary>
        public void BroadcastMessages(IEnumerable<Message> messages)
        {
            #region Send to Service Broker
            MemoryStream stream = new MemoryStream();
            using (SqlConnection conn = new SqlConnection(m_strConnection))
            {
                conn.Open();

                using (SqlTransaction trn = conn.BeginTransaction())
                {
                    foreach (Message message in messages)
                    {
                        // The buffer is reused, so it is rewound and truncated before each
                        // message; otherwise ToArray would also return the bytes of earlier
                        // messages.
                        stream.Seek(0, SeekOrigin.Begin);
                        stream.SetLength(0);
                        m_serializer.WriteMessage(stream, message);
                        byte[] data = stream.ToArray();

                        using (SqlCommand comm = conn.CreateCommand())
                        {
                            comm.CommandText = "mlg.BroadcastMessage";
                            comm.Parameters.AddWithValue("@message", data);
                            comm.CommandType = CommandType.StoredProcedure;
                            comm.Transaction = trn;

                            try
                            {
                                comm.ExecuteNonQuery();
                            }
                            catch (SqlException se)
                            {
                                Log.WriteException(LogLevel.ERROR, se, "Exception broadcasting message {0}", message.ToString());
                                throw se;
                            }
                        }
                    }

                    trn.Commit();
                }
            }
            #endregion
        }
        /// <summary>
        /// The reply is handed straight to the request message's own Reply method.
        /// </summary>
        void IMessagingServices.AnswerRequest(RequestFilterMessage rfMessage, Message message)
        {
            rfMessage.Reply(message);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Reads the setup script embedded in the assembly and runs it batch by batch on one
        /// connection. Batches are split where a line holds GO between CRLF line breaks. A failing
        /// batch throws and leaves the earlier batches applied.
        /// </summary>
        private void CreateServices()
        {
            string strSQL = null;
            using (StreamReader reader = new StreamReader(this.GetType().Assembly.GetManifestResourceStream("IXLAVO.ORM.Driver.MSSQL.Messaging.ServiceBrokerSetup.sql")))
            {
                strSQL = reader.ReadToEnd();
            }

            string[] commands = strSQL.Split(new string[] { "\r\nGO\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            using (SqlConnection conn = new SqlConnection(m_strConnection))
            {
                conn.Open();

                foreach (string command in commands)
                {
                    using (SqlCommand sqlCommand = conn.CreateCommand())
                    {
                        sqlCommand.CommandText = command;
                        sqlCommand.ExecuteNonQuery();
                    }
                }
            }
        }
        /// <summary>
        /// Asks mlg.CreateConversation for a new conversation handle with a lifetime of
        /// TIME_TO_LIVE_MIN seconds and returns the output parameter; the cast throws if the
        /// procedure leaves it NULL.
        /// </summary>
        private Guid CreateConversation()
        {
            using (SqlConnection conn = new SqlConnection(m_strConnection))
            {
                conn.Open();

                using (SqlCommand comm = conn.CreateCommand())
                {
                    comm.CommandText = "mlg.CreateConversation";
                    SqlParameter param;
                    param = comm.Parameters.Add("@conversationID", SqlDbType.UniqueIdentifier);
                    param.Direction = ParameterDirection.Output;

                    comm.Parameters.AddWithValue("@timeToLiveSec", TIME_TO_LIVE_MIN);

                    comm.CommandType = CommandType.StoredProcedure;

                    try
                    {
                        comm.ExecuteNonQuery();
                    }
                    catch (SqlException se)
                    {
                        Log.WriteException(LogLevel.ERROR, se, "Exception creating message queue on database {0}", conn.Database);
                        throw se;
                    }

                    return (Guid)param.Value;
                }
            }
        }

        /// <summary>
        /// Runs on the dispatcher thread while m_bActive is true. Each pass keeps or reopens one
        /// connection and reads a batch from mlg.ReceiveMessages, decoding every row into a list.
        /// Only after the reader is closed does it raise MessageReceived for each message, and a
        /// handler's failure is logged without stopping the rest of the batch.
        /// </summary>
        private void DispatchServiceBrokerMessages()
        {
            SqlConnection conn = null;
            List<Message> messages = new List<Message>();

            while (m_bActive)
            {
                // A failure opening the connection is logged and retried after a short pause.
                if (conn == null || conn.State != ConnectionState.Open)
                {
                    // A connection that has dropped is disposed before it is replaced.
                    if (conn != null)
                    {
                        conn.Dispose();
                    }
                    conn = new SqlConnection(m_strConnection);
                    try
                    {
                        conn.Open();
                    }
                    catch (Exception oe)
                    {
                        Log.WriteException(LogLevel.ERROR, oe, "Message dispatcher, exception opening connection");
                        Thread.Sleep(1000);
                        continue;
                    }
                }

                using (SqlCommand comm = conn.CreateCommand())
                {
                    // The list is reused across passes, so it is emptied before each receive.
                    messages.Clear();

                    comm.CommandText = "mlg.ReceiveMessages";
                    comm.Parameters.AddWithValue("@conversationID", m_conversationID);
                    comm.Parameters.AddWithValue("@timeOut", 60000);

                    comm.CommandType = CommandType.StoredProcedure;
                    // CommandTimeout is in seconds, so the client waits up to 1060 seconds for the
                    // procedure to return.
                    comm.CommandTimeout = 1060;

                    try
                    {
                        #region Receive In Dataset
                        using (SqlDataReader reader = comm.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                #region Get Fields
                                long lSequence = GetDBValue<long>(reader, "message_sequence_number");
                                Guid conversationID = GetDBValue<Guid>(reader, "conversation_id");
                                byte[] data = GetDBValue<byte[]>(reader, "message_body");
                                #endregion
                                #region Check For Shutdown
                                // Checked on each row, so Stop takes effect without dispatching
                                // the rest of the batch read so far.
                                if (!m_bActive)
                                {
                                    return;
                                }
                                #endregion

                                // Rows with a NULL or empty body are skipped. A body that fails to
                                // decode is logged and dropped, while the other rows are kept.
                                if (data != null && data.Length > 0)
                                {
                                    MemoryStream stream = new MemoryStream(data);
                                    try
                                    {
                                        Message message = m_serializer.ReadMessage(stream);
                                        message.MessagingServices = this;
                                        messages.Add(message);
                                    }
                                    catch (Exception e)
                                    {
                                        Log.WriteException(LogLevel.WARN, e, "Error Receiving Service Broker Message");
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                    catch (Exception e)
                    {
                        Log.WriteException(LogLevel.ERROR, e, "Message dispatcher, exception receiving messages");

                        //  Recreate the conversation if it's been killed
                        if (e is SqlException && e.Message.Contains("The conversation handle used by your connection has been closed or disposed. Create a new conversation"))
                        {
                            try
                            {
                                m_conversationID = CreateConversation();
                            }
                            catch (Exception ce)
                            {
                                Log.WriteException(LogLevel.ERROR, ce, "Message dispatcher, exception recreating conversation");
                            }
                        }
                        continue;
                    }
                }
                foreach (Message message in messages)
                {
                    try
                    {
                        DispatchMessage(message);
                    }
                    catch (Exception e)
                    {
                        Log.WriteException(LogLevel.WARN, e, "Error Dispatching Service Broker Message");
                    }
                }
            }

            #region Cleanup
            // Reached only when the loop ends because m_bActive has turned false.
            if (conn != null)
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Dispose();
            }
            #endregion
        }
        /// <summary>
        /// Timer callback, run on a thread-pool thread. It calls mlg.CleanupExpiredConversations,
        /// counts the returned rows and lists their conversation_id values in the log, e.g. three
        /// rows give Closed 3 Conversations (a, b, c). Any error is logged as a warning. The
        /// finally block always rearms the timer with a new delay of 120 to 239 seconds.
        /// </summary>
        private void CleanUpTimer(object state)
        {
            try
            {
                using (AutoLog log = new AutoLog(LogLevel.DEBUG, "Cleaning up Orphaned Service Broker Queues..."))
                {
                    log.WarningIfLongerThanMS(5000);
                    log.ErrorIfLongerThanMS(20000);
                    log.IgnoreIfShorterThanMS(200);

                    using (IDbConnection connection = new SqlConnection(m_strConnection))
                    {
                        connection.Open();

                        IDbCommand comm = connection.CreateCommand();
                        comm.CommandText = "mlg.CleanupExpiredConversations";
                        comm.CommandType = CommandType.StoredProcedure;

                        StringBuilder sb = new StringBuilder();
                        int nCount = 0;
                        using (IDataReader reader = comm.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                nCount++;
                                if (sb.Length > 0)
                                {
                                    sb.Append(", ");
                                }
                                sb.Append(reader.GetValue(reader.GetOrdinal("conversation_id")));
                            }
                        }
                        if (nCount > 0)
                        {
                            log.AppendToMessage("Closed {0} Conversations ({1})", nCount, sb.ToString());
                        }
                        else
                        {
                            log.AppendToMessage("No queues to clean up");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.WARN, e, "Error Cleaning up Orphaned Service Broker Queues");
            }
            finally
            {
                Random rand = new Random();
                // If Dispose has already disposed the timer, Change throws
                // ObjectDisposedException, which is ignored and ends the cycle.
                try
                {
                    m_timer.Change(rand.Next(TIME_TO_LIVE_MIN, TIME_TO_LIVE_MAX) * 1000, Timeout.Infinite);
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// Raises MessageReceived synchronously on the dispatcher thread; with no subscribers, the
        /// message is dropped.
        /// </summary>
        private void DispatchMessage(Message message)
        {
            #region Dispatch Event
            if (m_evMessageReceived != null)
            {
                m_evMessageReceived(this, new MessageReceivedEventArgs(message));
            }
            #endregion
        }

        /// <summary>
        /// Returns default(T) for DBNull: null for byte[], 0 for long and Guid.Empty for Guid.
        /// Otherwise the boxed value is unboxed, so T must match the column's CLR type exactly or
        /// the cast throws.
        /// </summary>
        private static T GetDBValue<T>(IDataReader reader, string strFieldName)
        {
            int nOrdinal = reader.GetOrdinal(strFieldName);
            if (!reader.IsDBNull(nOrdinal))
            {
                return (T)reader.GetValue(nOrdinal);
            }

            return default(T);
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Errors from Stop are swallowed so that the timer is always disposed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Stop();
            }
            catch (Exception)
            {
            }
            m_timer.Dispose();
        }
        #endregion
    }
}
