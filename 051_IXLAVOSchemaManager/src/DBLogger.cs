namespace IXLAVO.SchemaManager
{
    using System;
    using IXLAVO.Logging;

    /// <summary>
    /// Log entry points of the schema manager; entries go to the application log.
    /// </summary>
    public static class DBLogger
    {
        public static void Log(LogLevel level, string message, params object[] args)
        {
            IXLAVO.Logging.Log.Write(level, message, args);
        }

        public static void Log(LogLevel level, Exception exc, string message, params object[] args)
        {
            IXLAVO.Logging.Log.WriteException(level, exc, message, args);
        }
    }
}
