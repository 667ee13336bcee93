using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IXLAVO.ORM.Criteria;

namespace IXLAVO.Integriti.DbObjects.Reports
{
    /// <summary>A late-bound (prompted) filter parameter found in one filter property of a report's configuration.</summary>
    public class LateBoundExpressionProperty
    {
        public LateBoundExpressionProperty(PropertyInfo propertyDescriptor, FilterExpression fullExpression, LateBoundExpression lateBoundExpression)
        {
            PropertyDescriptor = propertyDescriptor;
            FullExpression = fullExpression;
            LateBoundExpression = lateBoundExpression;
        }

        /// <summary>The configuration property holding the filter.</summary>
        public PropertyInfo PropertyDescriptor { get; }

        /// <summary>The whole filter of that property, written back once the prompted values are set.</summary>
        public FilterExpression FullExpression { get; }

        public LateBoundExpression LateBoundExpression { get; }
    }

    public static class ReportDefinitionLateBinding
    {
        /// <summary>Every late-bound expression in the filter properties of the report's configuration, in visiting order.</summary>
        public static List<LateBoundExpressionProperty> GetLateBoundParameters(this ReportDefinition report)
        {
            var result = new List<LateBoundExpressionProperty>();
            if (report.Configuration == null)
                return result;
            foreach (var property in report.Configuration.GetType().GetProperties().Where(p => typeof(FilterExpression).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0))
            {
                if (!(property.GetValue(report.Configuration, null) is FilterExpression filter))
                    continue;
                var visitor = new LateBoundExpressionVisitor();
                filter.Accept(visitor);
                result.AddRange(visitor.LateBoundExpressions.Select(e => new LateBoundExpressionProperty(property, filter, e)));
            }
            return result;
        }

        public static bool HasLateBoundParameters(this ReportDefinition report)
        {
            return report.GetLateBoundParameters().Count > 0;
        }
    }
}
