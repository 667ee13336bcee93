/*
 * Translates a DevExpress client filter criteria tree into the ORM's FilterExpression tree by
 * implementing the criteria visitor. Property operands yield their name string and value operands
 * yield their raw value. Operator nodes build expressions from their children by calling
 * Accept(this), so group, unary and in operators recurse through the same visitor. Comparisons
 * with a property on the left consult EntityType through property descriptors to redirect
 * persisted properties, expand enum text and convert strings to the property's type. Node kinds
 * without a translation throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Filtering;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.XML;
using IXLAVO.Util;

namespace App.Grid
{
	public class CriteriaFilterVisitor : IClientCriteriaVisitor<object>
	{
		/// <summary>
		/// Entity type whose property descriptors decide how binary comparisons are rewritten; read
		/// by the BinaryOperator visit and by ConvertType.
		/// </summary>
		public Type EntityType
		{
			get;
			set;
		}

		public QParams Criteria
		{
			get;
			set;
		}

		object ICriteriaVisitor<object>.Visit(FunctionOperator theOperator)
		{
			// For every function except Custom the first operand is the property name; the
			// optional second operand is the text argument, and a non-string value becomes null
			// through the as cast.
			string propertyName = theOperator.Operands[0].Accept(this) as string;
			string stringValue = ((theOperator.Operands.Count > 1) ? (theOperator.Operands[1].Accept(this) as string) : null);
			FilterExpression expression = CreateFunctionExpression(theOperator, propertyName, stringValue);
			return expression;
		}

		private static FilterExpression CreateFunctionExpression(FunctionOperator theOperator, string propertyName, string stringValue)
		{
			switch (theOperator.OperatorType)
			{
				case FunctionOperatorType.IsNull:
				case FunctionOperatorType.IsNullOrEmpty:
					// Both null checks produce an OR of IsNull and equality with an empty string,
					// so IsNull also matches empty strings.
					return Filter.Or(new FilterExpression[]
					{
						new PropertyExpression(propertyName, OperatorType.IsNull, new object[0]),
						new PropertyExpression(propertyName, OperatorType.Equals, new object[] { "" })
					});
				case FunctionOperatorType.StartsWith:
					// Like patterns use * as the wildcard, e.g. StartsWith "ab" becomes "ab*" and
					// EndsWith "ab" becomes "*ab".
					return new PropertyExpression(propertyName, OperatorType.Like, new object[] { stringValue + "*" });
				case FunctionOperatorType.EndsWith:
					return new PropertyExpression(propertyName, OperatorType.Like, new object[] { "*" + stringValue });
				case FunctionOperatorType.Contains:
					return IXLAVO.ORM.Util.Filters.CreateTextFilter(propertyName, stringValue);
				case FunctionOperatorType.IsOutlookIntervalToday:
					// Compares only the date part against DateTime.Now read at translation time.
					return Filter.DatePart(OperatorType.Equals, propertyName, DatePartType.Date, new object[] { DateTime.Now });
				case FunctionOperatorType.IsOutlookIntervalYesterday:
					// Yesterday, tomorrow, last week, next week and prior this year pass a count
					// of 1 period; the later and earlier this week, month and year cases below
					// pass 0 with the same period types.
					return Filter.DynamicTime(OperatorType.PreviousTime, propertyName, TimePeriods.Days, new object[] { 1 });
				case FunctionOperatorType.IsOutlookIntervalTomorrow:
					return Filter.DynamicTime(OperatorType.SubsequentTime, propertyName, TimePeriods.Days, new object[] { 1 });
				case FunctionOperatorType.IsOutlookIntervalPriorThisYear:
					return Filter.DynamicTime(OperatorType.PreviousTime, propertyName, TimePeriods.Years, new object[] { 1 });
				case FunctionOperatorType.IsOutlookIntervalNextWeek:
					return Filter.DynamicTime(OperatorType.SubsequentTime, propertyName, TimePeriods.Weeks, new object[] { 1 });
				case FunctionOperatorType.IsOutlookIntervalLaterThisYear:
					return Filter.DynamicTime(OperatorType.SubsequentTime, propertyName, TimePeriods.Years, new object[] { 0 });
				case FunctionOperatorType.IsOutlookIntervalLaterThisWeek:
					return Filter.DynamicTime(OperatorType.SubsequentTime, propertyName, TimePeriods.Weeks, new object[] { 0 });
				case FunctionOperatorType.IsOutlookIntervalLaterThisMonth:
					return Filter.DynamicTime(OperatorType.SubsequentTime, propertyName, TimePeriods.Months, new object[] { 0 });
				case FunctionOperatorType.IsOutlookIntervalLastWeek:
					return Filter.DynamicTime(OperatorType.PreviousTime, propertyName, TimePeriods.Weeks, new object[] { 1 });
				case FunctionOperatorType.IsOutlookIntervalEarlierThisYear:
					return Filter.DynamicTime(OperatorType.PreviousTime, propertyName, TimePeriods.Years, new object[] { 0 });
				case FunctionOperatorType.IsOutlookIntervalEarlierThisWeek:
					return Filter.DynamicTime(OperatorType.PreviousTime, propertyName, TimePeriods.Weeks, new object[] { 0 });
				case FunctionOperatorType.IsOutlookIntervalEarlierThisMonth:
					return Filter.DynamicTime(OperatorType.PreviousTime, propertyName, TimePeriods.Months, new object[] { 0 });
				case FunctionOperatorType.IsOutlookIntervalBeyondThisYear:
					// Compares the year part as greater than the current year read at translation
					// time.
					return Filter.DatePart(OperatorType.Greater, propertyName, DatePartType.Year, new object[] { DateTime.Now.Year });
				case FunctionOperatorType.Custom:
				{
					string functionName = propertyName;
					string customPropertyName = stringValue;
					// For Custom the operands are shifted: function name, property name, then the
					// value, which a fresh visitor evaluates so a value operand comes back as its
					// raw value.
					string customValue = ((theOperator.Operands.Count > 2) ? (theOperator.Operands[2].Accept(new CriteriaFilterVisitor()) as string) : null);
					// Only the one function name from the string table is recognised, and it
					// becomes a Like on the named property; any other custom function throws.
					if (functionName == StringTable.GetString(713) && customPropertyName != null)
					{
						return new PropertyExpression(customPropertyName, OperatorType.Like, new object[] { customValue });
					}
					throw new NotSupportedException();
				}
				default:
					throw new NotSupportedException();
			}
		}

		object ICriteriaVisitor<object>.Visit(OperandValue theOperand)
		{
			object value = theOperand.Value;
			return value;
		}

		object ICriteriaVisitor<object>.Visit(DevExpress.Data.Filtering.GroupOperator theOperator)
		{
			// Each child is visited and cast to FilterExpression, so a child that yields a
			// non-null value of another type makes the cast throw.
			FilterExpression[] criteriaOperators = CriteriaOperators<FilterExpression>(theOperator.Operands);
			return theOperator.OperatorType switch
			{
				GroupOperatorType.And => new AggregateExpression(IXLAVO.ORM.Criteria.GroupOperator.And, criteriaOperators), 
				GroupOperatorType.Or => new AggregateExpression(IXLAVO.ORM.Criteria.GroupOperator.Or, criteriaOperators), 
				_ => throw new NotSupportedException(), 
			};
		}

		/// <summary>
		/// Visits each operand in order with this visitor and casts each result to T; the array
		/// length equals the operand count, so an empty collection gives an empty array.
		/// </summary>
		private T[] CriteriaOperators<T>(CriteriaOperatorCollection operands)
		{
			T[] result = new T[operands.Count];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = (T)operands[i].Accept(this);
			}
			return result;
		}

		object ICriteriaVisitor<object>.Visit(InOperator theOperator)
		{
			// The left operand gives the property name; the listed operands are visited as raw
			// values and become the AnyOf argument list.
			return new PropertyExpression(theOperator.LeftOperand.Accept(this) as string, OperatorType.AnyOf, CriteriaOperators<object>(theOperator.Operands));
		}

		object ICriteriaVisitor<object>.Visit(UnaryOperator theOperator)
		{
			if (theOperator.OperatorType == UnaryOperatorType.Not)
			{
				// Only Not is handled, and its operand must yield a FilterExpression.
				return Filter.Not((FilterExpression)theOperator.Operand.Accept(this));
			}
			throw new NotSupportedException();
		}

		object ICriteriaVisitor<object>.Visit(BinaryOperator theOperator)
		{
			// The operator is mapped first, so any other operator type throws before either
			// operand is visited.
			OperatorType op = theOperator.OperatorType switch
			{
				BinaryOperatorType.Equal => OperatorType.Equals, 
				BinaryOperatorType.Greater => OperatorType.Greater, 
				BinaryOperatorType.GreaterOrEqual => OperatorType.GreaterOrEqual, 
				BinaryOperatorType.Less => OperatorType.Less, 
				BinaryOperatorType.LessOrEqual => OperatorType.LessOrEqual, 
				BinaryOperatorType.NotEqual => OperatorType.DoesNotEqual, 
				_ => throw new NotSupportedException(), 
			};
			// Only property-on-left comparisons get type-aware handling; otherwise both sides are
			// visited and the right side is cast to string.
			if (theOperator.LeftOperand is OperandProperty prop)
			{
				string propertyName = prop.Accept(this) as string;
				object value = theOperator.RightOperand.Accept(this);
				PropertyDescriptor fieldDescriptor = ReflectionHelper.GetPropertyDescriptor(EntityType, propertyName);
				// Properties that EntityType does not describe pass through unchanged.
				if (fieldDescriptor == null)
				{
					return new PropertyExpression(propertyName, op, value);
				}
				// A PersistedPropertyAttribute with a non-empty name redirects the filter to that
				// persisted property.
				if (fieldDescriptor.Attributes.OfType<PersistedPropertyAttribute>().FirstOrDefault() is PersistedPropertyAttribute ppa && !string.IsNullOrEmpty(ppa.PropertyName))
				{
					// Type values are turned into their full name when the persisted property is
					// declared as string.
					if (ConvertType(ppa, value, out var newValue))
					{
						return new PropertyExpression(ppa.PropertyName, op, newValue);
					}
					return new PropertyExpression(ppa.PropertyName, OperatorType.StringContains, new object[0]);
				}
				if (fieldDescriptor.PropertyType.IsEnum)
				{
					// An enum value compares directly with the mapped operator.
					if (value is Enum)
					{
						return new PropertyExpression(propertyName, op, value);
					}
					// Enum text filters ignore the operator and always match any of the listed names.
					return CreateEnumExpression(propertyName, fieldDescriptor.PropertyType, value as string);
				}
				// DBObject references are filtered on a companion property named with an XMLValue
				// suffix, using the text value.
				if (typeof(DBObject).IsAssignableFrom(fieldDescriptor.PropertyType))
				{
					return CreateObjectFilter(propertyName, op, value as string);
				}
				// String input for a non-string property is converted to the property's type by
				// the XML serializer before comparison.
				if (value is string && !typeof(string).IsAssignableFrom(fieldDescriptor.PropertyType))
				{
					return new PropertyExpression(propertyName, op, DBObjectXMLSerializer.ConvertFromString(value as string, fieldDescriptor.PropertyType));
				}
				return new PropertyExpression(propertyName, op, value);
			}
			return new PropertyExpression(theOperator.LeftOperand.Accept(this) as string, op, theOperator.RightOperand.Accept(this) as string);
		}

		private bool ConvertType(PersistedPropertyAttribute ppa, object criteriaValue, out object newValue)
		{
			newValue = criteriaValue;
			// Succeeds only when the value is a Type and the persisted property is declared as
			// string; otherwise newValue keeps the original value and false is returned.
			if (!(criteriaValue is Type ct) || !(ReflectionHelper.GetPropertyDescriptor(EntityType, ppa.PropertyName).PropertyType == typeof(string)))
			{
				return false;
			}
			newValue = ct.FullName;
			return true;
		}

		object ICriteriaVisitor<object>.Visit(BetweenOperator theOperator)
		{
			throw new NotSupportedException();
		}

		public object Visit(JoinOperand theOperand)
		{
			throw new NotSupportedException();
		}

		public object Visit(OperandProperty theOperand)
		{
			// Property operands yield their name through ConvertPropertyName, which returns it
			// unchanged.
			return ConvertPropertyName(theOperand.PropertyName);
		}

		private string ConvertPropertyName(string sourcePropertyName)
		{
			string destinationName = sourcePropertyName;
			return destinationName;
		}

		public object Visit(AggregateOperand theOperand)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Strips * wildcards, splits on commas, trims each name and keeps those defined in the
		/// enum, e.g. "*Red, Blue,Pink" with Pink undefined yields Red and Blue in an AnyOf filter;
		/// returns null when no name matches.
		/// </summary>
		private FilterExpression CreateEnumExpression(string sourcePropertyName, Type enType, string textValue)
		{
			List<object> list = new List<object>();
			string[] array = (from s in textValue.Replace("*", "").Split(new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries)
				select s.Trim()).ToArray();
			foreach (string item in array)
			{
				if (Enum.IsDefined(enType, item))
				{
					list.Add(Enum.Parse(enType, item));
				}
			}
			if (list.Count == 0)
			{
				return null;
			}
			return Filter.AnyOf(sourcePropertyName, list);
		}

		private object CreateObjectFilter(string sourcePropertyName, OperatorType type, string textValue)
		{
			// Appends XMLValue to the property name, keeps the operator and passes the text as the
			// only argument.
			string destinationPropertyName = sourcePropertyName + "XMLValue";
			PropertyExpression result = new PropertyExpression(destinationPropertyName, type, new object[] { textValue });
			return result;
		}
	}
}
