/*
 * Two-state availability, with Unavailable as the zero default.
 */
namespace Utilities {
    public enum Availability {
        Unavailable = 0,
        Available = 1
    }
}
