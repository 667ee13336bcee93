/*
 * Sends a typed request through the connection's first SkyRequestTracker feature; when the
 * connection has none, the task completes with null instead of throwing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using IXLAVO.Skytunnel.Client.ClientFeatures;
using IXLAVO.Skytunnel.Common.Messages;

namespace IXLAVO.Skytunnel.Client
{
	public static class Extensions
	{
		public static async Task<T> SendRequestAsync<T>(this GeneralSkytunnelClientConnection connection, ISkyRequest<T> request) where T : class, ISkyResponse
		{
			var task = connection.ClientFeatures.OfType<SkyRequestTracker>().FirstOrDefault()?.SendRequestAsync(request);
			return (await (task ?? Task.FromResult((T)null)));
		}

	}
}
