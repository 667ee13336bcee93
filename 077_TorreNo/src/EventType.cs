/*
 * Defines two event kinds whose members carry no description attribute.
 */
using Support;
using System.ComponentModel;
using IXLAVO.Util;

namespace TorreNo
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum EventType
    {
        Event1,
        Event2
    }
}
