using System.Collections.Generic;
using InsightInterfaceW;
using Xunit;

namespace Security.Tests
{
    public class InsightCollectionTests
    {
        [Fact]
        public void ForeachOverDoorsReturnsTheDoor()
        {
            var doors = new InsightDoorsW();
            var seen = new List<object>();

            foreach (object door in doors)
                seen.Add(door);

            Assert.IsType<InsightDoorW>(Assert.Single(seen));
            Assert.Same(doors[1], seen[0]);
        }

        [Theory]
        [InlineData((short)1)]
        [InlineData(1L)]
        [InlineData(1.0)]
        public void MenuGroupIsReadByAPositionOfAnyNumberType(object position)
        {
            var groups = new InsightMenuGroupsW();
            InsightMenuGroupW first = groups[1];

            Assert.NotNull(first);
            Assert.Same(first, groups[position]);
        }
    }
}
