using System;
using System.Collections;
using System.Collections.Generic;
using App.Grid;
using App.Schematics;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Security.Tests
{
    public class ListEngineTests
    {
        // The smallest list server: a fixed row count and a fixed index for any identity.
        class Server : ServerListBase
        {
            public Server() : base(null, null) { }
            public int Rows;
            public int Found = -1;
            public static bool Same(IEnumerable<ServerModeOrderDescriptor> a, IEnumerable<ServerModeOrderDescriptor> b) => SortsEqual(a, b);
            protected override void OnInitialize() { }
            public override Type ElementType { get; set; }
            public override int Count => Rows;
            public override object this[int index] { get => null; set { } }
            public override int IndexOf(object id) => Found;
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

        [Fact]
        public void NavigatorSelectsTheListIndexClampedToTheLastRowUnlessCancelled()
        {
            var server = new Server { Rows = 5, Found = 3 };
            var grid = new GridControl();
            var nav = new GridEntityNavigator(server, new GridView(grid));
            int moves = 0;
            nav.StateChanged += (s, e) => moves++;

            nav.SelectItem(typeof(object), 42);
            Assert.Equal(3, nav.CurrentIndex);

            server.Found = 7;
            nav.SelectItem(typeof(object), 43);
            Assert.Equal(4, nav.CurrentIndex);
            Assert.Equal(2, moves);

            nav.SelectionChanging += (s, e) => e.Cancel = true;
            server.Found = 1;
            nav.SelectItem(typeof(object), 44);
            Assert.Equal(4, nav.CurrentIndex);
            Assert.Equal(2, moves);
        }
    }
}
