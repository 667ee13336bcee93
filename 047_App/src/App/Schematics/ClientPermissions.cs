using System;
using System.Collections.Generic;
using System.Linq;
using OperatorPermissions = global::Singletons.OperatorPermissions;

namespace App.Schematics
{
    /// <summary>
    /// Client screens that only some operators may use, granted from the operator type's feature
    /// permissions.
    /// </summary>
    public static class ClientPermissions
    {
        /// <summary>The client permissions the operator's feature permissions grant.</summary>
        public static IEnumerable<object> GetClientPermissions(this OperatorPermissions permissions)
        {
            // Investigating an event opens a docked review panel, which only 'All Review' shows.
            if (permissions.IsFeaturePermitted(p => p.CanSeeAllReview))
                yield return new ReviewLoginFilterUIPermissions();
        }

        public static bool HasClientPermission(this OperatorPermissions permissions, Func<object, bool> predicate)
        {
            return permissions.GetClientPermissions().Any(predicate);
        }
    }

    /// <summary>Lets the operator investigate a review event in the review of all events.</summary>
    public class ReviewLoginFilterUIPermissions
    {
    }
}
