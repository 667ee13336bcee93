/*
 * Turns one raw area record read from a controller into an Area database object and queues it for
 * saving. BuildAreaRecords decodes the remote's byte data into an AREAP_T structure, then copies
 * each field onto an Area found or created for that remote. Actions, related entities and enums
 * are resolved through ToAction and the converter against the same controller, while plain timers
 * and counts are widened to uint. Siren modules go through a context that holds this writer and
 * the remote, and are merged with the modules the Area already lists. The finished Area is
 * appended to the caller's list.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Fills the Area for one remote record and adds it to DBObjects; this path has no failure
        /// branch and returns Success.
        /// </summary>
        private SyncResult BuildAreaRecords(ControllerWriteBase remote, List<DBObject> DBObjects)
        {
            // The context carries this writer and the remote so that GetSirenModule below can
            // resolve siren entries against the same controller.
            ExportContext context = new ExportContext();
            context.Owner = this;
            context.Remote = remote;
            // An existing Area for this remote is reused, so the action and siren steps below
            // receive the values it already holds.
            var areaInfo = this.FindOrCreate<Area>(context.Remote);
            // Reads the whole structure from offset 0 of the remote's data; every later field
            // comes from this one decoded copy.
            var areaStructure = CommonCodebase.FromBytes<AREAP_T>(context.Remote.Data, 0);
            // Stores the name with a limit of 32.
            SetTruncatedName(areaInfo, areaStructure.Name, 32u);
            // 6517
            areaInfo.CountAction = ToAction(areaStructure.m_count_action, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(6517)), areaInfo.CountAction);
            // 6540
            areaInfo.EntryAction = ToAction(areaStructure.m_entry_action, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(6540)), areaInfo.EntryAction);
            // 6563
            areaInfo.ExitAction = ToAction(areaStructure.m_exit_action, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(6563)), areaInfo.ExitAction);
            // 6584
            areaInfo.CloseAction = ToAction(areaStructure.m_close_action, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(6584)), areaInfo.CloseAction);
            // 6607
            areaInfo.TestAction = ToAction(areaStructure.m_test_action, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(6607)), areaInfo.TestAction);
            // 6628
            areaInfo.WarnAction = ToAction(areaStructure.m_warn_action, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(6628)), areaInfo.WarnAction);
            // 6649
            areaInfo.IsolateAction = ToAction(areaStructure.m_isolate_action, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(6649)), areaInfo.IsolateAction);
            // 6676
            areaInfo.UnsealAction = ToAction(areaStructure.m_unseal_action, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(6676)), areaInfo.UnsealAction);
            // 6701
            areaInfo.SirenAction = ToAction(areaStructure.m_on_siren_action, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(6701)), areaInfo.SirenAction);
            // The qualifier is resolved against the remote's own controller so the reference
            // points at an entity on that controller.
            areaInfo.ReArmQualifier = converter.CreateControllerEntity(context.Remote.Controller, areaStructure.m_rearm_qualifier);
            areaInfo.RearmQualifierSize = Converters.NumberConvert<Byte, uint>(areaStructure.m_rearm_qualifier);
            // NumberConvert widens the raw 16-bit field to uint; the timer lines below follow the
            // same pattern.
            areaInfo.RearmTimeS = Converters.NumberConvert<UInt16, uint>(areaStructure.m_rearm_time_100ms);
            // The six tone fields are each mapped onto the SirenTones enum through the converter.
            areaInfo.ExitTone = converter.GetEnumValue<ProcessGroup.SirenTones>(areaStructure.m_exit_tone);
            areaInfo.EntryTone = converter.GetEnumValue<ProcessGroup.SirenTones>(areaStructure.m_entry_tone);
            areaInfo.ArmProblemTone = converter.GetEnumValue<ProcessGroup.SirenTones>(areaStructure.m_arm_problem_tone);
            areaInfo.ArmFailTone = converter.GetEnumValue<ProcessGroup.SirenTones>(areaStructure.m_arm_fail_tone);
            areaInfo.ArmOkTone = converter.GetEnumValue<ProcessGroup.SirenTones>(areaStructure.m_arm_ok_tone);
            areaInfo.WarnTone = converter.GetEnumValue<ProcessGroup.SirenTones>(areaStructure.m_warn_tone);
            areaInfo.HoldUpConfirmationTimeS = Converters.NumberConvert<ushort, uint>(areaStructure.m_holdup_conf_time_s);
            areaInfo.SoakTimeM = Converters.NumberConvert<UInt16, uint>(areaStructure.m_soak_time_min);
            // The trigger count is kept as two separate halves, copied without combining them.
            areaInfo.TriggerCountHi = areaStructure.m_trg_countH;
            areaInfo.TriggerCountLo = areaStructure.m_trg_countL;
            areaInfo.EntryTimeS = Converters.NumberConvert<UInt16, uint>(areaStructure.m_entry_time_100ms);
            areaInfo.ExitTimeS = Converters.NumberConvert<UInt16, uint>(areaStructure.m_exit_time_100ms);
            areaInfo.PulseTimeS = Converters.NumberConvert<UInt16, uint>(areaStructure.m_pulse_time_100ms);
            areaInfo.ConfirmationTimeM = Converters.NumberConvert<UInt16, uint>(areaStructure.m_confirm_time_min);
            areaInfo.SirenTimeS = Converters.NumberConvert<UInt16, uint>(areaStructure.m_siren_time_100ms);
            areaInfo.HoldOffTimeS = Converters.NumberConvert<UInt16, uint>(areaStructure.m_holdoff_time_100ms);
            areaInfo.TestTimeS = Converters.NumberConvert<UInt16, uint>(areaStructure.m_test_time_100ms);
            areaInfo.DeferTimeS = Converters.NumberConvert<UInt16, uint>(areaStructure.m_defer_time_100ms);
            // The access code layout depends on a flag in m_amf, the same flag structure that
            // supplies the arming device, dual warning and auto-arm values below.
            if (areaStructure.m_amf.SplitAccessCode)
                areaInfo.Accode = string.Format(ResourceStrings.GetString(6724), areaStructure.m_accode, areaStructure.m_accode_high);
            else
                areaInfo.Accode = string.Format(ResourceStrings.GetString(6262), areaStructure.m_accode_high << 16 | areaStructure.m_accode);
            areaInfo.UsrArmingDeviceAddress = areaStructure.m_amf.UserArmingDevice;
            areaInfo.DualRedWarnedArea = areaStructure.m_amf.DualRedWarned;
            areaInfo.WarnTimeS = Converters.NumberConvert<UInt16, uint>(areaStructure.m_warn_time_100ms);
            // The pending indicator and the SMS number are both resolved as controller entities on
            // the remote's controller.
            areaInfo.PendingIndAux = converter.CreateControllerEntity(context.Remote.Controller, areaStructure.m_pending_ind_aux);
            areaInfo.SmsPhoneNumber = converter.CreateControllerEntity(context.Remote.Controller, areaStructure.m_sms_number);
            // The raw sub-area value is cast to ENTITY_T and then resolved as an Area on the same
            // controller.
            areaInfo.SubArea = converter.CreateEntity<Area>(context.Remote.Controller, (ENTITY_T)areaStructure.m_sub_area);
            areaInfo.MaxPulseCount = areaStructure.m_max_pulse_count;
            areaInfo.MaximumSirenTriggers = areaStructure.m_max_siren_trg;
            areaInfo.NumArmsSelfTest = areaStructure.m_num_arms_for_zst;
            areaInfo.VerifyGroup = areaStructure.m_verify_group;
            // This field is a signed 16-bit value, unlike the unsigned timers above.
            areaInfo.Arm2ndStageDelayS = Converters.NumberConvert<Int16, uint>(areaStructure.m_arm_2nd_stage_delay);
            // The internal and external modes use the same SirenMode enum but come from separate
            // raw fields.
            areaInfo.InternalSirenMode = converter.GetEnumValue<Area.SirenMode>(areaStructure.m_siren_imode);
            areaInfo.ExternalSirenMode = converter.GetEnumValue<Area.SirenMode>(areaStructure.m_siren_emode);
            // Each arm and disarm request source is a separate flag in m_arf, copied one to one.
            areaInfo.ArmRequestFromKp = areaStructure.m_arf.FromKeypad;
            areaInfo.ArmRequestFromDevs = areaStructure.m_arf.FromDevices;
            areaInfo.ArmRequestFromOps = areaStructure.m_arf.FromOperators;
            areaInfo.ArmRequestFromFobs = areaStructure.m_arf.FromFobs;
            areaInfo.ArmRequestFromSchedCtrl = areaStructure.m_arf.FromScheduleControl;
            areaInfo.ArmRequestFromMob = areaStructure.m_arf.FromMobile;
            areaInfo.DisarmRequestFromOps = areaStructure.m_arf.DisarmFromOperators;
            areaInfo.DisarmRequestFromDevs = areaStructure.m_arf.DisarmFromDevices;
            areaInfo.AutoArmEnabled = areaStructure.m_amf.AutoArm;
            // The arm timer flags come from m_atf and the verify triggers below come from m_avf.
            areaInfo.ArmTimerEnabled = areaStructure.m_atf.Enabled;
            areaInfo.ArmTimerWarn = areaStructure.m_atf.Warn;
            areaInfo.VerifyOnEntry = areaStructure.m_avf.OnEntry;
            areaInfo.VerifyOnExit = areaStructure.m_avf.OnExit;
            areaInfo.VerifyOnArm = areaStructure.m_avf.OnArm;
            areaInfo.VerifyOnDisarm = areaStructure.m_avf.OnDisarm;
            areaInfo.VerifyOnAlarm = areaStructure.m_avf.OnAlarm;
            areaInfo.VerifyOnTamper = areaStructure.m_avf.OnTamper;
            // Slots 0 to 7 of m_iaction map in order to ProcessAlarmAction1 to 8, each with its
            // own label; the property's current value goes to ToAction with the raw entry, and the
            // returned action replaces it.
            var iaction = areaStructure.m_iaction[0];
            areaInfo.ProcessAlarmAction1 = ToAction(iaction, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(6745)), areaInfo.ProcessAlarmAction1);
            iaction = areaStructure.m_iaction[1];
            areaInfo.ProcessAlarmAction2 = ToAction(iaction, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(6784)), areaInfo.ProcessAlarmAction2);
            iaction = areaStructure.m_iaction[2];
            areaInfo.ProcessAlarmAction3 = ToAction(iaction, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(6823)), areaInfo.ProcessAlarmAction3);
            iaction = areaStructure.m_iaction[3];
            areaInfo.ProcessAlarmAction4 = ToAction(iaction, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(6862)), areaInfo.ProcessAlarmAction4);
            iaction = areaStructure.m_iaction[4];
            areaInfo.ProcessAlarmAction5 = ToAction(iaction, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(6901)), areaInfo.ProcessAlarmAction5);
            iaction = areaStructure.m_iaction[5];
            areaInfo.ProcessAlarmAction6 = ToAction(iaction, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(6940)), areaInfo.ProcessAlarmAction6);
            iaction = areaStructure.m_iaction[6];
            areaInfo.ProcessAlarmAction7 = ToAction(iaction, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(6979)), areaInfo.ProcessAlarmAction7);
            iaction = areaStructure.m_iaction[7];
            areaInfo.ProcessAlarmAction8 = ToAction(iaction, context.Remote.Controller, EmberJunction.Translate(ResourceStrings.GetString(7018)), areaInfo.ProcessAlarmAction8);
            // The query is lazy, so GetSirenModule runs only when xvar is enumerated, and then
            // once for each entry of m_area_siren.
            IEnumerable<LANModuleBase> siren = from x in areaStructure.m_area_siren
                                               select context.GetSirenModule(x);
            // Keeps only the modules that IsLanModulePresent accepts before merging.
            var xvar = siren.Where(DelegateCache.Instance.IsLanModulePresent);
            // The filtered modules are merged with the list the Area already holds, and the merge
            // result is stored back on the Area.
            areaInfo.SirenModules = this.MergeEntities<LANModuleBase>(areaInfo.SirenModules, xvar);
            // The caller owns DBObjects; the Area is only appended here.
            DBObjects.Add(areaInfo);
            return SyncResult.Success;
        }
    }
}
