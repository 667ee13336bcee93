using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    // The free-code searches of the floor sync (LiftFloorSync.LiftCarIds and .Variables) and the call proxies of its
    // controller variable/action step (.Variables); each proxy hides one call.
    public partial class LiftFloorSync
    {
        /// <summary>Accepts the cars whose id lies in the given controller's (or partition's) id range.</summary>
        private sealed class CarIdMatcher
        {
            public ushort CarId;

            internal bool MatchesCarId(LiftCar car) => NaturalKey.GetPartitionOrControllerID(car.ID) == CarId;
        }

        /// <summary>Accepts the floors in the given controller's id range.</summary>
        private sealed class FloorIdFilter
        {
            public ushort expectedId;

            internal bool MatchesId(LiftFloor floor) => NaturalKey.GetPartitionOrControllerID(floor.ID) == expectedId;
        }

        /// <summary>Accepts the named actions in the given controller's id range.</summary>
        private sealed class ActionCodeFilter
        {
            public ushort expectedId;

            internal bool MatchesId(NamedAction action) => NaturalKey.GetPartitionOrControllerID(action.ID) == expectedId;
        }

        /// <summary>Accepts the general variables in the given controller's id range.</summary>
        private sealed class VariableCodeFilter
        {
            public ushort expectedId;

            internal bool MatchesId(GeneralVariable variable) => NaturalKey.GetPartitionOrControllerID(variable.ID) == expectedId;
        }

        /// <summary>The id selectors of the free-code searches, made once.</summary>
        private sealed class DelegateCache
        {
            internal static readonly DelegateCache Instance = new DelegateCache();
            internal static Func<LiftFloor, long> LiftFloorIdSelector;
            internal static Func<NamedAction, long> NamedActionIdSelector;
            internal static Func<GeneralVariable, long> GeneralVariableIdSelector;

            internal long GetLiftFloorId(LiftFloor floor) => floor.ID;

            internal long GetNamedActionId(NamedAction action) => action.ID;

            internal long GetGeneralVariableId(GeneralVariable variable) => variable.ID;
        }

        /// <summary>The entity type of a model type (None for a type the schema does not know).</summary>
        private static class Schema
        {
            internal static EntityType GetEntityType(Type type) => EntityManager.GetEntityInfo(type).EntityType;
        }

        /// <summary>The id of item number <paramref name="number"/> of the type in the controller's (or partition's) range.</summary>
        private static long GetIdRange(ushort controllerId, EntityType entityType, uint number) => NaturalKey.Create(controllerId, entityType, number);

        private static class Common
        {
            /// <summary>The highest item number of the type (in a partition or not; on an Integriti controller or a third-party one).</summary>
            internal static int MaxSlots(Type type, bool inPartition, bool isIntegritiController) => Entity.Max_Number(type, inPartition, isIntegritiController);

            /// <summary>Whether the controller id is an Integriti controller's (not a third-party one).</summary>
            internal static bool GetServerIndex(int controllerId) => !ControllerIdAllocator.IsThirdPartyId(controllerId);
        }

        private static class Holder0283 { internal static EntityType Invoke(Type type) => Schema.GetEntityType(type); }
        private static class SelfHolder101 { internal static long Invoke(ushort controllerId, EntityType entityType, uint number) => NaturalKey.Create(controllerId, entityType, number); }
        private static class InstanceHolder804 { internal static int Invoke(Type type, bool inPartition, bool isIntegritiController) => Entity.Max_Number(type, inPartition, isIntegritiController); }
        private static class SingletonHolder02710 { internal static bool Invoke(int controllerId) => !ControllerIdAllocator.IsThirdPartyId(controllerId); }
        private static class MarkerSet { internal static bool Call(List<long> ids, long id) => ids.Contains(id); }
        private static class EnumLookup { internal static List<NamedAction> Call(IQuery<NamedAction> query) => query.List(); }
        private static class InstanceHolder0177 { internal static List<GeneralVariable> Call(IQuery<GeneralVariable> query) => query.List(); }

        private static class SingletonHolder0617 { internal static SchindlerServiceData Call(SchindlerLiftService service) => service._schindlerStatusData; }
        private static class SingletonHolder10617 { internal static int Invoke(SchindlerServiceData data) => data.SchindlerControllerId; }
        private static class QueryFilter { internal static IQuery<SchindlerController> Call(IQuery<SchindlerController> query, FilterExpression filter) => query.Where(filter); }
        private static class StateHolder037 { internal static SchindlerController Call(IQuery<SchindlerController> query) => query.FirstResult(); }
        private static class Singleton103 { internal static IQuery<GeneralVariable> Call(IQuery<GeneralVariable> query, FilterExpression filter) => query.Where(filter); }
        private static class InstanceHolder992 { internal static GeneralVariable Call(IQuery<GeneralVariable> query) => query.FirstResult(); }
        private static class ActionQueryFilter { internal static IQuery<NamedAction> Call(IQuery<NamedAction> query, FilterExpression filter) => query.Where(filter); }
        private static class Singleton015 { internal static NamedAction Call(IQuery<NamedAction> query) => query.FirstResult(); }
        private static class SingletonHolder0326 { internal static IXLAVO.Integriti.DbObjects.Action Call(NamedAction action) => action.Action; }
        private static class LiftHolder38 { internal static Entity Call(GVarAction action) => action.Entity; }
        private static class NullableValueGetter { internal static long Invoke(ref long? value) => value.GetValueOrDefault(); }
        private static class StateHolder008 { internal static bool Invoke(ref long? value) => value.HasValue; }
        private static class ActionVariableSetter { internal static void Call(GVarAction action, Entity variable) => action.Entity = variable; }
        private static class HarborKey { internal static GVarAction Invoke() => new GVarAction(); }
        private static class TokenHolder016 { internal static void Call(IXLAVO.Integriti.DbObjects.Action action, ActionPredicate predicate) => action.OnAssert = predicate; }
        private static class LiftHolder01 { internal static void Call(IXLAVO.Integriti.DbObjects.Action action, ActionPredicate predicate) => action.OnDeAssert = predicate; }
        private static class InstanceHolder036 { internal static void Call(GVarAction action, bool useEntity) => action.UseEntity = useEntity; }
        private static class InstanceHolder1242 { internal static void Call(NamedAction namedAction, IXLAVO.Integriti.DbObjects.Action action) => namedAction.Action = action; }
        private static class CodeReader { internal static int Call(ControllerBase controller) => controller.ID; }
        private static class SingletonHolder05811 { internal static NamedAction Invoke() => new NamedAction(); }
        private static class SelfInstanceHolder056 { internal static GeneralVariable Invoke() => new GeneralVariable(); }
        private static class ServiceHolder090 { internal static void Call(Entity entity, string name) => entity.Name = name; }
        private static class SingletonHolder0756 { internal static void Call(ControllerEntity entity, ControllerBase controller) => entity.Controller = controller; }
        private static class SelfInstanceHolder123 { internal static void Call(Entity entity, int id) => entity.ID = id; }
        private static class SingletonHolder03810 { internal static bool Call(ISession session, object entity) => session.Delete(entity); }
    }
}

namespace Singletons
{
    internal static class CustomFieldDefinitionQueries
    {
        /// <summary>The custom field definitions with the given name (LiftFloorSync's door type field).</summary>
        internal static System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.CustomFieldDefinition> ByName(this IXLAVO.ORM.IQuery<IXLAVO.Integriti.DbObjects.CustomFieldDefinition> query, string name)
            => query.Where(IXLAVO.ORM.Filter.Equal(nameof(IXLAVO.Integriti.DbObjects.CustomFieldDefinition.Name), name)).List();
    }
}
