using System.Runtime.Serialization;
using IXLAVO.RPC.Serialization;

namespace IXLAVO.RPC.Serialization
{
    public class HighlyCompatibleObjectSurrogateSelector : SurrogateSelector
    {
        /// <summary>
        /// Creates instance of filter selector
        /// </summary>
        public HighlyCompatibleObjectSurrogateSelector()
        {
            // This needs to be set to any class that has the ability to change its fields to an updated assembly
            // because of no version tolerance warnings on the serializer.
            AddSurrogate(typeof(System.Collections.Generic.Dictionary<,>), default(StreamingContext), new DictionarySerializationSurrogate() );
        }
    }

}
