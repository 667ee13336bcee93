/*
 * Turns an input change review into two outputs: a zone state pushed to the state generator and a
 * display line. The properties read and write the input part of the inherited review data.
 * ProcessStateChange sends the input as an entity with a single state bit chosen from
 * GlobalStates. GetText picks a template by whether the doer is the system. It then fills in the
 * names, a change phrase looked up by LocalStates, and a sixteen-character state strip also chosen
 * by LocalStates.
 */
using System;
using Emulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;
using static IXLAVO.Integriti.IntegritiPlatformDefinitions.IntegritiStrings;

namespace IntegritiControllerEmulator.review
{
    public class InputChangesReview : ReviewParent
    {
        public InputChangesReview(REV_CLASS_FLAGS_T classFlag)
            : base(REVIEW_TYPE_T.RV_INPUTS, classFlag, RLEVEL_T.RL_INPUTS_TIMEZONES_2) { }

        protected INPUT_REV_T InputChangeStruct
        {
            get { return m_reviewData.m_inp_rev; }
        }

        public DOER_T Doer
        {
            get { return InputChangeStruct.m_doer; }
            set { m_reviewData.m_inp_rev.m_doer = value; }
        }

        public INPUT_T Record
        {
            get { return InputChangeStruct.m_input; }
            set { m_reviewData.m_inp_rev.m_input = value; }
        }

        /// <summary>
        /// GetText reads this as a single code: it indexes the change phrase table and picks one
        /// position in the state strip.
        /// </summary>
        public UInt16 LocalStates
        {
            get { return InputChangeStruct.m_local_states; }
            set { m_reviewData.m_inp_rev.m_local_states = value; }
        }

        public RV_INPUT_CHG_T Change
        {
            get { return InputChangeStruct.m_change; }
            set { m_reviewData.m_inp_rev.m_change = value; }
        }

        /// <summary>
        /// Selects the one zone state bit that ProcessStateChange sets.
        /// </summary>
        public GLOBAL_STATES_T GlobalStates
        {
            get { return InputChangeStruct.m_global_state_id; }
            set { m_reviewData.m_inp_rev.m_global_state_id = value; }
        }

        /// <summary>
        /// Sends the changed input with a fresh ZONE_STATES_T in which at most one bit is set. A
        /// global state with no case here sends every bit at its default. GS_UNSEAL and GS_PULSE
        /// both set State_2. Nothing is sent when stateGen is null.
        /// </summary>
        public override void ProcessStateChange(StateGenerator stateGen)
        {
            INPUT_T inputT = Record;
            // Sets the type flag to input before wrapping, so the entity built from inputT is
            // typed as an input.
            inputT.m_etf.Type = ENTITY_ENUM_T.JET_ENTITY_INPUT;
            ENTITY_T entityT = new ENTITY_T();
            entityT.Set(inputT);

            ZONE_STATES_T newZoneState = new ZONE_STATES_T();
            switch (GlobalStates)
            {
                case GLOBAL_STATES_T.GS_ALARM: { newZoneState.m_bits.Alarm = true; } break;
                case GLOBAL_STATES_T.GS_STATE_5: { newZoneState.m_bits.State_5 = true; } break;
                case GLOBAL_STATES_T.GS_STATE_6: { newZoneState.m_bits.State_6 = true; } break;
                case GLOBAL_STATES_T.GS_TAMPER: { newZoneState.m_bits.Tamper = true; } break;
                case GLOBAL_STATES_T.GS_SECURE: { newZoneState.m_bits.State_1 = true; } break;
                case GLOBAL_STATES_T.GS_UNSEAL: { newZoneState.m_bits.State_2 = true; } break;
                case GLOBAL_STATES_T.GS_PULSE: { newZoneState.m_bits.State_2 = true; } break;
                case GLOBAL_STATES_T.GS_OMIT: { newZoneState.m_bits.State_4 = true; } break;
                case GLOBAL_STATES_T.GS_ZONE_SHORT: { newZoneState.m_bits.Zst = true; } break;
                case GLOBAL_STATES_T.GS_FAULT: { newZoneState.m_bits.State_9 = true; } break;
                case GLOBAL_STATES_T.GS_CUT: { newZoneState.m_bits.State_10 = true; } break;
                case GLOBAL_STATES_T.GS_SHORT: { newZoneState.m_bits.State_11 = true; } break;
                case GLOBAL_STATES_T.GS_MASK: { newZoneState.m_bits.State_12 = true; } break;
                case GLOBAL_STATES_T.GS_SOAKING: { newZoneState.m_bits.Soaking = true; } break;
                case GLOBAL_STATES_T.GS_SOAK_FAIL: { newZoneState.m_bits.Soak_fail = true; } break;
                case GLOBAL_STATES_T.GS_ISOLATED: { newZoneState.m_bits.Isolated = true; } break;
            }

            stateGen?.SendInputState(entityT, newZoneState);
        }

