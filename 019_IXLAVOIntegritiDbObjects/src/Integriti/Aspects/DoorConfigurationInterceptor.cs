/*
 * Redirects ORM filter and sort criteria that name one of a fixed set of door configuration
 * members so their property paths sit under a "Configuration." prefix. Both methods take the first
 * dot-separated segment of the incoming property name and compare it with the same list of member
 * names taken through nameof. On a match they build a new criteria element with the prefixed path,
 * keeping the operator and arguments or the sort order; any other name yields null. The two case
 * lists must stay identical, or filtering and sorting on one member would resolve to different
 * paths. No state is kept between calls.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;
using static IXLAVO.ORM.Engine.CriteriaTransformer;

namespace Integriti.Aspects
{
    /// <summary>
    /// Criteria interceptor that holds no fields, so one instance can serve any number of
    /// transformations.
    /// </summary>
    internal class DoorConfigurationInterceptor : ICriteriaInterceptor
    {
        /// <summary>
        /// Rewrites a single property filter. The context argument is not read, so the result
        /// depends only on the property name, operator and arguments.
        /// </summary>
        public IXLAVO.ORM.Criteria.FilterExpression TransformFilterExpression(IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context, IXLAVO.ORM.Criteria.PropertyExpression propertyExpression)
        {
            // Only the first path segment is matched, so "InsideArea.Name" is tested as
            // "InsideArea". A name without a dot is tested whole, an empty name matches no case,
            // and a null name throws here.
            switch (propertyExpression.PropertyName.Split('.')[0])
            {
                // Each label is produced by nameof, so it equals the bare member name and follows
                // the member if it is renamed. Members left out of this list are never prefixed.
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.DoorType):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.LeafDoor):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.DOTLTime):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.WarnTime):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.InsideArea):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.ReLockMode):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.DoorAction):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.OutsideArea):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.WhenOffline):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.InsideLocation):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.SaveOpenReview):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.TwoBadgeAction):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.OutsideLocation):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.LockAux):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.UnlockTimeStandard):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.UnlockTimeHandicapped):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.ChallengeTimeout):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.NoPassbackOnExit):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.Interlock):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.EntryAreaTimedBypass):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.DoorStateFollowsArea):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.FreeAccessTimePeriod):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.ExitAreaTimedBypass):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.TenancyAreaCounting):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.GenerateDoorNotOpenedReview):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.SuppressAuxReview):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.NoPassbackOnEntry):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.ForceDebounce):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.PhysicalType):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.InhibitInput):
                    // Prefixes the whole original path, not just the matched segment, so
                    // "InsideArea.Name" becomes "Configuration.InsideArea.Name" and "WarnTime"
                    // becomes "Configuration.WarnTime". The original operator and argument list
                    // are passed through as they are.
                    return new PropertyExpression("Configuration." + propertyExpression.PropertyName, propertyExpression.OperatorType, propertyExpression.Args);
            }
            // Reached for every name whose first segment is not in the list, for example "Name" or
            // "Configuration.DoorType". The latter is already prefixed, so its first segment is
            // "Configuration", and a second pass does not prefix it again.
            return null;
        }

        /// <summary>
        /// Sort counterpart of the filter rewrite, using the same matching rule so a member filters
        /// and sorts on the same prefixed path.
        /// </summary>
        public IXLAVO.ORM.Criteria.SortElement TransformSortExpression(IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context, IXLAVO.ORM.Criteria.SortElement sortElement)
        {
            // Only property-based sorts carry a name to inspect; any other kind of sort element
            // returns null without being examined.
            if (!(sortElement is IXLAVO.ORM.Criteria.PropertySort sort))
            {
                return null;
            }

            // Same first-segment rule as in the filter method: "OutsideLocation.Code" is checked
            // as "OutsideLocation".
            switch (sort.PropertyName.Split('.')[0])
            {
                // This list mirrors the filter method's list member for member. When adding or
                // removing a member, change both lists together.
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.DoorType):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.LeafDoor):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.DOTLTime):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.WarnTime):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.InsideArea):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.ReLockMode):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.DoorAction):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.OutsideArea):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.WhenOffline):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.InsideLocation):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.SaveOpenReview):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.TwoBadgeAction):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.OutsideLocation):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.LockAux):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.UnlockTimeStandard):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.UnlockTimeHandicapped):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.ChallengeTimeout):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.NoPassbackOnExit):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.Interlock):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.EntryAreaTimedBypass):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.DoorStateFollowsArea):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.FreeAccessTimePeriod):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.ExitAreaTimedBypass):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.TenancyAreaCounting):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.GenerateDoorNotOpenedReview):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.SuppressAuxReview):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.NoPassbackOnEntry):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.ForceDebounce):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.PhysicalType):
                case nameof(IXLAVO.Integriti.DbObjects.Doors.IntegritiDoorConfiguration.InhibitInput):
                    // Keeps the sort direction and prefixes the full path, so "UnlockTimeStandard"
                    // in any sort order becomes "Configuration.UnlockTimeStandard" with that same
                    // order.
                    return new PropertySort("Configuration." + sort.PropertyName, sort.SortOrder);
            }

            // Returned for a property sort whose first segment is not one of the listed
            // configuration members.
            return null;
        }
    }
}
