using PluginSupport;
using System.ComponentModel;
namespace BASIPPlugin
{
    /// <summary>
    /// Value 0 means both locks, so an unset or default value opens both rather than neither.
    /// </summary>
    [TypeConverter(typeof(EnumLabelConverter))]
    public enum LockNumber
    {
        [Label("Open Both Locks")]
        BothLocks = 0,

        [Label("Open First Lock")]
        FirstLock = 1,

        [Label("Open Second Lock")]
        SecondLock = 2
    }
}
