/*
 * Routes a changed database entity to the controller write that matches its entity type, and
 * routes a record read back from a controller to the reader for its struct type. SyncEntity drops
 * entities bound to a controller outside the given list, has the shared converter choose target
 * controllers, then runs one export method chosen by entity type. ResolveEntity checks the
 * platform's struct version before dispatching, turns any exception into a failure result, and
 * reports an error or warning for some results. CreateJob and CreateDefaultJob build write
 * requests for the entity the converter currently holds, so they depend on the converter already
 * holding the right entity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Writes entity e to the controllers in f, in three stages: filter, assign, dispatch. It
        /// returns quietly at each stage that leaves nothing to do: a null entity, a
        /// controller-bound entity whose controller is not in f, or a converter that picked no
        /// target controllers. The export methods in the switch take no arguments. The only
        /// per-call input set before them is the converter's assignment, so the
        /// AssignEntityToControllers call must stay ahead of the switch.
        /// </summary>
        public void SyncEntity(IXLAVO.Integriti.DbObjects.Entity e, System.Collections.Generic.IEnumerable<IXLAVO.Integriti.DbObjects.Controller> f)
        {
            // A null entity produces no log entry and no write, only an immediate return.
            if (e == null)
            {
                return;
            }

            // Only entities implementing IControllerEntity are checked against f. Every other
            // entity goes straight to assignment, even when f does not hold the controller it
            // would end up on.
            if (e is IXLAVO.Integriti.DbObjects.IControllerEntity)
            {
                var filter = new ControllerFilter();
                // The filter carries the controller id taken from the entity. MatchesController is
                // then tested against each controller in f.
                filter.ControllerId = Sentinel027.Invoke(InstanceHolder1136.Get(e));
                // If f is empty, Any yields false and the entity is skipped. The same happens if
                // no controller in f has a matching id.
                if (!f.Any(filter.MatchesController))
                {
                    return;
                }
            }

            // The third argument is true when buffer is null, or when the call made on buffer
            // returns null. For example, with buffer set and that call returning an object, the
            // converter receives false. CreateJob passes the same flag to AssignController.
            converter.AssignEntityToControllers(e, f, (buffer == null ? null : Sentinel120.Invoke(buffer)) == null);

            // ControllersToWriteTo is read after the assignment above, so it reflects only this
            // entity. An empty result ends the sync without writing anything.
            if (!converter.ControllersToWriteTo.Any())
            {
                return;
            }

            var controllers = converter.ControllersToWriteTo;
            // Each case label calls exactly one method and then leaves the switch. The pairing of
            // entity type and method is fixed by this table rather than by the method names. An
            // entity type without a case falls to the default branch, and nothing is written for
            // it.
            switch (Sentinel0172.Invoke(InstanceHolder0727.Get(e)))
            {
                case IXLAVO.Integriti.DbObjects.EntityType.ACCESS_GROUP: ExportUserRecords(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.ALARM: WriteControllerConfigs(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.ALARM_CATEGORY: PushTimePeriodsToControllers(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.APB_AREA: ExportControllers(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.BADGE: SyncDoorTypes(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.CONTROLLER: WriteAreaLists(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.DATAPOINT_TEMPLATE: PushDoorLists(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.MODEL: PushAuxiliaryLists(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.DOOR: SyncPermissionGroups(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.DOOR_TIMEZONE_SET: PushSchedules(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.EFFECTOR_DEFINE: PushCardTemplates(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.EFFECTOR_GROUP: PushCardFormats(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.SUB_SYSTEM_TYPE: WriteHolidaysToControllers(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.EMAIL_PROFILE: SyncQualifiedDoorTypes(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.EVENT_ACTION_PLAN: PushEventActionPlans(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.EVENT_TEXT_OVERRIDE: WriteCalibrationsToControllers(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.FLOOR: WriteLiftCarListsToControllers(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.INPUT_CONNECTION: WriteLiftFloorListsToControllers(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.INPUT_GROUP: PushLiftTypeToControllers(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.IR_INPUT: PushQualifiedLiftPairs(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.IR_OUTPUT: PushDnsNames(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.ZIGBEE_CUSTOM_DEVICE: PushForeignEntities(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.LIFT: SendTelephoneNumbers(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.LIFT_FLOOR_GROUP: PushTelephoneNumbers(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.VIRTUAL_INPUT: WriteAuxiliary(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.LINKED_MACRO_COMMAND: UploadInputs(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.LINKED_MACRO_GROUP_APM_MANAGEMENT: BuildProgramBlocks(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.DOOR_GROUP: SaveAreaDefinition(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.CONTROLLER_INTERLOCK: ReadDoorRecord(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.MACRO_RECORD: PushControllerSettings(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.MACRO_TEST: WriteReaderModule(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.SCHEDULED_MACRO: WriteExpanderConfig(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.OPERATOR: ReadTimerRecord(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.OPERATOR_ACCESS_GROUP: WriteCompare(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.OUTPUT_CONNECTION: WriteNamedAction(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.OUTPUT_GROUP: WriteInterlock(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.PERCIPIENT: WriteTerminal(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.SERVER_PULSE_TIMER: PushCommsTaskToController(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.SITE_OBJECT: PushApartment(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.SITE_OBJECT_ICON: SaveActionList(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.SITE_OBJECT_PROFILE: SaveLocker(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.SMS_PROFILE: SaveLockerBank(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.SYSTEM_GROUP: WriteCompoundEntity(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.INTEGRITI_TIMEZONE: WriteGeneralVariable(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.TIMEZONE_SET: PushNetworkInterface(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.TRIPS: WritePrimitive(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.INPUT: WriteFobTemplate(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.ZIGBEE_SLOT: SaveExpanderModule(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.RS485_SLOT: WritePowerSupplyModule(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.VIRTUAL_SEGMENT: SaveReaderModule(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.WIEGAND_SLOT: SaveVirtualModule(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.ENGINEERING_TEAM: ExportAirConditioner(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.ELEVATOR_APB_AREA: ExportLcdMessage(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.DIALLER_ALARM_PROFILE: SaveLiftCar(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.DIALLER_GROUP: SaveLiftFloor(); break;
                case IXLAVO.Integriti.DbObjects.EntityType.AREAS: PushAreas(); break;
                // CUSTOM_MACRO_FORM is the only case that passes an argument. It casts e to Macro,
                // so an entity of that type that is not a Macro throws InvalidCastException here.
                case IXLAVO.Integriti.DbObjects.EntityType.CUSTOM_MACRO_FORM: UploadMacros(Sentinel76.Get((IXLAVO.Integriti.DbObjects.Macro)e)); break;
                default:
                    // Unhandled types are logged at error level with a resource message and the
                    // type value. No exception is raised, so the caller sees a normal return.
                    InstanceHolder128.Invoke(LogLevel.ERROR, ResourceStrings.GetString(8345), Sentinel0172.Invoke(InstanceHolder0727.Get(e)));
                    break;
            }
        }

        /// <summary>
        /// Decodes the controller record carried by e into database objects, chosen by the record's
        /// struct type. Results go into f, and into g only for DEFINE_TR20_INPUT. The method
        /// returns the reader's result code after reporting error-level and warning-level outcomes.
        /// Both out lists are assigned before any branch, so callers always receive them, even when
        /// the version check fails or a reader throws.
        /// </summary>
        public SyncResult ResolveEntity(ControllerWriteBase e, out System.Collections.Generic.List<IXLAVO.ORM.DBObject> f, out System.Collections.Generic.List<IXLAVO.ORM.DBObject> g)
        {
            // The result starts at Value0. A struct type that matches no case below leaves it
            // there, and the final switch then reports it as an error.
            var h = SyncResult.Value0;
            f = SharedSingletonHolder145.Invoke();
            g = SharedSingletonHolder145.Invoke();

            // Compares the version that the platform capabilities list for this struct type with
            // the value StaticSelfHolder132 returns for the same type. On a mismatch no reader
            // runs, the result becomes Value3, and only a warning is reported.
            if (PlatformCapabilities.ForPlatform(SelfHolder65.Get(InstanceHolder0772.Get(e))).GetStructInfo(EntityReferenceAccessor.Get(e).StructType).Version != StaticSelfHolder132.Invoke(EntityReferenceAccessor.Get(e).StructType))
            {
                h = SyncResult.Value3;
            }
            else
            {
                // The try covers only the reader dispatch. The version check above and the
                // reporting below run outside it.
                try
                {
                    switch (EntityReferenceAccessor.Get(e).StructType)
                    {
                        case STRUCT_TYPE_T.DEFINE_C2_OUTPUT_GROUP: h = ReadAuxiliary(e, f); break;
                        // This is the only reader given the second list. Every other case fills f
                        // alone and leaves g as assigned above.
                        case STRUCT_TYPE_T.DEFINE_TR20_INPUT: h = ReadInput(e, f, g); break;
                        case STRUCT_TYPE_T.NORMAL_DOOR_TIMEZONE_STRUCT: h = ApplyProgramBlocks(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_PARALLAX_OUTPUT_GROUP: h = ImportUser(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_MULTIPLE_MACRO_FORM: h = BuildAreaRecords(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_MUST_EXIT_1_MACRO_FORM: h = BuildDoorRecord(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_SCHEDULED_MACRO: h = ReadReaderConfig(e, f); break;
                        case STRUCT_TYPE_T.USER_DEFINE_APP_MACRO: h = ReadExpanderConfig(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_EFFECTOR_GROUP: h = BuildControlModule(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_IDF_GROUP: h = BuildAreaListBlock(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_IDF_DIGI_GROUP: h = BuildDoorListBlock(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_C2_OUTPUT_GROUP: h = LoadAuxiliaryList(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_PARALLAX_OUTPUT_GROUP: h = BuildProcessGroup(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_ACCESS_GROUP: h = ExportDoorType(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_BADGE: h = ProcessPermissionGroup(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_MACRO: h = BuildMenuGroup(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_FLOOR: h = LoadTimePeriod(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_AREA: h = LoadSchedule(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_DIALER_PHONE_NUMBER_GROUP: h = BuildTimerRecord(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_IDF_TEXT_OVERRIDE: h = ReadCardFormat(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_SERVER_PULSE_TIMER: h = ReadCardTemplate(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_SCHEDULED_MACRO: h = BuildCalibrationEntry(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_SERIAL_CUSTOM_DEVICE: h = BuildCompare(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_USER_CONNECTION: h = BuildNamedAction(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_MACRO_TEST: h = BuildReaderRecord(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_IDF_COMMAND: h = ReadHoliday(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_HIDDEN_EMAIL_ADDRESIS: h = ProcessQualifiedDoorType(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_PULSE_TIMER: h = BuildInterlock(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_SCHEDULED_SMS: h = ReadTerminal(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_COMPUTER_IP_ADDRESS: h = MapPlatformSettings(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_COMPUTER_IP_ADDRESS: h = SaveMacro(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_EMAIL_PROFILE: h = ImportAirConditioner(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_SMS_PROFILE: h = SyncCommsTask(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_WIEGAND_CUSTOM_DEVICE: h = AddDnsName(e, f); break;
                        case STRUCT_TYPE_T.SERVER_TRAN_ZIGBEE_CUSTOM_DEVICE_STRUCT: h = LoadCompoundEntity(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_ZIGBEE_CUSTOM_DEVICE: h = LoadTelephoneNumber(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_REMOTE_HOST: h = LoadTelephoneNumberList(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_REMOTE_HOST: h = BuildGeneralVariable(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_REMOTE_HOST_LEVEL_MAPPING: h = BuildNetworkInterface(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_VIDEO_CAMERA: h = LoadAutomationPrimitive(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_DOOR_TIMEZONE_SET_STRUCT: h = BuildFobTemplateRecords(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_SITE_OBJECT_PROFILE: h = LoadSiteObjectProfile(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_SITE_OBJECT_PROFILE: h = ReadPowerSupplyModule(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_SITE_OBJECT_ICON: h = LoadReaderModule(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_SITE_OBJECT: h = LoadVirtualModule(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_FLAG: h = ImportLcdMessage(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_TIMEZONE: h = AddApartment(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_TIMEZONE: h = AddActionList(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_TIMEZONE_SET: h = LoadLocker(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_TIMEZONE_SET: h = LoadLockerBank(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_PERCIPIENT: h = LoadLiftCar(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_INPUT_ACTIVITY: h = BuildLiftCarListEntry(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_MUST_EXIT_1_MACRO_FORM: h = BuildMacroFormEntry(e, f); break;
                        case STRUCT_TYPE_T.DEFINE_MACRO_RECORD: h = LoadLiftFloor(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_MULTIPLE_MACRO_FORM: h = BuildLiftFloorListEntry(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_USER_IDF: h = ConvertLiftType(e, f); break;
                        case STRUCT_TYPE_T.NORMAL_USER_TEXT: h = BuildQualifiedLiftTypeEntry(e, f); break;
                    }
                }
                catch (Exception ex)
                {
                    // A failing reader is reported with its struct type, the entity and a value
                    // derived from the exception, then logged with the full exception. Tracing a
                    // throw: this report, the log entry, then h becomes Value2. The final switch
                    // then adds a second CTX_ERROR report, so one exception yields two reports and
                    // one log entry.
                    ReportError(IXLAVO.Integriti.DbObjects.ErrorType.CTX_ERROR, InstanceHolder0994.Invoke(ResourceStrings.GetString(8472), EntityReferenceAccessor.Get(e).StructType, e, StaticHolder1123.Get(ex)));
                    InstanceHolder0182.Invoke(LogLevel.ERROR, ex, ResourceStrings.GetString(8591), EntityReferenceAccessor.Get(e).StructType, e);
                    h = SyncResult.Value2;
                }
            }

            // Maps the result to a report: Value0 and Value2 give CTX_ERROR, and Value3 gives
            // CTX_WARN. Value4 and Value5 give nothing, and so does any other value, since it has
            // no case here.
            switch (h)
            {
                case SyncResult.Value0:
                    ReportError(IXLAVO.Integriti.DbObjects.ErrorType.CTX_ERROR, InstanceHolder0994.Invoke(ResourceStrings.GetString(8841), EntityReferenceAccessor.Get(e).StructType));
                    break;
                case SyncResult.Value2:
                    ReportError(IXLAVO.Integriti.DbObjects.ErrorType.CTX_ERROR, InstanceHolder0994.Invoke(ResourceStrings.GetString(8944), EntityReferenceAccessor.Get(e).StructType));
                    break;
                case SyncResult.Value3:
                    ReportError(IXLAVO.Integriti.DbObjects.ErrorType.CTX_WARN, InstanceHolder0994.Invoke(ResourceStrings.GetString(9063), EntityReferenceAccessor.Get(e).StructType));
                    break;
                case SyncResult.Value4: break;
                case SyncResult.Value5: break;
            }

            // The result is returned unchanged by the reporting. A caller can tell an unmatched
            // struct type (Value0) from a reader exception (Value2) and from a version mismatch
            // (Value3).
            return h;
        }

        /// <summary>
        /// Builds a write request for controller e, addressed to the entity the converter currently
        /// holds, then assigns e to the converter. The request is created before AssignController
        /// runs, so it takes the entity and address from the converter's state as it was on entry.
        /// The cast to GlobalEntity throws InvalidCastException when the converter holds any other
        /// kind of entity, and that happens before the request is built.
        /// </summary>
        private ControllerWriteRequest CreateJob(IXLAVO.Integriti.DbObjects.Controller e)
        {
            var globalEntity = (GlobalEntity)EntityReader.Get(converter);
            var request = new ControllerWriteRequest(ControllerWriteRequest.WriteKind.Write, e, EntityAddressing.CreateAddress(EntityReader.Get(converter)), EntityReader.Get(converter));
            // Uses the same buffer-derived flag as SyncEntity, so both paths give the converter
            // the same setting.
            converter.AssignController(e, (buffer == null ? null : Sentinel120.Invoke(buffer)) == null);
            return request;
        }

        /// <summary>
        /// Builds a write request with no controller argument. The target controller is taken from
        /// the converter's entity, which must implement IControllerEntity, or the cast throws.
        /// Unlike CreateJob, it makes no converter assignment call, so the converter's controller
        /// choice stays as it was before the call.
        /// </summary>
        private ControllerWriteRequest CreateDefaultJob()
        {
            var controllerEntity = (IControllerEntity)EntityReader.Get(converter);
            return new ControllerWriteRequest(ControllerWriteRequest.WriteKind.Write, InstanceHolder0793.Get(controllerEntity), EntityAddressing.CreateAddress(EntityReader.Get(converter)), EntityReader.Get(converter));
        }
    }
}
