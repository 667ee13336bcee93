/*
 * Maps a DNS name as a stored global entity, keeping the name in its own column and reporting a
 * fixed address size limit of 255.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[EntityDisplayName("DNS Name", "DNS Names")]
	[Table]
	[TypeId(EntityType.DNSName)]
	public class DNSName : GlobalEntity
	{
		public DNSName(int number) : base(number)
		{
		}

		public DNSName()
		{
		}

		/// <summary>
		/// Returns the same type as the class's TypeId attribute.
		/// </summary>
		protected override EntityType EntityType
		{
			get { return EntityType.DNSName; }
		}

		public override int MaxAddressSize
		{
			get { return 255; }
		}

		[IRDisplayName("DNS Name")]
		[IRCategory("Settings")]
		[Column]
		public string DnsName { get; set; }
	}
}
