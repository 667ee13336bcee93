/*
 * Serializes any IDictionary as a single flat array of alternating keys and values. The selector
 * returns a DictionarySurrogate for every type assignable to IDictionary and hands all other types
 * to the base SurrogateSelector.
 */
namespace Utilities
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.Serialization;

    // Класс-расширение для сериализации объекта типа Dictionary.
    public class DictionarySurrogateSelector : SurrogateSelector
    {
        public override ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
        {
            if (typeof(IDictionary).IsAssignableFrom(type))
            {
                selector = this;
                return new DictionarySurrogate();
            }

            return base.GetSurrogate(type, context, out selector);
        }
    }

    // Класс-расширение для сериализации объекта типа Dictionary.
    public class DictionarySurrogate : ISerializationSurrogate
    {
        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            var dict = (IDictionary)obj;
            // Example: {a:1, b:2} becomes [a, 1, b, 2], in the order in which Keys enumerates.
            var tmpList = new object[dict.Count * 2];
            int count = 0;
            foreach (var item in dict.Keys)
            {
                tmpList[count++] = item;
                tmpList[count++] = dict[item];
            }

            info.AddValue(ErrorMessages.Resolve(18263), tmpList);
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            // The incoming obj supplies only its type: a new instance is made through its
            // parameterless constructor and returned in place of obj.
            var dict = (IDictionary)Activator.CreateInstance(obj.GetType());
            var tmpList = (object[])info.GetValue(ErrorMessages.Resolve(18263), typeof(object[]));
            int i = 0;
            while (i < tmpList.Length)
            {
                // C# evaluates arguments left to right, so the first i++ yields the key and the
                // second yields the value; a repeated key makes Add throw.
                dict.Add(tmpList[i++], tmpList[i++]);
            }

            return dict;
        }
    }
}
