/*
 * Holds the filter for an entity query and the record of one changed entity with its kind of
 * change.
 */
namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs
{
	public class EntityQueryParameters
	{
		public bool Enabled { get; set; }
		/// <summary>
		/// ListedOnly is value 0, so it is the default scope.
		/// </summary>
		public Scope WatchFor { get; set; }
		public long[] EntityIds { get; set; }
		public long EntityRowVersion { get; set; }

		public enum Scope
		{
			ListedOnly,
			AllEntitiesOfUser
		}
	}

	public class EntityChange
	{
		public long Id { get; set; }
		public IXLAVO.Integriti.DbObjectDtos.Dto.EntityDto Item { get; set; }
		/// <summary>
		/// None is 0, so a new EntityChange has no change kind until one is set.
		/// </summary>
		public ChangeType ChangeType { get; set; }
	}

	public enum ChangeType
	{
		None,
		Create,
		Update,
		Delete
	}
}
