using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;
using IXLAVO.Skytunnel.Common.Messages;

namespace IXLAVO.Skytunnel.Client.ClientFeatures
{
	/// <summary>
	/// Sends requests over a connection and completes each one when the response with the same ID arrives.
	/// </summary>
	public class SkyRequestTracker : IClientFeature
	{
		private readonly GeneralSkytunnelClientConnection m_connection;
		private readonly ILogProvider m_logger;
		private readonly ConcurrentDictionary<Guid, Action<ISkyResponse>> m_pending = new ConcurrentDictionary<Guid, Action<ISkyResponse>>();

		public SkyRequestTracker(GeneralSkytunnelClientConnection connection, ILogProvider logger)
		{
			m_connection = connection;
			m_logger = logger;
		}

		public Task<T> SendRequestAsync<T>(ISkyRequest<T> request) where T : class, ISkyResponse
		{
			var message = request as BaseMessage;
			if (message == null)
				throw new ArgumentException("request needs to be derived from BaseMessage");

			var tcs = new TaskCompletionSource<T>();
			m_pending[request.ID] = response => tcs.TrySetResult(response as T);
			m_connection.Send(message.ToPacket());
			return tcs.Task;
		}

		public void HandleSkyMessage(BaseMessage message)
		{
			if (message is ISkyResponse response && m_pending.TryRemove(response.ID, out var complete))
			{
				m_logger?.WriteVerbose(LogLevel.Debug, () => $"Response {response.ID} received");
				complete(response);
			}
		}

		public void HandleSkyPacket(SkytunnelPacket skyPacket)
		{
		}
	}
}
