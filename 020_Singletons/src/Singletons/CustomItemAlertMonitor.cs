/*
 * Caches the enabled alert definitions whose source config is a CustomItemChangedAlertSourceConfig
 * and runs each matching one against every item given to ProcessItem. The cache is rebuilt by
 * RefreshAlertDefinitions. That call is reached through OnInitialRefresh, handed along with
 * refreshAction in the constructor, and through OnAlertDefinitionsChanged, handed along when a
 * received DataChangedMessage passes the AlertDefinition check. IsActive reports whether anything
 * is cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM;
using IXLAVO.Util;
using Action = System.Action;

namespace Singletons
{
    public class CustomItemAlertMonitor : AlertHandlerBase, ICustomItemSubscription, IDisposable
    {
        private ThrottledAction refreshAction = new ThrottledAction(Delay.c6d42727a81d8ac7743b18d76d716f596(1d));
        /// <summary>
        /// The list is swapped as a whole and never edited in place, so a loop in ProcessItem keeps
        /// iterating the list it started with.
        /// </summary>
        private volatile List<AlertDefinition> alertDefinitions = new List<AlertDefinition>();

        public CustomItemAlertMonitor(DatabaseManager databaseManager) : base(databaseManager)
        {
            SharedHolder83.Invoke(InstanceHolder1336.Invoke(Source), new EventHandler<MessageReceivedEventArgs>(OnMessageReceived));
            DefaultHolder003.Invoke(refreshAction, new Action(OnInitialRefresh), false);
        }

        public bool IsActive
        {
            // False until the first refresh finds at least one definition.
            get { return alertDefinitions.Any(); }
        }

        public void ProcessItem(CustomItemInstance item)
        {
            foreach (AlertDefinition definition in alertDefinitions)
            {
                CustomItemChangedAlertSourceConfig sourceConfig = VersionGate.Invoke(definition) as CustomItemChangedAlertSourceConfig;
                // The type is checked again here because the cache is filtered by the same
                // VersionGate result.
                if (sourceConfig != null && AlertDetailFactory.IsAlertSourceMatch(sourceConfig, item))
                {
                    RetryRunner.Run(ResourceStrings.FromMilliseconds(269307), () => ProcessTrigger(definition, InstanceHolder0876.Execute(item, null, null)), 5);
                }
            }
        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            DataChangedMessage message = SingletonHolder1395.Invoke(e) as DataChangedMessage;
            // Messages that are not DataChangedMessage are ignored.
            if (message == null)
            {
                return;
            }

            if (StateHolder071.Invoke(typeof(AlertDefinition), Holder91.Invoke(message)))
            {
                DefaultHolder003.Invoke(refreshAction, new Action(OnAlertDefinitionsChanged), true);
            }
        }

        private void RefreshAlertDefinitions()
        {
            using (ISession session = InstanceHolder0618.Invoke(Source))
            {
                List<AlertDefinition> enabledDefinitions = SharedHolder52.Invoke(SelfHolder071.Invoke(session.CreateQuery<AlertDefinition>(), LiftHolder16.Execute(ResourceStrings.FromMilliseconds(18552), true)));
                List<AlertDefinition> definitions = enabledDefinitions.Where(definition => VersionGate.Invoke(definition) is CustomItemChangedAlertSourceConfig).ToList();
                AlertDetailFactory.RefreshAlertDefinitions(definitions);
                // The factory is refreshed first, so it already has these definitions when
                // ProcessItem can first see them.
                alertDefinitions = definitions;
            }
        }

        protected override void DisposeManaged()
        {
            LiftHolder15.Invoke(refreshAction);
            SelfInstanceHolder107.Invoke(InstanceHolder1336.Invoke(Source), new EventHandler<MessageReceivedEventArgs>(OnMessageReceived));
            base.DisposeManaged();
        }

        private void OnAlertDefinitionsChanged()
        {
            RefreshAlertDefinitions();
        }

        private void OnInitialRefresh()
        {
            RefreshAlertDefinitions();
        }
    }
}
