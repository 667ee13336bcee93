using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Security.Cryptography;
using IXLAVO.Util;

namespace Annotations;

[EditorBrowsable(EditorBrowsableState.Never)]
[Obsolete("DO NOT USE", true)]
public static class PropertyHelpers
{
    public static string GetPropertyName(
        Expression<Func<object>> propertyExpression)
    {
        return PropertyUtil.GetName(propertyExpression);
    }

    public static string GetPropertyName<TObject>(
        Expression<Func<TObject, object>> propertyExpression)
    {
        return PropertyUtil.GetName(propertyExpression);
    }

    /// <summary>
    /// The property is resolved by name at run time, and the result is returned as RETURN_TYPE.
    /// </summary>
    public static RETURN_TYPE GetDynamicProperty<RETURN_TYPE>(
        object obj, string propertyName)
    {
        return PropertyUtil.GetDynamic<RETURN_TYPE>(obj, propertyName);
    }

    /// <summary>
    /// The default value is handed to TryGetDynamic, which supplies the result when the lookup does
    /// not succeed.
    /// </summary>
    public static RETURN_TYPE TryGetDynamicProperty<RETURN_TYPE>(
        object obj, string propertyName, RETURN_TYPE defaultValue)
    {
        return PropertyUtil.TryGetDynamic(obj, propertyName, defaultValue);
    }

    public static void SetDynamicProperty(object obj, string propertyName, object value)
    {
        PropertyUtil.SetDynamic(obj, propertyName, value);
    }

    /// <summary>
    /// Extension method. The predicate, value and index are passed through unchanged, and index may
    /// be null.
    /// </summary>
    public static void InitializePrimitiveProperties<TSource>(this TSource obj,
        Predicate<PropertyInfo> predicate,
        object value,
        object[]? index)
    {
        PropertyUtil.InitializePrimitiveProperties(obj, predicate, value, index);
    }
}
