using System.Net;

namespace Holders
{
    /// <summary>Endpoint text for log lines and the link's display names.</summary>
    internal static class LogFormatting
    {
        internal static string IP_Formatting(EndPoint endPoint)
        {
            IPEndPoint ip = endPoint as IPEndPoint;
            return ip == null ? endPoint.ToString() : ip.Address + ":" + ip.Port;
        }
    }
}
