/*
 * Rejects invalid mapping metadata by throwing MappingException when a type has more than one
 * class mapping attribute, when a type has other than exactly one primary key property, or when a
 * property has more than one property mapping attribute. Each check only looks at the length of an
 * array the caller has already gathered. Messages for the attribute checks list the names of the
 * types derived from the relevant attribute base, joined by GetDerivedTypeNames.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;

namespace App.Persistence
{
    internal static class MappingValidator
    {
        /// <summary>
        /// Zero or one attribute passes, so a type with no class mapping attribute is accepted
        /// here.
        /// </summary>
        internal static void ValidateClassMappingAttributes(Type type, ClassMappingAttribute[] classMappings)
        {
            if (classMappings.Length > 1)
            {
                string strErrorMessage = String.Format("Type '{0}' has Multiple Class Mapping Attributes. Each class can have only 1 of the following mapping attributes: {1}", type, GetDerivedTypeNames(typeof(ClassMappingAttribute)));
                throw new MappingException(strErrorMessage);
            }
        }

        /// <summary>
        /// Only a length of exactly one passes: two keys hit the first branch and none hit the
        /// second.
        /// </summary>
        internal static void ValidatePrimaryKey(Type type, PropertyInfo[] keys)
        {
            if (keys.Length > 1)
            {
                var errorMessage = String.Format("Multiple properties have a {0} defined in the type {1}. Only a single primary key per entity type is supported.", nameof(PrimaryKeyAttribute), type.Name);
                throw new MappingException(errorMessage);
            }
            else if (keys.Length == 0)
            {
                var errorMessage = String.Format("No {0} defined for the type '{1}'", nameof(PrimaryKeyAttribute), type.Name);
                throw new MappingException(errorMessage);
            }
        }

        internal static void ValidatePropertyMappingAttributes(PropertyInfo property, PropertyMappingAttribute[] propertyAttributes)
        {
            if (propertyAttributes.Length > 1)
            {
                // ReflectedType names the type the PropertyInfo was obtained through, which can be
                // a derived type rather than the declaring one.
                string strErrorMessage = String.Format("Property '{0}' of Type '{1}' has Multiple Property Mapping Attributes. Each property can have only 1 of the following mapping attributes: {2}", property.Name, property.ReflectedType, GetDerivedTypeNames(typeof(PropertyMappingAttribute)));
                throw new MappingException(strErrorMessage);
            }
        }

        /// <summary>
        /// Lists the names of all the derived types
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static String GetDerivedTypeNames(Type type)
        {
            StringBuilder strMsg = new StringBuilder();
            foreach (Type attrType in ReflectionHelper.GetDerivedTypes(type))
            {
                // The separator goes only before later names, so types A and B give "A, B", and no
                // derived types give an empty string.
                if (strMsg.Length > 0)
                {
                    strMsg.Append(", ");
                }
                strMsg.Append(attrType.Name);
            }

            return strMsg.ToString();
        }
    }
}
