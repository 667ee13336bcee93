/*
 * Bridges a Modbus TCP slave onto access-control entities: reads are answered from an
 * EntityStateCache, and coil writes become broadcast entity actions. On construction,
 * ModbusSlaveBridge exports entity groups once through ModbusFieldMapper and hands the same groups
 * to both the cache and ActionSender, so reads and writes work from one export. ActionSender keeps
 * a table from coil address to AddressedAction. Its SetOutput looks the address up, loads the
 * entity in a database session, builds a typed EntityAction, serialises it to XML and broadcasts
 * it as an InvokeActionMessage. EntityGroup and AddressedAction only carry data between the mapper
 * and these two classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Util;
using IXLAVO.Logging;
using static IXLAVO.Util.Extensions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;
using IXLAVO.ORM.XML;

namespace Singletons
{
    /// <summary>
    /// Turns single coil writes into server-side actions, using the address table filled by
    /// ApplyEntities, which must run before SetOutput can find any address.
    /// </summary>
    public class ActionSender
    {
		private DatabaseManager serverConnection;
		
		public ActionSender(DatabaseManager databaseManager)
		{
			this.serverConnection = databaseManager;
		}

        /// <summary>
        /// Keyed by Modbus coil address, so each address drives at most one action.
        /// </summary>
        private Dictionary<ushort, AddressedAction> assignments = new Dictionary<ushort, AddressedAction>();
        public void ApplyEntities(IEnumerable<EntityGroup> entityGroups)
        {
            UpdateAssignments(entityGroups);
        }

        private void UpdateAssignments(IEnumerable<EntityGroup> entityGroups)
		{
			foreach (var entityGroup in entityGroups)
			{
				// Assignments must be non-null, because it is iterated without a check.
				foreach (var assignment in entityGroup.Assignments)
				{
					var type = assignment.Type;
					
					// Only these five control functions become writable coils; any other
					// assignment type is skipped here and never reaches CreateAction's default
					// branch.
					if (new[] { AccessFunction.ControlDoorUnlock, AccessFunction.ControlAuxTurnOn, AccessFunction.ControlDoorGrantAccess, AccessFunction.ControlAreaArm, AccessFunction.ControlInputIsolate }.Contains(type))
					{
						// A duplicate address is logged with both function types, then the later
						// assignment overwrites the earlier one, so the last group enumerated
						// wins.
						if (assignments.ContainsKey(assignment.Address))
						{
							Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(165582), new object[] { assignment.Address, assignments[assignment.Address].Type.ToString(), assignment.Type.ToString() });
						}

						assignments[assignment.Address] = assignment;
					}

				}
			}
		}
	
		/// <summary>
		/// Every failure (unknown address, missing entity, unsupported type) is logged and returns
		/// silently, so a Modbus write never throws from these checks.
		/// </summary>
		public void SetOutput(ushort address, bool value)
		{
			if (!assignments.TryGetValue(address, out var assignment))
			{
				Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(165820), new object[] { address });
				return;
			}

			// The entity lookup and serialisation both need the session, so the broadcast happens
			// before the session is disposed.
			using (var session = serverConnection.GetSession())
            {
                var entity = session.GetObject<Entity>(assignment.EntityID);

                if (entity == null)
                {
                    Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(165986), new object[] { assignment.EntityID, address });
                    return;
                }

                var action = CreateAction(assignment.Type, entity, value);

                if (action == null)
                {
                    Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(166184), new object[] { assignment.Type.ToString(), entity.Name });
                    return;
                }

                var xmlSerialiser = session.CreateXMLSerializer();
                // The action is prepared before serialising, so the XML carries the prepared
                // state.
                action.PrepareActionForUse();
                var serialisedCommand = xmlSerialiser.Serialize(action);
                // Each write gets a fresh message Guid and is sent as an Assert edge; on or off is
                // carried by the action's OnAssert, not by the edge.
                var message = new InvokeActionMessage(Guid.NewGuid(), serialisedCommand, null, ActionEdgeType.Assert);

                serverConnection.MessagingServices.BroadcastMessage(message);
            }
        }

        /// <summary>
        /// The bool from the coil is passed on as pulse: true maps to ActionPredicate.TurnOn and
        /// false to TurnOff in every builder below.
        /// </summary>
        private EntityAction CreateAction(AccessFunction outputType, Entity entity, bool pulse)
        {
            switch (outputType)
            {
                case AccessFunction.ControlDoorUnlock:
                    return CreateDoorUnlockAction(entity, pulse);
                case AccessFunction.ControlAuxTurnOn:
                    return CreateAuxTurnOnAction(entity, pulse);
                case AccessFunction.ControlDoorGrantAccess:
                    return CreateDoorGrantAccessAction(entity, pulse);
                case AccessFunction.ControlAreaArm:
                    return CreateAreaArmAction(entity, pulse);
                case AccessFunction.ControlInputIsolate:
                    return CreateInputIsolateAction(entity, pulse);
                default:
                    return null;
            }
        }

        private DoorAction CreateDoorUnlockAction(Entity entity, bool pulse)
        {
            var doorAction = new DoorAction();
            doorAction.OnAssert = pulse ? ActionPredicate.TurnOn : ActionPredicate.TurnOff;
            doorAction.SetAffectedObject(entity);
            return doorAction;
        }

        private AuxAction CreateAuxTurnOnAction(Entity entity, bool pulse)
        {
            var auxAction = new AuxAction();
            auxAction.OnAssert = pulse ? ActionPredicate.TurnOn : ActionPredicate.TurnOff;
            auxAction.SetAffectedObject(entity);
            return auxAction;
        }

        /// <summary>
        /// Grant access reuses DoorAction and also sets an unlock duration taken from the door.
        /// </summary>
        private DoorAction CreateDoorGrantAccessAction(Entity entity, bool pulse)
        {
            var grantAction = new DoorAction();
            grantAction.OnAssert = pulse ? ActionPredicate.TurnOn : ActionPredicate.TurnOff;
            grantAction.SetAffectedObject(entity);
            grantAction.UnlockTime = TimeSpan.Zero;
            var openTime = TimeSpan.Zero;
            
            if (entity is Door door)
            {
                openTime = door.UnlockTimeStandard;
            }

            // This covers both a non-Door entity and a door whose UnlockTimeStandard is zero or
            // negative. For example, a 0-second standard time falls back to 30 seconds, while a
            // 5-second one is used as is.
            if (openTime <= TimeSpan.Zero)
            {
                openTime = TimeSpan.FromSeconds(30);
            }

            grantAction.UnlockTime = openTime;
            return grantAction;
        }

        private AreaAction CreateAreaArmAction(Entity entity, bool pulse)
        {
            var areaAction = new AreaAction();
            areaAction.OnAssert = pulse ? ActionPredicate.TurnOn : ActionPredicate.TurnOff;
            // SetUnsetFull makes the coil value choose between arming and disarming the whole
            // area.
            areaAction.AreaActionType = AreaActionTypes.SetUnsetFull;
            areaAction.SetAffectedObject(entity);
            return areaAction;
        }

        private IsolateAction CreateInputIsolateAction(Entity entity, bool pulse)
        {
            var isolateAction = new IsolateAction();
            isolateAction.OnAssert = pulse ? ActionPredicate.TurnOn : ActionPredicate.TurnOff;
            isolateAction.SetAffectedObject(entity);
            return isolateAction;
        }
    }
	/// <summary>
	/// Maps the four Modbus data tables onto the cache and routes coil writes to ActionSender.
	/// </summary>
	public class ModbusSlaveBridge : IDisposable
	{
		private EntityStateCache stateCache;
		private ActionSender actionSender;
		private ModbusTcpSlaveServiceSettings settings;
		private DatabaseManager serverConnection;

		public ModbusSlaveBridge(DatabaseManager databaseManager, ModbusTcpSlaveServiceSettings serviceSettings)
        {
            stateCache = new EntityStateCache(databaseManager);
            actionSender = new ActionSender(databaseManager);
            serverConnection = databaseManager;
            settings = serviceSettings;
            // Entities are loaded eagerly, so a constructed bridge can answer reads and writes at
            // once.
            LoadEntities();
        }

        private void LoadEntities()
        {
            // The same groups feed both consumers, which keeps read and write addresses
            // consistent.
            var entityGroups = ModbusFieldMapper.ExportEntities(serverConnection, settings);
            stateCache.Load(entityGroups);
            actionSender.ApplyEntities(entityGroups);
        }

        /// <summary>
        /// Coils are the read/write bit table, served from output states.
        /// </summary>
        public bool[] ReadCoils(ushort startAddress, ushort count)
        {
            return stateCache.GetOutputStates(startAddress, count);
        }

        /// <summary>
        /// Discrete inputs are the read-only bit table, served from control states.
        /// </summary>
        public bool[] ReadInputs(ushort startAddress, ushort count)
        {
            return stateCache.GetControlStates(startAddress, count);
        }

        /// <summary>
        /// Holding registers are the read/write 16-bit table, served from output values.
        /// </summary>
        public ushort[] ReadHoldingRegisters(ushort startAddress, ushort count)
        {
            return stateCache.GetOutputValues(startAddress, count);
        }

        /// <summary>
        /// Input registers are the read-only 16-bit table, served from control values.
        /// </summary>
        public ushort[] ReadInputRegisters(ushort startAddress, ushort count)
        {
            return stateCache.GetControlValues(startAddress, count);
        }

        /// <summary>
        /// Each coil becomes its own SetOutput call, so a multi-coil write sends one broadcast per
        /// mapped address, and unmapped addresses are only logged.
        /// </summary>
        public void WriteCoils(ushort startAddress, bool[] values)
        {
            for (var i = 0; i < values.Length; i++)
            {
                // The ushort cast wraps, so an address past 65535 becomes 0 and counts up from
                // there.
                var address = (ushort)(i + startAddress);
				actionSender.SetOutput(address, values[i]);
            }
        }

        public void WriteRegisters(ushort startAddress, ushort[] values)
        {
            for (var i = 0; i < values.Length; i++)
            {
			}
        }

        /// <summary>
        /// Only the cache is disposed; ActionSender holds no disposable state of its own.
        /// </summary>
        public void Dispose()
        {
            stateCache.Dispose();
        }
    }

	/// <summary>
	/// One exported entity with its starting state and the coil addresses that control it.
	/// </summary>
	public class EntityGroup
	{
        private object entityId;

        public object EntityID
        {
            get { return entityId; }
            set { entityId = value; }
        }

        /// <summary>The kind of entity the group's registers belong to.</summary>
        public EntityType Type { get; set; }

        private EntityState initialState;
        public EntityState InitialState
        {
            get { return initialState; }
            set { initialState = value; }
        }

        private List<AddressedAction> assignments;

        public List<AddressedAction> Assignments
        {
            get { return assignments; }
            set { assignments = value; }
        }		
		
	}

	/// <summary>
	/// Links one coil address to the entity and control function it triggers; Address is the key
	/// into ActionSender's table.
	/// </summary>
	public class AddressedAction
	{
		private AccessFunction type;
        public AccessFunction Type
        {
            get { return type; }
            set { type = value; }
        }

        private object entityId;
        public object EntityID
        {
            get { return entityId; }
            set { entityId = value; }
        }

        private ushort address;
        public ushort Address
        {
            get { return address; }
            set { address = value; }
        }
	}
}
