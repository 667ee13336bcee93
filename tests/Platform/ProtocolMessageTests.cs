using System.Net;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using Xunit;

namespace Security.Tests
{
    public class ProtocolMessageTests
    {
        [Fact]
        public void ActionCommandParsesBackEqualThroughCreate()
        {
            var sent = new ActionCommand(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_STATUS)
            {
                ActionType = ACTION_TYPE_T.TR_DOOR,
                PrimaryAction = ACTION_T.ActionToTake.TAKE_ACTION,
                ActionOption = true,
                DoerDrf = true,
                Doer = new EntityKey(ENTITY_ENUM_T.ENTITY_USER, MOD_TYPES_T.MOD_TYPE_INVALID, 0, 70000),
            };

            var read = Assert.IsType<ActionCommand>(ProtocolMessage.Create(new Frame(sent)));

            Assert.Equal(ACTION_TYPE_T.TR_DOOR, read.ActionType);
            Assert.Equal(ACTION_T.ActionToTake.TAKE_ACTION, read.PrimaryAction);
            Assert.Equal(ACTION_T.ActionToTake.NO_ACTION, read.SecondaryAction);
            Assert.True(read.ActionOption);
            Assert.True(read.DoerDrf);
            Assert.Equal(sent.Doer, read.Doer);
            Assert.Equal(70000, read.Doer.ItemNumber);
            Assert.Equal(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_STATUS, read.Channel);
        }

        [Fact]
        public void ConnectionRequestParsesBackEqualThroughCreate()
        {
            var sent = new ConnectionRequest(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_STATUS)
            {
                Signature = 0xCAFE,
                Path = WELLEVIO_PATH_TYPES_T.WELLEVIO_PATH_TLS_TCP,
                IsTcp = true,
                HmacEnabled = true,
                InsightServerEndPoint = new IPEndPoint(IPAddress.Loopback, 3001),
            };

            var read = Assert.IsType<ConnectionRequest>(ProtocolMessage.Create(new Frame(sent)));

            Assert.Equal(0xCAFEu, read.Signature);
            Assert.Equal(WELLEVIO_PATH_TYPES_T.WELLEVIO_PATH_TLS_TCP, read.Path);
            Assert.True(read.IsTcp);
            Assert.False(read.IsIpv6);
            Assert.True(read.HmacEnabled);
            Assert.False(read.IsCommissioning);
            Assert.Equal(new IPEndPoint(IPAddress.Loopback, 3001), read.InsightServerEndPoint);
            Assert.Equal(90000u, read.InsightHeartbeatPeriodMs);
            Assert.Equal(30000u, read.PanelHeartbeatPeriodMs);
        }

        [Fact]
        public void EntityKeyOnAModuleIsAWildcardOnlyWithoutModuleOrItem()
        {
            var input = new EntityKey(ENTITY_ENUM_T.ENTITY_INPUT, MOD_TYPES_T.MOD_LT, 3, 17);

            Assert.Equal(MOD_TYPES_T.MOD_LT, input.ModuleType);
            Assert.Equal(3, input.ModuleNumber);
            Assert.Equal(17, input.ItemNumber);
            Assert.False(input.IsWildcard());
            Assert.True(new EntityKey(ENTITY_ENUM_T.ENTITY_INPUT, MOD_TYPES_T.MOD_LT, 0, 17).IsWildcard());
            Assert.True(new EntityKey(ENTITY_ENUM_T.ENTITY_INPUT, MOD_TYPES_T.MOD_LT, 3, 0).IsWildcard());
        }
    }
}
