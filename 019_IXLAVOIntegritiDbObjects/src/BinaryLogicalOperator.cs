/*
 * Represents a stored logical operator row keyed by a Guid, holding one OperatorType column whose
 * values show their description text.
 */
namespace IXLAVO.Integriti.DbObjects
{
	using System;
	using System.ComponentModel;

	using IXLAVO.ORM.Mapping;
	using IXLAVO.Util.Translation;

	[Serializable]
	[Table]
	public class BinaryLogicalOperator : IXLAVO.ORM.DBObject
	{
		#region Construtor

		public BinaryLogicalOperator()
			: base()
		{
			// Each new instance gets its own random Guid key when it is constructed.
			this.ID = Guid.NewGuid();
		}

		#endregion

		#region Property Members

		[PrimaryKey]
		public Guid ID { get; set; }

		#endregion

		[Column]
		[IRDisplayName("Operator")]
		public OperatorType Operator { get; set; }

		#region nested types

		[TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
		public enum OperatorType
		{
			[IRDescription("(None)")]
			None = 0,
			[IRDescription("And")]
			And = 1,
			[IRDescription("Or")]
			Or = 2,
			[IRDescription("eXclusive Or")]
			XOr = 3,
		}

		#endregion
	}
}
