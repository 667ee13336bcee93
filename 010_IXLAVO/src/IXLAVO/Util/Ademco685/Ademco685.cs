/*
 * Runs the sending side of a byte-level acknowledge protocol over a transport that subclasses
 * provide through Start, Stop, RestartTransport and SendMessage. Subclasses pass each received
 * byte to OnReceivedChar, which updates the shared transmit state, the last-message time and
 * ASAgentStatus, and reports each event to Handler. SendAndWait sends one ASCII message while
 * holding m_lkASConnection. It then blocks on that lock until OnReceivedChar pulses it after an
 * ACK or NAK, or until the send timeout runs out, and turns the final state into an ESendResult.
 */
namespace IXLAVO.Util.Ademco685 {
    using IXLAVO.Logging;
    using System;
    using System.Text;
    using System.Threading;

    public abstract class Ademco685 {
        public const char ADEMCO_685_CHECK = 'S';
        public const string ADEMCO_685_SCHECK_OK = "\n00 OKAY @\r";
        /// <summary>
        /// The reply text encoded once as ASCII, so each use can reuse the same byte array.
        /// </summary>
        public static byte[] ADEMCO_685_SCHECK_OK_BYTES = Encoding.ASCII.GetBytes(ADEMCO_685_SCHECK_OK);
        public const char ADEMCO_685_ACK = '\x06';
        public const char ADEMCO_685_NAK = '\x0F';

        public abstract void Start();
        public abstract void Stop();
        public abstract void RestartTransport();
        protected abstract void SendMessage(byte[] msgData);
        public abstract void SendSCheckOKAY();

        /// <summary>
        /// Starts at Tick.MinVal, so IsRunning is false until the first ACK or S check arrives.
        /// </summary>
        protected Tick m_tpLastMessage = Tick.MinVal;
        /// <summary>
        /// Shared by the sending thread and the receiving thread: SendAndWait waits on it, and
        /// OnReceivedChar takes it to change the state and pulse.
        /// </summary>
        protected object m_lkASConnection = new object();
        /// <summary>
        /// Volatile because OnReceivedChar reads it outside the lock before deciding whether to
        /// lock.
        /// </summary>
        protected volatile EMsgXmitState m_xmitState;

        // Connection status timings

        int m_sCheckTimeoutSec;
        int m_txMessageTimeoutSec;

        public Ademco685(int sCheckTimeoutSec, int txMessageTimeoutSec) {
            m_sCheckTimeoutSec = sCheckTimeoutSec;
            m_txMessageTimeoutSec = txMessageTimeoutSec;
        }

        protected enum EMsgXmitState {
            Idle,
            TxMessage,
            WaitMsgAck,
            AckOK,
            MsgNak
        }

        public event EventHandler ASConnectionStateChanged;

        void OnASConnectionStateChanged() {
            ASConnectionStateChanged?.Invoke(this, null);
        }

        /// <summary>
        /// True while the last ACK or S check is newer than the S-check timeout; with a 30-second
        /// timeout and the last check at time t, it stays true until t + 30 s. A NAK does not
        /// refresh the time.
        /// </summary>
        public virtual bool IsRunning { get { return m_tpLastMessage + TimeSpan.FromSeconds(m_sCheckTimeoutSec) > Tick.Now; } }

        IAutoSystemHandler m_pAutoSystemHandler;

        public IAutoSystemHandler Handler {
            get { return m_pAutoSystemHandler; }
            set { m_pAutoSystemHandler = value; }
        }

        EASConnectionState m_asAgentStatus;

        /// <summary>
        /// The setter raises ASConnectionStateChanged only when the value really changes, so
        /// repeated SerialOK updates raise no events.
        /// </summary>
        public EASConnectionState ASAgentStatus {
            get { return m_asAgentStatus; }
            protected set {
                if (m_asAgentStatus != value) {
                    m_asAgentStatus = value;
                    OnASConnectionStateChanged();
                }
            }
        }

        /// <summary>
        /// Sorts each received byte into ACK, NAK, S check or unknown; every path calls Handler, so
        /// Handler has to be set before bytes arrive.
        /// </summary>
        protected void OnReceivedChar(byte value) {

            switch ((char)value) {
                case ADEMCO_685_ACK:

                    m_tpLastMessage = Tick.Now;
                    // ACK and NAK finish a wait only while the state is WaitMsgAck, a value this
                    // class never assigns itself; otherwise they are reported as unsolicited.
                    if (m_xmitState == EMsgXmitState.WaitMsgAck) {
                        Log.Write(LogLevel.Trace, "ACK");
                        lock (m_lkASConnection) {
                            m_xmitState = EMsgXmitState.AckOK;
                            ASAgentStatus = EASConnectionState.SerialOK;
                            // Wakes SendAndWait, which reads AckOK once it gets the lock back.
                            Monitor.PulseAll(m_lkASConnection);
                            Handler.OnAck();
                        }
                    }
                    else {
                        Log.Write(LogLevel.Warning, "ACK rec'd but not expected");
                        Handler.OnAckUnsolicited();
                    }
                    break;

                case ADEMCO_685_NAK:

                    if (m_xmitState == EMsgXmitState.WaitMsgAck) {
                        lock (m_lkASConnection) {
                            m_xmitState = EMsgXmitState.MsgNak;
                            Monitor.PulseAll(m_lkASConnection);
                        }
                        Log.Write(LogLevel.Warning, "NAK");
                        Handler.OnNak();
                    }
                    else {
                        Log.Write(LogLevel.Warning, "NAK rec'd but not expected");
                        Handler.OnNakUnsolicited();
                    }
                    break;

                case ADEMCO_685_CHECK:

                    m_tpLastMessage = Tick.Now;
                    ASAgentStatus = EASConnectionState.SerialOK;
                    lock (m_lkASConnection) {
                        Log.Write(LogLevel.Trace, "S Check");
                        // While a message is being sent, an S check refreshes the timestamp and
                        // status but is not passed to Handler.
                        if (m_xmitState != EMsgXmitState.TxMessage)
                            Handler.OnSCheck();
                    }
                    break;

                default:
                    Handler.OnUnknownChar(value);
                    Log.Write(LogLevel.Warning, "Rec'd unexpected char {0} {0:X2}", (char)value, value);
                    break;
            }
        }

        internal ESendResult SendAndWait(ASMessageContainer cont) {
            return SendAndWait(cont.Payload);
        }

        internal ESendResult SendAndWait(string req) {
            Log.Write(LogLevel.Trace, "Tx     : {0}", req.Trim());
            byte[] message = Encoding.ASCII.GetBytes(req);

            // SendMessage runs under the lock, and Monitor.Wait releases the lock while waiting,
            // which lets OnReceivedChar take it and pulse.
            lock (m_lkASConnection) {
                m_xmitState = EMsgXmitState.TxMessage;
                SendMessage(message);
                // The timeout is given in seconds and converted to milliseconds; the return value
                // is not used because the state alone decides the result.
                bool success = Monitor.Wait(m_lkASConnection, m_txMessageTimeoutSec * 1000);
                // check result
                ESendResult result = (m_xmitState == EMsgXmitState.AckOK) ? ESendResult.Ack : (m_xmitState == EMsgXmitState.MsgNak) ? ESendResult.Nak : ESendResult.Timeout;
                // Going back to Idle after reading the result makes later ACKs or NAKs for this
                // message count as unsolicited.
                m_xmitState = EMsgXmitState.Idle;
                // A NAK as well as a timeout sets ASAgentStatus to Timeout.
                if (result != ESendResult.Ack)
                    ASAgentStatus = EASConnectionState.Timeout;

                return result;
            }
        }
    }
}
