/*
 * Compares one property of two database objects and turns the outcome into diff results. Either
 * constructor fixes the pair, and GetChildMappings reads the property from both by reflection and
 * returns at most one result.
 */
using System.Collections.Generic;
using System.Reflection;
using IXLAVO.ORM;

namespace App.Differencing
{
	public sealed class ReferenceRelation : PropertyMapping
	{
		private DBObject leftItem;
		private DBObject rightItem;

		public ReferenceRelation(DiffGroup group, PropertyInfo property, string name) : base(property, name, ExportLoader.MatchMode.ByAddress)
		{
			leftItem = group.LeftItem.DbObject;
			rightItem = group.RightItem.DbObject;
		}

		public ReferenceRelation(DBObject left, DBObject right, PropertyInfo property, string name) : base(property, name, ExportLoader.MatchMode.ByAddress)
		{
			leftItem = left;
			rightItem = right;
		}

		public override List<DiffResult> GetChildMappings()
		{
			List<DiffResult> list = new List<DiffResult>();
			dynamic value = propertyInfo.GetValue(leftItem);
			dynamic value2 = propertyInfo.GetValue(rightItem);
			// Both null gives an empty list, while exactly one null reports the other side's
			// ToString text as missing.
			if (value == null)
			{
				if (value2 == null)
				{
					return list;
				}
				list.Add(new MissingOnLeftDifference(displayName, value2.ToString()));
			}
			else if (value2 == null)
			{
				list.Add(new MissingOnRightDifference(displayName, value.ToString()));
			}
			else if (value != value2)
			{
				// The != above binds at runtime to the values' own types, so inequality may come
				// from an operator or from reference comparison.
				list.Add(new DataDifference(displayName, value.ToString(), value2.ToString()));
			}
			return list;
		}
	}
}
