using System.Collections.Generic;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;

// Call proxies of the review and load-balancer messages: each stands for the one call its callers make.
namespace IXLAVO.Integriti.WELLEVIO
{
    // A parsed review record joins the batch's records.
    internal static class CallingLog { internal static void PrimeEvent(List<ReviewEntry> records, ReviewEntry entry) => records.Add(entry); }
}

namespace IXLAVO.Integriti.WELLEVIO.Core
{
    /// <summary>
    /// EntityRecordCommand's log call, joined to IXLAVO.Logging's Log.
    /// </summary>
    internal static class Logger
    {
        internal static void Log(LogLevel level, string format, params object[] args) => IXLAVO.Logging.Log.Write(level, format, args);
    }
}

namespace IXLAVO.Integriti.WELLEVIO
{
    // LoadBalancerStatusMessage's two flags of m_lbcsf, first and second bit.
    internal static class FlagStateHolder { internal static bool Invoke(ref WELLEVIO_LB_CS_FLAGS_T flags) => ((byte)flags & 0x01) != 0; }
    internal static class KeypadLayout { internal static bool Invoke(ref WELLEVIO_LB_CS_FLAGS_T flags) => ((byte)flags & 0x02) != 0; }
}
