/*
 * Interprets a historic review record that carries either a user access event or a door state
 * event. The review type in the generic header decides which overlay of the record data is read.
 * The constructor stores the matching overlay, and Reset stamps the result with the record's time
 * and review kind. Execute fills the entity ids, and Transitions maps the event to a transition.
 * ARM_DISARM_REVIEW yields a transition without any overlay being read.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;
using PacketCodec = IXLAVO.Integriti.WELLEVIO.PacketCodec;

namespace Holders
{
    public sealed class DoorAccessReview : ReviewProcessor
    {
        #region Constructor / private members
        private ReviewContext m_context;
        private HISTORIC_GENERIC_REV_T m_data;
        private HISTORIC_ACCESS_REV_T m_accessData;
        private HISTORIC_DOOR_REV_T m_doorData;

        public DoorAccessReview(ReviewContext context)
        {
            m_context = context;
            m_data = context.Record.m_rdata.m_historic_generic_review;

            // Only AWAY_HIST_REVIEW and DOOR_HIST_REVIEW load an overlay; every other review type
            // leaves both overlays at their default values.
            switch (HistoricType)
            {
                case FR_HTYPE_T.AWAY_HIST_REVIEW:
                    m_accessData = context.Record.m_rdata.m_historic_access_review;
                    return;
                case FR_HTYPE_T.DOOR_HIST_REVIEW:
                    m_doorData = context.Record.m_rdata.m_historic_door_review;
                    return;
            }
        }

        private FR_HTYPE_T HistoricType { get { return m_data.m_review_type; } }

        #endregion
        #region Base members

        public override void Reset()
        {
            TSTAMP_T timestamp = new TSTAMP_T();
            // The event time comes from the first five bytes of the generic header, but the
            // timezone is taken from the outer record's own timestamp.
            timestamp.SetArrayValue(m_data.GetBytes(0, 5));
            timestamp.m_timezone = m_context.Record.m_tstamp.m_timezone;
            Result.SetTimeGenerated(PacketCodec.ReadTimestamp(timestamp));

            switch (HistoricType)
            {
                case FR_HTYPE_T.AWAY_HIST_REVIEW:
                    Result.Type = ReviewBase.ReviewTypes.UserAccess;
                    ((ReviewBase)Result).m_containsUserStateChange = true;
                    break;
                case FR_HTYPE_T.DOOR_HIST_REVIEW:
                    Result.Type = ReviewBase.ReviewTypes.DoorEvent;
                    break;
            }
        }

        public override void Execute()
        {
            switch (HistoricType)
            {
                case FR_HTYPE_T.AWAY_HIST_REVIEW:
                    Result.Entity_1_ID = NaturalKey.Create((ushort)Controller.ID, EntityType.Door, m_accessData.m_access_item);
                    // The user number is spread over three bytes. For example, lsb 0x34, isb 0x12
                    // and msb 0x01 give 0x34 + 0x1200 + 0x10000 = 0x011234, which is 70196.
                    Result.Entity_2_ID = EntityAddressing.BuildIdFromType(typeof(User), m_accessData.m_user_lsb + (m_accessData.m_user_isb << 8) + (m_accessData.m_user_msb << 16), Controller);
                    READER_T reader = new READER_T();
                    // The module and input device numbers in the record are one lower than the
                    // READER_T values, so 1 is added to each; module 0 becomes reader module 1.
                    reader.m_mod_num = (MOD_RECORD_T)(m_accessData.m_module_num + 1);
                    reader.m_mod_type = MOD_TYPES_T.MOD_FR;
                    reader.m_rdr_head = (RDRHEAD_RECORD_T)(m_accessData.m_input_device + 1);
                    ENTITY_T entity = new ENTITY_T();
                    entity.Set(reader);
                    Result.Entity_3_ID = ReviewProcessor.ResolveEntityIdFromEntity(ref entity, Controller);
                    // Area and location are only filled when the door is found in ObjectCache. A
                    // missing door, area or location leaves Entity_4_ID or Entity_5_ID unset.
                    if (NaturalKey.GetEntityType(Result.Entity_1_ID) == EntityType.Door)
                    {
                        Door door = ObjectCache.GetDoor(Result.Entity_1_ID);
                        if (door != null)
                        {
                            // An exit puts the user in the door's outside area, and any other
                            // passage puts them in the inside area; the location follows the same
                            // rule.
                            Area area = m_accessData.m_flags.IsExit() ? door.Configuration.OutsideArea : door.Configuration.InsideArea;
                            if (area != null)
                                Result.Entity_4_ID = area.ID;
                            Location location = m_accessData.m_flags.IsExit() ? door.Configuration.OutsideLocation : door.Configuration.InsideLocation;
                            if (location != null)
                                Result.Entity_5_ID = location.ID;
                        }
                    }
                    break;
                case FR_HTYPE_T.DOOR_HIST_REVIEW:
                    Result.Entity_1_ID = NaturalKey.Create((ushort)Controller.ID, EntityType.Door, m_doorData.m_door);
                    break;
            }
        }

        public override ReviewBase.Transitions Transitions
        {
            get
            {
                switch (HistoricType)
                {
                    case FR_HTYPE_T.ARM_DISARM_REVIEW:
                        return ReviewBase.Transitions.ARM_DISARM_DOOR;
                    case FR_HTYPE_T.DOOR_HIST_REVIEW:
                        // Door events map the raw door state through EnumMapper. Access events
                        // reuse the card access mapping, using the access result, the exit flag
                        // and the access type.
                        return EnumMapper.DoorStateToTransition((DOOR_STATE_T)m_doorData.m_door_state);
                    case FR_HTYPE_T.AWAY_HIST_REVIEW:
                        return CardAccessReview.GetTransition(m_accessData.m_access_result, m_accessData.m_flags.IsExit(), m_accessData.m_access_type);
                }
                return ReviewBase.Transitions.UNKNOWN;
            }
        }

        #endregion
    }
}
