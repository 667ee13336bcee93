using System.Xml.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    /// <summary>Call proxy: Filter.Equal (property equals value).</summary>
    internal static class LiftHolder16
    {
        internal static PropertyExpression Invoke(string propertyName, object value) => Filter.Equal(propertyName, value);
        internal static PropertyExpression Call(string propertyName, object value) => Filter.Equal(propertyName, value);
        internal static PropertyExpression Equal(string propertyName, object value) => Filter.Equal(propertyName, value);
        internal static PropertyExpression Execute(string propertyName, object value) => Filter.Equal(propertyName, value);
    }

    /// <summary>Call proxy: Filter.And over an array of filters.</summary>
    internal static class InstanceHolder68
    {
        internal static AggregateExpression Call(FilterExpression[] filters) => Filter.And(filters);
        internal static AggregateExpression Create(FilterExpression[] filters) => Filter.And(filters);
        internal static AggregateExpression Execute(FilterExpression[] filters) => Filter.And(filters);
        internal static AggregateExpression CombineAll(FilterExpression[] filters) => Filter.And(filters);
    }

    /// <summary>Call proxy: Filter.And of two filters (the callers do not pin down And against AndIfNotEmpty).</summary>
    internal static class InstanceHolder98
    {
        internal static AggregateExpression Call(FilterExpression a, FilterExpression b) => Filter.And(a, b);
        internal static AggregateExpression Combine(FilterExpression a, FilterExpression b) => Filter.And(a, b);
    }

    /// <summary>Call proxy: XName.Get (an element name).</summary>
    internal static class SingletonHolder04111
    {
        internal static XName Invoke(string name) => XName.Get(name);
        internal static XName Call(string name) => XName.Get(name);
        internal static XName c6d42727a81d8ac7743b18d76d716f596(string name) => XName.Get(name);
    }

    /// <summary>Call proxy: XContainer.Add (a child node or value).</summary>
    internal static class Holder1273
    {
        internal static void Invoke(XContainer parent, object content) => parent.Add(content);
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(XContainer parent, object content) => parent.Add(content);
    }

    /// <summary>Call proxy: CardTemplate.Format, the card format of a template.</summary>
    internal static class CardCredentialAccessor
    {
        internal static IXLAVO.Integriti.DbObjects.CardFormat GetFormat(IXLAVO.Integriti.DbObjects.CardTemplate template) => template.Format;
        internal static IXLAVO.Integriti.DbObjects.CardFormat GetCardFormat(IXLAVO.Integriti.DbObjects.CardTemplate template) => template.Format;
        internal static IXLAVO.Integriti.DbObjects.CardFormat GetCredential(IXLAVO.Integriti.DbObjects.CardTemplate template) => template.Format;
    }

    /// <summary>Call proxy: Convert.ToInt32(object).</summary>
    internal static class InstanceHolder1337
    {
        internal static int ToInt32(object value) => System.Convert.ToInt32(value);
        internal static int Call(object value) => System.Convert.ToInt32(value);
        internal static int InvokeStatic(object value) => System.Convert.ToInt32(value);
    }
}
