/*
 * Numbers entities in the order they are first cached, so a repeated object can be stored as an
 * index. When serializing, it maps each entity to its index and reports repeats. When
 * deserializing, it only appends, and GetCachedEntity turns an index read back into the entity.
 * Both sides must cache the same entities in the same order.
 */
using System.Collections.Generic;

namespace IXLAVO.Util.CompactSerializer
{
    public class AutoNumberCache<EntityType>
    {
        SerializationMode mode;

        List<EntityType> idCache;

        //entity to id mapping for serializing 
        Dictionary<EntityType, int> entityCache;

        public AutoNumberCache(SerializationMode mode)
        {
            this.mode = mode;
            idCache = new List<EntityType>();
            if (mode == SerializationMode.Serialize)
                entityCache = new Dictionary<EntityType, int>(new ReferenceEqualityComparer<EntityType>());
        }

        /// <summary>
        /// Unlike the mode constructor, this one matches entities with the type's own equality
        /// rather than reference identity.
        /// </summary>
        public AutoNumberCache()
        {
            this.mode = SerializationMode.Serialize;
            idCache = new List<EntityType>();
            entityCache = new Dictionary<EntityType, int>();
        }

        /// <summary>
        /// Returns the stored index for a repeat, otherwise appends the entity and returns -1;
        /// caching A, B, A in Serialize mode gives -1, -1, 0.
        /// </summary>
        public int CacheEntity(EntityType entity)
        {
            if (mode == SerializationMode.Serialize)
            {
                int key;
                if (entityCache.TryGetValue(entity, out key))
                    return key;
            }

            var index = idCache.Count;
            idCache.Add(entity);

            if (mode == SerializationMode.Serialize)
                entityCache.Add(entity, index);

            return -1;
        }

        public EntityType GetCachedEntity(int key)
        {
            return idCache[key];
        }

        public void Clear()
        {
            idCache.Clear();
            if (mode == SerializationMode.Serialize)
                entityCache.Clear();
        }
    }
}
