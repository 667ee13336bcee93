/*
 * Models an auxiliary control review: its properties read and write the aux member of the shared
 * review data, and two overrides turn that data into output. GetText picks a head template by
 * whether a time is set and maps the control type to an indexed wording. It then resolves the
 * auxiliary's display name and fills the placeholders, including a formatted time.
 * ProcessStateChange reduces the control type to an on/off state for the auxiliary entity and
 * sends it when a StateGenerator is given. Both methods read only the properties, so they reflect
 * whatever was set last.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System;
using System.Threading.Tasks;
using Emulator;

namespace IntegritiControllerEmulator.review
{
    /// <summary>
    /// Review type RVT_AUX_TIMED_CONTROL is fixed, while the class flag and the level come from the
    /// caller.
    /// </summary>
    public class AuxiliaryChangeReview : ReviewParent
    {
        public AuxiliaryChangeReview(REV_CLASS_FLAGS_T classFlag, RLEVEL_T level):
            base(REVIEW_TYPE_T.RVT_AUX_TIMED_CONTROL, classFlag, level)
        {
           
        }

        protected AUX_REV_T AuxiliaryStruct {
            get { return m_reviewData.m_aux_rev; }
        }

        public DOER_T Doer
        {
            get { return this.AuxiliaryStruct.m_doer; }
            set { this.m_reviewData.m_aux_rev.m_doer = value; }
        }

        public AUX_T Auxiliary
        {
            get { return this.AuxiliaryStruct.m_aux; }
            set { this.m_reviewData.m_aux_rev.m_aux = value; }
        }

        public AUX_CONTROL_T AuxiliaryControlType
        {
            get { return this.AuxiliaryStruct.m_type; }
            set { this.m_reviewData.m_aux_rev.m_type = value; }
        }

        /// <summary>
        /// Zero marks an untimed control. Any non-zero value selects the timed template in GetText
        /// and is formatted into its time placeholder.
        /// </summary>
        public UInt16 AuxiliaryTime
        {
            get { return this.AuxiliaryStruct.m_time; }
            set { this.m_reviewData.m_aux_rev.m_time = value; }
        }

        /// =================================================================================
        // GetText
        // Untimed and timed controls use two different strings.
        public override string GetText(ControllerBase c)
        {
            // Both strings start empty. A control type with no case below leaves ctrlTypeStr
            // empty, so [NAME_LONG_1] is then removed from the text.
            string headStr = "";
            string ctrlTypeStr = "";
            if (this.AuxiliaryTime == 0)
            {
                headStr = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_TIMER_REVIEW_RESULT, 0);
            }
            else
            {
                headStr = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_TIMED_REVIEW_RESULT, 0);    
            }

            // Every case looks up the same string id and differs only by index, from 0 for
            // activate to 13 for expander tamper. Changing an index changes which wording that
            // control type shows.
            switch (this.AuxiliaryControlType)
            {
                case AUX_CONTROL_T.AUX_CONTROL_ACTIVATE:
                    {
                        ctrlTypeStr = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AUXILIARY_CONTROL, 0);
                        break;
                    }
                case AUX_CONTROL_T.AUX_CONTROL_DEACTIVATE:
                    {
                        ctrlTypeStr = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AUXILIARY_CONTROL, 1);
                        break;
                    }

                case AUX_CONTROL_T.AUX_CONTROL_PULSE:
                    {
                        ctrlTypeStr = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AUXILIARY_CONTROL, 2);
                        break;
                    }
                case AUX_CONTROL_T.AUX_CONTROL_UNLOCK:
                    {
                        ctrlTypeStr = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AUXILIARY_CONTROL, 3);
                        break;
                    }
                case AUX_CONTROL_T.AUX_CONTROL_LOCK:
                    {
                        ctrlTypeStr = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AUXILIARY_CONTROL, 4);
                        break;
                    }
                case AUX_CONTROL_T.AUX_CONTROL_NORMALISE:
                    {
                        ctrlTypeStr = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AUXILIARY_CONTROL, 5);
                        break;
                    }
                case AUX_CONTROL_T.AUX_CONTROL_TIMED_TOGGLE:
                    {
                        ctrlTypeStr = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AUXILIARY_CONTROL, 6);
                        break;
                    }
                case AUX_CONTROL_T.AUX_CONTROL_VERIFY_INPUT:
                    {
                        ctrlTypeStr = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AUXILIARY_CONTROL, 7);
                        break;
                    }
                case AUX_CONTROL_T.AUX_CONTROL_VERIFY_AUXILIARY:
                    {
                        ctrlTypeStr = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AUXILIARY_CONTROL, 8);
                        break;
                    }
                case AUX_CONTROL_T.AUX_CONTROL_VERIFY_EXPANDER_OUTPUT:
                    {
                        ctrlTypeStr = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AUXILIARY_CONTROL, 9);
                        break;
                    }
                case AUX_CONTROL_T.AUX_CONTROL_VERIFY_SOUNDER:
                    {
                        ctrlTypeStr = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AUXILIARY_CONTROL, 10);
                        break;
                    }
                case AUX_CONTROL_T.AUX_CONTROL_VERIFY_SIREN:
                    {
                        ctrlTypeStr = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AUXILIARY_CONTROL, 11);
                        break;
                    }
                case AUX_CONTROL_T.AUX_CONTROL_VERIFY_COMMAND_MODULE_TAMPER:
                    {
                        ctrlTypeStr = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AUXILIARY_CONTROL, 12);
                        break;
                    }
                case AUX_CONTROL_T.AUX_CONTROL_VERIFY_EXPANDER_TAMPER:
                    {
                        ctrlTypeStr = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AUXILIARY_CONTROL, 13);
                        break;
                    }
            }

            // The default name comes from the entity wrapper. The two module types below replace
            // it with a per-output string looked up by number.
            ENTITY_T en = new ENTITY_T();
            en.Set(this.Auxiliary);
            string entName = this.GetBracketEntityName(en, c);
            if (this.Auxiliary.m_mod_type == MOD_TYPES_T.MODT_EXPANDER_OUTPUT)
            {
                // The cast applies to m_aux_num before the subtraction, which turns the 1-based
                // aux number into a 0-based index: aux 1 reads entry 0, and aux 4 reads entry 3.
                entName = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_EXPANDER_OUTPUTS, (byte)this.Auxiliary.m_aux_num - 1);
            }
            else if (this.Auxiliary.m_mod_type == MOD_TYPES_T.MODT_COMMAND_MODULE_OUTPUT)
            {
                entName = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_COMMAND_MODULE_OUTPUT, (byte)this.Auxiliary.m_aux_num - 1);
            }

            headStr = headStr.Replace("[NAME_LONG_0]", entName);
            headStr = headStr.Replace("[NAME_LONG_1]", ctrlTypeStr);


            // A local-cache doer gets the fixed comms-task label. Any other doer is named from its
            // entity, with no ENT_NONE fallback as in the area-change text.
            if (this.Doer.m_context == DOER_CONTEXT_T.DOERCONT_LOCAL_CACHE)
            {
                headStr = headStr.Replace("[DOER_2]", "Comms Task 01 (Integriti CT) (Integriti) (remote)");
            }
            else
            { 
                headStr = headStr.Replace("[DOER_2]", this.GetBracketEntityName(this.Doer.m_entity, c));
            }

            // Replace changes nothing when a template lacks a placeholder, so both heads go
            // through the same substitutions. [NAME_SHORT_0] receives the same name as
            // [NAME_LONG_0].
            headStr = headStr.Replace("[NAME_SHORT_0]", entName);
            // The time is formatted even when it is 0, but it appears only if the chosen template
            // contains the time placeholder.
            headStr = headStr.Replace("[TIME_3_HH_MM_SS_SEC]", GetTimeString(this.AuxiliaryTime));
            return headStr;
        }

        // =================================================================================
        // ProcessStateChange
        //
        public override void ProcessStateChange(StateGenerator stateGen)
        {
            // The auxiliary struct is wrapped as an entity so SendState can address it.
            ENTITY_T auxiliaryEntity = new ENTITY_T();
            auxiliaryEntity.Set(this.Auxiliary);
            // Activate, timed toggle, unlock and normalise send true. Every other control type
            // sends false, including deactivate, pulse, lock and all verify types. The time value
            // plays no part, and unlike the area change no type is skipped, so a state is sent
            // whenever stateGen is not null.
            bool state = this.AuxiliaryControlType == AUX_CONTROL_T.AUX_CONTROL_ACTIVATE ||
                         this.AuxiliaryControlType == AUX_CONTROL_T.AUX_CONTROL_TIMED_TOGGLE ||
                         this.AuxiliaryControlType == AUX_CONTROL_T.AUX_CONTROL_UNLOCK ||
                         this.AuxiliaryControlType == AUX_CONTROL_T.AUX_CONTROL_NORMALISE;

            stateGen?.SendState(auxiliaryEntity, state);
        }
    }
}
