/*
 * Declares the contract for a disposable service that keeps permission summaries per entity and
 * answers permission checks against them.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.ORM;

namespace Singletons
{
    public interface IPermissionSummaryService : IDisposable
    {
        bool PermissionSummaryMaintenanceEnabled { get; }

        void RefreshSummaries(IEnumerable<long> entitiesToUpdate);

        void ClearSummaries();

        bool HasPermission(IPermissionContainer container, WhatAction action);

        bool HasPermissionById(IPermissionContainer container, int areaIndex);

        /// <summary>
        /// Unlike the boolean checks, this takes a state oracle and returns an ActionAllowed
        /// result.
        /// </summary>
        ActionAllowed EvaluateAction(IPermissionContainer container, WhatAction action, IStateOracle stateOracle);

        Dictionary<WhatAction, WhenCondition> GetActionConditions(IPermissionContainer entity);

        /// <summary>
        /// Uses the caller's ORM session and returns summaries keyed by entity id.
        /// </summary>
        Dictionary<long, PermissionSummary> LoadSummaries(ISession session, IEnumerable<long> entityIds);

        /// <summary>
        /// These overloads let the caller supply either a function from entity id to summary or a
        /// set of entity types.
        /// </summary>
        Dictionary<WhatAction, WhenCondition> GetActionConditions(IPermissionContainer entity, Func<long, PermissionSummary> entitySummaryFetcher);

        Dictionary<WhatAction, WhenCondition> GetActionConditions(IPermissionContainer entity, HashSet<EntityType> entityTypesToSearch);
    }
}
