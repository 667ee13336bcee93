/*
 * Finds an unused lift car id for one server by loading every LiftCar, keeping those the matcher
 * accepts, and scanning that server's id range for the lowest gap. It throws if LiftCar has no
 * multi-server entity type or if the range has no free id.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using System;
using System.Linq;

namespace Singletons
{
    public partial class LiftFloorSync
    {
        #region Methods

        #region Private methods

        /// <summary>
        /// Gets the first free lift car id within the id range of the given server
        /// (in-memory check).
        /// </summary>
        /// <returns>The first unused lift car id.</returns>
        private static int FindFreeLiftCarId(ISession session, ushort lowBit)
        {
            var carIdMatcher = new CarIdMatcher();
            carIdMatcher.CarId = lowBit;

            var entityType = Schema.GetEntityType(typeof(LiftCar));

            if (entityType == EntityType.None)
                throw new Exception("Entity Does Not Support Multi Server Integrity: [" + 209812 + "]");

            // Both bounds come from GetIdRange for the same lowBit value: 1 gives the lower bound,
            // and the MaxSlots count gives the upper.
            long min = GetIdRange(carIdMatcher.CarId, entityType, 1u);
            long max = GetIdRange(carIdMatcher.CarId, entityType, (uint)Common.MaxSlots(typeof(LiftCar), carIdMatcher.CarId != 0, Common.GetServerIndex(carIdMatcher.CarId)));

            // ToList runs the query before the Where, so the matcher filters the rows in memory.
            var liftCarIds = session.CreateQuery<LiftCar>()
                .ToList()
                .Where(carIdMatcher.MatchesCarId)
                .Select(g => g.ID)
                .ToList();

            // Ids are tried in ascending order, so the lowest gap wins. For example, with min 1,
            // max 5 and existing ids 1, 2 and 4, the result is 3.
            for (long i = min; i <= max; i++)
            {
                if (!liftCarIds.Contains(i))
                    return (int)i;
            }

            // Reached only when every id from min to max is taken, or when min is greater than
            // max.
            throw new Exception("Integrity::Error::Could Not Determine Available LiftCar ID Range: [" + 209875 + "]");
        }
        #endregion
        #endregion
    }
}
