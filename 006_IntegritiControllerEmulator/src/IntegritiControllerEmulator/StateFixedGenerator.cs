/*
 * Builds a fixed set of starting statuses from the controller's counts, not from configured items,
 * and queues each batch as a list on m_statuses. Module state goes out as three lists in this
 * order: READER modules numbered 1 to NumberOfAreas, EXPANDER modules 1 to ControllerCode, then
 * READERINT modules 1 to NumberOfZones. Every module is marked Present and Secured, with 10 ms
 * pauses between the lists. Areas, doors, inputs and auxes follow the same counting pattern
 * through the base class helpers.
 */
using Emulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IntegritiControllerEmulator.Status;
using System.Threading;

namespace IntegritiControllerEmulator
{
	public class StateFixedGenerator : StateGenerator
	{
		public StateFixedGenerator(ControllerBase c) : base(c)
		{ }

		protected override void SendInitialModuleState()
		{
			// A list is queued even when its count is zero, so a NumberOfAreas of 0 still queues
			// an empty reader batch.
			var moduleStatus = new System.Collections.Generic.List<StatusParent>();
			for (var i = 1; i <= m_controller.NumberOfAreas; ++i)
			{
				var mod = new MODULE_T();
				mod.m_mod_type = MOD_TYPES_T.READER;
				mod.m_mod_num = (MOD_RECORD_T)i;
				mod.m_etf.Type = ENTITY_ENUM_T.ENTITY_TYPE_MODULE;
				// The module record is wrapped in an ENTITY_T, which ModuleStatus is built from;
				// with NumberOfAreas 3 this loop yields reader modules 1, 2 and 3 in one list.
				var entity = new ENTITY_T();
				entity.Set(mod);

				var moduleState = new ModuleStatus(entity);
				moduleState.Present = true;
				moduleState.Secured = true;
				moduleStatus.Add(moduleState);
			}

			m_statuses.Enqueue(moduleStatus);
			Thread.Sleep(10);
			moduleStatus = new System.Collections.Generic.List<StatusParent>();
			for (byte i = 1; i <= m_controller.ControllerCode; ++i)
			{
				var mod = new MODULE_T();
				mod.m_mod_type = MOD_TYPES_T.EXPANDER;
				mod.m_mod_num = (MOD_RECORD_T)i;
				mod.m_etf.Type = ENTITY_ENUM_T.ENTITY_TYPE_MODULE;
				var entity = new ENTITY_T();
				entity.Set(mod);

				var moduleState = new ModuleStatus(entity);
				moduleState.Present = true;
				moduleState.Secured = true;
				moduleStatus.Add(moduleState);
			}

			m_statuses.Enqueue(moduleStatus);
			Thread.Sleep(10);
			moduleStatus = new System.Collections.Generic.List<StatusParent>();
			for (byte i=1; i <= m_controller.NumberOfZones; ++i)
			{
				var mod = new MODULE_T();
				mod.m_mod_type = MOD_TYPES_T.READERINT;
				mod.m_mod_num = (MOD_RECORD_T)i;
				mod.m_etf.Type = ENTITY_ENUM_T.ENTITY_TYPE_MODULE;
				var entity = new ENTITY_T();
				entity.Set(mod);

				var moduleState = new ModuleStatus(entity);
				moduleState.Present = true;
				moduleState.Secured = true;
				moduleStatus.Add(moduleState);
			}

			m_statuses.Enqueue(moduleStatus); 
		}

		protected override void SendInitialAreaState()
		{
			var areaStatusList = new System.Collections.Generic.List<StatusParent>();
			// Areas are counted by NumberOfSchedules, not NumberOfAreas; with 4, areas 1 to 4 are
			// queued in one list, each made by MakeAreaStatus with false.
			for (byte i = 1; i <= m_controller.NumberOfSchedules; ++i)
			{
				areaStatusList.Add(MakeAreaStatus(i, false));
			}
			m_statuses.Enqueue(areaStatusList);
		}

		protected override void SendInitialInputState()
		{
			SendCMInputs();
			Thread.Sleep(10);
			// Reader inputs run 1 to NumberOfAreas and expander inputs 1 to ControllerCode, the
			// same numbering as the reader and expander module batches above.
			for (byte j = 1; j <= m_controller.NumberOfAreas; j += 1)
			{
				SendRdrInputs(j);
			}
			Thread.Sleep(10);
			for (byte j = 1; j <= m_controller.ControllerCode; j += 1)
			{
				SendExpInputs(j);
			}
		}

		protected override void SendInitialAuxState()
		{
			// Auxes go in the same order as inputs: SendCMAuxs, then readers, then expanders, but
			// with no pauses between the groups.
			SendCMAuxs();
			for (byte j = 1; j <= m_controller.NumberOfAreas; j += 1)
			{
				SendRdrAuxs(j);
			}
			for (byte j = 1; j <= m_controller.ControllerCode; j += 1)
			{
				SendExpAuxs(j);			
			}
		}

		protected override void SendInitialDoorState()
		{
			var doorStatusList = new System.Collections.Generic.List<StatusParent>();
			// Every door starts as DS_CLOSEDLOCK, and all doors go in one list numbered 1 to
			// NumberOfDoors.
			for (byte i = 1; i <= m_controller.NumberOfDoors; ++i)
			{
				doorStatusList.Add(MakeDoorStatus(i, DOOR_STATE_T.DS_CLOSEDLOCK));
			}
			m_statuses.Enqueue(doorStatusList);
		}

	}
}
