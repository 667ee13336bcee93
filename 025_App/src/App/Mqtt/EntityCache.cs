/*
 * Caches database entities by key, loading each one through a new session the first time it is
 * asked for. Entries are evicted when the messaging service reports that entities of a matching
 * type changed. The constructor subscribes to MessageReceived and Dispose unsubscribes, so an
 * undisposed cache stays reachable from the provider's messaging services.
 */
namespace App.Mqtt
{
    using System;

    using System.Collections.Concurrent;
    using System.Collections.Generic;

    using IXLAVO.ORM;

    public class EntityCache<TKey, TEntity> : IDisposable
        where TEntity : IXLAVO.ORM.DBObject
    {
        private ConcurrentDictionary<TKey, TEntity>
            cache = new ConcurrentDictionary<TKey, TEntity>();

        private ISessionProvider sessionProvider;

        public EntityCache(ISessionProvider sessionProvider)
        {
            this.sessionProvider = sessionProvider;
            this.sessionProvider.MessagingServices.MessageReceived += this.OnMessageReceived;
        }

        public ISession GetSession()
        {
            return this.sessionProvider.GetSession();
        }

        public TEntity GetEntity(TKey key)
        {
            return this.GetEntity(key, null);
        }

        /// <summary>
        /// Under concurrent misses for the same key, GetOrAdd can run the factory more than once,
        /// so onLoaded may fire for an instance that is then discarded. A null result is cached
        /// too, so later calls return null without a query until an eviction message arrives.
        /// </summary>
        public TEntity GetEntity(TKey key, Action<TEntity> onLoaded)
        {
            return this.cache.GetOrAdd(
                key, 
                id =>
                {
                    using (var session = this.sessionProvider.GetSession())
                    {
                        var entity = session.GetObject<TEntity>(id);

                        if (entity != null)
                        {
                            if (null != onLoaded)
                            {
                                onLoaded(entity);
                            }
                        }

                        return entity;
                    }
                }
            );
        }

        public TEntity this[TKey key]
        {
            get
            {
                return this.GetEntity(key);
            }
        }

        void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            var message = e.Message as DataChangedMessage;
            if (message == null)
            {
                return;
            }

            // IsAssignableFrom also matches messages about types derived from TEntity.
            if (!typeof (TEntity).IsAssignableFrom(message.EntityType))
            {
                return;
            }

            // Identities is cast to List<object> and each element to TKey; TryRemove ignores keys
            // that are not cached.
            foreach (TKey identity in (List<object>)message.Identities)
            {
                TEntity removed;
                this.cache.TryRemove(identity, out removed);
            }
        }

        public void Dispose()
        {
            this.sessionProvider.MessagingServices.MessageReceived -= this.OnMessageReceived;
        }
    }
}
