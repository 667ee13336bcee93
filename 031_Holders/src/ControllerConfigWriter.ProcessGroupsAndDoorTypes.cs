/*
 * Moves configuration between stored entities and controller-side binary records, in both
 * directions. ExportControllers reads the current ProcessGroup from the shared converter, builds a
 * fresh PGRPP_T record for each target controller, serializes it into that controller's job entry
 * and queues it with the converter. ExportDoorType works the other way: it decodes a DTYPEP_T
 * record from a request's bytes, copies its entry, exit and general settings onto a
 * found-or-created DoorType, and appends that object to the caller's results list. Both methods
 * use the converter for enum, entity and number translation.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;
using System.Collections.Generic;
namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        #region Process Groups
        /// <summary>
        /// Builds one serialized record per controller in converter.ControllersToWriteTo and queues
        /// each as a pending item; with no target controllers nothing is queued.
        /// </summary>
        private void ExportControllers()
        {
            // The explicit cast throws InvalidCastException if the converter's current entity is
            // of another type, so this method only suits a ProcessGroup context.
            var pg = (ProcessGroup)converter.CurrentEntity;
            foreach (var controller in converter.ControllersToWriteTo)
            {
                // The job entry receives its Data only at the end of the loop body, after the
                // record is fully populated.
                var entry = CreateJob(controller);
                // A new record is made on every pass, so no controller's entry shares field values
                // left over from another; fields not assigned below keep whatever CreateDefault
                // produced.
                var process_group = CreateDefault<PGRPP_T>((byte[])null);
                // The name is cut to at most 32 characters to fit the record's name field.
                process_group.Name = GetTruncatedName(pg, 32u);
                // The numbered flag slots m_flags to m_flags12 are filled by position, so swapping
                // two assignments silently moves a value into another slot of the record.
                process_group.m_pgf.m_flags = pg.ProcessGroupNumber;
                process_group.m_pgf.m_flags2 = pg.FailsafeCommunicationDuration;
                process_group.m_pgf.m_flags3 = pg.HoldUpDuration;
                process_group.m_pgf.m_flags4 = pg.DuressCodeForcePinDuration;
                process_group.m_pgf.m_flags5 = pg.PostResetAbuseMessageInhibitLifeTime;
                process_group.m_pgf.m_flags6 = pg.PsuLowValueFilter;
                process_group.m_pgf.m_flags7 = pg.PsuHighValueFilter;
                process_group.m_pgf.m_flags8 = pg.PsuCriticalLowValueFilter;
                process_group.m_pgf.m_flags9 = pg.BatteryLowValueFilter;
                process_group.m_pgf.m_flags10 = pg.BatteryCriticalLowValueFilter;
                process_group.m_pgf.m_flags11 = pg.AmbientTemperatureLowValueFilter;
                process_group.m_pgf.m_flags12 = pg.AmbientTemperatureHighValueFilter;
                // State collections are turned into bit sets by ToZoneStatesBits before they are
                // stored.
                process_group.m_psf = StateBitMapping.ToZoneStatesBits(pg.ProcessEnableStates);
                process_group.m_pce = StateBitMapping.ToZoneStatesBits(pg.ReportingStates);
                process_group.m_pcf.m_flags = pg.PagerGroupDelay;
                process_group.m_pcf.m_flags2 = pg.OutputChangingDelay;
                process_group.m_pcf.m_flags3 = pg.AutomationOutputSwingerDelay;
                process_group.m_pcf.m_flags4 = pg.PreAlarmOutputSwingerDelay;
                // PackCommsTaskGroup fills m_ctgrp in place through the ref argument instead of
                // returning a value.
                StateBitMapping.PackCommsTaskGroup(ref process_group.m_ctgrp, pg.CommsTaskGroups);
                // Assert state sets 1 to 8 go to positions 0 to 7 of m_aaa in ascending order;
                // keep the index and the numbered property in step when editing.
                SafeList.SetOrPushBack(ref process_group.m_aaa, 0, StateBitMapping.ToZoneStatesBits(pg.AreaActionAssertStates1));
                SafeList.SetOrPushBack(ref process_group.m_aaa, 1, StateBitMapping.ToZoneStatesBits(pg.AreaActionAssertStates2));
                SafeList.SetOrPushBack(ref process_group.m_aaa, 2, StateBitMapping.ToZoneStatesBits(pg.AreaActionAssertStates3));
                SafeList.SetOrPushBack(ref process_group.m_aaa, 3, StateBitMapping.ToZoneStatesBits(pg.AreaActionAssertStates4));
                SafeList.SetOrPushBack(ref process_group.m_aaa, 4, StateBitMapping.ToZoneStatesBits(pg.AreaActionAssertStates5));
                SafeList.SetOrPushBack(ref process_group.m_aaa, 5, StateBitMapping.ToZoneStatesBits(pg.AreaActionAssertStates6));
                SafeList.SetOrPushBack(ref process_group.m_aaa, 6, StateBitMapping.ToZoneStatesBits(pg.AreaActionAssertStates7));
                SafeList.SetOrPushBack(ref process_group.m_aaa, 7, StateBitMapping.ToZoneStatesBits(pg.AreaActionAssertStates8));
                // The deassert sets follow the same scheme in m_aad: property n goes to position n
                // minus 1.
                SafeList.SetOrPushBack(ref process_group.m_aad, 0, StateBitMapping.ToZoneStatesBits(pg.AreaActionDeAssertStates1));
                SafeList.SetOrPushBack(ref process_group.m_aad, 1, StateBitMapping.ToZoneStatesBits(pg.AreaActionDeAssertStates2));
                SafeList.SetOrPushBack(ref process_group.m_aad, 2, StateBitMapping.ToZoneStatesBits(pg.AreaActionDeAssertStates3));
                SafeList.SetOrPushBack(ref process_group.m_aad, 3, StateBitMapping.ToZoneStatesBits(pg.AreaActionDeAssertStates4));
                SafeList.SetOrPushBack(ref process_group.m_aad, 4, StateBitMapping.ToZoneStatesBits(pg.AreaActionDeAssertStates5));
                SafeList.SetOrPushBack(ref process_group.m_aad, 5, StateBitMapping.ToZoneStatesBits(pg.AreaActionDeAssertStates6));
                SafeList.SetOrPushBack(ref process_group.m_aad, 6, StateBitMapping.ToZoneStatesBits(pg.AreaActionDeAssertStates7));
                SafeList.SetOrPushBack(ref process_group.m_aad, 7, StateBitMapping.ToZoneStatesBits(pg.AreaActionDeAssertStates8));
                // Internal and external siren states are kept separately for normal and 24-hour
                // use.
                process_group.m_ssi = StateBitMapping.ToZoneStatesBits(pg.InternalSirenStates);
                process_group.m_sse = StateBitMapping.ToZoneStatesBits(pg.ExternalSirenStates);
                process_group.m_ssi_24h = StateBitMapping.ToZoneStatesBits(pg.InternalSirenStates24h);
                process_group.m_sse_24h = StateBitMapping.ToZoneStatesBits(pg.ExternalSirenStates24h);
                process_group.m_ssf.m_flags = pg.SingleSwingerInputsFilter;
                process_group.m_ssf.m_flags2 = pg.SingleSwingerInputsFilter24H;
                process_group.m_ssf.m_flags3 = pg.SingleSwingerEntryFilter24H;
                process_group.m_mge = StateBitMapping.ToZoneStatesBits(pg.MessageEnableStates);
                process_group.m_swg = StateBitMapping.ToZoneStatesBits(pg.SwingerStates);
                // The phone number and the qualifier are each stored as the type value that the
                // converter returns for them.
                process_group.m_sms_number = converter.GetEntityType(pg.SmsPhoneNumber);
                process_group.m_qualifier = converter.GetEntityType(pg.Qualifier);
                // This must come after the assignment above, because assigning m_qualifier
                // replaces the whole field and would discard a Qualifier string set earlier.
                process_group.m_qualifier.Qualifier = pg.DurassSDKInitString;
                // The alternate group is stored by its global entity number, not as an object
                // reference.
                process_group.m_alternate = converter.GetGlobalEntityNumber(pg.AlternateProcessGroup);
                StateBitMapping.PackMessageCategory(ref process_group.m_msg_category, pg.MessageCategories);
                process_group.m_max_swinger = pg.MaxSwinger;
                process_group.m_cidmsg = pg.CIDMessage;
                // Stored enum values are translated to the record's own enum types by
                // GetEnumValue.
                process_group.m_sia_type = converter.GetEnumValue<SIA_REPORT_TYPES_T>(pg.SiaType);
                process_group.m_report_type = converter.GetEnumValue<REPORT_TYPE_T>(pg.ReportType);
                process_group.m_siren_tone = converter.GetEnumValue<SIREN_TONE_T>(pg.SirenTone);
                process_group.m_en_pin_type = converter.GetEnumValue<EN_PIN_T>(pg.ENPin);
                process_group.m_fp2map = pg.FourPlus2Map;
                // Serialization comes after every field is set; the queued entry carries only
                // these bytes.
                entry.Data = CommonCodebase.ToBytes(process_group);
                // Items are only queued here.
                converter.AddPendingItem(entry);
            }
        }
        #endregion
        #region DoorTypes
        /// <summary>
        /// Decodes request.Data from offset 0 as a door type record, updates the matching DoorType
        /// and adds it to results; the only return value is Success, so a failure can surface only
        /// as an exception.
        /// </summary>
        private SyncResult ExportDoorType(ControllerWriteBase request, List<DBObject> results)
        {
            DTYPEP_T on_door = CommonCodebase.FromBytes<DTYPEP_T>(request.Data, 0);
            // FindOrCreate returns the DoorType tied to this request, whether it already exists or
            // is new.
            var doorType = FindOrCreate<DoorType>(request);
            // The record's name is applied with the same 32-character limit used when writing.
            SetTruncatedName(doorType, on_door.Name, 32u);
            // Fields under m_enter map to the AccessGrantedActions and Entry properties.
            doorType.AccessGrantedActions_GeneralFlags = on_door.m_enter.m_general_flags.Flags1;
            doorType.AccessGrantedActions_GeneralFlags2 = on_door.m_enter.m_general_flags.Flags2;
            doorType.AccessGrantedActions_AreaEntryAndExitFlags = on_door.m_enter.m_area_flags.m_bits.Flags1;
            doorType.AccessGrantedActions_AreaEntryAndExitFlags2 = on_door.m_enter.m_area_flags.m_bits.Flags2;
            doorType.EntryAntiPassbackMode = converter.GetEnumValue<AntiPassbackMode>(on_door.m_enter.m_passback_mode);
            doorType.EntryButtonMode = converter.GetEnumValue<ButtonModes>(on_door.m_enter.m_button_mode);
            // The factor count is the number of extra credential types plus one; for example, an
            // extra count of 1 gives 2.
            int numLeadingFactors = on_door.m_enter.m_alt_credential_mode.m_extra_cred_types + 1;
            // Only when the raw mode equals 255 is the mode chosen from the factor count; any
            // other value is mapped directly by GetEnumValue.
            if ((int)on_door.m_enter.m_credential_mode == 255)
            {
                // A count of 1 gives SingleCredential and 2 gives DualCredential, and every other
                // count, such as 3 or more, gives TripleCredential.
                if (numLeadingFactors == 1)
                    doorType.EntryCredentialMode = CredentialModes.SingleCredential;
                else if (numLeadingFactors == 2)
                    doorType.EntryCredentialMode = CredentialModes.DualCredential;
                else
                    doorType.EntryCredentialMode = CredentialModes.TripleCredential;
            }
            else
                doorType.EntryCredentialMode = converter.GetEnumValue<CredentialModes>(on_door.m_enter.m_credential_mode);
            // All six alternate credential type bitmaps are copied unchanged.
            doorType.AccessGrantedActions_AlternateCredentialModeFlags1 = on_door.m_enter.m_alt_credential_mode.m_cred_type_bitmap.Type1;
            doorType.AccessGrantedActions_AlternateCredentialModeFlags2 = on_door.m_enter.m_alt_credential_mode.m_cred_type_bitmap.Type2;
            doorType.AccessGrantedActions_AlternateCredentialModeFlags3 = on_door.m_enter.m_alt_credential_mode.m_cred_type_bitmap.Type3;
            doorType.AccessGrantedActions_AlternateCredentialModeFlags4 = on_door.m_enter.m_alt_credential_mode.m_cred_type_bitmap.Type4;
            doorType.AccessGrantedActions_AlternateCredentialModeFlags5 = on_door.m_enter.m_alt_credential_mode.m_cred_type_bitmap.Type5;
            doorType.AccessGrantedActions_AlternateCredentialModeFlags6 = on_door.m_enter.m_alt_credential_mode.m_cred_type_bitmap.Type6;
            // The exit side mirrors the entry side, using m_exit fields and Exit or
            // ExitGrantedActions properties.
            doorType.ExitGrantedActions_GeneralFlags = on_door.m_exit.m_general_flags.Flags1;
            doorType.ExitGrantedActions_GeneralFlags2 = on_door.m_exit.m_general_flags.Flags2;
            doorType.ExitGrantedActions_AreaEntryAndExitFlags = on_door.m_exit.m_area_flags.m_bits.Flags1;
            doorType.ExitGrantedActions_AreaEntryAndExitFlags2 = on_door.m_exit.m_area_flags.m_bits.Flags2;
            doorType.ExitAntiPassbackMode = converter.GetEnumValue<AntiPassbackMode>(on_door.m_exit.m_passback_mode);
            doorType.ExitButtonMode = converter.GetEnumValue<ButtonModes>(on_door.m_exit.m_button_mode);
            // The variable is recomputed from m_exit, so the entry count never carries over into
            // the exit mode.
            numLeadingFactors = on_door.m_exit.m_alt_credential_mode.m_extra_cred_types + 1;
            // The same rule as for entry applies: 255 selects the count-based mode, and anything
            // else goes through GetEnumValue.
            if ((int)on_door.m_exit.m_credential_mode == 255)
            {
                if (numLeadingFactors == 1)
                    doorType.ExitCredentialMode = CredentialModes.SingleCredential;
                else if (numLeadingFactors == 2)
                    doorType.ExitCredentialMode = CredentialModes.DualCredential;
                else
                    doorType.ExitCredentialMode = CredentialModes.TripleCredential;
            }
            else
                doorType.ExitCredentialMode = converter.GetEnumValue<CredentialModes>(on_door.m_exit.m_credential_mode);
            doorType.ExitGrantedActions_AlternateCredentialModeFlags1 = on_door.m_exit.m_alt_credential_mode.m_cred_type_bitmap.Type1;
            doorType.ExitGrantedActions_AlternateCredentialModeFlags2 = on_door.m_exit.m_alt_credential_mode.m_cred_type_bitmap.Type2;
            doorType.ExitGrantedActions_AlternateCredentialModeFlags3 = on_door.m_exit.m_alt_credential_mode.m_cred_type_bitmap.Type3;
            doorType.ExitGrantedActions_AlternateCredentialModeFlags4 = on_door.m_exit.m_alt_credential_mode.m_cred_type_bitmap.Type4;
            doorType.ExitGrantedActions_AlternateCredentialModeFlags5 = on_door.m_exit.m_alt_credential_mode.m_cred_type_bitmap.Type5;
            doorType.ExitGrantedActions_AlternateCredentialModeFlags6 = on_door.m_exit.m_alt_credential_mode.m_cred_type_bitmap.Type6;
            // The four general door flag words are copied one to one, in order.
            doorType.DoorTypeFlags = on_door.m_flags.Flags1;
            doorType.DoorTypeFlags2 = on_door.m_flags.Flags2;
            doorType.DoorTypeFlags3 = on_door.m_flags.Flags3;
            doorType.DoorTypeFlags4 = on_door.m_flags.Flags4;
            // Both durations are taken from the Value of their time fields and stored as seconds.
            doorType.TimeSecs_HoldOpenActuationDuration = on_door.m_dotl_time_sec.Value;
            doorType.TimeSecs_HoldOpenWarningDuration = on_door.m_warn_time_sec.Value;
            // The DoorType is added to the caller's list rather than saved here.
            results.Add(doorType);
            return SyncResult.Success;
        }
        #endregion
    }
}
