/*
 * Creates a new TTarget and fills it from a source object through PropertyCopier. CopyFrom uses
 * both types as known at compile time, while CopyFromAnonymous takes the source type at run time.
 */
using System.ComponentModel;
using Annotations;

namespace IXLAVO.Util
{
    public static class PropertyCopy<TTarget>
       where TTarget : class, new()
    {
        public static TTarget CopyFrom<TSource>(TSource source)
            where TSource : class
        {
            return PropertyCopier<TSource, TTarget>.Map(source);
        }

        /// <summary>
        /// Copy between 2 classes that have different definitions, using property name matching
        /// </summary>
        public static object CopyFromAnonymous(object source)
        {
            var targetType = typeof(TTarget);
            // A null source throws NullReferenceException here.
            var sourceType = source.GetType();

            // Closing PropertyCopier over the runtime source type lets an anonymous type, which
            // cannot be named as a generic argument, be copied.
            var copierClass = typeof(PropertyCopier<,>).MakeGenericType(sourceType, targetType);

            // This is necessary to avoid type initialiser errors
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(copierClass.TypeHandle);
            var methods = copierClass.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            // Picks the static non-public void method with two parameters marked DisplayName
            // "CloneCopy"; First throws InvalidOperationException if none exists.
            var cloneMethod = System.Linq.Enumerable.First(System.Linq.Enumerable.Where(System.Linq.Enumerable.Where(methods, a => a.ReturnType == typeof(void) && System.Linq.Enumerable.Count(a.GetParameters()) == 2),
                a => System.Linq.Enumerable.Any(System.Reflection.CustomAttributeExtensions.GetCustomAttributes<DisplayNameAttribute>(a), attr => attr.DisplayName == "CloneCopy")));

            // The target comes from the parameterless constructor that the new() constraint
            // requires, and it is returned typed as object.
            var target = new TTarget();
            cloneMethod.Invoke(null, new object[] { source, target });
            return target;
        }
    }
}
