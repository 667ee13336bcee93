// Stand-in for the DevExpress library (DevExpress.Data, .Filtering, .Mask): data enums, selection events
// and the filter criteria tree (with a visitor and an evaluator over objects' properties).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() : this(CollectionChangeAction.Refresh, -1) { }
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public CollectionChangeAction Action { get; }
        public int ControllerRow { get; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class RowDeletedEventArgs : EventArgs
    {
        public RowDeletedEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
    }
    /// <summary>Names a data source and its fields for display (field lists of reports).</summary>
    public interface IDisplayNameProvider
    {
        string GetDataSourceDisplayName();
        string GetFieldDisplayName(string[] fieldAccessors);
    }
    public delegate void RowDeletedEventHandler(object sender, RowDeletedEventArgs e);
    public delegate void RowDeletingEventHandler(object sender, RowDeletingEventArgs e);
    public class RowDeletingEventArgs : CancelEventArgs
    {
        public RowDeletingEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
    }

    /// <summary>A column of a data controller: a property of the rows.</summary>
    public class DataColumnInfo
    {
        public DataColumnInfo(PropertyDescriptor descriptor) : this(descriptor, false) { }
        public DataColumnInfo(PropertyDescriptor descriptor, bool unbound) { PropertyDescriptor = descriptor; Unbound = unbound; }
        public PropertyDescriptor PropertyDescriptor { get; }
        public bool Unbound { get; }
        public string Name => PropertyDescriptor?.Name;
        public string Caption => PropertyDescriptor?.DisplayName;
        public Type Type => PropertyDescriptor?.PropertyType;
        public int Index { get; internal set; }
        public bool Browsable => PropertyDescriptor?.IsBrowsable ?? true;
        public bool ReadOnly => PropertyDescriptor?.IsReadOnly ?? true;
    }
}

