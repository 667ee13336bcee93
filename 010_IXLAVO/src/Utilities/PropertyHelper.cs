/*
 * Reads and writes object properties by name and extracts property names from lambda expressions.
 * Name-based get and set resolve a public property on the runtime type and go through
 * PropertyAccessorCache. The lambda helpers accept either a captured-instance form or a parameter
 * form and share one body parser.
 */
namespace Utilities;

using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

public static class PropertyHelper
{
    public static string GetPropertyName(Expression<Func<object>> expression)
    {
        return PropertyHelper.GetPropertyNameFromBody(expression.Body);
    }

    public static string GetPropertyName<T>(Expression<Func<T, object>> expression)
    {
        return PropertyHelper.GetPropertyNameFromBody(expression.Body);
    }

    private static string GetPropertyNameFromBody(Expression body)
    {
        // A value-type property returned as object appears wrapped in a Convert node, e.g. z =>
        // z.Age with an int Age, so the member is taken from the operand.
        var expression = body as MemberExpression;
        if (expression == null)
        {
            var unaryExpression = body as UnaryExpression;
            if (unaryExpression != null)
            {
                if (unaryExpression.NodeType == ExpressionType.Convert)
                {
                    expression = unaryExpression.Operand as MemberExpression;
                }
            }
        }

        if (expression != null)
        {
            // Fields and method calls are rejected; only a property member yields its name.
            if (expression.Member.MemberType == MemberTypes.Property)
            {
                return expression.Member.Name;
            }
        }

        throw new ArgumentException("Input must be a Lambda 'z => z.Property'.", "expression");
    }

    public static T GetPropertyValue<T>(object target, string propertyName)
    {
        return (T)PropertyAccessorCache.Instance.GetAccessor(FindProperty(target.GetType(), propertyName)).GetValue(target);
    }

    /// <summary>
    /// Returns defaultValue for a null target or a missing property name, but a value that isn't a
    /// T still throws on the cast.
    /// </summary>
    public static T GetPropertyValueOrDefault<T>(object target, string propertyName, T defaultValue)
    {
        if (target == null)
        {
            return defaultValue;
        }

        PropertyInfo propertyInfo = target.GetType().GetProperty(propertyName);
        if (null == propertyInfo)
        {
            return defaultValue;
        }

        return (T)PropertyAccessorCache.Instance.GetAccessor(propertyInfo).GetValue(target);
    }

    public static void SetPropertyValue(object target, string propertyName, object value)
    {
        PropertyAccessorCache.Instance.GetAccessor(FindProperty(target.GetType(), propertyName)).SetValue(target, value);
    }

    /// <summary>
    /// A missing name throws MissingMethodException instead of returning null.
    /// </summary>
    private static PropertyInfo FindProperty(Type type, string propertyName)
    {
        PropertyInfo propertyInfo = type.GetProperty(propertyName);
        if (null == propertyInfo)
        {
            throw new MissingMethodException(type.Name, propertyName);
        }

        return propertyInfo;
    }

    public static void SetMatchingProperties<T>(this T target, Predicate<PropertyInfo> filter, object value, object[] index)
    {
        if (target == null)
        {
            return;
        }

        // Uses the public properties of the runtime type. filter runs on every property before
        // CanWrite is checked, and index goes straight to SetValue, so ordinary non-indexed
        // properties need null there.
        foreach (var property in target.GetType().GetProperties().Where(property => filter(property) && property.CanWrite))
        {
            property.SetValue(target, value, index);
        }
    }
}
