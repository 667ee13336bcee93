/*
 * Flattens an IDictionary into one object array of alternating keys and values under a single
 * serialization entry, then rebuilds a new dictionary of the same runtime type from that array.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace IXLAVO.Util.CompactSerializer
{

    public class DictionarySerializationSurrogate : ISerializationSurrogate
    {

        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            IDictionary d = (IDictionary)obj;
            // Even slots hold keys and odd slots their values, so {a:1, b:2} becomes [a, 1, b, 2].
            object[] array = new object[d.Count * 2];
            int index = 0;
            foreach (object key in d.Keys)
            {
                array[index++] = key;
                array[index++] = d[key];
            }
            info.AddValue(StringTable.Get(18263), array);
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            // Activator.CreateInstance needs the dictionary type to have a public parameterless
            // constructor and throws otherwise.
            IDictionary dictionary = (IDictionary)Activator.CreateInstance(obj.GetType());
            object[] array = (object[])info.GetValue(StringTable.Get(18263), typeof(object[]));
            int index = 0;
            while (index < array.Length)
            {
                // C# evaluates arguments left to right, so each pass reads a key and then its
                // value.
                dictionary.Add(array[index++], array[index++]);
            }
            return dictionary;
        }
    }


}
