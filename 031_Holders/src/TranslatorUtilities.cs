using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

// Small helpers the translator calls by name (written from their callers).
namespace Holders
{
    /// <summary>Writes one slot of a controller record's fixed array, leaving slots past its end alone.</summary>
    internal static class SafeList
    {
        internal static void SetOrPushBack<TArray, TItem>(ref TArray items, int index, TItem value) where TArray : struct, IMatrixComplexArray<TItem>
        {
            if (index < items.Count)
                items[index] = value;
        }
    }

    /// <summary>Number conversion between the record's field type and the model's.</summary>
    internal static class Converters
    {
        internal static TTo NumberConvert<TFrom, TTo>(TFrom value) where TFrom : IConvertible
        {
            return (TTo)Convert.ChangeType(value, typeof(TTo));
        }
    }

    /// <summary>Text of a record field as the model stores it.</summary>
    internal static class GenericUtil
    {
        internal static string Trim(string value)
        {
            return value?.Trim();
        }

        internal static string Trim(uint value, string format)
        {
            return value.ToString(format).Trim();
        }
    }

    /// <summary>Query restriction builders the translator names, over the ORM's filter expressions.</summary>
    internal static class Restrictions
    {
        internal static IXLAVO.ORM.Criteria.FilterExpression Eq(string column, object value)
        {
            return IXLAVO.ORM.Criteria.FilterExpression.Equal(column, value);
        }
    }

    /// <summary>Dotted text of an IP field already put in network byte order.</summary>
    internal static class IpAddressFormatter
    {
        internal static string Format(uint address)
        {
            return new System.Net.IPAddress(address).ToString();
        }
    }

    /// <summary>Builds the parser's expression nodes for the macro translator: a value node, or an operator node whose
    /// operands come second-first, as BinaryOperatorExpression takes them.</summary>
    internal static class ExpressionFactory
    {
        internal static IXLAVO.Util.ExpressionParser.AbstractExpression CreateExpression(IXLAVO.Util.ExpressionParser.ValueToken value)
        {
            return new IXLAVO.Util.ExpressionParser.ValueExpression(value);
        }

        internal static IXLAVO.Util.ExpressionParser.AbstractExpression CreateExpression(IXLAVO.Util.ExpressionParser.OperatorToken op,
            IXLAVO.Util.ExpressionParser.AbstractExpression arg2, IXLAVO.Util.ExpressionParser.AbstractExpression arg1)
        {
            return new IXLAVO.Util.ExpressionParser.BinaryOperatorExpression(op, arg2, arg1);
        }
    }
}
