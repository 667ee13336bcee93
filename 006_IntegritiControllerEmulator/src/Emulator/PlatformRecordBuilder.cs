/*
 * Turns the emulator's configuration registry into controller database records, with one SyncBase
 * Send* override per record kind. Each override fills a list of WELLEVIO_NORLE_FDATA_T entries and
 * hands the list, with the sum of the entry sizes, to SendBatchedEntries. Every entry pairs an
 * ENTITY_T key (record type plus number, or module type, module number and point number) with the
 * serialized bytes of a parent struct. That struct's header carries the file type, the item
 * number, the descriptor length from Host.Directory, the VALID state and Host.Dbversion. A record
 * is skipped when the matching Host lookup already reports an entity of its type; door records are
 * the one kind built without such a lookup. Built-in inputs and auxiliaries are batched per
 * module, and every other kind goes out as one batch per method call.
 */
using System.Collections.Generic;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
namespace Emulator
{
    /// <summary>
    /// Overrides only the record-sending hooks of SyncBase. Lists, entities and parent structs are
    /// rebuilt on every call, so the registry reference is the only state kept between calls.
    /// </summary>
    public sealed class PlatformRecordBuilder : SyncBase
    {
        /// <summary>
        /// Set once in the constructor and read by every override that is driven by configuration.
        /// Each of those calls HasKey with a section name before GetItems, so a missing section
        /// means no records of that kind. The foreach loops name a concrete element type
        /// (AreaElement, DoorElement and so on), so the language casts each item; an item of
        /// another type in a section throws InvalidCastException partway through a batch.
        /// </summary>
        private ConfigRegistry registry;

        public PlatformRecordBuilder(ControllerConfig parent)
            : base(parent)
        {
            // Taken from the parent before any Send* override can run, because every override
            // except SendControllerModuleRecord reads it first thing.
            registry = parent.Registry;
        }

        /// <summary>
        /// Builds the controller's own module record, module type CONTROLLER number 1. It is sent
        /// whether or not the registry has any sections. The method sends at most one entry, and
        /// sends nothing at all when the host already knows the module.
        /// </summary>
        protected override void SendControllerModuleRecord()
        {
            List<WELLEVIO_NORLE_FDATA_T> dataList = new List<WELLEVIO_NORLE_FDATA_T>();
            int totalDataSize = 0;
            WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);

            // FindInputEntity is asked for CONTROLLER module 1. The record is built only when the
            // result's entity type is not ENTITY_MODULE_CONTROLLER, so the host's current view
            // decides whether the module is described again.
            if (Host.FindInputEntity(MOD_TYPES_T.CONTROLLER, 1).Info.EntityType != ENTITY_ENUM_T.ENTITY_MODULE_CONTROLLER)
            {
                MODULE_T module = new MODULE_T
                {
                    m_mod_type = MOD_TYPES_T.CONTROLLER,
                    m_mod_num = (MOD_RECORD_T)1
                };
                // The type tag goes on the module struct before entity.Set copies it into the
                // ENTITY_T key. Setting it after Set would leave the key with the default tag.
                module.m_etf.Type = ENTITY_ENUM_T.ENTITY_MODULE_CONTROLLER;

                ENTITY_T entity = default(ENTITY_T);
                entity.Set(module);
                entry.m_entity = entity;
                entry.m_num_extended = 0;
                entry.m_special_state = DB_RECORD_STATE_T.VALID;

                MODULEP_T moduleParent = default(MODULEP_T);
                // The module name is the host's short serial with "_CM1" appended, which makes it
                // depend on the host rather than on the registry. A short serial of "ABC" gives
                // the name "ABC_CM1".
                moduleParent.m_cm_mod.m_np.Name = Host.GetShortSerial() + "_CM1";
                moduleParent.m_cm_mod.m_np.m_lan_type = module.m_mod_type;
                moduleParent.m_cm_mod.m_np.m_header.m_file = STRUCT_TYPE_T.CM_MOD;
                moduleParent.m_cm_mod.m_np.m_header.m_item = 1;
                // m_size is the length of the CM_MOD descriptor from Host.Directory, not the
                // length of the bytes produced below. The header states the size the directory
                // expects for this file type.
                moduleParent.m_cm_mod.m_np.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.CM_MOD).Length;
                moduleParent.m_cm_mod.m_np.m_header.m_state = DB_RECORD_STATE_T.VALID;
                moduleParent.m_cm_mod.m_np.m_header.m_db_version = Host.Dbversion;

                // Only the m_cm_mod member is serialized, not the whole MODULEP_T. The payload
                // length, and so m_entry_size, follows that member's size.
                byte[] moduleData = CommonCodebase.ToBytes(moduleParent.m_cm_mod);
                entry.Update_m_data(moduleData);
                // The entry size is 8 plus the payload length, cast to ushort. A 120-byte payload
                // gives 128, which is also what gets added to totalDataSize. A payload above 65527
                // bytes would wrap in the cast.
                entry.m_entry_size = (ushort)(8 + moduleData.Length);
                totalDataSize += entry.m_entry_size;
                dataList.Add(entry);

