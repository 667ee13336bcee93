/*
 * Compares one property against another rather than against a constant, keeping both sides as
 * names and, when built from Column objects, keeping the columns too.
 */
using IXLAVO.ORM.Query;

namespace IXLAVO.ORM.Criteria
{
    public class PropertyComparisonExpression : FilterExpression
    {
        /// <summary>
        /// The Column constructors chain to the string constructor with the column's ToString and
        /// then store the Column, so both the name and the column are set; a null column throws
        /// before either is stored.
        /// </summary>
        public PropertyComparisonExpression(OperatorType opType, Column lhs, string rhs)
            : this(opType, lhs.ToString(), rhs)
        {
            LHSColumn = lhs;
        }

        public PropertyComparisonExpression(OperatorType opType, string lhs, Column rhs)
            : this(opType, lhs, rhs.ToString())
        {
            RHSColumn = rhs;
        }

        public PropertyComparisonExpression(OperatorType opType, Column lhs, Column rhs)
            : this(opType, lhs.ToString(), rhs.ToString())
        {
            LHSColumn = lhs;
            RHSColumn = rhs;
        }

        public PropertyComparisonExpression(OperatorType opType, string lhsPropertyName, string rhsPropertyName)
        {
            OperatorType = opType;
            LHSPropertyName = lhsPropertyName;
            RHSPropertyName = rhsPropertyName;
        }

        public PropertyComparisonExpression() { }

        public OperatorType OperatorType { get; set; }

        public string LHSPropertyName { get; set; }

        public string RHSPropertyName { get; set; }

        public Column LHSColumn
        {
            get;
            set;
        }

        public Column RHSColumn
        {
            get;
            set;
        }

        public override object Accept(IExpressionVisitor visitor)
        {
            return visitor.VisitPropertyComparisonExpression(this);
        }

        public override bool HasValue()
        {
            // Only the left name is checked, so an empty right side still counts as having a
            // value.
            return (!string.IsNullOrEmpty(this.LHSPropertyName));
        }
    }
}
