using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Permissions;

namespace ActionCommands
{
    /// <summary>
    /// The feature permissions a signed-in operator holds; the server's permission cache derives from it.
    /// </summary>
    public abstract class OperatorPermissionSet : IEnumerable<FeaturePermissions>
    {
        public abstract IEnumerator<FeaturePermissions> GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public bool CheckFeaturePermissions(Predicate<FeaturePermissions> check) => this.Any(permissions => check(permissions));
    }
}
