using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.Concurrent;
using System.Reflection;

#nullable enable

namespace Utilities
{
    /// <summary>
    /// A static container of helper methods for the type System.Type
    /// </summary>
    public static class TypeHelper
    {
        /// <summary>
        /// A cache for the end-point properties of types that have been obtained from System.PropertyDescriptor. Required
        /// because of the memory/speed overhead of accessing these properties.
        /// </summary>
        private static ConcurrentDictionary<string, PropertyDescriptor> propertyCache = new ConcurrentDictionary<string, PropertyDescriptor>();

        /// <summary>
        /// Create a list of types that go down the hierarchy of the specified type. The list starts with the type
        /// on the lowest-most level, and ends with the specified type.
        /// </summary>
        /// <param name="type">The reference type.</param>
        /// <returns>A list of types.</returns>
        public static List<Type> GetTypeHierarchy(Type type)
        {
            // Walks BaseType until it is null, so a class always ends at System.Object and an
            // interface yields only itself. For class B : A the walk gives [B, A, object].
            List<Type> types = new List<Type>();

            for (Type? current = type;
                 null != current;
                 current = current.BaseType)
            {
                types.Add(current);
            }

            // Puts the least derived type first and the given type last, e.g. [object, A, B].
            types.Reverse();

            return types;
        }

        /// <summary>
        /// Get the type object corresponding the given type name. The string name is the result of calling ToString 
        /// upon a type object. The names should be fully qualified with namespace.
        /// </summary>
        /// <param name="typeName">The name of the type.</param>
        /// <returns>The type connected to the given name.</returns>
        public static Type? FindType(string typeName)
        {
            // Check nulls.
            if (string.IsNullOrWhiteSpace(typeName))
                return null;

            // Without an assembly name, Type.GetType only searches the calling assembly and
            // mscorlib, so other assemblies need the scan below.
            Type? type = Type.GetType(typeName);

            if (type != null)
                return type;

            // Search all assemblies.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName);

                if (type != null)
                    return type;
            }

            // Null here when no loaded assembly defines the name. Assemblies not yet loaded into
            // the AppDomain are never searched.
            return type;
        }

        /// <summary>
        /// Get every non-abstract type in the assembly of the given type that derives from the given type.
        /// </summary>
        /// <param name="baseType">The type to check.</param>
        /// <returns>A list of all the types that derive from the given type.</returns>
        public static List<Type> GetConcreteSubtypes(Type baseType)
        {
            // Only types defined in the base type's own assembly are considered. Interfaces count
            // as abstract, so they are excluded too.
            var types = baseType.Assembly.GetTypes();
            return GetConcreteSubtypes(baseType, types.Where(type => type.IsAbstract == false));
        }

        /// <summary>
        /// This overload does no abstract filtering of its own; the caller's candidates decide
        /// that.
        /// </summary>
        public static List<Type> GetConcreteSubtypes(Type baseType, IEnumerable<Type> candidates)
        {
            // IsAssignableFrom also matches interface implementations. The inequality keeps the
            // base type itself out of the result.
            return candidates.Where(type => baseType.IsAssignableFrom(type)
                                            && baseType != type).ToList();
        }

