/*
 * Base for a connection that transmits queued message containers. Callers Enqueue into the shared
 * protected transmit queue, which a subclass can drain between Start and Stop. Each outcome is
 * reported to MessageProcessed subscribers through RaiseMessageProcessed, along with its
 * ESendResult.
 */
using System;

namespace IXLAVO.Util.Ademco685
{
    public class ASMessageContainer
    {
        public long Sequence
        {
            get;
            set;
        }

        public string Payload
        {
            get;
            set;
        }
    }

    public class ASMessageHandledEventArgs : EventArgs
    {
        public ASMessageHandledEventArgs(ASMessageContainer message, ESendResult result)
        {
            Message = message;
            Result = result;
        }

        public ASMessageContainer Message { get; private set; }
        public ESendResult Result { get; private set; }
    }

    public abstract class ASConnection
    {
        public abstract void Start();

        public abstract void Stop();

        /// <summary>
        /// System Tx queue
        /// </summary>
        protected MessageQueue<ASMessageContainer> m_txQueue = new MessageQueue<ASMessageContainer>();

        public event EventHandler<ASMessageHandledEventArgs> MessageProcessed;

        protected void RaiseMessageProcessed(ASMessageContainer message, ESendResult result)
        {
            // The handler is copied to a local first. Otherwise, if another thread unsubscribes
            // between the null check and the call, the call could hit a null delegate.
            var handler = MessageProcessed;
            if (handler == null)
                return;
            handler(this, new ASMessageHandledEventArgs(message, result));
        }

        public void Enqueue(ASMessageContainer message)
        {
            m_txQueue.Enqueue(message);
        }
    }
}
