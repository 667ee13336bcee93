/*
 * Contract for a sync handler that declares which entity, state and CLR types it covers and
 * processes entity changes.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.ORM;

namespace Singletons
{
    public interface IEntitySync
    {
        List<EntityType> SynchronisedTypes { get; }

        List<EntityStateType> SynchronisedStateTypes { get; }

        List<Type> TypesToTriggerSync { get; }

        /// <summary>
        /// Takes one change per call, along with the session and the device-sync entity it relates
        /// to.
        /// </summary>
        void HandleEntityChange(ISession session, EntityChange change, ThirdPartyDeviceSync entity);
    }
}
