/*
 * Moves comms task programming between the controller's binary CTASKP_T layout and database
 * CommsTask entities, in both directions. SyncCommsTask decodes a request's bytes and finds or
 * creates the entity. It rebuilds the entity's Programming object when the decoded type differs,
 * hands the matching section to a per-type writer and appends the entity to the caller's list.
 * PushCommsTaskToController works the other way: it starts from the converter's current entity,
 * fills a default structure and queues the encoded bytes as a pending write. Both directions share
 * one EntityWriteSession for enum mapping and for turning entities into byte ids and back.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Shared by every conversion in this writer. It maps enums between database and controller
        /// types, resolves controller entities from byte ids, exposes the current entity and
        /// collects pending write requests.
        /// </summary>
        private EntityWriteSession converter;
        private IXLAVO.ORM.ISession session;
        private ObjectListHolder configStore;
        private bool isEnabled;
        private QualificationCache buffer;

        public ControllerConfigWriter(ISession session, QualificationCache buffer)
        {
            this.session = session;
            // Loads the named lazy field through this session once, while the writer is built,
            // before any sync or push runs on it.
            LazyFieldLoader.For(this.session).Load(this.session, "CTP_CTASKP_T.m_pgfd");
            this.buffer = buffer;
            // A new converter is made for each writer, so its current entity and its pending items
            // are not shared with other writer instances.
            this.converter = new EntityWriteSession();
        }
        /// <summary>
        /// Decodes request.Data and merges it into the CommsTask found or created for the request,
        /// then adds that entity to items. It always returns Success. A failure to create the
        /// programming object is logged here and does not reach the caller.
        /// </summary>
        private ControllerConfigWriter.SyncResult SyncCommsTask(ControllerWriteBase request, List<DBObject> items)
        {
            // The whole task structure is read from the start of request.Data, at offset 0. Each
            // type handler below reads its own section of this structure.
            CTASKP_T taskProgram = CommonCodebase.FromBytes<CTASKP_T>(request.Data, 0);
            CommsTask commsTask = this.FindOrCreate<CommsTask>(request);
            CommsTask.CommsTaskType taskType = this.converter.GetEnumValue<CommsTask.CommsTaskType>(taskProgram.m_prog.m_generic.m_ctcommon.m_type);
            // The programming object is replaced only when it is missing or its type differs from
            // the decoded one. When the types match, the existing object is kept and the handler
            // updates it in place. Example: a stored Monitor task that arrives as Bms gets a new
            // Bms programming object.
            if (commsTask.Programming == null || commsTask.Programming.Type != taskType)
            {
                try
                {
                    commsTask.Programming = CommsTask.CreateProgramming(taskType);
                }
                catch (Exception exception)
                {
                    // The exception is logged with the decoded type and then swallowed. Setting
                    // Programming to null makes the mode and backup steps below skip this task,
                    // and its handler is passed null.
                    IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, exception, "Failed to create comms channel interface type {0}", new object[] { taskType });
                    commsTask.Programming = null;
                }
            }
            // Mode and backup task are applied only when a programming object exists. This mirrors
            // the push side, which sends these fields only in that case.
            if (commsTask.Programming != null)
            {
                // Only C_CT_CLIENT maps to Client; every other controller mode value becomes
                // Server.
                commsTask.Mode = taskProgram.m_prog.m_generic.m_ctcommon.m_mode == CT_MODE_T.C_CT_CLIENT ? IXLAVO.Integriti.DbObjects.CommsTask.CommsTaskMode.Client : IXLAVO.Integriti.DbObjects.CommsTask.CommsTaskMode.Server;
                // The backup task's byte id is resolved to a CommsTask entity on the same
                // controller as the request.
                commsTask.BackupTask = this.converter.CreateControllerEntity<CommsTask>(request.Controller, taskProgram.m_prog.m_generic.m_ctcommon.m_backup_ct);
            }
            // The switch uses commsTask.CommsType, not the freshly decoded taskType. Each handler gets
            // Programming through an "as" cast, so it can receive null when creation failed or the
            // types differ, and it must tolerate that.
            switch (commsTask.CommsType)
            {
                case CommsTask.CommsTaskType.Monitor:
                    this.WriteMonitorProgramming(ref taskProgram.m_prog.m_mon_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.MonitorCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.Bms:
                    this.WriteBmsProgramming(ref taskProgram.m_prog.m_bms_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.BmsCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.En32pin:
                    this.WriteEn32PinProgramming(ref taskProgram.m_prog.m_pin32_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.En32PinCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.Skytunnel:
                    this.WriteSkyTunnelProgramming(ref taskProgram.m_prog.m_skytunnel_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.SkyTunnelCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.Integriti:
                    this.WriteInsightProgramming(ref taskProgram.m_prog.m_insight_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.IntegritiCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.Dialler:
                    this.WriteDiallerSettings(ref taskProgram.m_prog.m_digi_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.DiallerCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.GSM:
                    this.WriteGsmSettings(ref taskProgram.m_prog.m_gsm_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.GsmCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.Automation:
                    this.WriteAutomationProgram(ref taskProgram.m_prog.m_auto_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.AutomationCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.EMS:
                    this.SaveEmsProgramming(ref taskProgram.m_prog.m_ems_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.EMSCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.Securitel:
                    this.WriteSectelProgram(ref taskProgram.m_prog.m_sectel_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.SecuritelCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.Intercom:
                    this.ApplyIntercomSettings(ref taskProgram.m_prog.m_icom_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.IntercomCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.PeerToPeer:
                    this.WritePeerProgramming(ref taskProgram.m_prog.m_peer_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.PeerToPeerCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.Intrepid:
                    this.SaveIntrepidProgram(ref taskProgram.m_prog.m_intrepid_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.IntrepidCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.SerialInterface:
                    this.SaveSerialInterfaceProgram(ref taskProgram.m_prog.m_arc_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.NemTek:
                    this.WriteNemTekProgram(ref taskProgram.m_prog.m_nemtek_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.NemTekCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.ModBus:
                    this.WriteModBusProgram(ref taskProgram.m_prog.m_modbus_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.ModBusCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.FirePanel:
                    this.WriteFirePanelProgram(ref taskProgram.m_prog.m_firepanel_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.FirePanelCTProgramming, request);
                    break;
                case CommsTask.CommsTaskType.AlarmReporting:
                    this.WriteAlarmReporting(ref taskProgram.m_prog.m_alarm_prog, commsTask.Programming as IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming, request);
                    break;
            }
            // The entity is added even when Programming is null, so the caller still gets the task
            // with its decoded type.
            items.Add(commsTask);
            return ControllerConfigWriter.SyncResult.Success;
        }
        /// <summary>
        /// Encodes the converter's current entity into a CTASKP_T and queues it as a write request.
        /// The explicit cast throws InvalidCastException if the current entity is not a CommsTask.
        /// </summary>
        private void PushCommsTaskToController()
        {
            CommsTask commsTask = (CommsTask)this.converter.CurrentEntity;
            ControllerWriteRequest writeRequest = this.CreateDefaultJob();
            // The structure starts from the defaults CreateDefault builds for this entity. Only
            // the fields set below are overwritten.
            CTASKP_T taskProgram = this.CreateDefault<CTASKP_T>(commsTask);
            // The type is written unconditionally, so a task without a programming object still
            // goes out with its type and otherwise default content.
            taskProgram.m_prog.m_generic.m_ctcommon.m_type = this.converter.GetEnumValue<CTYPE_T>(commsTask.CommsType);
            if (commsTask.Programming != null)
            {
                // Inverse of the backup lookup in SyncCommsTask: the backup entity becomes its
                // byte id.
                taskProgram.m_prog.m_generic.m_ctcommon.m_backup_ct = this.converter.ToByteId(commsTask.BackupTask);
                // Inverse of the decode: Client becomes C_CT_CLIENT and any other mode becomes
                // C_CT_SERVER.
                taskProgram.m_prog.m_generic.m_ctcommon.m_mode = commsTask.Mode == CommsTask.CommsTaskMode.Client ? CT_MODE_T.C_CT_CLIENT : CT_MODE_T.C_CT_SERVER;
                // Each reader returns a fresh section that replaces the matching field. It also
                // gets the whole structure by reference so it can set shared parts. The Dialler
                // and Securitel readers also receive the request's controller.
                switch (commsTask.CommsType)
                {
                    case CommsTask.CommsTaskType.Monitor:
                        taskProgram.m_prog.m_mon_prog = this.ReadMonitorProgramming(commsTask.Programming as IXLAVO.Integriti.DbObjects.MonitorCTProgramming, ref taskProgram);
                        break;
                    case CommsTask.CommsTaskType.Bms:
                        taskProgram.m_prog.m_bms_prog = this.ReadBmsProgramming(commsTask.Programming as IXLAVO.Integriti.DbObjects.BmsCTProgramming, ref taskProgram);
                        break;
                    case CommsTask.CommsTaskType.En32pin:
                        taskProgram.m_prog.m_pin32_prog = this.ReadEn32PinProgramming(commsTask.Programming as IXLAVO.Integriti.DbObjects.En32PinCTProgramming, ref taskProgram);
                        break;
                    case CommsTask.CommsTaskType.Skytunnel:
                        taskProgram.m_prog.m_skytunnel_prog = this.ReadSkyTunnelProgramming(commsTask.Programming as IXLAVO.Integriti.DbObjects.SkyTunnelCTProgramming, ref taskProgram);
                        break;
                    case CommsTask.CommsTaskType.Integriti:
                        taskProgram.m_prog.m_insight_prog = this.ReadInsightProgramming(commsTask.Programming as IXLAVO.Integriti.DbObjects.IntegritiCTProgramming, ref taskProgram);
                        break;
                    case CommsTask.CommsTaskType.Dialler:
                        taskProgram.m_prog.m_digi_prog = this.ReadDiallerSettings(commsTask.Programming as IXLAVO.Integriti.DbObjects.DiallerCTProgramming, ref taskProgram, writeRequest.Controller);
                        break;
                    case CommsTask.CommsTaskType.GSM:
                        taskProgram.m_prog.m_gsm_prog = this.BuildGsmProgram(commsTask.Programming as IXLAVO.Integriti.DbObjects.GsmCTProgramming, ref taskProgram);
                        break;
                    case CommsTask.CommsTaskType.Automation:
                        taskProgram.m_prog.m_auto_prog = this.ReadAutomationProgram(commsTask.Programming as IXLAVO.Integriti.DbObjects.AutomationCTProgramming, ref taskProgram);
                        break;
                    case CommsTask.CommsTaskType.EMS:
                        taskProgram.m_prog.m_ems_prog = this.LoadEmsProgramming(commsTask.Programming as IXLAVO.Integriti.DbObjects.EMSCTProgramming, ref taskProgram);
                        break;
                    case CommsTask.CommsTaskType.Securitel:
                        taskProgram.m_prog.m_sectel_prog = this.BuildSectelProgram(commsTask.Programming as IXLAVO.Integriti.DbObjects.SecuritelCTProgramming, ref taskProgram, writeRequest.Controller);
                        break;
                    case CommsTask.CommsTaskType.Intercom:
                        taskProgram.m_prog.m_icom_prog = this.BuildIntercomProgram(commsTask.Programming as IXLAVO.Integriti.DbObjects.IntercomCTProgramming, ref taskProgram);
                        break;
                    case CommsTask.CommsTaskType.PeerToPeer:
                        taskProgram.m_prog.m_peer_prog = this.LoadPeerToPeerProgram(commsTask.Programming as IXLAVO.Integriti.DbObjects.PeerToPeerCTProgramming, ref taskProgram);
                        break;
                    case CommsTask.CommsTaskType.Intrepid:
                        taskProgram.m_prog.m_intrepid_prog = this.LoadIntrepidProgram(commsTask.Programming as IXLAVO.Integriti.DbObjects.IntrepidCTProgramming, ref taskProgram);
                        break;
                    case CommsTask.CommsTaskType.SerialInterface:
                        taskProgram.m_prog.m_arc_prog = this.BuildArcpProgram(commsTask.Programming as IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming, ref taskProgram);
                        break;
                    case CommsTask.CommsTaskType.NemTek:
                        taskProgram.m_prog.m_nemtek_prog = this.ReadNemTekProgram(commsTask.Programming as IXLAVO.Integriti.DbObjects.NemTekCTProgramming, ref taskProgram);
                        break;
                    case CommsTask.CommsTaskType.ModBus:
                        taskProgram.m_prog.m_modbus_prog = this.ReadModBusProgram(commsTask.Programming as IXLAVO.Integriti.DbObjects.ModBusCTProgramming, ref taskProgram);
                        break;
                    case CommsTask.CommsTaskType.FirePanel:
                        taskProgram.m_prog.m_firepanel_prog = this.ReadFirePanelProgram(commsTask.Programming as IXLAVO.Integriti.DbObjects.FirePanelCTProgramming, ref taskProgram);
                        break;
                    case CommsTask.CommsTaskType.AlarmReporting:
                        taskProgram.m_prog.m_alarm_prog = this.ConvertAlarmReporting(commsTask.Programming as IXLAVO.Integriti.DbObjects.AlarmReportingCTProgramming, ref taskProgram);
                        break;
                }
            }
            // Encoding happens after the switch so the section written by the reader is included.
            // The request is queued on the converter, not sent from here.
            writeRequest.Data = CommonCodebase.ToBytes<CTASKP_T>(taskProgram);
            this.converter.AddPendingItem(writeRequest);
        }
        /// <summary>
        /// Copies one path slot of the Integriti section into a Path object. The path type comes
        /// from m_priority[index] and the Call and Answer flags from m_pflg[index]. index must be
        /// valid for both arrays.
        /// </summary>
        private void ExportPathSettings(CT_INSIGHTP_T insight, IXLAVO.Integriti.DbObjects.IntegritiCTProgramming.Path path, int index)
        {
            path.PathType = this.converter.GetEnumValue<IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes>(insight.m_priority[index]);
            path.Call = insight.m_pflg[index].Call;
            path.Answer = insight.m_pflg[index].Answer;
        }
        /// <summary>
        /// Inverse of ExportPathSettings. It writes the path's flags and type into slot index of
        /// the section, which is passed by reference so the caller's structure is changed.
        /// </summary>
        private void ImportPathSettings(ref CT_INSIGHTP_T insight, IXLAVO.Integriti.DbObjects.IntegritiCTProgramming.Path path, int index)
        {
            // The element is read into a local, changed and then stored back. The store is what
            // makes the change stick when the element is a value type, and it costs nothing
            // otherwise.
            PFLG_PATH_FLAGS_T flags = insight.m_pflg[index];
            flags.Call = path.Call;
            flags.Answer = path.Answer;
            insight.m_pflg[index] = flags;
            // The path type is mapped through the converter's enum conversion, the reverse of the
            // mapping used by ExportPathSettings.
            insight.m_priority[index] = this.converter.GetEnumValue<WELLEVIO_PATH_TYPES_T>(path.PathType);
        }
        /// <summary>
        /// Copies a controller modem section onto an IModem. It updates existing when one is given
        /// and otherwise creates a new one, so repeated syncs keep the same object.
        /// </summary>
        private IModem ApplyModemSettings(IMODEMP_T modemProgram, ControllerWriteBase request, string label, IModem existing)
        {
            IModem modem = existing ?? new IModem();
            modem.MaxOnlineTime = modemProgram.m_max_online_time;
            modem.MaxDialAttempts = modemProgram.m_max_attempts;
            // Dial option flags map one to one: BlindDial to DumbDial, PulseDial to Decadic and
            // SpeakerEnabled to LongPace.
            modem.DumbDial = modemProgram.m_dial_options.BlindDial;
            modem.Decadic = modemProgram.m_dial_options.PulseDial;
            modem.LongPace = modemProgram.m_dial_options.SpeakerEnabled;
            // Only the first two entries of m_tel_num are read. The current phone number value is
            // passed in so the pair builder can work from what is already stored.
            modem.PhoneNumber1 = QPairConverter.BuildQPair<TelephoneQPair>(request.Controller, modemProgram.m_tel_num[0], this.converter, modem.PhoneNumber1);
            modem.PhoneNumber2 = QPairConverter.BuildQPair<TelephoneQPair>(request.Controller, modemProgram.m_tel_num[1], this.converter, modem.PhoneNumber2);
            return modem;
        }
    }
}
