/*
 * Reflection and TypeDescriptor utilities that resolve types by name, list base-to-derived chains
 * and subtypes, order and de-duplicate properties across a class hierarchy, and follow dotted
 * property paths such as "A.B.C" on types or live objects. Path reads on objects go through
 * TryGetProperty, which shares a process-wide concurrent cache of descriptors keyed by runtime
 * type name and property name. Repeated reads of the same path on the same type therefore skip
 * TypeDescriptor. The other methods keep no state.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
#nullable enable
namespace IXLAVO.Util
{
    public static class ReflectionHelper
    {
        /// <summary>
        /// Keys look like "Namespace.Type-&gt;Prop", with one entry per type and name pair.
        /// Instances that implement ICustomTypeDescriptor are never stored, and entries are never
        /// removed.
        /// </summary>
        static ConcurrentDictionary<string, PropertyDescriptor> cache = new ConcurrentDictionary<string, PropertyDescriptor>();
        /// <summary>
        /// Walks BaseType up to the root and then reverses the list, so it runs from object down to
        /// the given type; for string the result is [Object, String]. An interface has no BaseType,
        /// so the list holds only itself.
        /// </summary>
        public static List<System.Type> GetInheritanceChain(Type type)
        {
            var list = new List<System.Type>();
            while (type != null)
            {
                list.Add(type);
                type = type.BaseType;
            }
            list.Reverse();
            return list;
        }
        /// <summary>
        /// Type.GetType is tried first. It handles assembly-qualified names and types visible to it
        /// without an assembly name. After that, each loaded assembly is probed with the bare name,
        /// and the first match in load order wins. Blank input or no match gives null.
        /// </summary>
        public static System.Type? GetType(string typeName)
        {
            if (string.IsNullOrWhiteSpace(typeName))
            {
                return null;
            }
            var type = System.Type.GetType(typeName);
            if (type != null)
            {
                return type;
            }
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName);
                if (type != null)
                    return type;
            }
            return type;
        } //GetType
        public static List<Type> GetDerivedTypes(Type parentType)
        {
            // Only the parent's own assembly is searched, and abstract types are skipped, which
            // also excludes interfaces.
            return GetDerivedTypes(parentType, parentType.Assembly.GetTypes().Where(t => !t.IsAbstract));
        }
        /// <summary> Returns derived types in the asssembly. </summary>
        public static List<Type> GetDerivedTypes(Type parentType, IEnumerable<Type> typesToSearch)
        {
            // IsAssignableFrom makes this catch implementers of an interface as well as
            // subclasses. The parent type itself is the only one left out.
            return typesToSearch.Where(t => parentType != t && parentType.IsAssignableFrom(t)).ToList();
        }
        /// <summary> 
        /// Returns a list of unique PropertyDescriptors in order of heirarchy where parent most properties will appear first. 
        /// Will return properties defined by that type as well as inherited properties. 
        /// If a PropertyDifinition exists in a child type it will override the parent type and override the "IsHidden" flag.
        /// </summary>
        public static List<PropertyDescriptor> GetPropertiesInOrder(Type type, Predicate<PropertyDescriptor> predicate, bool reverseTypeHeirarchy = true, bool includeHiddenProperties = false)
        {
            var heirarchy = new List<Type>();
            var t = type;
            while (t != null)
            {
                // With reverseTypeHeirarchy each type is inserted at the front, so the root comes
                // first; otherwise the given type leads and the root comes last.
                heirarchy.Insert(reverseTypeHeirarchy ? 0 : heirarchy.Count, t);
                t = t.BaseType;
            }
            var propertyDescriptors = new List<PropertyDescriptor>();
            var uniqueProps = new HashSet<string>();
            foreach (var currentType in heirarchy)
            {
                // Filtering on ComponentType keeps only the properties declared by currentType, so
                // each property is met once, at its declaring level.
                foreach (var prop in TypeDescriptor.GetProperties(currentType).OfType<PropertyDescriptor>().Where(pd => (currentType).Equals(pd.ComponentType)))
                {
                    if ((predicate(prop)))
                    {
                        // The non-short-circuit | still records the name when
                        // includeHiddenProperties forces the add, so in that mode every duplicate
                        // is kept. Otherwise, in root-first order, Base.X followed by Derived.X
                        // removes the Base entry and appends Derived.X at the end. In
                        // derived-first order the later base entry is dropped.
                        if (uniqueProps.Add(prop.Name) | includeHiddenProperties) // the prop was unique 
                        {
                            propertyDescriptors.Add(prop);
                        }
                        else if (reverseTypeHeirarchy) // it is hidden, remove it and add this one instead
                        {
                            propertyDescriptors.RemoveAll(pd => pd.Name == prop.Name);
                            propertyDescriptors.Add(prop);
                        }
                    }
                }
            }
            return propertyDescriptors;
        }
        /// <summary> 
        /// Returns a list of unique PropertyInfo-s so that "new" or hidden properties are excluded.
        /// </summary>
        public static List<PropertyInfo> GetNonHiddenPropertyInfos(this Type type, BindingFlags bindingFlags)
        {
            // Type.GetProperties can return several properties with one name when a derived class
            // hides a base property with new; this dictionary keeps one per name.
            var sortedProperties = new Dictionary<string, PropertyInfo>();
            var allProperties = type.GetProperties(bindingFlags);
            foreach (var prop in allProperties)
            {
                PropertyInfo existingProp;
                if (sortedProperties.TryGetValue(prop.Name, out existingProp))
                {
                    // If we already have a property with this name, only overwrite it
                    // if the new property is more derived than the existing one.
                    if (existingProp.DeclaringType.IsSubclassOf(prop.DeclaringType))
                    {
                        continue;
                    }
                }
                sortedProperties[prop.Name] = prop;
            }
            return sortedProperties.Values.ToList();
        }
        public static Dictionary<string, PropertyDescriptor> GetPropertyDescriptorMap(Type type, Predicate<PropertyDescriptor> predicate)
        {
            var propertyMap = new Dictionary<string, PropertyDescriptor>();
            foreach (var prop in TypeDescriptor.GetProperties(type).OfType<PropertyDescriptor>().Where(pd => predicate(pd)))
            {
                // If names repeat, the last descriptor with that name is the one kept.
                propertyMap[prop.Name] = prop;
            }
            return propertyMap;
        }
        /// <summary>
        /// Each segment is resolved against the declared PropertyType of the previous one, so no
        /// instance is needed. Properties that exist only on a runtime subtype are not found. It
        /// returns null as soon as a segment is missing.
        /// </summary>
        public static PropertyDescriptor? GetPropertyDescriptor(Type type, string property)
        {
            var props = property.Split('.');
            PropertyDescriptor? current = null;
            foreach (var prop in props)
            {
                current = TypeDescriptor.GetProperties(type)[prop];
                if (current == null) return null;
                type = current.PropertyType;
            }
            return current;
        }
        /// <summary>
        /// Unlike GetPropertyDescriptor, each segment is looked up on the actual value reached so
        /// far, so properties of a runtime subtype are visible.
        /// </summary>
        public static bool IsValidProperty(object? val, string property)
        {
            if (val == null || string.IsNullOrEmpty(property))
            {
                return false;
            }
            var props = property.Split('.');
            foreach (var prop in props)
            {
                var pd = TypeDescriptor.GetProperties(val)[prop];
                if (pd == null)
                    return false;
                val = pd.GetValue(val!);
            }
            return true;
        }
        /// <summary>
        /// Returns true with a descriptor when the component has a property with that name. A null
        /// component or an unknown name gives false.
        /// </summary>
        private static bool TryGetProperty(object? component, string name, out PropertyDescriptor? descriptor)
        {
            descriptor = null;
            if (component == null)
            {
                return false;
            }
            var key = $"{component.GetType().FullName}->{name}";
            // Instances that describe themselves may expose different properties per instance, so
            // their descriptors are not shared through the per-type cache.
            var perInstance = component is ICustomTypeDescriptor;
            if (!perInstance && cache.TryGetValue(key, out var cached))
            {
                descriptor = cached;
                return true;
            }
            var pro = TypeDescriptor.GetProperties(component)[name];
            if (pro == null)
                return false;
            {
                // If another thread wins the TryAdd, its entry stays in the cache, and this call
                // still returns its own descriptor.
                var added = !perInstance && cache.TryAdd(key, pro);
                descriptor = pro;
                return true;
            }
        }
        /// <summary>
        /// Walks the path through the cached descriptors and reads each value in turn.
        /// </summary>
        public static bool TryGetPropertyValue(object? val, string property, out object? result)
        {
            result = null;
            if (val == null || string.IsNullOrEmpty(property))
            {
                return false;
            }
            var props = property.Split('.');
            foreach (var prop in props)
            {
                if (!TryGetProperty(val, prop, out PropertyDescriptor? pd))
                    return false;
                val = pd!.GetValue(val!);
                // A null final value succeeds with a null result. A null in the middle of the path
                // makes the next TryGetProperty fail, so "A.B" with A null returns false.
                if (val == null)
                {
                    if (pd.PropertyType.IsValueType)
                    {
                        if (Nullable.GetUnderlyingType(pd.PropertyType) == null)
                        {
                            return false;
                        }
                    }
                }
            }
            result = val;
            return true;
        }
        public static string GetShortAssemblyQualifiedTypeName(Type type)
        {
            // Drops version, culture and public key token, e.g. "IXLAVO.Util.SerialSettings,
            // IXLAVO.Util".
            return $"{type.FullName}, {type.Assembly.GetName().Name}";
        }
    } // class
} // namespace 
