/*
 * Byte-backed acknowledgement codes: 0 means OK, and the failure reasons take 1 through 5 in
 * declaration order.
 */
namespace IXLAVO.Skytunnel.Common
{
	public enum SKY_MESSAGE_ACK_TYPE : byte
	{
		SKY_ALARM_ACK_OK = 0,
		SKY_ALARM_ACK_NOT_OK,
		SKY_ALARM_ACK_UNLICENSED,
		SKY_ALARM_ACK_NO_RECEIVER,
		SKY_ALARM_ACK_DENIED,
		SKY_ALARM_ACK_NOT_REGISTERED
	}
}
