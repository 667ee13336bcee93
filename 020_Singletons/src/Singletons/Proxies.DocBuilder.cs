using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers;
using IXLAVO.ORM;
using IXLAVO.Util.Translation;

namespace Singletons
{
    // Call proxies of the REST API's documentation builder (DocBuilder), each one call written from its callers there.
    internal static partial class Sentinel80 { internal static DocContent c6d42727a81d8ac7743b18d76d716f596() => new DocContent(); }
    internal static partial class SingletonHolder10510 { internal static StringBuilder c6d42727a81d8ac7743b18d76d716f596(string text) => new StringBuilder(text); }
    internal static partial class InstanceHolder11110 { internal static bool c6d42727a81d8ac7743b18d76d716f596(Type a, Type b) => a != b; }
    internal static partial class RenderTarget { internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(DocController controller, Type type, string label, bool addToHelpLinks) => controller.MakeHelpLink(type, label, addToHelpLinks); }
    internal static partial class TokenHolder078 { internal static StringBuilder cb0e0a2ef5edde80d05008e5d2bce0aad(StringBuilder builder, string text) => builder.Append(text); }
    internal static partial class SingletonHolder11911 { internal static bool c6d42727a81d8ac7743b18d76d716f596(string value) => string.IsNullOrEmpty(value); }
    internal static partial class SingletonHolder13817 { internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(DocContent doc, Content content) => doc.AddContent(content); }
    internal static partial class SingletonHolder0689 { internal static Content c6d42727a81d8ac7743b18d76d716f596(string html) => new HtmlContent(html); }
    internal static partial class DefaultInstanceHolderV { internal static Content c6d42727a81d8ac7743b18d76d716f596(string code) => new BasicCodeContent(code); }
    internal static partial class StringBuilderText { internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(object value) => value.ToString(); }
    internal static partial class TokenHolder008 { internal static XElement c6d42727a81d8ac7743b18d76d716f596(XName name) => new XElement(name); }
    internal static partial class NetworkProbe { internal static PropertyInfo[] cb0e0a2ef5edde80d05008e5d2bce0aad(Type type) => type.GetProperties(); }
    internal static partial class InstanceHolder1275 { internal static List<PropertyInfo>.Enumerator cb0e0a2ef5edde80d05008e5d2bce0aad(List<PropertyInfo> list) => list.GetEnumerator(); }
    internal static partial class UrlBuilder { internal static bool c6d42727a81d8ac7743b18d76d716f596(ref List<PropertyInfo>.Enumerator e) => e.MoveNext(); }
    internal static partial class MarkerCh { internal static PropertyInfo c6d42727a81d8ac7743b18d76d716f596(ref List<PropertyInfo>.Enumerator e) => e.Current; }
    internal static partial class Holder0473 { internal static List<string>.Enumerator cb0e0a2ef5edde80d05008e5d2bce0aad(List<string> list) => list.GetEnumerator(); }
    internal static partial class InstanceHolder1239 { internal static bool c6d42727a81d8ac7743b18d76d716f596(ref List<string>.Enumerator e) => e.MoveNext(); }
    internal static partial class SingletonHolder03911 { internal static string c6d42727a81d8ac7743b18d76d716f596(ref List<string>.Enumerator e) => e.Current; }
    internal static partial class InstanceHolder050 { internal static PropertyInfo cb0e0a2ef5edde80d05008e5d2bce0aad(Type type, string name) => type.GetProperty(name); }
    internal static partial class Sentinel045 { internal static bool c6d42727a81d8ac7743b18d76d716f596(PropertyInfo a, PropertyInfo b) => a == b; }
    internal static partial class SingletonHolder1032 { internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(IRDescriptionAttribute attribute) => attribute.Description; }
    internal static partial class DefaultHolder004 { internal static object cb0e0a2ef5edde80d05008e5d2bce0aad(PropertyInfo property, object obj) => property.GetValue(obj); }
    internal static partial class SingletonHolder0485 { internal static XElement cb0e0a2ef5edde80d05008e5d2bce0aad(IDocDescriptionProvider provider, DbObjectXmlReader reader) => provider.GetSampleXmlDoc(reader); }
    internal static partial class InstanceHolder0454 { internal static XComment c6d42727a81d8ac7743b18d76d716f596(string description) => new XComment(description); }
    internal static partial class Sentinel111 { internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(XElement element, XName name) => element.Name = name; }
    internal static partial class SingletonHolder0948 { internal static XElement cb0e0a2ef5edde80d05008e5d2bce0aad(DbObjectXmlReader reader, DBObject obj, bool isReference) => reader.Serialize(obj, isReference); }
    internal static partial class SingletonHolder12210 { internal static XElement c6d42727a81d8ac7743b18d76d716f596(XName name, object content) => new XElement(name, content); }
}
