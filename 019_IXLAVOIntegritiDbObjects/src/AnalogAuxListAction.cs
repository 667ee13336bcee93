/*
 * Defines the analog action aimed at an Auxiliary List rather than a single Auxiliary. It shares
 * NoReviewIfSame and Value through AnalogAuxActionBase and narrows the entity reference to
 * AuxiliaryList.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [TypeId(ActionType.AnalogAuxList)]
    [UnionAttribute]
    [EntityDisplayName("Analog Auxiliary List Action", "Analog Auxiliary List Actions")]
    public class AnalogAuxListAction : AnalogAuxActionBase
    {
        public AnalogAuxListAction()
        {
            
        }

        /// <summary>
        /// New declaration only adds AuxiliaryList metadata. Both accessors forward to base.Entity,
        /// so code holding an EntityAction reference reads the same value.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("Select the Auxiliary List to be controlled by this Action.")]
        [IRCategory("Configuration")]
        [IRDisplayName("Auxiliary List")]
        [TypeFilter(typeof(AuxiliaryList))]
        public new Entity Entity
        {
            get { return base.Entity; }
            set { base.Entity = value; }
        }

        /// <summary>
        /// Same constant as the TypeId attribute on this class.
        /// </summary>
        public override ActionType ActionType
        {
            get { return IXLAVO.Integriti.DbObjects.ActionType.AnalogAuxList; }
        }
    }
}
