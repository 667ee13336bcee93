using System;
using System.Collections;
using System.Collections.Generic;
using App.Grid;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using Xunit;

namespace Security.Tests
{
    public class ListServerSortTests
    {
        // The smallest list server: only the sort comparison of the base is used.
        class Server : ServerListBase
        {
            public Server() : base(null, null) { }
            public static bool Same(IEnumerable<ServerModeOrderDescriptor> a, IEnumerable<ServerModeOrderDescriptor> b) => SortsEqual(a, b);
            protected override void OnInitialize() { }
            public override Type ElementType { get; set; }
            public override int Count => 0;
            public override object this[int index] { get => null; set { } }
            public override int IndexOf(object id) => -1;
            public override bool IsAutoLoadEnabled { get; set; }
            public override bool IsBusy { get; set; }
            public override IXLAVO.ORM.Criteria.FilterExpression CurrentFilter { get; set; }
            public override void Apply(CriteriaOperator filterCriteria, ICollection<ServerModeOrderDescriptor[]> sortInfo, int groupCount, ICollection<ServerModeSummaryDescriptor> groupSummaryInfo, ICollection<ServerModeSummaryDescriptor> totalSummaryInfo) { }
            public override IList GetAllFilteredAndSortedRows() => new object[0];
        }

        static ServerModeOrderDescriptor By(string name, bool desc) => new ServerModeOrderDescriptor(new OperandProperty(name), desc);

        [Fact]
        public void SortsCompareColumnDirectionAndOrder()
        {
            Assert.True(Server.Same(new[] { By("Name", false), By("ID", true) }, new[] { By("Name", false), By("ID", true) }));
            Assert.False(Server.Same(new[] { By("Name", false), By("ID", true) }, new[] { By("ID", true), By("Name", false) }));
            Assert.False(Server.Same(new[] { By("Name", false) }, new[] { By("Name", true) }));
            Assert.True(Server.Same(null, null));
            Assert.False(Server.Same(null, new[] { By("Name", false) }));
        }
    }
}
