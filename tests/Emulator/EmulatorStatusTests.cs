using System;
using IntegritiControllerEmulator.Status;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The emulator's status holders (IntegritiControllerEmulator.Status): the entry each one hands out
    /// carries the status it holds, read back after the record has been through its bytes.
    /// </summary>
    public class EmulatorStatusTests
    {
        private static WELLEVIO_STATUS_ENTRY_T OverTheWire(WELLEVIO_STATUS_ENTRY_T entry) =>
            CommonCodebase.FromBytes<WELLEVIO_STATUS_ENTRY_T>(CommonCodebase.ToBytes(entry));

        [Fact]
        public void AreaStatusEntryCarriesTheFlagsTheEmulatorSet()
        {
            var area = new AreaStatus(new ENTITY_T { m_type = ENTITY_ENUM_T.ENTITY_AREA, m_num = 3 });
            area.On = true;
            area.Entry = true;
            area.Siren = true;

            var entry = OverTheWire(area.StatusEntry);

            Assert.Equal(ENTITY_ENUM_T.ENTITY_AREA, entry.m_entity.TYPE);
            Assert.Equal(3, entry.m_entity.m_num);
            Assert.True(entry.m_status.m_area.m_flags.Secured);
            Assert.True(entry.m_status.m_area.m_flags.EntryDelay);
            Assert.True(entry.m_status.m_area.m_flags.Siren);
            Assert.False(entry.m_status.m_area.m_flags.ExitDelay);
            Assert.False(entry.m_status.m_area.m_flags.Defer);
        }

        [Fact]
        public void ModuleStatusKeepsEachFlagToItself()
        {
            var module = new ModuleStatus(new ENTITY_T { m_type = ENTITY_ENUM_T.ENTITY_MODULE });
            module.Present = true;
            module.Disabled = true;
            module.Present = false;

            var flags = OverTheWire(module.StatusEntry).m_status.m_module.m_flags;

            Assert.False(flags.Present);
            Assert.True(flags.Disabled);
            Assert.False(flags.Offline);
        }

        [Fact]
        public void AreaStatusRefusesAnEntityThatIsNoArea()
        {
            Assert.Throws<Exception>(() => new AreaStatus(new ENTITY_T { m_type = ENTITY_ENUM_T.ENTITY_DOOR }));
        }
    }
}
