/*
 * Translates between controller programming structures and model objects in both directions.
 * BuildModuleProgram and BuildDoorProgram fill fresh controller structs from a LAN module or a
 * door. BuildReader goes the other way: it builds a model Reader from a controller reader record
 * and an optional extended record. It first maps the shared RDR_T fields through the converter
 * field. It then tests the reader's runtime subtype and copies that subtype's settings only when
 * extended data is present.
 */
namespace Holders
{
    using System;
    using IXLAVO.Integriti.Common;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Doors;
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;
    using IXLAVO.ORM;

    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Never fails on an unknown module type: when the LAN module type has no MOD_TYPES_T
        /// match, the struct is still returned, marked MTYPE_UNKNOWN. The name is cut to at most 32
        /// by GetTruncatedName, and the two timer values are copied unchanged.
        /// </summary>
        private MODCOMP_T BuildModuleProgram(LANModuleBase lanModule)
        {
            var lanConfig = new MODCOMP_T();

            lanConfig.Name = GetTruncatedName(lanModule, 32u);
            lanConfig.m_poll_time.Value = lanModule.PollTimerPIN;
            lanConfig.m_batt_time.Value = lanModule.BattTestPIN;

            MOD_TYPES_T type;
            if (!EnumMapper.TryConvertEnum<MOD_TYPES_T>(lanModule.LANModuleType, out type))
            {
                type = MOD_TYPES_T.MTYPE_UNKNOWN;
            }

            lanConfig.m_lan_type = type;

            return lanConfig;
        }

