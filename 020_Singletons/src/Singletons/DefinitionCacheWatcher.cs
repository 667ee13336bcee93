/*
 * Keeps the custom field and custom item definition caches in DBObjectTypeInfo in step with the
 * database. Start subscribes to the connection's message bus and then reloads both caches. Later
 * DataChangedMessages for either entity type trigger a reload of that cache, and Stop
 * unsubscribes.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using System.Data.Common;
using System.Linq;


namespace Singletons
{
    public class DefinitionCacheWatcher
    {
        private DatabaseManager serverConnection;
        /// <summary>
        /// Lets Stop return early when no handler is attached.
        /// </summary>
        private bool registeredHandlers = false;
        public DefinitionCacheWatcher(DatabaseManager serverConnection)
        {
            this.serverConnection = serverConnection;
        }
        public void Start()
        {
            // Subscribing before the initial loads means a change made during a load still
            // triggers a later reload.
            serverConnection.MessagingServices.MessageReceived += LocalMessageBus_MessageReceived;
            registeredHandlers = true;
            // there may have been installed new ScriptItemDef configuration items
            // into the db, without us being informed.
            CacheCustomFieldDefinitions();
            CacheCustomItemDefinitions();
        }

        public void Stop()
        {
            if (registeredHandlers == false)
            {
                return;
            }
            serverConnection.MessagingServices.MessageReceived -= LocalMessageBus_MessageReceived;
            registeredHandlers = false;
        }

        void LocalMessageBus_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            DataChangedMessage msg = e.Message as DataChangedMessage;
            if (msg == null)
            {
                return;
            }
            // The two checks are independent, and messages about other entity types are ignored.
            if (msg.EntityType == typeof(CustomFieldDefinition))
            {
                CacheCustomFieldDefinitions();
            }
            if (msg.EntityType == typeof(CustomItemDefinition))
            {
                CacheCustomItemDefinitions();
            }
        }
        private void CacheCustomItemDefinitions()
        {
            using (var session = serverConnection.GetSession())
            {
                // Each reload passes the full set of item definitions read in a fresh session.
                DBObjectTypeInfo.UpdateCustomItemDefs(session.CreateQuery<CustomItemDefinition>().ToList());
            }
        }
        private void CacheCustomFieldDefinitions()
        {
            using (var session = serverConnection.GetSession())
            {
                var customFieldDefs = session.CreateQuery<CustomFieldDefinition>().ToList();
                // Evaluated lazily in the loop below, before UpdateCustomFields runs, so only new
                // IDs are logged; with IDs 1 and 2 already mapped and the database holding 1, 2
                // and 3, only 3 is logged.
                var filtered = customFieldDefs.Where(x => !DBObjectTypeInfo.CustomFieldIdMap.ContainsKey(x.ID));
                foreach (var added in filtered)
                {
                    Log.Write(LogLevel.DEBUG, LocalizableStrings.STR_LAZY_LOAD_CustomFieldAdded, added.Name);
                }
                DBObjectTypeInfo.UpdateCustomFields(customFieldDefs);

            }
        }
    }
}
