/*
 * Extends the entity custom field cache so that each cache update also ranks every cached entity
 * by one custom field, whose keyname is given at construction. The base update runs first, then
 * the cached entries are read to build a sorted list. GetPrioritisedEntities hands that list back
 * until the next update replaces it.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integration.Util
{
    public class PrioritisedCustomFieldCache<T> : EntityCustomFieldCache<T> where T : Entity
    {
        private string priorityFieldKeyname;
        private List<PrioritisedEntity<T>> m_prioritisedEntities = new List<PrioritisedEntity<T>>();

        public PrioritisedCustomFieldCache(IApi api, DeviceInfo deviceInfo, LoggingOracle loggingOracle, string integrationName, string priorityFieldKeyname) : base(api, deviceInfo, loggingOracle, integrationName) 
        {
            this.priorityFieldKeyname = priorityFieldKeyname;
        }

        protected override void UpdateCachedInfo(List<IRowVersionedObject> e)
        {
            // Runs first so m_cachedInfo holds the new rows before ranking reads it.
            base.UpdateCachedInfo(e);
            List<PrioritisedEntity<T>> prioritised = new List<PrioritisedEntity<T>>();

            foreach (KeyValuePair<long, CachedCustomFieldInfo> cachedEntities in m_cachedInfo)
            {
                prioritised.Add(new PrioritisedEntity<T>() 
                { 
                     EntityID = cachedEntities.Key, 
                     Rank = CustomFieldHelper.GetCustomFieldByKeyname(cachedEntities.Value, priorityFieldKeyname)
                });
            }

            // Entities with a rank sort first, then by ascending rank; for example, ranks 3, null
            // and 1 become 1, 3, null.
            m_prioritisedEntities = prioritised.OrderByDescending(c => c.Rank != null).ThenBy(c => c.Rank).ToList();
        }

        public List<PrioritisedEntity<T>> GetPrioritisedEntities()
        {
            // Returns the stored list itself, which each update replaces rather than modifies.
            return m_prioritisedEntities;
        }

    }
}
