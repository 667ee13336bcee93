using System;
using System.Collections.Generic;

namespace TorreNo
{
    /// <summary>
    /// Request manager member the entity manager's sync calls.
    /// </summary>
    public partial class DormakabaRequestManager
    {
        /// <summary>
        /// Drops the actuators' cached join states (UpdateJoinStates fills them again).
        /// </summary>
        public void ClearCache()
        {
            actuatorResultCache = new Dictionary<Guid, (bool, string)>();
        }
    }
}
