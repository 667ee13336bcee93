using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Reflection;
using System.Linq;
using System.Net;
using IXLAVO.RPC;
using IXLAVO.RPC.Server;
using Protocol = IXLAVO.RPC.Protocol;
using DynamicProxy = IXLAVO.RPC.DynamicProxy;

namespace Support
{
	/// <summary>
	/// Session of a single RPC client connection. Tracks the objects shared with the client and its event subscriptions.
	/// </summary>
    internal sealed class HostSession : IHostSession
    {
        #region Constructors and Initialization
        /// <summary>
        /// Fixed for the life of the session; callers may use it to tell sessions apart for
        /// tracking or authentication.
        /// </summary>
        private readonly Guid sessionID = Guid.NewGuid();
        private IMethodInvoker host;
        private bool isConnected;
        private EndPoint remoteEndpoint;
        private ServerRPCConnection connection;
        private EventHandler sessionClosed;
        private object userSession;

        /// <summary>
        /// Keyed by SharedObject.InstanceId, so an object appears at most once here however many
        /// times this session registers it.
        /// </summary>
        private Dictionary<Guid, SharedObject> sharedObjects = new Dictionary<Guid, SharedObject>();       // Holds a list of active objects shared with the client
        /// <summary>
        /// One adapter per instance handle and event name; SubscribeEvent rejects a second
        /// subscription for the same pair.
        /// </summary>
        private Dictionary<EventKey, IXLAVO.RPC.DynamicProxy.BaseEventAdapter> eventAdapters = new Dictionary<EventKey, DynamicProxy.BaseEventAdapter>();
        

        internal HostSession(EndPoint remoteEP, IMethodInvoker host, ServerRPCConnection connection)
        {
            this.isConnected = true;
            this.remoteEndpoint = remoteEP;
            this.host = host;
            
            this.connection = connection;
        }
        /// <summary>
        /// Returns a Unique session ID for this session. Can be used for connection tracking or
        /// authentication.
        /// </summary>
        public Guid SessionID { get { return sessionID; } }

        /// <summary>
        /// Returns a true if the session is still connected; otherwise false.
        /// </summary>
        public bool IsConnected { get { return isConnected; } private set { isConnected = value; } }

        /// <summary>
        /// Returns the remote endpoint of the client for the current session.
        /// </summary>
        public EndPoint RemoteEndpoint { get { return remoteEndpoint; } private set { remoteEndpoint = value; } }

        /// <summary>
        /// Returns the connection of the session
        /// </summary>
        public ServerRPCConnection Connection { get { return connection; } private set { connection = value; } }

        /// <summary>
        /// Gets the underlying connection object.
        /// </summary>
        public IConnectionDiagnostics ConnectionDiagnosticInfo
        {
            get { return this.Connection; }
        }

        /// <summary>
        /// Raised right before a session is closed. Use it to cleanup any outside resources or hold ups related to a session.
        /// </summary>
        public event EventHandler SessionClosed { add { sessionClosed += value; } remove { sessionClosed -= value; } }
        /// <summary>
        /// Raised from Close only after objects are released and IsConnected is false, so handlers
        /// see the session already torn down.
        /// </summary>
        void FireSessionClosed()
        {
            sessionClosed?.Invoke(this, new EventArgs());
        }
        /// <summary>
        /// Forces the closure of the session.
        /// </summary>
        public void Close()
        {
            // release this session's shared objects
            ReleaseAll();
            // Set after ReleaseAll so the session's references are gone before it reports itself
            // disconnected.
            this.IsConnected = false;
            FireSessionClosed();
        }
        /// <summary>
        /// Forces the closure of the connection.
        /// </summary>
        public void CloseConnection()
        {
            this.connection.Close();
        }
        /// <summary>
        /// Sets a name for the Host Connection
        /// </summary>
        /// <param name="name"></param>
        public void SetConnectionName(string name)
        {
            this.connection.ConnectionName = name;
        }
        /// <summary>
        /// Set the Session connection to state Closing to allow the client to finish sending/receive data.
        /// </summary>
        /// <param name="isClosing"></param>
        public void SetClosing(bool isClosing)
        {
            this.connection.IsClosing = isClosing;
        }
        #endregion


        public object UserSession
        {
            get
            {
                return this.userSession;
            }
            set
            {
                this.userSession = value;
            }
        }

