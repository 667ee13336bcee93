using System;
using System.Linq;
using System.Threading;

namespace IXLAVO.Util.Ademco685
{
    /// <summary>
    /// Sends queued messages to the panel on its own background thread and answers the transport's
    /// callbacks as its handler.
    /// </summary>
    public class Ademco685ASConnection : ASConnection, IAutoSystemHandler
    {
        private readonly Ademco685 m_transport;
        private bool                m_ExitFlag;

        private Thread m_TxHandlerThread;

        /// <summary>
        /// Constructor
        /// </summary>
        public Ademco685ASConnection(Ademco685 transport)
        {
            m_transport = transport;
            // Registers this instance for the transport's callbacks before any start, so SCheck
            // and ACK/NAK events reach it.
            m_transport.Handler = this;
        }

        /// <summary>
        /// Start Ademco685 callbacks
        /// </summary>
        public override void Start()
        {
            m_transport.Start();

            // A background thread does not keep the process alive, so shutdown does not wait on
            // the send loop.
            m_TxHandlerThread = new Thread(TxHandler)
            {
                Name = "A85EXX TX",
                IsBackground = true
            };

            // Cleared before the thread starts so a connection started again after Stop runs its
            // loop.
            m_ExitFlag = false;
            m_TxHandlerThread.Start();
        }

        public override void Stop()
        {
            m_transport.Stop();
            // The loop only sees this flag between iterations, so a send or peek already in
            // progress finishes first.
            m_ExitFlag = true;
            // Not joined when Stop runs on the TX thread itself (a transport restart can lead
            // here through the Disconnected event); that thread ends its loop on return.
            if (m_TxHandlerThread != null && m_TxHandlerThread != Thread.CurrentThread)
                m_TxHandlerThread.Join();
        }

        /// <summary>
        /// Transmit processing thread
        /// </summary>
        private void TxHandler()
        {
            // Counts consecutive failed sends; reset after an Ack or a transport restart.
            int nRetryAttempts = 0;
            while (!m_ExitFlag)
            {
                try
                {
                    ASMessageContainer txMessageContainer;
                    // Peek without removing, so a message that is not acknowledged stays at the
                    // head and is sent again.
                    if (!m_txQueue.TryPeek(out txMessageContainer, 1000))
                    {
                        // An idle one-second wait is also used to bring a stopped transport back
                        // up.
                        if(!m_transport.IsRunning)
                            m_transport.RestartTransport();
                        continue;
                        //No message in Tx queue - check back in 1 second
                    }

                    
                    // Blocks until the panel answers with Ack, Nak or Timeout.
                    var sendResult = m_transport.SendAndWait(txMessageContainer.Payload);

                    // Only an Ack removes the message; Nak and Timeout leave it queued for the
                    // next pass.
                    if (sendResult == ESendResult.Ack)
                    {
                        //Remove message from queue
                        // ReSharper disable once NotAccessedVariable
                        ASMessageContainer txQueueMessage = m_txQueue.Dequeue();
                        nRetryAttempts = 0;
                    }
                    else if (++nRetryAttempts >= 3)
                    {
                        // Every third consecutive failure restarts the transport.
                        m_transport.RestartTransport();
                        nRetryAttempts = 0;
                    }

                    // Raised for every attempt, so a message that fails and is retried reports
                    // each result.
                    RaiseMessageProcessed(txMessageContainer, sendResult);
                }
                catch (Exception ex)
                {
                    // Any exception is logged and the link restarted; the loop keeps running until
                    // Stop sets the exit flag.
                    IXLAVO.Logging.Log.WriteException(Logging.LogLevel.Warning, ex, "A85EXX TX handler restart");
                    m_transport.RestartTransport();
                }
            }
        }

        /// <summary>
        /// Ademco685 Interface: Respond to SCheck - return true=Okay
        /// </summary>
        /// <returns></returns>
        public bool OnSCheck()
        {
            // Always answers OKAY; the connection keeps no health state of its own to report.
            m_transport.SendSCheckOKAY();
            return true;
        }

        /// <summary>
        /// Ademco685 Interface: ACK received from panel
        /// </summary>
        public void OnAck()
        {
        }

        /// <summary>
        /// Ademco685 Interface: NAK recveived from panel
        /// </summary>
        public void OnNak()
        {
        }

        public void OnAckUnsolicited()
        {
        }

        public void OnNakUnsolicited()
        {
        }

        public void OnUnknownChar(byte value)
        {
        }
    }
}
