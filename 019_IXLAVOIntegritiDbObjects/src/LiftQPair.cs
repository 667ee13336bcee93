/*
 * A serializable permission pair stored as a table row, whose What entity is filtered to a lift
 * floor or lift floor list.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Table]
    public class LiftQPair : PermissionQPair
    {
        public LiftQPair()
        {
        }

        [TypeFilter(typeof(LiftFloor), typeof(LiftFloorList))]
        public new Entity What
        {
            // The value is kept in the base class's What, so both views of the property stay in
            // sync.
            get { return base.What; }
            set { base.What = value; }
        }
    }
}
