using IXLAVO.Integriti.DbObjects;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The add-Unibus-device form saves the new device under the key UnibusKey builds from the
    /// selected module; every part of it must read back unchanged, or the device lands under
    /// another module.
    /// </summary>
    public class UnibusDeviceKeyTests
    {
        [Theory]
        [InlineData(ModuleType.NKLAN, UnibusType.UNIBUS_4_KEYPAD, (byte)16)]
        [InlineData(ModuleType.LANR, UnibusType.UNIBUS_8_MIXED, (byte)1)]
        [InlineData(ModuleType.LANN, UnibusType.UNIBUS_16_INPUTS, (byte)255)]
        public void ANewDevicesKeyKeepsItsControllerModuleTypeAndNumber(ModuleType module, UnibusType type, byte unibusNumber)
        {
            long key = UnibusKey.Create(0x7FFF1234, module, 255, type, unibusNumber);

            Assert.Equal(0x7FFF1234, UnibusKey.GetControllerID(key));
            Assert.Equal(module, UnibusKey.GetModuleType(key));
            Assert.Equal((byte)255, UnibusKey.GetModuleNumber(key));
            Assert.Equal(type, UnibusKey.GetUnibusType(key));
            Assert.Equal(unibusNumber, UnibusKey.GetUnibusNumber(key));
        }

        [Fact]
        public void AnAux8ExpandersAddressReadsBackAsItsKey()
        {
            // The prefix of an 8 auxiliary expander holds a digit ("U8A").
            string address = "C01->" + EntityManager.GetUnibusModuleAddress(UnibusType.Aux8, 3);

            Assert.Equal(UnibusKey.Create(5, ModuleType.ControlModule, 1, UnibusType.Aux8, 3), EntityManager.GetNaturalKey(0, 5, address));
        }
    }
}
