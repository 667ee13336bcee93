using System;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.CommsTask;

namespace Singletons
{
    // Call proxies of InputAddressMapper (the IP alarm transmission's Contact ID addresses). An
    // input's module address is its natural-key ID, which NaturalKey takes apart.

    /// <summary>Call proxy: an entity's ID (the input's module address).</summary>
    internal static partial class EntityIdProvider
    {
        internal static long GetModuleAddress(Entity entity) => entity.ID;
    }

    /// <summary>Call proxy: the module number of a natural key.</summary>
    internal static partial class SharedHolder025
    {
        internal static byte GetModuleNumber(long naturalKey) => NaturalKey.GetModuleNumber(naturalKey);
    }

    internal static class InstanceHolder09210 { internal static ModuleType GetModuleType(long naturalKey) => NaturalKey.GetModuleType(naturalKey); }

    internal static class SingletonHolder0042 { internal static byte GetInputNumber(long naturalKey) => NaturalKey.GetPointNumber(naturalKey); }

    /// <summary>Not pinned by the callers: taken as "not a system zone of its module".</summary>
    internal static class MarkerDc { internal static bool IsModuleInput(Input input) => !input.IsSystemZone; }

    internal static class MarkerEy { internal static ushort GetCidOverride(Input input) => input.ContactIDMsg; }

    internal static class InstanceHolder002 { internal static ushort GetCidOverride(ProcessGroup processGroup) => processGroup.CIDMessage; }

    internal static class Holder092 { internal static GenericReportType GetReportType(ProcessGroup processGroup) => processGroup.ReportType; }

    internal static class InputNumberReader { internal static byte Read(Input input) => input.PointNumber; }

    /// <summary>Not pinned by the callers: the module type's zone count is taken as its input offset.</summary>
    internal static class Holder1342 { internal static int GetInputOffset(ModuleType moduleType) => Controller.NumZones(moduleType); }

    internal static class InstanceHolder1056 { internal static int GetInputsPerModule(ModuleType moduleType) => Controller.NumInputs(moduleType); }

    internal static class ValueLimiter { internal static int Limit(int value, int maximum) => Math.Min(value, maximum); }

    internal static class SingletonHolder393 { internal static int GetAreaNumber(Area area) => area.Number; }

    internal static class InstanceHolder0349 { internal static string Describe(CIDMapType mapType) => mapType.ToString(); }

    /// <summary>The callers do not show the exception type; InvalidOperationException is taken.</summary>
    internal static class SingletonHolder13411 { internal static Exception CreateException(string message) => new InvalidOperationException(message); }

    internal static class CodeParser { internal static ushort Parse(string text) => ushort.Parse(text); }

    internal static class InstanceHolder0367 { internal static ushort GetCell(ushort[,] table, int row, int column) => table[row, column]; }
}
