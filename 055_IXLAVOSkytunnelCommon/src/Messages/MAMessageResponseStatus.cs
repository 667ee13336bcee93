/*
 * Status codes for MA message responses, where zero means OK.
 */
namespace IXLAVO.Skytunnel.Common.Messages
{
    public enum MAMessageResponseStatus
    {
        OK = 0,
        DeviceNotFound = 1,
        UnknownError = 2,
    }
}
