/*
 * Wraps a list of LiftCar records in one object whose list property the ORM can intercept per
 * instance.
 */
using System.Collections.Generic;
using IXLAVO.ORM.Entity;

namespace IXLAVO.Integriti.DbObjects
{
    [Aspect(Scope.PerInstance)]
    public class LiftCarList
    {
        [ORMInterceptPropertyAspect]
        public List<LiftCar> LiftCars {get; set;}
    }
}
