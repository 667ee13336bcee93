using System;
using System.Collections.Generic;

namespace Singletons
{
    /// <summary>Call proxy: string.IsNullOrEmpty.</summary>
    internal static class InstanceHolder0484
    {
        internal static bool Invoke(string value) => string.IsNullOrEmpty(value);
        internal static bool Call(string value) => string.IsNullOrEmpty(value);
        internal static bool Create(string value) => string.IsNullOrEmpty(value);
        internal static bool Execute(string value) => string.IsNullOrEmpty(value);
        internal static bool IsNullOrEmpty(string value) => string.IsNullOrEmpty(value);
    }

    /// <summary>Call proxy: string.Join over a string array.</summary>
    internal static class SingletonHolder70
    {
        internal static string Invoke(string separator, string[] values) => string.Join(separator, values);
    }

    /// <summary>Call proxy: DateTime's less-than (the first time lies before the second).</summary>
    internal static class ServiceHolder029
    {
        internal static bool Invoke(DateTime a, DateTime b) => a < b;
        internal static bool Call(DateTime a, DateTime b) => a < b;
        internal static bool c6d42727a81d8ac7743b18d76d716f596(DateTime a, DateTime b) => a < b;
    }

    /// <summary>Call proxy: Dictionary&lt;long, DateTime&gt;.TryGetValue.</summary>
    internal static class SharedHolder1213
    {
        internal static bool Invoke(Dictionary<long, DateTime> map, long key, out DateTime value) => map.TryGetValue(key, out value);
    }

    /// <summary>Call proxy: Dictionary&lt;long, DateTime&gt;'s indexer set.</summary>
    internal static class Sentinel1292
    {
        internal static void Invoke(Dictionary<long, DateTime> map, long key, DateTime value) => map[key] = value;
    }
}

namespace Singletons
{
    /// <summary>Call proxy: the Modbus slave service settings' port.</summary>
    internal static class InstanceHolder0862
    {
        internal static int Resolve(IXLAVO.Integriti.Common.Communication.ModbusTcpSlaveServiceSettings settings) => settings.PortNumber;
    }
}
