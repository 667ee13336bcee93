/*
 * Implements IFormatter over binary streams. Each Serialize or Deserialize call wraps the stream
 * in a BinaryWriter or BinaryReader and builds a SerializationContext in the matching mode from
 * this formatter's streaming context, caches and surrogate selector. It then hands the root to
 * SerializationFunctions, typed as object. The field-accessor and type-name caches live as long as
 * the formatter and are shared by every call. A surrogate selector that routes every IDictionary
 * type to DictionarySerializationSurrogate is also provided.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.IO;
using IXLAVO.Util;

namespace IXLAVO.Util.CompactSerializer
{
    public class Formatter : IFormatter
    {
        public StreamingContext Context
        {
            get
            {
                return streamingContext;
            }
            set
            {
                streamingContext = value;
            }
        }

        StreamingContext streamingContext;

        public ISurrogateSelector SurrogateSelector
        {
            get
            {
                return surrogateSelector;
            }
            set
            {
                surrogateSelector = value;
            }
        }

        /// <summary>
        /// Kept across calls so reflection over a type is done once per formatter.
        /// </summary>
        FieldAccessorCache accessorCache = new FieldAccessorCache();

        TypeNameCache typeNameCache = new TypeNameCache();

        ISurrogateSelector surrogateSelector = null;

        /// <summary>
        /// Type binding is not supported: both accessors throw NotSupportedException, so callers
        /// must not get or set a binder.
        /// </summary>
        public SerializationBinder Binder
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public object Deserialize(Stream serializationStream)
        {
            // The reader is never disposed, so the caller's stream stays open after the call.
            var reader = new BinaryReader(serializationStream);
            var serializationContext = new SerializationContext(SerializationMode.Deserialize
                                                               , streamingContext
                                                               , accessorCache
                                                               , typeNameCache
                                                               , surrogateSelector);
            var core = new SerializationCore(reader, serializationContext);

            return SerializationFunctions.ReadObject(serializationContext, typeof(object), reader);
        }

        public void Serialize(Stream serializationStream, object graph)
        {
            var writer = new BinaryWriter(serializationStream);

            var serializationContext = new SerializationContext(SerializationMode.Serialize
                                                                , streamingContext
                                                                , accessorCache
                                                                , typeNameCache
                                                                , surrogateSelector);
            var core = new SerializationCore(writer, serializationContext);

            SerializationFunctions.WriteObject(serializationContext, typeof(object), graph, writer);
        }
    }

    public class HighlyCompatibleObjectSurrogateSelector : SurrogateSelector
    {
        /// <summary>
        /// Any type implementing IDictionary gets a fresh DictionarySerializationSurrogate and
        /// reports this selector as the match. Other types fall through to the base
        /// SurrogateSelector lookup.
        /// </summary>
        public override ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
        {
            if (typeof(System.Collections.IDictionary).IsAssignableFrom(type))
            {
                selector = this;
                return new DictionarySerializationSurrogate();
            }
            else
            {
                return base.GetSurrogate(type, context, out selector);
            }
        }
    }
}
