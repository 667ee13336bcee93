/*
 * Turns controller configuration structs into database entities and back: WriteExpanderConfig
 * fills a ZE_MODP_T from an ExpanderModule, serializes it and queues it as a write job, while
 * ReadExpanderConfig and ReadReaderConfig deserialize a request's byte payload and copy it onto an
 * ExpanderModule or ReaderModule. Both read methods share one pattern: decode the struct from
 * offset 0, find or create the module, apply the shared LAN settings from m_np, copy the remaining
 * fields, then add the module to the caller's item list and report success. All three methods go
 * through the shared converter field to map enums and turn entity numbers into entities.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;

namespace Holders;

public sealed partial class ControllerConfigWriter
{
	private void WriteExpanderConfig()
	{
		// The entity comes from EntityReader applied to converter, so the write path works on
		// whatever entity the converter currently exposes.
		ExpanderModule module = (ExpanderModule)EntityReader.Invoke(converter);
		ControllerWriteRequest job = CreateDefaultJob();
		// Starting from CreateDefault means any struct field not assigned below keeps the value
		// that method gives it.
		ZE_MODP_T config = this.CreateDefault<ZE_MODP_T>((ControllerEntity)module);
		config.m_np = BuildModuleProgram(module);
		config.m_module_alog_hysteresis = Sentinel001.Invoke(module);
		// Holdoff goes through the U16_HH_MM_SS_SEC wrapper, and only its raw m_value is stored,
		// matching the read path, which puts the raw value back into the same wrapper.
		U16_HH_MM_SS_SEC holdoff = default(U16_HH_MM_SS_SEC);
		GarnetBeacon.Call(ref holdoff, SingletonHolder1363.Invoke(module));
		config.m_obsolete_ac_holdoff_sec = holdoff.m_value;
		config.m_temp_sense_mode = converter.GetEnumValue<AM_ALOG_MODE_T>((System.Enum)InstanceHolder01510.Invoke(module));
		// The four bank end-of-line slots, indices 0 to 3, each take a different accessor's
		// entity; the global number is cast to byte, so in the default unchecked context only its
		// low eight bits survive (260 would become 4).
		StaticHolder0153.Call(ref config.m_bank_eol, 0, Sentinel1453.Call((byte)converter.GetGlobalEntityNumber(Bank0EolAccessor.Invoke(module))));
		StaticHolder0153.Call(ref config.m_bank_eol, 1, Sentinel1453.Call((byte)converter.GetGlobalEntityNumber(SingletonHolder0473.Invoke(module))));
		StaticHolder0153.Call(ref config.m_bank_eol, 2, Sentinel1453.Call((byte)converter.GetGlobalEntityNumber(StaticHolder1003.Invoke(module))));
		StaticHolder0153.Call(ref config.m_bank_eol, 3, Sentinel1453.Call((byte)converter.GetGlobalEntityNumber(StaticHolder1243.Invoke(module))));
		// The payload is attached before AddPendingItem, so the job is queued only once its bytes
		// are set.
		InstanceHolder1355.Invoke(job, CommonCodebase.ToBytes<ZE_MODP_T>(config));
		converter.AddPendingItem(job);
	}

	private SyncResult ReadExpanderConfig(ControllerWriteBase request, List<DBObject> items)
	{
		// Decodes from offset 0 of the request's payload; everything below reads from this one
		// decoded copy.
		ZE_MODP_T config = CommonCodebase.FromBytes<ZE_MODP_T>(Sentinel0362.Invoke(request), 0);
		ExpanderModule module = this.FindOrCreate<ExpanderModule>(request);
		ApplyLanModuleSettings(config.m_np, module);
		InstanceHolder13810.Invoke(module, config.m_module_alog_hysteresis);
		Sentinel77.Invoke(module, converter.GetEnumValue<AnalogModuleInputMode>((System.Enum)config.m_temp_sense_mode));
		U16_HH_MM_SS_SEC holdoff = default(U16_HH_MM_SS_SEC);
		holdoff.m_value = config.m_obsolete_ac_holdoff_sec;
		// Mirrors the write path: the raw seconds value is wrapped again before being converted
		// for the module.
		InstanceHolder1253.Invoke(module, SingletonHolder019.Call(ref holdoff));
		// Bank slots are read back in the same 0 to 3 order the write path uses, and each stored
		// number becomes a global EndOfLine entity.
		StaticSelfHolder063.Invoke(module, converter.CreateGlobalEntity<EndOfLine>(EolNumberConverter.Call(InstanceHolder1334.Call(ref config.m_bank_eol, 0))));
		InstanceHolder312.Invoke(module, converter.CreateGlobalEntity<EndOfLine>(EolNumberConverter.Call(InstanceHolder1334.Call(ref config.m_bank_eol, 1))));
		SingletonHolder0073.Invoke(module, converter.CreateGlobalEntity<EndOfLine>(EolNumberConverter.Call(InstanceHolder1334.Call(ref config.m_bank_eol, 2))));
		SelfHolder033.Invoke(module, converter.CreateGlobalEntity<EndOfLine>(EolNumberConverter.Call(InstanceHolder1334.Call(ref config.m_bank_eol, 3))));
		// No branch returns anything but Success; the module is always appended to items.
		SingletonHolder993.Invoke(items, module);
		return SyncResult.Success;
	}

	private SyncResult ReadReaderConfig(ControllerWriteBase request, List<DBObject> items)
	{
		TR_MODP_T config = CommonCodebase.FromBytes<TR_MODP_T>(Sentinel0362.Invoke(request), 0);
		ReaderModule module = this.FindOrCreate<ReaderModule>(request);
		ApplyLanModuleSettings(config.m_np, module);
		InstanceHolder039.Invoke(module, ValeCache.Call(ref config.m_gpg));
		InstanceHolder1043.Invoke(module, GpgOptionAccessor.Call(ref config.m_gpg));
		Holder035.Invoke(module, InstanceHolder0218.Call(ref config.m_gpg));
		InstanceHolder17.Invoke(module, StaticSelfHolder067.Call(ref config.m_gpg));
		// The OSDP option values all come from the same m_options field, each through its own
		// accessor.
		OsdpOptionSetter.Invoke(module, ValueHolder020.Call(ref config.m_osdp_reader_common.m_options));
		InstanceHolder0407.Invoke(module, SingletonHolder0372.Call(ref config.m_osdp_reader_common.m_options));
		SelfHolder02.Invoke(module, SelfHolder0902.Call(ref config.m_osdp_reader_common.m_options));
		Sentinel0103.Invoke(module, InstanceHolder322.Call(ref config.m_osdp_reader_common.m_options));
		SingletonHolder653.Invoke(module, SingletonHolder04.Call(ref config.m_osdp_reader_common.m_options));
		// Crypt mode uses the strict enum mapper, unlike the converter's GetEnumValue used for the
		// other enums.
		InstanceHolder0612.Invoke(module, EnumMapper.ConvertEnumStrict<OSDPCryptMode>((System.Enum)Sentinel137.Call(ref config.m_osdp_reader_common.m_options)));
		// Serial settings are merged with the module's current value from Sentinel0963, not built
		// from scratch.
		SingletonHolder065.Invoke(module, ApplyRs232Settings(config.m_serial_reader_port, Sentinel0963.Invoke(module)));
		IDoorAccessModule doorModule = module;
		int readerIndex = 0;
		while (readerIndex < Sentinel1212.Call(ref config.m_rdr))
		{
			// Indices 0 and 1 read from m_rdr_OBSOLETE_V3_3_1 and higher indices from m_rdr,
			// although the loop bound comes from m_rdr; for example, index 2 reads m_rdr[2].
			RDR_T readerConfig = ((readerIndex < 2) ? InstanceHolder0723.Call(ref config.m_rdr_OBSOLETE_V3_3_1, readerIndex) : InstanceHolder0968.Call(ref config.m_rdr, readerIndex));
			Controller controller = InstanceHolder0772.Invoke(request);
			RDR_T readerProgram = readerConfig;
			EXT_READER_PROG_T? extendedProgram = SingletonHolder096.Call(ref config.m_ext_reader_prog, readerIndex);
			READER_DEVICE_MAP_T deviceMap = SingletonHolder085.Call(ref config.m_reader_map, readerIndex);
			// The reader already stored at this index is handed to BuildReader, and the result
			// replaces it at the same index.
			Reader reader = BuildReader(controller, readerProgram, extendedProgram, deviceMap.m_type, session, InstanceHolder0517.Invoke(ReaderCollection.Invoke(doorModule), readerIndex));
			ProtectedSingleton059.Invoke(doorModule, readerIndex, reader);
			readerIndex++;
		}
		int doorIndex = 0;
		while (doorIndex < InstanceHolder1073.Call(ref config.m_door_prog))
		{
			IDoorAccessModule targetModule = doorModule;
			int slot = doorIndex;
			EntityWriteSession writer = converter;
			Controller doorController = InstanceHolder0772.Invoke(request);
			DOOR_PROG_T doorProgram = SelfHolder0832.Call(ref config.m_door_prog, doorIndex);
			// Each door slot gets a Door entity built from the program's m_door number, then two
			// DPG values set on the hardware options at the same index.
			InstanceHolder57.Invoke(targetModule, slot, writer.CreateControllerEntity<Door>(doorController, SingletonHolder0510.Call(doorProgram.m_door)));
			DoorHardwareOptions options = InstanceHolder044.Invoke(SingletonHolder582.Invoke(doorModule), doorIndex);
			DoorHardwareOptions optionsTarget = options;
			// The door program is fetched again before each ref accessor, so each accessor works
			// on a local copy rather than on config itself.
			DOOR_PROG_T program = SelfHolder0832.Call(ref config.m_door_prog, doorIndex);
			InstanceHolder04810.Invoke(optionsTarget, Sentinel1193.Call(ref program.m_dpg));
			program = SelfHolder0832.Call(ref config.m_door_prog, doorIndex);
			InstanceHolder0118.Invoke(options, InstanceHolder0475.Call(ref program.m_dpg));
			doorIndex++;
		}
		int flagIndex = 0;
		while (flagIndex < SelfHolder009.Call(ref config.m_offline_flags))
		{
			ReaderModule target = module;
			string prefix = ResourceStrings.GetString(10908);
			// Keys use a one-based number, so flagIndex 0 yields key number 1; each flag writes
			// two keys that differ only in their suffix string.
			int number = flagIndex + 1;
			string key = SelfHolder144.Call(prefix, Sentinel1062.Call(ref number), ResourceStrings.GetString(10917));
			ACCESS_OFFLINE_FLAGS_T flags = BasaltJunction.Call(ref config.m_offline_flags, flagIndex);
			SingletonHolder114.Call(target, key, Sentinel1044.Call(ref flags));
			ReaderModule secondTarget = module;
			string secondPrefix = ResourceStrings.GetString(10908);
			number = flagIndex + 1;
			string secondKey = SelfHolder144.Call(secondPrefix, Sentinel1062.Call(ref number), ResourceStrings.GetString(10966));
			ACCESS_OFFLINE_FLAGS_T secondFlags = BasaltJunction.Call(ref config.m_offline_flags, flagIndex);
			SingletonHolder114.Call(secondTarget, secondKey, InstanceHolder138.Call(ref secondFlags));
			flagIndex++;
		}
		int liftIndex = 0;
		while (liftIndex < Holder049.Call(ref config.m_lift_prog))
		{
			ReaderModule liftTarget = module;
			string liftPrefix = ResourceStrings.GetString(10470);
			int liftNumber = liftIndex + 1;
			// Lift keys are just the prefix plus the one-based number, and each maps to a LiftCar
			// entity built from m_lift.
			string liftKey = SingletonHolder0342.Call(liftPrefix, Sentinel1062.Call(ref liftNumber));
			EntityWriteSession liftWriter = converter;
			Controller liftController = InstanceHolder0772.Invoke(request);
			LIFT_PROG_T liftProgram = InstanceHolder0234.Call(ref config.m_lift_prog, liftIndex);
			SingletonHolder114.Call(liftTarget, liftKey, liftWriter.CreateControllerEntity<LiftCar>(liftController, InstanceHolder1343.Call(liftProgram.m_lift)));
			liftIndex++;
		}
		// The door and reader maps are applied after the per-slot loops have filled the module.
		WriteDoorMap(config.m_door_map, module);
		WriteReaderMap(config.m_reader_map, module);
		InstanceHolder129.Invoke(module, converter.GetEnumValue<Reader.BackupMode>((System.Enum)config.m_bup_mode));
		SingletonHolder462.Invoke(module, converter.GetEnumValue<Reader.CacheTime>((System.Enum)config.m_card_cache_time));
		InstanceHolder42.Invoke(module, converter.GetEnumValue<Reader.CacheTime>((System.Enum)config.m_button_cache_time));
		RandomFlagsSetter.Invoke(module, InstanceHolder0229.Call(ref config.m_random_flags));
		// Here m_bank_eol is a single value, unlike the four-slot array in the expander struct.
		InstanceHolder0166.Invoke(module, converter.CreateGlobalEntity<EndOfLine>(EolNumberConverter.Call(config.m_bank_eol)));
		SingletonHolder993.Invoke(items, module);
		return SyncResult.Success;
	}
}
