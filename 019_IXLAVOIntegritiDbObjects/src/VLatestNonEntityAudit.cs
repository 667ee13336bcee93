/*
 * Maps rows of the VLatestNonEntityAudit view onto properties through ORM attributes, keyed by ID,
 * with RowVersion flagged as the row version.
 */
using System;
using System.Data;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;


namespace IXLAVO.Integriti.DbObjects
{
	// View
	[TableAttribute(NoDDLChecking = true, Name = "VLatestNonEntityAudit")]
	public class VLatestNonEntityAudit : DBObject
	{

		public VLatestNonEntityAudit()
		{
		}

		[PrimaryKey]
		public long ID
		{
			get;
			set;
		}

        /// <summary>
        /// Declared as object with DbType.Object, so this column is given no fixed key type.
        /// </summary>
        [Column(FieldType = DbType.Object)]
        public object EntityID
        {
            get;
            set;
        }

		[Column]
		public string EntityType
		{
			get;
			set;
		}

		[Column]
		public AuditChangeType ChangeType
		{
			get;
			set;
		}

		[Column]
		[RowVersion]
		public long RowVersion
		{
			get;
			set;
		}
	}
}
