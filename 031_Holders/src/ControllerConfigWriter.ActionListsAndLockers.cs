/*
 * Converts action lists, lockers, locker banks and compound entities between database entities and
 * the controller's fixed-layout structs. Each Save method takes the converter's current entity and
 * starts from a job and a struct built from that entity. It fills in the struct's fields,
 * serializes it into the job's Data and queues the job on the converter. Each Load method
 * deserializes request.Data from offset 0 and finds or creates the matching entity by request. It
 * copies the struct's fields into that entity and appends the entity to allItems. Load and Save
 * for lockers and locker banks touch the same fields in opposite directions.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;
using IXLAVO.Util;


namespace Holders
{
	public sealed partial class ControllerConfigWriter
	{
		private void SaveActionList()
		{
			// The cast requires the converter to be positioned on an ActionList; any other entity
			// type throws InvalidCastException here.
			var integritiObj = (ActionList) converter.CurrentEntity;
			ControllerWriteRequest message = CreateDefaultJob();
			// Get a base representation of the offline struct and populate the basic elements
			ACTIONLISTP_T offlineStruct = CreateDefault<ACTIONLISTP_T>(integritiObj);
			offlineStruct.Name = GetTruncatedName(integritiObj, 32u);

			// The eight slots follow a fixed order, with m_action[i] holding Action(i+1). Each
			// action is resolved against the list's own controller.
			offlineStruct.m_action[0] = ToActionType(integritiObj.Controller, integritiObj.Action1);
			offlineStruct.m_action[1] = ToActionType(integritiObj.Controller, integritiObj.Action2);
			offlineStruct.m_action[2] = ToActionType(integritiObj.Controller, integritiObj.Action3);
			offlineStruct.m_action[3] = ToActionType(integritiObj.Controller, integritiObj.Action4);
			offlineStruct.m_action[4] = ToActionType(integritiObj.Controller, integritiObj.Action5);
			offlineStruct.m_action[5] = ToActionType(integritiObj.Controller, integritiObj.Action6);
			offlineStruct.m_action[6] = ToActionType(integritiObj.Controller, integritiObj.Action7);
			offlineStruct.m_action[7] = ToActionType(integritiObj.Controller, integritiObj.Action8);

			// Serialization has to come after every field is set, because the byte copy is what
			// gets queued and later written.
			message.Data = CommonCodebase.ToBytes(offlineStruct);
			converter.AddPendingItem(message);
		}

		/// <summary>
		/// Rebuilds a Locker from controller data. Only the lock auxiliary and the bank are
		/// restored here.
		/// </summary>
		private SyncResult LoadLocker(ControllerWriteBase request, List<DBObject> allItems)
		{
			LOCKERP_T offlineStruct = CommonCodebase.FromBytes<LOCKERP_T>(request.Data, 0);
			Locker integritiObj = FindOrCreate<Locker>(request);

			// The 'as' cast leaves LockAux null rather than throwing when the created entity is
			// not an Auxiliary.
			integritiObj.LockAux = converter.CreateEntity(request.Controller, offlineStruct.m_lock_aux) as Auxiliary;
			// The bank reference is narrowed to a byte ID and resolved as a LockerBank on the same
			// controller. If the struct field is wider, an unchecked cast keeps only its low eight
			// bits, so 0x105 would become bank 5.
			integritiObj.Bank = converter.CreateControllerEntity<LockerBank>(request.Controller, (byte)offlineStruct.m_locker_bank);

			// The entity is returned through allItems, which the caller collects across all loaded
			// records.
			allItems.Add(integritiObj);
			return SyncResult.Success;
		}

		private void SaveLocker()
		{
			var integritiObj = (Locker) converter.CurrentEntity;
			ControllerWriteRequest message = CreateDefaultJob();
			// Get a base representation of the offline struct and populate the basic elements
			LOCKERP_T offlineStruct = CreateDefault<LOCKERP_T>(integritiObj);

			// This is the reverse of the CreateEntity call in LoadLocker, and ToByteId below
			// reverses the byte cast.
			offlineStruct.m_lock_aux = converter.GetEntityType(integritiObj.LockAux);
			offlineStruct.m_locker_bank = converter.ToByteId(integritiObj.Bank);

			message.Data = CommonCodebase.ToBytes(offlineStruct);
			converter.AddPendingItem(message);
		}

		/// <summary>
		/// Rebuilds a LockerBank from controller data, using the same 32 name limit that
		/// SaveLockerBank applies.
		/// </summary>
		private SyncResult LoadLockerBank(ControllerWriteBase request, List<DBObject> allItems)
		{
			LBANKP_T offlineStruct = CommonCodebase.FromBytes<LBANKP_T>(request.Data, 0);
			LockerBank integritiObj = FindOrCreate<LockerBank>(request);

			SetTruncatedName(integritiObj, offlineStruct.Name, 32u);
			// The unlock time is copied as its raw value with no unit conversion, matching the raw
			// write in SaveLockerBank.
			integritiObj.UnlockTimeCrude = offlineStruct.m_unlock_time.Value;
			// The converter maps between the controller's locker mode enum and
			// LockerAllocationModes, and SaveLockerBank maps back the other way.
			integritiObj.LockerAllocationMode = converter.GetEnumValue<LockerBank.LockerAllocationModes>(offlineStruct.m_locker_mode);
			integritiObj.LockerBankFlags = offlineStruct.m_flags.Value;

			allItems.Add(integritiObj);
			return SyncResult.Success;
		}

		private void SaveLockerBank()
		{
			var integritiObj = (LockerBank) converter.CurrentEntity;
			ControllerWriteRequest message = CreateDefaultJob();
			// Get a base representation of the offline struct and populate the basic elements
			LBANKP_T offlineStruct = CreateDefault<LBANKP_T>(integritiObj);
			offlineStruct.Name = GetTruncatedName(integritiObj, 32u);

			offlineStruct.m_unlock_time.Value = integritiObj.UnlockTimeCrude;
			offlineStruct.m_locker_mode = converter.GetEnumValue<LOCKER_MODE_T>(integritiObj.LockerAllocationMode);
			offlineStruct.m_flags.Value = integritiObj.LockerBankFlags;

			message.Data = CommonCodebase.ToBytes(offlineStruct);
			converter.AddPendingItem(message);
		}

		/// <summary>
		/// Rebuilds a CompoundEntity from eight child slots and eight operators.
		/// </summary>
		private SyncResult LoadCompoundEntity(ControllerWriteBase request, List<DBObject> allItems)
		{
			CENTITYP_T offlineStruct = CommonCodebase.FromBytes<CENTITYP_T>(request.Data, 0);
			CompoundEntity integritiObj = FindOrCreate<CompoundEntity>(request);

			SetTruncatedName(integritiObj, offlineStruct.Name, 32u);

			integritiObj.Entity1 = converter.CreateEntity(request.Controller, offlineStruct.m_entity[0]);
			integritiObj.Entity2 = converter.CreateEntity(request.Controller, offlineStruct.m_entity[1]);
			integritiObj.Entity3 = converter.CreateEntity(request.Controller, offlineStruct.m_entity[2]);
			integritiObj.Entity4 = converter.CreateEntity(request.Controller, offlineStruct.m_entity[3]);
			integritiObj.Entity5 = converter.CreateEntity(request.Controller, offlineStruct.m_entity[4]);
			integritiObj.Entity6 = converter.CreateEntity(request.Controller, offlineStruct.m_entity[5]);
			integritiObj.Entity7 = converter.CreateEntity(request.Controller, offlineStruct.m_entity[6]);
			integritiObj.Entity8 = converter.CreateEntity(request.Controller, offlineStruct.m_entity[7]);

			// The raw Type of each slot is kept alongside the entity resolved from it.
			integritiObj.ChildEntity1Type = offlineStruct.m_entity[0].Type;
			integritiObj.ChildEntity2Type = offlineStruct.m_entity[1].Type;
			integritiObj.ChildEntity3Type = offlineStruct.m_entity[2].Type;
			integritiObj.ChildEntity4Type = offlineStruct.m_entity[3].Type;
			integritiObj.ChildEntity5Type = offlineStruct.m_entity[4].Type;
			integritiObj.ChildEntity6Type = offlineStruct.m_entity[5].Type;
			integritiObj.ChildEntity7Type = offlineStruct.m_entity[6].Type;
			integritiObj.ChildEntity8Type = offlineStruct.m_entity[7].Type;

			// Operator(i+1) comes from m_operate[i], the same index order used for the child
			// entities.
			integritiObj.Operator1 = EnumMapper.ConvertEnumStrict<BinaryLogicalOperator.OperatorType>(offlineStruct.m_operate[0]);
			integritiObj.Operator2 = EnumMapper.ConvertEnumStrict<BinaryLogicalOperator.OperatorType>(offlineStruct.m_operate[1]);
			integritiObj.Operator3 = EnumMapper.ConvertEnumStrict<BinaryLogicalOperator.OperatorType>(offlineStruct.m_operate[2]);
			integritiObj.Operator4 = EnumMapper.ConvertEnumStrict<BinaryLogicalOperator.OperatorType>(offlineStruct.m_operate[3]);
			integritiObj.Operator5 = EnumMapper.ConvertEnumStrict<BinaryLogicalOperator.OperatorType>(offlineStruct.m_operate[4]);
			integritiObj.Operator6 = EnumMapper.ConvertEnumStrict<BinaryLogicalOperator.OperatorType>(offlineStruct.m_operate[5]);
			integritiObj.Operator7 = EnumMapper.ConvertEnumStrict<BinaryLogicalOperator.OperatorType>(offlineStruct.m_operate[6]);
			integritiObj.Operator8 = EnumMapper.ConvertEnumStrict<BinaryLogicalOperator.OperatorType>(offlineStruct.m_operate[7]);

			allItems.Add(integritiObj);
			return SyncResult.Success;
		}

	}
}
