/*
 * Sits between SDK callers and a remote event manager. Each caller's EventReceiver is mapped to an
 * internal forwarding receiver, and only the internal one is registered remotely. One lock, on the
 * mapping dictionary, also guards a pool of released internal receivers and the subscription
 * timer. The first mapping starts a one-shot timer that checks remote subscriptions every five
 * seconds and re-arms itself. The timer is disposed when the last mapping goes or a check fails,
 * and a failed check also raises the API's not-connected event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ixdalin.Vms.SDK.ServerApi;

namespace Ixdalin.Vms.SDK.Internal
{
    internal class EventManagerProxy : IEventManager
    {
        /// <summary>
        /// Delay in milliseconds before each check; the timer is re-armed only after a check has
        /// finished.
        /// </summary>
        private const int SubscriptionCheckingInterval = 5000;

        private readonly RemoteServerApi api;
        private readonly IEventManager remoteEventManager;
        /// <summary>
        /// Keyed by the caller's receiver using its own equality; its lock also protects the pool
        /// and the timer.
        /// </summary>
        private readonly Dictionary<EventReceiver, EventReceiverInternal> external2Internal = new Dictionary<EventReceiver, EventReceiverInternal>();
        /// <summary>
        /// Internal receivers released by RemoveExternalReceiver; they are handed out again before
        /// any new one is created.
        /// </summary>
        private readonly Queue<EventReceiverInternal> unusedInternalReceivers = new Queue<EventReceiverInternal>();
        /// <summary>
        /// Null while no receiver is mapped or after a lost connection; the timer callback treats
        /// null as a signal to stop.
        /// </summary>
        private Timer subscriptionChecker;

        internal EventManagerProxy(RemoteServerApi api, IEventManager remoteEventManager)
        {
            if (remoteEventManager == null)
            {
                throw new ArgumentNullException("remoteEventManager");
            }

            this.api = api;
            this.remoteEventManager = remoteEventManager;
            this.subscriptionChecker = null;
        }

        /// <summary>
        /// If remote registration fails and this call created the mapping, the mapping is rolled
        /// back. A mapping left from an earlier successful registration is kept. The other Register
        /// overloads follow the same rule.
        /// </summary>
        public bool Register(EventReceiver eventReceiver, string eventType)
        {
            bool newReceiver;
            bool result = remoteEventManager.Register(this.CreateOrGetExternalReceiver(eventReceiver, out newReceiver), eventType);
            if ((!result) && newReceiver)
            {
                this.RemoveExternalReceiver(eventReceiver);
            }

            return result;
        }

        public bool Register(EventReceiver eventReceiver, Device device)
        {
            bool newReceiver;
            bool result = remoteEventManager.Register(this.CreateOrGetExternalReceiver(eventReceiver, out newReceiver), device);
            if ((!result) && newReceiver)
            {
                this.RemoveExternalReceiver(eventReceiver);
            }

            return result;
        }

        public bool Register(EventReceiver eventReceiver, IEnumerable<Device> devices)
        {
            bool newReceiver;
            bool result = remoteEventManager.Register(this.CreateOrGetExternalReceiver(eventReceiver, out newReceiver), devices);
            if ((!result) && newReceiver)
            {
                this.RemoveExternalReceiver(eventReceiver);
            }

            return result;
        }

        public bool Register(EventReceiver eventReceiver)
        {
            bool newReceiver;
            bool result = remoteEventManager.Register(this.CreateOrGetExternalReceiver(eventReceiver, out newReceiver));
            if ((!result) && newReceiver)
            {
                this.RemoveExternalReceiver(eventReceiver);
            }

            return result;
        }

        /// <summary>
        /// Goes through CreateOrGetExternalReceiver, so an unknown receiver briefly gets a mapping
        /// and may start the timer. That mapping is removed again whatever the remote result. A
        /// known receiver is unmapped only when the remote side reports success.
        /// </summary>
        public bool Unregister(EventReceiver eventReceiver)
        {
            bool newReceiver;
            bool result = remoteEventManager.Unregister(this.CreateOrGetExternalReceiver(eventReceiver, out newReceiver));
            if (result || newReceiver)
            {
                this.RemoveExternalReceiver(eventReceiver);
            }

            return result;
        }

        public IEnumerable<string> GetAllEventTypes()
        {
            return remoteEventManager.GetAllEventTypes();
        }

        public IEnumerable<string> GetEventTypes(Device device)
        {
            return remoteEventManager.GetEventTypes(device);
        }

        /// <summary>
        /// Returns an empty list when the remote manager is not an ICurrentStateProvider. Otherwise
        /// it asks for pages, passing each page's token to the next request until
        /// IsOperationFinished, and joins the pages in order.
        /// </summary>
        public IEnumerable<EventData> GetInitialEvents()
        {
            List<EventData> result = new List<EventData>();

            var currentStateProvider = remoteEventManager as ICurrentStateProvider;
            if (currentStateProvider != null)
            {
                var pollingResult = currentStateProvider.GetInitialEventsFirst();
                result.AddRange(pollingResult.InitialEvents);
                while (!pollingResult.IsOperationFinished)
                {
                    pollingResult = currentStateProvider.GetInitialEventsNext(pollingResult.OperationToken);
                    result.AddRange(pollingResult.InitialEvents);
                }
            }

            return result;
        }

        /// <summary>
        /// The remote check runs outside the lock, so registrations are not blocked while it waits.
        /// An exception counts as a lost connection. A remote manager without
        /// IEventSubscriptionChecker is never reported as lost, and its timer keeps re-arming.
        /// </summary>
        private void SubscriptionCheckerTimerProc(object state)
        {
            bool checkSubscription;
            lock (external2Internal)
            {
                checkSubscription = this.subscriptionChecker != null;
            }

            if (!checkSubscription)
            {
                return;
            }

            bool connectionLost;
            try
            {
                IEventSubscriptionChecker eventSubscriptionChecker = remoteEventManager as IEventSubscriptionChecker;
                connectionLost = eventSubscriptionChecker != null && !eventSubscriptionChecker.CheckSubscriptions();
            }
            catch (Exception)
            {
                connectionLost = true;
            }

            // The timer may have been removed while the check ran, for example when the last
            // receiver was unregistered. In that case there is no re-arm and no not-connected
            // event.
            lock (external2Internal)
            {
                if (this.subscriptionChecker != null)
                {
                    if (connectionLost)
                    {
                        this.RemoveSubscriptionChecker();
                    }
                    else
                    {
                        this.subscriptionChecker.Change(SubscriptionCheckingInterval, Timeout.Infinite);
                    }
                }
                else
                {
                    connectionLost = false;
                }
            }

            // Raised after the lock is released, so handlers do not run while it is held.
            if (connectionLost)
            {
                this.api.RaiseNotConnectedEvent();
            }
        }

        /// <summary>
        /// Detaches the internal receiver from its target before pooling it, so events still
        /// arriving for it are dropped. Unknown receivers are ignored.
        /// </summary>
        private void RemoveExternalReceiver(EventReceiver eventReceiver)
        {
            lock (external2Internal)
            {
                if (external2Internal.ContainsKey(eventReceiver))
                {
                    unusedInternalReceivers.Enqueue(external2Internal[eventReceiver]);
                    external2Internal[eventReceiver].RemoveReceiver();
                    external2Internal.Remove(eventReceiver);
                    
                    if (!external2Internal.Any() && this.subscriptionChecker != null)
                    {
                        this.RemoveSubscriptionChecker();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the internal receiver for the caller's receiver, creating the mapping if needed.
        /// created tells Register and Unregister whether this call added the mapping, which decides
        /// their rollback.
        /// </summary>
        private EventReceiver CreateOrGetExternalReceiver(EventReceiver eventReceiver, out bool created)
        {
            created = false;
            lock (external2Internal)
            {
                if (!external2Internal.ContainsKey(eventReceiver))
                {
                    EventReceiverInternal internalReceiver;
                    if (unusedInternalReceivers.Count == 0)
                    {
                        internalReceiver = new EventReceiverInternal();
                    }
                    else
                    {
                        internalReceiver = unusedInternalReceivers.Dequeue();
                    }

                    internalReceiver.SetReceiver(eventReceiver);
                    external2Internal[eventReceiver] = internalReceiver;
                    created = true;

                    if (this.subscriptionChecker == null)
                    {
                        // Built without a due time, so it does not fire until Change arms it; the
                        // Infinite period makes each arming run once.
                        this.subscriptionChecker = new Timer(this.SubscriptionCheckerTimerProc);
                        subscriptionChecker.Change(SubscriptionCheckingInterval, Timeout.Infinite);
                    }
                }

                return external2Internal[eventReceiver];
            }
        }

        /// <summary>
        /// Both callers hold the lock and have checked that the timer is not null.
        /// </summary>
        private void RemoveSubscriptionChecker()
        {
            subscriptionChecker.Dispose();
            subscriptionChecker = null;
        }
    }
}
