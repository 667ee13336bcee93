/*
 * Holds the context for writing one entity to controllers: the current entity and controller, the
 * controllers that passed the memory-slot and range checks, the warnings raised so far, and a
 * queue of pending write requests. A caller sets the context first, through
 * AssignEntityToControllers or AssignEntityAndController. The conversion helpers, range checks,
 * AddError and AddWarning then tag each warning with that entity and controller. Moving to a
 * different entity or controller flushes the collected warnings to the shared WarningCache and
 * releases the old warning group. RefreshPendingWrites then opens a new group for the new pair.
 */
using EntityKey = IXLAVO.Integriti.WELLEVIO.EntityKey;
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.ServerCommon;
using Singletons;

namespace Holders
{
	public sealed class EntityWriteSession
	{
		public EntityWriteSession()
		{
			enumMapper = new EnumMapper(this);
		}

		public Entity CurrentEntity
		{
			get
			{
				return currentEntity;
			}
			private set
			{
				currentEntity = value;
			}
		}

		public Controller CurrentController
		{
			get
			{
				return currentController;
			}
			private set
			{
				currentController = value;
			}
		}

		/// <summary>
		/// Control module of the controller being written, read for its firmware and hardware revision.
		/// </summary>
		public ControlModule CurrentControlModule { get; set; }

		/// <summary>
		/// Keyed by controller ID and rebuilt on each AssignEntityToControllers call. It stays null
		/// until that call, so ControllersToWriteTo needs AssignEntityToControllers to run first.
		/// </summary>
		public Dictionary<int, Controller> MapControllersToWriteTo
		{
			get
			{
				return mapControllersToWriteTo;
			}
			private set
			{
				mapControllersToWriteTo = value;
			}
		}

		public IEnumerable<Controller> ControllersToWriteTo
		{
			get
			{
				return MapControllersToWriteTo.Values;
			}
		}

		public List<EntityWarningBase> Warnings
		{
			get
			{
				return warnings;
			}
		}

		/// <summary>
		/// The context switch happens before the map is rebuilt, so errors raised while filtering
		/// are tagged with the new entity. A controller is kept only if it owns the entity (or the
		/// entity has no owner), has a non-empty memory slot for the address, has a matching module
		/// number, and, for global entities, is within the number limit.
		/// </summary>
		public void AssignEntityToControllers(Entity entity, IEnumerable<Controller> controllers, bool refresh)
		{
			// Only IControllerEntity entities carry an owning controller. For other entities this
			// stays null, so every controller passes the ownership test below.
			var entityController = entity is IControllerEntity ? ((IControllerEntity)entity).Controller as Controller : null;
			AssignEntityAndController(entity, entityController, IXLAVO.Integriti.DbObjects.WarningType.ControllerDataSyncError_Write, refresh);
			MapControllersToWriteTo = new Dictionary<int, Controller>();
			var address = EntityAddressing.CreateAddress(entity);
			foreach (var controller in controllers)
			{
				if (entityController == null || entityController.ID == controller.ID)
				{
					// A slot whose address, module number and size are all zero means the
					// controller has no location for this address. Such a controller is skipped
					// without any error.
					var slot = ControllerMemory.ForController(controller.ID).FindSlot(address.Location);
					if (slot.Address != 0 || slot.ModuleNumber != (byte)0 || slot.Size != (byte)0)
					{
						if (address.Location.ModuleNumber != slot.ModuleNumber)
						{
							AddError(IXLAVO.Integriti.DbObjects.ErrorType.MalformedEntity, string.Format("Test: {0}, {1}, {2}", entity.Name, slot.ModuleNumber, address.Location.ModuleNumber));
						}
						else
						{
							// The second argument is true for a controller inside a partition, so
							// partitioned and unpartitioned controllers can get different limits.
							var maximum = Entity.Max_Number(entity.GetType(), controller.PartitionID != 0, true);
							var globalEntity = entity as GlobalEntity;
							if (globalEntity != null)
							{
								if (globalEntity.Number > maximum)
								{
									if (controller.PartitionID != 0)
									{
										AddError(IXLAVO.Integriti.DbObjects.ErrorType.EntityOutOfRange, string.Format("D21f0: {0}, {1}, {2}", globalEntity, controller.Name, maximum));
									}
									else
									{
										AddError(IXLAVO.Integriti.DbObjects.ErrorType.EntityOutOfRange, string.Format("B3170: {0}, {1}, {2}", globalEntity, controller.Name, maximum));
									}
									// Records the error and leaves this controller out of the map.
									continue;
								}
							}
							MapControllersToWriteTo.Add(controller.ID, controller);
						}
					}
				}
			}
		}

