// Stand-in for the DevExpress library (DevExpress.Data.Filtering, .XtraEditors.TableLayout): the shorthand
// criteria NOT and IS NULL, typed BinaryOperator constructors, a view info's disposal and a tile span.
using System;

namespace DevExpress.Data.Filtering
{
    /// <summary>NOT over a criterion.</summary>
    public class NotOperator : UnaryOperator
    {
        public NotOperator() { OperatorType = UnaryOperatorType.Not; }
        public NotOperator(CriteriaOperator operand) : base(UnaryOperatorType.Not, operand) { }
    }

    /// <summary>IS NULL over a property or criterion.</summary>
    public class NullOperator : UnaryOperator
    {
        public NullOperator() { OperatorType = UnaryOperatorType.IsNull; }
        public NullOperator(CriteriaOperator operand) : base(UnaryOperatorType.IsNull, operand) { }
        public NullOperator(string propertyName) : base(UnaryOperatorType.IsNull, propertyName) { }
    }

    public partial class BinaryOperator
    {
        public BinaryOperator(string propertyName, int value, BinaryOperatorType type) : this(propertyName, (object)value, type) { }
        public BinaryOperator(string propertyName, long value, BinaryOperatorType type) : this(propertyName, (object)value, type) { }
        public BinaryOperator(string propertyName, bool value, BinaryOperatorType type) : this(propertyName, (object)value, type) { }
        public BinaryOperator(string propertyName, double value, BinaryOperatorType type) : this(propertyName, (object)value, type) { }
        public BinaryOperator(string propertyName, DateTime value, BinaryOperatorType type) : this(propertyName, (object)value, type) { }
        public BinaryOperator(string propertyName, string value, BinaryOperatorType type) : this(propertyName, (object)value, type) { }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public partial class BaseStyleControlViewInfo : IDisposable
    {
        /// <summary>A view info holds only layout values, so there is nothing to release.</summary>
        public virtual void Dispose() { }
    }
}

namespace DevExpress.XtraEditors.TableLayout
{
    /// <summary>A cell of a table layout that spans several rows or columns.</summary>
    public class TableSpan
    {
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
        public int RowSpan { get; set; } = 1;
        public int ColumnSpan { get; set; } = 1;
    }
}
