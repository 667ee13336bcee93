/*
 * Stores a Schedule entity's state as one mapped Valid column; StateType returns Schedule,
 * matching the value in its TypeId attribute.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[Union]
	[TypeId(EntityStateType.Schedule)]
	public class ScheduleState : EntityState
	{
		[IRDisplayName("Valid")]
		[Column]
		public bool Valid { get; set; }

		public ScheduleState(long id) : base(id) { }
		public ScheduleState() { }

		protected override EntityStateType StateType { get { return EntityStateType.Schedule; } }
	}
}
