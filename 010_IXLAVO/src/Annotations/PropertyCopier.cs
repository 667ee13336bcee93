/*
 * Copies public instance properties from one type to another by pairing each readable source
 * property with a same-named, publicly settable target property whose type accepts the source
 * value. The static constructor runs once per closed TSource/TTarget pair. It fills the two
 * parallel property lists and compiles an expression-tree mapper. Any failure there is stored and
 * rethrown by every later Map or CopyProperties call. Map builds a new TTarget, while
 * CopyProperties writes the same pairs into an existing object by reflection.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;

namespace Annotations
{
    internal static class PropertyCopier<TSource, TTarget> 
    {
        private static readonly Func<TSource, TTarget> mapper;
        /// <summary>
        /// Parallel to targetProperties: entry i of each list is one matched pair. CreateMapper
        /// adds them in the same order as its bindings.
        /// </summary>
        private static readonly List<PropertyInfo> sourceProperties;
        private static readonly List<PropertyInfo> targetProperties;
        /// <summary>
        /// Set only when CreateMapper throws. Map and CopyProperties rethrow it, so the failure
        /// appears on each call rather than as a TypeInitializationException.
        /// </summary>
        private static readonly Exception initializationException;

        static PropertyCopier()
        {
            sourceProperties = new List<PropertyInfo>();

            targetProperties = new List<PropertyInfo>();

            try
            {
                mapper = CreateMapper();

                initializationException = null;
            }
            catch (Exception exception)
            {
                mapper = null;

                initializationException = exception;
            }
        }

        internal static TTarget Map(TSource obj)
        {
            if (initializationException != null)
            {
                throw initializationException;
            }

            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            return mapper(obj);
        }

        /// <summary>
        /// Walks the matched pairs by index and copies each value through reflection, so the given
        /// target is changed in place rather than a new object being created.
        /// </summary>
        [DisplayName("Copy_Internal")]
        internal static void CopyProperties(TSource source, TTarget target)
        {
            if (initializationException != null)
            {
                throw initializationException;
            }

            if (source == null)
            {
                throw new ArgumentNullException("a");
            }

            for (var i = 0; i < sourceProperties.Count; i++)
            {
                targetProperties[i].SetValue(target, sourceProperties[i].GetValue(source, null), null);
            }
        }

        private static Func<TSource, TTarget> CreateMapper()
        {
            var parameterExpression =
                Expression.Parameter(
                    typeof(TSource), "input");

            var memberBindingList =
                new List<MemberBinding>();

            foreach (var item in typeof(TSource).GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!item.CanRead)
                {
                    continue;
                }

                // Looks first among properties TTarget declares itself, then falls back to any
                // public property of that name, including inherited ones. A name clash that makes
                // the fallback lookup ambiguous throws, and that exception ends up in
                // initializationException.
                var propertyInfo =
                    typeof(TTarget).GetProperty(
                        item.Name,
                        BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) ?? typeof(TTarget).GetProperty(item.Name);

                if (propertyInfo == null)
                {
                    continue;
                }

                if (!propertyInfo.CanWrite)
                {
                    continue;
                }

                // GetSetMethod returns only a public setter; a property with a non-public setter
                // still passes CanWrite, so GetSetMethod returns null and the property is skipped.
                if (propertyInfo.GetSetMethod() == null || (propertyInfo.GetSetMethod().Attributes & MethodAttributes.Static) != 0)
                {
                    continue;
                }

                // Example: a source int Id against a target long Id is skipped, since long is not
                // assignable from int, while a string source into an object target is bound.
                if (!propertyInfo.PropertyType.IsAssignableFrom(item.PropertyType))
                {
                    continue;
                }

                memberBindingList.Add(
                    Expression.Bind(
                        propertyInfo,
                        Expression.Property(
                            parameterExpression,
                            item)));

                sourceProperties.Add(item);

                targetProperties.Add(propertyInfo);
            }

            // Expression.New needs a parameterless TTarget constructor. Without one this throws,
            // and the static constructor keeps the error.
            return Expression.Lambda<Func<TSource, TTarget>>(
                Expression.MemberInit(
                    Expression.New(typeof(TTarget)),
                    memberBindingList),
                parameterExpression).Compile();
        }
    }
}
