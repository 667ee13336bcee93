/*
 * Holds a single size-limit constant for JSON messages in SkyTunnel packets.
 */
namespace IXLAVO.Skytunnel.Common
{
    public class IR_SKY_Defines{
        public const uint SKY_PACKET_MAX_JSON_MSG_SIZE = 1448;
    }
}
