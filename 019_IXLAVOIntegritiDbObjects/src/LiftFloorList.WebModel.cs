/*
 * Wraps a list of LiftFloor records in one object whose list property the ORM can intercept per
 * instance.
 */
using System.Collections.Generic;
using IXLAVO.ORM.Entity;

namespace IXLAVO.Integriti.DbObjects
{
    [Aspect(Scope.PerInstance)]
    public class LiftFloorList
    {
        [ORMInterceptPropertyAspect]
        public List<LiftFloor> LiftFloors { get; set; }
    }
    
}
