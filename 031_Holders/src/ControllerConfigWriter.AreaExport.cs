/*
 * Turns the converter's current Area entity into a controller area record and queues it as a
 * pending job. SaveAreaDefinition creates a default job and record, then copies the name, actions,
 * tones, timers, flag groups, access code and siren list from the source area into the record. It
 * reads shared state from the converter: the current entity, type and enum lookups, and entity
 * conversion. The finished record is serialised into the job's data and handed back through
 * AddPendingItem. Every field must be set before that final step, because the record is turned
 * into bytes only once.
 */
using EntityKey = IXLAVO.Integriti.WELLEVIO.EntityKey;
using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.IntegritiPlatformDefinitions.Extensions;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Runs for whichever entity the converter currently holds, and assumes it is an Area; the
        /// cast throws if it is not.
        /// </summary>
        private void SaveAreaDefinition()
        {
            // Initialisation
            var lanArea = (Area)converter.CurrentEntity;
            // The job is created first but gets its payload only at the end, once the record is
            // fully built.
            var panel = CreateDefaultJob();
            var dstArea = CreateDefault<AREAP_T>(lanArea);
            // Names longer than 32 characters are shortened by GetTruncatedName before they are
            // stored.
            dstArea.SetName(GetTruncatedName(lanArea, 32u));

            // Each action is converted against the area's own controller, so the same source
            // action can resolve differently on different controllers.
            dstArea.m_count_action = ToActionType(lanArea.Controller, lanArea.CountAction);
            dstArea.m_entry_action = ToActionType(lanArea.Controller, lanArea.EntryAction);
            dstArea.m_exit_action = ToActionType(lanArea.Controller, lanArea.ExitAction);
            dstArea.m_close_action = ToActionType(lanArea.Controller, lanArea.CloseAction);
            dstArea.m_test_action = ToActionType(lanArea.Controller, lanArea.TestAction);
            dstArea.m_warn_action = ToActionType(lanArea.Controller, lanArea.WarnAction);
            dstArea.m_isolate_action = ToActionType(lanArea.Controller, lanArea.IsolateAction);
            dstArea.m_unseal_action = ToActionType(lanArea.Controller, lanArea.UnsealAction);
            dstArea.m_on_siren_action = ToActionType(lanArea.Controller, lanArea.SirenAction);
            dstArea.m_rearm_qualifier = converter.GetEntityType(lanArea.ReArmQualifier);
            dstArea.m_rearm_qualifier.CopyFromArray(lanArea.RearmQualifierSize);
            dstArea.m_rearm_time_100ms.CopyFromArray(lanArea.RearmTimeS);
            // Tones are mapped by name into the controller's siren tone enum through the
            // converter.
            dstArea.m_exit_tone = converter.GetEnumValue<SIREN_TONE_T>(lanArea.ExitTone);
            dstArea.m_entry_tone = converter.GetEnumValue<SIREN_TONE_T>(lanArea.EntryTone);
            dstArea.m_arm_problem_tone = converter.GetEnumValue<SIREN_TONE_T>(lanArea.ArmProblemTone);
            dstArea.m_arm_fail_tone = converter.GetEnumValue<SIREN_TONE_T>(lanArea.ArmFailTone);
            dstArea.m_arm_ok_tone = converter.GetEnumValue<SIREN_TONE_T>(lanArea.ArmOkTone);
            dstArea.m_warn_tone = converter.GetEnumValue<SIREN_TONE_T>(lanArea.WarnTone);
            dstArea.m_holdup_conf_time_s.CopyFromArray(lanArea.HoldUpConfirmationTimeS);
            dstArea.m_soak_time_min.CopyFromArray(lanArea.SoakTimeM);
            dstArea.m_trg_countH = lanArea.TriggerCountHi;
            dstArea.m_trg_countL = lanArea.TriggerCountLo;
            dstArea.m_entry_time_100ms.CopyFromArray(lanArea.EntryTimeS);
            dstArea.m_exit_time_100ms.CopyFromArray(lanArea.ExitTimeS);
            dstArea.m_pulse_time_100ms.CopyFromArray(lanArea.PulseTimeS);
            dstArea.m_confirm_time_min.CopyFromArray(lanArea.ConfirmationTimeM);
            dstArea.m_siren_time_100ms.CopyFromArray(lanArea.SirenTimeS);
            dstArea.m_holdoff_time_100ms.CopyFromArray(lanArea.HoldOffTimeS);
            dstArea.m_test_time_100ms.CopyFromArray(lanArea.TestTimeS);
            dstArea.m_defer_time_100ms.CopyFromArray(lanArea.DeferTimeS);
            dstArea.m_warn_time_100ms.CopyFromArray(lanArea.WarnTimeS);

            // Accode must be converted from 10 digits to 2^32
            var accode = ParseCardNumber(lanArea.Accode, out bool amfNotConverted, true);
            // ParseCardNumber reports through amfNotConverted whether the access code could be
            // converted, and that result is stored as an area flag. Several flags go into m_amf,
            // m_arf, m_atf and m_avf through repeated CopyFromBool calls. How the calls combine is
            // up to that helper, so keep their order when editing.
            dstArea.m_amf.CopyFromBool(amfNotConverted);
            dstArea.m_amf.CopyFromBool(lanArea.ResetAccode);
            // The access code is split into two 16-bit halves. For example, 0x12345678 gives
            // m_accode = 0x5678 (the cast keeps the low bits) and m_accode_high = 0x1234.
            dstArea.m_accode = (ushort) accode;
            dstArea.m_accode_high = (ushort) (accode >> 16);

            dstArea.m_amf.CopyFromBool(lanArea.A1RtnOnArmOut);
            dstArea.m_pending_ind_aux = converter.GetEntityType(lanArea.PendingIndAux);
            dstArea.m_sms_number = converter.GetEntityType(lanArea.SmsPhoneNumber);
            dstArea.m_sub_area = converter.ToByteId(lanArea.SubArea);
            dstArea.m_max_pulse_count = lanArea.MaxPulseCount;
            dstArea.m_max_siren_trg = lanArea.MaximumSirenTriggers;
            dstArea.m_num_arms_for_zst = lanArea.NumArmsSelfTest;
            dstArea.m_verify_group = lanArea.VerifyGroup;
            dstArea.m_arm_2nd_stage_delay.CopyFromArray(lanArea.Arm2ndStageDelayS);
            dstArea.m_siren_imode = converter.GetEnumValue<AREA_SIREN_MODE_T>(lanArea.InternalSirenMode);
            dstArea.m_siren_emode = converter.GetEnumValue<AREA_SIREN_MODE_T>(lanArea.ExternalSirenMode);

            // Area Restricitions (DM26605)
            dstArea.m_arf.CopyFromBool(lanArea.RemoteArm);
            dstArea.m_arf.CopyFromBool(lanArea.BlockObstructedTerminal);
            dstArea.m_arf.CopyFromBool(lanArea.ExitFaultWarn);
            dstArea.m_arf.CopyFromBool(lanArea.ArmWalkTestFault);
            dstArea.m_arf.CopyFromBool(lanArea.ArmOutputFault);
            dstArea.m_arf.CopyFromBool(lanArea.RemoteUnseal);
            dstArea.m_arf.CopyFromBool(lanArea.ArmSrqAlarm);
            dstArea.m_arf.CopyFromBool(lanArea.EntryFaultNotReady);
            dstArea.m_amf.CopyFromBool(lanArea.ArmWithZSTFault);
            dstArea.m_atf.CopyFromBool(lanArea.VisualIndication);
            dstArea.m_atf.CopyFromBool(lanArea.DetailedExitFault);
            dstArea.m_avf.CopyFromBool(lanArea.AllowZeroSeconds);
            dstArea.m_avf.CopyFromBool(lanArea.NormalFlashMode);
            dstArea.m_avf.CopyFromBool(lanArea.LED4Forced);
            dstArea.m_avf.CopyFromBool(lanArea.NoAlarmOutputOnSiren);
            dstArea.m_avf.CopyFromBool(lanArea.AlarmsNotViewed);
            dstArea.m_avf.CopyFromBool(lanArea.AreaAutoSet);

            // Actions
            dstArea.m_iaction[0] = ToActionType(lanArea.Controller, lanArea.ProcessAlarmAction1);
            dstArea.m_iaction[1] = ToActionType(lanArea.Controller, lanArea.ProcessAlarmAction2);
            dstArea.m_iaction[2] = ToActionType(lanArea.Controller, lanArea.ProcessAlarmAction3);
            dstArea.m_iaction[3] = ToActionType(lanArea.Controller, lanArea.ProcessAlarmAction4);
            dstArea.m_iaction[4] = ToActionType(lanArea.Controller, lanArea.ProcessAlarmAction5);
            dstArea.m_iaction[5] = ToActionType(lanArea.Controller, lanArea.ProcessAlarmAction6);
            dstArea.m_iaction[6] = ToActionType(lanArea.Controller, lanArea.ProcessAlarmAction7);
            dstArea.m_iaction[7] = ToActionType(lanArea.Controller, lanArea.ProcessAlarmAction8);

            // Area Sirens
            int dstSirenCounter = 0;
            // Sirens are gathered in a local fixed array. Slots that no siren fills keep their
            // default value.
            var area_sirens = default(SIREN_T_dbstruc__COMPLEXARRAY_8);

            // dstSirenCounter counts only the sirens actually stored, so it is also the next free
            // slot.
            var sirenMap = lanArea.SirenModules;
            foreach (var sirenObj in sirenMap)
            {
                // Null entries are skipped and take no slot, so later sirens move up.
                if (sirenObj == null)
                {
                    continue;
                }

                // Once every slot is filled, an error is reported and the loop stops, dropping all
                // remaining sirens.
                if (dstSirenCounter >= area_sirens.Length)
                {
                    converter.AddError(ErrorType.Error, string.Format(@"When translating Area '{0}', trying to share Siren Number '{1}' but this Siren Number doesn't exist in the target controller. This Siren will be ignored", sirenMap.Count, dstArea.m_area_siren.Length), null);
                    break;
                }

                // The module is converted first so that its type and number can build the siren's
                // entity key.
                var modt = converter.ConvertEntity<MODULE_T, LANModuleBase>(sirenObj);
                // The key uses the module's type and number with a fixed last part of 0, and its
                // stored data provides the siren value placed in the next slot.
                var srcSirenId = new EntityKey(ENTITY_ENUM_T.ENT_SIREN, modt.m_mod_type, (int) modt.m_mod_num, 0);
                var srcSiren = srcSirenId.EntityData;
                area_sirens[dstSirenCounter++] = srcSiren.m_siren;
            }

            // The array is assigned whole after the loop, so the record never holds a partly
            // filled list.
            dstArea.m_area_siren = area_sirens;

            // Serialise only after every field is set. Later changes to dstArea would not reach
            // the queued bytes.
            panel.Data = CommonCodebase.ToBytes(dstArea);
            converter.AddPendingItem(panel);
        }
    }
}
