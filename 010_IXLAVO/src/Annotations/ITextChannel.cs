/*
 * Internal contract to send and flush text, and to try to receive text with a success result.
 */
namespace Annotations
{
    internal interface ITextChannel
    {
        void Send(string text);
        void Flush();
        bool TryReceive(out string text);
    }
}
