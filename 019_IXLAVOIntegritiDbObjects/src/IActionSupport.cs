using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines an object that allows for dynamic support of entity actions.
    /// </summary>
    public interface IActionSupport
    {
        /// <summary>
        /// Returns the support status for the supplied control action.
        /// </summary>
        /// <param name="action">The action to query for support.</param>
        /// <returns>True if the action is supported; otherwise, false.</returns>
        bool SupportControllerAction(Action action);
    }
}
