/*
 * Device message marked Obsolete and tagged SKY_MIP_UPDATE_DEVICE, carrying the inherited serial
 * number plus a 64-bit total data limit.
 */
using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
    [Obsolete]
    public class MIPUpdateDeviceMessage : MIPDeviceMessage
    {
        public MIPUpdateDeviceMessage()
        {
        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_MIP_UPDATE_DEVICE;
        }

        public Int64 DataLimit_Total { get; set; }
    }
}
