/*
 * Internal contract for a text holder that is set, cleared and read through TryGetText.
 */
namespace Utilities {
    internal interface ITextBuffer
    {
        void SetText(string value);
        void Clear();
        bool TryGetText(out string value);
    }
}
