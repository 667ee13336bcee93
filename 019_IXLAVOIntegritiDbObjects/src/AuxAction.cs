/*
 * Concrete auxiliary action: it reports the Aux action type and redeclares Entity so that the
 * property carries attributes filtering it to Auxiliary objects, while the value itself stays in
 * the base property.
 */
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// Used for controlling an Auxiliary
	/// </summary>
	[Serializable]
	[EntityDisplayName("Auxiliary Action", "Auxiliary Actions")]
	[ORM.Mapping.TypeId(Integriti.DbObjects.ActionType.Aux)]
	[ORM.Mapping.Union]
	[PostSharp.Patterns.Model.NotifyPropertyChanged]
	public class AuxAction : AuxActionBase
	{
		/// <inheritdoc/>
		public override ActionType ActionType
		{
			get
			{
				return DbObjects.ActionType.Aux;
			}
		}

		/// <summary>
		/// The entity this action controls.
		/// </summary>
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[IRDisplayName("Auxiliary")]
		[IRCategory("Configuration")]
		[TypeFilter(typeof(Auxiliary))]
		public new Entity Entity
		{
			// Both accessors pass straight through to base.Entity, so this redeclaration holds no
			// separate state.
			get { return base.Entity; }
			set { base.Entity = value; }
		}
	}
}
