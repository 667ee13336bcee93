/*
 * Processing stages numbered 0 to 5, from Queued to Failed.
 */
namespace Utilities {
    public enum ProcessingStage {
        Queued = 0,
        Started = 1,
        Running = 2,
        Paused = 3,
        Completed = 4,
        Failed = 5
    }
}
