/*
 * Turns a door review record into display text and into a door open or closed state for the
 * emulator. Typed properties read and write the door part of the inherited review data,
 * m_reviewData.m_door_rev. GetText picks a template from the door review type, or from the genre
 * and timer when the type has no fixed template. It then fills the placeholders with the names of
 * the door and the doer and with the formatted time. ProcessStateChange maps the same type to an
 * open flag and hands it to the state generator, but skips some keypad and web types. Both methods
 * read the properties, so the fields must be set before either is called.
 */
using Emulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using static IXLAVO.Integriti.IntegritiPlatformDefinitions.IntegritiStrings;

namespace IntegritiControllerEmulator.review
{
    public class DoorReview : ReviewParent
    {
        /// <summary>
        /// The review type is fixed to RV_DOOR, but unlike the fixed-level review classes beside
        /// it, the caller supplies the level.
        /// </summary>
        public DoorReview(REV_CLASS_FLAGS_T classFlag, RLEVEL_T level) : base(REVIEW_TYPE_T.RV_DOOR, classFlag, level) { }

        /// <summary>
        /// Read-only view of the door part of the review data. The setters below bypass it and
        /// assign into m_reviewData.m_door_rev directly, because for a value type a field assigned
        /// through this getter would change only a returned copy.
        /// </summary>
        protected DOOR_REV_T DoorStruct
        {
            get { return m_reviewData.m_door_rev; }
        }

        public DOER_T Doer
        {
            get { return DoorStruct.m_doer; }
            set { m_reviewData.m_door_rev.m_doer = value; }
        }

        public DOOR_RECORD_T Door
        {
            get { return DoorStruct.m_door_num; }
            set { m_reviewData.m_door_rev.m_door_num = value; }
        }

        /// <summary>
        /// The timer value is used in two ways: in GetText, zero chooses the untimed template and
        /// any other value the timed one, and GetTimeString formats it for [TIME_3_HH_MM_SS_SEC].
        /// </summary>
        public ushort DoorTime
        {
            get { return DoorStruct.m_time; }
            set { m_reviewData.m_door_rev.m_time = value; }
        }

        public DOOR_REVIEW_T DoorType
        {
            get { return DoorStruct.m_type; }
            set { m_reviewData.m_door_rev.m_type = value; }
        }

        /// <summary>
        /// Backed by the m_override field; GetText uses it only when DoorType has no fixed template
        /// of its own.
        /// </summary>
        public DOOR_REVIEW_GENRE_T DoorGenre
        {
            get { return DoorStruct.m_override; }
            set { m_reviewData.m_door_rev.m_override = value; }
        }

