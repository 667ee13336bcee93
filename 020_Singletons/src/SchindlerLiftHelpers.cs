using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXLAVO.Integriti.ServerCommon.Communication.SchindlerLift
{
    /// <summary>
    /// Child element names of a Schindler logger message that ReviewListener passes on and
    /// SchindlerLiftFloorCache turns into reviews (both spellings of Access arrive).
    /// </summary>
    public enum LogMessageTypes
    {
        Heartbeat,
        Allocation,
        Access,
        Acccess,
        Availability,
        FailedAllocation,
        TimingsList,
        ActiveTimings,
    }
}

namespace Singletons
{
    /// <summary>Runs work off the calling thread (ReviewListener's floor cache refresh, SchindlerLiftService's message handling).</summary>
    internal static class ThreadHelper
    {
        internal static Task RunAsync(Action action) => Task.Run(action);

        internal static void FireAndForget(Action action) => Task.Run(action);
    }

    /// <summary>The message list SchindlerLiftExtensions collects user validation problems in.</summary>
    internal static class LiftMiddlewareMessageCommon
    {
        internal static List<string> GetEmptyStringList() => new List<string>();

        internal static void AddInformation(this List<string> messages, string message) => messages.Add(message);
    }
}

namespace Singletons
{
    internal static class SchindlerLiftTextExtensions
    {
        /// <summary>The text of a null-argument failure for the named value (SchindlerLiftClient).</summary>
        internal static string AsNullException(this string name) => new ArgumentNullException(name).Message;
    }
}