        /// <summary>
        /// Raised when an event of a shared object is raised. An instance name is passed
        /// to identify which instance the event originated from.
        /// </summary>
        public event EventHandler<GlobalEventHandlerEventArgs> GlobalEventRaised;
        void FireGlobalEvent(Guid objectHandle, string instanceName, string eventName, object[] eventArgs)
        {
            GlobalEventRaised?.Invoke(this, new GlobalEventHandlerEventArgs(objectHandle, eventName, eventArgs) { InstanceName = instanceName });
        }
          

        // Manages the shared objects that come and go from the client side
        SharedObject GetSharedObject(object obj)
        {
            // Acquire always adds this session to the object's reference set, even when the object
            // is already in this session's dictionary.
            SharedObject so = SharedObject.Acquire(obj, this);

            // name it is not already in our list, if not add it.
            if (!this.sharedObjects.ContainsKey(so.InstanceId))
            {
                this.sharedObjects.Add(so.InstanceId, so);
            }

            return so;
        }
        /// <summary>
        /// Registering the same object twice returns the same handle, because SharedObject reuses
        /// the entry keyed by the instance.
        /// </summary>
        public Guid RegisterObject(object obj)
        {
            return GetSharedObject(obj).InstanceId;
        }
        private bool ReleaseSharedObject(Guid sharedObj)
        {
            bool result = false;
            try
            {
                // An unknown handle returns false; a known handle returns true even when other
                // sessions still hold the object.
                if (sharedObjects.TryGetValue(sharedObj, out var so))
                {
                    // Adapters are detached and the entry is dropped whether or not other
                    // sessions still reference the object.
                    DetachEventAdapters(sharedObj);
                    sharedObjects.Remove(sharedObj);
                    so.ReleaseSession(this);
                    result = true;
                }
                return result;
            }
            finally
            {
            }
        }
        private void DetachEventAdapters(Guid sharedObj)
        {
            // Keys are gathered first because a Dictionary cannot be modified while it is being
            // enumerated.
            List<EventKey> keysToDelete = new List<EventKey>();

            // Find all the event adapters for the instance, detach them, and set to null
            foreach (var pair in eventAdapters)
            {
                if (pair.Key.InstanceHandle.Equals(sharedObj))
                {
                    keysToDelete.Add(pair.Key);
                    pair.Value.Detatch();
                }
            }

            // delete the adapters and remove the listings in the eventAdapters
            foreach (var key in keysToDelete)
            {
                eventAdapters.Remove(key);
            }
        }
        private SharedObject FindSharedObject(Guid objId)
        {
            if (sharedObjects.TryGetValue(objId, out var so))
            {
                return so;
            }
            else
            {
                throw new IXLAVO.RPC.InterfaceNotRegisteredException("The requested object is not registered.");
            }
        }
        /// <summary>
        /// Releases all the objects hosted by this session
        /// </summary>
        public void ReleaseAll()
        {
            // release each event adapter
            foreach (var ea in this.eventAdapters.Values)      // we don't care what the keys are since we're deleting them all
            {
                // Adapters are detached before the objects are released so no event is forwarded
                // from an object being disposed.
                ea.Detatch();
            }

            // Release each shared object
            foreach (var so in this.sharedObjects.Values)
            {
                // The return value is ignored; this session drops every entry whether or not other
                // sessions keep the object alive.
                so.ReleaseSession(this);
            }

            // empty the lists
            sharedObjects.Clear();
            eventAdapters.Clear();
        }
        // Creates an object adapter to handle event wire-up and execution
        private IXLAVO.RPC.DynamicProxy.BaseEventAdapter CreateEventAdapter(object instance, string evtName)
        {
            Type instType = instance.GetType();
            EventInfo evt = instType.GetEvent(evtName);
            if( null == evt )
            {
                throw new ArgumentException($"The specified object of type {instance} does not have an event named {evtName}");
            }

            // The adapter type is chosen per event signature, and every adapter forwards through
            // CommonEventDelegate.
            return (IXLAVO.RPC.DynamicProxy.BaseEventAdapter)Activator.CreateInstance(sp_AdapterProvider.GetAdapterType(evt), evt, instance, new DynamicProxy.CommonEventDelegate(CommonEventDelegate));
        }



        private static DynamicProxy.DelegateAdapterProvider sp_AdapterProvider = new DynamicProxy.DelegateAdapterProvider();

#region RPC API
        public object CreateInstance(Protocol.NetDefaultHandlerRequest msg)
        {
            string typeName = msg.InterfaceTypeName;

