/*
 * Converts lift cars, lift floors and automation primitives between controller byte structures and
 * database entities. Each Load method reads raw bytes from offset 0 into a platform struct, finds
 * or creates the matching entity, copies fields through the shared converter, adds the entity to
 * the caller's list and returns Success. Each Save method works the other way for whatever entity
 * the converter currently holds: it builds a default struct for that entity, copies its fields
 * back, serializes the struct and queues it as a pending job on the converter. The Save steps need
 * converter.CurrentEntity set to the right entity type first, since they cast it directly.
 */
using AutomationPrimitive = IXLAVO.Quavotra.DbObjects.AutomationPrimitive;
using System;
using System.Collections.Generic;
using System.Linq;

using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.Types;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        #region Lift Car

        /// <summary>
        /// Fills a LiftCar from a LIFTP_T record; references to other entities go through
        /// converter.CreateEntity or CreateControllerEntity against source.Controller, so they
        /// resolve within the same controller.
        /// </summary>
        private SyncResult LoadLiftCar(ControllerWriteBase source, List<DBObject> dbObjects)
        {
            var liftStruct = CommonCodebase.FromBytes<LIFTP_T>(source.Data, 0);
            var dbObject = FindOrCreate<LiftCar>(source);

            // The 32 limit matches GetTruncatedName in SaveLiftCar, so a name survives a load/save
            // round trip only within that bound.
            SetTruncatedName(dbObject, liftStruct.Name, 32u);
            dbObject.LiftType = converter.CreateEntity(source.Controller, liftStruct.m_lift_type);
            dbObject.HardwareEntity = converter.CreateEntity(source.Controller, liftStruct.m_hware_entity);
            // The floor mask is passed by ref and synced into the existing LiftFloors collection;
            // SaveLiftCar rebuilds the mask with BuildEntityMask.
            SyncEntityList<LiftFloor>(dbObject.LiftFloors, ref liftStruct.m_lift_floors);
            dbObject.ValidAux = converter.CreateEntity<AUX_T, Auxiliary>(source.Controller, liftStruct.m_valid_aux);
            dbObject.ErrorAux = converter.CreateEntity<AUX_T, Auxiliary>(source.Controller, liftStruct.m_error_aux);
            // The group ID is narrowed to byte for the controller entity lookup; SaveLiftCar
            // writes it back with ToByteId.
            dbObject.EmsGroup = converter.CreateControllerEntity<LiftGroup>(source.Controller, (byte)liftStruct.m_group);
            // Strict enum mapping in both directions; SaveLiftCar maps back to LIFT_MODE_T and
            // EMS_TYPE_T.
            dbObject.LiftMode = EnumMapper.ConvertEnumStrict<LiftCar.Mode>(liftStruct.m_lift_mode);
            dbObject.EMSType = EnumMapper.ConvertEnumStrict<LiftCar.EMSTypes>(liftStruct.m_ems_lift_type);
            dbObject.DeviceId = liftStruct.m_device_id;
            dbObject.EMSTerminalId = liftStruct.m_ems_device_id;
            dbObject.EMSLiftNumber = liftStruct.m_ems_lift_id;
            dbObject.EMSFloor = converter.CreateControllerEntity<LiftFloor>(source.Controller, (byte)liftStruct.m_floor_id);
            dbObject.DisableSerialOutputsOnLostComms = liftStruct.m_options.DisableSerialOutputsOnLostComms;
            dbObject.EnableOtisInput = liftStruct.m_options.EnableOtisInput;
            dbObject.EnableAllFloors = liftStruct.m_options.EnableAllFloors;
            dbObject.EnableAntiPassback = liftStruct.m_options.EnableAntiPassback;
            dbObject.RemoveAccessAfterFloorVisit = liftStruct.m_options.RemoveAccessAfterFloorVisit;
            dbObject.EnableInternalKeypad = liftStruct.m_options.EnableInternalKeypad;
            dbObject.HLIReader = converter.CreateEntity<MODULE_T, LANModuleBase>(source.Controller, liftStruct.m_otis_reader);
            dbObject.HLIReaderNumber = liftStruct.m_otis_reader_num;
            // The timing fields are wrapped values read through .Value; the entity properties keep
            // the units their names carry, seconds or 100 ms.
            dbObject.MomentaryOutputOnSec = liftStruct.m_btime1_sec.Value;
            dbObject.MomentaryOutputOffSec = liftStruct.m_btime2_sec.Value;
            dbObject.EnableFloorTime_100ms = liftStruct.m_enable_hold_time_100ms.Value;
            dbObject.ValidAuxTime_100ms = liftStruct.m_valid_aux_time.Value;
            // The existing QPairs list is handed in with the struct's array, and the result
            // replaces the list.
            dbObject.QPairs = QPairConverter.UpdateQPairs<LiftQPair>(dbObject.QPairs, (IEnumerable<QPAIR_T>)liftStruct.m_qpair, source.Controller, converter);

            // The entity is added whether it was found or newly created.
            dbObjects.Add(dbObject);
            return SyncResult.Success;
        }

        /// <summary>
        /// Builds a LIFTP_T from the current LiftCar and queues it; the cast throws if
        /// CurrentEntity is not a LiftCar.
        /// </summary>
        private void SaveLiftCar()
        {
            var dbObject = (LiftCar)converter.CurrentEntity;
            var request = CreateDefaultJob();

            // Starts from a default struct for this entity, so any struct field not set below
            // keeps its default value.
            var platformStruct = CreateDefault<LIFTP_T>((ControllerEntity)dbObject);

            platformStruct.Name = GetTruncatedName(dbObject, 32u);
            platformStruct.m_lift_type = converter.GetEntityType(dbObject.LiftType);
            platformStruct.m_hware_entity = converter.GetEntityType(dbObject.HardwareEntity);
            platformStruct.m_lift_floors = BuildEntityMask(dbObject.LiftFloors);
            platformStruct.m_valid_aux = converter.ConvertEntity<AUX_T, Auxiliary>(dbObject.ValidAux);
            platformStruct.m_error_aux = converter.ConvertEntity<AUX_T, Auxiliary>(dbObject.ErrorAux);
            platformStruct.m_group = converter.ToByteId(dbObject.EmsGroup);
            platformStruct.m_lift_mode = EnumMapper.ConvertEnumStrict<LIFT_MODE_T>(dbObject.LiftMode);
            platformStruct.m_ems_lift_type = EnumMapper.ConvertEnumStrict<EMS_TYPE_T>(dbObject.EMSType);
            platformStruct.m_device_id = dbObject.DeviceId;
            platformStruct.m_ems_device_id = dbObject.EMSTerminalId;
            platformStruct.m_ems_lift_id = dbObject.EMSLiftNumber;
            platformStruct.m_floor_id = converter.ToByteId(dbObject.EMSFloor);
            platformStruct.m_options.DisableSerialOutputsOnLostComms = dbObject.DisableSerialOutputsOnLostComms;
            platformStruct.m_options.EnableOtisInput = dbObject.EnableOtisInput;
            platformStruct.m_options.EnableAllFloors = dbObject.EnableAllFloors;
            platformStruct.m_options.EnableAntiPassback = dbObject.EnableAntiPassback;
            platformStruct.m_options.RemoveAccessAfterFloorVisit = dbObject.RemoveAccessAfterFloorVisit;
            platformStruct.m_options.EnableInternalKeypad = dbObject.EnableInternalKeypad;
            platformStruct.m_otis_reader = converter.ConvertEntity<MODULE_T, LANModuleBase>(dbObject.HLIReader);
            platformStruct.m_otis_reader_num = dbObject.HLIReaderNumber;
            platformStruct.m_btime1_sec.Value = dbObject.MomentaryOutputOnSec;
            platformStruct.m_btime2_sec.Value = dbObject.MomentaryOutputOffSec;
            platformStruct.m_enable_hold_time_100ms.Value = dbObject.EnableFloorTime_100ms;
            platformStruct.m_valid_aux_time.Value = dbObject.ValidAuxTime_100ms;
            // A fresh array ensures slots beyond the current pair count stay at their defaults
            // rather than holding earlier data.
            platformStruct.m_qpair = new QPAIR_T_dbstruc__COMPLEXARRAY_3();
            for (int i = 0; i < dbObject.QPairs.Count; i++)
            {
                var obj = dbObject.QPairs[i];
                // The platform array has a fixed length. For example, with 6 pairs and an array of
                // length 4, indexes 0 to 3 are written; at i = 4 an alert reporting 6 and 4 is
                // raised and the remaining pairs are dropped.
                if (i >= platformStruct.m_qpair.Length)
                {
                    ReportAlert(ErrorType.TranslateEntity, Translation.FromLanguage(LangStrings.TooManyObjectsInPLatformArrayDuringTranslation, dbObject.QPairs.Count, platformStruct.m_qpair.Length));
                    break;
                }
                var strip = QPairConverter.ToQPairT(obj);
                platformStruct.m_qpair[i] = strip;
            }

            // Serialization and queuing only; nothing reaches the controller until the converter
            // processes its pending items.
            request.Data = CommonCodebase.ToBytes<LIFTP_T>(platformStruct);
            converter.AddPendingItem(request);
        }

        #endregion

        #region Lift Floor

        /// <summary>
        /// Loads a LiftFloor; only the name and the area reference are carried in the FLOORP_T
        /// record.
        /// </summary>
        private SyncResult LoadLiftFloor(ControllerWriteBase source, List<DBObject> dbObjects)
        {
            var floorStruct = CommonCodebase.FromBytes<FLOORP_T>(source.Data, 0);
            var dbObject = FindOrCreate<LiftFloor>(source);

            SetTruncatedName(dbObject, floorStruct.Name, 32u);
            // The area ID is narrowed to byte, mirroring ToByteId in SaveLiftFloor.
            dbObject.Area = converter.CreateControllerEntity<Area>(source.Controller, (byte)floorStruct.m_floor_area);

            dbObjects.Add(dbObject);
            return SyncResult.Success;
        }

        /// <summary>
        /// Same pattern as SaveLiftCar; the cast throws if CurrentEntity is not a LiftFloor.
        /// </summary>
        private void SaveLiftFloor()
        {
            var dbObject = (LiftFloor)converter.CurrentEntity;
            var request = CreateDefaultJob();

            var platformStruct = CreateDefault<FLOORP_T>((ControllerEntity)dbObject);

            platformStruct.Name = GetTruncatedName(dbObject, 32u);
            platformStruct.m_floor_area = converter.ToByteId(dbObject.Area);

            request.Data = CommonCodebase.ToBytes<FLOORP_T>(platformStruct);
            converter.AddPendingItem(request);
        }

        #endregion

        #region Automation Primitive

        /// <summary>
        /// Loads an AutomationPrimitive, choosing its programming type from the record's protocol
        /// before copying the common and protocol-specific fields.
        /// </summary>
        private SyncResult LoadAutomationPrimitive(ControllerWriteBase source, List<DBObject> dbObjects)
        {
            var autoStruct = CommonCodebase.FromBytes<AUTOP_T>(source.Data, 0);
            var dbObject = FindOrCreate<AutomationPrimitive>(source);

            // Defaults to None, so any protocol not listed below leaves the type as None.
            var automationProgrammingType = AutomationPrimitive.AutomationType.None;
            switch (autoStruct.m_raw.m_common.m_type)
            {
                case BMS_PROTOCOL_T.CBUS:
                    // For CBUS the application type decides further. Lighting gives CBUSLighting
                    // and Enable gives CBUS; any other application leaves None.
                    switch (autoStruct.m_cbus.m_cbus_data.m_custom.m_type)
                    {
                        case CBUS_APPLICATION_T.Lighting:
                            automationProgrammingType = AutomationPrimitive.AutomationType.CBUSLighting;
                            break;
                        case CBUS_APPLICATION_T.Enable:
                            automationProgrammingType = AutomationPrimitive.AutomationType.CBUS;
                            break;
                    }
                    break;
                case BMS_PROTOCOL_T.INTREPID:
                    automationProgrammingType = AutomationPrimitive.AutomationType.Intrepid;
                    break;
                case BMS_PROTOCOL_T.MODBUS:
                    automationProgrammingType = AutomationPrimitive.AutomationType.ModBus;
                    break;
                case BMS_PROTOCOL_T.HONEYWELL: 
                    automationProgrammingType = AutomationPrimitive.AutomationType.HoneywellSerial;
                    break;
            }

            // Programming is recreated only when it is missing or its type differs. A matching
            // existing object is reused, so values that the steps below do not overwrite are kept.
            if (dbObject.Programming == null || dbObject.Programming.Type != automationProgrammingType)
            {
                // If Create throws for the chosen type, a warning is logged and Programming is set
                // to null. All field copying is then skipped, but the entity is still added to the
                // list.
                try
                {
                    dbObject.Programming = AutomationPrimitiveProgramming.Create(automationProgrammingType);
                }
                catch (Exception e)
                {
                    Program.Log(LogLevel.Warning, e, "Unable to translate intergarion field into program type {0}", automationProgrammingType);
                    dbObject.Programming = null;
                }
            }
            if (dbObject.Programming != null)
            {
                // The current Action and a field description are passed along with the raw action
                // and the controller.
                dbObject.Programming.Action = ToAction(autoStruct.m_raw.m_common.m_action, source.Controller, "Automation Action field", dbObject.Programming.Action);
                // Flags and PulseWidthMs both come from the same m_flags field.
                dbObject.Programming.Flags = autoStruct.m_raw.m_common.m_flags.Flags;
                dbObject.Programming.MappedEntity = converter.CreateEntity(source.Controller, autoStruct.m_raw.m_common.m_mapped_entity);
                dbObject.Programming.Qualifier = converter.CreateEntity(source.Controller, autoStruct.m_raw.m_common.m_qualify_entity);
                dbObject.Programming.PulseWidthMs = autoStruct.m_raw.m_common.m_flags.PulseWidthMs;
                // The switch uses dbObject.AutoType, not automationProgrammingType. Each cast
                // assumes the concrete Programming class matches that AutoType, and a mismatch
                // throws InvalidCastException. A None type runs no helper.
                switch (dbObject.AutoType)
                {
                    case AutomationPrimitive.AutomationType.CBUS:
                        // Each helper receives its protocol's section of the struct by ref,
                        // together with the programming object.
                        WriteCBusCustom(ref autoStruct.m_cbus, (CBusCustomAuProgramming)dbObject.Programming);
                        break;
                    case AutomationPrimitive.AutomationType.CBUSLighting:
                        WriteCBusLighting(ref autoStruct.m_cbus, (CBusLightingAuProgramming)dbObject.Programming);
                        break;
                    case AutomationPrimitive.AutomationType.Intrepid:
                        WriteIntrepidFenceInput(ref autoStruct.m_intrepid, (IntrepidFenceInputProgramming)dbObject.Programming);
                        break;
                    case AutomationPrimitive.AutomationType.ModBus:
                        WriteModBus(ref autoStruct.m_modbus, (ModBusAutomationPrimitiveProgramming)dbObject.Programming);
                        break;
                    case AutomationPrimitive.AutomationType.HoneywellSerial:
                        WriteHoneywellSerial(ref autoStruct.m_honeywell_serial, (HoneywellSerialProgramming)dbObject.Programming);
                        break;
                }
            }

            // The entity is added even when Programming ended up null.
            dbObjects.Add(dbObject);
            return SyncResult.Success;
        }

        #endregion
    }
}
