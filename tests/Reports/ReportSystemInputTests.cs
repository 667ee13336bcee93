using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Reports;
using Xunit;
using Id = IXLAVO.Integriti.Reports.SystemInputMapping.SystemInputIdentifier;

namespace Security.Tests
{
    public class ReportSystemInputTests
    {
        [Fact]
        public void SystemInputNumberPerModuleTypeAndPointLookupAfterTheZones()
        {
            Assert.Equal(4, SystemInputMapping.GetInputNumber(ModuleType.ControlModule, Id.ACFail));
            Assert.Equal(8, SystemInputMapping.GetInputNumber(ModuleType.TwoDoorReader, Id.ACFail));
            Assert.Equal(2, SystemInputMapping.GetInputNumber(ModuleType.IntelligentReader, Id.ACFail));
            Assert.Equal(0, SystemInputMapping.GetInputNumber(ModuleType.LCDTerminal, Id.ACFail));

            // Point numbers count the module's zones first.
            var twoDoorPoint = (byte)(8 + Controller.NumZones(ModuleType.TwoDoorReader));
            Assert.Equal(Id.ACFail, SystemInputMapping.FindEntry(ModuleType.TwoDoorReader, twoDoorPoint).Identifier);
            // A zone point is no system input.
            Assert.Null(SystemInputMapping.FindEntry(ModuleType.TwoDoorReader, 8));
        }
    }
}
