using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;

using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Skytunnel.Common.Messages;

namespace IXLAVO.Skytunnel.Client.ClientFeatures
{
	/// <summary>
	/// Gathers the HTTP packets of each request (each starts with its "RequestID: id" line) and raises
	/// <see cref="OnFoundHttpWebRequest"/> once the network packet that closes the request arrives
	/// (four header bytes, the UTF-8 request id, one zero byte).
	/// </summary>
	public class SkyHttpPacketDefragmentor : IClientFeature
	{
		private readonly ILogProvider m_logger;
		private readonly ConcurrentDictionary<string, List<SkytunnelPacket>> m_requests = new ConcurrentDictionary<string, List<SkytunnelPacket>>();

		public SkyHttpPacketDefragmentor(ILogProvider logger)
		{
			m_logger = logger;
		}

		public event EventHandler<OnWebRequestReceivedEventArgs> OnFoundHttpWebRequest;

		public void HandleSkyMessage(BaseMessage message)
		{
		}

		public void HandleSkyPacket(SkytunnelPacket skyPacket)
		{
			byte[] data = skyPacket.PayloadData;
			if (skyPacket.Header.m_type == SKY_PACKET_PAYLOAD_T.SKY_PACKET_PAYLOAD_HTTP)
			{
				int lineEnd = Array.IndexOf<byte>(data, 10);
				string line = Encoding.UTF8.GetString(data, 0, lineEnd).TrimEnd('\r');
				string requestId = line.Substring(line.IndexOf(':') + 2);
				List<SkytunnelPacket> packets = m_requests.GetOrAdd(requestId, id => new List<SkytunnelPacket>());
				lock (packets)
					packets.Add(skyPacket);
			}
			else if (skyPacket.Header.m_type == SKY_PACKET_PAYLOAD_T.SKY_PACKET_PAYLOAD_NETWORK && data.Length > 5 && data[0] == 8)
			{
				string requestId = Encoding.UTF8.GetString(data, 4, data.Length - 5);
				if (!m_requests.TryRemove(requestId, out List<SkytunnelPacket> packets))
					return;
				HttpWebPacketWrapped wrapped;
				lock (packets)
					wrapped = HttpWebPacketWrapped.FromPackets(packets, requestId);
				OnFoundHttpWebRequest?.Invoke(this, new OnWebRequestReceivedEventArgs { WrappedPacket = wrapped });
			}
		}
	}

	public class OnWebRequestReceivedEventArgs : EventArgs
	{
		public HttpWebPacketWrapped WrappedPacket { get; set; }
	}
}
