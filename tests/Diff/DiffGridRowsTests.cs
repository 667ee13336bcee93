using System.Collections.Generic;
using App.Differencing;
using IntegritiDiff.DataSource;
using Xunit;

namespace Security.Tests
{
    public class DiffGridRowsTests
    {
        [Fact]
        public void ChangedValueShowsWithLeftAndRightAndIsCounted()
        {
            var container = new SourceContainer(0, "Globals");
            container.Groups["Door"] = new List<TypeGroup>
            {
                new TypeGroup("Front", new List<DiffResult> { new DataDifference("Name", "A", "B"), new MissingOnLeftDifference("Notes", "x") })
            };

            var head = new SourceHead(container);

            Assert.Equal(2, head.Count);
            var rows = head.Items[0].Items[0].Items;
            Assert.Equal("A", rows[0].Entries[0].Left);
            Assert.Equal("B", rows[0].Entries[0].Right);
            Assert.Equal("", rows[1].Entries[0].Left);
            Assert.Equal("x", rows[1].Entries[0].Right);
        }

        [Fact]
        public void CollectionNamedLikeItsRowIsExpandedIntoItsEntries()
        {
            var collection = new DiffCollection("Keywords");
            collection.AddEntry(new MissingOnRightDifference("Keyword", "K1"));
            collection.AddEntry(new MissingOnLeftDifference("Keyword", "K2"));

            var entries = new SoureDataResult("Keywords", collection).Entries;

            Assert.Equal(2, entries.Count);
            Assert.Equal("K1", entries[0].Left);
            Assert.Equal("K2", entries[1].Right);
        }
    }
}