        /// <summary>
        /// Results depend on currentReader. If the current reader exists and its type matches the
        /// mapped hardware type, that object is updated in place. Otherwise a new instance of the
        /// mapped type replaces it, and every earlier setting is dropped. Fields written below
        /// overwrite the kept reader's values. Fields that are skipped, such as subtype settings
        /// when extData is null, keep their old values on a kept reader and their initial values on
        /// a new one.
        /// </summary>
        public Reader BuildReader(Controller allConfig, RDR_T rdr, EXT_READER_PROG_T? extData, READER_DEVICES_T readerHardwareType, ISession session, Reader currentReader)
        {
            var readerType = this.converter.GetEnumValue<ReaderHardwareType>(readerHardwareType);
            // For example, if currentReader is an OSDP reader but readerHardwareType now maps to a
            // Tecom type, the OSDP object is discarded and a new Tecom instance is built.
            var reader = currentReader is null || currentReader.ReaderType != readerType ? ModelReader.NewInstance(readerType) : currentReader;

            // Hardware
            reader.CanDisable = rdr.m_cmf.CanDisable;
            reader.CanLearn = rdr.m_cmf.CanLearn;

            reader.KeypadMode = this.converter.GetEnumValue<Reader.ReaderOutputFeedbackMode>(rdr.m_cmf.FeedbackMode);
            reader.MonitorLocation = this.converter.GetEnumValue<Reader.ReaderLocations>(rdr.m_rdr_location);
            reader.PinReaderMode = this.converter.GetEnumValue<Reader.WiegandPinMode>(rdr.m_rdr_pin_mode);
            reader.ArmMode = this.converter.GetEnumValue<Reader.ArmingMode>(rdr.m_arm_mode);

            reader.Pad = this.converter.CreateEntity(allConfig, rdr.m_pin_device);
            reader.KeypadArea = this.converter.CreateControllerEntity<Area>(allConfig, (byte)rdr.m_keypad_area);

            reader.CardType = this.converter.CreateGlobalEntity<CardFormat>((uint)rdr.m_cformat_item);

            Reader.Purpose purpose;
            // A safe-deposit purpose that TryConvertEnum cannot map falls back to StorageLocker.
            // Any other purpose that fails to map keeps whatever value TryConvertEnum wrote to the
            // out parameter.
            if (!EnumMapper.TryConvertEnum<Reader.Purpose>(rdr.m_rdr_purpose, out purpose))
            {
                if (rdr.m_rdr_purpose == RDR_PURPOSE_T.RDR_PURPOSE_SAFE_DEPOSIT)
                {
                    purpose = Reader.Purpose.StorageLocker;
                }
            }

            reader.Type = purpose;

            // m_data is read through a different member for each purpose: the locker-bank member
            // for safe deposit, and the locker member for locker bank. For every other purpose
            // LockerLink is not touched, so a kept reader keeps its earlier link.
            if (rdr.m_rdr_purpose == RDR_PURPOSE_T.RDR_PURPOSE_SAFE_DEPOSIT)
            {
               reader.LockerLink = this.converter.CreateControllerEntity<LockerBank>(allConfig, (byte)rdr.m_data.m_lbank.m_locker_bank);
            }

            if (rdr.m_rdr_purpose == RDR_PURPOSE_T.RDR_PURPOSE_LOCKER_BANK)
            {
                reader.LockerLink = this.converter.CreateControllerEntity<Locker>(allConfig, (ushort)rdr.m_data.m_locker.m_locker);
            }

            reader.ChallengeMode = this.converter.GetEnumValue<Reader.ChallengeModes>(rdr.m_flags.m_challenge_mode);

            reader.KeypadEnabled = rdr.m_flags.m_keypad_enabled;
            reader.FormHeldEnabled = rdr.m_flags.m_formheld_enabled;

            // The subtype blocks below are separate type tests and all depend on extData. A
            // missing extended record leaves every subtype-specific property unchanged.
            if (reader is OSDPReader osdpReader)
            {
                if (extData.HasValue)
                {
                    var ext = extData.Value;

                    osdpReader.AreaStatus_Arm_disarm = ext.m_area_status.m_armed;
                    osdpReader.UseAlternateDeviceSegment = ext.m_area_status.m_use_alt;
                    osdpReader.AreaStatus_Entry = ext.m_area_status.m_entry_delay;
                    osdpReader.AreaStatus_Had_alarm = ext.m_area_status.m_use_alarms;
                    osdpReader.UseTroubles = ext.m_area_status.m_use_troubles;
                    osdpReader.AreaStatus_Exit = ext.m_area_status.m_exit_delay;
                    osdpReader.UseAlarmSilence = ext.m_area_status.m_alarm_silence;

                    // The main LED colour comes from the generic OSDP part of the status
                    // programming. Sifer readers read their colours from the mobile-access or
                    // reader sections instead.
                    osdpReader.MainLedColour = this.converter.GetEnumValue<OSDPColour>(ext.m_stat_prog.m_gen_osdp.m_bg_colour);
                    osdpReader.FeedbackMode = this.converter.GetEnumValue<ReaderFeedbackMode>(ext.m_feedback_mode);
                    osdpReader.IdleTextDisplayMode = this.converter.GetEnumValue<ReaderIdleTextDisplayMode>(ext.m_idle_display);

                    osdpReader.LCDMessage = this.converter.CreateControllerEntity<LCDMessage>(allConfig, (byte)ext.m_custom_display_text);
                }
            }

            if (reader is TecomReader tecomReader)
            {
                if (extData.HasValue)
                {
                    var ext = extData.Value;

                    // Tecom readers take only three values: the feedback mode and two area-status
                    // flags. The display mode is read from the m_use_troubles flag.
                    tecomReader.FeedbackMode = this.converter.GetEnumValue<ReaderFeedbackMode_Tecom>(ext.m_feedback_mode);

                    tecomReader.AreaStatus_Had_alarm = ext.m_area_status.m_use_alarms;
                    tecomReader.AreaStatusDisplayMode = ext.m_area_status.m_use_troubles;
                }
            }

            if (reader is SiferReader siferReader)
            {
                if (extData.HasValue)
                {
                    var ext = extData.Value;

                    siferReader.FeedbackMode = this.converter.GetEnumValue<ReaderFeedbackMode>(ext.m_feedback_mode);

                    // MobileMultiTech readers keep their settings in the mobile-access section of
                    // the status programming. All other Sifer hardware reads the same fields from
                    // the IXLAVO reader section, so the wrong branch would read the wrong
                    // section.
                    if (siferReader.ReaderType == ReaderHardwareType.Siferpass)
                    {
                        siferReader.SerialNumber = ext.m_stat_prog.m_mob_access.m_serial_number.FromSiferString();
                        siferReader.Volume = ext.m_stat_prog.m_mob_access.m_volume;
                        siferReader.MaximumBrightness = ext.m_stat_prog.m_mob_access.m_max_ind_level;
                        siferReader.MainLedColour = this.converter.GetEnumValue<IROSDPColour>(ext.m_stat_prog.m_mob_access.m_bg_colour0);
                        siferReader.SmallLedColour = this.converter.GetEnumValue<IROSDPColour>(ext.m_stat_prog.m_mob_access.m_bg_colour1);
                    }
                    else
                    {
                        siferReader.SerialNumber = ext.m_stat_prog.m_irreader.m_serial_number.FromSiferString();
                        siferReader.Volume = ext.m_stat_prog.m_irreader.m_volume;
                        siferReader.MaximumBrightness = ext.m_stat_prog.m_irreader.m_max_ind_level;
                        siferReader.MainLedColour = this.converter.GetEnumValue<IROSDPColour>(ext.m_stat_prog.m_irreader.m_bg_colour0);
                        siferReader.SmallLedColour = this.converter.GetEnumValue<IROSDPColour>(ext.m_stat_prog.m_irreader.m_bg_colour1);
                    }

                    // These area-status flags are read from m_area_status, whichever
                    // status-programming branch ran above.
                    siferReader.AreaStatus_Arm_disarm = ext.m_area_status.m_armed;
                    siferReader.UseAlternateDeviceSegment = ext.m_area_status.m_use_alt;
                    siferReader.AreaStatus_Entry = ext.m_area_status.m_entry_delay;
                    siferReader.AreaStatus_Had_alarm = ext.m_area_status.m_use_alarms;
                    siferReader.UseTroubles = ext.m_area_status.m_use_troubles;
                    siferReader.AreaStatus_Exit = ext.m_area_status.m_exit_delay;
                    siferReader.UseAlarmSilence = ext.m_area_status.m_alarm_silence;
                }
            }

            if (reader is IntegoReader integoReader)
            {
                if (extData.HasValue)
                {
                    var ext = extData.Value;

                    // Intego readers take only their device address and gateway node from the
                    // Intego part of the status programming. The area-status flags are not read
                    // for them.
                    integoReader.ReaderAddress = ext.m_stat_prog.m_intego.m_device_addr;

                    integoReader.GatewayNode = ext.m_stat_prog.m_intego.m_gateway_node;
                }
            }

            return reader;
        }

        /// <summary>
        /// Fills only the door id and two door-program flags. Every other DOOR_PROG_T field keeps
        /// the value a new struct starts with.
        /// </summary>
        private DOOR_PROG_T BuildDoorProgram(
            DoorHardwareOptions doorHardwareOptions,
            Door door)
        {
            var props = new DOOR_PROG_T();

            // base data
            props.m_door = (DOORS_T)this.converter.ToByteId(door);

            // Both flags come straight from the hardware options. The door argument supplies only
            // the id written above, converted to a byte id by the converter.
            props.m_dpg.AreaDoor = doorHardwareOptions.IsDoorForArea;
            props.m_dpg.Perimeter = doorHardwareOptions.IsPerimeter;
            return props;
        }
    }
}
