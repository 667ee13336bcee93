/*
 * Declares a sealed class with no fields, whose instances hold no state.
 */
namespace Holders
{
    public sealed class PlaceholderMarker
    {
        public PlaceholderMarker()
        {
        }
    }
}
