using System;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.Reports;
using Xunit;

namespace Security.Tests
{
    public class ReportsTests
    {
        public class VisitRow
        {
            public string Name { get; set; }
            public DateTimeOffset? Arrived { get; set; }
        }

        [Fact]
        public void BindingSourceAddsUtcAndLocalViewsOfEachTimeColumn()
        {
            var arrived = new DateTimeOffset(2024, 3, 1, 9, 30, 0, TimeSpan.FromHours(10));
            var rows = new[] { new VisitRow { Name = "Ann", Arrived = arrived }, new VisitRow { Name = "Bob" } };
            var source = new IRReportsBindingSource { DataSource = rows };

            var props = source.GetItemProperties(null);

            Assert.Equal(new[] { "Name", "Arrived", "ArrivedUTC", "ArrivedLocal" }, props.Cast<PropertyDescriptor>().Select(p => p.Name));
            Assert.Equal(arrived.UtcDateTime, props["ArrivedUTC"].GetValue(rows[0]));
            Assert.Equal(arrived.LocalDateTime, props["ArrivedLocal"].GetValue(rows[0]));
            // A row without a time gives DateTime.MinValue in both views.
            Assert.Equal(DateTime.MinValue, props["ArrivedUTC"].GetValue(rows[1]));
            Assert.True(props["ArrivedLocal"].IsReadOnly);
        }
    }
}
