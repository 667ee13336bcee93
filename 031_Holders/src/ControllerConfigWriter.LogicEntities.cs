/*
 * Translates several logic entity kinds between the controller's binary record structs and
 * database objects, in both directions. Each Build method decodes image.Data from offset 0 into
 * its struct and finds or creates the matching entity. It copies the fields across, converting
 * references, enums and bit masks, then adds the entity to associatedObjects and returns Success.
 * Each Write method mirrors this: it casts converter.CurrentEntity, starts a default job and a
 * default struct, and fills the struct from the entity. It then serialises the struct into
 * image.Data and queues the job with converter.AddPendingItem. Network interfaces are only read
 * here.
 */
using System;
using System.Collections.Generic;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO.Streams;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.ORM;
using IXLAVO.Util;
using Action = IXLAVO.Integriti.DbObjects.Action;
using Calibration = IXLAVO.Integriti.DbObjects.Calibration;
using Entity = IXLAVO.Integriti.DbObjects.Entity;
using InterlockQpairs = IXLAVO.Integriti.DbObjects.InterlockQpairs;
using NetworkInterface = IXLAVO.Integriti.DbObjects.NetworkInterface;

namespace Holders {
    public sealed partial class ControllerConfigWriter {
        /// <summary>
        /// Decodes a compare record into a Compare. The two actions go through ToAction with a
        /// resource label and the entity's current action, so ToAction can see what the entity
        /// already holds.
        /// </summary>
        private SyncResult BuildCompare(ControllerWriteBase image, List<DBObject> associatedObjects) {
            var report = CommonCodebase.FromBytes<COMPAREP_T>(image.Data, 0);
            var result = FindOrCreate<Compare>(image);
            // Uses the same limit of 32 that WriteCompare passes to GetTruncatedName; keep the two
            // values equal so names survive a read and write round trip.
            SetTruncatedName(result, report.Name, 32);
            result.Action1 = ToAction(report.m_action1, image.Controller, EmberJunction.Invoke(ResourceStrings.GetString(7290)), result.Action1);
            result.Action2 = ToAction(report.m_action2, image.Controller, EmberJunction.Invoke(ResourceStrings.GetString(7305)), result.Action2);
            result.Input = converter.CreateEntity<INPUT_T, Input>(image.Controller, report.m_input);
            result.ControlInput1 = converter.CreateEntity<INPUT_T, Input>(image.Controller, report.m_input1);
            result.ControlInput2 = converter.CreateEntity<INPUT_T, Input>(image.Controller, report.m_input2);
            result.Threshold1 = report.m_threshold1;
            result.Threshold2 = report.m_threshold2;
            // GetEnumValue converts between the controller enum and Compare.CompareAction for each
            // of the four triggers. WriteCompare maps back with COMPARE_ACTION_T, so both enums
            // must stay aligned.
            result.AboveTrigger1 = converter.GetEnumValue<Compare.CompareAction>(report.m_above_trg1);
            result.BelowTrigger1 = converter.GetEnumValue<Compare.CompareAction>(report.m_below_trg1);
            result.AboveTrigger2 = converter.GetEnumValue<Compare.CompareAction>(report.m_above_trg2);
            result.BelowTrigger2 = converter.GetEnumValue<Compare.CompareAction>(report.m_below_trg2);
            associatedObjects.Add(result);
            return SyncResult.Success;
        }
        /// <summary>
        /// Expects converter.CurrentEntity to be a Compare; any other type makes the cast throw
        /// before a job is created.
        /// </summary>
        private void WriteCompare() {
            var entity = (Compare)converter.CurrentEntity;
            var image = CreateDefaultJob();
            var report = CreateDefault<COMPAREP_T>(entity);
            report.Name = GetTruncatedName(entity, 32);
            report.m_action1 = ToActionType(entity.Controller, entity.Action1);
            report.m_action2 = ToActionType(entity.Controller, entity.Action2);
            report.m_input = converter.ConvertEntity<INPUT_T, Input>(entity.Input);
            report.m_input1 = converter.ConvertEntity<INPUT_T, Input>(entity.ControlInput1);
            report.m_input2 = converter.ConvertEntity<INPUT_T, Input>(entity.ControlInput2);
            report.m_threshold1 = entity.Threshold1;
            report.m_threshold2 = entity.Threshold2;
            report.m_above_trg1 = converter.GetEnumValue<COMPARE_ACTION_T>(entity.AboveTrigger1);
            report.m_below_trg1 = converter.GetEnumValue<COMPARE_ACTION_T>(entity.BelowTrigger1);
            report.m_above_trg2 = converter.GetEnumValue<COMPARE_ACTION_T>(entity.AboveTrigger2);
            report.m_below_trg2 = converter.GetEnumValue<COMPARE_ACTION_T>(entity.BelowTrigger2);
            // Serialisation happens only after every field is set, because ToBytes turns the
            // struct into image.Data at that moment; the job is then queued rather than sent
            // directly.
            image.Data = CommonCodebase.ToBytes(report);
            converter.AddPendingItem(image);
        }
        /// <summary>
        /// Decodes a named action record. The trigger entity and first sense entity are resolved
        /// against image.Controller. The action group bit mask is expanded into the entity's
        /// ActionGroup collection.
        /// </summary>
        private SyncResult BuildNamedAction(ControllerWriteBase image, List<DBObject> associatedObjects) {
            var report = CommonCodebase.FromBytes<PACTIONP_T>(image.Data, 0);
            var result = FindOrCreate<NamedAction>(image);
            SetTruncatedName(result, report.Name, 32);
            result.InterfaceStyle = converter.GetEnumValue<NamedAction.InterfaceStyles>(report.m_iface_style);
            result.Action = ToAction(report.m_action, image.Controller, EmberJunction.Invoke(ResourceStrings.GetString(7320)), result.Action);
            result.TriggerEntity = converter.CreateEntity(image.Controller, report.m_trigger_entity);
            result.SenseEntity1 = converter.CreateEntity(image.Controller, report.m_sense_entity1);
            // LocalId is kept on the entity as its own field, separate from the resolved sense
            // entity, so WriteNamedAction can put it back into the record.
            result.SenseEntity1LocalId = report.m_sense_entity1.LocalId;
            // Unpacks the bits of m_uaction_mask into result.ActionGroup; PackActionGroups in
            // WriteNamedAction performs the reverse through a ref parameter.
            StateBitMapping.UnpackActionGroups(result.ActionGroup, report.m_uaction_mask);
            result.UserEventFilter = report.m_uaf.Value;
            associatedObjects.Add(result);
            return SyncResult.Success;
        }
        private void WriteNamedAction() {
            var entity = (NamedAction)converter.CurrentEntity;
            var image = CreateDefaultJob();
            var report = CreateDefault<PACTIONP_T>(entity);
            report.Name = GetTruncatedName(entity, 32);
            report.m_iface_style = converter.GetEnumValue<IFACE_STYLE_T>(entity.InterfaceStyle);
            report.m_action = ToActionType(entity.Controller, entity.Action);
            // Only the trigger entity goes through SaveForeignEntity before its reference is
            // encoded; the sense entity is encoded without it.
            SaveForeignEntity(entity.TriggerEntity, entity, ResourceStrings.GetString(7333));
            report.m_trigger_entity = converter.GetEntityType(entity.TriggerEntity);
            report.m_sense_entity1 = converter.GetEntityType(entity.SenseEntity1);
            // Must come after GetEntityType, since that call assigns a whole new entity reference
            // and would otherwise replace the stored LocalId.
            report.m_sense_entity1.LocalId = entity.SenseEntity1LocalId;
            StateBitMapping.PackActionGroups(ref report.m_uaction_mask, entity.ActionGroup);
            report.m_uaf.Value = entity.UserEventFilter;
            image.Data = CommonCodebase.ToBytes(report);
            converter.AddPendingItem(image);
        }
        /// <summary>
        /// UpdateQPairs receives the entity's existing QPairs with the record's q-pair array and
        /// returns the collection to keep, resolving references against image.Controller.
        /// </summary>
        private SyncResult BuildInterlock(ControllerWriteBase image, List<DBObject> associatedObjects) {
            var report = CommonCodebase.FromBytes<ILOCKP_T>(image.Data, 0);
            var result = FindOrCreate<Interlock>(image);
            SetTruncatedName(result, report.Name, 32);
            result.QPairs = QPairConverter.UpdateQPairs<InterlockQpairs>(result.QPairs, report.m_qpair, image.Controller, converter);
            result.InterlockGeneralFilter = report.m_igf.Value;
            associatedObjects.Add(result);
            return SyncResult.Success;
        }
        private void WriteInterlock() {
            var entity = (Interlock)converter.CurrentEntity;
            var image = CreateDefaultJob();
            var report = CreateDefault<ILOCKP_T>(entity);
            report.Name = GetTruncatedName(entity, 32);
            // Fills m_qpair from slot 0 in collection order. Any slots past the entity's QPair
            // count keep whatever CreateDefault left in them.
            var ii = 0;
            foreach (QPair item in entity.QPairs)
                report.m_qpair[ii++] = QPairConverter.ToQPairT(item);
            report.m_igf.Value = entity.InterlockGeneralFilter;
            image.Data = CommonCodebase.ToBytes(report);
            converter.AddPendingItem(image);
        }
        /// <summary>
        /// Reads the name as is, with no truncation call. The calibration is stored as a number and
        /// resolved to a global Calibration entity by casting it to uint.
        /// </summary>
        private SyncResult BuildGeneralVariable(ControllerWriteBase image, List<DBObject> associatedObjects) {
            var report = CommonCodebase.FromBytes<GVARP_T>(image.Data, 0);
            var result = FindOrCreate<GeneralVariable>(image);
            result.Name = report.Name;
            result.TestValue = report.m_test_value;
            result.Calibration = converter.CreateGlobalEntity<Calibration>((uint)report.m_calibration);
            associatedObjects.Add(result);
            return SyncResult.Success;
        }
        private void WriteGeneralVariable() {
            var entity = (GeneralVariable)converter.CurrentEntity;
            var image = CreateDefaultJob();
            var report = CreateDefault<GVARP_T>(entity);
            report.Name = GetTruncatedName(entity, 32);
            report.m_test_value = entity.TestValue;
            // Reverse of the read path: the global entity number of the calibration is cast back
            // into the record's CALIBRATION_T field.
            report.m_calibration = (CALIBRATION_T)converter.GetGlobalEntityNumber(entity.Calibration);
            image.Data = CommonCodebase.ToBytes(report);
            converter.AddPendingItem(image);
        }
        /// <summary>
        /// Each address field is reduced to its controller-sized value and put into big-endian
        /// order by BigEnd before IpAddressFormatter turns it into text.
        /// </summary>
        private SyncResult BuildNetworkInterface(ControllerWriteBase image, List<DBObject> associatedObjects) {
            var report = CommonCodebase.FromBytes<NICP_T>(image.Data, 0);
            var result = FindOrCreate<NetworkInterface>(image);
            result.LocalIpAddress = IpAddressFormatter.Format(report.m_local_ip_address.ControllerSizedValue().BigEnd());
            result.GatewayAddress = IpAddressFormatter.Format(report.m_gateway_address.ControllerSizedValue().BigEnd());
            result.SubnetMask = IpAddressFormatter.Format(report.m_subnet_mask.ControllerSizedValue().BigEnd());
            result.PrimaryDNS = IpAddressFormatter.Format(report.m_dns1.ControllerSizedValue().BigEnd());
            result.BackupDNS = IpAddressFormatter.Format(report.m_dns2.ControllerSizedValue().BigEnd());
            // The flag bits are copied unchanged into NicOptions, with no per-bit conversion.
            result.NicOptions = report.m_flags.Value;
            associatedObjects.Add(result);
            return SyncResult.Success;
        }
    }
}
