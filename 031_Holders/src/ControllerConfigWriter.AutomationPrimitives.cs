/*
 * Converts an automation primitive entity into a queued controller write job, and maps each
 * building-management protocol's settings between programming objects and raw controller structs.
 * WritePrimitive builds a default AUTOP_T and fills its shared fields. It then passes the struct
 * by ref to one Build method, chosen by protocol, which fills one protocol member, tags its
 * protocol type and returns it for the caller to store. The Write methods run the other way,
 * copying raw struct fields onto a programming object. Serialized jobs are queued on the
 * converter, and GetRecords later takes them from there.
 */
using AutomationPrimitive = IXLAVO.Quavotra.DbObjects.AutomationPrimitive;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System;
using System.Collections.Generic;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Reads the converter's current entity, which must be an automation primitive that is also
        /// a ControllerEntity, or the casts throw. When it has no programming, the job still
        /// carries the default struct with no action or protocol data set.
        /// </summary>
        private void WritePrimitive()
        {
            var ap = (IXLAVO.Integriti.DbObjects.AutomationPrimitive)converter.CurrentEntity;
            var job = CreateDefaultJob();
            var myEM = CreateDefault<AUTOP_T>((ControllerEntity)ap);
            if (ap.AutomationProgramming != null)
            {
                // The action code is derived from the action type together with the programming's
                // parameter bytes.
                myEM.m_raw.m_common.m_action = (ACTION_T)ToActionType(ap.AutomationActionType, ap.AutomationProgramming.ParameterBytes);

                // Flags are set in two calls: first from BmsActiveChangeFollowA, then, further
                // down, a value of 1 or 0 from the resend-always setting.
                myEM.m_raw.m_common.m_flags.SetFlags((AUTOP_FLAGS_T)ap.BmsActiveChangeFollowA);
                myEM.m_raw.m_common.m_mapped_entity = converter.GetEntityType(ap.BmsEntityIdMapToEntity);
                myEM.m_raw.m_common.m_qualify_entity = converter.GetEntityType(ap.BmsEntityIdQualifyEntity);
                myEM.m_raw.m_common.m_flags.SetFlags((AUTOP_FLAGS_T)(ap.BmsDeltaChangeResendAlways ? 1 : 0));
                // Only these five protocols fill a protocol member; any other value leaves every
                // member at its default, while the common fields above are still set.
                switch (ap.BmsProtocol)
                {
                    case IXLAVO.Integriti.DbObjects.AutomationPrimitive.AutomationType.CBusCustomLighting:
                        {
                            // Each Build method reads the current member of myEM through ref and
                            // returns the filled member, so this assignment is what stores the
                            // result in myEM.
                            myEM.m_cbus = BuildCBusCustom((CBusCustomAuProgramming)ap.AutomationProgramming, ref myEM);
                            break;
                        }
                    case IXLAVO.Integriti.DbObjects.AutomationPrimitive.AutomationType.CBusLighting:
                        {
                            myEM.m_cbus = BuildCBusLighting((CBusLightingAuProgramming)ap.AutomationProgramming, ref myEM);
                            break;
                        }
                    case IXLAVO.Integriti.DbObjects.AutomationPrimitive.AutomationType.IntrepidFenceInput:
                        {
                            myEM.m_intrepid = BuildIntrepidFenceInput((IntrepidFenceInputProgramming)ap.AutomationProgramming, ref myEM);
                            break;
                        }
                    case IXLAVO.Integriti.DbObjects.AutomationPrimitive.AutomationType.Modbus:
                        {
                            myEM.m_modbus = BuildModBus((ModBusAutomationPrimitiveProgramming)ap.AutomationProgramming, ref myEM);
                            break;
                        }
                    case IXLAVO.Integriti.DbObjects.AutomationPrimitive.AutomationType.HoneywellSerialOutput:
                        {
                            myEM.m_honeywell_serial = BuildHoneywellSerial((HoneywellSerialProgramming)ap.AutomationProgramming, ref myEM);
                            break;
                        }
                    default:
                        break;
                }
            }

            // Serialization comes after all fields are set; the job is only queued here, and
            // callers collect it through GetRecords.
            job.Data = IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.ToBytes(myEM);
            converter.AddPendingItem(job);
        }

        /// <summary>
        /// Copies the first four raw bytes, in order, into the four route hop values, the reverse
        /// of ReadCBusCommon.
        /// </summary>
        private void WriteCBusCommon(ref CBUSP_T raw, CBusAuProgramming orm)
        {
            var raw_cbus = raw.ToArray(0, 4);

            orm.FirstRouteHope = raw_cbus[0];
            orm.SecondRouteHope = raw_cbus[1];
            orm.ThirdRouteHope = raw_cbus[2];
            orm.FourthRouteHope = raw_cbus[3];
        }

        private CBUSP_T ReadCBusCommon(CBusAuProgramming orm, ref CBUSP_T raw)
        {
            // Packs the four hops in the same order that WriteCBusCommon reads them.
            byte[] raw_cbus = new byte[] { orm.FirstRouteHope, orm.SecondRouteHope, orm.ThirdRouteHope, orm.FourthRouteHope };

            raw.CopyBytes(raw_cbus);
            return raw;
        }

        /// <summary>
        /// Fills the shared route hops first, then the two custom byte blocks and the application
        /// code from the custom member.
        /// </summary>
        private void WriteCBusCustom(ref CBUSP_T raw, CBusCustomAuProgramming orm)
        {
            WriteCBusCommon(ref raw, orm);

            orm.CustomCodeBytes = raw.m_cbus_data.m_custom.GetCustom1();
            orm.EventBytes = raw.m_cbus_data.m_custom.GetCustom2();
            orm.CustomAppCode = raw.m_cbus_data.m_custom.m_custom_app_code;
        }

        /// <summary>
        /// Starts from the common hop bytes, so the custom application fields go onto a struct that
        /// already carries the route, then tags it as CBus with the custom application type.
        /// </summary>
        private CBUSP_T BuildCBusCustom(CBusCustomAuProgramming orm, ref AUTOP_T autop)
        {
            var raw = ReadCBusCommon(orm, ref autop.m_cbus);

            raw.m_common.m_type = BMS_PROTOCOL_T.BMS_P_TYPE_CBUS;

            raw.m_cbus_data.m_custom.SetCustom1(orm.CustomCodeBytes);
            raw.m_cbus_data.m_custom.SetCustom2(orm.EventBytes);
            raw.m_cbus_data.m_custom.m_custom_app_code = orm.CustomAppCode;
            raw.m_cbus_data.m_custom.m_type = CBUS_APPLICATION_T.CBUS_APPLICATION_CUSTOM;
            return raw;
        }

        private void WriteCBusLighting(ref CBUSP_T raw, CBusLightingAuProgramming orm)
        {
            WriteCBusCommon(ref raw, orm);

            // Raw command and ramp-rate values pass through the converter into the programming
            // enums, while ramp levels, group, threshold and app code copy straight across.
            orm.AssertCommand = converter.GetEnumValue<CBusLighting>(raw.m_cbus_data.m_lighting.m_assert_command);
            orm.AssertRampLevel = raw.m_cbus_data.m_lighting.m_assert_ramp_level;
            orm.AssertRampRate = converter.GetEnumValue<CBusLightingRamp>(raw.m_cbus_data.m_lighting.m_assert_ramp_rate);


            orm.DeassertCommand = converter.GetEnumValue<CBusLighting>(raw.m_cbus_data.m_lighting.m_deassert_command);
            orm.DeassertRampLevel = raw.m_cbus_data.m_lighting.m_deassert_ramp_level;
            orm.DeassertRampRate = converter.GetEnumValue<CBusLightingRamp>(raw.m_cbus_data.m_lighting.m_deassert_ramp_rate);

            orm.CustomAppCode = raw.m_cbus_data.m_lighting.m_custom_app_code;
            orm.LightingGroup = raw.m_cbus_data.m_lighting.m_group;
            orm.RampThreshold = raw.m_cbus_data.m_lighting.m_ramp_threshold;
        }

        /// <summary>
        /// Mirrors WriteCBusLighting: the same fields flow back into the raw lighting member, which
        /// is tagged as the lighting application.
        /// </summary>
        private CBUSP_T BuildCBusLighting(CBusLightingAuProgramming orm, ref AUTOP_T autop)
        {
            var raw = ReadCBusCommon(orm, ref autop.m_cbus);

            raw.m_common.m_type = BMS_PROTOCOL_T.BMS_P_TYPE_CBUS;

            raw.m_cbus_data.m_lighting.m_assert_command = converter.GetEnumValue<CBUS_LIGHTING_T>(orm.AssertCommand);
            raw.m_cbus_data.m_lighting.m_assert_ramp_level = orm.AssertRampLevel;
            raw.m_cbus_data.m_lighting.m_assert_ramp_rate = converter.GetEnumValue<CBUS_LIGHTING_RAMP_T>(orm.AssertRampRate);


            raw.m_cbus_data.m_lighting.m_deassert_command = converter.GetEnumValue<CBUS_LIGHTING_T>(orm.DeassertCommand);
            raw.m_cbus_data.m_lighting.m_deassert_ramp_level = orm.DeassertRampLevel;
            raw.m_cbus_data.m_lighting.m_deassert_ramp_rate = converter.GetEnumValue<CBUS_LIGHTING_RAMP_T>(orm.DeassertRampRate);

            raw.m_cbus_data.m_lighting.m_custom_app_code = orm.CustomAppCode;
            raw.m_cbus_data.m_lighting.m_group = orm.LightingGroup;
            raw.m_cbus_data.m_lighting.m_ramp_threshold = orm.RampThreshold;
            raw.m_cbus_data.m_lighting.m_type = CBUS_APPLICATION_T.CBUS_APPLICATION_LIGHTING;
       
            return raw;
        }

        /// <summary>
        /// Copies the module id and the input range from the raw Intrepid member onto the
        /// programming object.
        /// </summary>
        private void WriteIntrepidFenceInput(ref INTREPIDP_T raw, IntrepidFenceInputProgramming orm)
        {
            orm.ModuleID = raw.m_module_id;
            orm.StartingInput = raw.m_starting_input;
            orm.EndingInput = raw.m_ending_input;
        }

        /// <summary>
        /// Only the module id and the input range are carried, and the protocol tag marks the
        /// member as Intrepid.
        /// </summary>
        private INTREPIDP_T BuildIntrepidFenceInput(IntrepidFenceInputProgramming orm, ref AUTOP_T autop)
        {
            var raw = autop.m_intrepid;
            raw.m_common.m_type = BMS_PROTOCOL_T.BMS_P_TYPE_INTREPID;
            raw.m_module_id = orm.ModuleID;
            raw.m_starting_input = orm.StartingInput;
            raw.m_ending_input = orm.EndingInput;
            return raw;
        }

        private void WriteHoneywellSerial(ref HONEYWELL_SERIALP_T raw, HoneywellSerialProgramming orm)
        {
            // The serial command comes back as a signed byte array, the inverse of CopyBytes in
            // BuildHoneywellSerial.
            orm.SerialCommand = raw.ConvertToSbyteArray();
            orm.SerialFlags = raw.m_flags.GetValue();
            orm.ZoneNumber = raw.m_zone_number;
        }

        private HONEYWELL_SERIALP_T BuildHoneywellSerial(HoneywellSerialProgramming orm, ref AUTOP_T autop)
        {
            var raw = autop.m_honeywell_serial;
            raw.m_common.m_type = BMS_PROTOCOL_T.BMS_P_TYPE_HONEYWELL_SERIAL;
            raw.CopyBytes(orm.SerialCommand);
            raw.m_flags.SetValue(orm.SerialFlags);
            // The cast keeps only the low 16 bits in an unchecked context, so a zone number of
            // 70000 would be stored as 4464.
            raw.m_zone_number = (UInt16)orm.ZoneNumber;
            return raw;
        }

        private void WriteModBus(ref MODBUSP_T raw, ModBusAutomationPrimitiveProgramming orm)
        {
            // Point type and module mapping type go through the converter into the programming
            // enums.
            orm.PointType = converter.GetEnumValue<ModBusAutomationPrimitiveProgramming.PointTypes>(raw.m_type);
            orm.ModuleMappingType = converter.GetEnumValue<ModBusAutomationPrimitiveProgramming.ModuleMappingTypes>(raw.m_vm_entity_type);
            orm.DataAddress = raw.m_address;
            // DataAddress is assigned twice, and the value from m_data_address is the one that
            // remains.
            orm.DataAddress = raw.m_data_address;
            orm.NumMappedPoints = raw.m_num_points;
            orm.RegisterStateBitOffset = raw.m_state_bit;
        }

        private MODBUSP_T BuildModBus(ModBusAutomationPrimitiveProgramming orm, ref AUTOP_T autop)
        {
            var raw = autop.m_modbus;
            raw.m_common.m_type = BMS_PROTOCOL_T.BMS_P_TYPE_MODBUS;
            raw.m_type = converter.GetEnumValue<MODBUS_ENTITY_T>(orm.PointType);
            raw.m_vm_entity_type = converter.GetEnumValue<MODBUS_VM_MAP_T>(orm.ModuleMappingType);
            raw.m_address = orm.DataAddress;
            // The same data address goes into both raw address fields, this one narrowed to 16
            // bits, so 70000 would become 4464 here in an unchecked context.
            raw.m_data_address = (UInt16)orm.DataAddress;
            raw.m_num_points = orm.NumMappedPoints;
            raw.m_state_bit = orm.RegisterStateBitOffset;
            return raw;
        }

        /// <summary>
        /// Exposes the configStore field directly; setting it replaces the holder rather than
        /// merging into it.
        /// </summary>
        public ObjectListHolder MacroAccumulator
        {
            get { return configStore; }
            set { configStore = value; }
        }

        /// <summary>
        /// Reads the isEnabled field, and only this class can change it.
        /// </summary>
        public bool PartitionChangeDetected
        {
            get { return isEnabled; }
            private set { isEnabled = value; }
        }

        /// <summary>
        /// Delegates entirely to the converter's ReleaseWrites.
        /// </summary>
        public void Reset()
        {
            converter.ReleaseWrites();
        }

        /// <summary>
        /// Returns the jobs queued through AddPendingItem, such as the ones WritePrimitive adds, by
        /// taking them from the converter.
        /// </summary>
        public List<ControllerWriteRequest> GetRecords()
        {
            return converter.TakePendingItems();
        }
    }
}