		/// <summary>
		/// Changes only the controller and reuses the current entity and the warning type from the
		/// previous assignment.
		/// </summary>
		public void AssignController(Controller controller, bool refresh)
		{
			AssignEntityAndController(CurrentEntity, controller, warningType, refresh);
		}

		/// <summary>
		/// The pair counts as unchanged only when both entities and both controllers are non-null
		/// and their IDs match; any null counts as a change. For example, re-assigning entity 5 on
		/// controller 3 to the same pair neither releases nor refreshes. With refresh false, a
		/// change still releases but skips RefreshPendingWrites.
		/// </summary>
		public void AssignEntityAndController(Entity entity, Controller controller, IXLAVO.Integriti.DbObjects.WarningType type, bool refresh = true)
		{
			bool unchanged;
			if (CurrentEntity != null && entity != null && CurrentEntity.ID == entity.ID && CurrentController != null && controller != null)
			{
				unchanged = CurrentController.ID == controller.ID;
			}
			else
			{
				unchanged = false;
			}
			if (!unchanged)
			{
				// Flushing before the fields change keeps the old warnings tied to the entity and
				// controller they were raised for.
				ReleaseWrites();
			}
			CurrentEntity = entity;
			CurrentController = controller;
			warningType = type;
			if (!unchanged & refresh)
			{
				RefreshPendingWrites();
			}
		}

		/// <summary>
		/// Every collected warning goes to the WarningCache before the list is cleared. batchId is
		/// Guid.Empty until the first refresh, so no group is released before then.
		/// </summary>
		public void ReleaseWrites()
		{
			foreach (var warning in Warnings)
			{
				WarningCache.Instance.AddOrUpdateWarning(warning.ToSystemWarning());
			}
			if (batchId != Guid.Empty)
			{
				WarningCache.Instance.ReleaseWarningGroup(batchId);
			}
			Warnings.Clear();
		}

		/// <summary>
		/// Needs CurrentEntity to be set whenever CurrentController is, because its ID is read
		/// unguarded. The finally block releases the new group even if the lookup throws, with an
		/// empty ID list in that case.
		/// </summary>
		public void RefreshPendingWrites()
		{
			if (CurrentController == null)
			{
				return;
			}
			var clearedWarnings = new List<Guid>();
			batchId = WarningCache.Instance.CreateWarningGroup();
			try
			{
				var entityIds = new HashSet<long> { CurrentEntity.ID };
				clearedWarnings = WarningCache.Instance.FindWarningIds(batchId, warningType, new Dictionary<int, HashSet<long>> { { CurrentController.ID, entityIds } }).ToList();
			}
			finally
			{
				WarningCache.Instance.ReleaseWarningGroup(batchId, clearedWarnings);
			}
		}

		public T GetEnumValue<T>(Enum value)
		{
			return enumMapper.ConvertEnum<T>(value);
		}

		/// <summary>
		/// Both AddError and AddWarning capture the current entity and controller at the moment of
		/// the call. AddError builds a SecondaryErrorWarning, while AddWarning builds an
		/// ErrorWarning.
		/// </summary>
		public void AddError(IXLAVO.Integriti.DbObjects.ErrorType type, string message, string details = null)
		{
			var error = new SecondaryErrorWarning(type, CurrentEntity, CurrentController, message)
			{
				Detail = details
			};
			Warnings.Add(error);
		}

		public void AddWarning(IXLAVO.Integriti.DbObjects.ErrorType type, string message, string details = null)
		{
			var warning = new ErrorWarning(type, CurrentEntity, CurrentController, message)
			{
				Detail = details
			};
			Warnings.Add(warning);
		}

		/// <summary>
		/// Valid maps to None and Invalid to MalformedEntity. Every other validity state maps to
		/// UnknownEntity.
		/// </summary>
		public static IXLAVO.Integriti.DbObjects.ErrorType MapErrorType(EntityKey.ValidityState result)
		{
			if (result == EntityKey.ValidityState.Valid)
			{
				return IXLAVO.Integriti.DbObjects.ErrorType.None;
			}
			if (result == EntityKey.ValidityState.Invalid)
			{
				return IXLAVO.Integriti.DbObjects.ErrorType.MalformedEntity;
			}
			return IXLAVO.Integriti.DbObjects.ErrorType.UnknownEntity;
		}

