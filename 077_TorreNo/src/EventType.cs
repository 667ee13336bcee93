using Support;
using System.ComponentModel;

namespace TorreNo
{
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum EventType
    {
        /// <summary>
        /// Neither member carries a Label, unlike the other enums here.
        /// </summary>
        Event1,
        Event2
    }
}
