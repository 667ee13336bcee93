using Holders;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Xunit;

namespace Security.Tests
{
    public class ActionTypeRegistryTests
    {
        [Fact]
        public void DoorActionMapsBetweenItsCodeRecordAndDatabaseClass()
        {
            var info = ActionTypeRegistry.GetActionInfo(ACTION_TYPE_T.DOOR_ACCESS_ACT);
            Assert.Equal(typeof(DOOR_ACTION_T), info.ActionStructType);
            Assert.Equal(typeof(DoorAction), info.ActionCLRType);
            Assert.Equal(ActionType.Door, info.ActionType);
            Assert.Same(info, ActionTypeRegistry.GetActionInfo(typeof(DoorAction)));
        }

        [Fact]
        public void UnregisteredCodeAndClassGiveTheUnknownRecord()
        {
            Assert.Same(ActionTypeRegistry.UnknownActionInfo, ActionTypeRegistry.GetActionInfo(ACTION_TYPE_T.NO_ACCESS_ACT));
            Assert.Same(ActionTypeRegistry.UnknownActionInfo, ActionTypeRegistry.GetActionInfo(typeof(string)));
            Assert.Null(ActionTypeRegistry.UnknownActionInfo.ActionCLRType);
        }
    }
}