        /// <summary>
        /// Builds the text: a system doer gets template STRING_ID_10422, which names the input and
        /// the change, and any other doer gets STRING_ID_10423, which names the doer as well.
        /// </summary>
        public override string GetText(ControllerBase c)
        {
            string text = "";
            string inputState = "";

            if (Doer.m_entity.m_generic.m_etf.Type == ENTITY_ENUM_T.JET_ENTITY_SYSTEM)
                text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10422, 0); //contains[NAME_LONG_2], [NAME_LONG_0], [INP_CHANGE_1]  
            else
                text = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_10423, 0); //contains[DOER_0], [NAME_LONG_1], [INP_CHANGE_2]  

            // The change phrase is the entry of STRING_ID_BIT0_DOOR_IO_CHANGE at index
            // LocalStates; [INP_CHANGE_1] and [INP_CHANGE_2] both use it.
            inputState = IntegritiStrings.LookupHardwareString(string_ids.STRING_ID_BIT0_DOOR_IO_CHANGE, (int)LocalStates);

            ENTITY_T inputE = new ENTITY_T();
            inputE.Set(Record);
            // The placeholders of both templates, and [STATES_STR_3], are filled here.
            text = text.Replace("[NAME_LONG_0]", GetBracketEntityName(inputE, c));
            text = text.Replace("[INP_CHANGE_1]", inputState);
            // [NAME_LONG_2] uses the controller's own FormatEntityName, not the bracketed form
            // used for the other names.
            text = text.Replace("[NAME_LONG_2]", c.FormatEntityName(inputE));
            text = text.Replace("[DOER_0]", GetBracketEntityName(Doer.m_entity, c));
            text = text.Replace("[NAME_LONG_1]", GetBracketEntityName(inputE, c));
            text = text.Replace("[INP_CHANGE_2]", inputState);



            //Contents of STATES (formerly "State") has $ACI_NAME$ The name of the local input, $NEW_STATES_LIST$ An overtype field containing all of the input's current states as codes as follows: A = Alarm, M = Mask, O = Omitted, F = Fault, R = Zone short, L = Cut, H = Short, T = Tamper, Z = Global state 5, B = Global state 6, C = Secure, P = Pulsed, F  = Soaking, K = Soak failed, I = Isolated, and U = Unknown.  
            string newStateList = "................";
            // Values 1 to 16 mark one character at position value minus one, so only one state
            // shows at a time; 0 or any value above 16 keeps the all-dots strip. Example:
            // LocalStates 8 gives T in the eighth place, ".......T........".
            switch (LocalStates)
            {
                case 1: { newStateList = "A..............."; } break;
                case 2: { newStateList = ".M.............."; } break;
                case 3: { newStateList = "..O............."; } break;
                case 4: { newStateList = "...F............"; } break;
                case 5: { newStateList = "....R..........."; } break;
                case 6: { newStateList = ".....L.........."; } break;
                case 7: { newStateList = "......H........."; } break;
                case 8: { newStateList = ".......T........"; } break;
                case 9: { newStateList = "........Z......."; } break;
                case 10: { newStateList = ".........B......"; } break;
                case 11: { newStateList = "..........C....."; } break;
                case 12: { newStateList = "...........P...."; } break;
                case 13: { newStateList = "............ ..."; } break;
                case 14: { newStateList = ".............F.."; } break;
                case 15: { newStateList = "..............K."; } break;
                case 16: { newStateList = "...............I"; } break;
            }

            text = text.Replace("[STATES_STR_3]", newStateList);

            return text;
        }


    }
}
