using IXLAVO.ORM.Mapping;
using static IXLAVO.Integriti.DbObjects.CommsTask;
using IXLAVO.ORM;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
	public partial class EMSCTProgramming : CommsTaskProgramming
	{
		/// <summary>
		/// Refers to a Device record by its id.
		/// </summary>
		[ActorForeignKey(typeof(Device))]
		public virtual long PrimaryDestinationId { get; set; }
		[Saved]
		public virtual NetworkCredentials PrimaryCredentials { get; set; }
		/// <summary>
		/// Refers to a Device record by its id, like the primary destination.
		/// </summary>
		[ActorForeignKey(typeof(Device))]
		public virtual long SecondaryDestinationId { get; set; }
		[Saved]
		public virtual NetworkCredentials SecondaryCredentials { get; set; }
		[Alias("TEST"), Saved]
		public bool DailyTest { get; set; }
		/// <summary>
		/// Builds the entry query from both destination members through nameof, so renaming either
		/// property updates this string without a manual edit.
		/// </summary>
		public override string EntryQuery => $"{nameof(EMSCTProgramming.PrimaryDestinationId)}, {nameof(EMSCTProgramming.SecondaryDestinationId)}";
	}
}
