/*
 * Maps each row of the VExpiringUserQualificationStates view to an object that ties a user to one
 * qualification and its state, along with expiry timing. The table mapping sets NoDDLChecking.
 * Every property except ID is marked read-only, so the class is for reading expiry state rather
 * than editing it.
 */
namespace IXLAVO.Integriti.DbObjects.Qualifications
{
	[System.SerializableAttribute]
	[IXLAVO.ORM.Mapping.TableAttribute(NoDDLChecking=true, Name="VExpiringUserQualificationStates")]
	[IXLAVO.Util.Translation.EntityDisplayNameAttribute("Expiring User Qualification State", "Expiring User Qualification States")]
	public class ExpiringUserQualificationStates : IXLAVO.ORM.DBObject
	{
		public ExpiringUserQualificationStates()
		{
		}

		/// <summary>
		/// The key is a string, and it is the only mapped member without a read-only marking.
		/// </summary>
		[IXLAVO.ORM.Mapping.PrimaryKeyAttribute()]
		public string ID { get; set; }

		/// <summary>
		/// Loaded as a many-to-one reference through the UserID column; the next two references use
		/// QualificationID and QualificationStateID the same way.
		/// </summary>
		[System.ComponentModel.ReadOnlyAttribute(true)]
		[IXLAVO.ORM.Mapping.ManyToOneAttribute(ColumnName="UserID")]
		[IXLAVO.Util.Translation.IRDisplayNameAttribute("User")]
		public User User { get; set; }

		[System.ComponentModel.ReadOnlyAttribute(true)]
		[IXLAVO.Util.Translation.IRDisplayNameAttribute("Qualification")]
		[IXLAVO.ORM.Mapping.ManyToOneAttribute(ColumnName="QualificationID")]
		public UserQualification Qualification { get; set; }

		[System.ComponentModel.ReadOnlyAttribute(true)]
		[IXLAVO.Util.Translation.IRDisplayNameAttribute("Qualification State")]
		[IXLAVO.ORM.Mapping.ManyToOneAttribute(ColumnName="QualificationStateID")]
		public QualificationState AssociatedQualificationState { get; set; }

		[System.ComponentModel.ReadOnlyAttribute(true)]
		[IXLAVO.Util.Translation.IRDisplayNameAttribute("Expiry Date")]
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		public System.DateTimeOffset ExpiryDate { get; set; }

		[System.ComponentModel.ReadOnlyAttribute(true)]
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		[IXLAVO.Util.Translation.IRDisplayNameAttribute("Expiry Date")]
		public long WarningTimeTicks { get; set; }

		/// <summary>
		/// Warning and Expired are flags read directly from view columns.
		/// </summary>
		[System.ComponentModel.ReadOnlyAttribute(true)]
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		[IXLAVO.Util.Translation.IRDisplayNameAttribute("Warning")]
		public bool Warning { get; set; }

		[System.ComponentModel.ReadOnlyAttribute(true)]
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		[IXLAVO.Util.Translation.IRDisplayNameAttribute("Expired")]
		public bool Expired { get; set; }

		/// <summary>
		/// SecToWarnIn and SecToExpireIn are whole-number values read from columns of the same
		/// names, and they have no display name attribute.
		/// </summary>
		[System.ComponentModel.ReadOnlyAttribute(true)]
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		public long SecToWarnIn { get; set; }

		[System.ComponentModel.ReadOnlyAttribute(true)]
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		public long SecToExpireIn { get; set; }
	}
}
