/*
 * Abstract base whose subclasses raise Changed with a packet and a priority, while Add queues
 * packets into a protected BlockingQueue that subclasses can read.
 */
using System;

namespace Utilities {
    public abstract class NotifyingBase
    {
        // event for subscribers
        public event EventHandler<ResponseEventArgs> Changed;

        public abstract void Start();
        public abstract void Stop();

        protected BlockingQueue<Packet> subscribers = new BlockingQueue<Packet>();

        protected void RaiseChanged(
            Packet packet,
            Priority priority)
        {
            // Copying the delegate first means that an unsubscribe on another thread between the
            // null check and the call cannot cause a null invocation.
            var cb = Changed;
            if (cb == null) return;
            cb(this, new ResponseEventArgs(packet, priority));
        }

        public void Add(Packet packet)
        {
            subscribers.Enqueue(packet);
        }
    }
}
