/*
 * Variant of the IR Fast message whose subpacket carries only the first 8 buffer bytes followed by
 * free text; it uses interpreter command 105, and both constructors set the review flag.
 */
using IXLAVO.Util;
namespace IXLAVO.Skytunnel.Common.Messages
{
    public class IRFastTextMessage : IRFastMessage
    {
        public IRFastTextMessage()
            : base()
        {
            PanelReviewFlag = true;
            RecalculateCRC();
        }

        public IRFastTextMessage(System.DateTime messageTime, string rl, string clientCode, byte[] irfData, string text)
            : base(messageTime, rl, clientCode, irfData, true)
        {
            Text = text;
        }

        public override MessageFormat MessageType
        {
            get
            {
                return MessageFormat.IRFastText;
            }
        }


        public string Text { get; set; }

        protected override byte InterpreterCommand
        {
            get { return 105; }
        }


        protected override string GetSubpacketData()
        {
            return HexConverter.ToHex(m_irfData, 0, 8) + Text;
        }

        protected override byte GetSubpacketSize()
        {
            // Text must be set before formatting, e.g. a 5-character text gives 8+5+2=15.
            return (byte)(8 + Text.Length + 2);
        }
    }
}
