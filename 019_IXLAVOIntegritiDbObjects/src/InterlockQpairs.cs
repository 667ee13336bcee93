/*
 * Represents one entry in an Interlock's pair list. It limits the inherited What to areas, doors,
 * auxiliaries, inputs and area or door lists, and it keeps When in its own field.
 */
using System;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using PostSharp.Patterns.Model;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [ORM.Mapping.Table]
    [EntityDisplayName("Interlock", "Interlocks")]    
    public class InterlockQpairs : QPair
    {
        public InterlockQpairs()
        {

        }

        /// <summary>
        /// The new keyword hides the base property only for display and type filtering; reads and
        /// writes still pass through to base.What.
        /// </summary>
        [IRDisplayName("(Un)Locking Entity")]
        [TypeFilter(typeof(Area), typeof(Door), typeof(Auxiliary), typeof(Input), typeof(AreaList), typeof(DoorList))]
        public new Entity What
        {
            get { return base.What; }
            set { base.What = value; }
        }

        /// <summary>
        /// Unlike What, this value lives in a private field of this class rather than in the base.
        /// </summary>
        [IRDisplayName("Qualifier of (Un)Locking Entity")]
        public override Entity When
        {
            get { return when; }
            set { when = value; }
        }
        private Entity when;
    }
}
