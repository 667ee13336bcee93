using IXLAVO.RPC;
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Collections.Generic;
using IXLAVO.RPC.Protocol;
using IXLAVO.RPC.DynamicProxy;
using IXLAVO.Logging;

namespace App.Networking
{
	public class RemoteEventArgs : EventArgs
	{
		private readonly Guid _instanceHandle;
		private readonly string _eventName;
		private readonly object[] _args;
		private string _instanceName;


		public RemoteEventArgs(Guid instanceHandle, string eventName, object[] args)
		{
			this._instanceHandle = instanceHandle;
			this._eventName = eventName;
			this._args = args;
		}


		public Guid InstanceHandle
		{ get { return _instanceHandle; } }

		public string EventName
		{ get { return _eventName; } }

		public object[] Args
		{ get { return _args; } }

		public string InstanceName
		{
			get { return _instanceName; }
			internal set { _instanceName = value; }
		}

	}

	/// <summary>
	/// Represents a remote peer connected with the local node.
	/// </summary>
	internal class ClientSession : ISession
	{


		Guid id = Guid.NewGuid(); // Peer ID.


		internal ClientSession(EndPoint endPoint, IObjectFactory objectFactory, RemoteSession connection)
		{
			this.IsConnected = true;
			this.RemoteEndpoint = endPoint;
			this.factory = objectFactory;
			this.Connection = connection;
		}

		static AdapterTypeFactory adapterTypeFactory = new AdapterTypeFactory();

			 
		#region Shared objects

		/// <summary>
		/// Stores all instances of the shared representations that are served to this peer.
		/// </summary>
		Dictionary<Guid, SharedObject> InstanceStore = new Dictionary<Guid, SharedObject>();

		/// <summary>
		/// Stores the event adapters attached on behalf of this peer.
		/// </summary>
		Dictionary<EventKey, BaseEventAdapter> EventStore = new Dictionary<EventKey, BaseEventAdapter>();


		/// <summary>
		/// Gets the peer managed shared object.
		/// </summary>
		SharedObject getPeerSharedObject(object o)
		{
			SharedObject iso = SharedObject.Acquire(o, this);
			if (!InstanceStore.ContainsKey(iso.Id))
			{
				InstanceStore.Add(iso.Id, iso);
			}

			return iso;
		}

		/// <summary>
		/// Register an object as shared, return a GUID identifier
		/// for the given object.
		/// </summary>
		public Guid RegisterObject(object o)
		{
			return getPeerSharedObject(o).Id;
		}


		bool releaseSharedObject(Guid instanceId)
		{
			bool result = false;

			
			
			try {
		

				if (InstanceStore.TryGetValue(instanceId, out SharedObject so))
				{
					// This peer's events and entry are dropped whether or not other
					// peers still reference the object.
					releaseEvents(instanceId);
					InstanceStore.Remove(instanceId);
					so.Release(this);

					result = true;
				}


				return result;

			} finally {
			
			}

	
		}

		
		void releaseEvents(Guid instanceId)
		{
			List<EventKey> toRemove = new List<EventKey>();

			foreach (var pair in EventStore)
			{
				if (pair.Key.InstanceHandle.Equals(instanceId))
				{
					toRemove.Add(pair.Key);
					pair.Value.Detatch();
				}
			}

			foreach (var key in toRemove)
			{
				EventStore.Remove(key);
			}

		}


		SharedObject findSharedObject(Guid InstanceHandle )
		{
			if(InstanceStore.TryGetValue(InstanceHandle, out var ret) )
			{
				return ret;
			}

			throw new IXLAVO.RPC.InterfaceNotRegisteredException("Custom class has not been registered!!");
		}

		/// <summary>
		/// Detaches all event adapters and releases all shared objects held by this peer.
		/// </summary>
		public void ReleaseAll()
		{
			foreach (var adapter in EventStore.Values)
			{
				adapter.Detatch();
			}

			foreach (var so in InstanceStore.Values)
			{
				so.Release(this);
			}

			InstanceStore.Clear();
			EventStore.Clear();
		}

		#endregion

		#region Events

		public event EventHandler<RemoteEventArgs> EventReceived;


		void onRemoteEventReceived(Guid instanceId, string instanceName, string eventName, object[] args)
		{
			var EventReceived = this.EventReceived;

			if (null == EventReceived)
				return;

			EventReceived(this, new RemoteEventArgs(instanceId, eventName, args) { InstanceName = instanceName });
		}



		#endregion

		#region Properties

		public Guid Id
		{
			get
			{
				return id;
			}
		}

		/// <summary>
		/// Gets a value determines whether this peer is connected.
		/// </summary>
		public bool IsConnected
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the endpoint of the remote host.
		/// </summary>
		public System.Net.EndPoint RemoteEndpoint
		{
			get;
			private set;
		}

		/// <summary>
		/// The NET connection of the NODE
		/// </summary>
		public RemoteSession Connection
		{
			get;
			private set;
		}

		
		public IConnectionStatistics Statistics => Connection;

		/// <summary>
		/// The factory that creates the objects requested by this peer.
		/// </summary>
		IObjectFactory factory;



		public event EventHandler Disconnected;

		void onDisconnected()
		{
			Disconnected?.Invoke(this, new EventArgs());
		}


