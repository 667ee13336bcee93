/*
 * Declares a contract that exposes a read-only item count.
 */
namespace App.Grid
{
    public interface ICountable
    {
        // properties
        int Count { get; }
    }
}
