/*
 * Turns controller status and log records into the in-memory state objects for areas, inputs,
 * doors, auxiliaries, users, time periods, schedules, holidays, macros, comms tasks, lockers,
 * general variables and modules. GetEntityState first builds an empty state object of the right
 * class for an entity. ApplyStatusEntry then merges an incoming entry into it by picking the
 * matching private Apply*Status helper from the entry's payload kind. Each helper casts the state
 * to the class it expects, so the state must match the payload kind. Separate public methods fill
 * module and Unibus objects from their larger status records, and a static table links four status
 * kinds to their related types.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    /// <summary>
    /// Stateless apart from the static type table, so every member is static and can be called
    /// without creating an instance.
    /// </summary>
    public sealed class StatusMapper
    {
        /// <summary>
        /// Filled once by the static constructor and only read afterwards, through FindStructType.
        /// </summary>
        private static Dictionary<STRUCT_TYPE_T, StructTypeInfo> structTypeInfos;
        /// <summary>
        /// Registers four status kinds (area, input, door, aux); FindStructType returns null for
        /// any other kind.
        /// </summary>
        static StatusMapper()
        {
            structTypeInfos = new Dictionary<STRUCT_TYPE_T, StructTypeInfo>();
            // Each mapping links a status kind to its database object type, its two
            // common-codebase types and the status payload type that carries it.
            AddMapping
                (STRUCT_TYPE_T.AREA_STATUS_E,
                typeof(IXLAVO.Integriti.DbObjects.Area),
                typeof(AREA_T),
                typeof(AREAP_T),
                typeof(WELLEVIO_AREA_STATUS_T));

            AddMapping
                (STRUCT_TYPE_T.INPUT_STATUS_E,
                typeof(Input),
                typeof(INPUT_T),
                typeof(INPUTP_T),
                typeof(WELLEVIO_INPUT_STATUS_T));

            AddMapping
                (STRUCT_TYPE_T.DOOR_STATUS_E,
                typeof(Door),
                typeof(DOOR_T),
                typeof(DOORP_T),
                typeof(WELLEVIO_DOOR_STATUS_T));

            AddMapping
                (STRUCT_TYPE_T.AUX_STATUS_E,
                typeof(Auxiliary),
                typeof(AUX_T),
                typeof(AUXP_T),
                typeof(WELLEVIO_AUX_STATUS_T));
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the same status kind is registered twice, so
        /// each kind may appear only once in the static constructor.
        /// </summary>
        private static void AddMapping(STRUCT_TYPE_T structType, Type dbType, Type commonCodebaseType, Type commonCodebaseRefType, Type statusType)
        {
            var info = new StructTypeInfo(structType, dbType, commonCodebaseType, commonCodebaseRefType, statusType);
            structTypeInfos.Add(structType, info);
        }

        /// <summary>
        /// Returns null instead of throwing when the kind was never registered, so callers must
        /// check the result before using it.
        /// </summary>
        public static StructTypeInfo FindStructType(STRUCT_TYPE_T structType)
        {
            StructTypeInfo info;
            if (structTypeInfos.TryGetValue(structType, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// An immutable record: the setters are private and are used only by the constructor, so an
        /// instance never changes after it is built.
        /// </summary>
        public sealed class StructTypeInfo
        {
            private STRUCT_TYPE_T structType;
            private Type dbType;
            private Type commonCodebaseType;
            private Type commonCodebaseRefType;
            private Type statusType;

            /// <summary>
            /// Stores the arguments as given, with no null checks, so a null Type here stays null
            /// in the matching property.
            /// </summary>
            public StructTypeInfo(STRUCT_TYPE_T structType, Type dbType, Type commonCodebaseType, Type commonCodebaseRefType, Type statusType)
            {
                this.StructType = structType;
                this.DbType = dbType;
                this.CommonCodebaseType = commonCodebaseType;
                this.CommonCodebaseRefType = commonCodebaseRefType;
                this.StatusType = statusType;
            }

            public STRUCT_TYPE_T StructType
            {
                get { return this.structType; }
                private set { this.structType = value; }
            }
            public Type DbType
            {
                get { return this.dbType; }
                private set { this.dbType = value; }
            }
            public Type CommonCodebaseType
            {
                get { return this.commonCodebaseType; }
                private set { this.commonCodebaseType = value; }
            }
            public Type CommonCodebaseRefType
            {
                get { return this.commonCodebaseRefType; }
                private set { this.commonCodebaseRefType = value; }
            }
            public Type StatusType
            {
                get { return this.statusType; }
                private set { this.statusType = value; }
            }
        }



        /// <summary>
        /// Builds a blank state object whose class matches the entity, keyed by the entity's ID;
        /// callers then fill it through ApplyStatusEntry.
        /// </summary>
        public static EntityState GetEntityState(Entity entity)
        {
            // LAN modules are tested first, so they get a ModuleState whatever entity type their
            // ID would decode to.
            if(entity is LANModuleBase)
            {
                return new ModuleState(entity.ID);
            }

            // For every other entity, the type is decoded from the ID by NaturalKey, not taken
            // from the entity's .NET class.
            switch(NaturalKey.GetEntityType(entity.ID))
            {
                case EntityType.AREA:
                    return new AreaState(entity.ID);
                case EntityType.Input:
                    return new InputState(entity.ID);
                case EntityType.Door:
                    return new DoorState(entity.ID);
                case EntityType.AUX:
                    return new AuxState(entity.ID);
                case EntityType.USER:
                    return new UserState(entity.ID);
                case EntityType.TIMEPERIOD:
                    return new TimePeriodState(entity.ID);
                case EntityType.SCHEDULE:
                    return new ScheduleState(entity.ID);
                case EntityType.HOLIDAY:
                    return new HolidayState(entity.ID);
                case EntityType.MACRO:
                    return new MacroState(entity.ID);
                case EntityType.COMMSTASK:
                    return new CommsTaskState(entity.ID);
                case EntityType.LOCKER:
                    return new LockerState(entity.ID);
                case EntityType.GVAR:
                    return new GeneralVariableState(entity.ID);
                // Entity types without a state class give null, so callers must handle a missing
                // state.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Merges a given log or status entry into an entity state
        /// </summary>
        public static void ApplyStatusEntry(Controller controller, EntityState state, Object entry)
        {
            // Analog log entries update the display text and the calibrated analog value; they are
            // applied only to input and aux states, and any other state is left untouched.
            if (entry is WELLEVIO_ALOG_ENTRY_T)
            {
                var alogEntry = (WELLEVIO_ALOG_ENTRY_T)entry;
                // The two type checks are independent, and each one writes only when the state is
                // of its class.
                if (state is InputState)
                {
                    (state as InputState).DisplayValue = alogEntry.ToString();
                    (state as InputState).AnalogValue = alogEntry.m_cal_alog;
                }

                if (state is AuxState)
                {
                    (state as AuxState).DisplayValue = alogEntry.ToString();
                    (state as AuxState).AnalogValue = alogEntry.m_cal_alog;
                }
            }
            else if (entry is WELLEVIO_COUNT_ENTRY_T)
            {
                // Count entries follow the same pattern as analog entries, but they store the raw
                // count in CountValue.
                var countEntry = (WELLEVIO_COUNT_ENTRY_T)entry;

                if (state is InputState)
                {
                    (state as InputState).DisplayValue = countEntry.ToString();
                    (state as InputState).CountValue = countEntry.m_count;
                }

                if (state is AuxState)
                {
                    (state as AuxState).DisplayValue = countEntry.ToString();
                    (state as AuxState).CountValue = countEntry.m_count;
                }
            }
            else if (entry is WELLEVIO_STATUS_ENTRY_T)
            {
                // A full status entry carries a payload for one entity kind; the entry's entity
                // type picks which payload member is read and which helper runs. Entries of any
                // other class are ignored.
                var statusEntry = (WELLEVIO_STATUS_ENTRY_T)entry;

                // Entity kinds not listed here fall through without changing the state.
                switch (statusEntry.m_entity.GetEntityType())
                {
                    case ENTITY_ENUM_T.AREA:
                        ApplyAreaStatus(controller, statusEntry.m_status.m_area, state);
                        break;
                    case ENTITY_ENUM_T.INPUT:
                        ApplyInputStatus(controller, statusEntry.m_status.m_input, state);
                        break;
                    case ENTITY_ENUM_T.DOOR:
                        ApplyDoorStatus(controller, statusEntry.m_status.m_door, state);
                        break;
                    case ENTITY_ENUM_T.AUX:
                        ApplyAuxStatus(controller, statusEntry.m_status.m_aux, state);
                        break;
                    case ENTITY_ENUM_T.COUNT:
                        ApplyCountStatus(controller, statusEntry.m_status.m_count, state);
                        break;
                    case ENTITY_ENUM_T.USER:
                        ApplyUserStatus(controller, statusEntry.m_status.m_user, state);
                        break;
                    case ENTITY_ENUM_T.TPERIOD:
                        ApplyTimePeriodStatus(controller, statusEntry.m_status.m_tperiod, state);
                        break;
                    case ENTITY_ENUM_T.SCHEDULE:
                        ApplyScheduleStatus(controller, statusEntry.m_status.m_schedule, state);
                        break;
                    // ALOG and ALOGENTRY both read the same m_alog payload, but ALOG writes it to
                    // an input state and ALOGENTRY to an aux state.
                    case ENTITY_ENUM_T.ALOG:
                        ApplyInputAlogStatus(controller, statusEntry.m_status.m_alog, state);
                        break;
                    case ENTITY_ENUM_T.MODULE:
                        ApplyModuleStatus(controller, statusEntry.m_status.m_module, state);
                        break;
                    case ENTITY_ENUM_T.GVAR:
                        ApplyGeneralVariableStatus(controller, statusEntry.m_status.m_gvar, state);
                        break;
                    case ENTITY_ENUM_T.LOCKER:
                        ApplyLockerStatus(controller, statusEntry.m_status.m_locker, state);
                        break;
                    case ENTITY_ENUM_T.ALOGENTRY:
                        ApplyAuxAlogStatus(controller, statusEntry.m_status.m_alog, state);
                        break;
                    case ENTITY_ENUM_T.HOLIDAY:
                        ApplyHolidayStatus(controller, statusEntry.m_status.m_holiday, state);
                        break;
                    case ENTITY_ENUM_T.CTASK:
                        ApplyCommsTaskStatus(controller, statusEntry.m_status.m_ctask, state);
                        break;
                    case ENTITY_ENUM_T.MACRO:
                        ApplyMacroStatus(controller, statusEntry.m_status.m_macro, state);
                        break;
                }
            }
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing an area status into
        /// a controller
        /// </summary>
        private static void ApplyAreaStatus(Controller controller, WELLEVIO_AREA_STATUS_T areaStatus, EntityState state)
        {
            // The state must be an AreaState; otherwise "as" yields null and the first property
            // write throws NullReferenceException.
            AreaState areaState = state as AreaState;

            // Two flags are reduced to one state: both set gives ASECUREHALF, only Secured gives
            // ASECUREFULL, only Unsecured gives AUNSECURED, and neither gives AUNKNOWN.
            if (areaStatus.m_flags.Secured && areaStatus.m_flags.Unsecured)
            {
                areaState.State = AreaState.AState.ASECUREHALF;
            }
            else if (areaStatus.m_flags.Secured && !areaStatus.m_flags.Unsecured)
            {
                areaState.State = AreaState.AState.ASECUREFULL;
            }
            else if (!areaStatus.m_flags.Secured && areaStatus.m_flags.Unsecured)
            {
                areaState.State = AreaState.AState.AUNSECURED;
            }
            else
            {
                areaState.State = AreaState.AState.AUNKNOWN;
            }

            // The remaining alarm and condition flags are copied across one to one.
            areaState.Alarm = areaStatus.m_flags.Alarm;
            areaState.EntryState = areaStatus.m_flags.EntryState;
            areaState.ExitState = areaStatus.m_flags.ExitState;
            areaState.Tamper = areaStatus.m_flags.Tamper;
            areaState.Fire = areaStatus.m_flags.Fire;
            areaState.Panic = areaStatus.m_flags.Panic;
            areaState.Isolated = areaStatus.m_flags.Isolated;
            areaState.Alarm = areaStatus.m_flags.Alarm;
            areaState.Warn = areaStatus.m_flags.Warn;
            areaState.Ready = areaStatus.m_flags.Ready;
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing an aux status into
        /// a controller
        /// </summary>
        private static void ApplyAuxStatus(Controller controller, WELLEVIO_AUX_STATUS_T auxStatus, EntityState state)
        {
            // The state must be an AuxState, or the property writes below throw
            // NullReferenceException.
            AuxState auxState = state as AuxState;
            (state as AuxState).IsOn = auxStatus.m_flags.IsOn;
            // An on/off status replaces any analog or count text shown earlier with an empty
            // string.
            auxState.DisplayValue = "";
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing an input status into
        /// a controller
        /// </summary>
        private static void ApplyInputStatus(Controller controller, WELLEVIO_INPUT_STATUS_T inputStatus, EntityState state)
        {
            // The state must be an InputState; the StateMask check below dereferences it straight
            // away.
            InputState inputState = state as InputState;

            // The mask is created lazily, so ApplyZoneStatesBits always receives a mask object to
            // write the zone state bits into.
            if (inputState.StateMask == null)
            {
                inputState.StateMask = new ZoneStates();
            }


            // Existing mask objects are reused, so the mask keeps its identity across repeated
            // status updates.
            StateBitMapping.ApplyZoneStatesBits(inputState.StateMask, inputStatus.m_state);
            inputState.Isolated = inputStatus.m_flags.Isolated;
            // The controller reports Disabled, so it is inverted to fill Enabled.
            inputState.Enabled = !inputStatus.m_flags.Disabled;
            // Setting DisplayValue to null clears any analog or count text that an earlier log
            // entry left on this input.
            inputState.DisplayValue = null;
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing an input count status into
        /// a controller
        /// </summary>
        private static void ApplyCountStatus(Controller controller, WELLEVIO_COUNT_STATUS_T countStatus, EntityState state)
        {
            (state as InputState).CountValue = countStatus.m_count;
            (state as InputState).DisplayValue = countStatus.m_count.ToString();
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing a locker status into
        /// a controller
        /// </summary>
        private static void ApplyLockerStatus(Controller controller, LOCKER_STATUS_T lockerStatus, EntityState state)
        {
            // The state must be a LockerState, or the first property write throws
            // NullReferenceException.
            LockerState lockerState = state as LockerState;

            LockerBank.LockerAllocationModes allocationMode;
            // The boolean result of the conversion is not checked; LockerMode takes whatever value
            // the out parameter holds.
            EnumMapper.TryConvertEnum(lockerStatus.AllocationMode, out allocationMode);
            lockerState.LockerMode = allocationMode;

            LockerState targetState = lockerState;

            User user;
            // A user ID of zero means no user is assigned, so the locker's User becomes null.
            if(lockerStatus.UserId != 0)
            {
                switch(lockerStatus.UserId)
                {
                    default:
                        // Any non-zero ID is narrowed to int and resolved through User.FromId.
                        user = User.FromId((int)lockerStatus.UserId);
                        break;
                }
               
            }
            else
            {
                user = null;
            }

            targetState.User = user;

            // A resolved user is loaded immediately, so readers of the locker state get a loaded
            // user object.
            if (lockerState.User != null)
            {
                lockerState.User.EnsureLoaded();
            }
            // The controller reports Unlocked, so Locked holds its inverse.
            lockerState.Locked = !lockerStatus.Unlocked;
            lockerState.Open = lockerStatus.Open;
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing a door status into
        /// a controller
        /// </summary>
        private static void ApplyDoorStatus(Controller controller, WELLEVIO_DOOR_STATUS_T doorStatus, EntityState state)
        {
            // The state must be a DoorState, or the property writes below throw
            // NullReferenceException.
            DoorState doorState = state as DoorState;

            DoorState.DState dState;
            // Each of the three controller enums is converted to the matching DoorState enum; the
            // conversion results are not checked, so each property takes whatever the out
            // parameter holds.
            EnumMapper.TryConvertEnum(doorStatus.m_state, out dState);
            doorState.State = dState;

            DoorState.RollerStates rollerState;
            EnumMapper.TryConvertEnum(doorStatus.m_roller_state, out rollerState);
            doorState.RollerState = rollerState;

            DoorState.DOverlayState overlayState;
            EnumMapper.TryConvertEnum(doorStatus.m_overlay_state, out overlayState);
            doorState.OverlayState = overlayState;

            doorState.IsOpen = doorStatus.m_flags.IsOpen;
            doorState.Forced = doorStatus.m_flags.Forced;
            doorState.DOTL = doorStatus.m_flags.DOTL;
            doorState.Locked = doorStatus.m_flags.Locked;
            doorState.Tamper = doorStatus.m_flags.Tamper;
            doorState.Isolated = doorStatus.m_flags.Isolated;
            // Offline from the controller is inverted into Online.
            doorState.Online = !doorStatus.m_flags.Offline;
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing a user status into
        /// a controller
        /// </summary>
        private static void ApplyUserStatus(Controller controller, WELLEVIO_USER_STATUS_T userStatus, EntityState state)
        {
            // The state must be a UserState, or the final assignment throws
            // NullReferenceException.
            UserState userState = state as UserState;

            IXLAVO.Integriti.DbObjects.Area location;
            // A location of zero means the user is in no area, so Location is set to null instead
            // of calling GetArea.
            if (userStatus.m_user_location == 0)
            {
                location = null;
            }
            else
            {
                // Any other value is cast to byte and passed to the controller's GetArea as the
                // area number.
                location = controller.GetArea((byte)userStatus.m_user_location);
            }

            IXLAVO.Integriti.DbObjects.Area area = location;
            if (area != null)
            {
                // A found area is loaded before it is stored, so userState.Location is never a
                // non-null area that has not been loaded.
                area.EnsureLoaded();
            }

            userState.Location = area;
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing a time period status into
        /// a controller
        /// </summary>
        private static void ApplyTimePeriodStatus(Controller controller, WELLEVIO_TPERIOD_STATUS_T tperiodStatus, EntityState state)
        {
            (state as TimePeriodState).Valid = tperiodStatus.m_flags.Valid;
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing a schedule status into
        /// a controller
        /// </summary>
        private static void ApplyScheduleStatus(Controller controller, WELLEVIO_SCHEDULE_STATUS_T scheduleStatus, EntityState state)
        {
            (state as ScheduleState).Valid = scheduleStatus.m_flags.Valid;
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing a calendar alog status into
        /// a controller
        /// </summary>
        private static void ApplyInputAlogStatus(Controller controller, WELLEVIO_ALOG_STATUS_T alogStatus, EntityState state)
        {
            (state as InputState).AnalogValue = alogStatus.m_cal_alog;
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing a calendar alog status into
        /// a controller
        /// </summary>
        private static void ApplyAuxAlogStatus(Controller controller, WELLEVIO_ALOG_STATUS_T alogStatus, EntityState state)
        {
            (state as AuxState).AnalogValue = alogStatus.m_cal_alog;
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing a module status into
        /// a controller
        /// </summary>
        private static void ApplyModuleStatus(Controller controller, WELLEVIO_MODULE_STATUS_T moduleStatus, EntityState state)
        {
            // The state must be a ModuleState, or the property writes below throw
            // NullReferenceException.
            ModuleState moduleState = state as ModuleState;

            (state as ModuleState).Tamper = moduleStatus.m_flags.Tamper;
            // The controller reports Offline, so it is inverted to fill Online; the other flags
            // are copied as they are.
            moduleState.Online = !moduleStatus.m_flags.Offline;
            moduleState.LowBattery = moduleStatus.m_flags.LowBattery;
            moduleState.MainsFail = moduleStatus.m_flags.MainsFail;
            moduleState.FuseFail = moduleStatus.m_flags.FuseFail;
            moduleState.Busy = moduleStatus.m_flags.Busy;
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing a module status into the 
        /// IXLAVO.Integriti.DbObjects.ModuleState class
        /// </summary>
        public static void ApplyModuleBigStatus(WELLEVIO_MODULE_BIG_STATUS_T bigStatus, ModuleState moduleState)
        {
            // Strict conversions are used for the download state and error, unlike the Try
            // conversions used for doors and lockers.
            moduleState.DownloadState = EnumMapper.ConvertEnumStrict<ModuleState.FirmwareUpdateState>(bigStatus.m_dload_state);
            moduleState.DownloadError = EnumMapper.ConvertEnumStrict<ModuleState.FirmwareUpdateError>(bigStatus.m_dload_error);
            moduleState.DownloadPercent = bigStatus.m_percentage_dload;
            // The MAC bytes come from the status record's GetMacAddress accessor and are turned
            // into text by AddressFormatter.
            moduleState.MacAddress = AddressFormatter.FormatMacAddress(bigStatus.GetMacAddress(0, 6));
            moduleState.SerialNumber = bigStatus.GetSerialNumber();
            moduleState.BatchNumber = bigStatus.GetBatchNumber();
            // The running firmware is shown with its build number, while the alternate image below
            // always gets a build of zero.
            moduleState.FirmwareVersion = FormatVersion(bigStatus.m_current_version, bigStatus.m_current_build);
            moduleState.AlternateFirmwareVersion = FormatVersion(bigStatus.m_alternate_version, 0);
            moduleState.DownloadedPackets = bigStatus.m_number_pkts;
        }

        /// <summary>
        /// Converts a given version number into a display string
        /// </summary>
        public static String FormatVersion(UInt32 version, UInt32 build)
        {
            // The version packs three bytes, and any bits above the low 24 are dropped. For
            // example, 0x030105 gives major 3, minor 1 and revision 5.
            UInt32 major = (version & 0xFF0000) >> 16;
            UInt32 minor = (version & 0x00FF00) >> 8;
            UInt32 revision = version & 0x0000FF;
            // The four parts are placed into a format string taken from the resource table, in the
            // order major, minor, revision, build.
            return String.Format(ResourceStrings.GetString(15424), major, minor, revision, build);
        }

        /// <summary>
        /// Creates a new Unibus module
        /// </summary>
        public static UnibusModule CreateUnibusModule(PERIPH_DEV_TYPE_T deviceType, Byte busAddress, long address)
        {
            // The address is split into controller ID, module type and module number by three
            // helpers; these are then rebuilt, together with the Unibus type and bus address, into
            // the module's own address.
            UnibusType unibusType = EnumMapper.ConvertEnumStrict<UnibusType>(deviceType);
            Int32 controllerId = Int24Helper.FromAddress(address);
            ModuleType moduleType = PhysicalIDHelper.FromAddress(address);
            Byte moduleNumber = ByteHelper.FromAddress(address);

            var module = new UnibusModule();
            // The Unibus address combines the parent module's identity with the device's own bus
            // address, so two devices on different modules can share a bus address.
            module.Address = UnibusHelper.CreateAddress(controllerId, moduleType, moduleNumber, unibusType, busAddress);
            module.UnibusType = unibusType;
            // The parent LAN module is looked up from the same address, using the default
            // ControllerType, and cast to LANModuleBase.
            module.LANModule = (LANModuleBase)IPAddressHelper.GetModule(address, default(ControllerType));

            return module;
        }

        /// <summary>
        /// Merges a given UNIBUS_STATE_T into an UnibusModule
        /// </summary>
        public static void ApplyUnibusState(UNIBUS_STATE_T unibusState, UnibusModule module)
        {
            // The module must already exist, for example from CreateUnibusModule; this method only
            // overwrites its fields from the state record.
            module.DipSwitch = unibusState.m_dip_switch;
            // The serial number is formatted through a resource string, not with ToString.
            module.SerialNumber = String.Format(ResourceStrings.GetString(6262), unibusState.m_serial_number);
            module.FirmwareVersion = FormatVersion(unibusState.m_current_version, unibusState.m_current_build);
            module.DownloadError = EnumMapper.ConvertEnumStrict<ModuleState.FirmwareUpdateError>(unibusState.m_dload_error);
            // Offline is inverted into Online; the other fault flags are copied directly from the
            // bit field.
            module.Online = !unibusState.m_flags.m_bits.Offline;  
            module.Tamper = unibusState.m_flags.m_bits.Tamper;  
            module.LowBattery = unibusState.m_flags.m_bits.LowBattery;  
            module.MainsFail = unibusState.m_flags.m_bits.MainsFail; 
            module.FuseFail = unibusState.m_flags.m_bits.FuseFail;  
            module.Busy = unibusState.m_flags.m_bits.Busy;  
            module.FirmwareMismatch = unibusState.m_flags.m_bits.FirmwareMismatch;  
            // Any non-zero presence byte counts as present on the bus.
            module.PresentOnBus = unibusState.m_present != 0;
            module.MacAddress = AddressFormatter.FormatMacAddress(unibusState.GetMacAddress(0, 6));
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing a holiday status into
        /// a controller
        /// </summary>
        private static void ApplyHolidayStatus(Controller controller, WELLEVIO_HOLIDAY_STATUS_T holidayStatus, EntityState state)
        {
            (state as HolidayState).Valid = holidayStatus.m_flags.Valid;
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing a ctask status into
        /// a controller
        /// </summary>
        private static void ApplyCommsTaskStatus(Controller controller, WELLEVIO_CTASK_STATUS_T ctaskStatus, EntityState state)
        {
            // The state must be a CommsTaskState, or the property writes below throw
            // NullReferenceException.
            CommsTaskState commsTaskState = state as CommsTaskState;

            commsTaskState.Active = ctaskStatus.m_flags.Active;
            // The raw running type is first cast to CTYPE_T so that the strict enum conversion can
            // map it to the comms task type.
            commsTaskState.Type = EnumMapper.ConvertEnumStrict<CommsTask.CommsTaskType>((CTYPE_T)ctaskStatus.m_running_type);

            // A task reported active is no longer pending; when it is inactive, Pending keeps its
            // previous value.
            if(commsTaskState.Active)
            {
                commsTaskState.Pending = false;
            }
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing a macro status into a
        /// controller
        /// </summary>
        private static void ApplyMacroStatus(Controller controller, WELLEVIO_MACRO_STATUS_T macroStatus, EntityState state)
        {
            // The state must be a MacroState, or the property writes below throw
            // NullReferenceException.
            MacroState macroState = state as MacroState;

            (state as MacroState).MacroExecutionState = EnumMapper.ConvertEnumStrict<MacroState.ExecutionState>(macroStatus.m_macro_state);
            macroState.MacroErrorState = EnumMapper.ConvertEnumStrict<MacroState.Errors>(macroStatus.m_macro_error);
            // Every macro status update clears Paused, whatever the execution state is.
            macroState.Paused = false;
            // The error line number is copied even when no error is reported.
            macroState.ErrorLineNumber = macroStatus.m_err_line;
        }

        /// <summary>
        /// Merges a given WELLEVIO_STATUS_T containing a gvar status into
        /// a controller
        /// </summary>
        private static void ApplyGeneralVariableStatus(Controller controller, WELLEVIO_GVAR_STATUS_T gvarStatus, EntityState state)
        {
            (state as GeneralVariableState).Value = gvarStatus.m_value;
        }
    }
}
