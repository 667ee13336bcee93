/*
 * Base for actions aimed at one controller entity, labelled with ActionInfo state words followed
 * by the entity's name.
 */
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[EntityDisplayName("Controller Entity Action", "Controller Entity Actions")]
	public abstract class EntityAction : Action
	{
		[ManyToOne(ColumnName = "Entity_ID")]
		public Entity Entity { get; set; }

		public override bool SetAffectedObject(object ob)
		{
			// Once an entity is set, only another Entity of the same getEntityType replaces it;
			// otherwise nothing changes and false is returned.
			if (this.Entity == null || (ob is Entity && (ob as Entity).getEntityType() == this.Entity.getEntityType()))
			{
				this.Entity = (ob as Entity);
				return true;
			}
			return false;
		}

		protected string GetEntityName()
		{
			if (this.Entity == null)
			{
				return TS.Translate("<No Entity>");
			}
			// Falls back from Name to Address, then to the type and ID joined by a space.
			return this.Entity.Name ?? this.Entity.Address ?? string.Format("{0} {1}", this.Entity.getEntityType(), this.Entity.ID);
		}

		public override string GetActionDescription(ActionEdgeType edgeType)
		{
			return string.Format("{0} {1}", ActionInfo.GetStateName(this.ActionType, this.GetActionToTake(edgeType)), this.GetEntityName());
		}
	}
}