		public void Disconnect()
		{
			ReleaseAll();

			IsConnected = false;

			onDisconnected();
		}


		public void Open()
		{
			Connection.Disconnect();
		}

		public void SendText(string reason)
		{
			Connection.Label = reason;
			
		}

		public void SetKeepAlive(bool keepAlive)
		{
			Connection.IsShuttingDown = keepAlive;
		}


		/// <summary>
		/// Object / session that this peer is (or should be) associated with
		/// </summary>
		public object UserSession
		{ get; set; }

		#endregion



		#region Listener dispatching

		/// <summary>
		/// We created the stub, and requested that the remote node create a shared instance
		/// so we now have that.
		/// </summary>
		public object CreateProxy(NetDefaultHandlerRequest activationRequest)
		{


			string typeName = activationRequest.InterfaceTypeName;
			Type type = Type.GetType(typeName);

			if (null == type)
			{
				throw new ArgumentException("Interface (Type) is invalid: " + typeName );
			}

			if(type.IsInterface == false)
            {
				throw new ArgumentException("Interface (Type) must be an interface!!");
            }

			return factory.Create(this, type, activationRequest.CreateParams);
		}

		/// <summary>
		/// The client has determined that it no longer needs a shared object, locally.
		/// </summary>
		public bool ReleaseObject(NetReleaseSharedObject activationRequest)
		{
			return releaseSharedObject(activationRequest.InstanceHandle);
		}


		/// <summary>
		/// Invokes the method specified by the parameters and returns the results. 
		/// </summary>
		/// <param name="invoke">The parameters to use when invoking the method.</param>
		/// <returns>The results of the method invoke.</returns>
		public NetMethodReturn InvokeMethod(NetMethodInvoke invoke)
		{
			var so = findSharedObject(invoke.InstanceId);
			
			var objType = so.Target.GetType();

			System.Type[] argTypes = invoke.ArgumentTypes;


			MethodInfo mi = null;

			if (invoke.HasGenericParameters)
			{
				// none of the default invokation methodologies allow open generic 
				// parameters T<> without you actually specifying some value,
				mi = objType.GetMethod(invoke.MethodName,
						BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod,
						new OverloadBinder(),
						invoke.ArgumentTypes,
						null);

				if (null != mi)
				{
					mi = mi.MakeGenericMethod(invoke.GenericParameters);
				}
			}
			else
			{
				mi = objType.GetMethod(invoke.MethodName, argTypes);

				if (null == mi)
				{
					mi = objType.GetMethod(invoke.MethodName,
										BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod,
											new OverloadBinder(),
											invoke.ArgumentTypes,
											null);

				}

			}

			if (null == mi)
			{
				throw new MissingMethodException(objType.FullName, invoke.MethodName);
			}



			var r = mi.Invoke(so.Target, invoke.Arguments);

			return new NetDefaultReply(invoke.ID, r);
		}

		public void SubscribeEvent(NetEventSubscribe subscribeRequest)
		{
			EventKey k = new EventKey(subscribeRequest.InstanceId, subscribeRequest.EventName);

			if (EventStore.ContainsKey(k))
			{
				throw new ArgumentException($"Already listening for this key : {k.InstanceHandle} {k.EventName}");
			}

			object o = findSharedObject(subscribeRequest.InstanceId).Target;

			BaseEventAdapter ad = getDelegateAdapter(o, subscribeRequest.EventName);

			EventStore.Add(k, ad);

			ad.Attach();
		}

		public void UnsubscribeEvent(NetEventUnsubscribe subscribeRequest)
		{
			EventKey k = new EventKey(subscribeRequest.InstanceId, subscribeRequest.EventName);

			if (!EventStore.ContainsKey(k))
			{
				return;
			}

			EventStore[k].Detatch();

			EventStore.Remove(k);
		}

		#endregion

		#region Invoke Events


		/// <summary>
		/// Gets the delegate adapter for the given object and event name.
		/// </summary>
		BaseEventAdapter getDelegateAdapter(object instance, string eventName)
		{
			var ev = instance.GetType().GetEvent(eventName);
			if (null == ev)
			{
				throw new ArgumentException($"Cannot find event: {instance}.{eventName}");
			}
			
			var eventAdapterType = adapterTypeFactory.GetAdapterType(ev);
			
			return (BaseEventAdapter)Activator.CreateInstance(eventAdapterType, ev, instance, new ServerEventHandler(target_SignalEvent));
		}



		/// <summary>
		/// Called when an ADAPTER receives a callback, we need to in turn route this through this peer instance to the remote host
		/// with the associated data.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="eventName"></param>
		/// <param name="args"></param>
		void target_SignalEvent(object sender, string eventName, object[] args)
		{
			// Converting the Id to a GUID that the remote client has seen prior to the event being raised
			SharedObject so = SharedObject.Find(sender, this);
			if (so == null)
				return;

			Guid id = so.Id;

			try
			{
				string instanceName = so.Target?.GetType()?.Name ?? "(Unknown)";

				onRemoteEventReceived(id, instanceName,  eventName, args);
			} catch(Exception e)
            {
				Log.WriteException(LogLevel.Warning, e, "Cannot send event to peer ({0})", RemoteEndpoint?.ToString() ?? "(Unknown)");
			}
		}



		#endregion







	}
}
