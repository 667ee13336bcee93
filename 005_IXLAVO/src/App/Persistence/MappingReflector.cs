/*
 * Uses reflection to pick, from an ORM type and its base types, the properties and table types
 * that take part in mapping. Each method walks the inheritance chain from the given type upward,
 * then reverses the list so base types come first. It then gathers members declared on each type
 * alone. As a result, base-class entries always precede derived-class entries in the returned
 * lists.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Util;
using IXLAVO.ORM.Mapping;

namespace App.Persistence
{
	internal static class MappingReflector
	{
		
		public static List<PropertyInfo> GetMappedProperties(Type ormType)
		{
			var propertyInfos = new List<PropertyInfo>();

			//////////////////////////////////////////////////////////////////////////
			//collect the diferent types in the hierarchy
			var types = new List<Type>();
			// The given type is always included. The walk stops at object or at the first base
			// type carrying ClassMappingAttribute, and that base type itself is left out.
			var ot = ormType;
			do
			{
				types.Add(ot);
				ot = ot.BaseType;
			} while (!ot.Equals(typeof(object)) && !AttributeHelper.HasCustomAttribute<ClassMappingAttribute>(ot, false, false));
			// Reversing puts the topmost collected type first, so inherited properties are listed
			// before the derived type's own.
			types.Reverse();

			//////////////////////////////////////////////////////////////////////////
			//go throu the collected types and collect the properties with ormmapping
			foreach (Type type in types)
			{
				var fis = type.GetNonHiddenPropertyInfos(
					  BindingFlags.Instance |
					  BindingFlags.Public |
					  BindingFlags.DeclaredOnly);

				foreach (var fi in fis)
				{
					var atts = Attribute.GetCustomAttributes(fi, typeof(ORMAttribute), true);
					// A property is kept if it has any ORMAttribute, unless one of its attributes
					// is exactly PrimaryKeyAttribute. A subclass of PrimaryKeyAttribute does not
					// exclude it.
					if (atts.Length != 0 && !Array.Exists(atts, cur => cur.GetType().Equals(typeof(PrimaryKeyAttribute))))
						propertyInfos.Add(fi);
				}
			}

			
			return propertyInfos;
		}

		/// <summary>
		/// Unlike GetMappedProperties, this walks all the way to object, includes non-public
		/// properties and leaves the choice to the caller's predicate.
		/// </summary>
		public static List<PropertyInfo> GetFilteredProperties(Type ormType, Predicate<PropertyInfo> predicate)
		{
			//////////////////////////////////////////////////////////////////////////
			//collect the diferent types in the hierarchy
			var types = new List<Type>();
			var ot = ormType;
			while (!ot.Equals(typeof(object)))
			{
				types.Add(ot);
				ot = ot.BaseType;
			}

			types.Reverse();

			//////////////////////////////////////////////////////////////////////////
			//go throu the collected types and collect the properties 
			var propertyInfos = new List<PropertyInfo>();
			foreach (Type type in types)
			{
				// Sorting by metadata token gives a fixed order within each type.
				foreach (var pi in type.GetNonHiddenPropertyInfos(
						BindingFlags.Instance |
						BindingFlags.Public |
						BindingFlags.NonPublic |
						BindingFlags.DeclaredOnly).
						OrderBy(cur => cur.MetadataToken)
					)
				{
					if (predicate(pi))
						propertyInfos.Add(pi);
				}
			}

			return propertyInfos;
		}


		public static List<Type> GetTableTypes(Type ormType)
		{
			var persistBys = new List<Type>();

			// Only types carrying TableAttribute are kept. After the reverse, the topmost table
			// type comes first.
			for (Type persistByType = ormType; !persistByType.Equals(typeof(object)); persistByType = persistByType.BaseType)
			{
				if (AttributeHelper.HasCustomAttribute<TableAttribute>(persistByType, false, false))
					persistBys.Add(persistByType);
			}

			persistBys.Reverse();
			return persistBys;
		}

	}
}
