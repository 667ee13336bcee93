using System.Collections.Generic;
using System.Text;
using System.Xml;
using IXLAVO.Integriti.Common.Communication;

namespace Singletons
{
    // Call proxies of the Schindler user sync frame (Message2) and the logger's XML reading
    // (XmlNodeExtensions); each hides one call.

    /// <summary>Call proxy: Message2.Params setter.</summary>
    internal static partial class SingletonHolder121
    {
        internal static void Call(Message2 message, List<string> parameters) => message.Params = parameters;
        internal static void Invoke(Message2 message, List<string> parameters) => message.Params = parameters;
    }

    /// <summary>Call proxy: Message2.MsgID getter.</summary>
    internal static partial class DualHolder056 { internal static int Call(Message2 message) => message.MsgID; }

    /// <summary>Call proxy: Message2.FType getter.</summary>
    internal static partial class SingletonHolder11012 { internal static Message2.MessageType Call(Message2 message) => message.FType; }

    /// <summary>Call proxy: Message2.Params getter.</summary>
    internal static partial class SingletonHolder342 { internal static List<string> Call(Message2 message) => message.Params; }

    /// <summary>Call proxy: Message2.MsgID setter.</summary>
    internal static partial class SingletonHolder1004 { internal static void Invoke(Message2 message, int id) => message.MsgID = id; }

    /// <summary>Call proxy: Message2.FType setter.</summary>
    internal static partial class SingletonHolder12510 { internal static void Invoke(Message2 message, Message2.MessageType type) => message.FType = type; }

    /// <summary>Call proxy: new StringBuilder(text).</summary>
    internal static partial class SingletonHolder10510 { internal static StringBuilder Call(string text) => new StringBuilder(text); }

    /// <summary>Call proxy: List&lt;string&gt;.GetEnumerator.</summary>
    internal static partial class Holder0473 { internal static List<string>.Enumerator Invoke(List<string> list) => list.GetEnumerator(); }

    /// <summary>Call proxy: List&lt;string&gt;.Enumerator.MoveNext.</summary>
    internal static partial class InstanceHolder1239 { internal static bool Call(ref List<string>.Enumerator e) => e.MoveNext(); }

    /// <summary>Call proxy: List&lt;string&gt;.Enumerator.Current.</summary>
    internal static partial class SingletonHolder03911 { internal static string Call(ref List<string>.Enumerator e) => e.Current; }

    /// <summary>Call proxy: int.Parse.</summary>
    internal static partial class IronMarker { internal static int Call(string text) => int.Parse(text); }

    /// <summary>Call proxy: int.Parse (Message2's two-digit type code).</summary>
    internal static partial class SingletonHolder135 { internal static int Call(string text) => int.Parse(text); }

    /// <summary>Call proxy: string.Substring(start, length).</summary>
    internal static partial class SingletonHolder05510 { internal static string Invoke(string text, int start, int length) => text.Substring(start, length); }

    /// <summary>Call proxy: string.Split.</summary>
    internal static partial class SingletonHolder12216
    {
        internal static string[] Invoke(string text, char[] separators) => text.Split(separators);
        internal static string[] Call(string text, char[] separators) => text.Split(separators);
    }

    /// <summary>Call proxy: XmlNode.Attributes.</summary>
    internal static partial class InstanceHolder0122 { internal static XmlAttributeCollection Invoke(XmlNode node) => node.Attributes; }

    /// <summary>Call proxy: XmlAttribute.Name.</summary>
    internal static partial class AppendixIndex { internal static string Invoke(XmlAttribute attribute) => attribute.Name; }

    /// <summary>Call proxy: string.Compare(a, b, ignoreCase).</summary>
    internal static partial class SharedHolder20 { internal static int Call(string a, string b, bool ignoreCase) => string.Compare(a, b, ignoreCase); }

    /// <summary>Call proxy: the settings' UserIDXmlAttributeName.</summary>
    internal static partial class InstanceHolder1428 { internal static string Invoke(SchindlerLiftIntegrationServiceSettings settings) => settings.UserIDXmlAttributeName; }

    /// <summary>Call proxy: XmlAttribute.Value.</summary>
    internal static partial class InstanceHolder1197 { internal static string Invoke(XmlAttribute attribute) => attribute.Value; }

    /// <summary>Call proxy: string inequality (as at its other call sites: AccessLogWatcher, RequestHandler2).</summary>
    internal static partial class SingletonHolder0934 { internal static bool Call(string a, string b) => a != b; }

    /// <summary>Call proxy: XmlAttributeCollection[name].</summary>
    internal static partial class SingletonHolder13018 { internal static XmlAttribute Invoke(XmlAttributeCollection attributes, string name) => attributes[name]; }
}
