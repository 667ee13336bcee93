/*
 * Bundles an id, a ChannelKind scope and a label, all fixed at construction.
 */
namespace Singletons
{
    public class Record
    {
        public Record(ushort id, ChannelKind scope, string label)
        {
            Id = id;
            Scope = scope;
            Label = label;
        }

        /// <summary>
        /// As a ushort, Id ranges from 0 to 65535.
        /// </summary>
        public ushort Id { get; }
        public ChannelKind Scope { get; }
        public string Label { get; }
    }
}
