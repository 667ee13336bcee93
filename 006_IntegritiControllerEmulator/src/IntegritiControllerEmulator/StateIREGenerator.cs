/*
 * Builds the starting statuses from the items listed in the ControllerConfig registry, not from
 * fixed counts, so only configured areas, doors and modules produce status. Each method checks
 * Registry.HasKey for a section before calling GetItems, and a missing section is skipped rather
 * than queued as an empty batch. Modules, inputs and auxes are numbered by each element's
 * DoorNumber, and areas by ChannelNumber. The methods here put no pauses between the batches they
 * queue on m_statuses.
 */
using Emulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IntegritiControllerEmulator.Status;

namespace IntegritiControllerEmulator
{
	public class StateIREGenerator : StateGenerator
	{
		/// <summary>
		/// Every method here casts m_controller to ControllerConfig to reach Registry, so this
		/// generator relies on being built with one.
		/// </summary>
		public StateIREGenerator(ControllerConfig c) : base(c)
		{ }

		protected override void SendInitialAreaState()
		{
			// If there is no Area section, nothing is queued. Otherwise one list holds every area,
			// numbered by ChannelNumber: areas on channels 2 and 5 give area statuses 2 and 5.
			if (!(m_controller as ControllerConfig).Registry.HasKey("Area"))
				return;

			var areaStatusList = new System.Collections.Generic.List<StatusParent>();
			foreach (AreaElement area in (m_controller as ControllerConfig).Registry.GetItems("Area"))
			{
				areaStatusList.Add(MakeAreaStatus(area.ChannelNumber, false));
			}

			m_statuses.Enqueue(areaStatusList);
		}

		protected override void SendInitialAuxState()
		{
			// SendCMAuxs always goes first, whatever the registry holds. Then each configured LCD
			// terminal, reader, intelligent reader and expander gets its auxes by DoorNumber, in
			// that order. A door number found in more than one section gets aux calls from each of
			// them.
			SendCMAuxs();

			if (((ControllerConfig)m_controller).Registry.HasKey("LCDTerminal"))
                foreach (LCDTerminalElement lcd in ((ControllerConfig)m_controller).Registry.GetItems("LCDTerminal"))
                    SendLcdAuxs(lcd.DoorNumber);
            if (((ControllerConfig)m_controller).Registry.HasKey("ReaderModule"))
                foreach (ReaderModuleElement rdr in ((ControllerConfig)m_controller).Registry.GetItems("ReaderModule"))
                    SendRdrAuxs(rdr.DoorNumber);
            if (((ControllerConfig)m_controller).Registry.HasKey("IntelligentReaderModule"))
                foreach (IntelligentReaderModuleElement irdr in ((ControllerConfig)m_controller).Registry.GetItems("IntelligentReaderModule"))
                    SendIRdrAuxs(irdr.DoorNumber);
            if (((ControllerConfig)m_controller).Registry.HasKey("ExpanderModule"))
                foreach (ExpanderModuleElement exp in ((ControllerConfig)m_controller).Registry.GetItems("ExpanderModule"))
                    SendExpAuxs(exp.DoorNumber);
		}

		protected override void SendInitialDoorState()
		{
			// Handled like areas: if there is no Door section, no list is queued. Otherwise each
			// configured door starts as DS_CLOSEDLOCK under its DoorNumber.
			if (!(m_controller as ControllerConfig).Registry.HasKey("Door"))
				return;

			var doorStatusList = new System.Collections.Generic.List<StatusParent>();
			foreach (DoorElement door in (m_controller as ControllerConfig).Registry.GetItems("Door"))
			{
				doorStatusList.Add(MakeDoorStatus(door.DoorNumber, DOOR_STATE_T.DS_CLOSEDLOCK));
			}

			m_statuses.Enqueue(doorStatusList);
		}

