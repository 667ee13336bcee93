/*
 * Device kinds for MA messages, numbered from 1 rather than 0.
 */
namespace IXLAVO.Skytunnel.Common.Messages
{
    public enum MAMessageDeviceType
    {
        Inception = 1,
        IntegritiSW = 2,
    }
}
