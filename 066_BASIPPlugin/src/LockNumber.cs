/*
 * Picks which lock a door command opens. Zero is the enum default and means both locks, so an
 * unset field of this type reads as BothLocks.
 */
using PluginSupport;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
namespace BASIPPlugin
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum LockNumber
    {
        [IRDescription("Open Both Locks")]
        BothLocks = 0,

        [IRDescription("Open First Lock")]
        FirstLock = 1,

        [IRDescription("Open Second Lock")]
        SecondLock = 2
    }
}