		protected override void SendInitialInputState()
		{
			// Inputs follow the same order as auxes: SendCMInputs, then LCD terminal, reader,
			// intelligent reader and expander sections, each skipped when its key is absent.
			SendCMInputs();

			if (((ControllerConfig)m_controller).Registry.HasKey("LCDTerminal"))
                foreach (LCDTerminalElement lcd in ((ControllerConfig)m_controller).Registry.GetItems("LCDTerminal"))
                    SendLcdInputs(lcd.DoorNumber);
            if (((ControllerConfig)m_controller).Registry.HasKey("ReaderModule"))
                foreach (ReaderModuleElement rdr in ((ControllerConfig)m_controller).Registry.GetItems("ReaderModule"))
                    SendRdrInputs(rdr.DoorNumber);
            if (((ControllerConfig)m_controller).Registry.HasKey("IntelligentReaderModule"))
                foreach (IntelligentReaderModuleElement irdr in ((ControllerConfig)m_controller).Registry.GetItems("IntelligentReaderModule"))
                    SendIRdrInputs(irdr.DoorNumber);
            if (((ControllerConfig)m_controller).Registry.HasKey("ExpanderModule"))
                foreach (ExpanderModuleElement exp in ((ControllerConfig)m_controller).Registry.GetItems("ExpanderModule"))
                    SendExpInputs(exp.DoorNumber);
        }

        protected override void SendInitialModuleState()
		{
			// Queues one list per module section in the order reader, LCD terminal, intelligent
			// reader, expander. Each state is made by CreateModuleState with both flags true.
			var moduleStatus = new System.Collections.Generic.List<StatusParent>();

			if ((this.m_controller as ControllerConfig).Registry.HasKey("ReaderModule"))
			{
				foreach (ReaderModuleElement rdr in (this.m_controller as ControllerConfig).Registry.GetItems("ReaderModule"))
				{
					// The module number is the element's DoorNumber, so a reader module on door 3
					// becomes reader module state 3.
					moduleStatus.Add(CreateModuleState(MOD_TYPES_T.MODULE_TYPE_READER, rdr.DoorNumber, true, true));
				}

				m_statuses.Enqueue(moduleStatus);
			}

			// A fresh list is made before each section, so an already queued list is never added
			// to, and a skipped section queues nothing. With only a ReaderModule on door 3
			// configured, the method queues a single list holding reader module 3.
			moduleStatus = new System.Collections.Generic.List<StatusParent>();
			if ((this.m_controller as ControllerConfig).Registry.HasKey("LCDTerminal"))
			{
				foreach (LCDTerminalElement rdr in (this.m_controller as ControllerConfig).Registry.GetItems("LCDTerminal"))
				{
					// LCD terminals are reported as MODULE_TYPE_PROG_KEYPAD modules, again
					// numbered by their DoorNumber.
					moduleStatus.Add(CreateModuleState(MOD_TYPES_T.MODULE_TYPE_PROG_KEYPAD, rdr.DoorNumber, true, true));
				}

				m_statuses.Enqueue(moduleStatus);
			}

			moduleStatus = new System.Collections.Generic.List<StatusParent>();
			if ((this.m_controller as ControllerConfig).Registry.HasKey("IntelligentReaderModule"))
			{
				foreach (IntelligentReaderModuleElement rdr in (this.m_controller as ControllerConfig).Registry.GetItems("IntelligentReaderModule"))
				{
					moduleStatus.Add(CreateModuleState(MOD_TYPES_T.MODULE_TYPE_INTELLIGENT_READER, rdr.DoorNumber, true, true));
				}

				m_statuses.Enqueue(moduleStatus);
			}

			moduleStatus = new System.Collections.Generic.List<StatusParent>();
			if ((this.m_controller as ControllerConfig).Registry.HasKey("ExpanderModule"))
			{
				foreach (ExpanderModuleElement rdr in (this.m_controller as ControllerConfig).Registry.GetItems("ExpanderModule"))
				{
					moduleStatus.Add(CreateModuleState(MOD_TYPES_T.MODULE_TYPE_EXPANDER, rdr.DoorNumber, true, true));
				}

				m_statuses.Enqueue(moduleStatus);
			}
		}
	}
}
