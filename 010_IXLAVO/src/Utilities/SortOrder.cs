/*
 * Sort direction, with Ascending as the zero default.
 */
namespace Utilities {
    public enum SortOrder {
        Ascending = 0,
        Descending = 1
    }
}
