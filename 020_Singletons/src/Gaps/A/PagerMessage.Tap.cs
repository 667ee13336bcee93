using System.Text;

namespace Singletons
{
    /// <summary>
    /// The TAP block of a pager message: STX, pager ID, CR, text, CR, ETX, the three-character
    /// checksum of CalculateChecksum over everything before it, CR.
    /// </summary>
    public partial class PagerMessage
    {
        public byte[] ToBytes()
        {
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
