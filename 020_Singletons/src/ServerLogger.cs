using System;

namespace IXLAVO.Logging
{
    /// <summary>The server's logger as the message bus writes to it.</summary>
    public interface ILogger
    {
        void Log(LogLevel level, Exception exception, string format, params object[] args);
        void Error(Exception exception, string format, params object[] args);
        void Warning(Exception exception, string format, params object[] args);
        void Information(string format, params object[] args);
        void Trace(string format, params object[] args);
        void Debug(string format, params object[] args);
    }
}

namespace Singletons
{
    /// <summary>The server's logger: writes through the common Log.</summary>
    internal sealed class ServerLogger : IXLAVO.Logging.ILogger
    {
        public void Log(IXLAVO.Logging.LogLevel level, Exception exception, string format, params object[] args) => IXLAVO.Logging.Log.WriteException(level, exception, format, args);
        public void Error(Exception exception, string format, params object[] args) => IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, exception, format, args);
        public void Warning(Exception exception, string format, params object[] args) => IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Warning, exception, format, args);
        public void Information(string format, params object[] args) => IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.Message, format, args);
        public void Trace(string format, params object[] args) => IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.Trace, format, args);
        public void Debug(string format, params object[] args) => IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.Debug, format, args);
    }

    public partial class DatabaseManager
    {
        /// <summary>The logger the server's message bus writes to.</summary>
        public IXLAVO.Logging.ILogger Logger { get; } = new ServerLogger();
    }

    internal static class MessageBroadcastExtensions
    {
        /// <summary>Marks a message as delivered by the bus, so that a reply to it goes back over that bus (Message.Reply).</summary>
        internal static void FlagAsSentForBroadcast(this IXLAVO.ORM.Message message, IXLAVO.ORM.IMessagingServices bus) => message.MessagingServices = bus;
    }
}
