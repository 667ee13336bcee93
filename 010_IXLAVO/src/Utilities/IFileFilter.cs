/*
 * Contract for testing a path for match or exclusion, with Reset clearing state.
 */
namespace Utilities {
    public interface IFileFilter
    {
        bool IsMatch(string path);
        bool IsExcluded(string path);
        void Reset();
    }
}
