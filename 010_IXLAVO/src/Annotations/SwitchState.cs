/*
 * Two-state switch. Off is 0, so it is the enum's default value.
 */
namespace Annotations
{
    public enum SwitchState
    {
        Off = 0,
        On = 1,
    }
}
