/*
 * Kinds of intercom queue entry, with fixed numbers 0 to 2 and description attributes for display
 * through the attached type converter.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.SharedTypes
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IntercomQueueType
    {
        [IRDescription("Message")]
        Message = 0,
        [IRDescription("Call Connected")]
        CallConnected = 1,
        [IRDescription("Call Request")]
        CallRequest = 2
    }
}
