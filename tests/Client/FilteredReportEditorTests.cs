using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.ORM.Criteria;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The filtered report editor (FilteredReportEditor), reused for the next report: a report
    /// without a filter does not take over the filter of the report shown before it.
    /// </summary>
    public class FilteredReportEditorTests
    {
        [Fact]
        public void NextReportWithoutAFilterDoesNotGetThePreviousReportsFilter()
        {
            var first = new FilteredDataReport { TargetType = typeof(Door) };
            first.FilterExpression = new AggregateExpression(GroupOperator.And);
            // A report stored without a filter expression.
            var next = new FilteredDataReport { XmlFilterExpression = null };

            using (var editor = new FilteredReportEditor())
            {
                editor.DataSource = first;
                editor.DataSource = next;
                editor.RefreshNested();
            }

            Assert.NotEqual(first.XmlFilterExpression, next.XmlFilterExpression);
        }
    }
}
