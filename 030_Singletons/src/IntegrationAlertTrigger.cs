/*
 * Keeps a cached list of enabled integration-sourced alert definitions and raises alerts for
 * integration events that match them. Reloads are scheduled through a one-minute throttled action,
 * first from the constructor and later whenever a data-changed message about AlertDefinition
 * arrives. Each reload refreshes AlertDetailFactory and then replaces the cached list in one
 * assignment, which ProcessEvent filters and triggers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Util;

namespace Singletons
{
    public sealed class IntegrationAlertTrigger : AlertHandlerBase, IIntegrationEventSink, IDisposable
    {
        public IntegrationAlertTrigger(DatabaseManager p) : base(p)
        {
            this.Source.MessagingServices.MessageReceived += new EventHandler<MessageReceivedEventArgs>(this.OnMessageReceived);
            // The first load uses the same throttle as later reloads, passing false where the
            // message handler passes true.
            this.reloadAction.Debounce(new Action(this.ReloadAlertDefinitions), false);
        }

        public bool IsActive
        {
            get
            {
                // False until a reload stores at least one definition, because the field starts as
                // an empty list.
                return alertDefinitions.Any<AlertDefinition>();
            }
        }

        private void OnMessageReceived(object p, MessageReceivedEventArgs q)
        {
            DataChangedMessage dataChangedMessage = (q.Message as DataChangedMessage);
            // Other message kinds and changes to other entity types are ignored, so they never
            // cause a query.
            if (dataChangedMessage == null || typeof(AlertDefinition) != dataChangedMessage.EntityType)
            {
                return;
            }
            this.reloadAction.Debounce(new Action(this.ReloadAlertDefinitions), true);
        }

        private void ReloadAlertDefinitions()
        {
            using (ISession session = this.Source.GetSession())
            {
                QueryableORMData<AlertDefinition> queryableORMData = session.CreateLinqQuery<AlertDefinition>();
                List<AlertDefinition> loadedDefinitions = (from ad in queryableORMData
                                                          where ad.Enabled &&
                                                          ad.AlertSource.Type == AlertSourceConfig.AlertSourceType.Integration
                                                          select ad).ToList<AlertDefinition>();
                // The factory is refreshed before the new list is published to ProcessEvent.
                AlertDetailFactory.RefreshAlertDefinitions(loadedDefinitions);
                alertDefinitions = loadedDefinitions;
            }
        }

        public void ProcessEvent(IntegrationEventDetails details)
        {
            // The field is read once here, so the Any check and the loop enumerate the same list
            // even if a reload swaps it meanwhile.
            IEnumerable<AlertDefinition> source = this.alertDefinitions.Where(delegate (AlertDefinition p)
            {
                IntegrationAlertSourceConfig integrationAlertSourceConfig = p.AlertSource as IntegrationAlertSourceConfig;
                return integrationAlertSourceConfig != null && AlertDetailFactory.IsAlertSourceMatch(integrationAlertSourceConfig, details);
            });
            if (source.Any<AlertDefinition>())
            {
                using (ISession session = this.Source.GetSession())
                {
                    foreach (AlertDefinition alert in source)
                    {
                        // Each match gets its own RetryRunner call and a new trigger context built
                        // from the event details.
                        RetryRunner.Run(StringTable.ReadString(6), delegate
                        {
                            this.ProcessTrigger(alert, new AlertTriggeredByIntegrationEventContext(details, null, null));
                        }, 5);
                    }
                }
            }
        }

        protected override void DisposeManaged()
        {
            this.reloadAction.Dispose();
            this.Source.MessagingServices.MessageReceived -= new EventHandler<MessageReceivedEventArgs>(this.OnMessageReceived);
            base.DisposeManaged();
        }

        private readonly ThrottledAction reloadAction = new ThrottledAction(TimeSpan.FromMinutes(1d));

        /// <summary>
        /// Volatile and replaced whole rather than mutated, so readers see either the old list or
        /// the new one.
        /// </summary>
        private volatile List<AlertDefinition> alertDefinitions = new List<AlertDefinition>();
    }
}