		/// <summary>
		/// A wildcard address yields null without a warning. An address that is not valid yields
		/// null and records a warning. Otherwise the address is resolved against the given
		/// controller.
		/// </summary>
		public Entity CreateEntity(Controller controller, ENTITY_T rawEntity)
		{
			var address = new EntityKey(rawEntity);
			if (address.IsWildcard())
			{
				return null;
			}
			var result = address.GetValidity();
			if (result != EntityKey.ValidityState.Valid)
			{
				AddWarning(MapErrorType(result), string.Format("String test V2.1", address), null);
				return null;
			}
			return EntityAddressing.ResolveEntity(address, controller);
		}

		/// <summary>
		/// Returns null when the resolved entity is not a T.
		/// </summary>
		public T CreateEntity<T>(Controller controller, ENTITY_T rawEntity) where T : Entity
		{
			return CreateEntity(controller, rawEntity) as T;
		}

		/// <summary>
		/// Typed references (MODULE_T, AUX_T, ...) share the start of the ENTITY_T layout, so the
		/// bytes are read back as ENTITY_T and resolved like any other address.
		/// </summary>
		public T1 CreateEntity<T, T1>(Controller controller, T rawEntity) where T : struct where T1 : Entity
		{
			var bytes = CommonCodebase.ToBytes<T>(rawEntity);
			// A T shorter than ENTITY_T is padded with zero bytes so FromBytes gets a full
			// ENTITY_T buffer. A longer T keeps its length.
			Array.Resize(ref bytes, Math.Max(bytes.Length, System.Runtime.InteropServices.Marshal.SizeOf(typeof(ENTITY_T))));
			return CreateEntity(controller, CommonCodebase.FromBytes<ENTITY_T>(bytes, 0)) as T1;
		}

		public ENTITY_T GetEntityType(Entity entity)
		{
			return EntityAddressing.CreateAddress(entity).EntityData;
		}

		public T ConvertEntity<T, T1>(T1 entity) where T : struct where T1 : Entity
		{
			return NormalizeEntity<T, T1>(entity);
		}

		/// <summary>
		/// Builds the raw address from the entity, then reinterprets the ENTITY_T bytes from offset
		/// 0 as T. For a null entity, the module, input and aux layouts are set to MOD_NONE with
		/// zero numbers, so the reference encodes no module.
		/// </summary>
		public static T NormalizeEntity<T, T1>(T1 entity) where T : struct where T1 : Entity
		{
			var rawEntity = EntityAddressing.CreateAddress(entity).EntityData;
			if (entity == null)
			{
				if (typeof(T) == typeof(MODULE_T))
				{
					rawEntity.m_module.m_mod_type = MOD_TYPES_T.MOD_NONE;
					rawEntity.m_module.m_mod_num = 0;
				}
				else if (typeof(T) == typeof(INPUT_T))
				{
					rawEntity.m_input.m_mod_type = MOD_TYPES_T.MOD_NONE;
					rawEntity.m_input.m_mod_num = 0;
					rawEntity.m_input.m_input_num = 0;
				}
				else if (typeof(T) == typeof(AUX_T))
				{
					rawEntity.m_aux.m_mod_type = MOD_TYPES_T.MOD_NONE;
					rawEntity.m_aux.m_mod_num = 0;
					rawEntity.m_aux.m_aux_num = 0;
				}
			}
			return CommonCodebase.FromBytes<T>(CommonCodebase.ToBytes<ENTITY_T>(rawEntity), 0);
		}

		/// <summary>
		/// Number zero means no entity, so null is returned. The overload below differs only in the
		/// width of the number.
		/// </summary>
		public T CreateControllerEntity<T>(Controller controller, byte number) where T : ControllerEntity, new()
		{
			if (number == 0)
			{
				return null;
			}
			var entity = new T();
			entity.Controller = controller;
			entity.Number = number;
			return entity;
		}

		public T CreateControllerEntity<T>(Controller controller, ushort number) where T : ControllerEntity, new()
		{
			if (number == 0)
			{
				return null;
			}
			var entity = new T();
			entity.Controller = controller;
			entity.Number = number;
			return entity;
		}

		/// <summary>
		/// Both null and out-of-range numbers return 0. For example, Number 300 records
		/// EntityOutOfRange and gives 0, so 0 means both "none" and "invalid".
		/// </summary>
		public byte ToByteId(ControllerEntity entity)
		{
			if (entity == null)
			{
				return 0;
			}
			if (0 > entity.Number || entity.Number > 255)
			{
				AddError(IXLAVO.Integriti.DbObjects.ErrorType.EntityOutOfRange, string.Format("U6f61806a4d594090a375d4d4fc33bd1a: {0}", entity.Name), null);
				return 0;
			}
			return (byte)entity.Number;
		}