            // Type.GetType only resolves assembly-qualified names or types in the calling assembly
            // and mscorlib; anything else yields null.
            Type requestType = Type.GetType(typeName);
            if (null == requestType)
            {
                throw new ArgumentException("ServerSession_CreateInstance: Could not find type -> " + typeName);
            }
            else if (!requestType.IsInterface)
            {
                throw new ArgumentException("Requested type for is not a interface type. Creation of such types not allowed");
            }
            return this.host.Invoke(this, requestType, msg.CreateParams);
        }
        public bool ReleaseSharedObject(IXLAVO.RPC.Protocol.NetReleaseSharedObject msg)
        {
            return ReleaseSharedObject(msg.InstanceHandle);
        }

        public Protocol.NetMethodReturn InvokeMethod(Protocol.NetMethodInvoke msg)
        {
            SharedObject so = FindSharedObject(msg.InstanceId);
            Type type = so.Instance.GetType();
            Type[] types = msg.ArgumentTypes;
            MethodInfo mi = null;

            // if we have generic parameters, they must be passed in as parameters
            if (msg.HasGenericParameters)
            {
                // Generic methods are found by the custom binder and then closed over the generic
                // arguments sent with the request.
                mi = type.GetMethod(msg.MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, new App.Networking.OverloadBinder(), msg.ArgumentTypes, null);
                if (null != mi)
                {
                    mi = mi.MakeGenericMethod(msg.GenericParameters);
                }
            }
            else
            { 
                // An exact signature match is tried first; the binder is the fallback, for example
                // when argument types differ from the declared ones.
                mi = type.GetMethod(msg.MethodName, types) ?? type.GetMethod(msg.MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, new App.Networking.OverloadBinder(), msg.ArgumentTypes, null);
            }
            // Public methods that no interface maps to are reported as missing, so the remote
            // surface is limited to interface members.
            if( null == mi || !IsInterfaceMethod(type, mi) )
            {
                throw new MissingMethodException( type.FullName, msg.MethodName );
            }


            object ret = mi.Invoke(so.Instance, msg.Arguments);
           
            return new Protocol.NetDefaultReply(msg.ID, ret);
        }

        // Only methods that implement one of the object's interfaces can be called remotely
        private static bool IsInterfaceMethod(Type type, MethodInfo mi)
        {
            // Interface maps list open generic definitions, so a closed generic method must be
            // compared through its definition.
            MethodInfo target = mi.IsGenericMethod ? mi.GetGenericMethodDefinition() : mi;
            foreach (Type iface in type.GetInterfaces())
            {
                if (Array.IndexOf(type.GetInterfaceMap(iface).TargetMethods, target) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        public void SubscribeEvent(Protocol.NetEventSubscribe req)
        {
            EventKey key = new EventKey(req.InstanceId, req.EventName);
            // A duplicate subscription throws instead of attaching a second adapter, which would
            // deliver each event twice.
            if (eventAdapters.ContainsKey(key))
            {
                throw new ArgumentException(string.Format("An event subscription already exists for eventAdapterKey {0}:{1}", key.InstanceHandle, key.EventName));
            }
            object instance = FindSharedObject(req.InstanceId).Instance;
            var adapter = CreateEventAdapter(instance, req.EventName);
            // The adapter is stored before Attach so that events raised during attaching can
            // already be matched to their key.
            eventAdapters.Add(key, adapter);
            adapter.Attach();
        }
        public void UnsubscribeEvent(Protocol.NetEventUnsubscribe req)
        {
            EventKey key = new EventKey(req.InstanceId, req.EventName);
            // Unsubscribing an event with no subscription is a no-op rather than an error.
            if (!eventAdapters.ContainsKey(key))
            {
                return;
            }
            eventAdapters[key].Detatch();
            eventAdapters.Remove(key);
        }
#endregion

        // Called when a shared event needs to be sent across the connection
        private void CommonEventDelegate(object instance, string eventName, object[] args)
        {
            // Find also re-adds this session to the object's reference set; null means the object
            // has already been fully released.
            SharedObject so = SharedObject.Find(instance, this);

            if (so == null)
            {
                return;
            }

            Guid key = so.InstanceId;

            try
            {
                // Falls back to "none" when the instance has been set to null by a release racing
                // with the event.
                string instanceName = so.Instance?.GetType()?.Name ?? "none";
                FireGlobalEvent(key, instanceName, eventName, args);
            }
            catch (Exception ex)
            {
                // Exceptions from GlobalEventRaised handlers are logged so they never propagate
                // back into the object that raised the event.
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, "IXLAVO.RPC.ServerSession.RemoteEventHandler Error - [RemoteEndpoint:{0}]", this.RemoteEndpoint?.ToString() ?? "N/A");
            }
        }
    }
    
}
