/*
 * Copies public property values between objects of possibly different types, pairing properties by
 * name and assignable type. PropertyMapCache does the pairing once per source/target type pair in
 * its static constructor. It stores the matched properties in two parallel lists and compiles a
 * lambda that creates and fills a new target. ObjectCopier copies into an existing target through
 * the lists, while Mapper creates a new target through the lambda. The untyped entry points close
 * the generic cache over runtime types and reach CopyInternal by reflection.
 */
namespace Utilities;

using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

public static class ObjectCopier
{
    public static void CopyProperties<T, U>(T source, U target)
    where T : class
    where U : class
    {
        PropertyMapCache<T, U>.CopyInternal(source, target);
    }

    /// <summary>
    /// Uses the runtime types of both arguments, so a derived instance is copied with its own
    /// properties rather than those of a declared base type; a null argument fails at GetType.
    /// </summary>
    public static void CopyPropertiesUntyped(object source, object target)
    {
        var sourceType = source.GetType();
        var targetType = target.GetType();

        var cacheType = typeof(PropertyMapCache<,>).MakeGenericType(sourceType, targetType);

        // Forces the static constructor of the closed cache type to run, so the property lists are
        // built before CopyInternal is looked up.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(cacheType.TypeHandle);

        var methods = cacheType.GetMethods(BindingFlags.Static | BindingFlags.NonPublic);

        // Picks CopyInternal by its DisplayName marker among the non-public static methods; First
        // throws InvalidOperationException if no method carries it.
        var copyMethod = (from method in methods
                  where method.ReturnType == typeof(void) && method.GetParameters().Count() == 2
                  where (from attribute in method.GetCustomAttributes<DisplayNameAttribute>()
                         where attribute.DisplayName == "Copy_Internal"
                         select attribute
                        ).Any()

                  select method
                  )
                  .First();

        copyMethod.Invoke(null, new object[] { source, target });
    }
}

public static class Mapper<TTarget>
where TTarget : class, new()

{
    public static TTarget Map<TSource>(TSource source)
    where TSource : class
    {
        return PropertyMapCache<TSource, TTarget>.Map(source);
    }

    /// <summary>
    /// Like Map, but the source type comes from the runtime object, and the target is built with
    /// new TTarget() and filled through CopyInternal rather than the compiled lambda.
    /// </summary>
    public static object MapObject(object source)
    {

        var targetType = typeof(TTarget);
        var sourceType = source.GetType();

        var cacheType = typeof(PropertyMapCache<,>).MakeGenericType(sourceType, targetType);

        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(cacheType.TypeHandle);

        var methods = cacheType.GetMethods(BindingFlags.Static | BindingFlags.NonPublic);

        var copyMethod = (from method in methods
                   where method.ReturnType == typeof(void) && method.GetParameters().Count() == 2
                   where (from attribute in method.GetCustomAttributes<DisplayNameAttribute>()
                          where attribute.DisplayName == "Copy_Internal"
                          select attribute
                         ).Any()

                   select method
                  ).First();

        var target = new TTarget();
        copyMethod.Invoke(null, new object[] { source, target });
        return target;
    }
}

internal static class PropertyMapCache<TSource, TTarget>
{
    /// <summary>
    /// Compiled constructor-plus-bindings delegate; null when TTarget has no parameterless
    /// constructor or when building failed.
    /// </summary>
    private static readonly Func<TSource, TTarget> _chain;
    /// <summary>
    /// Parallel to targetProperties: entry i of each list forms one matched pair, in source
    /// declaration order.
    /// </summary>
    private static readonly System.Collections.Generic.List<PropertyInfo> sourceProperties;
    private static readonly System.Collections.Generic.List<PropertyInfo> targetProperties;
    /// <summary>
    /// Holds any exception thrown while building, so each later Map or CopyInternal call rethrows
    /// that same exception instead of the type failing to initialize.
    /// </summary>
    private static readonly Exception initializationError;

    static PropertyMapCache()
    {
        // Both lists must exist before BuildMapper runs because BuildMapper appends to them.
        sourceProperties = new System.Collections.Generic.List<PropertyInfo>();
        targetProperties = new System.Collections.Generic.List<PropertyInfo>();

        try
        {
            _chain = BuildMapper();
            initializationError = null;
        }
        catch (Exception ex)
        {
            _chain = null;
            initializationError = ex;
        }
    }

    internal static TTarget Map(TSource source)
    {
        if (initializationError != null) { throw initializationError; }
        if (source == null) { throw new ArgumentNullException(nameof(source)); }
        return _chain(source);
    }

    [DisplayName("Copy_Internal")]
    internal static void CopyInternal(TSource source, TTarget target)
    {
        if (initializationError != null) { throw initializationError; }
        if (source == null) { throw new ArgumentNullException(nameof(source)); }

        // Works even for targets without a parameterless constructor, since BuildMapper fills the
        // lists before that check.
        for (int i = 0; i < sourceProperties.Count; i++)
        {
            targetProperties[i].SetValue(target, sourceProperties[i].GetValue(source, null), null);
        }
    }

    private static Func<TSource, TTarget> BuildMapper()
    {
        ParameterExpression input = Expression.Parameter(typeof(TSource), nameof(input));
        var bindings = new System.Collections.Generic.List<MemberBinding>();

        foreach (var sourceProperty in typeof(TSource).GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (!sourceProperty.CanRead) { continue; }

            // Prefers a property declared on TTarget itself and falls back to inherited ones, so a
            // redeclared name resolves to the most derived property.
            var targetProperty = typeof(TTarget).GetProperty(sourceProperty.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) ?? typeof(TTarget).GetProperty(sourceProperty.Name);

            if (targetProperty == null) { continue; }
            if (!targetProperty.CanWrite) { continue; }
            if (targetProperty.GetSetMethod() == null) { continue; }
            if ((targetProperty.GetSetMethod().Attributes & MethodAttributes.Static) != 0) { continue; }
            // Skips pairs whose types don't fit. For example, an int source onto a long target is
            // skipped, because IsAssignableFrom accepts reference or boxing compatibility but not
            // numeric widening.
            if (!targetProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType)) { continue; }

            // Convert makes the bound expression match the target property type exactly, e.g.
            // boxing an int source into an object-typed target property.
            bindings.Add(Expression.Bind(targetProperty, Expression.Convert(Expression.Property(input, sourceProperty), targetProperty.PropertyType)));

            sourceProperties.Add(sourceProperty);
            targetProperties.Add(targetProperty);
        }
        // Without a parameterless constructor no lambda is built, but the lists filled above stay
        // usable by CopyInternal.
        if (typeof(TTarget).GetConstructor(Type.EmptyTypes) == null) { return null; }
        return Expression.Lambda<Func<TSource, TTarget>>(
            Expression.MemberInit(Expression.New(typeof(TTarget)), bindings), input).Compile();
    }
}
