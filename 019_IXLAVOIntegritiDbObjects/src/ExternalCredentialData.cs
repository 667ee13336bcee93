/*
 * Abstract stored record of an externally issued credential, linked to a card. Subclasses supply
 * the credential type, which is exposed read-only and projected from the TypeID column. Each
 * instance gets a new Guid at construction. Equality and hashing rest on that ID alone.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	[Table]
	public abstract partial class ExternalCredentialData : IXLAVO.ORM.DBObject
	{
		protected abstract ExternalCredentialType Type { get;  }
		public ExternalCredentialData()
		{
			// Assigning the ID here lets Equals and GetHashCode work on objects that have not been
			// saved yet.
			this.ID = Guid.NewGuid();
		}

		[PrimaryKey]
		[ReadOnly(true)]
		[IRDisplayName("Database ID")]
		[IRDescription("The ID of this object in the database.")]
		[Visibility(VisLevel.InPropertyGrid_Hidden)]
		public System.Guid ID { get; set; }

		[ReadOnly(true)]
		[ProjectedColumn(RawSQL = "ExternalCredentialData.TypeID", NotInSelect = true)]
		[IRDisplayName("Credential Type")]
		public ExternalCredentialType ExternalCredentialType => Type;

		[ManyToOne(ColumnName = "Credential_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
		public Card Card { get; set; }

		[Column]
		public abstract bool BoundToUser { get; set; }

		[Column(FieldType = System.Data.DbType.Binary)]
		[DelayLoad(true)]
		public byte[] CredentialDataEncrypted { get; set; }

		public virtual bool WouldBeDuplicate(ExternalCredentialData other)
		{
			// A null argument fails the pattern match and returns false. Two credentials of the
			// same type from the same plugin count as duplicates even when their IDs differ.
			return other is ExternalCredentialData o && o.ExternalCredentialType == this.ExternalCredentialType && o.GeneratedBy_PluginID == this.GeneratedBy_PluginID;
		}

		/// <summary>
		/// This property has no Column attribute, unlike CredentialDataEncrypted.
		/// </summary>
		public byte[] CredentialData { get; set; }

		[Column]
		public System.Guid GeneratedBy_ID { get; set; }

		[Column]
		public System.Guid GeneratedBy_PluginID { get; set; }

		[Column]
		public bool CanSendCredential { get; set; }

		[Column(FieldLength = 32)]
		public string ExternalCardNumber { get; set; }

		[Column(FieldLength = 128)]
		public string ThirdPartyCredentialId { get; set; }

		[Column(FieldLength = 128)]
		public string CredentialLinkCode { get; set; }

		[Column]
		public bool IsDuressCredential { get; set; }

		public override bool Equals(object obj)
		{
			// Only ID is compared, so GetHashCode must hash the same field to stay consistent.
			return obj is ExternalCredentialData extCred && extCred.ID == ID;
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}
	}
}
