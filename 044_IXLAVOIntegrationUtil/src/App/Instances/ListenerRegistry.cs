using System.Collections.Generic;
using IXLAVO.Integration.Util;

namespace App.Instances
{
	/// <summary>
	/// The embedded HTTP listeners of this process, each registered by HttpListenerManager.Start.
	/// </summary>
	public static class ListenerRegistry
	{
		private static readonly List<HttpListenerManager> s_listeners = new List<HttpListenerManager>();

		public static void Register(HttpListenerManager listener)
		{
			lock (s_listeners)
			{
				if (!s_listeners.Contains(listener))
					s_listeners.Add(listener);
			}
		}
	}
}