namespace DevExpress.Data.Filtering
{
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Like, BitwiseAnd, BitwiseOr, BitwiseXor, Divide, Modulo, Multiply, Plus, Minus }
    public enum GroupOperatorType { And, Or }
    public enum UnaryOperatorType { BitwiseNot, Plus, Minus, Not, IsNull }
    public enum Aggregate { Exists, Count, Max, Min, Avg, Sum, Single }
    public enum FunctionOperatorType
    {
        None, Custom, CustomNonDeterministic, Iif, IsNull, IsNullOrEmpty, Trim, Len, Substring, Upper, Lower, Concat, Ascii, Char, ToStr, Replace, Reverse, Insert, CharIndex, Remove,
        Abs, Sqrt, Cos, Sin, Atn, Exp, Log, Rnd, Tan, Power, Sign, Round, Ceiling, Floor, Max, Min, Acos, Asin, Atn2, BigMul, Cosh, Log10, Sinh, Tanh, PadLeft, PadRight, StartsWith, EndsWith, Contains,
        ToInt, ToLong, ToFloat, ToDouble, ToDecimal, LocalDateTimeThisYear, LocalDateTimeThisMonth, LocalDateTimeLastWeek, LocalDateTimeThisWeek, LocalDateTimeYesterday, LocalDateTimeToday, LocalDateTimeNow,
        LocalDateTimeTomorrow, LocalDateTimeDayAfterTomorrow, LocalDateTimeNextWeek, LocalDateTimeTwoWeeksAway, LocalDateTimeNextMonth, LocalDateTimeNextYear,
        IsOutlookIntervalBeyondThisYear, IsOutlookIntervalLaterThisYear, IsOutlookIntervalLaterThisMonth, IsOutlookIntervalNextWeek, IsOutlookIntervalLaterThisWeek, IsOutlookIntervalTomorrow,
        IsOutlookIntervalToday, IsOutlookIntervalYesterday, IsOutlookIntervalEarlierThisWeek, IsOutlookIntervalLastWeek, IsOutlookIntervalEarlierThisMonth, IsOutlookIntervalEarlierThisYear, IsOutlookIntervalPriorThisYear,
        GetDate, GetMilliSecond, GetSecond, GetMinute, GetHour, GetDay, GetMonth, GetYear, GetDayOfWeek, GetDayOfYear, GetTimeOfDay, Now, UtcNow, Today
    }

    public interface ICriteriaVisitor<T>
    {
        T Visit(BetweenOperator theOperator);
        T Visit(BinaryOperator theOperator);
        T Visit(UnaryOperator theOperator);
        T Visit(InOperator theOperator);
        T Visit(GroupOperator theOperator);
        T Visit(OperandValue theOperand);
        T Visit(FunctionOperator theOperator);
    }
    public interface IClientCriteriaVisitor<T> : ICriteriaVisitor<T>
    {
        T Visit(OperandProperty theOperand);
        T Visit(AggregateOperand theOperand);
        T Visit(JoinOperand theOperand);
    }

    public class CriteriaOperatorCollection : List<CriteriaOperator>
    {
        public CriteriaOperatorCollection() { }
        public CriteriaOperatorCollection(IEnumerable<CriteriaOperator> items) : base(items) { }
    }

    /// <summary>A node of a filter expression.</summary>
    public abstract class CriteriaOperator
    {
        public abstract T Accept<T>(ICriteriaVisitor<T> visitor);
        public static CriteriaOperator And(params CriteriaOperator[] operands) => GroupOperator.And(operands);
        public static CriteriaOperator Or(params CriteriaOperator[] operands) => GroupOperator.Or(operands);
        public static string ToString(CriteriaOperator op) => ReferenceEquals(op, null) ? "" : op.ToString();
        public static implicit operator CriteriaOperator(bool value) => new OperandValue(value);
        public static implicit operator CriteriaOperator(string value) => new OperandValue(value);
        public static implicit operator CriteriaOperator(int value) => new OperandValue(value);
        public static implicit operator CriteriaOperator(long value) => new OperandValue(value);
        public static implicit operator CriteriaOperator(decimal value) => new OperandValue(value);
        public static implicit operator CriteriaOperator(double value) => new OperandValue(value);
        public static implicit operator CriteriaOperator(DateTime value) => new OperandValue(value);
        public static implicit operator CriteriaOperator(Guid value) => new OperandValue(value);
        public static CriteriaOperator Clone(CriteriaOperator op) => op;
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue() { }
        public OperandValue(object value) { Value = value; }
        public object Value { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
        public override string ToString() => Value is string s ? "'" + s.Replace("'", "''") + "'" : Value == null ? "null" : Convert.ToString(Value, CultureInfo.InvariantCulture);
    }
    public class ConstantValue : OperandValue { public ConstantValue(object value) : base(value) { } }

    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty() { }
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor is IClientCriteriaVisitor<T> v ? v.Visit(this) : throw new NotSupportedException();
        public override string ToString() => "[" + PropertyName + "]";
        public override bool Equals(object obj) => obj is OperandProperty p && p.GetType() == GetType() && p.PropertyName == PropertyName;
        public override int GetHashCode() => (PropertyName ?? "").GetHashCode();
    }

    public class AggregateOperand : CriteriaOperator
    {
        public OperandProperty CollectionProperty { get; set; }
        public Aggregate AggregateType { get; set; }
        public CriteriaOperator Condition { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor is IClientCriteriaVisitor<T> v ? v.Visit(this) : throw new NotSupportedException();
    }
    public class JoinOperand : CriteriaOperator
    {
        public CriteriaOperator Condition { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor is IClientCriteriaVisitor<T> v ? v.Visit(this) : throw new NotSupportedException();
    }

    /// <summary>True when the collection property has an element that meets the condition.</summary>
    public class ContainsOperator : AggregateOperand
    {
        public ContainsOperator() { AggregateType = Aggregate.Exists; }
        public ContainsOperator(string collectionProperty, CriteriaOperator condition) : this(new OperandProperty(collectionProperty), condition) { }
        public ContainsOperator(OperandProperty collectionProperty, CriteriaOperator condition) : this() { CollectionProperty = collectionProperty; Condition = condition; }
    }

    public partial class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator() { }
        public BinaryOperator(CriteriaOperator left, CriteriaOperator right, BinaryOperatorType type) { LeftOperand = left; RightOperand = right; OperatorType = type; }
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type) : this(new OperandProperty(propertyName), new OperandValue(value), type) { }
        public BinaryOperator(string propertyName, object value) : this(propertyName, value, BinaryOperatorType.Equal) { }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
        static readonly Dictionary<BinaryOperatorType, string> signs = new Dictionary<BinaryOperatorType, string>
        { [BinaryOperatorType.Equal] = "=", [BinaryOperatorType.NotEqual] = "<>", [BinaryOperatorType.Greater] = ">", [BinaryOperatorType.Less] = "<", [BinaryOperatorType.LessOrEqual] = "<=", [BinaryOperatorType.GreaterOrEqual] = ">=", [BinaryOperatorType.Like] = "Like" };
        public override string ToString() => $"{LeftOperand} {(signs.TryGetValue(OperatorType, out var s) ? s : OperatorType.ToString())} {RightOperand}";
    }

    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator() { }
        public UnaryOperator(UnaryOperatorType type, CriteriaOperator operand) { OperatorType = type; Operand = operand; }
        public UnaryOperator(UnaryOperatorType type, string propertyName) : this(type, new OperandProperty(propertyName)) { }
        public UnaryOperatorType OperatorType { get; set; }
        public CriteriaOperator Operand { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
        public override string ToString() => OperatorType == UnaryOperatorType.IsNull ? $"{Operand} Is Null" : $"{OperatorType} ({Operand})";
    }

    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator() { }
        public GroupOperator(params CriteriaOperator[] operands) : this(GroupOperatorType.And, operands) { }
        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands) : this(type, (IEnumerable<CriteriaOperator>)operands) { }
        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands) { OperatorType = type; Operands.AddRange((operands ?? Enumerable.Empty<CriteriaOperator>()).Where(o => !ReferenceEquals(o, null))); }
        public GroupOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();
        public CriteriaOperatorCollection Operators => Operands;
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
        /// <summary>Joins the non-null operands; one operand is returned as is, none gives null.</summary>
        public static CriteriaOperator Combine(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            var list = (operands ?? Enumerable.Empty<CriteriaOperator>()).Where(o => !ReferenceEquals(o, null)).ToList();
            return list.Count == 0 ? null : list.Count == 1 ? list[0] : new GroupOperator(type, list);
        }
        public static CriteriaOperator Combine(GroupOperatorType type, params CriteriaOperator[] operands) => Combine(type, (IEnumerable<CriteriaOperator>)operands);
        public static CriteriaOperator And(params CriteriaOperator[] operands) => Combine(GroupOperatorType.And, operands);
        public static CriteriaOperator Or(params CriteriaOperator[] operands) => Combine(GroupOperatorType.Or, operands);
        public static CriteriaOperator And(IEnumerable<CriteriaOperator> operands) => Combine(GroupOperatorType.And, operands);
        public static CriteriaOperator Or(IEnumerable<CriteriaOperator> operands) => Combine(GroupOperatorType.Or, operands);
        public override string ToString() => "(" + string.Join(OperatorType == GroupOperatorType.And ? " And " : " Or ", Operands) + ")";
    }

    public class InOperator : CriteriaOperator
    {
        public InOperator() { }
        public InOperator(CriteriaOperator left, IEnumerable<CriteriaOperator> operands) { LeftOperand = left; Operands.AddRange(operands); }
        public InOperator(string propertyName, IEnumerable values) : this(new OperandProperty(propertyName), values.Cast<object>().Select(v => (CriteriaOperator)new OperandValue(v))) { }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
        public override string ToString() => $"{LeftOperand} In ({string.Join(", ", Operands)})";
    }

    public class BetweenOperator : CriteriaOperator
    {
        public BetweenOperator() { }
        public BetweenOperator(CriteriaOperator test, CriteriaOperator begin, CriteriaOperator end) { TestExpression = test; BeginExpression = begin; EndExpression = end; }
        public BetweenOperator(string propertyName, object begin, object end) : this(new OperandProperty(propertyName), new OperandValue(begin), new OperandValue(end)) { }
        public CriteriaOperator TestExpression { get; set; }
        public CriteriaOperator BeginExpression { get; set; }
        public CriteriaOperator EndExpression { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
    }

    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator() { }
        public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands) : this(type, (IEnumerable<CriteriaOperator>)operands) { }
        public FunctionOperator(FunctionOperatorType type, IEnumerable<CriteriaOperator> operands) { OperatorType = type; Operands.AddRange(operands); }
        public FunctionOperator(string customFunctionName, params CriteriaOperator[] operands) : this(FunctionOperatorType.Custom, new[] { (CriteriaOperator)new OperandValue(customFunctionName) }.Concat(operands)) { }
        public FunctionOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
        public override string ToString() => $"{OperatorType}({string.Join(", ", Operands)})";
    }
}

