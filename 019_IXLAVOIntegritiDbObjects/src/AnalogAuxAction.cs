/*
 * Defines the analog action aimed at a single Auxiliary. It inherits NoReviewIfSame and Value from
 * AnalogAuxActionBase and narrows the shared entity reference to Auxiliary.
 */
using System;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [UnionAttribute]
    [TypeId(ActionType.AnalogAux)]
    [EntityDisplayName("Analog Auxiliary Action", "Analog Auxiliary Actions")]
    public class AnalogAuxAction : AnalogAuxActionBase
    {
        public AnalogAuxAction()
        {
            
        }

        /// <summary>
        /// Hides the base property only to add Auxiliary metadata. Get and set both go through
        /// base.Entity, so there is no separate storage.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("Select the Auxiliary to be controlled by this Action.")]
        [IRCategory("Configuration")]
        [IRDisplayName("Auxiliary")]
        [TypeFilter(typeof(Auxiliary))]
        public new Entity Entity
        {
            get { return base.Entity; }
            set { base.Entity = value; }
        }

        /// <summary>
        /// Matches the TypeId attribute on this class.
        /// </summary>
        public override ActionType ActionType
        {
            get { return IXLAVO.Integriti.DbObjects.ActionType.AnalogAux; }
        }
    }
}
