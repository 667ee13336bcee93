using System.Text;

namespace Singletons
{
    /// <summary>
    /// The TAP block of a pager message: STX, pager ID, CR, text, CR, ETX, the three-character
    /// checksum of CalculateChecksum over everything before it, CR. The other packet types are the
    /// TAP link frames the service sends around pages: the opening CR (Unknown), the login
    /// ESC PG1 (Idle) and the logout EOT (Faulted).
    /// </summary>
    public partial class PagerMessage
    {
        public byte[] ToBytes()
        {
            switch (PacketType)
            {
                case LiftState.Unknown: return Encoding.ASCII.GetBytes("\r");
                case LiftState.Idle: return Encoding.ASCII.GetBytes("\x1bPG1\r");
                case LiftState.Faulted: return Encoding.ASCII.GetBytes("\x04\r");
            }
            string block = "\x02" + DestinationPagerID + "\r" + Content + "\r\x03";
            return Encoding.ASCII.GetBytes(block + CalculateChecksum(block) + "\r");
        }

        private void Parse(string rawMessage)
        {
            string[] fields = rawMessage.TrimStart('\x02').Split('\r');
            DestinationPagerID = fields[0];
            Content = fields.Length > 1 ? fields[1] : string.Empty;
        }
    }
}