namespace DevExpress.Data.Filtering.Helpers
{
    /// <summary>Evaluates a criteria tree against objects, reading properties through their descriptors.</summary>
    public class ExpressionEvaluator : IClientCriteriaVisitor<object>
    {
        readonly PropertyDescriptorCollection properties;
        readonly CriteriaOperator criteria;
        object current;
        public ExpressionEvaluator(PropertyDescriptorCollection properties, CriteriaOperator criteria) { this.properties = properties; this.criteria = criteria; }
        public ExpressionEvaluator(PropertyDescriptorCollection properties, CriteriaOperator criteria, bool caseSensitive) : this(properties, criteria) { }
        public object Evaluate(object row) { current = row; return ReferenceEquals(criteria, null) ? null : criteria.Accept(this); }
        public bool Fit(object row) => ReferenceEquals(criteria, null) || Evaluate(row) is bool b && b;

        static int Compare(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a is IComparable ca)
            {
                try { return ca.CompareTo(a.GetType() == b.GetType() ? b : Convert.ChangeType(b, a.GetType(), CultureInfo.InvariantCulture)); }
                catch (Exception) { }
            }
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }
        public object Visit(BinaryOperator op)
        {
            var l = op.LeftOperand?.Accept(this); var r = op.RightOperand?.Accept(this);
            switch (op.OperatorType)
            {
                case BinaryOperatorType.Equal: return Compare(l, r) == 0;
                case BinaryOperatorType.NotEqual: return Compare(l, r) != 0;
                case BinaryOperatorType.Greater: return Compare(l, r) > 0;
                case BinaryOperatorType.Less: return Compare(l, r) < 0;
                case BinaryOperatorType.GreaterOrEqual: return Compare(l, r) >= 0;
                case BinaryOperatorType.LessOrEqual: return Compare(l, r) <= 0;
                case BinaryOperatorType.Like:
                    var pattern = "^" + System.Text.RegularExpressions.Regex.Escape(Convert.ToString(r)).Replace("%", ".*").Replace("_", ".") + "$";
                    return System.Text.RegularExpressions.Regex.IsMatch(Convert.ToString(l), pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                default: throw new NotSupportedException(op.OperatorType.ToString());
            }
        }
        public object Visit(UnaryOperator op)
        {
            var v = op.Operand?.Accept(this);
            switch (op.OperatorType)
            {
                case UnaryOperatorType.Not: return !(v is bool b && b);
                case UnaryOperatorType.IsNull: return v == null || v is DBNull;
                case UnaryOperatorType.Minus: return -Convert.ToDecimal(v);
                default: return v;
            }
        }
        public object Visit(InOperator op) { var l = op.LeftOperand?.Accept(this); return op.Operands.Any(o => Compare(l, o.Accept(this)) == 0); }
        public object Visit(GroupOperator op) => op.OperatorType == GroupOperatorType.And ? op.Operands.All(o => o.Accept(this) is bool b && b) : op.Operands.Any(o => o.Accept(this) is bool b && b);
        public object Visit(BetweenOperator op) { var v = op.TestExpression.Accept(this); return Compare(v, op.BeginExpression.Accept(this)) >= 0 && Compare(v, op.EndExpression.Accept(this)) <= 0; }
        public object Visit(OperandValue op) => op.Value;
        public object Visit(OperandProperty op)
        {
            if (current == null) return null;
            var pd = properties?.Find(op.PropertyName, true) ?? TypeDescriptor.GetProperties(current).Find(op.PropertyName, true);
            return pd?.GetValue(current);
        }
        public object Visit(FunctionOperator op)
        {
            var args = op.Operands.Select(o => o.Accept(this)).ToList();
            string S(int i) => i < args.Count ? Convert.ToString(args[i]) ?? "" : "";
            switch (op.OperatorType)
            {
                case FunctionOperatorType.IsNull: return args.Count == 1 ? args[0] == null || args[0] is DBNull : args[0] ?? args[1];
                case FunctionOperatorType.IsNullOrEmpty: return string.IsNullOrEmpty(S(0));
                case FunctionOperatorType.Contains: return S(0).IndexOf(S(1), StringComparison.CurrentCultureIgnoreCase) >= 0;
                case FunctionOperatorType.StartsWith: return S(0).StartsWith(S(1), StringComparison.CurrentCultureIgnoreCase);
                case FunctionOperatorType.EndsWith: return S(0).EndsWith(S(1), StringComparison.CurrentCultureIgnoreCase);
                case FunctionOperatorType.Upper: return S(0).ToUpper();
                case FunctionOperatorType.Lower: return S(0).ToLower();
                case FunctionOperatorType.Len: return S(0).Length;
                case FunctionOperatorType.Trim: return S(0).Trim();
                case FunctionOperatorType.Concat: return string.Concat(args);
                case FunctionOperatorType.Iif: return args[0] is bool b && b ? args[1] : args[2];
                case FunctionOperatorType.IsOutlookIntervalToday: return args[0] is DateTime d && d.Date == DateTime.Today;
                case FunctionOperatorType.IsOutlookIntervalYesterday: return args[0] is DateTime d1 && d1.Date == DateTime.Today.AddDays(-1);
                case FunctionOperatorType.IsOutlookIntervalTomorrow: return args[0] is DateTime d2 && d2.Date == DateTime.Today.AddDays(1);
                default: throw new NotSupportedException(op.OperatorType.ToString());
            }
        }
        /// <summary>Exists / Count over a collection property, the condition evaluated on each element.</summary>
        public object Visit(AggregateOperand op)
        {
            var items = (op.CollectionProperty?.Accept(this) as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>();
            var condition = new ExpressionEvaluator(null, op.Condition);
            var matching = items.Count(condition.Fit);
            switch (op.AggregateType)
            {
                case Aggregate.Exists: return matching > 0;
                case Aggregate.Count: return matching;
                default: throw new NotSupportedException(op.AggregateType.ToString());
            }
        }
        public object Visit(JoinOperand op) => throw new NotSupportedException();
    }
}

namespace DevExpress.Data.Mask
{
    /// <summary>Kinds of mask, named by MaskSettings.Set("MaskManagerType", typeof(...)).</summary>
    public abstract class MaskManager { }
    public class NumericMaskManager : MaskManager { }
    public class RegExpMaskManager : MaskManager { }
    public class SimpleMaskManager : MaskManager { }
    public class DateTimeMaskManager : MaskManager { }
}
