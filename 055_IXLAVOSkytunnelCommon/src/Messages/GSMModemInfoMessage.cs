/*
 * Device message carrying a list of GSM modem status records, tagged with the GSM_MODEM_INFO
 * packet type so receivers can tell it apart.
 */
using System.Collections.Generic;

namespace IXLAVO.Skytunnel.Common.Messages
{
    public class GSMModemInfoMessage : SkyDeviceMessage
    {
        public List<GSMModemInfo> ModemInfo { get; set; }

        public GSMModemInfoMessage()
        {
            // Starts empty rather than null, so a freshly built message can be filled with Add
            // straight away.
            ModemInfo = new List<GSMModemInfo>();
        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.GSM_MODEM_INFO;
        }
    }

    public class GSMModemInfo
    {
        public string ModemInfo { get; set; }
        public string Status { get; set; }
        public string Network { get; set; }
        public string SendingNumber { get; set; }
        public string ICCID { get; set; }
        public bool IsOnline { get; set; }
    }
}
