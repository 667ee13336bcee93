using System;

namespace IXLAVO.Integration.Common
{
    /// <summary>
    /// Logger the MQTT connections write their trace and failures to.
    /// </summary>
    public interface ILog
    {
        void LogTrace(string message);
        void LogException(string message, Exception exception);
    }
}
