/*
 * Resolves property names from lambda expressions and reads or writes properties by name at run
 * time. Both name overloads share one private walker that accepts a direct member access, or one
 * wrapped in a Convert node as produced when a value-type property is boxed to Object. The by-name
 * getters and setters look the property up and go through PropertyAccessorFactory. GetDynamic and
 * SetDynamic throw MissingMethodException for an unknown name, while TryGetDynamic returns the
 * supplied default instead.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using IXLAVO.Util.FastAccessors;
using Newtonsoft.Json.Linq;

namespace IXLAVO.Util
{
    public static class PropertyUtil
    {
        public static string GetName(Expression<Func<Object>> propertyExpression)
        {
            return GetName(propertyExpression.Body);
        }

        public static string GetName<TObject>(Expression<Func<TObject, Object>> propertyExpression)
        {
            return GetName(propertyExpression.Body);
        }

        /// <summary>
        /// Example: for () =&gt; person.Age with an int Age, the body is Convert(person.Age), so
        /// the operand is unwrapped and "Age" returned. A field, method call or other node ends in
        /// the ArgumentException.
        /// </summary>
        private static string GetName(Expression expression)
        {
            var memberExpression = expression as MemberExpression;

            if (memberExpression == null)
            {
                var unaryExpression = expression as UnaryExpression;
                if (unaryExpression != null)
                {
                    if (unaryExpression.NodeType == ExpressionType.Convert)
                    {
                        memberExpression = unaryExpression.Operand as MemberExpression;
                    }
                }
            }

            if (memberExpression != null)
            {
                if (memberExpression.Member.MemberType == MemberTypes.Property)
                {
                    return memberExpression.Member.Name;
                }
            }

            throw new ArgumentException("No property reference for expression.", "propertyExpression");
        }


        public static RETURN_TYPE GetDynamic<RETURN_TYPE>(object obj, string propertyName)
        {
            return (RETURN_TYPE)PropertyAccessorFactory.Instance.Create(GetValidPropertyInfo(obj.GetType(), propertyName)).GetValue(obj);
        }

        public static RETURN_TYPE TryGetDynamic<RETURN_TYPE>(object obj, string propertyName, RETURN_TYPE defaultValue)
        {
            // A null object or a name with no public property both yield defaultValue; only the
            // final cast can still throw.
            if (obj == null) return defaultValue;

            var pi = obj.GetType().GetProperty(propertyName);
            if (null == pi) return defaultValue;

            return (RETURN_TYPE)PropertyAccessorFactory.Instance.Create(pi).GetValue(obj);
        }


        public static void SetDynamic(object obj, string propertyName, object value)
        {
            PropertyAccessorFactory.Instance.Create(GetValidPropertyInfo(obj.GetType(), propertyName)).SetValue(obj, value);
        }
       
        private static PropertyInfo GetValidPropertyInfo(Type typ, string propertyName)
        {
            var pi = typ.GetProperty(propertyName);
            if (null == pi) throw new MissingMethodException(typ.Name, propertyName);
            return pi;
        }

        /// <summary>
        /// Writes the same value to every writable public property the predicate accepts; the
        /// predicate is tested before CanWrite. index is passed to SetValue for each property.
        /// </summary>
        public static void InitializePrimitiveProperties<TSource>(this TSource obj, Predicate<PropertyInfo> predicate, object value, object[] index)
        {
            if (obj == null)
                return;

            foreach (var property in obj.GetType().GetProperties().Where(a => predicate(a) && a.CanWrite))
                property.SetValue(obj, value, index);
        }

    }
}
