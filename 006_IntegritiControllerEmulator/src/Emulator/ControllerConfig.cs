using System.Linq;
using IntegritiControllerEmulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;

namespace Emulator
{
    /// <summary>
    /// A controller built from a configuration export: its doors, areas, inputs and modules are
    /// the items of the export's registry, and its records are uploaded by PlatformRecordBuilder.
    /// </summary>
    public sealed class ControllerConfig : ControllerBase
    {
        public ControllerConfig(string serialNumber, string version, StructRegistry directory, ConfigRegistry registry)
            : base(serialNumber, version, directory)
        {
            Registry = registry;
            NumberOfDoors = registry.CountOf(ConfigRegistry.Door);
            NumberOfUsers = registry.CountOf(ConfigRegistry.User);
            RefreshState();
        }

        public ConfigRegistry Registry { get; }

        public override int NumberInputsInArea { get; internal set; }

        public override int NumberOfDoors { get; set; }

        public override int NumberOfAreas => Registry.CountOf(ConfigRegistry.Area);

        public override int NumberOfZones => Registry.CountOf(ConfigRegistry.Input);

        public override int NumberOfSchedules => Registry.CountOf(ConfigRegistry.Schedule);

        public override int NumberOfUsers { get; set; }

        public override byte ControllerCode => (byte)Registry.CountOf("ExpanderModule");

        /// <summary>
        /// A door's lock output is the auxiliary its export entry names by label.
        /// </summary>
        public override bool TryGetAuxType(ENTITY_T entity, out AUX_T aux)
        {
            aux = new AUX_T();
            var door = Registry.GetItems(ConfigRegistry.Door)?.OfType<DoorElement>().FirstOrDefault(d => d.DoorNumber == (byte)entity.m_door.m_num);
            var output = door == null ? null : Registry.GetItems(ConfigRegistry.Auxiliary)?.OfType<AuxiliaryElement>().FirstOrDefault(a => a.Label == door.LockAux);
            if (output == null)
                return false;

            aux.m_etf.Type = ENTITY_ENUM_T.ET_AUX;
            aux.m_mod_type = output.ModuleKind;
            aux.m_mod_num = (MOD_RECORD_T)output.ModuleNumber;
            aux.m_aux_num = (AUX_RECORD_T)output.PointNumber;
            return true;
        }

        public override void RefreshState()
        {
            Records = new ControllerSyncer();
            Records.ProcessMessage(this);
        }

        public override StateGenerator CreateStateGenerator()
        {
            return new StateIREGenerator(this);
        }

        public override void FlushPackets(PacketProcessor processor, bool force)
        {
            new PlatformRecordBuilder(this).Start(processor, force);
        }
    }

    /// <summary>
    /// A controller made up from counts alone (the JSON start): each door, area and user is
    /// numbered from 1, and its records are uploaded by PanelSyncJob.
    /// </summary>
    public sealed class ControllerConfigMessage : ControllerBase
    {
        public ControllerConfigMessage(string serialNumber, string version, StructRegistry directory)
            : base(serialNumber, version, directory)
        {
        }

        public override int NumberInputsInArea { get; internal set; }

        public override int NumberOfDoors { get; set; }

        public override int NumberOfAreas => Records?.AreaCount ?? 0;

        public override int NumberOfZones => Records?.InputCount ?? 0;

        public override int NumberOfSchedules => 0;

        public override int NumberOfUsers { get; set; } = 100;

        // One expander module for each 32 inputs that the areas take.
        public override byte ControllerCode => (byte)((NumberOfAreas * NumberInputsInArea + 31) / 32);

        public override bool TryGetAuxType(ENTITY_T entity, out AUX_T aux)
        {
            aux = new AUX_T();
            return false;
        }

        /// <summary>
        /// Every door gets its own area.
        /// </summary>
        public override void RefreshState()
        {
            Records = new AccessDistributor(NumberOfDoors, NumberOfDoors, NumberOfUsers);
            Records.ProcessMessage(this);
        }

        public override StateGenerator CreateStateGenerator()
        {
            return new StateFixedGenerator(this);
        }

        public override void FlushPackets(PacketProcessor processor, bool force)
        {
            new PanelSyncJob(this).Start(processor, force);
        }
    }
}
