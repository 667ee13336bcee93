/*
 * Defines a plain instance-info record plus request and response messages. They query either the
 * current instance or all instances, and each response wraps the info it was built with.
 */
using System;
using System.Collections.Generic;

namespace IXLAVO.Skytunnel.Common.Messages
{
	public class SkyTunnelInstanceInfo
	{
		/// <summary>
		/// ID defaults to Guid.Empty, and the ports default to 0, until they are assigned.
		/// </summary>
		public Guid ID { get; set; }
		public string InstanceName { get; set; }
		public string RegionSpecificDomainName { get; set; }
		public int DevicePort { get; set; }
		public int HttpsPort { get; set; }
		public bool IsStandalone { get; set; }
	}

	//info about this skytunnel instance
	public class SkyTunnelInstanceInfoRequestMessage : BaseMessage
	{
		/// <summary>
		/// Carries no fields, so the message type alone identifies the request.
		/// </summary>
		public override SKY_MESSAGE_TYPE PacketType() => SKY_MESSAGE_TYPE.SKY_CURRENT_INSTANCE_INFO_REQUEST;
	}

	public class SkyTunnelInstanceInfoResponseMessage : BaseMessage
	{
		/// <summary>
		/// The constructor stores the reference it is given without a null check.
		/// </summary>
		public SkyTunnelInstanceInfoResponseMessage(SkyTunnelInstanceInfo info) => this.InstanceInfo = info;
		public override SKY_MESSAGE_TYPE PacketType() => SKY_MESSAGE_TYPE.SKY_CURRENT_INSTANCE_INFO_RESPONSE;
		public SkyTunnelInstanceInfo InstanceInfo { get; set; }
	}

	//info about all skytunnel instances
	public class SkyTunnelAllInstancesInfoRequestMessage : BaseMessage
	{
		/// <summary>
		/// IncludeThisInstance tells the responder whether the instance answering should appear in
		/// the returned list.
		/// </summary>
		public SkyTunnelAllInstancesInfoRequestMessage(bool includeThisInstance)
		{
			IncludeThisInstance = includeThisInstance;
		}
		public override SKY_MESSAGE_TYPE PacketType() => SKY_MESSAGE_TYPE.SKY_ALL_INSTANCES_INFO_REQUEST;

		public bool IncludeThisInstance { get; set; }
	}

	public class SkyTunnelAllInstancesInfoResponseMessage : BaseMessage
	{
		/// <summary>
		/// The list is stored as passed, without a copy. Later changes to it by the caller are
		/// therefore visible through Instances.
		/// </summary>
		public SkyTunnelAllInstancesInfoResponseMessage(List<SkyTunnelInstanceInfo> instances) => this.Instances = instances;
		public override SKY_MESSAGE_TYPE PacketType() => SKY_MESSAGE_TYPE.SKY_ALL_INSTANCES_INFO_RESPONSE;
		public List<SkyTunnelInstanceInfo> Instances { get; set; }
	}
	
}
