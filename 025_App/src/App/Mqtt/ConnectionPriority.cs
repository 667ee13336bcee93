/*
 * Ranks a connection from Primary to Tertiary; Unspecified, zero, is the default.
 */
namespace App.Mqtt
{
    public enum ConnectionPriority
    {
        Unspecified          = 0,
        Primary       = 1,
        Secondary        = 2,
        Tertiary     = 3
    }
}
