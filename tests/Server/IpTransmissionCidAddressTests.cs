using IXLAVO.Integriti.DbObjects;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The IP alarm transmission (PXmitMessagingService's ReviewMonitor) reports an input by its
    /// Contact ID address from InputAddressMapper: an input that is no module input takes its own
    /// override, else its process group's, else the code of the group's report type.
    /// </summary>
    public class IpTransmissionCidAddressTests
    {
        // Point 150 of the control module lies past its 99 zones: a system input, not a module input.
        static Input SystemInput() => new Input { ModuleType = ModuleType.ControlModule, ModuleNumber = 1, PointNumber = 150 };

        [Fact]
        public void SystemInputTakesTheCodeOfItsProcessGroupsReportType()
        {
            var fire = new ProcessGroup { ReportType = GenericReportType.FIRE };
            Assert.Equal((ushort)110, InputAddressMapper.GetAddress(SystemInput(), fire));

            var waterLeak = new ProcessGroup { ReportType = GenericReportType.WATER };
            Assert.Equal((ushort)154, InputAddressMapper.GetAddress(SystemInput(), waterLeak));
        }

        [Fact]
        public void InputOverrideComesBeforeTheProcessGroupsOverride()
        {
            var input = SystemInput();
            var group = new ProcessGroup { ReportType = GenericReportType.FIRE, CIDMessage = 131 };
            Assert.Equal((ushort)131, InputAddressMapper.GetAddress(input, group));

            input.ContactIDMsg = 137;
            Assert.Equal((ushort)137, InputAddressMapper.GetAddress(input, group));
        }

        [Fact]
        public void CidGroupIsTheAreaNumberOrForScopeMapsTheModuleNumberEachCapped()
        {
            var area = new Area { Number = 120 };
            var input = new Input { ModuleType = ModuleType.Expander, ModuleNumber = 40, PointNumber = 3 };
            Assert.Equal((byte)99, InputAddressMapper.GetCidCode(CommsTask.CIDMapType.Standard, area, input));
            Assert.Equal((byte)35, InputAddressMapper.GetCidCode(CommsTask.CIDMapType.CIDMapScope, area, input));

            area.Number = 7;
            input.ModuleNumber = 4;
            Assert.Equal((byte)7, InputAddressMapper.GetCidCode(CommsTask.CIDMapType.Standard, area, input));
            Assert.Equal((byte)4, InputAddressMapper.GetCidCode(CommsTask.CIDMapType.CIDMapScope, area, input));
        }
    }
}
