using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;

// Call proxies that hide one constructor: no arguments, and the caller stores the result as the one type built
// (a fresh record to fill in, or the stand-in for a null record, as StateBitMapping's comments say).
namespace Holders
{
    internal static class InstanceHolder1473 { internal static CommsTaskGroup Invoke() => new CommsTaskGroup(); }
    internal static class InstanceHolder1015 { internal static MessageCategory Invoke() => new MessageCategory(); }
    internal static class InstanceHolder0167 { internal static ActionGroups Invoke() => new ActionGroups(); }
    internal static class StaticSelfHolder019 { internal static FenceModuleMap Invoke() => new FenceModuleMap(); }
    internal static class SharedSingletonHolder145 { internal static List<DBObject> Invoke() => new List<DBObject>(); }
    internal static class StaticHolder141 { internal static List<CREDENTIAL_T> Get() => new List<CREDENTIAL_T>(); }
    internal static class RequestListFactory { internal static List<ControllerWriteRequest> InvokeStatic() => new List<ControllerWriteRequest>(); }
}
