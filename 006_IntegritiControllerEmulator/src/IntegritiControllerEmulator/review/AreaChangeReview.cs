/*
 * Models an area-change review. Its properties read and write the area member of the review data
 * held by ReviewParent, and two overrides turn that data into output. ProcessStateChange maps the
 * recorded control type to an on/off state and sends it for the area through a StateGenerator.
 * GetText looks up a hardware string template and fills its placeholders with the area name, the
 * control wording and the doer. Both methods only read the properties, so the properties must be
 * set before either call for the output to match the event.
 */
using System;
using System.Threading.Tasks;
using Emulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.review
{
    /// <summary>
    /// Review type RVT_AREA_CHANGE and level RLEVEL_NORM are fixed in the constructor, and only the
    /// class flag comes from the caller.
    /// </summary>
    public class AreaChangeReview : ReviewParent
    {
        public AreaChangeReview(REV_CLASS_FLAGS_T classFlag):
            base(REVIEW_TYPE_T.RVT_AREA_CHANGE, classFlag, RLEVEL_T.RLEVEL_NORM)
        {
            
        }

        /// <summary>
        /// Read-only view of the area member of the shared review data, used by the getters. The
        /// setters assign through m_reviewData itself rather than through this property, so each
        /// write lands in the stored review data.
        /// </summary>
        protected AREA_REV_T AreaStruct
        {
            get { return m_reviewData.m_area_rev; }
        }

        public DOER_T Doer
        {
            get { return this.AreaStruct.m_doer; }
            set { this.m_reviewData.m_area_rev.m_doer = value; }
        }

        public AREA_RECORD_T Record
        {
            get { return this.AreaStruct.m_area_num; }
            set { this.m_reviewData.m_area_rev.m_area_num = value; }
        }

        public AREA_CONTROL_TYPE_T AreaControlType
        {
            get { return this.AreaStruct.m_type; }
            set { this.m_reviewData.m_area_rev.m_type = value; }
        }

        /// <summary>
        /// Stored as one flag inside the m_arf field. Neither GetText nor ProcessStateChange reads
        /// it.
        /// </summary>
        public bool SubArea
        {
            get { return this.AreaStruct.m_arf.Sub_area; }
            set { this.m_reviewData.m_area_rev.m_arf.Sub_area = value; }
        }

        /// <summary>
        /// The arming controls send true and a disarm sends false. The controls listed for return send
        /// nothing. Control types with no case label fall through and send false.
        /// </summary>
        public override void ProcessStateChange(StateGenerator stateGen)
        {
            // The struct carries both the area number and the ENT_AREA type flag before it is
            // wrapped in ENTITY_T and handed to SendState.
            AREA_T areaStruct = new AREA_T
            {
                m_num = Record,
                m_etf = { Type = ENTITY_ENUM_T.ENT_AREA }
            };

            ENTITY_T areaEntity = new ENTITY_T();
            areaEntity.Set(areaStruct);
            // Starts as false, and only the two arming cases change it.
            bool state = false;
            switch (AreaControlType)
            {
                case AREA_CONTROL_TYPE_T.ACT_ARM:
                case AREA_CONTROL_TYPE_T.ACT_ARM_ALL_NON_24HOUR:
                    {
                        state = true;
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_DISARM:
                    {
                        state = false;
                        break;
                    }
                // Deferred arming postpones the arm, so the area is not armed yet.
                case AREA_CONTROL_TYPE_T.ACT_DEFER_ARM:
                case AREA_CONTROL_TYPE_T.ACT_PART_SET:
                case AREA_CONTROL_TYPE_T.ACT_READY:
                case AREA_CONTROL_TYPE_T.ACT_SET:
                case AREA_CONTROL_TYPE_T.ACT_TIMER_INC:
                case AREA_CONTROL_TYPE_T.ACT_TIMER_CLEAR:
                case AREA_CONTROL_TYPE_T.ACT_FORCE_SECURE:
                case AREA_CONTROL_TYPE_T.ACT_FORCE_UNSECURE:
                case AREA_CONTROL_TYPE_T.ACT_QUIET_ALARM:
                case AREA_CONTROL_TYPE_T.ACT_BORROW:
                {
                    // Returning here skips SendState entirely, so no state is sent for these types
                    // even when a StateGenerator is supplied.
                    return;
                }
            }
            // A null StateGenerator is tolerated, because the null-conditional call then does
            // nothing. For example, ACT_ARM_ALL_NON_24HOUR sets state to true and sends the area
            // entity with true.
            stateGen?.SendState(areaEntity, state);
        }

        public override string GetText(ControllerBase c)
        {
            // The placeholders replaced below are filled in the template text. Replace leaves the
            // text unchanged when the template lacks one of them.
            string firstPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_AREA_CHANGED, 0);
            // Stays empty for any control type without a case below, so [NAME_LONG_1] is then
            // replaced by nothing.
            string secondPart = "";
            // Each case picks the wording for its control type at index 0. This list is wider than
            // the one in ProcessStateChange: for example, ACT_NEW_DAY and ACT_UNSET get wording
            // here but send false there.
            switch (this.AreaControlType)
            {
                case AREA_CONTROL_TYPE_T.ACT_ARM:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_ARM, 0);
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_ARM_ALL_NON_24HOUR:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_ARM_NON_24, 0);
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_BORROW:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_BORROW, 0);
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_DEFER_ARM:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_DEFER_ARM, 0);
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_DISARM:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_DISARM, 0);
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_FORCE_SECURE:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_FORCE_SECURE, 0);
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_FORCE_UNSECURE:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_FORCE_UNSECURE, 0);
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_NEW_DAY:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_NEW_DAY, 0);
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_PART_SET:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_PART_SET, 0);
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_QUIET_ALARM:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_QUIET_ALARM, 0);
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_READY:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_READY, 0);
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_SET:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_SET, 0);
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_SET_OVERRIDE:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_SET_OVERRIDE, 0);
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_SET_PART_SET:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_SET_PART_SET, 0);
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_TIMER_CLEAR:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_TIMER_CLEAR, 0);
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_TIMER_INC:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_TIMER_INC, 0);
                        break;
                    }
                case AREA_CONTROL_TYPE_T.ACT_UNSET:
                    {
                        secondPart = IntegritiStrings.LookupHardwareString(IntegritiStrings.string_ids.STR_ID_UNSET, 0);
                        break;
                    }
            }

            // The area entity is rebuilt from Record only to resolve the area's bracketed name
            // through GetBracketEntityName.
            AREA_T areaStruct = new AREA_T
            {
                m_num = this.Record
            };

            ENTITY_T areaEntity = new ENTITY_T();
            areaEntity.Set(areaStruct);

            // Each Replace works on the result of the previous one, so a substituted name that
            // itself contains a later placeholder token would be substituted as well.
            firstPart = firstPart.Replace("[NAME_LONG_0]", this.GetBracketEntityName(areaEntity, c));
            firstPart = firstPart.Replace("[NAME_LONG_1]", secondPart);

            // The doer text is chosen in three ways. A local-cache context always gets the fixed
            // comms-task label, whatever its entity. Otherwise an ENT_NONE entity prints Unknown,
            // and any other entity prints its bracketed name.
            if (this.Doer.m_context == DOER_CONTEXT_T.DOERCONT_LOCAL_CACHE)
            {
                firstPart = firstPart.Replace("[DOER_2]", "Comms Task 01 (Integriti CT) (Integriti) (remote)");
            }
            else
            {
                DOER_T doer = this.Doer;
                if (doer.m_entity.TYPE != ENTITY_ENUM_T.ENT_NONE)
                {
                    firstPart = firstPart.Replace("[DOER_2]", this.GetBracketEntityName(this.Doer.m_entity, c));
                }
                else
                {
                    firstPart = firstPart.Replace("[DOER_2]", "Unknown");
                }
            }
            return firstPart;
        }
    }
}
