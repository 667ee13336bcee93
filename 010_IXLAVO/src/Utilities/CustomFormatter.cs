/*
 * Implements IFormatter by handing the stream and a FormatterAdapter to ObjectSerializer, which
 * reads or writes the graph with object as the declared type. Serialize builds the adapter with
 * ascending order and Deserialize with descending order. Both pass the same MemberCache and
 * StringTable held by this instance, so these are shared by every call on one formatter. Context
 * and SurrogateSelector are plain stored values given to each new adapter.
 */
namespace Utilities
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;

    // Класс-расширение механизма сериализации таким образом, что вернулась возможность сериализовать
    // объекты, которые меняли схему сериализуемых мемберов в зависимости от версии .Net
    public class CustomFormatter : IFormatter
    {
        private StreamingContext context;
        private ISurrogateSelector surrogateSelector;

        MemberCache memberCache = new MemberCache();
        StringTable stringTable = new StringTable();

        /// <summary>
        /// Reading or setting Binder always throws NotSupportedException.
        /// </summary>
        public SerializationBinder Binder { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public StreamingContext Context
        {
            get => context; set
            {
                context = value;
            }
        }

        public ISurrogateSelector SurrogateSelector
        {
            get => surrogateSelector; set
            {
                surrogateSelector = value;
            }
        }

        public object Deserialize(Stream serializationStream)
        {
            var binReader = new BinaryReader(serializationStream);
            var ctx = new FormatterAdapter(SortOrder.Descending, Context, memberCache, stringTable, SurrogateSelector);
            var helper = new BinaryObjectFormatter(binReader, ctx);

            return ObjectSerializer.ReadObject(ctx, typeof(object), binReader);
        }

        public void Serialize(Stream serializationStream, object graph)
        {
            var binWriter = new BinaryWriter(serializationStream);
            var ctx = new FormatterAdapter(SortOrder.Ascending, Context, memberCache, stringTable, SurrogateSelector);
            var helper = new BinaryObjectFormatter(binWriter, ctx);
            ObjectSerializer.WriteObject(ctx, typeof(object), graph, binWriter);
        }
    }
}
