using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;

// Call proxies of RemotePersistenceContext and the operator permissions: each stands for the one
// call its callers make.
namespace Singletons
{
    internal static class ProgressMarker048 { internal static object Call(IRemotePersistenceContextProxy proxy, Type entityType, string propertyName, object parentId) => proxy.LoadReference(entityType, propertyName, parentId); }
    internal static class ProgressMarker133 { internal static object Call(IRemotePersistenceContextProxy proxy, Type entityType, object id) => proxy.LoadStub(entityType, id); }
    internal static class WillowDepot { internal static OperatorType Call(Operator op) => op.OperatorType; }
    internal static class SingletonHolder077 { internal static FeaturePermissions Call(OperatorType type) => type.FeaturePermissions; }
    internal static class InstanceHolder005 { internal static void Invoke(OperatorPermissions permissions, PermissionsSummary summary) => permissions.TypePermissionsSummary = summary; }
    internal static class SingletonHolder392 { internal static void Invoke(object stub, object loaded) => IXLAVO.Util.DeepCopy.AssignState(stub, loaded); }
}
