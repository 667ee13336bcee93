using System;
using System.Reflection;
using Microsoft.VisualBasic.Devices;

namespace Singletons
{
    public static partial class MemoryMetrics
    {
        /// <summary>Call proxy: the TotalMemoryMB setter.</summary>
        private static class Holder133 { internal static void Invoke(int value) => TotalMemoryMB = value; }

        /// <summary>Call proxy: the machine information that gives the physical memory.</summary>
        private static class InstanceHolder0912 { internal static ComputerInfo Invoke() => new ComputerInfo(); }

        /// <summary>Call proxy: ComputerInfo.TotalPhysicalMemory, in bytes.</summary>
        private static class SingletonHolder0078 { internal static ulong Invoke(ComputerInfo info) => info.TotalPhysicalMemory; }

        /// <summary>Call proxy: the assembly of the running program (not pinned down: entry assembly assumed).</summary>
        private static class InstanceHolder0725 { internal static Assembly Invoke() => Assembly.GetEntryAssembly(); }

        /// <summary>Call proxy: Assembly.GetName.</summary>
        private static class SingletonHolder13118 { internal static AssemblyName Invoke(Assembly assembly) => assembly.GetName(); }

        /// <summary>Call proxy: AssemblyName.Name.</summary>
        private static class InstanceHolder1053 { internal static string Invoke(AssemblyName name) => name.Name; }

        /// <summary>Call proxy: the current time in seconds the elapsed counter is taken from (not pinned down: seconds since system start assumed).</summary>
        private static class TimeSource { internal static float Invoke() => Environment.TickCount / 1000f; }

        /// <summary>Call proxy: DateTimeOffset &gt; DateTimeOffset.</summary>
        private static class OffsetComparerEnd { internal static bool Invoke(DateTimeOffset a, DateTimeOffset b) => a > b; }

        /// <summary>Call proxy: DateTimeOffset.AddMinutes (not pinned down: the unit of the interval).</summary>
        private static class SingletonHolder0817 { internal static DateTimeOffset Invoke(ref DateTimeOffset value, double amount) => value.AddMinutes(amount); }
    }
}
