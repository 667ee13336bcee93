/*
 * Keeps a locked map from object IDs to proxy instances and delivers incoming remote events to
 * those proxies. GetOrCreate returns the proxy already stored for an ID, or builds one from a type
 * supplied by a shared ProxyTypeFactory and passes the host and ID to its constructor. Release and
 * Clear drop entries. RaiseEvent looks the proxy up under the lock, then reads its private event
 * delegate field by reflection and invokes it outside the lock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using IXLAVO.Logging;
using IXLAVO.RPC.Protocol;

namespace App.Networking {
    internal class ObjectRegistry {
        private IObjectHost host;
        private object syncRoot = new object();
        private Dictionary<Guid, object> objects = new Dictionary<Guid, object>();

        internal ObjectRegistry(IObjectHost host) {
            this.host = host;
        }

        #region Locals

        /// <summary>
        /// Static, so the count spans every registry instance; it is updated with Interlocked
        /// because events can be raised concurrently.
        /// </summary>
        private static long raiseCount = 0;

        static ProxyTypeFactory proxyTypeFactory =
            new ProxyTypeFactory();

        #endregion

        #region Methods

        internal void Clear() {
            lock (syncRoot) {
                objects.Clear();
            }
        }

        internal object GetOrCreate(string proxyName, Type[] interfaceTypes,
            System.Guid objectId) {
            lock (syncRoot) {
                if (objects.TryGetValue(objectId, out var r))
                    return r;
                // The proxy type needs a constructor taking (IObjectHost, Guid). Creating it
                // inside the lock means concurrent callers asking for the same ID get one shared
                // instance.
                r = Activator.CreateInstance(proxyTypeFactory.GetProxyType(interfaceTypes, proxyName),
                    new object[] { host, objectId });
                objects.Add(objectId, r);

                return r;
            }
        }

        internal void Release(Guid objectId) {
            lock (syncRoot) {
                var removed = objects.Remove(objectId);
            }
        }

        internal void RaiseEvent(Guid objectId, string eventName,
            object[] args) {
            if (args == null)
                throw new ArgumentException(StringTable.GetString(7270));

            if (eventName == null)
                throw new ArgumentException(StringTable.GetString(7319));

            object target;
            lock (syncRoot) {
                if (!objects.TryGetValue(objectId, out target))
                    throw new ArgumentException(string.Format(StringTable.GetString(7374), objectId));
            }

            // The field name is a fixed string-table prefix plus the event name. This lookup is
            // outside the try, so its failures reach the caller.
            var handler = (Delegate)target.GetType().GetField(StringTable.GetString(6877) + eventName, 
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(target);

            if (handler != null) {
                try {
                    var count = Interlocked.Increment(ref raiseCount);
                    // 0x3fff masks 14 bits, so every 16384th raise logs at ERROR. Otherwise every
                    // 1024th raise logs at SEVERE. For example, count 1024 logs SEVERE, and count
                    // 16384 logs ERROR only.
                    if ((count & 0x3fff) == 0)
                        Log.Write(LogLevel.ERROR, StringTable.GetString(7499), count);
                    else if ((count & 0x3ff) == 0) Log.Write(LogLevel.SEVERE, StringTable.GetString(7499), count);

                    // Any exception from logging or the handlers is caught and not rethrown, so
                    // RaiseEvent returns normally once the target has been found.
                    EventInvoker.Invoke(handler, args);
                }
                catch (Exception) {
                }
            }
        }

        #endregion
    }
}
