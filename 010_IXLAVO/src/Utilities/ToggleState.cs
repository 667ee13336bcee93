/*
 * Two-state switch, with Off as the zero default and On as one.
 */
namespace Utilities {
    public enum ToggleState {
        Off = 0,
        On = 1
    }
}