        /// <summary>
        /// Gets a list of property information containing the properties on the class with the given type and the classes from which it declares inheritance, from the most derived
        /// to the least (lowest-most). Property shadowing is allowed, meaning that any property with the same name appearing more than once (have the same name) will be 
        /// represented by the one on the most derived class. 
        /// </summary>
        /// <param name="type">The reference to a type to be analyzed.</param>
        /// <param name="predicate">A predicate to be used for determining if the child-most definition of a property should be used over the base definition.</param>
        /// <param name="derivedFirst">[Optional] Flag indicating whether the order of the types should start from the lowest or highest level.</param>
        /// <param name="allowShadowing">[Optional] Flag indicating whether properties can be shadowed.</param>
        /// <returns>The list of property information from lowest to highest type.</returns>
        public static List<PropertyDescriptor> GetFilteredProperties(Type type, Predicate<PropertyDescriptor> predicate, bool derivedFirst = true, bool allowShadowing = false)
        {
            // Setup.
            var types = new List<Type>();

            // With derivedFirst each base is appended, giving the given type first. Otherwise each
            // base is inserted at the front, giving object first.
            for (var current = type; current != null; current = current.BaseType)
                types.Insert(derivedFirst ? types.Count : 0, current);

            var properties = new List<PropertyDescriptor>();
            var names = new HashSet<string>();

            // Go down all properties starting at the most specialized class.
            foreach (var typeInHierarchy in types)
            {
                // Only descriptors whose ComponentType is exactly this level are taken, so each
                // level adds just the properties reported for it.
                foreach (var property in TypeDescriptor.GetProperties(typeInHierarchy).OfType<PropertyDescriptor>().Where(p => typeInHierarchy.Equals(p.ComponentType)))
                {
                    // Apply the predicate to the given property.
                    if (predicate(property))
                    {
                        // Property overshadowing. 
                        if (names.Add(property.Name) || allowShadowing)
                        {
                            properties.Add(property);
                        }
                        else if (!derivedFirst)
                        {
                            // Without derivedFirst, the last-seen entry of a name replaces the
                            // earlier one and moves to the end. With it, the first-seen entry
                            // stays.
                            properties.RemoveAll(existing => existing.Name == property.Name);
                            properties.Add(property);
                        }
                    }
                }
            }

            return properties;
        }

        #region Get Properties

        /// <summary>
        /// GetProperties can return several properties with one name when a derived class hides a
        /// member with 'new'. Only the one declared on the most derived class is kept.
        /// </summary>
        public static List<PropertyInfo> GetUniqueProperties(this Type type, BindingFlags flags)
        {
            var properties = new Dictionary<string, PropertyInfo>();

            foreach (var property in type.GetProperties(flags))
            {
                // Check if we already stored a copy of this property.
                if (properties.TryGetValue(property.Name, out PropertyInfo? stored) == true)
                {
                    // Check if the property definition is superclassed by the stored copy's class.
                    if (stored.DeclaringType!.IsSubclassOf(property.DeclaringType!) == true)
                        continue; // Stored definition better, so skip this one.
                }

                properties[property.Name] = property;
            }

            // Return this list.
            return properties.Values.ToList();
        }

        /// <summary>
        /// A later descriptor with the same name overwrites an earlier one in the dictionary.
        /// </summary>
        public static Dictionary<string, PropertyDescriptor> GetPropertyDictionary(Type type, Predicate<PropertyDescriptor> predicate)
        {
            var properties = new Dictionary<string, PropertyDescriptor>();

            foreach (var property in TypeDescriptor.GetProperties(type).OfType<PropertyDescriptor>().Where(p => predicate(p)))
            {
                properties[property.Name] = property;
            }

            return properties;
        }

        /// <summary>
        /// Get the property using the string name. This supports calling the name of the property with a '.' to indicate
        /// the control path to the end point property. 
        /// </summary>
        /// <param name="type">The reference type.</param>
        /// <param name="path">The string name of the property. If the name is given as paths then the end-point property is taken as the returned object.</param>
        public static PropertyDescriptor GetPropertyByPath(Type type, string path)
        {
            // Segments are matched on declared property types, not runtime values. Any missing
            // segment, including an empty one from "A..B", returns null.
            var names = path.Split('.');
            PropertyDescriptor? property = null;

            for (int i = 0; i < names.Length; ++i)
            {
                property = TypeDescriptor.GetProperties(type)[names[i]];

                if (property == null)
                    return null!;

                // The next segment is looked up on the declared type, so properties that exist
                // only on a runtime subclass are not found.
                type = property.PropertyType;
            }

            return property!;
        }

