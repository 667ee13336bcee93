/*
 * Serialization surrogate for IDictionary objects. When writing, it copies every pair into one
 * array under a single entry. When reading, it re-runs the target's parameterless constructor and
 * then adds the pairs back two at a time.
 */
namespace App.Networking {
    using System;
    using System.Collections;
    using System.Runtime.Serialization;

    // stores a dictionary as a flat array of alternating keys and values
    public class DictionarySurrogate : ISerializationSurrogate {
        public DictionarySurrogate() { }

        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context) {
            IDictionary dictionary = (IDictionary)obj;
            // The array is sized at twice Count. For example, 3 entries give 6 slots, with each
            // key at an even index and its value at the next odd index.
            object[] items = new object[dictionary.Count * 2];
            int index = 0;
            foreach (object key in dictionary.Keys) {
                items[index++] = key;
                items[index++] = dictionary[key];
            }
            info.AddValue(StringTable.GetString(5268), items);
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context,
                                      ISurrogateSelector selector) {
            IDictionary dictionary = (IDictionary)obj;
            // The formatter hands over an instance whose constructor has not run, so the
            // constructor is invoked on it in place to set up its storage before Add is called.
            // This fails if the type has no public parameterless constructor.
            obj.GetType().GetConstructor(Type.EmptyTypes).Invoke(obj, null);
            object[] items = (object[])info.GetValue(StringTable.GetString(5268), typeof(object[]));
            int index = 0;
            while (index + 1 < items.Length) {
                // Arguments evaluate left to right, so the first increment yields the key and the
                // second the value. With an odd item count the last item is left out, and a
                // duplicate key makes Add throw.
                dictionary.Add(items[index++], items[index++]);
            }
            return dictionary;
        }
    }
}
