/*
 * Base type for messages moved by the messaging services: it carries an ID, the ID of the request
 * it answers, the sender, the target and an optional expiry. Those header properties, the operator
 * context and the attached services are left out of XML serialization. Reply links an answer to
 * its request through RequestID and broadcasts it. One thread can wait in WaitForMessage for a
 * matching message while others add messages with EnqueueMessage; both lock on the same monitor
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Reflection;
using System.Threading;

using IXLAVO.Util;
using System.Net;

namespace IXLAVO.ORM
{
    [Serializable]
    public class Message
    {
        [NonSerialized]
        IMessagingServices _messagingServices;

        [NonSerialized]
        private object _messageQueueMonitor = new object();
        [NonSerialized]
        private Queue<Message> _messageQueue = new Queue<Message>();

        // Machine name (or host name) followed by the entry assembly name.
        private static string DefaultSender = new Func<string>(() =>
            {
                // Computed once per process as machine name, then a dot, then the entry assembly
                // name; for example machine BUILD01 running Server gives "BUILD01.Server".
                var senderRoot = "";
                try
                {
                    senderRoot = System.Environment.MachineName ?? "";
                }
                catch (Exception)
                {
                }
                if (senderRoot.Length == 0)
                {
                    try
                    {
                        // Host name is tried only when the machine name is unavailable or empty.
                        senderRoot = Dns.GetHostName() ?? "";
                    }
                    catch (Exception)
                    {
                    }
                }

                if (senderRoot.Length == 0)
                {
                    senderRoot = "?";
                }

                senderRoot += ".";

                try
                {
                    // "(dbg?)" is used when there is no entry assembly name, and "err?" when
                    // reading it throws.
                    senderRoot += System.Reflection.Assembly.GetEntryAssembly()?.GetName()?.Name ?? "(dbg?)";
                }
                catch (Exception)
                {
                    senderRoot += "err?";
                }
                return senderRoot;
            })();

        [XmlIgnore]
        public Guid ID { get; set; }

        [XmlIgnore]
        public Guid RequestID { get; set; }

        // Who this was from -
        [XmlIgnore]
        public string Sender { get; set; }

        // Who this was directed to - just in case of shared transport channels or for ADO World
        [XmlIgnore]
        public string Target { get; set; }

        // It should be possible to try and expire a message. This assumes the message clocks are synchronised.
        [XmlIgnore]
        public DateTime? ExpiryTime { get; set; }

        [NonSerialized]
        OperatorContext _operatorContext;

        // Who the message acts for on the receiving side; set by the channel it arrived on.
        [XmlIgnore]
        public OperatorContext OperatorContext
        {
            get { return _operatorContext; }
            set { _operatorContext = value; }
        }

        [XmlIgnore]
        public IMessagingServices MessagingServices
        {
            get { return _messagingServices; }
            set { _messagingServices = value; }
        }

        public void Reply(Message replyMessage)
        {
            // A message with no attached messaging services cannot be answered, so the reply is
            // dropped without error.
            if (null != this.MessagingServices)
            {
                // Setting RequestID to this message's ID is how the requester matches the reply.
                replyMessage.RequestID = this.ID;
                this.MessagingServices.BroadcastMessage(replyMessage);
            }
        }

        public Message()
        {
            // Every message gets a fresh Guid, which replies later copy into RequestID.
            this.ID = Guid.NewGuid();
            this.Sender = DefaultSender;
        }

        internal T WaitForMessage<T>(int millisec, Predicate<T> criteria) where T : Message
        {
            // The deadline is fixed once; for example, with millisec 500 and 200 ms already gone,
            // the wait below lasts at most 300 ms.
            Tick tick = Tick.Now + TimeSpan.FromMilliseconds(millisec);
            while (tick > Tick.Now)
            {
                List<Message> toCheck = new List<Message>();
                lock (_messageQueueMonitor)
                {
                    // The whole queue is drained each pass, and messages that fail the type or
                    // predicate check are not put back.
                    while (_messageQueue.Count > 0)
                    {
                        toCheck.Add(_messageQueue.Dequeue());
                    }
                    if (toCheck.Count == 0)
                    {
                        // Waits only when nothing was drained; the remaining time is clamped at
                        // zero, and PulseAll in EnqueueMessage ends the wait early.
                        Monitor.Wait(_messageQueueMonitor, Math.Max(0, (int)((tick - Tick.Now).Ticks / TimeSpan.TicksPerMillisecond)));
                    }
                }
                // Checking runs outside the lock, and messages that are not of type T are skipped.
                foreach (T message in toCheck.OfType<T>())
                {
                    try
                    {
                        // A predicate that throws counts as no match.
                        if (criteria(message))
                        {
                            return message;
                        }
                    }
                    catch
                    {
                        //Wasn't quite the message we were looking for.
                    }
                }
            }
            // Null means the deadline passed without a matching message.
            return null;
        }

        internal void EnqueueMessage(Message message)
        {
            lock (_messageQueueMonitor)
            {
                _messageQueue.Enqueue(message);
                Monitor.PulseAll(_messageQueueMonitor);
            }
        }

        public override string ToString() { return this.GetType().Name; }
    }

}