        /// <summary>
        /// Check whether the chain of property names can be followed on the given object. For example, for the object "A" with property "B",
        /// and property "B" has property "C", the call with "B.C" checks that each of these properties exists.
        /// </summary>
        /// <param name="obj">The parent.</param>
        /// <param name="path">The chain of property names delimintated by a dot '.'.</param>
        /// <returns>True if every property in the chain exists.</returns>
        public static bool PathExists(object? obj, string path)
        {
            // Check nulls.
            if (obj == null || string.IsNullOrEmpty(path) == true)
                return false;

            var names = path.Split('.');

            for (int i = 0; i < names.Length; ++i)
            {
                // A null intermediate value ends the walk with false. A null value on the last
                // segment still counts as existing, because the loop ends before it is checked.
                if (obj == null)
                    return false;

                // Reads from the instance, so custom type descriptors and runtime subclasses
                // apply. Each getter along the path is invoked, and its exceptions propagate.
                var property = TypeDescriptor.GetProperties(obj)[names[i]];

                if (property == null)
                    return false;

                obj = property.GetValue(obj);
            }

            return true;
        }

        /// <summary>
        /// Attempt to get a property descriptor without throwing exceptions and memoizing the property descriptor results.
        /// </summary>
        /// <param name="obj">The object from which to obtain the property.</param>
        /// <param name="name">The string name of the property.</param>
        /// <param name="property">If this method returns true, this will contain the property descriptor, and null otherwise.</param>
        /// <returns>True if the property descriptor was found.</returns>
        private static bool TryGetCachedProperty(object? obj, string name, out PropertyDescriptor? property)
        {
            property = null;

            if (obj == null)
                return false;

            // Get type and string from parent and check the cache first.
            var key = $"{obj.GetType().FullName}.{name}";

            if (propertyCache.TryGetValue(key, out PropertyDescriptor? cached) == true)
            {
                property = cached;
                return true;
            }

            // Get a new property descriptor.
            cached = TypeDescriptor.GetProperties(obj)[name];

            // Misses are not cached, so an unknown name queries TypeDescriptor on every call.
            if (cached == null)
                return false;

            // Save this result to the cache.
            bool added = propertyCache.TryAdd(key, cached);

            // Return the result.
            property = cached;
            return true;
        }

        /// <summary>
        /// Attempt to the get the value of the property of the given object with the given property name that will be
        /// tested for existence.
        /// </summary>
        /// <param name="obj">The object that will be tested.</param>
        /// <param name="path">The property name that determines the end-point property.</param>
        /// <param name="value">If the method returns true, this will contain the final value.</param>
        /// <returns>True if successful.</returns>
        public static bool TryGetPathValue(object? obj, string path, out object value)
        {
            value = null!;

            // Check nulls.
            if (obj == null || string.IsNullOrEmpty(path) == true)
                return false;

            var names = path.Split('.');

            for (int i = 0; i < names.Length; ++i)
            {
                if (TryGetCachedProperty(obj, names[i], out PropertyDescriptor? property) == false)
                    return false;

                obj = property!.GetValue(obj);

                // A null on the last segment returns true with a null value. A null partway fails
                // at the next segment, because the cached lookup rejects a null object.
                if (obj == null)
                {
                    // If the property's type is a value type, then value types cannot be null, EXCEPT when property is a
                    // nullable type.
                    if (property!.PropertyType.IsValueType)
                    {
                        if (Nullable.GetUnderlyingType(property.PropertyType) == null)
                        {
                            // Finish early since we cannot go further.
                            return false;
                        }
                    }
                }
            }

            value = obj!;
            return true;
        }

        #endregion

        public static string GetTypeDisplayName(Type type)
        {
            // Full name plus the short assembly name, with no version, culture or key, e.g.
            // "System.String, mscorlib".
            return $"{type.FullName}, {type.Assembly.GetName().Name}";
        }
    }
}