		public ushort ToUShortId(ControllerEntity entity)
		{
			if (entity == null)
			{
				return 0;
			}
			if (0 > entity.Number || entity.Number > 65535)
			{
				AddError(IXLAVO.Integriti.DbObjects.ErrorType.EntityOutOfRange, string.Format("U6f61806a4d594090a375d4d4fc33bd1a: {0}", entity.Name), null);
				return 0;
			}
			return (ushort)entity.Number;
		}

		/// <summary>
		/// An unpartitioned entity (PartitionOrControllerID 0) keeps its number. An entity from
		/// another partition gives 0. An entity in the current controller's partition is counted
		/// down from MaxAddressSize: with MaxAddressSize 250, Number 1 gives 250 and Number 3 gives
		/// 248. The partition path needs CurrentController.
		/// </summary>
		public ushort GetGlobalEntityNumber(GlobalEntity entity)
		{
			if (entity == null)
			{
				return 0;
			}
			if (0 > entity.Number || entity.Number > entity.MaxAddressSize)
			{
				AddError(IXLAVO.Integriti.DbObjects.ErrorType.EntityOutOfRange, string.Format("U6f61806a4d594090a375d4d4fc33bd1a: {0}", entity.Name), null);
				return 0;
			}
			if (entity.PartitionOrControllerID == 0)
			{
				return (ushort)entity.Number;
			}
			if (entity.PartitionOrControllerID != CurrentController.PartitionID)
			{
				return 0;
			}
			return (ushort)(entity.MaxAddressSize - (entity.Number - 1));
		}

		/// <summary>
		/// Zero gives null. Otherwise ApplyEntityLimit is applied with the current controller after
		/// the number is set.
		/// </summary>
		public T CreateGlobalEntity<T>(uint number) where T : GlobalEntity, new()
		{
			if (number == 0)
			{
				return null;
			}
			var entity = new T();
			entity.Number = (int)number;
			ControllerConfigWriter.ApplyEntityLimit(CurrentController, entity);
			return entity;
		}

		/// <summary>
		/// An out-of-range value is replaced by defaultValue, not pinned to the limit. For example,
		/// 300 with default 7 records ValueOverflow and returns 7, not 255. The UShort and UInt
		/// versions follow the same rule.
		/// </summary>
		public byte ClampToByte(long value, byte defaultValue)
		{
			if (255L < value || value < 0L)
			{
				AddError(IXLAVO.Integriti.DbObjects.ErrorType.ValueOverflow, string.Format("Ub5e46c99f882415ca9a3ec03087fe342: {0}, {1}", value, 255), null);
				return defaultValue;
			}
			return (byte)value;
		}

		public ushort ClampToUShort(long value, ushort defaultValue)
		{
			if (65535L < value || value < 0L)
			{
				AddError(IXLAVO.Integriti.DbObjects.ErrorType.ValueOverflow, string.Format("Ub5e46c99f882415ca9a3ec03087fe342: {0}, {1}", value, 65535), null);
				return defaultValue;
			}
			return (ushort)value;
		}

		public uint ClampToUInt(long value, uint defaultValue)
		{
			if (4294967295L < value || value < 0L)
			{
				AddError(IXLAVO.Integriti.DbObjects.ErrorType.ValueOverflow, string.Format("Ub5e46c99f882415ca9a3ec03087fe342: {0}, {1}", value, uint.MaxValue), null);
				return defaultValue;
			}
			return (uint)value;
		}

		internal void AddPendingItem(ControllerWriteRequest item)
		{
			pendingItems.Add(item);
		}

		/// <summary>
		/// Swaps in an empty list, so the caller owns the returned items and later AddPendingItem
		/// calls fill the new list.
		/// </summary>
		internal List<ControllerWriteRequest> TakePendingItems()
		{
			var items = pendingItems;
			pendingItems = new List<ControllerWriteRequest>();
			return items;
		}

		/// <summary>
		/// Set by AssignEntityAndController and reused by AssignController and
		/// RefreshPendingWrites.
		/// </summary>
		private IXLAVO.Integriti.DbObjects.WarningType warningType;

		private Entity currentEntity;

		private Controller currentController;

		private Dictionary<int, Controller> mapControllersToWriteTo;

        private System.Collections.Generic.List<EntityWarningBase> warnings = new System.Collections.Generic.List<EntityWarningBase>();

        private EnumMapper enumMapper;

        private System.Collections.Generic.List<ControllerWriteRequest> pendingItems = new System.Collections.Generic.List<ControllerWriteRequest>();

		/// <summary>
		/// ID of the warning group opened by RefreshPendingWrites. It is Guid.Empty until the first
		/// refresh.
		/// </summary>
		private Guid batchId;
	}
}
