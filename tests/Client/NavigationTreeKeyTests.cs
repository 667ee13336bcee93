using System;
using IXLAVO.Integriti.Client.UI.Modules.Navigation;
using IXLAVO.Integriti.DbObjects;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Keys of the client's navigation tree: a node is its kind plus its ID, and only site,
    /// keyword (label) and partition groups become group nodes.
    /// </summary>
    public class NavigationTreeKeyTests
    {
        [Fact]
        public void SameIdUnderAnotherKindIsAnotherNode()
        {
            var site = new NavigationTreeKey(NavigationTreeKey.NavigationItemType.Site, 5);
            Assert.Equal(site, new NavigationTreeKey(NavigationTreeKey.NavigationItemType.Site, 5));
            Assert.Equal(site.GetHashCode(), new NavigationTreeKey(NavigationTreeKey.NavigationItemType.Site, 5).GetHashCode());
            Assert.NotEqual(site, new NavigationTreeKey(NavigationTreeKey.NavigationItemType.Label, 5));
            Assert.NotEqual(site, new NavigationTreeKey(NavigationTreeKey.NavigationItemType.Site, 6));
        }

        [Fact]
        public void GroupTypesMapToNodeKindsAndOnlyHardwareKindsAreHardware()
        {
            Assert.Equal(NavigationTreeKey.NavigationItemType.Label, NavigationTreeKey.FromNavGroupType(NavigationGroup.Types.Label));
            Assert.Equal(NavigationTreeKey.NavigationItemType.Partition, NavigationTreeKey.FromNavGroupType(NavigationGroup.Types.Partition));
            Assert.Equal(NavigationTreeKey.NavigationItemType.Site, NavigationTreeKey.FromNavGroupType(NavigationGroup.Types.Site));
            Assert.Throws<ArgumentException>(() => NavigationTreeKey.FromNavGroupType((NavigationGroup.Types)99));

            Assert.True(NavigationTreeKey.IsHardwareNode(NavigationTreeKey.NavigationItemType.Hardware));
            Assert.True(NavigationTreeKey.IsHardwareNode(NavigationTreeKey.NavigationItemType.HardwareType));
            Assert.False(NavigationTreeKey.IsHardwareNode(NavigationTreeKey.NavigationItemType.Site));
        }
    }
}
