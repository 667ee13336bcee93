/*
 * Plain message envelope holding its own ID, the related request ID, the sender, the target and an
 * expiry time that may be unset.
 */
using System;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
  public class MessageDto
	{
		public Guid ID { get; set; }
		public Guid RequestID { get; set; }
		public string Sender { get; set; }
		public string Target { get; set; }
		public DateTime? ExpiryTime { get; set; }
	}
}
