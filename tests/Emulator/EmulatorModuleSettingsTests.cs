using System.Xml;
using Emulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The emulator reading a module's settings from the export (Emulator.InputElement).
    /// </summary>
    public class EmulatorModuleSettingsTests
    {
        private static XmlNode Data(string type, string module, string point)
        {
            var doc = new XmlDocument();
            doc.LoadXml("<Data><ModuleType>" + type + "</ModuleType><ModuleNumber>" + module +
                        "</ModuleNumber><PointNumber>" + point + "</PointNumber></Data>");
            return doc.DocumentElement;
        }

        [Fact]
        public void ModuleTypeCodeAndNumbersAreRead()
        {
            var module = new InputElement("1", "bus", "refs", Data("19", "4", "7"));

            Assert.Equal(MOD_TYPES_T.MOD_TYPES_T_19_DOOR, module.ModuleType);
            Assert.Equal((byte)19, (byte)module.ModuleType);
            Assert.Equal(4, module.ModuleNumber);
            Assert.Equal(7, module.PointNumber);
        }

        [Fact]
        public void UnlistedTypeCodeAndOutOfRangePointLeaveDefaults()
        {
            var module = new InputElement("1", "bus", "refs", Data("14", "4", "300"));

            Assert.Equal(default(MOD_TYPES_T), module.ModuleType);
            Assert.Equal(0, module.PointNumber);
        }
    }
}
