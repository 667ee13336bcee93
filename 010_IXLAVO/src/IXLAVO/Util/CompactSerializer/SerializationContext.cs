using System.Runtime.Serialization;
using IXLAVO.Util.FastAccessors;

namespace IXLAVO.Util.CompactSerializer
{
    /// <summary>
    /// The session state that Formatter and SerializationCore hand around: SerializationSession
    /// under the name they use.
    /// </summary>
    internal class SerializationContext : Annotations.SerializationSession
    {
        public SerializationContext(SerializationMode mode, StreamingContext ctx, FieldAccessorCache cache, TypeNameCache tnCache, ISurrogateSelector surrogates)
            : base(mode, ctx, cache, tnCache, surrogates)
        {
        }

        public StreamingContext Context => StreamingContext;
    }
}
