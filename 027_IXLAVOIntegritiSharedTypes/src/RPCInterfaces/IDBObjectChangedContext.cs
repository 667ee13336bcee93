/*
 * Remote change watcher: ConfigureContext sets one type and the ids to watch,
 * MonitorAdditionalTypes adds warnings or alerts, and events report changes by type or typed
 * identifier.
 */
using IXLAVO.ORM;
using IXLAVO.RPC;
using IXLAVO.Util;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface IDBObjectChangedContext : IRPCInterface
    {
        event EventHandler<EventArgs<Type>> ObjectChanged;
        event EventHandler<EventArgs<TypedIdentifier>> SpecificObjectChanged;

        void ConfigureContext(Type type, List<object> ids);

        void MonitorAdditionalTypes(AdditionalMonitorTypes types);
    }
}
