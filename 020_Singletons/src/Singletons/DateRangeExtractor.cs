using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Singletons
{
    public class DateRangeExtractor : IExpressionVisitor
    {
        HashSet<string> _selectedPropertyNames;
        public DateRangeExtractor(params string[] selectedPropertyNames)
        {
            _selectedPropertyNames = new HashSet<string>(selectedPropertyNames.Select(x => x.ToLower())); // Identifing what propertyexpressions are neeeded
            StartTime = DateTimeOffset.MinValue; // Setting default values for start and end
            EndTime = DateTimeOffset.MaxValue;
        }

        public DateTimeOffset StartTime { get; private set; }
        public DateTimeOffset EndTime { get; private set; }
        public bool HasRawSql { get; private set; }

        public List<PropertyExpression> PropertyExpressions { get; private set; }

        /// <summary>
        /// Names are only ever added, never removed. Lowercasing keeps the matching
        /// case-insensitive, as it is in the constructor.
        /// </summary>
        public void ApplyPropertyFilter(params string[] selectedPropertyNames)
        {
            selectedPropertyNames.Select(x => x.ToLower()).ToList().ForEach(x =>
            {
                if (!_selectedPropertyNames.Contains(x))
                    _selectedPropertyNames.Add(x);
            });
        }

        public object VisitAggregateExpression(AggregateExpression expr)
        {
            // Only the where conditions are visited, so other parts of the aggregate never affect
            // the range.
            foreach (var item in expr.SubExpressions)
                item.Accept(this);

            return expr;
        }

        public object VisitCastExpression(CastExpression expr)
        {
            return expr;
        }

        public object VisitDatePartPropertyExpression(DatePartPropertyExpression expr)
        {
            // The raw SQL flag is set before the selection check, so it is raised even for fields
            // not being tracked.
            if (expr.PropertyName.Contains(ResourceStrings.FromMilliseconds(33482)))
                HasRawSql = true;
            if (!_selectedPropertyNames.Contains(expr.PropertyName.ToLower()))
                return expr;

            switch (expr.PartType)
            {
                case DatePartType.Date:
                case DatePartType.Time:
                    var date = string.IsNullOrEmpty(expr.PropertyName) ? DateTime.UtcNow : DateTime.Now;
                    // Date and time parts are turned into an ordinary property condition, so they
                    // follow the same operator rules as fixed dates.
                    var newExpression = expr.ToPropertyExpression(date);
                    VisitPropertyExpression(newExpression);
                    break;
            }
            return expr;
        }

        public object VisitDynamicTimePropertyExpression(DynamicTimePropertyExpression expr)
        {
            if (expr.PropertyName.Contains(ResourceStrings.FromMilliseconds(33482)))
                HasRawSql = true;
            if (!_selectedPropertyNames.Contains(expr.PropertyName.ToLower()))
                return expr;

            var offset = Convert.ToDouble(expr.Args[0]);
            var now = expr.CalculateDateNow();
            var nowTimeOffset = string.IsNullOrEmpty(expr.PropertyName) ? DateTimeOffset.UtcNow : DateTimeOffset.Now;
            // A look-back condition ends now and starts offset units earlier. For example, an
            // offset of 7 gives a range from GetRelativeDate(-7, now) up to now.
            if (expr.OperatorType == OperatorType.RecentTime || expr.OperatorType == OperatorType.PreviousTime)
            {
                if (offset == 0)
                    _AnalyzeDate(nowTimeOffset);
                else
                    _AnalyzeDate(now);

                AnalyzeDate(expr.PerformTimeShift(-offset, now));
            }
            // A look-ahead condition starts now and ends offset units later, the reverse of the
            // look-back case.
            if (expr.OperatorType == OperatorType.SubsequentTime)
            {
                if (offset == 0)
                    AnalyzeDate(nowTimeOffset);
                else
                    AnalyzeDate(now);

                _AnalyzeDate(expr.PerformTimeShift(offset, now));
            }

            return expr;

        }

        /// <summary>
        /// Negated conditions are not descended into, so anything under a NOT has no effect on the
        /// range.
        /// </summary>
        public object VisitNotExpression(NotExpression expr)
        {
            return expr;
        }

        public object VisitOfTypeExpression(OfTypeExpression ofTypeExpression)
        {
            return ofTypeExpression;
        }
        public object VisitPropertyComparisonExpression(PropertyComparisonExpression expr)
        {
            return expr;
        }

        public object VisitPropertyExpression(PropertyExpression expr)
        {
            if (expr.PropertyName.Contains(ResourceStrings.FromMilliseconds(33482)))
                HasRawSql = true;
            if (!_selectedPropertyNames.Contains(expr.PropertyName.ToLower()))
                return expr;
            switch (expr.OperatorType)
            {
                case OperatorType.Greater:
                case OperatorType.GreaterOrEqual:
                    AnalyzeDate(expr.Args[0]);
                    break;
                case OperatorType.Less:
                case OperatorType.LessOrEqual:
                    _AnalyzeDate(expr.Args[0]);
                    break;
                // An equality condition pins both ends of the range to the same value.
                case OperatorType.Equals:
                    _AnalyzeDate(expr.Args[0]);
                    AnalyzeDate(expr.Args[0]);
                    break;
                // Between takes Values[0] as the start bound and Values[1] as the end bound.
                case OperatorType.Between:
                    AnalyzeDate(expr.Args[0]);
                    _AnalyzeDate(expr.Args[1]);
                    break;
            }
            return expr;
        }

        private void AnalyzeDate(object date)
        {
            // Values that are neither DateTime nor DateTimeOffset are ignored and leave the range
            // unchanged.
            switch(date)
            {
                case DateTime _date:
                    // The DateTime's Kind decides the offset: Utc becomes zero, and Local or
                    // Unspecified takes the machine's local offset.
                    AnalyzeDate(new DateTimeOffset(_date));
                    break;
                case DateTimeOffset _dateOffset:
                    AnalyzeDate(_dateOffset);
                    break;
            }
            
        }

        private void AnalyzeDate(DateTimeOffset date)
            {
                // The MinValue sentinel means no start bound yet, so the first bound replaces it;
                // after that the earliest one wins. For example, bounds on the 5th and the 3rd
                // leave the 3rd as the start.
                if (DateTimeOffset.Compare(StartTime, DateTimeOffset.MinValue) == 0 || DateTimeOffset.Compare(date, StartTime) < 0) // no date filter, or current date is less than start time
                    StartTime = date;
            }

        private void _AnalyzeDate(object date)
        {
            switch (date)
            {
                case DateTime _date:
                    _AnalyzeDate(new DateTimeOffset(_date));
                    break;
                case DateTimeOffset _dateOffset:
                    _AnalyzeDate(_dateOffset);
                    break;
            }
        }

        private void _AnalyzeDate(DateTimeOffset date)
        {
            // The MaxValue sentinel means no end bound yet, so the first bound replaces it; after
            // that the latest one wins. The range therefore only widens to cover every condition
            // seen.
            if (DateTimeOffset.Compare(EndTime, DateTimeOffset.MaxValue) == 0 || DateTimeOffset.Compare(date, EndTime) > 0) // no date filter, or current date is greater than end time
                EndTime = date;
        }

        public object VisitRawSQLExpression(RawSQLExpression expr)
        {
            HasRawSql = true;
            return expr;
        }

        public object VisitLateBoundExpression(LateBoundExpression lateBoundExpression)
        {
            // Delegates to the resolved filter, so late-bound conditions count like any other.
            return lateBoundExpression.GetEffectiveExpression().Accept(this);
        }
    }
}
