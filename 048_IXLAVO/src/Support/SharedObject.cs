using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using IXLAVO.RPC;
namespace Support
{
    /// <summary>
    /// An object shared by the application hosting the RPC server with one or more sessions.
    /// Each instance counts the sessions that reference it. This implementation keeps a collection of shared objects.
    /// </summary>
    sealed class SharedObject
    {
        public Guid InstanceId;
        public object Instance;
        /// <summary>
        /// Used as a set of sessions; the count of entries is the object's reference count across
        /// clients.
        /// </summary>
        protected Dictionary<HostSession, HostSession> sessions = new Dictionary<HostSession, HostSession>();

        SharedObject(object instance)
        {
            this.InstanceId = Guid.NewGuid();
            this.Instance = instance;
            System.Console.WriteLine($"SharedObject: Created instance {this.InstanceId}");
        }

        /// <summary>
        /// Keyed by the instance itself, so equality of the shared object decides whether two
        /// registrations share one handle.
        /// </summary>
        static Dictionary<object, SharedObject> _SharedObjectList = new Dictionary<object, SharedObject>();
        /// <summary>
        /// Guards both the static list and every instance's session set, since sessions on
        /// different threads touch them.
        /// </summary>
        static object lockShared = new object();

        /// <summary>
        /// Creates or adds an object to the <typeparamref name="SharedObject"/>collection
        /// </summary>
        /// <param name="instance">instance of the object you wish to share with a client</param>
        /// <returns></returns>
        public static SharedObject Acquire(object instance, HostSession connection)
        {
            lock (lockShared)
            {
                // see if the object exists
                if (!_SharedObjectList.TryGetValue(instance, out SharedObject result))
                {
                    result = new SharedObject(instance);

                    // add it to the collection, it will be deleted from here when it's released
                    _SharedObjectList.Add(instance, result);
                }

                // try to add it to the current connection wether it already exists or not.
                // If there is a connection in here that's causing it to hang around longer than expected
                // removing and adding it from the outside will add it back in
                result.AddSession(connection);
                return result;
            }
        }


        /// <summary>
        /// Unlike Acquire this never creates an entry; an unregistered instance returns null.
        /// </summary>
        internal static SharedObject Find(object instance, HostSession connection)
        {
            lock (lockShared)
            {
                // see if the object exists
                if (_SharedObjectList.TryGetValue(instance, out var SO))
                {
                    SO.AddSession(connection);
                    return SO;
                }
            }
            return null;
        }

        private void AddSession(HostSession connection)
        {
            // Adding the same session twice does not raise the count, so one release per session
            // is enough.
            if (!this.sessions.ContainsKey(connection))
            {
                // add the connection to the list of current 
                this.sessions.Add(connection, connection);
                System.Console.WriteLine($"SharedObject.AddConnection for ${this.InstanceId} now has {this.sessions.Count} references.");
            }
        }

        /// <summary>
        /// A connection can only queue one release per instance they are referencing
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        public bool ReleaseSession(HostSession session)
        {
            bool release = false;
            lock (lockShared)
            {
                // Removing a session that is not present is ignored, but the zero-count check
                // below still runs.
                if (this.sessions.Remove(session))
                {
                    System.Console.WriteLine($"SharedObject instance {this.InstanceId} is being released by a connection, it ref count is now {this.sessions.Count}.");
                }

                if (this.sessions.Count == 0)
                {
                    // The instance is null after an earlier release, so a repeated release with no
                    // sessions returns true without touching the list.
                    if( this.Instance != null )
                    {
                        _SharedObjectList.Remove(this.Instance);
                    }
                    release = true;
                }
            }

            // Dispose runs outside the lock so slow or re-entrant disposal cannot block other
            // sessions.
            if( release )
            {
                if( this.Instance is IXLAVO.RPC.IRemoteDisposable )
                {
                    try
                    {
                        (this.Instance as IXLAVO.RPC.IRemoteDisposable).Dispose();
                    }
                    catch(Exception ) { }
                }

                this.Instance = null;
                System.Console.WriteLine("SharedObject Instance {0} is scheduled for release!", this.InstanceId);
                return true;
            }
            return false;
        }
    }
}
