/*
 * Gathers, once, the types of the assembly that holds DomainAssemblyIdentifier which carry
 * ClassMappingAttribute, and shares them through one lazily created instance. The list is filled
 * in the constructor, so it is complete when GetInstance returns.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Mapping;

namespace App.Differencing
{
    public sealed class MappedTypeRegistry
    {
        private static MappedTypeRegistry instance;
        private List<Type> mappedTypes = new List<Type>();

        private MappedTypeRegistry()
        {
            LoadMappedTypes();
        }

        public static MappedTypeRegistry GetInstance()
        {
            if (instance == null)
            {
                instance = new MappedTypeRegistry();
            }

            return instance;
        }

        /// <summary>
        /// Returns the stored list itself, so caller changes are seen by every later caller.
        /// </summary>
        public List<Type> MappedTypes
        {
            get
            {
                return this.mappedTypes;
            }
        }

        Assembly GetDomainAssembly()
        {
            return typeof(IXLAVO.Integriti.DbObjects.DomainAssemblyIdentifier).Assembly;
        }

        private void LoadMappedTypes()
        {
            List<Type> allTypes = this.GetDomainAssembly().GetTypes().ToList<Type>();
            foreach (System.Type type in allTypes)
            {
                // Keeps a type with the attribute, own or inherited, unless a type from
                // GetDerivedTypes declares it directly; a mapped base with a mapped subclass is
                // dropped.
                if (!ReflectionHelper.GetDerivedTypes(type).Exists((Type derivedType) => derivedType.GetCustomAttributes(typeof(ClassMappingAttribute), false).Length > 0) && type.GetCustomAttributes(typeof(ClassMappingAttribute), true).Length > 0)
                {
                    this.MappedTypes.Add(type);
                }
            }
        }
    }
}
