/*
 * Three priority levels, 0 to 2, so that comparing values orders them.
 */
namespace Utilities {
    public enum Priority {
        Low = 0,
        Normal = 1,
        High = 2
    }
}
