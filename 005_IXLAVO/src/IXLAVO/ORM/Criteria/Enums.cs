/*
 * Enumerations used to build query criteria: comparison operators, time units, group logic, date
 * parts and aggregate functions. The first four enums carry a TypeConverter attribute and
 * IRDescription texts on their members, so component-model lookups such as
 * TypeDescriptor.GetConverter resolve them through EnumDescriptionTypeConverter. AggregateFunction
 * has neither.
 */
using System.ComponentModel;

using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.ORM.Criteria
{

	/// <summary>
	/// Members are numbered from 0 in declaration order, so inserting one anywhere but the end
	/// shifts every later value. For example, StartsWith is 23 and All is 25.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum OperatorType
	{
		[IRDescription("Equals")]
		Equals,
		[IRDescription("Does Not Equal")]
		DoesNotEqual,
		[IRDescription("Greater")]
		Greater,
		[IRDescription("Greater Or Equal")]
		GreaterOrEqual,
		[IRDescription("Less")]
		Less,
		[IRDescription("Less Or Equal")]
		LessOrEqual,
		[IRDescription("Between")]
		Between,
		[IRDescription("Not Between")]
		NotBetween,
		[IRDescription("Like")]
		Like,
		[IRDescription("Not Like")]
		NotLike,
		[IRDescription("Equal Ignore Case")]
		EqualIgnoreCase,
		[IRDescription("Is Null")]
		IsNull,
		[IRDescription("Is Not Null")]
		IsNotNull,
		[IRDescription("Any Of")]
		AnyOf,
		[IRDescription("None Of")]
		NoneOf,
		[IRDescription("Collection Contains ")]
		CollectionContains,
		[IRDescription("Collection Does Not Contain")]
		CollectionDoesNotContain,
		[IRDescription("Recent Time")]
		RecentTime,
		[IRDescription("Previous Time")]
		PreviousTime,
		[IRDescription("Subsequent Time")]
		SubsequentTime,
		[IRDescription("Today")]
		Today,
		[IRDescription("Text Contains")]
		StringContains,
		[IRDescription("Text Does Not Contain")]
		StringDoesNotContain,
		/// <summary>
		/// Text starting with the argument; the client's filter editor offers these for strings.
		/// </summary>
		[IRDescription("Starts With")]
		StartsWith,
		[IRDescription("Does Not Start With")]
		NotStartsWith,
		/// <summary>
		/// Every item of a collection matches the sub-filter given as the argument (CollectionContains
		/// with a sub-filter is the "any item" form).
		/// </summary>
		[IRDescription("All")]
		All,
		/// <summary>
		/// Alias with the same underlying value, 0, as Equals, so the two cannot be told apart at
		/// run time. It has no IRDescription of its own.
		/// </summary>
		Equal = Equals
	}

	/// <summary>
	/// Units run from smallest to largest, with Seconds as 0.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum TimePeriods
	{
		[IRDescription("Seconds")]
		Seconds,
		[IRDescription("Minutes")]
		Minutes,
		[IRDescription("Hours")]
		Hours,
		[IRDescription("Days")]
		Days,
		[IRDescription("Weeks")]
		Weeks,
		[IRDescription("Months")]
		Months,
		[IRDescription("Years")]
		Years,
	}

	/// <summary>
	/// NotAnd and NotOr are values 2 and 3, after the plain And (0) and Or (1).
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum GroupOperator
	{
		[IRDescription("And")]
		And,
		[IRDescription("Or")]
		Or,
		[IRDescription("NOT (and)")]
		NotAnd,
		[IRDescription("NOT (or)")]
		NotOr
	}

	/// <summary>
	/// All is value 0 and is labelled as the default. Week comes last, after Second, with value 11.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum DatePartType
	{
		[IRDescription("All (Default)")]
		All,
		[IRDescription("Date Only")]
		Date,
		[IRDescription("Time Only")]
		Time,
		[IRDescription("Year")]
		Year,
		[IRDescription("Quarter")]
		Quarter,
		[IRDescription("Month")]
		Month,
		[IRDescription("Day")]
		Day,
		[IRDescription("Day of Week")]
		WeekDay,
		[IRDescription("Hour")]
		Hour,
		[IRDescription("Minute")]
		Minute,
		[IRDescription("Second")]
		Second,
		[IRDescription("Week")]
		Week,
	}

	/// <summary>
	/// None is value 0, so default(AggregateFunction) is None.
	/// </summary>
	public enum AggregateFunction
	{
		None,
		Count,
		Sum,
		Avg,
		Min,
		Max,
		Distinct
	}
}
