/*
 * Base message carrying log text and a level, tagged with the SKY_LOG_MESSAGE packet type.
 */
namespace IXLAVO.Skytunnel.Common.Messages
{
    public class SkyLogMessage : BaseMessage
    {
        /// <summary>
        /// Numbered 0 (Debug) to 4 (Error) in declared order, so an unset LogLevel reads as Debug.
        /// </summary>
        public enum LogLevels
        {
            Debug,
            Trace,
            Message,
            Warning,
            Error,
        }


        public string Text { get; set; }
        public LogLevels LogLevel { get; set; }


        public SkyLogMessage()
        {

        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_LOG_MESSAGE;
        }
    }
}
