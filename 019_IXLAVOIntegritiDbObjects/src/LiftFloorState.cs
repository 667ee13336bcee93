/*
 * Stores one lift floor's state, keyed by its floor and lift IDs.
 */
namespace IXLAVO.Integriti.DbObjects
{
	using IXLAVO.ORM.Mapping;
	using Util.Translation;

	[Table()]
	public class LiftFloorState : ORM.DBObject
	{
		[Column(FieldLength = 255), PrimaryKey]
		public string NaturalKey
		{
			get
			{
				// FloorID 3 with LiftID 7 gives "3:7"; the setter discards assignments.
				return string.Format("{0}:{1}", FloorID, LiftID);
			}

			set
			{ }
		}

		[Column]
		public long FloorID { get; set; }
		[Column]
		public long LiftID { get; set; }
		
		[Column, IRDisplayName("Lift State")]
		public LiftFloorStates State { get; set; }
	}
}