                // The send sits inside the if, so when the host already has the controller module
                // this method makes no SendBatchedEntries call at all. That differs from the other
                // methods, which send once even when their list is empty.
                SendBatchedEntries(dataList, totalDataSize);
            }
        }

        /// <summary>
        /// Sends one batch holding an area record for each configured area with a non-zero
        /// ChannelNumber that the host does not already list as ENTITY_AREA. The list is sent even
        /// if every area was skipped.
        /// </summary>
        protected override void SendAreaRecords()
        {
            if (!registry.HasKey("Area")) return;

            List<WELLEVIO_NORLE_FDATA_T> dataList = new List<WELLEVIO_NORLE_FDATA_T>();
            int totalDataSize = 0;

            foreach (AreaElement areaDef in registry.GetItems("Area"))
            {
                // A fresh default entry is made on each pass, so nothing from the previous area
                // carries over into the one added to the list.
                WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);

                byte areaNum = areaDef.ChannelNumber;
                // The && short-circuits, so channel number 0 never reaches FindEntityDescriptor
                // and never produces a record. Any other number is looked up and kept only when
                // the result is not an area.
                if (areaNum != 0 && Host.FindEntityDescriptor(ENTITY_ENUM_T.ENTITY_AREA, areaNum).Info.EntityType != ENTITY_ENUM_T.ENTITY_AREA)
                {
                    // The same byte number goes both into the entity key and, below, into the
                    // header's m_item, keeping key and payload in step. Channel 5 gives
                    // AREA_RECORD_T 5 and item 5.
                    AREA_T area = new AREA_T { m_num = (AREA_RECORD_T)areaNum };
                    area.m_etf.Type = ENTITY_ENUM_T.ENTITY_AREA;

                    ENTITY_T entity = default(ENTITY_T);
                    entity.Set(area);
                    entry.m_entity = entity;
                    entry.m_num_extended = 0;
                    entry.m_special_state = DB_RECORD_STATE_T.VALID;

                    // The area's name comes straight from the configured Alias. Whatever the
                    // AREAP_T Name setter does with long or null text applies here unchanged.
                    AREAP_T areaParent = new AREAP_T
                    {
                        Name = areaDef.Alias
                    };
                    areaParent.m_header.m_file = STRUCT_TYPE_T.AREA;
                    areaParent.m_header.m_item = areaNum;
                    // The descriptor length is fetched once per area. It depends only on
                    // STRUCT_TYPE_T.AREA, so it is the same for every area in the batch.
                    areaParent.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.AREA).Length;
                    areaParent.m_header.m_state = DB_RECORD_STATE_T.VALID;
                    areaParent.m_header.m_db_version = Host.Dbversion;

                    byte[] areaData = CommonCodebase.ToBytes(areaParent);
                    entry.Update_m_data(areaData);
                    entry.m_entry_size = (ushort)(8 + areaData.Length);
                    totalDataSize += entry.m_entry_size;
                    dataList.Add(entry);
                }
            }

            // The call is made once after the loop. With three areas of which one has channel 0,
            // the batch holds two entries, and totalDataSize is the sum of their m_entry_size
            // values.
            SendBatchedEntries(dataList, totalDataSize);
        }

        /// <summary>
        /// Sends auxiliary records, the ENTITY_MODSPTINPUT points, in separate batches. First come
        /// the controller's 32, then for each configured module: 8 per LCD terminal, 8 per reader
        /// module, 16 per intelligent reader module and 32 per expander module. No registry key
        /// gates the controller part, so at least one send always happens.
        /// </summary>
        protected override void SendAuxiliaryRecords()
        {
            List<WELLEVIO_NORLE_FDATA_T> dataList = new List<WELLEVIO_NORLE_FDATA_T>();
            int totalDataSize = 0;

            // Built-in inputs on controller
            for (byte i = 1; i <= 32; i++)
            {
                WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                // An aux lookup by module type, module number and point number. Only points whose
                // current entity type is not ENTITY_MODSPTINPUT are added, so a controller that
                // already has all 32 ends up as an empty batch.
                if (Host.FindAuxByAddress(MOD_TYPES_T.CONTROLLER, 1, i).Info.EntityType != ENTITY_ENUM_T.ENTITY_MODSPTINPUT)
                {
                    AUX_T aux = new AUX_T
                    {
                        m_mod_type = MOD_TYPES_T.CONTROLLER,
                        m_mod_num = (MOD_RECORD_T)1,
                        m_aux_num = (AUX_RECORD_T)i
                    };
                    aux.m_etf.Type = ENTITY_ENUM_T.ENTITY_MODSPTINPUT;

                    ENTITY_T entity = default(ENTITY_T);
                    entity.Set(aux);
                    entry.m_entity = entity;
                    entry.m_num_extended = 0;
                    entry.m_special_state = DB_RECORD_STATE_T.VALID;

                    // The name is made by Host.FormatEntityName from the entity built just above.
                    // For that reason the entity has to be set before the parent struct is
                    // created.
                    AUXP_T auxParent = new AUXP_T
                    {
                        Name = Host.FormatEntityName(entity)
                    };
                    auxParent.m_header.m_file = STRUCT_TYPE_T.AUX;
                    // m_item is the point number within its module (1 to 32 here), not a global
                    // index. Points on different modules can share the same m_item, and only the
                    // entity key tells them apart.
                    auxParent.m_header.m_item = i;
                    auxParent.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.AUX).Length;
                    auxParent.m_header.m_state = DB_RECORD_STATE_T.VALID;
                    auxParent.m_header.m_db_version = Host.Dbversion;

                    byte[] auxData = CommonCodebase.ToBytes(auxParent);
                    entry.Update_m_data(auxData);
                    entry.m_entry_size = (ushort)(8 + auxData.Length);
                    totalDataSize += entry.m_entry_size;
                    dataList.Add(entry);
                }
            }
            // The controller's points go out in a batch of their own, sent even when empty, before
            // any module batches are built.
            SendBatchedEntries(dataList, totalDataSize);

            // Terminal built-in inputs
            if (registry.HasKey("LCDTerminal"))
            {
                // Each LCD terminal gets its own batch. DoorNumber is used as the terminal's
                // module number in both the lookup and the AUX_T address.
                foreach (LCDTerminalElement terminalDef in registry.GetItems("LCDTerminal"))
                {
                    // A new list is made here instead of clearing the old one, so the list already
                    // passed to SendBatchedEntries is left as it was. totalDataSize is reset to
                    // match the new list.
                    dataList = new List<WELLEVIO_NORLE_FDATA_T>();
                    totalDataSize = 0;
                    // Eight aux points per terminal. A terminal whose points all exist on the host
                    // still causes a send with an empty list.
                    for (byte i = 1; i <= 8; i++)
                    {
                        WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                        // No zero check is made on DoorNumber here, unlike
                        // SendTerminalModuleRecords. A terminal with DoorNumber 0 is looked up and
                        // addressed with module number 0.
                        if (Host.FindAuxByAddress(MOD_TYPES_T.CONTROLLERTERM, terminalDef.DoorNumber, i).Info.EntityType != ENTITY_ENUM_T.ENTITY_MODSPTINPUT)
                        {
                            AUX_T aux = new AUX_T
                            {
                                m_mod_type = MOD_TYPES_T.CONTROLLERTERM,
                                m_mod_num = (MOD_RECORD_T)terminalDef.DoorNumber,
                                m_aux_num = (AUX_RECORD_T)i
                            };
                            aux.m_etf.Type = ENTITY_ENUM_T.ENTITY_MODSPTINPUT;

                            ENTITY_T entity = default(ENTITY_T);
                            entity.Set(aux);
                            entry.m_entity = entity;
                            entry.m_num_extended = 0;
                            entry.m_special_state = DB_RECORD_STATE_T.VALID;

                            AUXP_T auxParent = new AUXP_T
                            {
                                Name = Host.FormatEntityName(entity)
                            };
                            auxParent.m_header.m_file = STRUCT_TYPE_T.AUX;
                            auxParent.m_header.m_item = i;
                            auxParent.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.AUX).Length;
                            auxParent.m_header.m_state = DB_RECORD_STATE_T.VALID;
                            auxParent.m_header.m_db_version = Host.Dbversion;

                            byte[] auxData = CommonCodebase.ToBytes(auxParent);
                            entry.Update_m_data(auxData);
                            entry.m_entry_size = (ushort)(8 + auxData.Length);
                            totalDataSize += entry.m_entry_size;
                            dataList.Add(entry);
                        }
                    }
                    SendBatchedEntries(dataList, totalDataSize);
                }
            }

            // Reader Module built-in inputs
            if (registry.HasKey("ReaderModule"))
            {
                // Each reader module gets a batch of its own with up to 8 aux points, addressed by
                // READER and the module's DoorNumber.
                foreach (ReaderModuleElement readerDef in registry.GetItems("ReaderModule"))
                {
                    dataList = new List<WELLEVIO_NORLE_FDATA_T>();
                    totalDataSize = 0;
                    for (byte i = 1; i <= 8; i++)
                    {
                        WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                        if (Host.FindAuxByAddress(MOD_TYPES_T.READER, readerDef.DoorNumber, i).Info.EntityType != ENTITY_ENUM_T.ENTITY_MODSPTINPUT)
                        {
                            AUX_T aux = new AUX_T
                            {
                                m_mod_type = MOD_TYPES_T.READER,
                                m_mod_num = (MOD_RECORD_T)readerDef.DoorNumber,
                                m_aux_num = (AUX_RECORD_T)i
                            };
                            aux.m_etf.Type = ENTITY_ENUM_T.ENTITY_MODSPTINPUT;

                            ENTITY_T entity = default(ENTITY_T);
                            entity.Set(aux);
                            entry.m_entity = entity;
                            entry.m_num_extended = 0;
                            entry.m_special_state = DB_RECORD_STATE_T.VALID;

                            // Reader aux names come from the hardware string table and not from
                            // FormatEntityName. The Tamper string id is looked up with a
                            // zero-based index, so point 1 uses index 0 and point 8 uses index 7.
                            AUXP_T auxParent = new AUXP_T
                            {
                                Name = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.Input_messages_Arg_1Tamper, i - 1)
                            };
                            auxParent.m_header.m_file = STRUCT_TYPE_T.AUX;
                            auxParent.m_header.m_item = i;
                            auxParent.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.AUX).Length;
                            auxParent.m_header.m_state = DB_RECORD_STATE_T.VALID;
                            auxParent.m_header.m_db_version = Host.Dbversion;

                            byte[] auxData = CommonCodebase.ToBytes(auxParent);
                            entry.Update_m_data(auxData);
                            entry.m_entry_size = (ushort)(8 + auxData.Length);
                            totalDataSize += entry.m_entry_size;
                            dataList.Add(entry);
                        }
                    }
                    SendBatchedEntries(dataList, totalDataSize);
                }
            }

            // Intelligent reader module built-in inputs
            if (registry.HasKey("IntelligentReaderModule"))
            {
                // Each intelligent reader module gets up to 16 aux points, addressed by READERINT
                // and its DoorNumber.
                foreach (IntelligentReaderModuleElement readerDef in registry.GetItems("IntelligentReaderModule"))
                {
                    dataList = new List<WELLEVIO_NORLE_FDATA_T>();
                    totalDataSize = 0;
                    for (byte i = 1; i <= 16; i++)
                    {
                        WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                        if (Host.FindAuxByAddress(MOD_TYPES_T.READERINT, readerDef.DoorNumber, i).Info.EntityType != ENTITY_ENUM_T.ENTITY_MODSPTINPUT)
                        {
                            AUX_T aux = new AUX_T
                            {
                                m_mod_type = MOD_TYPES_T.READERINT,
                                m_mod_num = (MOD_RECORD_T)readerDef.DoorNumber,
                                m_aux_num = (AUX_RECORD_T)i
                            };
                            aux.m_etf.Type = ENTITY_ENUM_T.ENTITY_MODSPTINPUT;

                            ENTITY_T entity = default(ENTITY_T);
                            entity.Set(aux);
                            entry.m_entity = entity;
                            entry.m_num_extended = 0;
                            entry.m_special_state = DB_RECORD_STATE_T.VALID;

                            // The name is built as for reader modules but with the In string id.
                            // The index runs from 0 to 15 for points 1 to 16.
                            AUXP_T auxParent = new AUXP_T
                            {
                                Name = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.Input_messages_Arg_1In, i - 1)
                            };
                            auxParent.m_header.m_file = STRUCT_TYPE_T.AUX;
                            auxParent.m_header.m_item = i;
                            auxParent.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.AUX).Length;
                            auxParent.m_header.m_state = DB_RECORD_STATE_T.VALID;
                            auxParent.m_header.m_db_version = Host.Dbversion;

                            byte[] auxData = CommonCodebase.ToBytes(auxParent);
                            entry.Update_m_data(auxData);
                            entry.m_entry_size = (ushort)(8 + auxData.Length);
                            totalDataSize += entry.m_entry_size;
                            dataList.Add(entry);
                        }
                    }
                    SendBatchedEntries(dataList, totalDataSize);
                }
            }

            // Expander module built-in inputs
            if (registry.HasKey("ExpanderModule"))
            {
                // Each expander module gets up to 32 aux points, named through FormatEntityName
                // like the controller's. A DoorNumber of 0 is not skipped here, although
                // SendExpanderModuleRecords skips it.
                foreach (ExpanderModuleElement expanderDef in registry.GetItems("ExpanderModule"))
                {
                    dataList = new List<WELLEVIO_NORLE_FDATA_T>();
                    totalDataSize = 0;
                    for (byte i = 1; i <= 32; i++)
                    {
                        WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                        if (Host.FindAuxByAddress(MOD_TYPES_T.EXPANDER, expanderDef.DoorNumber, i).Info.EntityType != ENTITY_ENUM_T.ENTITY_MODSPTINPUT)
                        {
                            AUX_T aux = new AUX_T
                            {
                                m_mod_type = MOD_TYPES_T.EXPANDER,
                                m_mod_num = (MOD_RECORD_T)expanderDef.DoorNumber,
                                m_aux_num = (AUX_RECORD_T)i
                            };
                            aux.m_etf.Type = ENTITY_ENUM_T.ENTITY_MODSPTINPUT;

                            ENTITY_T entity = default(ENTITY_T);
                            entity.Set(aux);
                            entry.m_entity = entity;
                            entry.m_num_extended = 0;
                            entry.m_special_state = DB_RECORD_STATE_T.VALID;

                            AUXP_T auxParent = new AUXP_T
                            {
                                Name = Host.FormatEntityName(entity)
                            };
                            auxParent.m_header.m_file = STRUCT_TYPE_T.AUX;
                            auxParent.m_header.m_item = i;
                            auxParent.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.AUX).Length;
                            auxParent.m_header.m_state = DB_RECORD_STATE_T.VALID;
                            auxParent.m_header.m_db_version = Host.Dbversion;

                            byte[] auxData = CommonCodebase.ToBytes(auxParent);
                            entry.Update_m_data(auxData);
                            entry.m_entry_size = (ushort)(8 + auxData.Length);
                            totalDataSize += entry.m_entry_size;
                            dataList.Add(entry);
                        }
                    }
                    SendBatchedEntries(dataList, totalDataSize);
                }
            }
        }

        /// <summary>
        /// Sends one batch of comms task records, built from the CommsTask section. The task number
        /// is parsed from the label and each task's kind goes into the program part of the parent
        /// struct.
        /// </summary>
        protected override void SendCommsTaskRecords()
        {
            if (!registry.HasKey("CommsTask")) return;

            List<WELLEVIO_NORLE_FDATA_T> dataList = new List<WELLEVIO_NORLE_FDATA_T>();
            int totalDataSize = 0;

            foreach (CommsConfig taskDef in registry.GetItems("CommsTask"))
            {
                // The label must have at least two characters, or Substring throws. The characters
                // after the first two must parse as a byte (0 to 255), or the task is skipped
                // without error. A label "AB12" gives task 12, while "AB300" fails to parse and is
                // skipped.
                if (byte.TryParse(taskDef.Label.Substring(2), out byte taskNum))
                {
                    WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                    // A task number of 0 is not filtered out here, unlike area and door numbers;
                    // it goes to the host lookup like any other.
                    if (Host.FindEntityDescriptor(ENTITY_ENUM_T.ENTITY_COMMSTASK, taskNum).Info.EntityType != ENTITY_ENUM_T.ENTITY_COMMSTASK)
                    {
                        // CTASK_T takes the number as a plain byte, with no record-type cast as
                        // the other kinds use.
                        CTASK_T ctask = new CTASK_T { m_num = taskNum };
                        ctask.m_etf.Type = ENTITY_ENUM_T.ENTITY_COMMSTASK;

                        ENTITY_T entity = default(ENTITY_T);
                        entity.Set(ctask);
                        entry.m_entity = entity;
                        entry.m_num_extended = 0;
                        entry.m_special_state = DB_RECORD_STATE_T.VALID;

                        CTASKP_T ctaskParent = default(CTASKP_T);
                        // CommsKind is the only configured value in the payload apart from the
                        // header. The rest of CTASKP_T keeps its default, since the struct starts
                        // as default(CTASKP_T).
                        ctaskParent.m_prog.m_insight_prog.m_ctcommon.m_type = taskDef.CommsKind;
                        ctaskParent.m_header.m_file = STRUCT_TYPE_T.STRUCT_T_CTASKP;
                        ctaskParent.m_header.m_item = taskNum;
                        ctaskParent.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.STRUCT_T_CTASKP).Length;
                        ctaskParent.m_header.m_state = DB_RECORD_STATE_T.VALID;
                        ctaskParent.m_header.m_db_version = Host.Dbversion;

                        byte[] ctaskData = CommonCodebase.ToBytes(ctaskParent);
                        entry.Update_m_data(ctaskData);
                        entry.m_entry_size = (ushort)(8 + ctaskData.Length);
                        totalDataSize += entry.m_entry_size;
                        dataList.Add(entry);
                    }
                }
            }

            // One send for all parsed tasks. An empty list is passed when every label failed to
            // parse or the host already had every task.
            SendBatchedEntries(dataList, totalDataSize);
        }

        /// <summary>
        /// Sends door records for every configured door with a non-zero DoorNumber. No host lookup
        /// is made, so every such door is sent on each call, including doors the host already
        /// holds.
        /// </summary>
        protected override void SendDoorRecords()
        {
            if (!registry.HasKey("Door")) return;

            List<WELLEVIO_NORLE_FDATA_T> dataList = new List<WELLEVIO_NORLE_FDATA_T>();
            int totalDataSize = 0;

            foreach (DoorElement doorDef in registry.GetItems("Door"))
            {
                byte doorNum = doorDef.DoorNumber;
                // DoorNumber 0 is the only filter applied to doors. Two doors with the same number
                // both go into the batch.
                if (doorNum != 0)
                {
                    byte insideArea = 0;
                    byte outsideArea = 0;
                    // An area reference is an area number after one leading character. "X3" gives
                    // 3. A reference that is null, or whose tail does not parse as a byte, leaves
                    // the area as 0, since TryParse writes 0 on failure. An empty, non-null string
                    // makes Substring throw.
                    if (doorDef.InsideArea != null) byte.TryParse(doorDef.InsideArea.Substring(1), out insideArea);
                    if (doorDef.OutsideArea != null) byte.TryParse(doorDef.OutsideArea.Substring(1), out outsideArea);

                    WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                    string doorName = doorDef.Alias;
                    DOOR_T door = new DOOR_T { m_num = (DOOR_RECORD_T)doorNum };
                    door.m_etf.Type = ENTITY_ENUM_T.ENTITY_DOOR;

                    ENTITY_T entity = default(ENTITY_T);
                    entity.Set(door);
                    entry.m_entity = entity;
                    entry.m_num_extended = 0;
                    entry.m_special_state = DB_RECORD_STATE_T.VALID;

                    // The door's name comes from Alias, and the header uses the door number as
                    // m_item, matching the DOOR_T key.
                    DOORP_T doorParent = new DOORP_T { Name = doorName };
                    doorParent.m_header.m_file = STRUCT_TYPE_T.DOOR;
                    doorParent.m_header.m_item = doorNum;
                    doorParent.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.DOOR).Length;
                    doorParent.m_header.m_state = DB_RECORD_STATE_T.VALID;
                    doorParent.m_header.m_db_version = Host.Dbversion;
                    // The parsed inside and outside areas are stored as area record numbers. 0
                    // stands for a reference that was absent or did not parse, and no check is
                    // made that the area exists.
                    doorParent.m_inside_area = (AREA_RECORD_T)insideArea;
                    doorParent.m_outside_area = (AREA_RECORD_T)outsideArea;

                    byte[] doorData = CommonCodebase.ToBytes(doorParent);
                    entry.Update_m_data(doorData);
                    entry.m_entry_size = (ushort)(8 + doorData.Length);
                    totalDataSize += entry.m_entry_size;
                    dataList.Add(entry);
                }
            }

            // All doors go in one send after the loop.
            SendBatchedEntries(dataList, totalDataSize);
        }

        /// <summary>
        /// Sends one module record for each configured expander with a non-zero DoorNumber that the
        /// host does not already report as ENTITY_MODULE_CONTROLLER at EXPANDER and that number.
        /// </summary>
        protected override void SendExpanderModuleRecords()
        {
            if (!registry.HasKey("ExpanderModule")) return;

            List<WELLEVIO_NORLE_FDATA_T> dataList = new List<WELLEVIO_NORLE_FDATA_T>();
            int totalDataSize = 0;

            foreach (ExpanderModuleElement moduleDef in registry.GetItems("ExpanderModule"))
            {
                if (moduleDef.DoorNumber != 0)
                {
                    WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                    // The host lookup and the MODULE_T key both use module type EXPANDER with
                    // DoorNumber as the module number, so a module found by the lookup is exactly
                    // one this method would otherwise add.
                    if (Host.FindInputEntity(MOD_TYPES_T.EXPANDER, moduleDef.DoorNumber).Info.EntityType != ENTITY_ENUM_T.ENTITY_MODULE_CONTROLLER)
                    {
                        MODULE_T module = new MODULE_T
                        {
                            m_mod_type = MOD_TYPES_T.EXPANDER,
                            m_mod_num = (MOD_RECORD_T)moduleDef.DoorNumber
                        };
                        module.m_etf.Type = ENTITY_ENUM_T.ENTITY_MODULE_CONTROLLER;

                        ENTITY_T entity = default(ENTITY_T);
                        entity.Set(module);
                        entry.m_entity = entity;
                        entry.m_num_extended = 0;
                        entry.m_special_state = DB_RECORD_STATE_T.VALID;

                        MODULEP_T moduleParent = default(MODULEP_T);
                        // Name, LAN type and header are written through the module struct's nested
                        // parent fields, with the header naming ZE_DATA_MOD, the configured module
                        // number and that descriptor's length.
                        moduleParent.m_tr_mod.m_np.Name = moduleDef.Alias;
                        moduleParent.m_tr_mod.m_np.m_lan_type = module.m_mod_type;
                        moduleParent.m_tr_mod.m_np.m_header.m_file = STRUCT_TYPE_T.ZE_DATA_MOD;
                        moduleParent.m_tr_mod.m_np.m_header.m_item = moduleDef.DoorNumber;
                        moduleParent.m_tr_mod.m_np.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.ZE_DATA_MOD).Length;
                        moduleParent.m_tr_mod.m_np.m_header.m_state = DB_RECORD_STATE_T.VALID;
                        moduleParent.m_tr_mod.m_np.m_header.m_db_version = Host.Dbversion;

                        byte[] moduleData = CommonCodebase.ToBytes(moduleParent.m_ze_mod);
                        entry.Update_m_data(moduleData);
                        entry.m_entry_size = (ushort)(8 + moduleData.Length);
                        totalDataSize += entry.m_entry_size;
                        dataList.Add(entry);
                    }
                }
            }

            SendBatchedEntries(dataList, totalDataSize);
        }

        /// <summary>
        /// Sends one batch of holiday records, each with a fixed start and stop date built from the
        /// holiday number.
        /// </summary>
        protected override void SendHolidayRecords()
        {
            if (!registry.HasKey("Holiday")) return;

            List<WELLEVIO_NORLE_FDATA_T> dataList = new List<WELLEVIO_NORLE_FDATA_T>();
            int totalDataSize = 0;

            foreach (HolidayElement holidayDef in registry.GetItems("Holiday"))
            {
                // The label needs at least two characters, and the rest must parse as a byte;
                // otherwise the holiday is skipped. "AB7" gives holiday 7.
                if (byte.TryParse(holidayDef.Label.Substring(2), out byte holidayNum))
                {
                    WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                    if (Host.FindEntityDescriptor(ENTITY_ENUM_T.ENTITY_HOLIDAY, holidayNum).Info.EntityType != ENTITY_ENUM_T.ENTITY_HOLIDAY)
                    {
                        HOLIDAY_T holiday = new HOLIDAY_T { m_num = (HOLIDAY_RECORD_T)holidayNum };
                        holiday.m_etf.Type = ENTITY_ENUM_T.ENTITY_HOLIDAY;

                        ENTITY_T entity = default(ENTITY_T);
                        entity.Set(holiday);
                        entry.m_entity = entity;
                        entry.m_num_extended = 0;
                        entry.m_special_state = DB_RECORD_STATE_T.VALID;

                        HOLIDAYP_T holidayParent = new HOLIDAYP_T { Name = holidayDef.Alias };
                        holidayParent.m_header.m_file = STRUCT_TYPE_T.HOLIDAY;
                        holidayParent.m_header.m_item = holidayNum;
                        holidayParent.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.HOLIDAY).Length;
                        holidayParent.m_header.m_state = DB_RECORD_STATE_T.VALID;
                        holidayParent.m_header.m_db_version = Host.Dbversion;

                        // The date fields are fixed values, except that the month is the holiday
                        // number. Holiday 4 gets start day 2, month 4, year field 10, hour 1, and
                        // stop day 3, month 4, year field 10, hour 1. A number above 12 goes into
                        // m_month unchanged.
                        holidayParent.m_start.m_day = 2;
                        holidayParent.m_start.m_year = 10;
                        holidayParent.m_start.m_month = holidayNum;
                        holidayParent.m_start.m_hour = 1;
                        holidayParent.m_stop.m_day = 3;
                        holidayParent.m_stop.m_year = 10;
                        holidayParent.m_stop.m_month = holidayNum;
                        holidayParent.m_stop.m_hour = 1;

                        byte[] holidayData = CommonCodebase.ToBytes(holidayParent);
                        entry.Update_m_data(holidayData);
                        entry.m_entry_size = (ushort)(8 + holidayData.Length);
                        totalDataSize += entry.m_entry_size;
                        dataList.Add(entry);
                    }
                }
            }

            // One send for every holiday that was built, or for none.
            SendBatchedEntries(dataList, totalDataSize);
        }

        /// <summary>
        /// Sends input records (ENTITY_INPUT) in one batch per module: 6 per LCD terminal, 21 per
        /// reader module, 72 per intelligent reader module and 48 per expander module. The
        /// controller gets no inputs here.
        /// </summary>
        protected override void SendInputRecords()
        {
            List<WELLEVIO_NORLE_FDATA_T> dataList = new List<WELLEVIO_NORLE_FDATA_T>();
            int totalDataSize = 0;

            // The list is still empty when this first send is made, so every call starts by
            // passing an empty batch with size 0 to SendBatchedEntries.
            SendBatchedEntries(dataList, totalDataSize);

            // Terminal built-in inputs
            if (registry.HasKey("LCDTerminal"))
            {
                foreach (LCDTerminalElement terminalDef in registry.GetItems("LCDTerminal"))
                {
                    dataList = new List<WELLEVIO_NORLE_FDATA_T>();
                    totalDataSize = 0;
                    // Inputs 1..6 per terminal. The host lookup here is an input lookup, separate
                    // from the aux lookup used in SendAuxiliaryRecords.
                    for (byte i = 1; i <= 6; i++) // LCD terminal has 6 built-in inputs
                    {
                        WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                        // FindInputByAddress is compared against ENTITY_INPUT, so an address that
                        // already holds an input on the host is skipped.
                        if (Host.FindInputByAddress(MOD_TYPES_T.CONTROLLERTERM, terminalDef.DoorNumber, i).Info.EntityType != ENTITY_ENUM_T.ENTITY_INPUT)
                        {
                            INPUT_T input = new INPUT_T
                            {
                                m_mod_type = MOD_TYPES_T.CONTROLLERTERM,
                                m_mod_num = (MOD_RECORD_T)terminalDef.DoorNumber,
                                m_input_num = (INPUT_RECORD_T)i
                            };
                            input.m_etf.Type = ENTITY_ENUM_T.ENTITY_INPUT;

                            ENTITY_T entity = default(ENTITY_T);
                            entity.Set(input);
                            entry.m_entity = entity;
                            entry.m_num_extended = 0;
                            entry.m_special_state = DB_RECORD_STATE_T.VALID;

                            // Input names are built by FormatEntityName from the entity made just
                            // above, as for controller and expander aux points.
                            INPUTP_T inputParent = new INPUTP_T
                            {
                                Name = Host.FormatEntityName(entity)
                            };
                            inputParent.m_header.m_file = STRUCT_TYPE_T.INPUT;
                            // m_item is the input number on this terminal (1 to 6), repeated on
                            // every terminal. Only the entity key's module number tells two
                            // terminals' inputs apart.
                            inputParent.m_header.m_item = i;
                            inputParent.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.INPUT).Length;
                            inputParent.m_header.m_state = DB_RECORD_STATE_T.VALID;
                            inputParent.m_header.m_db_version = Host.Dbversion;

                            byte[] inputData = CommonCodebase.ToBytes(inputParent);
                            entry.Update_m_data(inputData);
                            entry.m_entry_size = (ushort)(8 + inputData.Length);
                            totalDataSize += entry.m_entry_size;
                            dataList.Add(entry);
                        }
                    }
                    // Each terminal's inputs are sent as one batch, even when all six were
                    // skipped.
                    SendBatchedEntries(dataList, totalDataSize);
                }
            }

            // Reader Module built-in inputs
            if (registry.HasKey("ReaderModule"))
            {
                foreach (ReaderModuleElement readerDef in registry.GetItems("ReaderModule"))
                {
                    dataList = new List<WELLEVIO_NORLE_FDATA_T>();
                    totalDataSize = 0;
                    // A reader module's batch can hold up to 21 entries. All of them have the same
                    // payload size, because each INPUTP_T is serialized the same way.
                    for (byte i = 1; i <= 21; i++) // Reader module has 21 built-in inputs
                    {
                        WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                        // Reader inputs are addressed by READER and DoorNumber. A DoorNumber of 0
                        // is not skipped here.
                        if (Host.FindInputByAddress(MOD_TYPES_T.READER, readerDef.DoorNumber, i).Info.EntityType != ENTITY_ENUM_T.ENTITY_INPUT)
                        {
                            INPUT_T input = new INPUT_T
                            {
                                m_mod_type = MOD_TYPES_T.READER,
                                m_mod_num = (MOD_RECORD_T)readerDef.DoorNumber,
                                m_input_num = (INPUT_RECORD_T)i
                            };
                            input.m_etf.Type = ENTITY_ENUM_T.ENTITY_INPUT;

                            ENTITY_T entity = default(ENTITY_T);
                            entity.Set(input);
                            entry.m_entity = entity;
                            entry.m_num_extended = 0;
                            entry.m_special_state = DB_RECORD_STATE_T.VALID;

                            INPUTP_T inputParent = new INPUTP_T
                            {
                                Name = Host.FormatEntityName(entity)
                            };
                            inputParent.m_header.m_file = STRUCT_TYPE_T.INPUT;
                            inputParent.m_header.m_item = i;
                            inputParent.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.INPUT).Length;
                            inputParent.m_header.m_state = DB_RECORD_STATE_T.VALID;
                            inputParent.m_header.m_db_version = Host.Dbversion;

                            byte[] inputData = CommonCodebase.ToBytes(inputParent);
                            entry.Update_m_data(inputData);
                            entry.m_entry_size = (ushort)(8 + inputData.Length);
                            totalDataSize += entry.m_entry_size;
                            dataList.Add(entry);
                        }
                    }
                    SendBatchedEntries(dataList, totalDataSize);
                }
            }

            // Intelligent reader module built-in inputs
            if (registry.HasKey("IntelligentReaderModule"))
            {
                foreach (IntelligentReaderModuleElement readerDef in registry.GetItems("IntelligentReaderModule"))
                {
                    dataList = new List<WELLEVIO_NORLE_FDATA_T>();
                    totalDataSize = 0;
                    // Up to 72 inputs per intelligent reader module. The byte counter stays well
                    // below its 255 wrap point.
                    for (byte i = 1; i <= 72; i++) // Intelligent reader module has 72 built-in inputs
                    {
                        WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                        if (Host.FindInputByAddress(MOD_TYPES_T.READERINT, readerDef.DoorNumber, i).Info.EntityType != ENTITY_ENUM_T.ENTITY_INPUT)
                        {
                            INPUT_T input = new INPUT_T
                            {
                                m_mod_type = MOD_TYPES_T.READERINT,
                                m_mod_num = (MOD_RECORD_T)readerDef.DoorNumber,
                                m_input_num = (INPUT_RECORD_T)i
                            };
                            input.m_etf.Type = ENTITY_ENUM_T.ENTITY_INPUT;

                            ENTITY_T entity = default(ENTITY_T);
                            entity.Set(input);
                            entry.m_entity = entity;
                            entry.m_num_extended = 0;
                            entry.m_special_state = DB_RECORD_STATE_T.VALID;

                            INPUTP_T inputParent = new INPUTP_T
                            {
                                Name = Host.FormatEntityName(entity)
                            };
                            inputParent.m_header.m_file = STRUCT_TYPE_T.INPUT;
                            inputParent.m_header.m_item = i;
                            inputParent.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.INPUT).Length;
                            inputParent.m_header.m_state = DB_RECORD_STATE_T.VALID;
                            inputParent.m_header.m_db_version = Host.Dbversion;

                            byte[] inputData = CommonCodebase.ToBytes(inputParent);
                            entry.Update_m_data(inputData);
                            entry.m_entry_size = (ushort)(8 + inputData.Length);
                            totalDataSize += entry.m_entry_size;
                            dataList.Add(entry);
                        }
                    }
                    // With all 72 inputs missing on the host, this batch has 72 entries, and
                    // totalDataSize is 72 times one entry's size.
                    SendBatchedEntries(dataList, totalDataSize);
                }
            }

            // Expander module built-in inputs
            if (registry.HasKey("ExpanderModule"))
            {
                foreach (ExpanderModuleElement expanderDef in registry.GetItems("ExpanderModule"))
                {
                    dataList = new List<WELLEVIO_NORLE_FDATA_T>();
                    totalDataSize = 0;
                    // Up to 48 inputs per expander module, addressed by EXPANDER and DoorNumber.
                    // The aux pass for the same module covers 32 points.
                    for (byte i = 1; i <= 48; i++) // Expander module has 48 built-in inputs
                    {
                        WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                        if (Host.FindInputByAddress(MOD_TYPES_T.EXPANDER, expanderDef.DoorNumber, i).Info.EntityType != ENTITY_ENUM_T.ENTITY_INPUT)
                        {
                            INPUT_T input = new INPUT_T
                            {
                                m_mod_type = MOD_TYPES_T.EXPANDER,
                                m_mod_num = (MOD_RECORD_T)expanderDef.DoorNumber,
                                m_input_num = (INPUT_RECORD_T)i
                            };
                            input.m_etf.Type = ENTITY_ENUM_T.ENTITY_INPUT;

                            ENTITY_T entity = default(ENTITY_T);
                            entity.Set(input);
                            entry.m_entity = entity;
                            entry.m_num_extended = 0;
                            entry.m_special_state = DB_RECORD_STATE_T.VALID;

                            INPUTP_T inputParent = new INPUTP_T
                            {
                                Name = Host.FormatEntityName(entity)
                            };
                            inputParent.m_header.m_file = STRUCT_TYPE_T.INPUT;
                            inputParent.m_header.m_item = i;
                            inputParent.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.INPUT).Length;
                            inputParent.m_header.m_state = DB_RECORD_STATE_T.VALID;
                            inputParent.m_header.m_db_version = Host.Dbversion;

                            byte[] inputData = CommonCodebase.ToBytes(inputParent);
                            entry.Update_m_data(inputData);
                            entry.m_entry_size = (ushort)(8 + inputData.Length);
                            totalDataSize += entry.m_entry_size;
                            dataList.Add(entry);
                        }
                    }
                    // Each expander's inputs are sent before the next expander is looked at. The
                    // expander sections therefore produce one send per module in both this method
                    // and SendAuxiliaryRecords.
                    SendBatchedEntries(dataList, totalDataSize);
                }
            }
        }

        /// <summary>
        /// Sends one module record for each configured intelligent reader module with a non-zero
        /// DoorNumber not already known to the host at READERINT and that number. The payload is
        /// the FR_DATA_MOD part of MODULEP_T.
        /// </summary>
        protected override void SendIntelligentReaderModuleRecords()
        {
            if (!registry.HasKey("IntelligentReaderModule")) return;

            List<WELLEVIO_NORLE_FDATA_T> dataList = new List<WELLEVIO_NORLE_FDATA_T>();
            int totalDataSize = 0;

            foreach (IntelligentReaderModuleElement moduleDef in registry.GetItems("IntelligentReaderModule"))
            {
                if (moduleDef.DoorNumber != 0)
                {
                    WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                    // The host is asked for READERINT at DoorNumber and compared against
                    // ENTITY_MODULE_CONTROLLER, the same type tag that is written into the key
                    // below.
                    if (Host.FindInputEntity(MOD_TYPES_T.READERINT, moduleDef.DoorNumber).Info.EntityType != ENTITY_ENUM_T.ENTITY_MODULE_CONTROLLER)
                    {
                        MODULE_T module = new MODULE_T
                        {
                            m_mod_type = MOD_TYPES_T.READERINT,
                            m_mod_num = (MOD_RECORD_T)moduleDef.DoorNumber
                        };
                        module.m_etf.Type = ENTITY_ENUM_T.ENTITY_MODULE_CONTROLLER;

                        ENTITY_T entity = default(ENTITY_T);
                        entity.Set(module);
                        entry.m_entity = entity;
                        entry.m_num_extended = 0;
                        entry.m_special_state = DB_RECORD_STATE_T.VALID;

                        // MODULEP_T starts as default, so only the m_fr_mod name, LAN type and
                        // header fields carry values. Everything else in the payload is zero or
                        // default.
                        MODULEP_T moduleParent = default(MODULEP_T);
                        moduleParent.m_fr_mod.m_np.Name = moduleDef.Alias;
                        moduleParent.m_fr_mod.m_np.m_lan_type = module.m_mod_type;
                        moduleParent.m_fr_mod.m_np.m_header.m_file = STRUCT_TYPE_T.FR_DATA_MOD;
                        moduleParent.m_fr_mod.m_np.m_header.m_item = moduleDef.DoorNumber;
                        moduleParent.m_fr_mod.m_np.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.FR_DATA_MOD).Length;
                        moduleParent.m_fr_mod.m_np.m_header.m_state = DB_RECORD_STATE_T.VALID;
                        moduleParent.m_fr_mod.m_np.m_header.m_db_version = Host.Dbversion;

                        // Only the m_fr_mod member is serialized, so the entry's size follows that
                        // member's length.
                        byte[] moduleData = CommonCodebase.ToBytes(moduleParent.m_fr_mod);
                        entry.Update_m_data(moduleData);
                        entry.m_entry_size = (ushort)(8 + moduleData.Length);
                        totalDataSize += entry.m_entry_size;
                        dataList.Add(entry);
                    }
                }
            }

            SendBatchedEntries(dataList, totalDataSize);
        }

        /// <summary>
        /// Sends one module record for each configured reader module with a non-zero DoorNumber not
        /// already known to the host at READER and that number. It fills and serializes the
        /// m_tr_mod part with a TR_DATA_MOD header.
        /// </summary>
        protected override void SendReaderModuleRecords()
        {
            if (!registry.HasKey("ReaderModule")) return;

            List<WELLEVIO_NORLE_FDATA_T> dataList = new List<WELLEVIO_NORLE_FDATA_T>();
            int totalDataSize = 0;

            foreach (ReaderModuleElement moduleDef in registry.GetItems("ReaderModule"))
            {
                if (moduleDef.DoorNumber != 0)
                {
                    WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                    if (Host.FindInputEntity(MOD_TYPES_T.READER, moduleDef.DoorNumber).Info.EntityType != ENTITY_ENUM_T.ENTITY_MODULE_CONTROLLER)
                    {
                        MODULE_T module = new MODULE_T
                        {
                            m_mod_type = MOD_TYPES_T.READER,
                            m_mod_num = (MOD_RECORD_T)moduleDef.DoorNumber
                        };
                        module.m_etf.Type = ENTITY_ENUM_T.ENTITY_MODULE_CONTROLLER;

                        ENTITY_T entity = default(ENTITY_T);
                        entity.Set(module);
                        entry.m_entity = entity;
                        entry.m_num_extended = 0;
                        entry.m_special_state = DB_RECORD_STATE_T.VALID;

                        MODULEP_T moduleParent = default(MODULEP_T);
                        // The module's name is its configured Alias, and m_lan_type copies the
                        // module type from the key so that payload and key agree.
                        moduleParent.m_tr_mod.m_np.Name = moduleDef.Alias;
                        moduleParent.m_tr_mod.m_np.m_lan_type = module.m_mod_type;
                        moduleParent.m_tr_mod.m_np.m_header.m_file = STRUCT_TYPE_T.TR_DATA_MOD;
                        moduleParent.m_tr_mod.m_np.m_header.m_item = moduleDef.DoorNumber;
                        moduleParent.m_tr_mod.m_np.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.TR_DATA_MOD).Length;
                        moduleParent.m_tr_mod.m_np.m_header.m_state = DB_RECORD_STATE_T.VALID;
                        moduleParent.m_tr_mod.m_np.m_header.m_db_version = Host.Dbversion;

                        // The serialized bytes are those of m_tr_mod alone. With a 90-byte member,
                        // the entry size would be 98.
                        byte[] moduleData = CommonCodebase.ToBytes(moduleParent.m_tr_mod);
                        entry.Update_m_data(moduleData);
                        entry.m_entry_size = (ushort)(8 + moduleData.Length);
                        totalDataSize += entry.m_entry_size;
                        dataList.Add(entry);
                    }
                }
            }

            SendBatchedEntries(dataList, totalDataSize);
        }

        /// <summary>
        /// Sends one module record for each configured LCD terminal with a non-zero DoorNumber not
        /// already known to the host at CONTROLLERTERM and that number. It fills and serializes the
        /// m_lt_mod part with an LCDTERM_MOD header.
        /// </summary>
        protected override void SendTerminalModuleRecords()
        {
            if (!registry.HasKey("LCDTerminal")) return;

            List<WELLEVIO_NORLE_FDATA_T> dataList = new List<WELLEVIO_NORLE_FDATA_T>();
            int totalDataSize = 0;

            foreach (LCDTerminalElement terminalDef in registry.GetItems("LCDTerminal"))
            {
                if (terminalDef.DoorNumber != 0)
                {
                    WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                    // The same CONTROLLERTERM and DoorNumber address is used by the terminal aux
                    // and input passes. Those passes do not skip DoorNumber 0 as this method does.
                    if (Host.FindInputEntity(MOD_TYPES_T.CONTROLLERTERM, terminalDef.DoorNumber).Info.EntityType != ENTITY_ENUM_T.ENTITY_MODULE_CONTROLLER)
                    {
                        MODULE_T module = new MODULE_T
                        {
                            m_mod_type = MOD_TYPES_T.CONTROLLERTERM,
                            m_mod_num = (MOD_RECORD_T)terminalDef.DoorNumber
                        };
                        module.m_etf.Type = ENTITY_ENUM_T.ENTITY_MODULE_CONTROLLER;

                        ENTITY_T entity = default(ENTITY_T);
                        entity.Set(module);
                        entry.m_entity = entity;
                        entry.m_num_extended = 0;
                        entry.m_special_state = DB_RECORD_STATE_T.VALID;

                        MODULEP_T moduleParent = default(MODULEP_T);
                        moduleParent.m_lt_mod.m_np.Name = terminalDef.Alias;
                        moduleParent.m_lt_mod.m_np.m_lan_type = module.m_mod_type;
                        moduleParent.m_lt_mod.m_np.m_header.m_file = STRUCT_TYPE_T.LCDTERM_MOD;
                        moduleParent.m_lt_mod.m_np.m_header.m_item = terminalDef.DoorNumber;
                        moduleParent.m_lt_mod.m_np.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.LCDTERM_MOD).Length;
                        moduleParent.m_lt_mod.m_np.m_header.m_state = DB_RECORD_STATE_T.VALID;
                        moduleParent.m_lt_mod.m_np.m_header.m_db_version = Host.Dbversion;

                        // Only the m_lt_mod member becomes the payload. m_item in its header is
                        // the terminal's DoorNumber.
                        byte[] moduleData = CommonCodebase.ToBytes(moduleParent.m_lt_mod);
                        entry.Update_m_data(moduleData);
                        entry.m_entry_size = (ushort)(8 + moduleData.Length);
                        totalDataSize += entry.m_entry_size;
                        dataList.Add(entry);
                    }
                }
            }

            SendBatchedEntries(dataList, totalDataSize);
        }

        /// <summary>
        /// Sends one batch of schedule records, each with the same fixed date pattern as holidays
        /// plus a Monday day-of-week flag.
        /// </summary>
        protected override void SendScheduleRecords()
        {
            if (!registry.HasKey("Schedule")) return;

            List<WELLEVIO_NORLE_FDATA_T> dataList = new List<WELLEVIO_NORLE_FDATA_T>();
            int totalDataSize = 0;

            foreach (ScheduleElement scheduleDef in registry.GetItems("Schedule"))
            {
                // The label needs at least two characters, with a byte after them; otherwise the
                // schedule is skipped. "AB2" gives schedule 2.
                if (byte.TryParse(scheduleDef.Label.Substring(2), out byte scheduleNum))
                {
                    WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                    if (Host.FindEntityDescriptor(ENTITY_ENUM_T.ENTITY_SCHEDULE, scheduleNum).Info.EntityType != ENTITY_ENUM_T.ENTITY_SCHEDULE)
                    {
                        SCHEDULE_T schedule = new SCHEDULE_T { m_num = (SCHEDULE_RECORD_T)scheduleNum };
                        schedule.m_etf.Type = ENTITY_ENUM_T.ENTITY_SCHEDULE;

                        ENTITY_T entity = default(ENTITY_T);
                        entity.Set(schedule);
                        entry.m_entity = entity;
                        entry.m_num_extended = 0;
                        entry.m_special_state = DB_RECORD_STATE_T.VALID;

                        SCHEDULEP_T scheduleParent = new SCHEDULEP_T { Name = scheduleDef.Alias };
                        scheduleParent.m_header.m_file = STRUCT_TYPE_T.SCHEDULE;
                        scheduleParent.m_header.m_item = scheduleNum;
                        scheduleParent.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.TPERIOD).Length;
                        scheduleParent.m_header.m_state = DB_RECORD_STATE_T.VALID;
                        scheduleParent.m_header.m_db_version = Host.Dbversion;

                        // As for holidays, the month is the schedule number and the other date
                        // fields are constants. Schedule 2 runs from day 2 to day 3 of month 2,
                        // year field 10, hour 1 at both ends.
                        scheduleParent.m_start.m_day = 2;
                        scheduleParent.m_start.m_year = 10;
                        scheduleParent.m_start.m_month = scheduleNum;
                        scheduleParent.m_start.m_hour = 1;
                        scheduleParent.m_stop.m_day = 3;
                        scheduleParent.m_stop.m_year = 10;
                        scheduleParent.m_stop.m_month = scheduleNum;
                        scheduleParent.m_stop.m_hour = 1;
                        // The Monday flag is ORed into m_dow on a newly built struct, so any flags
                        // already in m_dow stay and Monday is added.
                        scheduleParent.m_dow |= DAY_FLAGS_T.Monday;

                        byte[] scheduleData = CommonCodebase.ToBytes(scheduleParent);
                        entry.Update_m_data(scheduleData);
                        entry.m_entry_size = (ushort)(8 + scheduleData.Length);
                        totalDataSize += entry.m_entry_size;
                        dataList.Add(entry);
                    }
                }
            }

            SendBatchedEntries(dataList, totalDataSize);
        }

        /// <summary>
        /// Sends one batch of time period records, each holding a single start and stop pair
        /// derived from its number.
        /// </summary>
        protected override void SendTimePeriodRecords()
        {
            if (!registry.HasKey("TimePeriod")) return;

            List<WELLEVIO_NORLE_FDATA_T> dataList = new List<WELLEVIO_NORLE_FDATA_T>();
            int totalDataSize = 0;

            foreach (TimePeriodElement timePeriodDef in registry.GetItems("TimePeriod"))
            {
                // The label needs at least two characters, with a byte after them. A label whose
                // tail is not 0 to 255 is skipped.
                if (byte.TryParse(timePeriodDef.Label.Substring(2), out byte timePeriodNum))
                {
                    WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                    if (Host.FindEntityDescriptor(ENTITY_ENUM_T.ENTITY_TPERIOD, timePeriodNum).Info.EntityType != ENTITY_ENUM_T.ENTITY_TPERIOD)
                    {
                        TPERIOD_T timePeriod = new TPERIOD_T { m_num = (TPERIOD_RECORD_T)timePeriodNum };
                        timePeriod.m_etf.Type = ENTITY_ENUM_T.ENTITY_TPERIOD;

                        ENTITY_T entity = default(ENTITY_T);
                        entity.Set(timePeriod);
                        entry.m_entity = entity;
                        entry.m_num_extended = 0;
                        entry.m_special_state = DB_RECORD_STATE_T.VALID;

                        TPERIODP_T timePeriodParent = new TPERIODP_T { Name = timePeriodDef.Alias };
                        timePeriodParent.m_header.m_file = STRUCT_TYPE_T.TPERIOD;
                        timePeriodParent.m_header.m_item = timePeriodNum;
                        timePeriodParent.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.TPERIOD).Length;
                        timePeriodParent.m_header.m_state = DB_RECORD_STATE_T.VALID;
                        timePeriodParent.m_header.m_db_version = Host.Dbversion;

                        // Set one time period
                        TIMES_T times = new TIMES_T
                        {
                            m_start = (ushort)(100 * timePeriodNum),
                            m_stop = (ushort)(200 * timePeriodNum)
                        };
                        // Only the first slot of m_times is filled. For period 3 it holds start
                        // 300 and stop 600. Because the number is a byte, the largest stop is 200
                        // × 255 = 51000, which fits in the ushort.
                        timePeriodParent.m_times[0] = times;

                        byte[] timePeriodData = CommonCodebase.ToBytes(timePeriodParent);
                        entry.Update_m_data(timePeriodData);
                        entry.m_entry_size = (ushort)(8 + timePeriodData.Length);
                        totalDataSize += entry.m_entry_size;
                        dataList.Add(entry);
                    }
                }
            }

            SendBatchedEntries(dataList, totalDataSize);
        }

        /// <summary>
        /// Sends one batch of user records. The user number is parsed as a uint and split across a
        /// three-byte user id.
        /// </summary>
        protected override void SendUserRecords()
        {
            if (!registry.HasKey("User")) return;

            List<WELLEVIO_NORLE_FDATA_T> dataList = new List<WELLEVIO_NORLE_FDATA_T>();
            int totalDataSize = 0;

            foreach (UserElement userDef in registry.GetItems("User"))
            {
                // The label needs at least one character, with a uint after it; otherwise the user
                // is skipped. "U70000" gives user 70000.
                if (uint.TryParse(userDef.Label.Substring(1), out uint userNum))
                {
                    WELLEVIO_NORLE_FDATA_T entry = default(WELLEVIO_NORLE_FDATA_T);
                    // FindUserEntity takes the full uint number. The user is added only when the
                    // result is not ENTITY_USER.
                    if (Host.FindUserEntity(userNum).Info.EntityType != ENTITY_ENUM_T.ENTITY_USER)
                    {
                        // The number is split into low, middle and high bytes. 70000 is 0x011170,
                        // so m_lsb = 0x70 (112), m_isb = 0x11 (17) and m_msb = 0x01 (1). Bits
                        // above the 24th are dropped from the id.
                        USERID_T user = new USERID_T
                        {
                            m_lsb = (byte)(userNum & 0xFF),
                            m_isb = (byte)((userNum >> 8) & 0xFF),
                            m_msb = (byte)((userNum >> 16) & 0xFF)
                        };
                        user.m_etf.Type = ENTITY_ENUM_T.ENTITY_USER;

                        ENTITY_T entity = default(ENTITY_T);
                        entity.Set(user);
                        entry.m_entity = entity;
                        entry.m_num_extended = 0;
                        entry.m_special_state = DB_RECORD_STATE_T.VALID;

                        USERP_T userParent = new USERP_T { Name = userDef.Alias };
                        userParent.m_header.m_file = STRUCT_TYPE_T.USER;
                        // The cast keeps only the low 16 bits, so m_item for user 70000 is 4464,
                        // while the entity key carries the full three-byte id.
                        userParent.m_header.m_item = (ushort)userNum;
                        userParent.m_header.m_size = Host.Directory.GetDescriptor(STRUCT_TYPE_T.USER).Length;
                        userParent.m_header.m_state = DB_RECORD_STATE_T.VALID;
                        userParent.m_header.m_db_version = Host.Dbversion;

                        byte[] userData = CommonCodebase.ToBytes(userParent);
                        entry.Update_m_data(userData);
                        entry.m_entry_size = (ushort)(8 + userData.Length);
                        totalDataSize += entry.m_entry_size;
                        dataList.Add(entry);
                    }
                }
            }

            // All users that passed parsing and the host lookup go in one send.
            SendBatchedEntries(dataList, totalDataSize);
        }
    }
}
