/*
 * Fans out data-change notifications for custom item instances to a shared set of subscriptions.
 * Start creates three subscriptions and hooks the messaging event. OnOrmMessage keeps only
 * DataChangedMessage for CustomItemInstance and passes its identities to DispatchChanges, which
 * loads the items in one session and hands each to every subscription. Stop unhooks the event and
 * disposes the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace Singletons
{
    public class DataChangeSubscriber
    {
        private readonly DatabaseManager serverConnection;
        /// <summary>
        /// True only between Start and Stop; Stop returns at once while false, so a second Stop
        /// skips unhooking and disposing.
        /// </summary>
        private bool attached;

        public DataChangeSubscriber(DatabaseManager serverConnection)
        {
            this.serverConnection = serverConnection;
        }

        /// <summary>
        /// Static, so the list is shared by every instance of this class; Stop disposes and
        /// clears it, and each Start call appends three more handlers.
        /// </summary>
        private static List<ICustomItemSubscription> subscriptions = new List<ICustomItemSubscription>();
        public void Start()
        {
            subscriptions.Add(new CustomItemAlertMonitor(serverConnection));
            subscriptions.Add(new ScheduledTriggerCache(serverConnection));
            subscriptions.Add(new CustomItemChangedTriggerHandler(serverConnection));

            serverConnection.MessagingServices.MessageReceived += OnOrmMessage;
            attached = true;
        }

        public void Stop()
        {
            if (!attached) return;
            serverConnection.MessagingServices.MessageReceived -= OnOrmMessage;
            attached = false;

            foreach (var definition in subscriptions)
                definition.Dispose();
            subscriptions.Clear();
        }

        private void OnOrmMessage(object sender, MessageReceivedEventArgs args)
        {
            var raw = args.Message as DataChangedMessage;
            if (raw == null) return;
            if (raw.EntityType == typeof(CustomItemInstance))
                DispatchChanges(raw.Identities);
        }

        public void DispatchChanges(List<object> ids)
        {
            // Skips the database query when no subscription reports active, including when the
            // list is empty.
            if (!subscriptions.Any(p => p.IsActive)) return;

            using (var session = serverConnection.GetSession())
            {
                // One query loads all changed items by ID; for example, ids {3, 7} yields at most
                // two items, and IDs with no row are dropped.
                var items = session.CreateQuery<CustomItemInstance>()
                                   .Where(Filter.AnyOf(nameof(CustomItemInstance.ID), ids))
                                   .ToList();
                foreach (var item in items)
                {
                    foreach (var definition in subscriptions)
                    {
                        // Catching per subscription lets one failing handler be logged without
                        // stopping the others for this item or later items.
                        try
                        {
                            definition.ProcessItem(item);
                        }
                        catch (Exception e)
                        {
                            Log.WriteException(LogLevel.ERROR, e,
                                "DispatchChanges failed for subscription {0} item {1}",
                                definition.GetType().Name,
                                item?.Name ?? "?");
                        }
                    }
                }
            }
        }
    }
}
