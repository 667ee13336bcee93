/*
 * Copies properties from one existing object onto another through PropertyCopier. Copy uses the
 * compile-time types, while CopyAnonymous takes both types from the objects at run time.
 */
using System.ComponentModel;
using Annotations;

namespace IXLAVO.Util
{
    public static class PropertyCopy
    {
        public static void Copy<TSource, TTarget>(TSource source, TTarget target) where TSource : class where TTarget : class
        {
            PropertyCopier<TSource, TTarget>.CopyProperties(source, target);
        }

        /// <summary>
        /// Copy between 2 classes that have different definitions, using property name matching
        /// </summary>
        public static void CopyAnonymous(object source, object target)
        {
            var sourceType = source.GetType();
            // Runtime types are used, so a target held through a base-class or object reference is
            // copied as its actual type; a null argument throws NullReferenceException.
            var targetType = target.GetType();

            var copierClass = typeof(PropertyCopier<,>).MakeGenericType(sourceType, targetType);

            // This is necessary to avoid type initialiser errors
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(copierClass.TypeHandle);

            var methods = copierClass.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);

            // Same lookup as PropertyCopy<TTarget>.CopyFromAnonymous: the static non-public
            // two-parameter void method tagged "CloneCopy", with First throwing if none exists.
            var cloneMethod = System.Linq.Enumerable.First(System.Linq.Enumerable.Where(System.Linq.Enumerable.Where(methods, a => a.ReturnType == typeof(void) && System.Linq.Enumerable.Count(a.GetParameters()) == 2),
                a => System.Linq.Enumerable.Any(System.Reflection.CustomAttributeExtensions.GetCustomAttributes<DisplayNameAttribute>(a), attr => attr.DisplayName == "CloneCopy")));

            // The target is filled in place; Invoke wraps any exception thrown by the copy method
            // in TargetInvocationException.
            cloneMethod.Invoke(null, new object[] { source, target });
        }
    }
}
