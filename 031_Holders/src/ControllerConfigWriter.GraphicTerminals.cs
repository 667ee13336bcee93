/*
 * Converts a graphic terminal between its controller byte image (GT_MODP_T) and the
 * GraphicTerminal entity, in both directions. ReadTerminal decodes the bytes obtained from the
 * request, copies every program field onto the terminal through paired accessors, and passes the
 * terminal on together with the caller's item list. WriteTerminal does the reverse: it starts from
 * a default program for the terminal, fills each field from the terminal's properties, serialises
 * the struct and queues it on a new job. Most field groups in one method have a matching group in
 * the other, so a field added to one side usually needs its counterpart in the other.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects.Builtin;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Fills a GraphicTerminal from the program bytes of one controller request. The method
        /// always returns SyncResult.Success, so an exception thrown by any step propagates to the
        /// caller instead of producing a failure result.
        /// </summary>
        private SyncResult ReadTerminal(ControllerWriteBase request, List<DBObject> items)
        {
            // Owner and Remote are set before any conversion, because later steps read
            // context.Remote and use context.GetEntity to resolve idle entities.
            ConversionContext context = new ConversionContext();
            context.Owner = this;
            context.Remote = request;
            // The whole GT_MODP_T is decoded from offset 0 of the returned bytes, and every later
            // step reads from this local copy.
            GT_MODP_T program = IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.FromBytes<GT_MODP_T>(Sentinel0362.Invoke(context.Remote), 0);
            GraphicTerminal terminal = FindOrCreate<GraphicTerminal>(context.Remote);
            ApplyLanModuleSettings(program.m_np, terminal);
            // The q-pairs are passed through QPairConverter.UpdateQPairs together with the
            // terminal's current list and program.m_qpair, rather than being rebuilt from nothing.
            InstanceHolder015.Invoke(terminal, QPairConverter.UpdateQPairs<TerminalQPair>(SingletonHolder392.Invoke(terminal), program.m_qpair, InstanceHolder0772.Invoke(context.Remote), converter));
            // Select is lazy, so context.GetEntity runs only when the merge below enumerates the
            // sequence.
            IEnumerable<Entity> idleEntities = program.m_idle_entity.Select<ENTITY_T, Entity>(context.GetEntity);
            // Only entities accepted by IsEntityPresent take part in the merge. The list they join
            // is the same one WriteTerminal later copies into m_idle_entity.
            InstanceHolder0777.Invoke(terminal, MergeEntities<Entity>(ProtectedSingleton084.Invoke(terminal), idleEntities.Where(DelegateCache.Instance.IsEntityPresent)));
            // The reader is built with no extended reader program and with the DEVICE_PKPAD device
            // type.
            StaticSelfHolder039.Invoke(terminal, BuildReader(InstanceHolder0772.Invoke(context.Remote), program.m_rdr, default(EXT_READER_PROG_T?), READER_DEVICES_T.DEVICE_PKPAD, session, SingletonHolder442.Invoke(terminal)));
            ProtectedSingleton019.Invoke(terminal, converter.CreateEntity<Door>(InstanceHolder0772.Invoke(context.Remote), SingletonHolder0510.Apply(program.m_door_prog.m_door)));
            InstanceHolder04810.Invoke(SingletonHolder0103.Invoke(terminal), Sentinel1193.Apply(ref program.m_door_prog.m_dpg));
            InstanceHolder04810.Invoke(SingletonHolder0103.Invoke(terminal), InstanceHolder0475.Apply(ref program.m_door_prog.m_dpg));
            SingletonHolder703.Invoke(terminal, Sentinel53.Apply(ref program.m_door_prog.m_dpg));
            ValueHolder128.Invoke(terminal, Singleton056.Apply(ref program.m_lgf));
            ProtectedSingleton145.Invoke(terminal, CedarMeadow.Apply(ref program.m_lgf));
            SelfHolder061.Invoke(terminal, SharedSingletonHolder41.Apply(ref program.m_lgf));
            SelfHolder006.Invoke(terminal, Sentinel1134.Apply(ref program.m_lgf));
            InstanceHolder0924.Invoke(terminal, ValueHolder084.Apply(ref program.m_lgf));
            Holder129.Invoke(terminal, InstanceHolder137.Apply(ref program.m_lgf));
            ValueHolder118.Invoke(terminal, CedarNexus.Apply(ref program.m_lgf));
            InstanceHolder85.Invoke(terminal, Sentinel75.Apply(ref program.m_lgf));
            InstanceHolder1433.Invoke(terminal, ValueHolder126.Apply(ref program.m_lgf));
            StaticHolder0712.Invoke(terminal, LocalFlagReader.Apply(ref program.m_llf));
            InstanceHolder0334.Invoke(terminal, SelfHolder0492.Apply(ref program.m_llf));
            ValueHolder062.Invoke(terminal, StaticSelfHolder009.Apply(ref program.m_llf));
            StaticSelfHolder072.Invoke(terminal, SingletonHolder0112.Apply(ref program.m_llf));
            Marker033.Invoke(terminal, InstanceHolder10111.Apply(ref program.m_llf));
            // The same converter reads all three time fields, and WriteTerminal writes them back
            // with GarnetBeacon. The obsolete attempt-time field is still carried in both
            // directions.
            SingletonHolder89.Invoke(terminal, SingletonHolder019.Apply(ref program.m_dcode_time));
            LockoutTimeAccessor.Invoke(terminal, SingletonHolder019.Apply(ref program.m_lockout_time));
            InstanceHolder1.Invoke(terminal, SingletonHolder019.Apply(ref program.m_attempt_time_OBSOLETE_V_4_0_1));
            DuneIsland.Invoke(terminal, program.m_lockout_attempts);
            SelfHolder0082.Invoke(terminal, converter.CreateGlobalEntity<EndOfLine>(EndOfLineNumberReader.Apply(program.m_bank_eol)));
            // This is the counterpart of PackMessageCategory in WriteTerminal. Both use the same
            // terminal collection, so a category round-trips through m_msg_category.
            StateBitMapping.UnpackMessageCategory(InstanceHolder0356.Invoke(terminal), program.m_msg_category);
            // The four values read from m_bcast_display here come back in WriteTerminal as the
            // four flags set on GT_STATUS_FLAGS_T.
            Sentinel1002.Invoke(terminal, SelfHolder077.Apply(ref program.m_bcast_display));
            BroadcastDisplayAccessor.Invoke(terminal, StaticSelfHolder081.Apply(ref program.m_bcast_display));
            InstanceHolder50.Invoke(terminal, ValueHolder119.Apply(ref program.m_bcast_display));
            Marker126.Invoke(terminal, InstanceHolder024.Apply(ref program.m_bcast_display));
            InstanceHolder0197.Invoke(terminal, converter.CreateEntity<Area>(InstanceHolder0772.Invoke(context.Remote), AlderAnchor.Apply(program.m_aarea)));
            // Each controller enum is mapped by converter.GetEnumValue. WriteTerminal maps the
            // same four properties back to the controller enum types.
            Sentinel0323.Invoke(terminal, converter.GetEnumValue<GraphicTerminal.GraphicTerminalLEDMode>(program.m_led_mode));
            StaticHolder1082.Invoke(terminal, converter.GetEnumValue<GraphicTerminal.GraphicTerminalIdleDisplay>(program.m_idle_mode));
            StaticHolder0372.Invoke(terminal, converter.GetEnumValue<GraphicTerminal.GraphicTerminalIdleDisplay>(program.m_idle_area_off));
            DuneSummit.Invoke(terminal, converter.GetEnumValue<GraphicTerminal.GraphicTerminalAreaArming>(program.m_arealist_filter));
            Sentinel057.Invoke(terminal, converter.CreateEntity<AirConditioner>(InstanceHolder0772.Invoke(context.Remote), InstanceHolder43.Apply(program.m_aaircon)));
            InstanceHolder0134.Invoke(terminal, program.m_aaircon_zone);
            // Runs only after every field of the terminal has been set.
            SingletonHolder993.Invoke(items, terminal);
            return SyncResult.Success;
        }
        /// <summary>
        /// Builds the controller byte image for the terminal held by the converter and queues it as
        /// a pending write. Nothing is sent directly.
        /// </summary>
        private void WriteTerminal()
        {
            // The cast throws if the converter does not currently hold a GraphicTerminal.
            var terminal = (GraphicTerminal)EntityReader.Invoke(converter);
            ControllerWriteRequest job = CreateDefaultJob();
            // Starting from CreateDefault means any program field not assigned below keeps its
            // default value.
            var program = this.CreateDefault<GT_MODP_T>((ControllerEntity)terminal);
            program.m_np = BuildModuleProgram(terminal);
            // The array is cleared first, so slots beyond the terminal's q-pair count stay at
            // default instead of holding old data.
            program.m_qpair = default(QPAIR_T_modprog__COMPLEXARRAY_2);
            for (int index = 0; index < DataMarker.Invoke(SingletonHolder392.Invoke(terminal)); index++)
            {
                var qpair = StaticHolder058.Invoke(SingletonHolder392.Invoke(terminal), index);
                // Capacity guard. For example, with 5 q-pairs and room for 4, indexes 0 to 3 are
                // written, index 4 raises one InvalidDataOnWrite alert, and the fifth q-pair is
                // dropped.
                if (index >= SelfHolder1132.Apply(ref program.m_qpair))
                {
                    ReportAlert(ErrorType.InvalidDataOnWrite, ExceptionMessageFactory.Apply(ResourceStrings.GetString(10520), DataMarker.Invoke(SingletonHolder392.Invoke(terminal)), SelfHolder1132.Apply(ref program.m_qpair)));
                    break;
                }
                var qpairData = QPairConverter.ToQPairT(qpair);
                SingletonHolder124.Apply(ref program.m_qpair, index, qpairData);
            }
            // The array is cleared for the same reason as the q-pair array: unused idle slots must
            // read as default.
            program.m_idle_entity = default(ENTITY_T_modprog__COMPLEXARRAY_10);
            for (int index = 0; index < SingletonHolder913.Invoke(ProtectedSingleton084.Invoke(terminal)); index++)
            {
                var entity = InstanceHolder0563.Invoke(ProtectedSingleton084.Invoke(terminal), index);
                // This check uses '>=' like the q-pair loop, so both capacity checks stop at the
                // same slot.
                if (index >= SingletonHolder863.Apply(ref program.m_idle_entity))
                {
                    ReportAlert(ErrorType.InvalidDataOnWrite, ExceptionMessageFactory.Apply(ResourceStrings.GetString(10682), SingletonHolder913.Invoke(ProtectedSingleton084.Invoke(terminal)), SingletonHolder863.Apply(ref program.m_idle_entity)));
                    break;
                }
                // Only the entity type returned by converter.GetEntityType is stored in each slot.
                InstanceHolder25.Apply(ref program.m_idle_entity, index, converter.GetEntityType(entity));
            }
            BuildReaderProgram(SingletonHolder442.Invoke(terminal), out RDR_T reader, out EXT_READER_PROG_T extReader);
            program.m_rdr = reader;
            program.m_door_prog = BuildDoorProgram(SingletonHolder0103.Invoke(terminal), SingletonHolder5.Invoke(terminal));
            // This is applied after BuildDoorProgram returns, so it overwrites that part of m_dpg
            // in the built door program.
            SharedSingletonHolder33.Apply(ref program.m_door_prog.m_dpg, ProtectedSingleton119.Invoke(terminal));
            StaticHolder1132.Apply(ref program.m_lgf, GraphicFlagAccessor.Invoke(terminal));
            StaticSelfHolder013.Apply(ref program.m_lgf, SingletonHolder0732.Invoke(terminal));
            SingletonHolder0723.Apply(ref program.m_lgf, Sentinel0433.Invoke(terminal));
            GraphicFlagWriter.Apply(ref program.m_lgf, InstanceHolder0289.Invoke(terminal));
            SingletonHolder0122.Apply(ref program.m_lgf, InstanceHolder1145.Invoke(terminal));
            InstanceHolder0333.Apply(ref program.m_lgf, Sentinel1363.Invoke(terminal));
            InstanceHolder0178.Apply(ref program.m_lgf, InstanceHolder0638.Invoke(terminal));
            StaticHolder0552.Apply(ref program.m_lgf, InstanceHolder0075.Invoke(terminal));
            InstanceHolder0269.Apply(ref program.m_lgf, Sentinel0522.Invoke(terminal));
            SharedSingletonHolder115.Apply(ref program.m_llf, SingletonHolder873.Invoke(terminal));
            Marker037.Apply(ref program.m_llf, LocalFlagAccessor2.Invoke(terminal));
            SharedSingletonHolder84.Apply(ref program.m_llf, LocalFlagAccessor3.Invoke(terminal));
            StaticSelfHolder090.Apply(ref program.m_llf, LocalFlagAccessor4.Invoke(terminal));
            InstanceHolder00910.Apply(ref program.m_llf, InstanceHolder1416.Invoke(terminal));
            GarnetBeacon.Apply(ref program.m_dcode_time, MapleToken.Invoke(terminal));
            GarnetBeacon.Apply(ref program.m_lockout_time, InstanceHolder35.Invoke(terminal));
            GarnetBeacon.Apply(ref program.m_attempt_time_OBSOLETE_V_4_0_1, StaticHolder1353.Invoke(terminal));
            program.m_lockout_attempts = ProtectedSingleton048.Invoke(terminal);
            // The global entity number is cast to byte, which keeps only the low 8 bits. For
            // example, 256 would be stored as 0.
            program.m_bank_eol = Sentinel1453.Apply((byte)converter.GetGlobalEntityNumber(SelfHolder1252.Invoke(terminal)));
            StateBitMapping.PackMessageCategory(ref program.m_msg_category, InstanceHolder0356.Invoke(terminal));
            // The flags are built in a local struct and then assigned as a whole to
            // m_bcast_display. ReadTerminal reads these four fields back.
            GT_STATUS_FLAGS_T flags = new GT_STATUS_FLAGS_T();
            InstanceHolder0122.Apply(ref flags, SingletonHolder98.Invoke(terminal));
            InstanceHolder0655.Apply(ref flags, StaticHolder0313.Invoke(terminal));
            Sentinel038.Apply(ref flags, StatusFlagAccessor.Invoke(terminal));
            SelfHolder027.Apply(ref flags, InstanceHolder4.Invoke(terminal));
            program.m_bcast_display = flags;
            program.m_led_mode = converter.GetEnumValue<GT_LED_MODE_T>(SingletonHolder0892.Invoke(terminal));
            program.m_idle_mode = converter.GetEnumValue<GT_IDLE_DISPLAY_T>(SingletonHolder078.Invoke(terminal));
            program.m_idle_area_off = converter.GetEnumValue<GT_IDLE_DISPLAY_T>(BirchToken.Invoke(terminal));
            program.m_arealist_filter = converter.GetEnumValue<AREA_ARMING_T>(InstanceHolder14010.Invoke(terminal));
            program.m_aarea = Sentinel050.Apply(converter.ToByteId(SelfHolder1133.Invoke(terminal)));
            program.m_aaircon = SelfHolder39.Apply(converter.ToByteId(Sentinel0292.Invoke(terminal)));
            program.m_aaircon_zone = SelfHolder1083.Invoke(terminal);
            // The program is serialised with ToBytes, the inverse of the FromBytes call in
            // ReadTerminal, and attached to the job before the job is queued.
            InstanceHolder1355.Invoke(job, IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.ToBytes<GT_MODP_T>(program));
            // The job is queued only after its bytes are set, so the pending item carries the
            // complete program.
            converter.AddPendingItem(job);
        }
    }
}
