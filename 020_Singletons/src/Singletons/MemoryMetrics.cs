/*
 * Reads process and machine performance counters on demand and returns them as floats, caching
 * each PerformanceCounter in a static field the first time its getter builds it. Every getter
 * follows the same pattern: build the counter if its field is null, return NextValue with any unit
 * conversion, and return -1 on failure after logging. Access-denied failures go through
 * LogAccessDenied, which limits how often its warning is written by checking the time of the last
 * one. Other failures are logged directly through SingletonHolder01312. The static constructor
 * runs once before first use and computes a megabyte figure from a byte count.
 */
using IXLAVO.Logging;
using System;
using System.Diagnostics;

namespace Singletons
{
    public static partial class MemoryMetrics
    {
        /// <summary>
        /// Each counter field stays null until its getter builds it. If construction throws, the
        /// field remains null and the next call tries again.
        /// </summary>
        private static PerformanceCounter processorTimeCounter;

        private static PerformanceCounter privateBytesCounter;

        private static PerformanceCounter workingSetCounter;

        private static PerformanceCounter elapsedTimeCounter;

        private const string SqlDataProviderCategory = ".Net Data Provider for SqlServer";

        private static PerformanceCounter pagedMemoryCounter;

        private static PerformanceCounter virtualMemoryCounter;

        private static PerformanceCounter threadCountCounter;

        /// <summary>
        /// Time the access-denied warning was last written; LogAccessDenied both reads and updates
        /// it.
        /// </summary>
        private static System.DateTimeOffset lastAccessDeniedLog;

        /// <summary>
        /// Backing field for TotalMemoryMB, which reads 0 until something assigns it.
        /// </summary>
        private static int totalMemoryMb;

        static MemoryMetrics()
        {
            // Starts at the earliest possible offset, meaning no earlier warning is on record.
            lastAccessDeniedLog = System.DateTimeOffset.MinValue;
            try
            {
                // The value from SingletonHolder0078 is divided by 1024 as an unsigned integer,
                // cast to int, and then divided by 1024 again: 8589934592 gives 8388608, then
                // 8192. Any exception here is logged and swallowed, so the type still initializes.
                Holder133.Invoke((int)(SingletonHolder0078.Invoke(InstanceHolder0912.Invoke()) / 1024ul) / 1024);
            }
            catch (System.UnauthorizedAccessException exception)
            {
                LogAccessDenied(exception);
            }
            catch (System.Exception exception)
            {
                SingletonHolder01312.Invoke(LogLevel.Warning, exception, ResourceStrings.FromMilliseconds(24754), System.Array.Empty<object>());
            }
        }

        public static int TotalMemoryMB { get { return totalMemoryMb; } private set { totalMemoryMb = value; } }

        /// <summary>
        /// Joins the output of InstanceHolder1053, a resource string, the process id and another
        /// resource string. The paged memory, virtual memory and thread count counters use this
        /// name, while the processor and working set counters use the process name.
        /// </summary>
        private static string GetInstanceName(int processId)
        {
            return InstanceHolder1053.Invoke(SingletonHolder13118.Invoke(InstanceHolder0725.Invoke())) + ResourceStrings.FromMilliseconds(23325) + processId.ToString() + ResourceStrings.FromMilliseconds(23328);
        }

        public static float GetPagedMemoryMb()
        {
            try
            {
                // Process details are fetched only when the counter has to be built.
                if (pagedMemoryCounter == null)
                {
                    Process process = Process.GetCurrentProcess();
                    pagedMemoryCounter = new PerformanceCounter(ResourceStrings.FromMilliseconds(23331), ResourceStrings.FromMilliseconds(23396), GetInstanceName(process.Id), process.MachineName);
                }

                // Returned exactly as the counter reports it, with no unit conversion here; -1
                // signals that the read failed.
                return pagedMemoryCounter.NextValue();
            }
            catch (System.UnauthorizedAccessException exception)
            {
                LogAccessDenied(exception);
                return -1f;
            }
            catch (System.Exception exception)
            {
                // The category string is passed as the format argument of the error message.
                SingletonHolder01312.Invoke(LogLevel.Error, exception, ResourceStrings.FromMilliseconds(23455), new object[] { ResourceStrings.FromMilliseconds(23331) });
                return -1f;
            }
        }

        /// <summary>
        /// Same pattern as GetPagedMemoryMb with a different counter name, and also returns the
        /// reading unconverted.
        /// </summary>
        public static float GetVirtualMemoryMb()
        {
            try
            {
                if (virtualMemoryCounter == null)
                {
                    Process process = Process.GetCurrentProcess();
                    virtualMemoryCounter = new PerformanceCounter(ResourceStrings.FromMilliseconds(23331), ResourceStrings.FromMilliseconds(23576), GetInstanceName(process.Id), process.MachineName);
                }

                return virtualMemoryCounter.NextValue();
            }
            catch (System.UnauthorizedAccessException exception)
            {
                LogAccessDenied(exception);
                return -1f;
            }
            catch (System.Exception exception)
            {
                SingletonHolder01312.Invoke(LogLevel.Error, exception, ResourceStrings.FromMilliseconds(23627), new object[] { ResourceStrings.FromMilliseconds(23331) });
                return -1f;
            }
        }

