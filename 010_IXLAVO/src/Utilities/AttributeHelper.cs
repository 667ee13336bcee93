namespace Utilities
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Common attribute helpers.
    /// </summary>
    public static class AttributeHelper
    {
        /// <summary>
        /// Gets the attribute of the given attribute type.
        /// </summary>
        /// <typeparam name="T">The type of attribute to look at.</typeparam>
        /// <param name="attributeProvider">This attribute provider instance.</param>
        /// <param name="inherit">If false, only look for specified attributes directly declared on this element,
        /// otherwise inherited attributes also.</param>
        /// <returns>The attribute, or null if not found.</returns>
        public static T GetAttribute<T>(this ICustomAttributeProvider attributeProvider, bool inherit)
            where T : Attribute
        {
            // When the attribute allows multiple instances, only the first element of the array is
            // returned.
            object[] atts = attributeProvider.GetCustomAttributes(typeof(T), inherit);

            return atts.Length == 0 ? null : (T)atts[0];
        }

        /// <summary>
        /// Gets the attribute of the given attribute type.
        /// </summary>
        /// <typeparam name="T">The type of attribute to look at.</typeparam>
        /// <param name="attributeCollection">Collection of attributes.</param>
        /// <returns>The attribute, or null if not found.</returns>
        public static T GetAttribute<T>(this AttributeCollection attributeCollection)
            where T : Attribute
        {
            // OfType also matches attributes derived from T.
            return attributeCollection.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Checks to see if an attribute of the specified type is defined for this member.
        /// </summary>
        /// <typeparam name="T">The type of attribute to look at.</typeparam>
        /// <param name="element">This member info instance.</param>
        /// <param name="inherit">If false, only look for specified attributes directly declared on this element,
        /// otherwise inherited attributes also.</param>
        /// <returns>True if attribute of type is found false otherwise</returns>
        public static bool HasAttribute<T>(this MemberInfo element, bool inherit)
            where T : Attribute
        {
            // T is constrained to Attribute; IsDefined throws for types that are not attributes.
            return Attribute.IsDefined(element, typeof(T), inherit);
        }

        /// <summary>
        /// Checks to see if an attribute of the specified type is defined for this member.
        /// </summary>
        /// <typeparam name="T">The type of attribute to look at.</typeparam>
        /// <param name="element">This member info instance.</param>
        /// <param name="inherit">If false, only look for specified attributes directly declared on this element,
        /// otherwise inherited attributes also.</param>
        /// <param name="checkInterfaces">If true, will check any interfaces that the provided type uses</param>
        /// <returns>True if attribute of type is found false otherwise</returns>
        public static bool HasAttribute<T>(this Type element, bool inherit, bool checkInterfaces)
        {
            // T has no Attribute constraint here, but GetCustomAttributes throws ArgumentException
            // unless T is an attribute type.
            bool found = element.GetCustomAttributes(typeof(T), inherit).Length != 0;

            if (found == false && checkInterfaces == true)
            {
                // GetInterfaces lists every interface the type implements, including those from
                // base types and other interfaces. The same inherit flag is applied to each one.
                foreach (Type ty in element.GetInterfaces())
                {
                    if (ty.GetCustomAttributes(typeof(T), inherit).Length != 0)
                    {
                        return true;
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Returns the user friendly name of a type if it was specified in a <see cref="EntityNameAttribute"/> or a
        /// <see cref="DisplayNameAttribute"/>. If neither attribute was specified the name of the type itself is used instead.
        /// </summary>
        /// <param name="type">The type to query.</param>
        /// <param name="plural">If true the plural version will be returned.</param>
        /// <returns>The name of the type.</returns>
        public static string GetDisplayName(this Type type, bool plural)
        {
            // EntityNameAttribute takes precedence over DisplayNameAttribute. Both are looked up
            // only on the type itself, not on base types.
            var att = type.GetAttribute<EntityNameAttribute>(false);
            if (att != null)
            {
                // Returns whatever the attribute holds for the requested form.
                return plural ? att.PluralName : att.DisplayName;
            }

            var displayName = type.GetAttribute<System.ComponentModel.DisplayNameAttribute>(false);
            if (displayName != null)
            {
                return displayName.DisplayName;
            }

            if (null == type)
            {
                return Translator.Translate(ErrorMessages.Resolve(7438));
            }

            // For generic types this includes the arity suffix, e.g. "List`1" for List<int>.
            return type.Name;
        }
    }
}
