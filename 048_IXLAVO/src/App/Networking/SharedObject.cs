using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Networking
{
	internal class SharedObject
	{

		public Guid Id;
		public object Target;
		protected  Dictionary<ClientSession, ClientSession> sessions = new  Dictionary<ClientSession, ClientSession>();

		private SharedObject( object _obj )
		{
			Id = Guid.NewGuid();
			Target = _obj;
			System.Console.WriteLine($"   - Created new SharedObject {this.Id}");
		}

		static Dictionary<object, SharedObject> instanceStore = new Dictionary<object, SharedObject>();
		static object instanceStore_lock = new object();
		public static SharedObject Acquire(object o, ClientSession peer)
		{

			lock (instanceStore_lock)
			{
				SharedObject iso;

				if (!instanceStore.TryGetValue(o, out iso))
				{
					iso = new SharedObject(o);
					instanceStore.Add(o, iso);
				}

				iso.addPeer(peer);
				return iso;
			}

		}


		internal static SharedObject Find(object o, ClientSession peer)
		{

			lock (instanceStore_lock)
			{
				SharedObject iso;

				if (instanceStore.TryGetValue(o, out iso))
				{
					iso.addPeer(peer);
					return iso;
				}
				return null;
			}

		}



		void addPeer(ClientSession peer)
		{
			if (!sessions.ContainsKey(peer))
			{
				sessions.Add(peer, peer);
				System.Console.WriteLine($"   - Added peer to shared object.... {this.Id}, peer count: { sessions.Count}");
			}

		}

		public bool Release (ClientSession peer)
		{

			bool ret = false;

			lock (instanceStore_lock)
			{
				// if we already released this,
				// then ignore this call..

				if (sessions.Remove(peer))
				{
					System.Console.WriteLine($"   - Removing peer from Object Guid: {this.Id}, peer count: { sessions.Count}");
				}

				if (sessions.Count == 0)
				{
					// really really get rid of the object.
					if (Target != null)
					{
						var rem = instanceStore.Remove(this.Target);
					}

					ret = true;
				}
			}

			// did we actually dispose the object...
			if (ret)
			{
				if (Target is DisposableResource disposable)
				{
					try
					{
						disposable.Dispose();
					}
					catch (Exception)
					{
						// if exception occurs, the object will be collected by .NET later anyways.
					}
				}

				Target = null;
				System.Console.WriteLine($"   - DISPOSED Object Guid: {this.Id}");
				return true;
			}

			return false;
		}

	}
}
