/*
 * Holds the settings for forwarding tunneled HTTP requests: the target host and ports, how to
 * rewrite the path, which headers to inject and how large each tunnel packet may be.
 */
using System;
using System.Collections.Generic;

namespace IXLAVO.Skytunnel.Client.ClientFeatures
{
	public class HttpWebForwardingRules
	{
		public bool UseHttps { get; set; }
		public string TargetDomainName { get; set; }
		public int TargetHttpsPort { get; set; } = 443;
		public int TargetHttpPort { get; set; } = 80;
		public string UrlPathRegexReplaceFrom { get; set; }
		public string UrlPathRegexReplaceTo { get; set; }
		private const uint c_AbsoluteMaxPacketSize = 65515u;
		private uint s_skyPacketSizeLimit = 65515u;
		/// <summary>
		/// Values above 65515 are clamped to 65515, and ToSkyPackets subtracts 20 from this to size
		/// its packet buffer.
		/// </summary>
		public uint SkyPacketSizeLimit { get { return s_skyPacketSizeLimit; } set { s_skyPacketSizeLimit = Math.Min(value, c_AbsoluteMaxPacketSize); } }
		public bool SkipCertificateCheck { get; set; }
		public Dictionary<string, string> InjectHttpHeaders { get; set; } = new Dictionary<string, string>();
	}
}
