/*
 * Holds sizes, payload limits and heartbeat intervals for SKY packets and messages as uint
 * constants.
 */
#pragma warning disable warnings


namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum skytunnel__BYTESs : uint
    {
        IRFAST_NUM_RAW = 10,
        SKY_NUM_KEY = 16,
    }
    public enum skytunnel__DATAs : uint
    {
        SKY_ALARM_MAX = 1500,
        SKY_CONTROL_MAX = 1496,
    }
    public enum skytunnel__INTERVALs : uint
    {
        /// <summary>
        /// The default (30000) is ten times the minimum (3000).
        /// </summary>
        SKY_DEFAULT_HEARTBEAT = 30000,
        SKY_MIN_HEARTBEAT = 3000,
    }
    public enum skytunnel__SIZEs : uint
    {
        SKY_PACKET_ID = 16,
        SKY_PACKET_HDR = 4,
        SKY_PACKET_MAX_PAYLOAD = 1500,
        SKY_PACKET_MAC = 4,
        SKY_PACKET_NONCE = 4,
        SKY_JSON_HDR = 12,
        SKY_PACKET_JSON_OVERHEAD = 20,
        SKY_PACKET_MAX_JSON = 1440,
        SKY_PACKET_UNENCRYPTED_HDR = 4,
        SKY_PACKET_D_TO_D_SERIALNUMBER = 16,
        SKY_PACKET_D_TO_D_PARAM = 16,
        SKY_PACKET_D_TO_D_OVERHEAD = 48,
        SKY_PACKET_MAX_D_TO_D_PAYLOAD = 1444,
        RECEIVER_ID = 16,
        /// <summary>
        /// SKY_ALARM_HDR (32) + SKY_ALARM_DATA (1468) = 1500, which equals SKY_PACKET_MAX_PAYLOAD
        /// and skytunnel__DATAs.SKY_ALARM_MAX.
        /// </summary>
        SKY_ALARM_HDR = 32,
        SKY_ALARM_DATA = 1468,
        SERIAL_NUMBER = 16,
        PANEL_INFOMATION = 40,
        SKY_PACKET_MAX_MODEM = 1488,
        SKY_MESSAGE_HEADER = 4,
        /// <summary>
        /// 1496 = SKY_PACKET_MAX_PAYLOAD (1500) − SKY_MESSAGE_HEADER (4), the same value as
        /// SKY_CONTROL_MAX.
        /// </summary>
        SKY_PACKET_MAX_MESSAGE = 1496,
    }
}
