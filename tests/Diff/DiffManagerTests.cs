using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using App.Differencing;
using IntegritiDiff;
using IXLAVO.Integriti.DbObjects;
using Xunit;

namespace Security.Tests
{
    public class DiffManagerTests
    {
        [Fact]
        public void PairedEntitiesReportTheChangedValue()
        {
            var left = new Location { Name = "Lobby", MaximumUserCount = 10 };
            var right = new Location { Name = "Lobby", MaximumUserCount = 25 };

            var group = new DiffGroup(new EntityKey(left), new EntityKey(right), ExportLoader.MatchMode.ByNameAndAddress);
            group.LoadChildren(new ConcurrentDictionary<string, List<DiffManager.PropertyInclusionExceptions>>());

            var rows = group.GetDiffResults().SelectMany(r => r.GetDataItems()).ToList();
            var row = Assert.Single(rows);
            Assert.Equal("10", row.Left);
            Assert.Equal("25", row.Right);
        }

        [Fact]
        public void ExcludedPropertyIsNotCompared()
        {
            var left = new Location { Name = "Lobby", MaximumUserCount = 10 };
            var right = new Location { Name = "Lobby", MaximumUserCount = 25 };
            var rules = new ConcurrentDictionary<string, List<DiffManager.PropertyInclusionExceptions>>();
            rules[DiffManager.AllGrp] = new List<DiffManager.PropertyInclusionExceptions>
            {
                new DiffManager.PropertyInclusionExceptions("Location", "MaximumUserCount", false, DiffManager.InclusionType.ePropertyBased)
            };

            var group = new DiffGroup(new EntityKey(left), new EntityKey(right), ExportLoader.MatchMode.ByNameAndAddress);
            group.LoadChildren(rules);

            Assert.Empty(group.GetDiffResults());
        }

        [Fact]
        public void ExcludedClassIsNotCompared()
        {
            var left = new Location { Name = "Lobby", MaximumUserCount = 10 };
            var right = new Location { Name = "Lobby", MaximumUserCount = 25 };
            var rules = new ConcurrentDictionary<string, List<DiffManager.PropertyInclusionExceptions>>();
            rules[DiffManager.AllGrp] = new List<DiffManager.PropertyInclusionExceptions>
            {
                new DiffManager.PropertyInclusionExceptions("Location", "", false, DiffManager.InclusionType.eClassBased)
            };

            var group = new DiffGroup(new EntityKey(left), new EntityKey(right), ExportLoader.MatchMode.ByNameAndAddress);
            group.LoadChildren(rules);

            Assert.Empty(group.GetDiffResults());
        }

        [Fact]
        public void EqualKeysOfDistinctEntitiesHashAlike()
        {
            var left = new EntityKey(new Location { Name = "Lobby" });
            var right = new EntityKey(new Location { Name = "Lobby" });

            Assert.Equal(left, right);
            Assert.Contains(right, new HashSet<DiffKey> { left });
        }

        [Fact]
        public void ExportFilesThatCannotBeReadEndInOnError()
        {
            string leftFile = Path.GetTempFileName(), rightFile = Path.GetTempFileName();
            File.WriteAllText(leftFile, "<Export><Config><Location ID=\"1\" /></Config></Export>");
            File.WriteAllText(rightFile, "<Export><Config><Location ID=\"1\" /></Config></Export>");
            var manager = new DiffManager(ExportLoader.MatchMode.ByAddress) { LeftFileName = leftFile, RightFileName = rightFile };
            string error = null;
            bool succeeded = false;
            var done = new ManualResetEventSlim();
            manager.OnError += (s, e) => { error = e.Error; done.Set(); };
            manager.OnSuccess += (s, e) => { succeeded = true; done.Set(); };

            manager.Process();

            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            Assert.False(succeeded);
            Assert.False(string.IsNullOrEmpty(error));
        }
    }
}
