using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Xml.Serialization;
using IXLAVO.Util;

namespace Annotations;

[EditorBrowsable(EditorBrowsableState.Never)]
[Obsolete("DO NOT USE", true)]
public static class SerializationHelpers
{
    public static T DeserializeItem<T>(string xmlString) where T : class
    {
        return SerializeHelper.DeserializeItem<T>(xmlString);
    }

    /// <summary>
    /// The extra types are passed on to the serializer so it can handle derived types.
    /// </summary>
    public static T DeserializeItem<T>(string xmlString, Type[] extraTypes) where T : class
    {
        return SerializeHelper.DeserializeItem<T>(xmlString, extraTypes);
    }

    public static string SerializeItem<T>(T item) where T : class
    {
        return SerializeHelper.SerializeItem(item);
    }

    /// <summary>
    /// Indent defaults to false, so output is compact unless indentation is requested.
    /// </summary>
    public static string SerializeItem<T>(T item, Type[] extraTypes, bool indent = false)
        where T : class
    {
        return SerializeHelper.SerializeItem(item, extraTypes, indent);
    }

    public static string SerializeItemForHumans<T>(T item) where T : class
    {
        return SerializeHelper.SerializeItemForHumans(item);
    }
}
