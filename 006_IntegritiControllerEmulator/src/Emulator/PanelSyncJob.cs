/*
 * Builds default configuration records for an emulated controller and queues them for
 * synchronisation. Each override probes the host for an entity and treats a descriptor whose
 * EntityType is not the expected kind as "missing". For each missing one it builds an entity key,
 * fills a named parameter struct, serialises it into a WELLEVIO_NORLE_FDATA_T, adds the entry size
 * to a running byte total and marks the record dirty on the host. The list and its total then go
 * to SendBatchedEntries. The controller model decides which modules get records. Almost every loop
 * checks Processor.isRunning and returns early when it is false, which drops any records built in
 * that call but not yet sent.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System;
using System.Collections.Generic;

namespace Emulator
{
    /// <summary>
    /// Builds default panel configuration records and sends them for synchronisation. Each override
    /// skips entities that the host can already resolve. It then serialises a default record for
    /// each missing one, marks it dirty on the host and sends the records in batches.
    /// </summary>
    public sealed class PanelSyncJob : SyncBase
    {
        /// <summary>
        /// Only passes the controller to the base class; all host access in the overrides goes
        /// through the Host member.
        /// </summary>
        public PanelSyncJob(ControllerBase host) : base(host) { }

        /// <summary>
        /// Added to each loop index in SendUserRecords to form the user id, so with the default of
        /// 1000 the first emulated user is 1001. Being static and public, any change affects every
        /// instance and every later user sync.
        /// </summary>
        public static uint UserIdOffset = 1000u;

        /// <summary>
        /// Every override in this class sends through this method, so setting DonotSync silences
        /// all of them at once. The callers still call MarkRecordDirty before they get here, so
        /// suppressed records are marked dirty on the host but are never sent.
        /// </summary>
        protected override void SendBatchedEntries(List<WELLEVIO_NORLE_FDATA_T> records, int total_bytes)
        {
            if (!DonotSync)
            {
                base.SendBatchedEntries(records, total_bytes);
            }
        }

        /// <summary>
        /// Builds at most one record, for controller module 1. It sends it straight away, so the
        /// batch here always holds exactly one entry.
        /// </summary>
        protected override void SendControllerModuleRecord()
        {
            List<WELLEVIO_NORLE_FDATA_T> records = new List<WELLEVIO_NORLE_FDATA_T>();
            int total_bytes = 0;
            WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

            // The lookup returns a descriptor even when nothing matches; only an EntityType of
            // ET_MODULE counts as present. Anything else, including an empty descriptor, leads to
            // a new default record.
            if (Host.FindInputEntity(MOD_TYPES_T.MT_CONTROLLER, 1).Info.EntityType != ENTITY_ENUM_T.ET_MODULE)
            {
                IXLAVO.Integriti.IntegritiPlatformDefinitions.MODULE_T entity = new MODULE_T()
                {
                    m_mod_type = MOD_TYPES_T.MT_CONTROLLER,
                    m_mod_num = (MOD_RECORD_T)1
                };
                // The type tag is set apart from the initialiser; it is what later lookups compare
                // against, so without it the host would not resolve the entity as a module.
                entity.m_etf.Type = ENTITY_ENUM_T.ET_MODULE;

                ENTITY_T ENTITY = new ENTITY_T();
                // ENTITY_T is filled from the typed key and is used three times below: as the
                // record's entity, as the source of the name in other methods, and as the key of
                // the host-side descriptor.
                ENTITY.Set(entity);

                record.m_entity = ENTITY;
                // No extended entries follow, and the record state matches the header state set
                // below, so both mark the record as named.
                record.m_num_extended = 0;
                record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                MODULEP_T p = new MODULEP_T();
                // The name is the host's short serial plus "_CM1", so emulators with different
                // serials produce different names.
                p.m_cm_mod.m_np.Name = Host.GetShortSerial() + "_CM1";
                p.m_cm_mod.m_np.m_lan_type = MOD_TYPES_T.MT_CONTROLLER;
                p.m_cm_mod.m_np.m_header.m_file = STRUCT_TYPE_T.ST_MODULEP;
                p.m_cm_mod.m_np.m_header.m_item = 1;
                // The header size comes from the host directory's descriptor for ST_MODULEP, not
                // from the serialised byte count, so it tracks whatever length the directory
                // defines for that struct type.
                p.m_cm_mod.m_np.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_MODULEP).Length;
                p.m_cm_mod.m_np.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                // Stamping the host's database version ties the record to the schema the host is
                // currently using.
                p.m_cm_mod.m_np.m_header.m_db_version = Host.Dbversion;
                // The door, door-device and reader tables are filled only for the IR350 model;
                // other models send the controller module with default tables.
                if (Host.ControllerModel == DET_MODEL_T.IR350)
                {
                    // Four door programs numbered 1 to 4 go into slots 0 to 3, so slot n always
                    // holds door n+1.
                    DOOR_PROG_T d0 = new DOOR_PROG_T();
                    d0.m_door = (DOORS_T)1;
                    DOOR_PROG_T d1 = new DOOR_PROG_T();
                    d1.m_door = (DOORS_T)2;
                    DOOR_PROG_T d2 = new DOOR_PROG_T();
                    d2.m_door = (DOORS_T)3;
                    DOOR_PROG_T d3 = new DOOR_PROG_T();
                    d3.m_door = (DOORS_T)4;

                    p.m_cm_mod.m_door_prog[0] = d0;
                    p.m_cm_mod.m_door_prog[1] = d1;
                    p.m_cm_mod.m_door_prog[2] = d2;
                    p.m_cm_mod.m_door_prog[3] = d3;

                    DOOR_DEVICE_MAP_T dev0 = new DOOR_DEVICE_MAP_T();
                    DOOR_DEVICE_MAP_T dev1 = new DOOR_DEVICE_MAP_T();
                    DOOR_DEVICE_MAP_T dev2 = new DOOR_DEVICE_MAP_T();
                    DOOR_DEVICE_MAP_T dev3 = new DOOR_DEVICE_MAP_T();

                    // The first two doors are mapped to TR-type devices and the last two to
                    // IR-type devices.
                    dev0.m_type = DOOR_DEVICES_T.DEV_TYPE_TR;
                    dev1.m_type = DOOR_DEVICES_T.DEV_TYPE_TR;
                    dev2.m_type = DOOR_DEVICES_T.DEV_TYPE_IR;
                    dev3.m_type = DOOR_DEVICES_T.DEV_TYPE_IR;

                    // The addresses pair with the types above: TR devices at 1 and 2, IR devices
                    // at 33 and 34.
                    dev0.m_address = 1;
                    dev1.m_address = 2;
                    dev2.m_address = 33;
                    dev3.m_address = 34;

                    p.m_cm_mod.m_door_map[0] = dev0;
                    p.m_cm_mod.m_door_map[1] = dev1;
                    p.m_cm_mod.m_door_map[2] = dev2;
                    p.m_cm_mod.m_door_map[3] = dev3;

                    RDR_T r0 = new RDR_T();
                    RDR_T r1 = new RDR_T();
                    RDR_T r2 = new RDR_T();
                    RDR_T r3 = new RDR_T();
                    RDR_T r4 = new RDR_T();
                    RDR_T r5 = new RDR_T();
                    RDR_T r6 = new RDR_T();
                    RDR_T r7 = new RDR_T();

                    // The eight reader slots cover the COM and AUX locations, each in an OUT and
                    // an IN direction, for both TR and IR. The order is TR COM, IR COM, TR AUX, IR
                    // AUX.
                    r0.m_rdr_location = RDR_RLOC_T.RDR_LOC_TR_COM_OUT;
                    r1.m_rdr_location = RDR_RLOC_T.RDR_LOC_TR_COM_IN;
                    r2.m_rdr_location = RDR_RLOC_T.RDR_LOC_IR_COM_OUT;
                    r3.m_rdr_location = RDR_RLOC_T.RDR_LOC_IR_COM_IN;
                    r4.m_rdr_location = RDR_RLOC_T.RDR_LOC_TR_AUX_OUT;
                    r5.m_rdr_location = RDR_RLOC_T.RDR_LOC_TR_AUX_IN;
                    r6.m_rdr_location = RDR_RLOC_T.RDR_LOC_IR_AUX_OUT;
                    r7.m_rdr_location = RDR_RLOC_T.RDR_LOC_IR_AUX_IN;

                    // Every reader slot gets the same purpose value; only location and address
                    // differ between slots.
                    r0.m_rdr_purpose = RDR_PURPOSE_T.RDR_PURP_COST_REDUCED;
                    r1.m_rdr_purpose = RDR_PURPOSE_T.RDR_PURP_COST_REDUCED;
                    r2.m_rdr_purpose = RDR_PURPOSE_T.RDR_PURP_COST_REDUCED;
                    r3.m_rdr_purpose = RDR_PURPOSE_T.RDR_PURP_COST_REDUCED;
                    r4.m_rdr_purpose = RDR_PURPOSE_T.RDR_PURP_COST_REDUCED;
                    r5.m_rdr_purpose = RDR_PURPOSE_T.RDR_PURP_COST_REDUCED;
                    r6.m_rdr_purpose = RDR_PURPOSE_T.RDR_PURP_COST_REDUCED;
                    r7.m_rdr_purpose = RDR_PURPOSE_T.RDR_PURP_COST_REDUCED;

                    p.m_cm_mod.m_rdr[0] = r0;
                    p.m_cm_mod.m_rdr[1] = r1;
                    p.m_cm_mod.m_rdr[2] = r2;
                    p.m_cm_mod.m_rdr[3] = r3;
                    p.m_cm_mod.m_rdr[4] = r4;
                    p.m_cm_mod.m_rdr[5] = r5;
                    p.m_cm_mod.m_rdr[6] = r6;
                    p.m_cm_mod.m_rdr[7] = r7;

                    READER_DEVICE_MAP_T rdevmap0 = new READER_DEVICE_MAP_T();
                    READER_DEVICE_MAP_T rdevmap1 = new READER_DEVICE_MAP_T();
                    READER_DEVICE_MAP_T rdevmap2 = new READER_DEVICE_MAP_T();
                    READER_DEVICE_MAP_T rdevmap3 = new READER_DEVICE_MAP_T();
                    READER_DEVICE_MAP_T rdevmap4 = new READER_DEVICE_MAP_T();
                    READER_DEVICE_MAP_T rdevmap5 = new READER_DEVICE_MAP_T();
                    READER_DEVICE_MAP_T rdevmap6 = new READER_DEVICE_MAP_T();
                    READER_DEVICE_MAP_T rdevmap7 = new READER_DEVICE_MAP_T();

                    // The reader map puts TR readers at addresses 1 to 4 and IR readers at 33, 34,
                    // 49 and 50. This differs from the map SendIntelligentReaderModuleRecords
                    // builds, which has TR at 1 and 2 and IR at 33, 34, 49, 50, 65 and 66.
                    rdevmap0.m_address = 1;
                    rdevmap1.m_address = 2;
                    rdevmap2.m_address = 3;
                    rdevmap3.m_address = 4;
                    rdevmap4.m_address = 33;
                    rdevmap5.m_address = 34;
                    rdevmap6.m_address = 49;
                    rdevmap7.m_address = 50;

                    rdevmap0.m_type = READER_DEVICES_T.RDR_TYPE_TR;
                    rdevmap1.m_type = READER_DEVICES_T.RDR_TYPE_TR;
                    rdevmap2.m_type = READER_DEVICES_T.RDR_TYPE_TR;
                    rdevmap3.m_type = READER_DEVICES_T.RDR_TYPE_TR;
                    rdevmap4.m_type = READER_DEVICES_T.RDR_TYPE_IR;
                    rdevmap5.m_type = READER_DEVICES_T.RDR_TYPE_IR;
                    rdevmap6.m_type = READER_DEVICES_T.RDR_TYPE_IR;
                    rdevmap7.m_type = READER_DEVICES_T.RDR_TYPE_IR;

                    p.m_cm_mod.m_reader_map[0] = rdevmap0;
                    p.m_cm_mod.m_reader_map[1] = rdevmap1;
                    p.m_cm_mod.m_reader_map[2] = rdevmap2;
                    p.m_cm_mod.m_reader_map[3] = rdevmap3;
                    p.m_cm_mod.m_reader_map[4] = rdevmap4;
                    p.m_cm_mod.m_reader_map[5] = rdevmap5;
                    p.m_cm_mod.m_reader_map[6] = rdevmap6;
                    p.m_cm_mod.m_reader_map[7] = rdevmap7;
                }

                // Only the m_cm_mod member is serialised, so the record data is the
                // controller-module sub-structure rather than the whole MODULEP_T.
                byte[] data = CommonCodebase.ToBytes(p.m_cm_mod);
                record.Update_m_data(data);

                // The entry size counts the serialised data plus 8 bytes; for example, 120 bytes
                // of data give an entry size of 128. The total passed to SendBatchedEntries is the
                // sum of these entry sizes.
                record.m_entry_size = (ushort)(8 + data.Length);
                total_bytes += record.m_entry_size;
                records.Add(record);

                // The host-side descriptor holds the same key and the same bytes that were queued,
                // so the host's view of the record matches what is sent.
                EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                e.RecordData = data;
                // The record is marked dirty before it is sent, and this happens even when
                // DonotSync later stops the send.
                Host.MarkRecordDirty(new SortedEntityRecord(e));

                // This check sits inside the missing-module branch, so nothing is sent when the
                // controller module already exists.
                if (records.Count > 0)
                {
                    SendBatchedEntries(records, total_bytes);
                }
            }
        }

        /// <summary>
        /// Creates comms task 1 with an Insight comms type, but only when the host cannot resolve
        /// it.
        /// </summary>
        protected override void SendCommsTaskRecords()
        {
            List<WELLEVIO_NORLE_FDATA_T> records = new List<WELLEVIO_NORLE_FDATA_T>();
            int total_bytes = 0;
            WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

            // The running check sits inside this branch. An existing task returns without touching
            // Processor.isRunning.
            if (Host.FindEntityDescriptor(ENTITY_ENUM_T.ET_CTASK, 1).Info.EntityType != ENTITY_ENUM_T.ET_CTASK)
            {
                if (!Processor.isRunning)
                {
                    return;
                }

                IXLAVO.Integriti.IntegritiPlatformDefinitions.CTASK_T entity = new CTASK_T()
                {
                    m_num = 1
                };
                entity.m_etf.Type = ENTITY_ENUM_T.ET_CTASK;

                ENTITY_T ENTITY = new ENTITY_T();
                ENTITY.Set(entity);

                record.m_entity = ENTITY;
                record.m_num_extended = 0;
                record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                CTASKP_T p = new CTASKP_T();
                // Only the comms type inside the Insight program block is set; the rest of the
                // program keeps the defaults of a new CTASKP_T.
                p.m_prog.m_insight_prog.m_ctcommon.m_type = CTYPE_T.CT_INSIGHT;
                p.m_header.m_file = STRUCT_TYPE_T.ST_CTASKP;
                p.m_header.m_item = 1;
                p.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_CTASKP).Length;
                p.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                p.m_header.m_db_version = Host.Dbversion;

                // Unlike the module methods, the whole CTASKP_T is serialised, because the header
                // lives directly on it.
                byte[] data = CommonCodebase.ToBytes(p);
                record.Update_m_data(data);

                record.m_entry_size = (ushort)(8 + data.Length);
                total_bytes += record.m_entry_size;
                records.Add(record);

                EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                e.RecordData = data;
                Host.MarkRecordDirty(new SortedEntityRecord(e));
            }
            // When the task already exists the list stays empty, so this send is skipped.
            if (records.Count > 0)
            {
                SendBatchedEntries(records, total_bytes);
            }
        }

        /// <summary>
        /// Holidays 1 to 8 are checked one by one. All missing ones are collected into a single
        /// batch that is sent after the loop.
        /// </summary>
        protected override void SendHolidayRecords()
        {
            List<WELLEVIO_NORLE_FDATA_T> records = new List<WELLEVIO_NORLE_FDATA_T>();
            int total_bytes = 0;
            for (byte i = 1; i <= 8; i++)
            {
                // A stop request during the loop returns before the final send. Holidays already
                // built in this call stay marked dirty on the host but are never queued.
                if (!Processor.isRunning)
                {
                    return;
                }

                WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

                // A lookup whose descriptor is not of type ET_HOLIDAY counts as a missing holiday;
                // existing holidays are left untouched.
                if (Host.FindEntityDescriptor(ENTITY_ENUM_T.ET_HOLIDAY, i).Info.EntityType != ENTITY_ENUM_T.ET_HOLIDAY)
                {
                    IXLAVO.Integriti.IntegritiPlatformDefinitions.HOLIDAY_T entity = new HOLIDAY_T()
                    {
                        m_num = (HOLIDAY_RECORD_T)i
                    };
                    entity.m_etf.Type = ENTITY_ENUM_T.ET_HOLIDAY;

                    ENTITY_T ENTITY = new ENTITY_T();
                    ENTITY.Set(entity);

                    record.m_entity = ENTITY;
                    record.m_num_extended = 0;
                    record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                    // Holiday i is named the short serial followed by "_Holiday " and the number,
                    // for example "_Holiday 3" for i = 3.
                    var p = new HOLIDAYP_T { Name = Host.GetShortSerial() + "_Holiday " + i };
                    p.m_header.m_file = STRUCT_TYPE_T.ST_HOLIDAYP;
                    p.m_header.m_item = i;
                    p.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_HOLIDAYP).Length;
                    p.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                    p.m_header.m_db_version = Host.Dbversion;
                    // Start and stop share year, month and hour and differ only in day (2 versus
                    // 3). The month is the holiday number, so holiday 5 runs from day 2 to day 3
                    // of month 5.
                    p.m_start.m_day = 2;
                    p.m_start.m_year = 10;
                    p.m_start.m_month = i;
                    p.m_start.m_hour = 1;
                    p.m_stop.m_day = 3;
                    p.m_stop.m_year = 10;
                    p.m_stop.m_month = i;
                    p.m_stop.m_hour = 1;

                    byte[] data = CommonCodebase.ToBytes(p);
                    record.Update_m_data(data);

                    record.m_entry_size = (ushort)(8 + data.Length);
                    total_bytes += record.m_entry_size;
                    records.Add(record);

                    EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                    e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                    e.RecordData = data;
                    Host.MarkRecordDirty(new SortedEntityRecord(e));
                }
            }
            // The batch holds between zero and eight entries, and an empty batch is not sent.
            if (records.Count > 0)
            {
                SendBatchedEntries(records, total_bytes);
            }
        }

        /// <summary>
        /// Built the same way as the holidays: schedules 1 to 8, each missing one added to a single
        /// batch sent at the end.
        /// </summary>
        protected override void SendScheduleRecords()
        {
            List<WELLEVIO_NORLE_FDATA_T> records = new List<WELLEVIO_NORLE_FDATA_T>();
            int total_bytes = 0;
            for (byte i = 1; i <= 8; i++)
            {
                if (!Processor.isRunning)
                {
                    return;
                }

                WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

                if (Host.FindEntityDescriptor(ENTITY_ENUM_T.ET_SCHEDULE, i).Info.EntityType != ENTITY_ENUM_T.ET_SCHEDULE)
                {
                    IXLAVO.Integriti.IntegritiPlatformDefinitions.SCHEDULE_T entity = new SCHEDULE_T()
                    {
                        m_num = (SCHEDULE_RECORD_T)i
                    };
                    entity.m_etf.Type = ENTITY_ENUM_T.ET_SCHEDULE;

                    ENTITY_T ENTITY = new ENTITY_T();
                    ENTITY.Set(entity);

                    record.m_entity = ENTITY;
                    record.m_num_extended = 0;
                    record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                    // The name follows the same serial-prefixed pattern with "_Schedule " and the
                    // number.
                    var p = new SCHEDULEP_T { Name = Host.GetShortSerial() + "_Schedule " + i };
                    p.m_header.m_file = STRUCT_TYPE_T.ST_SCHEDULEP;
                    p.m_header.m_item = i;
                    p.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_SCHEDULEP).Length;
                    p.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                    p.m_header.m_db_version = Host.Dbversion;
                    // The date fields match the holiday defaults: month equals the schedule
                    // number, day 2 to day 3, hour 1.
                    p.m_start.m_day = 2;
                    p.m_start.m_year = 10;
                    p.m_start.m_month = i;
                    p.m_start.m_hour = 1;
                    p.m_stop.m_day = 3;
                    p.m_stop.m_year = 10;
                    p.m_stop.m_month = i;
                    p.m_stop.m_hour = 1;
                    // Monday is OR-ed into the day flags, so any flags already present in a new
                    // SCHEDULEP_T are kept.
                    p.m_dow |= DAY_FLAGS_T.Monday;

                    byte[] data = CommonCodebase.ToBytes(p);
                    record.Update_m_data(data);

                    record.m_entry_size = (ushort)(8 + data.Length);
                    total_bytes += record.m_entry_size;
                    records.Add(record);

                    EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                    e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                    e.RecordData = data;
                    Host.MarkRecordDirty(new SortedEntityRecord(e));
                }
            }
            if (records.Count > 0)
            {
                SendBatchedEntries(records, total_bytes);
            }
        }

        /// <summary>
        /// Time periods 1 to 8 are created when missing and sent together in one batch after the
        /// loop.
        /// </summary>
        protected override void SendTimePeriodRecords()
        {
            List<WELLEVIO_NORLE_FDATA_T> records = new List<WELLEVIO_NORLE_FDATA_T>();
            int total_bytes = 0;
            for (byte i = 1; i <= 8; i++)
            {
                if (!Processor.isRunning)
                {
                    return;
                }

                WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

                if (Host.FindEntityDescriptor(ENTITY_ENUM_T.ET_TPERIOD, i).Info.EntityType != ENTITY_ENUM_T.ET_TPERIOD)
                {
                    IXLAVO.Integriti.IntegritiPlatformDefinitions.TPERIOD_T entity = new TPERIOD_T()
                    {
                        m_num = (TPERIOD_RECORD_T)i
                    };
                    entity.m_etf.Type = ENTITY_ENUM_T.ET_TPERIOD;

                    ENTITY_T ENTITY = new ENTITY_T();
                    ENTITY.Set(entity);

                    record.m_entity = ENTITY;
                    record.m_num_extended = 0;
                    record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                    var p = new TPERIODP_T { Name = Host.GetShortSerial() + "_Time_Period " + i };
                    p.m_header.m_file = STRUCT_TYPE_T.ST_TPERIODP;
                    p.m_header.m_item = i;
                    p.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_TPERIODP).Length;
                    p.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                    p.m_header.m_db_version = Host.Dbversion;

                    // Start and stop scale with the period number. Period 3 gets 300 and 600, and
                    // period 8 gets 800 and 1600, which stays well inside the ushort range.
                    TIMES_T times = new TIMES_T
                    {
                        m_start = (ushort)(100 * i),
                        m_stop = (ushort)(200 * i)
                    };
                    // Only the first times slot is filled; the other slots keep their defaults.
                    p.m_times[0] = times;

                    byte[] data = CommonCodebase.ToBytes(p);
                    record.Update_m_data(data);

                    record.m_entry_size = (ushort)(8 + data.Length);
                    total_bytes += record.m_entry_size;
                    records.Add(record);

                    EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                    e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                    e.RecordData = data;
                    Host.MarkRecordDirty(new SortedEntityRecord(e));
                }
            }
            if (records.Count > 0)
            {
                SendBatchedEntries(records, total_bytes);
            }
        }

        /// <summary>
        /// Creates one user per index from 1 to Host.NumberOfUsers. It flushes a batch whenever
        /// more than 1000 records build up, so large user counts are sent in several batches.
        /// </summary>
        protected override void SendUserRecords()
        {
            List<WELLEVIO_NORLE_FDATA_T> records = new List<WELLEVIO_NORLE_FDATA_T>();
            int total_bytes = 0;

            // The loop variable is a uint. When NumberOfUsers is 0 the loop body never runs,
            // nothing is sent, and the running check is never read.
            for (uint x = 1; x <= Host.NumberOfUsers; x++)
            {
                if (!Processor.isRunning)
                {
                    return;
                }

                WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();
                // The stored user id is shifted by UserIdOffset. With the default of 1000, index 1
                // becomes 1001 and index 50 becomes 1050.
                uint uid = x + UserIdOffset;

                // Users are looked up by the shifted id, so existing users in that range are
                // skipped and only the gaps are filled.
                if (Host.FindUserEntity(uid).Info.EntityType != ENTITY_ENUM_T.ET_USERID)
                {
                    // The id is split into three bytes, low to high. For 1001 (0x3E9) that gives
                    // m_lsb 0xE9, m_isb 0x03 and m_msb 0x00. Bits above the 24th are not stored.
                    IXLAVO.Integriti.IntegritiPlatformDefinitions.USERID_T entity = new USERID_T
                    {
                        m_lsb = (byte)(uid & 0xFF),
                        m_isb = (byte)((uid >> 8) & 0xFF),
                        m_msb = (byte)((uid >> 0x10) & 0xFF),
                    };
                    entity.m_etf.Type = ENTITY_ENUM_T.ET_USERID;

                    ENTITY_T ENTITY = new ENTITY_T();
                    ENTITY.Set(entity);

                    record.m_entity = ENTITY;
                    record.m_num_extended = 0;
                    record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                    // Ordinary users are named "EM_User" plus their shifted id, for example
                    // "EM_User 1001".
                    string mname = $"EM_User {uid}";
                    // The ids 1 and 2 are reached only when x + UserIdOffset equals them. With x
                    // starting at 1 that means an offset of 0 or 1; the default offset skips both.
                    if (uid == 1) mname = "Installer";
                    if (uid == 2) mname = "Master";

                    var p = new USERP_T { Name = mname };
                    p.m_header.m_file = STRUCT_TYPE_T.ST_USERP;
                    // The header item is the id cut to 16 bits, so ids above 65535 wrap in the
                    // header while the entity key above keeps 24 bits.
                    p.m_header.m_item = (ushort)uid;
                    p.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_USERP).Length;
                    p.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                    p.m_header.m_db_version = Host.Dbversion;
                    // Only ids 1 and 2 get a PIN, each built by passing a fixed value to
                    // PinEncoder.Encode; every other user keeps the default PIN field.
                    if (uid == 1) p.m_security_pin = PinEncoder.Encode(301989888u);
                    if (uid == 2) p.m_security_pin = PinEncoder.Encode(318767104u);

                    byte[] data = CommonCodebase.ToBytes(p);
                    record.Update_m_data(data);

                    record.m_entry_size = (ushort)(8 + data.Length);
                    total_bytes += record.m_entry_size;
                    records.Add(record);

                    EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                    e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                    e.RecordData = data;
                    Host.MarkRecordDirty(new SortedEntityRecord(e));
                }
                

                // The flush fires at 1001 records, not 1000. The count is checked after each index
                // whether or not a record was added.
                if (records.Count > 1000)
                {
                    SendBatchedEntries(records, total_bytes);
                    // A new list is made after the flush rather than clearing the old one, so the
                    // list handed to SendBatchedEntries is never changed afterwards.
                    records = new List<WELLEVIO_NORLE_FDATA_T>();
                    total_bytes = 0;
                }
            }

            // This sends whatever is left after the last flush; it is skipped when the count was
            // an exact flush point or nothing was missing.
            if (records.Count > 0)
            {
                SendBatchedEntries(records, total_bytes);
            }
        }

        /// <summary>
        /// The inputs sent depend on the model. An IR350 gets up to 99 inputs on controller module
        /// 1. Other models get 21 inputs on each TR reader module and 72 on each IR reader module.
        /// Both paths then add 48 inputs for each expansion module.
        /// </summary>
        protected override void SendInputRecords()
        {
            if (Host.ControllerModel == DET_MODEL_T.IR350)
            {
                List<WELLEVIO_NORLE_FDATA_T> mod_zero_records = new List<WELLEVIO_NORLE_FDATA_T>();
                int mod_zero_total_bytes = 0;
                // All 99 controller inputs share one batch that is sent after the loop. A stop
                // request inside the loop drops that whole batch.
                for (byte i = 1; i <= 99; i++)
                {
                    if (!Processor.isRunning)
                    {
                        return;
                    }

                    WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

                    // Inputs are looked up by module type, module number and input number; only a
                    // result of type ET_INPUT counts as present.
                    if (Host.FindInputByAddress(MOD_TYPES_T.MT_CONTROLLER, 1, i).Info.EntityType != ENTITY_ENUM_T.ET_INPUT)
                    {
                        IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T entity = new INPUT_T()
                        {
                            m_mod_type = MOD_TYPES_T.MT_CONTROLLER,
                            m_mod_num = (MOD_RECORD_T)1,
                            m_input_num = (INPUT_RECORD_T)i
                        };
                        entity.m_etf.Type = ENTITY_ENUM_T.ET_INPUT;

                        ENTITY_T ENTITY = new ENTITY_T();
                        ENTITY.Set(entity);

                        record.m_entity = ENTITY;
                        record.m_num_extended = 0;
                        record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                        // The name comes from Host.FormatEntityName for the new key, so input
                        // names follow the host's own naming rule rather than the serial-prefix
                        // pattern.
                        var p = new INPUTP_T { Name = Host.FormatEntityName(ENTITY) };
                        p.m_header.m_file = STRUCT_TYPE_T.ST_INPUTP;
                        // The header item is the input number within its module, not a number that
                        // runs across all modules.
                        p.m_header.m_item = i;
                        p.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_INPUTP).Length;
                        p.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                        p.m_header.m_db_version = Host.Dbversion;

                        byte[] data = CommonCodebase.ToBytes(p);
                        record.Update_m_data(data);

                        record.m_entry_size = (ushort)(8 + data.Length);
                        mod_zero_total_bytes += record.m_entry_size;
                        mod_zero_records.Add(record);

                        EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                        e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                        e.RecordData = data;
                        Host.MarkRecordDirty(new SortedEntityRecord(e));
                    }
                }
                // The controller inputs are sent as one batch, and then control falls through to
                // the expansion module loop below.
                if (mod_zero_records.Count > 0)
                {
                    SendBatchedEntries(mod_zero_records, mod_zero_total_bytes);
                }
            }
            else
            {
                // TR reader module numbers run from 1 to Host.NumberOfAreas, and each module is
                // sent as its own batch. For example, NumberOfAreas = 2 gives up to 42 input
                // records in two sends.
                for (int i = 1; i <= Host.NumberOfAreas; i++)
                {
                    if (!Processor.isRunning)
                    {
                        return;
                    }

                    // The list and total are reset for each module, so a batch never mixes inputs
                    // from different modules.
                    List<WELLEVIO_NORLE_FDATA_T> module_records = new List<WELLEVIO_NORLE_FDATA_T>();
                    int module_total_bytes = 0;
                    // Each TR reader module gets inputs 1 to 21. There is no running check inside
                    // this inner loop; the check happens only once per module.
                    for (byte j = 1; j <= 21; j++)
                    {
                        WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

                        if (Host.FindInputByAddress(MOD_TYPES_T.TR_READER_MOD, i, j).Info.EntityType != ENTITY_ENUM_T.ET_INPUT)
                        {
                            IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T entity = new INPUT_T()
                            {
                                m_mod_type = MOD_TYPES_T.TR_READER_MOD,
                                m_mod_num = (MOD_RECORD_T)i,
                                m_input_num = (INPUT_RECORD_T)j
                            };
                            entity.m_etf.Type = ENTITY_ENUM_T.ET_INPUT;

                            ENTITY_T ENTITY = new ENTITY_T();
                            ENTITY.Set(entity);

                            record.m_entity = ENTITY;
                            record.m_num_extended = 0;
                            record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                            var p = new INPUTP_T { Name = Host.FormatEntityName(ENTITY) };
                            p.m_header.m_file = STRUCT_TYPE_T.ST_INPUTP;
                            p.m_header.m_item = j;
                            p.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_INPUTP).Length;
                            p.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                            p.m_header.m_db_version = Host.Dbversion;

                            byte[] data = CommonCodebase.ToBytes(p);
                            record.Update_m_data(data);

                            record.m_entry_size = (ushort)(8 + data.Length);
                            module_total_bytes += record.m_entry_size;
                            module_records.Add(record);

                            EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                            e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                            e.RecordData = data;
                            Host.MarkRecordDirty(new SortedEntityRecord(e));
                        }
                    }
                    // A module whose 21 inputs all exist produces an empty list, and nothing is
                    // sent for it.
                    if (module_records.Count > 0)
                    {
                        SendBatchedEntries(module_records, module_total_bytes);
                    }
                }

                // Thread.Sleep(1) pauses this thread for at least about a millisecond before the
                // IR reader modules start.
                System.Threading.Thread.Sleep(1);

                // IR reader module numbers run from 1 to Host.NumberOfZones, again with one batch
                // per module.
                for (int i = 1; i <= Host.NumberOfZones; i++)
                {
                    if (!Processor.isRunning)
                    {
                        return;
                    }

                    List<WELLEVIO_NORLE_FDATA_T> module_records = new List<WELLEVIO_NORLE_FDATA_T>();
                    int module_total_bytes = 0;

                    // Each IR reader module gets inputs 1 to 72.
                    for (byte j = 1; j <= 72; j++)
                    {
                        WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

                        if (Host.FindInputByAddress(MOD_TYPES_T.IR_READER_MOD, i, j).Info.EntityType != ENTITY_ENUM_T.ET_INPUT)
                        {
                            IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T entity = new INPUT_T()
                            {
                                m_mod_type = MOD_TYPES_T.IR_READER_MOD,
                                m_mod_num = (MOD_RECORD_T)i,
                                m_input_num = (INPUT_RECORD_T)j
                            };
                            entity.m_etf.Type = ENTITY_ENUM_T.ET_INPUT;

                            ENTITY_T ENTITY = new ENTITY_T();
                            ENTITY.Set(entity);

                            record.m_entity = ENTITY;
                            record.m_num_extended = 0;
                            record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                            var p = new INPUTP_T { Name = Host.FormatEntityName(ENTITY) };
                            p.m_header.m_file = STRUCT_TYPE_T.ST_INPUTP;
                            p.m_header.m_item = j;
                            p.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_INPUTP).Length;
                            p.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                            p.m_header.m_db_version = Host.Dbversion;

                            byte[] data = CommonCodebase.ToBytes(p);
                            record.Update_m_data(data);

                            record.m_entry_size = (ushort)(8 + data.Length);
                            module_total_bytes += record.m_entry_size;
                            module_records.Add(record);

                            EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                            e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                            e.RecordData = data;
                            Host.MarkRecordDirty(new SortedEntityRecord(e));
                        }
                    }
                    if (module_records.Count > 0)
                    {
                        SendBatchedEntries(module_records, module_total_bytes);
                    }
                }
            }

            // Both model paths reach this point unless a stop request returned early. Expansion
            // modules are processed for every model.
            System.Threading.Thread.Sleep(1);
            // Expansion module numbers run from 1 to Host.ControllerCode. When that value is 0 or
            // less, no expansion inputs are built.
            for (int i = 1; i <= Host.ControllerCode; i++)
            {
                if (!Processor.isRunning)
                {
                    return;
                }

                List<WELLEVIO_NORLE_FDATA_T> module_records = new List<WELLEVIO_NORLE_FDATA_T>();
                int module_total_bytes = 0;
                // Each expansion module gets inputs 1 to 48, and each module is sent as its own
                // batch.
                for (byte j = 1; j <= 48; j++)
                {
                    WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

                    if (Host.FindInputByAddress(MOD_TYPES_T.TR_EXPANSION_MOD, i, j).Info.EntityType != ENTITY_ENUM_T.ET_INPUT)
                    {
                        IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T entity = new INPUT_T()
                        {
                            m_mod_type = MOD_TYPES_T.TR_EXPANSION_MOD,
                            m_mod_num = (MOD_RECORD_T)i,
                            m_input_num = (INPUT_RECORD_T)j
                        };
                        entity.m_etf.Type = ENTITY_ENUM_T.ET_INPUT;

                        ENTITY_T ENTITY = new ENTITY_T();
                        ENTITY.Set(entity);

                        record.m_entity = ENTITY;
                        record.m_num_extended = 0;
                        record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                        var p = new INPUTP_T { Name = Host.FormatEntityName(ENTITY) };
                        p.m_header.m_file = STRUCT_TYPE_T.ST_INPUTP;
                        p.m_header.m_item = j;
                        p.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_INPUTP).Length;
                        p.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                        p.m_header.m_db_version = Host.Dbversion;

                        byte[] data = CommonCodebase.ToBytes(p);
                        record.Update_m_data(data);

                        record.m_entry_size = (ushort)(8 + data.Length);
                        module_total_bytes += record.m_entry_size;
                        module_records.Add(record);

                        EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                        e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                        e.RecordData = data;
                        Host.MarkRecordDirty(new SortedEntityRecord(e));
                    }
                }
                if (module_records.Count > 0)
                {
                    SendBatchedEntries(module_records, module_total_bytes);
                }
            }
        }

        /// <summary>
        /// Follows the same layout as SendInputRecords but for auxiliaries. An IR350 gets 32 on
        /// controller module 1; other models get 8 per TR reader module and 16 per IR reader
        /// module. Both paths then add 32 per expansion module.
        /// </summary>
        protected override void SendAuxiliaryRecords()
        {
            if (Host.ControllerModel == DET_MODEL_T.IR350)
            {
                List<WELLEVIO_NORLE_FDATA_T> mod_zero_records = new List<WELLEVIO_NORLE_FDATA_T>();
                int mod_zero_total_bytes = 0;
                // All controller auxiliaries go into one batch that is sent after the loop.
                for (byte i = 1; i <= 32; i++)
                {
                    if (!Processor.isRunning)
                    {
                        return;
                    }

                    WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

                    // Auxiliaries are looked up by module type, module number and aux number;
                    // anything other than an ET_AUX descriptor counts as missing.
                    if (Host.FindAuxByAddress(MOD_TYPES_T.MT_CONTROLLER, 1, i).Info.EntityType != ENTITY_ENUM_T.ET_AUX)
                    {
                        IXLAVO.Integriti.IntegritiPlatformDefinitions.AUX_T entity = new AUX_T()
                        {
                            m_mod_type = MOD_TYPES_T.MT_CONTROLLER,
                            m_mod_num = (MOD_RECORD_T)1,
                            m_aux_num = (AUX_RECORD_T)i
                        };
                        entity.m_etf.Type = ENTITY_ENUM_T.ET_AUX;

                        ENTITY_T ENTITY = new ENTITY_T();
                        ENTITY.Set(entity);

                        record.m_entity = ENTITY;
                        record.m_num_extended = 0;
                        record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                        AUXP_T p = new AUXP_T();
                        // Auxiliaries 17 to 24 take hardware string names, and the rest use the
                        // host's entity name format.
                        if ((i >= 17) && (i <= 24))
                        {
                            // The string index is i - 17, so auxiliary 17 maps to index 0 and
                            // auxiliary 24 maps to index 7 starting from IR200_RELAY1.
                            p.Name = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IR200_RELAY1, i - 17);
                        }
                        else
                        {
                            p.Name = Host.FormatEntityName(ENTITY);
                        }
                        p.m_header.m_file = STRUCT_TYPE_T.ST_AUXP;
                        p.m_header.m_item = i;
                        p.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_AUXP).Length;
                        p.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                        p.m_header.m_db_version = Host.Dbversion;

                        byte[] data = CommonCodebase.ToBytes(p);
                        record.Update_m_data(data);

                        record.m_entry_size = (ushort)(8 + data.Length);
                        mod_zero_total_bytes += record.m_entry_size;
                        mod_zero_records.Add(record);

                        EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                        e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                        e.RecordData = data;
                        Host.MarkRecordDirty(new SortedEntityRecord(e));
                    }
                }
                if (mod_zero_records.Count > 0)
                {
                    SendBatchedEntries(mod_zero_records, mod_zero_total_bytes);
                }
            }
            else
            {
                // TR reader module numbers run from 1 to Host.NumberOfAreas, and each module's
                // auxiliaries are sent as one batch.
                for (int i = 1; i <= Host.NumberOfAreas; i++)
                {
                    if (!Processor.isRunning)
                    {
                        return;
                    }

                    List<WELLEVIO_NORLE_FDATA_T> module_records = new List<WELLEVIO_NORLE_FDATA_T>();
                    int module_total_bytes = 0;
                    // Each TR reader module gets auxiliaries 1 to 8.
                    for (byte j = 1; j <= 8; j++)
                    {
                        WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

                        if (Host.FindAuxByAddress(MOD_TYPES_T.TR_READER_MOD, i, j).Info.EntityType != ENTITY_ENUM_T.ET_AUX)
                        {
                            IXLAVO.Integriti.IntegritiPlatformDefinitions.AUX_T entity = new AUX_T()
                            {
                                m_mod_type = MOD_TYPES_T.TR_READER_MOD,
                                m_mod_num = (MOD_RECORD_T)i,
                                m_aux_num = (AUX_RECORD_T)j
                            };
                            entity.m_etf.Type = ENTITY_ENUM_T.ET_AUX;

                            ENTITY_T ENTITY = new ENTITY_T();
                            ENTITY.Set(entity);

                            record.m_entity = ENTITY;
                            record.m_num_extended = 0;
                            record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                            // The hardware string index is j - 1 from READER_AUX1, so auxiliary 1
                            // takes index 0 and auxiliary 8 takes index 7.
                            var p = new AUXP_T { Name = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.READER_AUX1, j - 1) };
                            p.m_header.m_file = STRUCT_TYPE_T.ST_AUXP;
                            p.m_header.m_item = j;
                            p.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_AUXP).Length;
                            p.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                            p.m_header.m_db_version = Host.Dbversion;

                            byte[] data = CommonCodebase.ToBytes(p);
                            record.Update_m_data(data);

                            record.m_entry_size = (ushort)(8 + data.Length);
                            module_total_bytes += record.m_entry_size;
                            module_records.Add(record);

                            EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                            e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                            e.RecordData = data;
                            Host.MarkRecordDirty(new SortedEntityRecord(e));
                        }

                    }
                    if (module_records.Count > 0)
                    {
                        SendBatchedEntries(module_records, module_total_bytes);
                    }
                }

                // Thread.Sleep(1) pauses this thread briefly before the IR reader module
                // auxiliaries, matching the input method.
                System.Threading.Thread.Sleep(1);

                // IR reader module numbers run from 1 to Host.NumberOfZones, with one batch per
                // module.
                for (int i = 1; i <= Host.NumberOfZones; i++)
                {
                    if (!Processor.isRunning)
                    {
                        return;
                    }

                    List<WELLEVIO_NORLE_FDATA_T> module_records = new List<WELLEVIO_NORLE_FDATA_T>();
                    int module_total_bytes = 0;

                    // Each IR reader module gets 16 auxiliaries.
                    for (byte j = 1; j <= 16; j++)
                    {
                        WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

                        if (Host.FindAuxByAddress(MOD_TYPES_T.IR_READER_MOD, i, j).Info.EntityType != ENTITY_ENUM_T.ET_AUX)
                        {
                            IXLAVO.Integriti.IntegritiPlatformDefinitions.AUX_T entity = new AUX_T()
                            {
                                m_mod_type = MOD_TYPES_T.IR_READER_MOD,
                                m_mod_num = (MOD_RECORD_T)i,
                                m_aux_num = (AUX_RECORD_T)j
                            };
                            entity.m_etf.Type = ENTITY_ENUM_T.ET_AUX;

                            ENTITY_T ENTITY = new ENTITY_T();
                            ENTITY.Set(entity);

                            record.m_entity = ENTITY;
                            record.m_num_extended = 0;
                            record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                            // IR reader auxiliaries take names from IR200_RELAY1 at index j - 1,
                            // so this lookup uses indices 0 to 15, while the IR350 controller
                            // branch uses only 0 to 7.
                            var p = new AUXP_T { Name = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.IR200_RELAY1, j - 1) };
                            p.m_header.m_file = STRUCT_TYPE_T.ST_AUXP;
                            p.m_header.m_item = j;
                            p.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_AUXP).Length;
                            p.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                            p.m_header.m_db_version = Host.Dbversion;

                            byte[] data = CommonCodebase.ToBytes(p);
                            record.Update_m_data(data);

                            record.m_entry_size = (ushort)(8 + data.Length);
                            module_total_bytes += record.m_entry_size;
                            module_records.Add(record);

                            EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                            e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                            e.RecordData = data;
                            Host.MarkRecordDirty(new SortedEntityRecord(e));
                        }

                    }
                    if (module_records.Count > 0)
                    {
                        SendBatchedEntries(module_records, module_total_bytes);
                    }
                }
            }

            // This is reached from both model paths. Expansion auxiliaries are built for every
            // model, after a short Thread.Sleep(1) pause.
            System.Threading.Thread.Sleep(1);
            // Expansion module numbers run from 1 to Host.ControllerCode, and nothing is built
            // when that value is 0 or less.
            for (int i = 1; i <= Host.ControllerCode; i++)
            {
                if (!Processor.isRunning)
                {
                    return;
                }

                List<WELLEVIO_NORLE_FDATA_T> module_records = new List<WELLEVIO_NORLE_FDATA_T>();
                int module_total_bytes = 0;
                // Each expansion module gets auxiliaries 1 to 32.
                for (byte j = 1; j <= 32; j++)
                {
                    WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

                    if (Host.FindAuxByAddress(MOD_TYPES_T.TR_EXPANSION_MOD, i, j).Info.EntityType != ENTITY_ENUM_T.ET_AUX)
                    {
                        IXLAVO.Integriti.IntegritiPlatformDefinitions.AUX_T entity = new AUX_T()
                        {
                            m_mod_type = MOD_TYPES_T.TR_EXPANSION_MOD,
                            m_mod_num = (MOD_RECORD_T)i,
                            m_aux_num = (AUX_RECORD_T)j
                        };
                        entity.m_etf.Type = ENTITY_ENUM_T.ET_AUX;

                        ENTITY_T ENTITY = new ENTITY_T();
                        ENTITY.Set(entity);

                        record.m_entity = ENTITY;
                        record.m_num_extended = 0;
                        record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                        // Expansion auxiliaries use the host's entity name format rather than a
                        // hardware string.
                        var p = new AUXP_T { Name = Host.FormatEntityName(ENTITY) };
                        p.m_header.m_file = STRUCT_TYPE_T.ST_AUXP;
                        p.m_header.m_item = j;
                        p.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_AUXP).Length;
                        p.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                        p.m_header.m_db_version = Host.Dbversion;

                        byte[] data = CommonCodebase.ToBytes(p);
                        record.Update_m_data(data);

                        record.m_entry_size = (ushort)(8 + data.Length);
                        module_total_bytes += record.m_entry_size;
                        module_records.Add(record);

                        EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                        e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                        e.RecordData = data;
                        Host.MarkRecordDirty(new SortedEntityRecord(e));
                    }

                }
                if (module_records.Count > 0)
                {
                    SendBatchedEntries(module_records, module_total_bytes);
                }
            }
        }

        /// <summary>
        /// Creates TR reader module records only for the IR200 model; other models return without
        /// doing anything.
        /// </summary>
        protected override void SendReaderModuleRecords()
        {
            if (Host.ControllerModel == DET_MODEL_T.IR200)
            {
                List<WELLEVIO_NORLE_FDATA_T> records = new List<WELLEVIO_NORLE_FDATA_T>();
                int total_bytes = 0;
                // Module numbers run from 1 to Host.NumberOfAreas, and all missing modules are
                // collected into a single batch.
                for (byte i = 1; i <= Host.NumberOfAreas; i++)
                {
                    if (!Processor.isRunning)
                    {
                        return;
                    }

                    WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

                    // Modules are probed through FindInputEntity with the module type and number;
                    // only an ET_MODULE result counts as present.
                    if (Host.FindInputEntity(MOD_TYPES_T.TR_READER_MOD, i).Info.EntityType != ENTITY_ENUM_T.ET_MODULE)
                    {
                        MODULE_T entity = new MODULE_T()
                        {
                            m_mod_type = MOD_TYPES_T.TR_READER_MOD,
                            m_mod_num = (MOD_RECORD_T)i
                        };
                        entity.m_etf.Type = ENTITY_ENUM_T.ET_MODULE;

                        ENTITY_T ENTITY = new ENTITY_T();
                        ENTITY.Set(entity);

                        record.m_entity = ENTITY;
                        record.m_num_extended = 0;
                        record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                        MODULEP_T p = new MODULEP_T();
                        // The name is the short serial plus "_Reader " and the module number.
                        p.m_tr_mod.m_np.Name = Host.GetShortSerial() + "_Reader " + i;
                        p.m_tr_mod.m_np.m_lan_type = MOD_TYPES_T.TR_READER_MOD;
                        p.m_tr_mod.m_np.m_header.m_file = STRUCT_TYPE_T.ST_TR_READER_MODP;
                        p.m_tr_mod.m_np.m_header.m_item = i;
                        p.m_tr_mod.m_np.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_TR_READER_MODP).Length;
                        p.m_tr_mod.m_np.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                        p.m_tr_mod.m_np.m_header.m_db_version = Host.Dbversion;

                        // Only the m_tr_mod member is serialised, and its header uses the TR
                        // reader module struct type and descriptor length.
                        byte[] data = CommonCodebase.ToBytes(p.m_tr_mod);
                        record.Update_m_data(data);

                        record.m_entry_size = (ushort)(8 + data.Length);
                        total_bytes += record.m_entry_size;
                        records.Add(record);

                        EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                        e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                        e.RecordData = data;
                        Host.MarkRecordDirty(new SortedEntityRecord(e));
                    }
                }
                if (records.Count > 0)
                {
                    SendBatchedEntries(records, total_bytes);
                }
            }
        }

        /// <summary>
        /// Runs for every model. It creates expansion module records numbered 1 to
        /// Host.ControllerCode and sends all missing ones in one batch.
        /// </summary>
        protected override void SendExpanderModuleRecords()
        {
            List<WELLEVIO_NORLE_FDATA_T> records = new List<WELLEVIO_NORLE_FDATA_T>();
            int total_bytes = 0;
            for (byte i = 1; i <= Host.ControllerCode; i++)
            {
                if (!Processor.isRunning)
                {
                    return;
                }

                WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

                // Uses the same FindInputEntity probe as the reader modules, but with the
                // expansion module type.
                if (Host.FindInputEntity(MOD_TYPES_T.TR_EXPANSION_MOD, i).Info.EntityType != ENTITY_ENUM_T.ET_MODULE)
                {
                    MODULE_T entity = new MODULE_T()
                    {
                        m_mod_type = MOD_TYPES_T.TR_EXPANSION_MOD,
                        m_mod_num = (MOD_RECORD_T)i
                    };
                    entity.m_etf.Type = ENTITY_ENUM_T.ET_MODULE;

                    ENTITY_T ENTITY = new ENTITY_T();
                    ENTITY.Set(entity);

                    record.m_entity = ENTITY;
                    record.m_num_extended = 0;
                    record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                    MODULEP_T p = new MODULEP_T();
                    // The name and header are set on the m_tr_mod member, with the name made of
                    // the short serial plus "_Expander " and the module number.
                    p.m_tr_mod.m_np.Name = Host.GetShortSerial() + "_Expander " + i;
                    p.m_tr_mod.m_np.m_lan_type = MOD_TYPES_T.TR_EXPANSION_MOD;
                    p.m_tr_mod.m_np.m_header.m_file = STRUCT_TYPE_T.ST_TR_EXPANSION_MODP;
                    p.m_tr_mod.m_np.m_header.m_item = i;
                    p.m_tr_mod.m_np.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_TR_EXPANSION_MODP).Length;
                    p.m_tr_mod.m_np.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                    p.m_tr_mod.m_np.m_header.m_db_version = Host.Dbversion;

                    byte[] data = CommonCodebase.ToBytes(p.m_ze_mod);
                    record.Update_m_data(data);

                    record.m_entry_size = (ushort)(8 + data.Length);
                    total_bytes += record.m_entry_size;
                    records.Add(record);

                    EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                    e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                    e.RecordData = data;
                    Host.MarkRecordDirty(new SortedEntityRecord(e));
                }
            }
            if (records.Count > 0)
            {
                SendBatchedEntries(records, total_bytes);
            }
        }

        /// <summary>
        /// Creates IR reader module records only for the IR200 model. Each new module gets the
        /// four-door, eight-reader default layout.
        /// </summary>
        protected override void SendIntelligentReaderModuleRecords()
        {
            if (Host.ControllerModel == DET_MODEL_T.IR200)
            {
                List<WELLEVIO_NORLE_FDATA_T> records = new List<WELLEVIO_NORLE_FDATA_T>();
                int total_bytes = 0;
                // Module numbers run from 1 to Host.NumberOfZones, and all missing modules share
                // one batch.
                for (byte i = 1; i <= Host.NumberOfZones; i++)
                {
                    if (!Processor.isRunning)
                    {
                        return;
                    }

                    WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();
                    if (Host.FindInputEntity(MOD_TYPES_T.IR_READER_MOD, i).Info.EntityType != ENTITY_ENUM_T.ET_MODULE)
                    {
                        var entity = new MODULE_T
                        {
                            m_mod_type = MOD_TYPES_T.IR_READER_MOD,
                            m_mod_num = (MOD_RECORD_T)i
                        };
                        entity.m_etf.Type = ENTITY_ENUM_T.ET_MODULE;

                        ENTITY_T ENTITY = new ENTITY_T();
                        ENTITY.Set(entity);

                        record.m_entity = ENTITY;
                        record.m_num_extended = 0;
                        record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                        MODULEP_T p = new MODULEP_T();
                        // The name is the short serial plus "_IReader " and the module number, and
                        // the header uses the ST_FR_READER_MODP struct type and descriptor length.
                        p.m_fr_mod.m_np.Name = Host.GetShortSerial() + "_IReader " + i;
                        p.m_fr_mod.m_np.m_lan_type = MOD_TYPES_T.IR_READER_MOD;
                        p.m_fr_mod.m_np.m_header.m_file = STRUCT_TYPE_T.ST_FR_READER_MODP;
                        p.m_fr_mod.m_np.m_header.m_item = i;
                        p.m_fr_mod.m_np.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_FR_READER_MODP).Length;
                        p.m_fr_mod.m_np.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                        p.m_fr_mod.m_np.m_header.m_db_version = Host.Dbversion;

                        // Door programs 1 to 4 and the door device map match the controller module
                        // defaults: TR devices at 1 and 2, IR devices at 33 and 34.
                        DOOR_PROG_T d0 = new DOOR_PROG_T();
                        d0.m_door = (DOORS_T)1;
                        DOOR_PROG_T d1 = new DOOR_PROG_T();
                        d1.m_door = (DOORS_T)2;
                        DOOR_PROG_T d2 = new DOOR_PROG_T();
                        d2.m_door = (DOORS_T)3;
                        DOOR_PROG_T d3 = new DOOR_PROG_T();
                        d3.m_door = (DOORS_T)4;

                        p.m_fr_mod.m_door_prog[0] = d0;
                        p.m_fr_mod.m_door_prog[1] = d1;
                        p.m_fr_mod.m_door_prog[2] = d2;
                        p.m_fr_mod.m_door_prog[3] = d3;

                        DOOR_DEVICE_MAP_T dev0 = new DOOR_DEVICE_MAP_T();
                        DOOR_DEVICE_MAP_T dev1 = new DOOR_DEVICE_MAP_T();
                        DOOR_DEVICE_MAP_T dev2 = new DOOR_DEVICE_MAP_T();
                        DOOR_DEVICE_MAP_T dev3 = new DOOR_DEVICE_MAP_T();

                        dev0.m_type = DOOR_DEVICES_T.DEV_TYPE_TR;
                        dev1.m_type = DOOR_DEVICES_T.DEV_TYPE_TR;
                        dev2.m_type = DOOR_DEVICES_T.DEV_TYPE_IR;
                        dev3.m_type = DOOR_DEVICES_T.DEV_TYPE_IR;

                        dev0.m_address = 1;
                        dev1.m_address = 2;
                        dev2.m_address = 33;
                        dev3.m_address = 34;

                        p.m_fr_mod.m_door_map[0] = dev0;
                        p.m_fr_mod.m_door_map[1] = dev1;
                        p.m_fr_mod.m_door_map[2] = dev2;
                        p.m_fr_mod.m_door_map[3] = dev3;

                        RDR_T r0 = new RDR_T();
                        RDR_T r1 = new RDR_T();
                        RDR_T r2 = new RDR_T();
                        RDR_T r3 = new RDR_T();
                        RDR_T r4 = new RDR_T();
                        RDR_T r5 = new RDR_T();
                        RDR_T r6 = new RDR_T();
                        RDR_T r7 = new RDR_T();

                        r0.m_rdr_location = RDR_RLOC_T.RDR_LOC_TR_COM_OUT;
                        r1.m_rdr_location = RDR_RLOC_T.RDR_LOC_TR_COM_IN;
                        r2.m_rdr_location = RDR_RLOC_T.RDR_LOC_IR_COM_OUT;
                        r3.m_rdr_location = RDR_RLOC_T.RDR_LOC_IR_COM_IN;
                        r4.m_rdr_location = RDR_RLOC_T.RDR_LOC_TR_AUX_OUT;
                        r5.m_rdr_location = RDR_RLOC_T.RDR_LOC_TR_AUX_IN;
                        r6.m_rdr_location = RDR_RLOC_T.RDR_LOC_IR_AUX_OUT;
                        r7.m_rdr_location = RDR_RLOC_T.RDR_LOC_IR_AUX_IN;

                        r0.m_rdr_purpose = RDR_PURPOSE_T.RDR_PURP_COST_REDUCED;
                        r1.m_rdr_purpose = RDR_PURPOSE_T.RDR_PURP_COST_REDUCED;
                        r2.m_rdr_purpose = RDR_PURPOSE_T.RDR_PURP_COST_REDUCED;
                        r3.m_rdr_purpose = RDR_PURPOSE_T.RDR_PURP_COST_REDUCED;
                        r4.m_rdr_purpose = RDR_PURPOSE_T.RDR_PURP_COST_REDUCED;
                        r5.m_rdr_purpose = RDR_PURPOSE_T.RDR_PURP_COST_REDUCED;
                        r6.m_rdr_purpose = RDR_PURPOSE_T.RDR_PURP_COST_REDUCED;
                        r7.m_rdr_purpose = RDR_PURPOSE_T.RDR_PURP_COST_REDUCED;

                        p.m_fr_mod.m_rdr[0] = r0;
                        p.m_fr_mod.m_rdr[1] = r1;
                        p.m_fr_mod.m_rdr[2] = r2;
                        p.m_fr_mod.m_rdr[3] = r3;
                        p.m_fr_mod.m_rdr[4] = r4;
                        p.m_fr_mod.m_rdr[5] = r5;
                        p.m_fr_mod.m_rdr[6] = r6;
                        p.m_fr_mod.m_rdr[7] = r7;

                        READER_DEVICE_MAP_T rdevmap0 = new READER_DEVICE_MAP_T();
                        READER_DEVICE_MAP_T rdevmap1 = new READER_DEVICE_MAP_T();
                        READER_DEVICE_MAP_T rdevmap2 = new READER_DEVICE_MAP_T();
                        READER_DEVICE_MAP_T rdevmap3 = new READER_DEVICE_MAP_T();
                        READER_DEVICE_MAP_T rdevmap4 = new READER_DEVICE_MAP_T();
                        READER_DEVICE_MAP_T rdevmap5 = new READER_DEVICE_MAP_T();
                        READER_DEVICE_MAP_T rdevmap6 = new READER_DEVICE_MAP_T();
                        READER_DEVICE_MAP_T rdevmap7 = new READER_DEVICE_MAP_T();

                        // In this reader map only slots 0 and 1 are TR readers (1 and 2). The
                        // other six are IR readers at 33, 34, 49, 50, 65 and 66.
                        rdevmap0.m_address = 1;
                        rdevmap1.m_address = 2;
                        rdevmap2.m_address = 33;
                        rdevmap3.m_address = 34;
                        rdevmap4.m_address = 49;
                        rdevmap5.m_address = 50;
                        rdevmap6.m_address = 65;
                        rdevmap7.m_address = 66;

                        rdevmap0.m_type = READER_DEVICES_T.RDR_TYPE_TR;
                        rdevmap1.m_type = READER_DEVICES_T.RDR_TYPE_TR;
                        rdevmap2.m_type = READER_DEVICES_T.RDR_TYPE_IR;
                        rdevmap3.m_type = READER_DEVICES_T.RDR_TYPE_IR;
                        rdevmap4.m_type = READER_DEVICES_T.RDR_TYPE_IR;
                        rdevmap5.m_type = READER_DEVICES_T.RDR_TYPE_IR;
                        rdevmap6.m_type = READER_DEVICES_T.RDR_TYPE_IR;
                        rdevmap7.m_type = READER_DEVICES_T.RDR_TYPE_IR;

                        p.m_fr_mod.m_reader_map[0] = rdevmap0;
                        p.m_fr_mod.m_reader_map[1] = rdevmap1;
                        p.m_fr_mod.m_reader_map[2] = rdevmap2;
                        p.m_fr_mod.m_reader_map[3] = rdevmap3;
                        p.m_fr_mod.m_reader_map[4] = rdevmap4;
                        p.m_fr_mod.m_reader_map[5] = rdevmap5;
                        p.m_fr_mod.m_reader_map[6] = rdevmap6;
                        p.m_fr_mod.m_reader_map[7] = rdevmap7;

                        // Only the m_fr_mod member is serialised into the record data.
                        byte[] data = CommonCodebase.ToBytes(p.m_fr_mod);
                        record.Update_m_data(data);

                        record.m_entry_size = (ushort)(8 + data.Length);
                        total_bytes += record.m_entry_size;
                        records.Add(record);

                        EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                        e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                        e.RecordData = data;
                        Host.MarkRecordDirty(new SortedEntityRecord(e));
                    }
                }
                if (records.Count > 0)
                {
                    SendBatchedEntries(records, total_bytes);
                }
            }
        }

        /// <summary>
        /// Builds a record for every door from 1 to Host.NumberOfDoors without first asking the
        /// host whether the door exists. Existing doors are therefore rebuilt, marked dirty and
        /// sent again on every run.
        /// </summary>
        protected override void SendDoorRecords()
        {
            List<WELLEVIO_NORLE_FDATA_T> records = new List<WELLEVIO_NORLE_FDATA_T>();
            int total_bytes = 0;
            for (byte i = 1; i <= Host.NumberOfDoors; i++)
            {
                if (!Processor.isRunning)
                {
                    return;
                }

                WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

                // The name is the short serial plus "_Door " and the door number.
                string mname = Host.GetShortSerial() + "_Door " + i;

                IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_T entity = new DOOR_T()
                {
                    m_num = (DOOR_RECORD_T)i
                };
                entity.m_etf.Type = ENTITY_ENUM_T.ET_DOOR;

                ENTITY_T ENTITY = new ENTITY_T();
                ENTITY.Set(entity);

                record.m_entity = ENTITY;
                record.m_num_extended = 0;
                record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                var p = new DOORP_T { Name = mname };
                p.m_header.m_file = STRUCT_TYPE_T.ST_DOORP;
                p.m_header.m_item = i;
                p.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_DOORP).Length;
                p.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                p.m_header.m_db_version = Host.Dbversion;

                // Both door areas are taken from the host for this door's key. The inside area
                // comes from GetAreaRecord, and the outside area comes from GetAreaNumber cast to
                // an area record.
                p.m_inside_area = Host.GetAreaRecord(ENTITY);
                p.m_outside_area = (AREA_RECORD_T)Host.GetAreaNumber(ENTITY);

                byte[] data = CommonCodebase.ToBytes(p);
                record.Update_m_data(data);

                record.m_entry_size = (ushort)(8 + data.Length);
                total_bytes += record.m_entry_size;
                records.Add(record);

                EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                e.RecordData = data;
                Host.MarkRecordDirty(new SortedEntityRecord(e));
            }
            // An empty batch happens only when NumberOfDoors is 0, because every door in range
            // produces a record.
            if (records.Count > 0)
            {
                SendBatchedEntries(records, total_bytes);
            }
        }

        /// <summary>
        /// Creates area records numbered from 1 up to Host.NumberOfSchedules for each area the host
        /// cannot resolve, and sends them in one batch.
        /// </summary>
        protected override void SendAreaRecords()
        {
            List<WELLEVIO_NORLE_FDATA_T> records = new List<WELLEVIO_NORLE_FDATA_T>();
            int total_bytes = 0;
            for (byte i = 1; i <= Host.NumberOfSchedules; i++)
            {
                if (!Processor.isRunning)
                {
                    return;
                }

                WELLEVIO_NORLE_FDATA_T record = new WELLEVIO_NORLE_FDATA_T();

                // Only an ET_AREA descriptor counts as an existing area; other results lead to a
                // new default area.
                if (Host.FindEntityDescriptor(ENTITY_ENUM_T.ET_AREA, i).Info.EntityType != ENTITY_ENUM_T.ET_AREA)
                {
                    IXLAVO.Integriti.IntegritiPlatformDefinitions.AREA_T entity = new AREA_T()
                    {
                        m_num = (AREA_RECORD_T)i
                    };
                    entity.m_etf.Type = ENTITY_ENUM_T.ET_AREA;

                    ENTITY_T ENTITY = new ENTITY_T();
                    ENTITY.Set(entity);

                    record.m_entity = ENTITY;
                    record.m_num_extended = 0;
                    record.m_special_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;

                    // The name is the short serial plus "_Area " and the area number; no other
                    // area fields are set beyond the header.
                    var p = new AREAP_T { Name = Host.GetShortSerial() + "_Area " + i };
                    p.m_header.m_file = STRUCT_TYPE_T.ST_AREAP;
                    p.m_header.m_item = i;
                    p.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ST_AREAP).Length;
                    p.m_header.m_state = DB_RECORD_STATE_T.DB_RECORD_STATE_HAS_NAME;
                    p.m_header.m_db_version = Host.Dbversion;

                    byte[] data = CommonCodebase.ToBytes(p);
                    record.Update_m_data(data);

                    record.m_entry_size = (ushort)(8 + data.Length);
                    total_bytes += record.m_entry_size;
                    records.Add(record);

                    EntityLookup.EntityDescriptor e = new EntityLookup.EntityDescriptor();
                    e.Info = new IXLAVO.Integriti.WELLEVIO.EntityKey(ENTITY);
                    e.RecordData = data;
                    Host.MarkRecordDirty(new SortedEntityRecord(e));
                }
            }
            if (records.Count > 0)
            {
                SendBatchedEntries(records, total_bytes);
            }
        }

        /// <summary>
        /// No terminal module records are built or sent. The override only reads
        /// Processor.isRunning and throws the value away.
        /// </summary>
        protected override void SendTerminalModuleRecords()
        {
            _ = Processor.isRunning;
        }
    }
}
