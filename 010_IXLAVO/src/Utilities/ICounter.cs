/*
 * Contract for a source that returns an int on each NextValue call.
 */
namespace Utilities {
    public interface ICounter
    {
        int NextValue();
    }
}