        public static float GetThreadCount()
        {
            try
            {
                // Unlike the paged and virtual memory getters, this one fetches the current
                // process on every call, even when the counter already exists.
                Process process = Process.GetCurrentProcess();
                if (threadCountCounter == null)
                {
                    threadCountCounter = new PerformanceCounter(ResourceStrings.FromMilliseconds(23331), ResourceStrings.FromMilliseconds(23740), GetInstanceName(process.Id), process.MachineName);
                }

                return threadCountCounter.NextValue();
            }
            catch (System.UnauthorizedAccessException exception)
            {
                LogAccessDenied(exception);
                return -1f;
            }
            catch (System.Exception exception)
            {
                SingletonHolder01312.Invoke(LogLevel.Error, exception, ResourceStrings.FromMilliseconds(23809), new object[] { ResourceStrings.FromMilliseconds(23331) });
                return -1f;
            }
        }

        public static float GetProcessorUsagePercent()
        {
            try
            {
                Process process = Process.GetCurrentProcess();
                if (processorTimeCounter == null)
                {
                    processorTimeCounter = new PerformanceCounter(ResourceStrings.FromMilliseconds(23941), ResourceStrings.FromMilliseconds(23956), process.ProcessName, process.MachineName);
                }

                // Dividing by the logical processor count scales the reading to the whole machine:
                // a reading of 200 on 4 processors returns 50.
                return processorTimeCounter.NextValue() / Environment.ProcessorCount;
            }
            catch (System.UnauthorizedAccessException exception)
            {
                LogAccessDenied(exception);
                return -1f;
            }
            catch (System.Exception exception)
            {
                SingletonHolder01312.Invoke(LogLevel.Error, exception, ResourceStrings.FromMilliseconds(23989), System.Array.Empty<object>());
                return -1f;
            }
        }

        public static float GetPrivateBytesMb()
        {
            try
            {
                if (privateBytesCounter == null)
                {
                    // The instance name is a fixed resource string, not the process name or
                    // GetInstanceName.
                    privateBytesCounter = new PerformanceCounter(ResourceStrings.FromMilliseconds(24070), ResourceStrings.FromMilliseconds(23956), ResourceStrings.FromMilliseconds(24113), Process.GetCurrentProcess().MachineName);
                }

                return privateBytesCounter.NextValue();
            }
            catch (System.UnauthorizedAccessException exception)
            {
                LogAccessDenied(exception);
                return -1f;
            }
            catch (System.Exception exception)
            {
                SingletonHolder01312.Invoke(LogLevel.Error, exception, ResourceStrings.FromMilliseconds(24126), System.Array.Empty<object>());
                return -1f;
            }
        }

        public static float GetWorkingSetMb()
        {
            try
            {
                Process process = Process.GetCurrentProcess();
                if (workingSetCounter == null)
                {
                    workingSetCounter = new PerformanceCounter(ResourceStrings.FromMilliseconds(23941), ResourceStrings.FromMilliseconds(24203), process.ProcessName, process.MachineName);
                }

                // Converts bytes to megabytes: 52428800 bytes gives 50.
                return workingSetCounter.NextValue() / 1024f / 1024f;
            }
            catch (System.UnauthorizedAccessException exception)
            {
                LogAccessDenied(exception);
                return -1f;
            }
            catch (System.Exception exception)
            {
                SingletonHolder01312.Invoke(LogLevel.Error, exception, ResourceStrings.FromMilliseconds(24226), System.Array.Empty<object>());
                return -1f;
            }
        }

        public static float GetElapsedSeconds()
        {
            try
            {
                if (elapsedTimeCounter == null)
                {
                    elapsedTimeCounter = new PerformanceCounter(ResourceStrings.FromMilliseconds(24313), ResourceStrings.FromMilliseconds(24326), string.Empty, Process.GetCurrentProcess().MachineName);
                }

                // The result is TimeSource.Invoke() minus the counter reading; for example, 5000
                // and 4880 give 120.
                return TimeSource.Invoke() - elapsedTimeCounter.NextValue();
            }
            catch (System.UnauthorizedAccessException exception)
            {
                LogAccessDenied(exception);
                return -1f;
            }
            catch (System.Exception exception)
            {
                SingletonHolder01312.Invoke(LogLevel.Error, exception, ResourceStrings.FromMilliseconds(24359), System.Array.Empty<object>());
                return -1f;
            }
        }

        /// <summary>
        /// Writes the warning only when the time check lets it through, then records the time. A
        /// skipped call leaves lastAccessDeniedLog unchanged.
        /// </summary>
        private static void LogAccessDenied(System.UnauthorizedAccessException exception)
        {
            System.DateTimeOffset lastLogged = lastAccessDeniedLog;
            System.DateTimeOffset now = InstanceHolder7.Current2();
            // now is passed by ref to SingletonHolder0817 with -1. If OffsetComparerEnd holds for
            // the last log time against that result, the warning is skipped.
            if (OffsetComparerEnd.Invoke(lastLogged, SingletonHolder0817.Invoke(ref now, -1d)))
            {
                return;
            }
            SingletonHolder01312.Invoke(LogLevel.Warning, exception, ResourceStrings.FromMilliseconds(24442), System.Array.Empty<object>());
            // Reads the clock again instead of reusing now, because now was passed by ref and that
            // call may have changed it.
            lastAccessDeniedLog = InstanceHolder7.Current2();
        }
    }
}
