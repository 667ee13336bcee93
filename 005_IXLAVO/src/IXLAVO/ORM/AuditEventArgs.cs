/*
 * Event data for one audited change, carrying the session, the entity type, the change kind, the
 * entity id, two XML strings and an address. The constructor sets all seven properties, and each
 * stays writable afterwards.
 */
using System;

namespace IXLAVO.ORM
{
	public class AuditEventArgs : EventArgs
	{
		public AuditEventArgs(ISession session, Type entityType, AuditChangeType changeType, object entityId, string xmlChangeToken, string xmlObject, string sEntityAddress)
		{
			Session = session;
			EntityType = entityType;
			ChangeType = changeType;
			EntityID = entityId;
			XMLChangeToken = xmlChangeToken;
			XMLObject = xmlObject;
			EntityAddress = sEntityAddress;
		}

		public ISession Session { get; set; }
		public Type EntityType { get; set; }
		public AuditChangeType ChangeType { get; set; }
		public Object EntityID { get; set; }
		public String XMLChangeToken { get; set; }
		public String XMLObject { get; set; }
		public String EntityAddress { get; set; }
	}
}