        /// <summary>
        /// Builds the text in two steps: it chooses a template and a door-state phrase, then
        /// replaces the placeholders. String.Replace leaves the text unchanged when a placeholder
        /// is absent, so every replacement can run whatever the template holds. Example:
        /// DR_ENTRY_SECURE with genre RV_DOOR_SECURE and DoorTime 0 takes template STRING_ID_10211
        /// and the phrase at index (int)DR_ENTRY_SECURE of STRING_ID_602.
        /// </summary>
        public override string GetText(ControllerBase c)
        {
            string text = "";
            string doorState = "";

            switch (DoorType)
            {
                // Each of the eight keypad and web types maps to one fixed template whatever the
                // genre or timer; doorState stays empty for them, so [NAME_LONG_1] is replaced
                // with an empty string if the template has it.
                case DOOR_REVIEW_T.DR_WIEG_KEYPAD_ACTIVATE: { text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10204, 0); } break; //contains[NAME_LONG_0], [NAME_LONG_1], [NAME_SHORT_0], [TIME_3_HH_MM_SS_SEC]  
                case DOOR_REVIEW_T.DR_WIEG_KEYPAD_DEACTIVATE: { text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10200, 0); } break; //contains[NAME_LONG_0], [NAME_LONG_1], [NAME_SHORT_0], [TIME_3_HH_MM_SS_SEC]  
                case DOOR_REVIEW_T.DR_WIEG_CODEN_WEB_ACTIVATE: { text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10201, 0); } break; //contains[NAME_LONG_0], [NAME_LONG_1], [NAME_SHORT_0], [TIME_3_HH_MM_SS_SEC]  
                case DOOR_REVIEW_T.DR_WIEG_CODEN_WEB_DEACTIVATE: { text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10202, 0); } break; //contains[NAME_LONG_0], [NAME_LONG_1], [NAME_SHORT_0], [TIME_3_HH_MM_SS_SEC]
                case DOOR_REVIEW_T.DR_WIEG_KEYPAD_LOCK_OVERRIDE_ON: { text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10203, 0); } break; //contains[NAME_LONG_0], [NAME_LONG_1], [NAME_SHORT_0], [TIME_3_HH_MM_SS_SEC]  
                case DOOR_REVIEW_T.DR_WIEG_KEYPAD_LOCK_OVERRIDE_OFF: { text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10467, 0); } break; //contains[NAME_LONG_0], [NAME_LONG_1], [NAME_SHORT_0], [TIME_3_HH_MM_SS_SEC]  
                case DOOR_REVIEW_T.DR_WIEG_CODEN_WEB_LOCK_OVERRIDE_ON: { text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10468, 0); } break; //contains[NAME_LONG_0], [NAME_LONG_1], [NAME_SHORT_0], [TIME_3_HH_MM_SS_SEC]  
                case DOOR_REVIEW_T.DR_WIEG_CODEN_WEB_LOCK_OVERRIDE_OFF: { text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10469, 0); } break; //contains[NAME_LONG_0], [NAME_LONG_1], [NAME_SHORT_0], [TIME_3_HH_MM_SS_SEC]  
                default:
                {
                    // Each genre has an untimed template for DoorTime 0 and a timed one otherwise;
                    // an unlisted genre falls back to the untimed unlock template.
                    switch (DoorGenre)
                    {
                        case DOOR_REVIEW_GENRE_T.RV_DOOR_UNLOCK: { if (DoorTime == 0) { text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10210, 0); } else { text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10213, 0); } } break; //contains[NAME_LONG_0], [NAME_LONG_1], [TIME_3_HH_MM_SS_SEC]  
                        case DOOR_REVIEW_GENRE_T.RV_DOOR_SECURE: { if (DoorTime == 0) { text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10211, 0); } else { text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10214, 0); } } break; //contains[NAME_LONG_0], [NAME_LONG_1], [TIME_3_HH_MM_SS_SEC]  
                        case DOOR_REVIEW_GENRE_T.RV_DOOR_LOCAL: { if (DoorTime == 0) { text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10212, 0); } else { text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10215, 0); } } break; //contains[NAME_LONG_0], [NAME_LONG_1], [TIME_3_HH_MM_SS_SEC]  
                        default: { text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10210, 0); } break;
                    }

                    #region DOOR_REVIEW_T
                    // The phrase comes from one string table indexed by the numeric DoorType; a
                    // type not listed here leaves doorState empty.
                    if (DoorType == DOOR_REVIEW_T.DR_ACCESS_GRANT) { doorState = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_602, (int)DOOR_REVIEW_T.DR_ACCESS_GRANT); }
                    else if (DoorType == DOOR_REVIEW_T.DR_ENTRY_SECURE) { doorState = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_602, (int)DOOR_REVIEW_T.DR_ENTRY_SECURE); }
                    else if (DoorType == DOOR_REVIEW_T.DR_EXIT_SECURE) { doorState = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_602, (int)DOOR_REVIEW_T.DR_EXIT_SECURE); }
                    else if (DoorType == DOOR_REVIEW_T.DR_PORTAL_SECURE) { doorState = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_602, (int)DOOR_REVIEW_T.DR_PORTAL_SECURE); }
                    else if (DoorType == DOOR_REVIEW_T.DR_PORTAL_LOCAL) { doorState = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_602, (int)DOOR_REVIEW_T.DR_PORTAL_LOCAL); }
                    else if (DoorType == DOOR_REVIEW_T.DR_STATE_RESET) { doorState = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_602, (int)DOOR_REVIEW_T.DR_STATE_RESET); }
                    else if (DoorType == DOOR_REVIEW_T.DR_ANYPASS_ENTRY) { doorState = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_602, (int)DOOR_REVIEW_T.DR_ANYPASS_ENTRY); }
                    else if (DoorType == DOOR_REVIEW_T.DR_ANYPASS_EXIT) { doorState = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_602, (int)DOOR_REVIEW_T.DR_ANYPASS_EXIT); }
                    else if (DoorType == DOOR_REVIEW_T.DR_ANYPASS_PORTAL) { doorState = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_602, (int)DOOR_REVIEW_T.DR_ANYPASS_PORTAL); }
                    else if (DoorType == DOOR_REVIEW_T.DR_REJECTION_NO_ACCESS) { doorState = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_602, (int)DOOR_REVIEW_T.DR_REJECTION_NO_ACCESS); }
                    #endregion
                }
                break;
            }

            // Wraps the door number in a door entity so the shared name formatters can be used for
            // it.
            DOOR_T door = new DOOR_T();
            door.m_num = Door;

            ENTITY_T doorE = new ENTITY_T();
            doorE.Set(door);
            text = text.Replace("[NAME_LONG_0]", GetBracketEntityName(doorE, c));
            text = text.Replace("[NAME_LONG_1]", doorState);

            // A non-system doer supplies both [DOER_2] and the short name; for a system doer the
            // short name comes from the door itself and [DOER_2] is not replaced.
            if (Doer.m_entity.TYPE != ENTITY_ENUM_T.JET_ENTITY_SYSTEM)
            {
                text = text.Replace("[DOER_2]", GetBracketEntityName(Doer.m_entity, c));
                text = text.Replace("[NAME_SHORT_0]", GetBraceEntityName(Doer.m_entity, c));

            }
            else
            {
                text = text.Replace("[NAME_SHORT_0]", GetBraceEntityName(doorE, c));
            }
            text = text.Replace("[TIME_3_HH_MM_SS_SEC]", GetDoorTimeString());

            return text;
        }

        /// <summary>
        /// Formats DoorTime with the inherited GetTimeString.
        /// </summary>
        private string GetDoorTimeString()
        {
            return GetTimeString(DoorTime);
        }

        /// <summary>
        /// Reports a door state change: the door number becomes a door entity and the type decides
        /// the open flag. Portal local, portal secure, exit secure, any-pass exit and any-pass
        /// portal send true. The five keypad and web types in the second group return before
        /// sending anything. Every other type sends false. Nothing is sent when stateGen is null.
        /// </summary>
        public override void ProcessStateChange(StateGenerator stateGen)
        {
            DOOR_T d = new DOOR_T();
            d.m_num = Door;
            ENTITY_T e = new ENTITY_T();
            e.Set(d);
            bool openState = false;
            switch (DoorType)
            {
                case DOOR_REVIEW_T.DR_PORTAL_LOCAL:
                case DOOR_REVIEW_T.DR_PORTAL_SECURE:
                case DOOR_REVIEW_T.DR_EXIT_SECURE:
                case DOOR_REVIEW_T.DR_ANYPASS_EXIT:
                case DOOR_REVIEW_T.DR_ANYPASS_PORTAL:
                    openState = true;
                break;
                case DOOR_REVIEW_T.DR_WIEG_KEYPAD_ACTIVATE:
                case DOOR_REVIEW_T.DR_WIEG_KEYPAD_DEACTIVATE:
                case DOOR_REVIEW_T.DR_WIEG_CODEN_WEB_ACTIVATE:
                case DOOR_REVIEW_T.DR_WIEG_CODEN_WEB_DEACTIVATE:
                case DOOR_REVIEW_T.DR_WIEG_KEYPAD_LOCK_OVERRIDE_ON:
                    return;
            }
            stateGen?.SendState(e, openState);
        }
    }
}
