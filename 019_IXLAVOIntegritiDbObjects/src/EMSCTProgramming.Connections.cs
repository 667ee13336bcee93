/*
 * Stores the programming of an EMS comms task as an ORM-mapped subclass of CommsTaskProgramming.
 * It holds two parallel connection setting groups, primary and secondary. Each group has a port,
 * TCP mode, retries, two tick-valued timeouts, a destination device, credentials and a DNS name or
 * IP address. A daily test flag and an offline lift group follow the two groups.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Integriti.Definitions;
using static IXLAVO.Integriti.DbObjects.CommsTask;
using static IXLAVO.Integriti.Definitions.CommsTaskDef;
using CWLNet;
using ORM.ServerUpdate;
using Update;
using IXLAVO.Integriti.Definitions.Networks;
using IXLAVO.ORM;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeId(CommsTask.CommsTaskType.EMS)]
	[Table]
	public partial class EMSCTProgramming : CommsTaskProgramming
	{
		[Alias("PORT"), Saved]
		public ushort PrimaryPort { get; set; }
		[Alias("TCPMODE"), Saved]
		public TcpMode PrimaryTcpMode { get; set; }
		[Alias("RETRIES"), Saved]
		public byte PrimaryRetries { get; set; }
		[Alias("INTERVAL"), Saved]
		public long PrimaryConnectionTimeoutTicks { get; set; }
		[Alias("ATTEMPTINTERVAL"), Saved]
		public long PrimaryConnectAttemptTimeoutTicks { get; set; }
		/// <summary>
		/// Links the primary destination to a Device record through the actor foreign key.
		/// </summary>
		[ActorForeignKey(typeof(Device))]
		public virtual long PrimaryDestinationId { get; set; }
		[Saved]
		public virtual NetworkCredentials PrimaryCredentials { get; set; }
		[Alias("EMSOBJECTTYPE"), Saved]
		public virtual DNSName PrimaryDnsName { get; set; }
		[Alias("EMSOBJECTTYPE"), Saved]
		public virtual string PrimaryIPAddress { get; set; }
		/// <summary>
		/// The secondary group repeats the primary properties, with aliases ending in 2.
		/// </summary>
		[Alias("PORT2"), Saved]
		public ushort SecondaryPort { get; set; }
		[Alias("TCPMODE2"), Saved]
		public TcpMode SecondaryTcpMode { get; set; }
		[Alias("RETRIES2"), Saved]
		public byte SecondaryRetries { get; set; }
		[Alias("INTERVAL2"), Saved]
		public long SecondaryConnectionTimeoutTicks { get; set; }
		[Alias("ATTEMPTINTERVAL2"), Saved]
		public long SecondaryConnectAttemptTimeoutTicks { get; set; }
		[ActorForeignKey(typeof(Device))]
		public virtual long SecondaryDestinationId { get; set; }
		[Saved]
		public virtual NetworkCredentials SecondaryCredentials { get; set; }
		[Alias("EMSOBJECTTYPE2"), Saved]
		public virtual DNSName SecondaryDnsName { get; set; }
		[Alias("EMSOBJECTTYPE2"), Saved]
		public string SecondaryIPAddress { get; set; }
		[Alias("TEST"), Saved]
		public bool DailyTest { get; set; }
		[Saved]
		public virtual LiftGroup OfflineLiftGroup { get; set; }
		/// <summary>
		/// Joins the two destination property names with a comma, giving "PrimaryDestinationId,
		/// SecondaryDestinationId".
		/// </summary>
		public override string EntryQuery => $"{nameof(EMSCTProgramming.PrimaryDestinationId)}, {nameof(EMSCTProgramming.SecondaryDestinationId)}";
		/// <summary>
		/// Unlike the settings above, this property has no Saved attribute.
		/// </summary>
		public string UserPrefix { get; set; }
	}
}
