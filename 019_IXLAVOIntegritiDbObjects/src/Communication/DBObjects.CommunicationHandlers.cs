/*
 * Declares the states a communication handler can be in: ten values from Running at 0 to Starting
 * at 9, each with description text. Aliases reuse those values, so Failed, Faulted and Error all
 * compare as 4.
 */
using System.ComponentModel;

using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Communication
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum RunningStates
    {
        [IRDescription("Running")]
        Running,
        [IRDescription("Stopping")]
        Stopping,
        [IRDescription("Stopped")]
        Stopped,
        [IRDescription("Feature Unlicensed")]
        FeatureUnlicensed,
        [IRDescription("Error")]
        Error,
        [IRDescription("Warning")]
        Warning,
        [IRDescription("Fatal Error")]
        FatalError,
        [IRDescription("Connecting")]
        Connecting,
        [IRDescription("Idle")]
        Idle,
        [IRDescription("Starting")]
        Starting,
        /// <summary>
        /// Aliases add no new values, so a switch cannot use both Error and any of its five other
        /// names as case labels, because duplicate case values do not compile.
        /// </summary>
        Failed = Error,
        Faulted = Error,
        Failure = Error,
        Started = Running,
        Normal = Running,
        Degraded = Warning,
        Terminating = Stopping,
        NotRunning = Stopped,
        Initialising = Starting,
        FailedToStart = Error,
        StoppingError = Error,
        Correct = Running,
        Server_Stopped = Stopped,
        Suspended = Idle,

        // 020 AccessLogWatcher: before the first start
        Unknown = Stopped
    }
}
