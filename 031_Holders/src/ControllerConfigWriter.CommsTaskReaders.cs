using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Rebuilds the tunnel reporting block from the database record, the reverse of
        /// WriteSkyTunnelProgramming. It starts from the task's existing block, so the flags and
        /// anything else not mapped here keep their current values.
        /// </summary>
        private CT_SKYTUNNELP_T ReadSkyTunnelProgramming(SkyTunnelCTProgramming db_task, ref CTASKP_T task)
        {
            var rttask = task.m_prog.m_skytunnel_prog;
            rttask.m_tcp1_OBSOLETE_V_3_1_2 = ToTcpOptionsStruct(db_task.PrimaryTcpOptions);
            rttask.m_tcp2_OBSOLETE_V_3_1_2 = ToTcpOptionsStruct(db_task.SecondaryTcpOptions);
            rttask.m_client_code = db_task.ObsoleteClientCode;
            rttask.m_cid_map = converter.GetEnumValue<CID_MAP_T>(db_task.CidMap);
            rttask.m_format = converter.GetEnumValue<DIGI_FORMAT_T>(db_task.Format);
            rttask.m_sky_backup_input = converter.ConvertEntity<INPUT_T, Input>(db_task.BackupInput);
            rttask.m_sky_fail_input = converter.ConvertEntity<INPUT_T, Input>(db_task.FailInput);
            rttask.m_max_reporting_attempt = db_task.MaxReportingAttempts;
            rttask.m_reviewFilter = ConvertReviewFilter(db_task.ReviewFilter);
            return rttask;
        }

        /// <summary>
        /// Rebuilds the Integriti (management software) block from the database record, the reverse
        /// of WriteInsightProgramming: the two modems, server ports, edition, encryption, online
        /// input, serial channel and the four connection paths. It starts from the task's existing
        /// block, so the address texts and other unmapped fields keep their current values.
        /// </summary>
        private CT_INSIGHTP_T ReadInsightProgramming(IntegritiCTProgramming db_task, ref CTASKP_T task)
        {
            var rttask = task.m_prog.m_insight_prog;
            string taskName = this.converter.CurrentEntity.Name;
            rttask.m_imodem_OBSOLITED_V_3_1_2 = BuildModemParameters(db_task.InternalModem, taskName);
            rttask.m_emodem_OBSOLITED_V_3_1_2 = ExtractModemSettings(db_task.ExternalModem, taskName);
            rttask.m_insight_server_port = db_task.Port;
            rttask.m_alternate_server_1_port = db_task.PortAlt1;
            rttask.m_alternate_server_2_port = db_task.PortAlt2;
            rttask.m_alternate_server_3_port = db_task.PortAlt3;
            rttask.m_integriti_model = converter.GetEnumValue<INTEGRITI_MODEL_T>(db_task.Edition);
            rttask.m_crypt_type = (byte)converter.GetEnumValue<WELLEVIO_CRYPT_TYPES_T>(db_task.EncryptionType);
            rttask.m_online_input = converter.ConvertEntity<INPUT_T, Input>(db_task.OnlineInput);
            rttask.m_channel = converter.GetEnumValue<CHANNELS_T>(db_task.Channel);
            ImportPathSettings(ref rttask, db_task.Path1, 0);
            ImportPathSettings(ref rttask, db_task.Path2, 1);
            ImportPathSettings(ref rttask, db_task.Path3, 2);
            ImportPathSettings(ref rttask, db_task.Path4, 3);
            return rttask;
        }

        /// <summary>
        /// The lift (EMS) block carries no field past the common part that SyncCommsTask already
        /// writes, so nothing more is copied.
        /// </summary>
        private void SaveEmsProgramming(ref CT_EMSP_T c_task, EMSCTProgramming db_task, ControllerWriteBase loader)
        {
        }

        /// <summary>
        /// The lift (EMS) block as the task holds it; see SaveEmsProgramming.
        /// </summary>
        private CT_EMSP_T LoadEmsProgramming(EMSCTProgramming db_task, ref CTASKP_T task)
        {
            return task.m_prog.m_ems_prog;
        }
    }
}
