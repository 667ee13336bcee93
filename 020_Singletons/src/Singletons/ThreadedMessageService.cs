/*
 * Runs a background worker thread that drains a queue of outgoing communication messages for
 * concrete message services. SendMessage enqueues a message under the queue's lock and signals the
 * worker, and the worker calls the subclass's ProcessMessage while the queue has items and waits
 * on the signal otherwise. TryStart resets any previous worker, sets the state to On and starts a
 * new one. Reset sets the state to Off, wakes the worker so it can leave its loop, and waits a
 * bounded time for it to end.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.Integriti.DbObjects.Communication;
using System.Xml.Serialization;

namespace Singletons
{
    public abstract class ThreadedMessageService : CommunicationServiceBase, IMessageGateway, ICommunicationService, IDisposable
    {
        protected Thread workerThread;
        protected Queue<CommunicationMessage> messageQueue = new Queue<CommunicationMessage>();
        /// <summary>
        /// An auto-reset event: a Set made while the worker is busy stays pending, so the next
        /// WaitOne returns at once and no message waits unnoticed.
        /// </summary>
        protected AutoResetEvent messageSignal = new AutoResetEvent(false);

        protected override bool TryStart()
        {
            try
            {
                Reset();
                currentState2 = Level2.On;
                workerThread = new Thread(MessageLoop);
                // As a background thread, the worker does not keep the process alive at exit.
                workerThread.IsBackground = true;
                workerThread.Start();
                RaiseStateChanged(new ServiceStateEventArgs(SingletonHolder0746.Resolve(settings), RunningStates.Running, null), true);
                return true;
            }
            catch (Exception ex)
            {
                currentState2 = Level2.Maximum;
                SingletonHolder01312.Log(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(127509), NameResolver.Resolve(settings));
                RaiseStateChanged(new ServiceStateEventArgs(SingletonHolder0746.Resolve(settings), RunningStates.Error, ex.ToString()), true);
                return false;
            }
        }

        public override void Reset()
        {
            if (currentState2 == default(Level2))
                return;
            currentState2 = Level2.Off;
            try
            {
                // Wakes a worker blocked in WaitOne so it re-reads the state, sees Off and leaves
                // its loop.
                messageSignal.Set();
                RaiseStateChanged(new ServiceStateEventArgs(SingletonHolder0746.Resolve(settings), RunningStates.Stopping, null), true);
                if (workerThread.IsAlive)
                {
                    // Waits at most 5000 ms; a worker still busy in ProcessMessage may outlive
                    // Reset.
                    workerThread.Join(5000);
                }
            }
            catch (Exception ex)
            {
                SingletonHolder01312.Log(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(127598), NameResolver.Resolve(settings));
            }

            RaiseStateChanged(new ServiceStateEventArgs(SingletonHolder0746.Resolve(settings), RunningStates.Stopped, null), true);
        }

        public override void Dispose()
        {
            // Drops all subscribers so no handler is invoked after disposal.
            MessageReceived = null;
            GC.SuppressFinalize(this);
        }

        void MessageLoop()
        {
            // Ends only when Reset or a failed start changes the state away from On.
            while (currentState2 == Level2.On)
            {
                try
                {
                    // ProcessMessage is called again while Count is above zero, so an override has
                    // to dequeue messages or the loop spins without waiting.
                    if (messageQueue.Count > 0)
                        ProcessMessage();
                    else
                        messageSignal.WaitOne();
                }
                catch (Exception ex) { RaiseStateChanged(new ServiceStateEventArgs(SingletonHolder0746.Resolve(settings), RunningStates.Error, ex.ToString()), true); }
            }
        }

        public event EventHandler<MessageStatusEventArgs> MessageReceived;

        protected void OnStatusChanged(MessageStatusEventArgs e)
        {
            // Copies the delegate first so an unsubscribe on another thread cannot null it between
            // the check and the call.
            EventHandler<MessageStatusEventArgs> eventHandler = MessageReceived;
            if (eventHandler == null)
                return;
            eventHandler(this, e);
        }

        //	This method is called by the server which owns this service when there is a new CommunicationMessage
        public virtual void SendMessage(CommunicationMessage message)
        {
            // The worker dequeues on its own thread, so the queue is only changed under its lock.
            lock (messageQueue)
                messageQueue.Enqueue(message);
            // Set after the enqueue so the worker finds the message when it wakes.
            messageSignal.Set();
        }
        protected abstract void ProcessMessage();

        public abstract CommonMessageServiceSettings GetSettings();
    }
}
