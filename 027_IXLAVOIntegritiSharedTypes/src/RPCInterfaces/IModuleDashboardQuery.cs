/*
 * Remote query for one module's dashboard: InitializeQuery picks the module, GetModuleCache
 * returns its ModuleComponentCache, and GetComponentChanges yields updates for that cache's
 * UpdateCache.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.RPC;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface IModuleDashboardQuery : IRPCInterface
    {
        void InitializeQuery(long moduleId);
        ModuleComponentCache GetModuleCache();
        event EventHandler ComponentChanged;
        List<ModuleCacheUpdate> GetComponentChanges();
        void RequestComponentUpdate(Type type, List<object> ids);
    }
}
