/*
 * Turns review records from a shared ReviewContext into actions, one class per kind of revision.
 * Each constructor copies its own member of context.Record.m_rdata into a revision field.
 * Transitions derives a TD value from that revision, either as a constant or through a static
 * switch that falls back to a class-specific error value. Execute resolves entities named in the
 * revision, such as the affected input, auxiliary or area and the doer. It passes each result to
 * an Invoke call along with InstanceHolder03710.Get(this). Both members read only the revision
 * captured at construction.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using TD = IXLAVO.Integriti.DbObjects.ReviewBase.Transitions;

namespace Holders
{
    /// <summary>
    /// Handles the process revision (m_aprocess_rev): its transition is fixed, and Execute reports
    /// only who made the change.
    /// </summary>
    public sealed class ProcessReviewAction : ReviewProcessor
    {
        private ReviewContext context;
        private APROCESS_REV_T revision;

        public ProcessReviewAction(ReviewContext context)
        {
            this.context = context;
            // Each class reads a different member of the same m_rdata; this one takes
            // m_aprocess_rev, and Execute and Transitions work only on this captured value.
            revision = context.Record.m_rdata.m_aprocess_rev;
        }

        public override void Execute()
        {
            // Resolves the doer's entity to an id with DuneHarbor.Get(this) and hands it to
            // SingletonHolder1292.Invoke; the entity is passed by ref, so the resolver reads the
            // field in place.
            SingletonHolder1292.Invoke(InstanceHolder03710.Get(this), ReviewProcessor.ResolveEntityIdFromEntity(ref revision.m_doer.m_entity, DuneHarbor.Get(this)));
        }

        public override TD Transitions
        {
            get
            {
                // Constant: the transition does not depend on any field of the revision.
                return TD.AprocessActiveChange;
            }
        }
    }

    /// <summary>
    /// Handles manager revisions, whose transition depends only on the manager type in the
    /// revision's generic part.
    /// </summary>
    public sealed class ManagerReviewAction : ReviewProcessor
    {
        private ReviewContext context;
        private MANAGER_REV_T revision;

        public ManagerReviewAction(ReviewContext context)
        {
            this.context = context;
            revision = context.Record.m_rdata.m_manager_rev;
        }

        public override void Execute()
        {
        }

        public override TD Transitions
        {
            get
            {
                // The result comes from m_generic.m_type alone, so two manager revisions of the
                // same type always give the same transition.
                return MapManagerType(revision.m_generic.m_type);
            }
        }

        /// <summary>
        /// Maps the 19 listed manager types one-to-one onto configuration-change transitions, e.g.
        /// MAN_DOOR_E gives DoorManagerConfigurationChange; any other value gives
        /// ManagerTransitionError instead of throwing.
        /// </summary>
        internal static TD MapManagerType(MANAGER_TYPE_T type)
        {
            return type switch
            {
                MANAGER_TYPE_T.MAN_ENTITY_E => TD.EntityManagerConfigurationChange,
                MANAGER_TYPE_T.MAN_SERVER_E => TD.ServerConfigurationChange,
                MANAGER_TYPE_T.MAN_DATABASE_E => TD.DatabaseConfigurationChange,
                MANAGER_TYPE_T.MAN_OPERATOR_E => TD.OperatorManagerConfigurationChange,
                MANAGER_TYPE_T.MAN_APROCESS_E => TD.AprocessManagerConfigurationChange,
                MANAGER_TYPE_T.MAN_LAN_E => TD.LanManagerConfigurationChange,
                MANAGER_TYPE_T.MAN_AREA_E => TD.AreaManagerConfigurationChange,
                MANAGER_TYPE_T.MAN_INPUT_E => TD.InputManagerConfigurationChange,
                MANAGER_TYPE_T.MAN_OUTPUT_E => TD.OutputManagerConfigurationChange,
                MANAGER_TYPE_T.MAN_AUX_E => TD.AuxManagerConfigurationChange,
                MANAGER_TYPE_T.MAN_LCD_E => TD.LcdManagerConfigurationChange,
                MANAGER_TYPE_T.MAN_DOOR_E => TD.DoorManagerConfigurationChange,
                MANAGER_TYPE_T.MAN_ALERT_E => TD.AlertManagerConfigurationChange,
                MANAGER_TYPE_T.MAN_COMMSPATH_E => TD.CommsPathManagerConfigurationChange,
                MANAGER_TYPE_T.MAN_XMIT_INPUT_E => TD.XmitInputManagerConfigurationChange,
                MANAGER_TYPE_T.MAN_XMIT_ONOFF_E => TD.XmitOnOffManagerConfigurationChange,
                MANAGER_TYPE_T.MAN_INPUTGROUP_E => TD.InputgroupManagerConfigurationChange,
                MANAGER_TYPE_T.MAN_INTERNET_ADDRESS_DETAILS_E => TD.InternetAddressManagerConfigurationChange,
                MANAGER_TYPE_T.MAN_GROUP_E => TD.GroupManagerConfigurationChange,
                _ => TD.ManagerTransitionError,
            };
        }
    }

    /// <summary>
    /// Handles input revisions: the transition comes from the input's global state, and Execute
    /// reports the input entity.
    /// </summary>
    public sealed class InputReviewAction : ReviewProcessor
    {
        private ReviewContext context;
        private INPUT_REV_T revision;

        public InputReviewAction(ReviewContext context)
        {
            this.context = context;
            revision = context.Record.m_rdata.m_inp_rev;
        }

        public override TD Transitions
        {
            get
            {
                // Uses m_global_state_id, not a new-state field; compare IsolateReviewAction,
                // which reads m_global_new_state.
                return MapInputState(revision.m_global_state_id);
            }
        }

        public override void Execute()
        {
            // ResolveStructEntity<INPUT_T, Input> turns the revision's raw input struct into an
            // Input entity before it is passed on, with DuneHarbor.Get(this) as its second
            // argument.
            SingletonHolder1292.Invoke(InstanceHolder03710.Get(this), ReviewProcessor.ResolveStructEntity<INPUT_T, Input>(ref revision.m_input, DuneHarbor.Get(this)));
        }

        /// <summary>
        /// Pairs the 16 listed global states with input transitions in listing order, e.g.
        /// GLOBAL_STATE_ALARM gives InputActiveAlarm and GLOBAL_STATE_SOAK_FAIL gives the plain
        /// InputActive; an unlisted state gives InputTransitionError.
        /// </summary>
        internal static TD MapInputState(GLOBAL_STATES_T state)
        {
            return state switch
            {
                GLOBAL_STATES_T.GLOBAL_STATE_NONE => TD.InputActiveNormalised,
                GLOBAL_STATES_T.GLOBAL_STATE_TAMPER => TD.InputActiveTamper,
                GLOBAL_STATES_T.GLOBAL_STATE_ALARM => TD.InputActiveAlarm,
                GLOBAL_STATES_T.GLOBAL_STATE_MASK => TD.InputActiveCut,
                GLOBAL_STATES_T.GLOBAL_STATE_ORIENT => TD.InputActiveShort,
                GLOBAL_STATES_T.GLOBAL_STATE_RANGE => TD.InputActiveClosed,
                GLOBAL_STATES_T.GLOBAL_STATE_TAMPERL => TD.InputActiveOpen,
                GLOBAL_STATES_T.GLOBAL_STATE_TAMPERH => TD.InputActiveTrouble,
                GLOBAL_STATES_T.GLOBAL_STATE_FAULT => TD.InputActiveFault,
                GLOBAL_STATES_T.GLOBAL_STATE_ZST_FAIL => TD.InputActiveOK,
                GLOBAL_STATES_T.GLOBAL_STATE_LOW_BATT => TD.InputActiveWarn,
                GLOBAL_STATES_T.GLOBAL_STATE_CRYPT_FAIL => TD.InputActiveStop,
                GLOBAL_STATES_T.GLOBAL_STATE_POLL_FAIL => TD.InputActiveLow,
                GLOBAL_STATES_T.GLOBAL_STATE_12 => TD.InputActiveHigh,
                GLOBAL_STATES_T.GLOBAL_STATE_SOAKING => TD.InputActiveAutomation,
                GLOBAL_STATES_T.GLOBAL_STATE_SOAK_FAIL => TD.InputActive,
                _ => TD.InputTransitionError,
            };
        }
    }

    /// <summary>
    /// Handles transmitted-input revisions: like InputReviewAction, but Execute also reports the
    /// doer and whether the change was local.
    /// </summary>
    public sealed class XmitInputReviewAction : ReviewProcessor
    {
        private ReviewContext context;
        private XMIT_INPUT_REV_T revision;

        public XmitInputReviewAction(ReviewContext context)
        {
            this.context = context;
            revision = context.Record.m_rdata.m_xmit_input_rev;
        }

        public override void Execute()
        {
            // The same input-entity resolution as InputReviewAction, applied to this revision's
            // m_input.
            SingletonHolder1292.Invoke(InstanceHolder03710.Get(this), ReviewProcessor.ResolveStructEntity<INPUT_T, Input>(ref revision.m_input, DuneHarbor.Get(this)));
            // The doer id goes to Marker034.Invoke, separate from the SingletonHolder1292 call
            // that received the input.
            Marker034.Invoke(InstanceHolder03710.Get(this), ReviewProcessor.ResolveEntityIdFromEntity(ref revision.m_doer.m_entity, DuneHarbor.Get(this)));
            // Passes a boolean, true only when the value SingletonHolder1152.Get reads from m_type
            // equals RV_XMIT_INPUT_CHT_LOCAL_E; every other change type passes false.
            SingletonHolder1244.Invoke(InstanceHolder03710.Get(this), SingletonHolder1152.Get(ref revision.m_type) == RV_XMIT_INPUT_CHT_T.RV_XMIT_INPUT_CHT_LOCAL_E);
        }

        public override TD Transitions
        {
            get
            {
                return MapXmitInputState(revision.m_global_state_id);
            }
        }

        /// <summary>
        /// The same 16 states in the same order as MapInputState, but yielding the InputXmitInput
        /// family; e.g. GLOBAL_STATE_TAMPER gives InputXmitInputTamper, and unlisted states give
        /// XmitInputTransitionError.
        /// </summary>
        internal static TD MapXmitInputState(GLOBAL_STATES_T state)
        {
            return state switch
            {
                GLOBAL_STATES_T.GLOBAL_STATE_NONE => TD.InputXmitInputNormalised,
                GLOBAL_STATES_T.GLOBAL_STATE_TAMPER => TD.InputXmitInputTamper,
                GLOBAL_STATES_T.GLOBAL_STATE_ALARM => TD.InputXmitInputAlarm,
                GLOBAL_STATES_T.GLOBAL_STATE_MASK => TD.InputXmitInputCut,
                GLOBAL_STATES_T.GLOBAL_STATE_ORIENT => TD.InputXmitInputShort,
                GLOBAL_STATES_T.GLOBAL_STATE_RANGE => TD.InputXmitInputClosed,
                GLOBAL_STATES_T.GLOBAL_STATE_TAMPERL => TD.InputXmitInputOpen,
                GLOBAL_STATES_T.GLOBAL_STATE_TAMPERH => TD.InputXmitInputTrouble,
                GLOBAL_STATES_T.GLOBAL_STATE_FAULT => TD.InputXmitInputFault,
                GLOBAL_STATES_T.GLOBAL_STATE_ZST_FAIL => TD.InputXmitInputOK,
                GLOBAL_STATES_T.GLOBAL_STATE_LOW_BATT => TD.InputXmitInputWarn,
                GLOBAL_STATES_T.GLOBAL_STATE_CRYPT_FAIL => TD.InputXmitInputStop,
                GLOBAL_STATES_T.GLOBAL_STATE_POLL_FAIL => TD.InputXmitInputLow,
                GLOBAL_STATES_T.GLOBAL_STATE_12 => TD.InputXmitInputHigh,
                GLOBAL_STATES_T.GLOBAL_STATE_SOAKING => TD.InputXmitInputAutomation,
                GLOBAL_STATES_T.GLOBAL_STATE_SOAK_FAIL => TD.InputXmitInput,
                _ => TD.XmitInputTransitionError,
            };
        }
    }

    /// <summary>
    /// Handles on/off control of an area: the target is the area numbered in the revision, and the
    /// transition comes from the control type.
    /// </summary>
    public sealed class XmitOnOffReviewAction : ReviewProcessor
    {
        private ReviewContext context;
        private XMIT_ONOFF_REV_T revision;

        public XmitOnOffReviewAction(ReviewContext context)
        {
            this.context = context;
            revision = context.Record.m_rdata.m_xmit_onoff_rev;
        }

        public override void Execute()
        {
            // Builds the area entity from three parts: SelfHolder65.Invoke's result cast to
            // ushort, EntityType.Area and the value AlderAnchor.Get derives from m_area_num. That
            // entity is passed to SingletonHolder1292.Invoke.
            SingletonHolder1292.Invoke(InstanceHolder03710.Get(this), Holder003.Get((ushort)SelfHolder65.Invoke(DuneHarbor.Get(this)), EntityType.Area, AlderAnchor.Get(revision.m_area_num)));
            Marker034.Invoke(InstanceHolder03710.Get(this), ReviewProcessor.ResolveEntityIdFromEntity(ref revision.m_doer.m_entity, DuneHarbor.Get(this)));
            // The doer id passed on the line above is followed by a check: only when
            // SingletonHolder802.Invoke returns 0 does the raw doer id get passed on as well.
            if (SingletonHolder802.Invoke(InstanceHolder03710.Get(this)) == 0)
            {
                // EntityIdReader reads the id straight from the doer entity, without the
                // ResolveEntityIdFromEntity step used above, and casts it to int.
                SingletonHolder1244.Invoke(InstanceHolder03710.Get(this), (int)EntityIdReader.Get(ref revision.m_doer.m_entity));
            }
        }

        public override TD Transitions
        {
            get
            {
                // Depends only on m_type, the control type, not on the area or the doer.
                return MapAreaControlType(revision.m_type);
            }
        }

        /// <summary>
        /// Maps the 16 listed area-control types to GroupXmitSet transitions, e.g.
        /// AREA_CONTROL_GROUP_PART_SET_B_E gives GroupXmitSetPartSetB.
        /// </summary>
        internal static TD MapAreaControlType(AREA_CONTROL_TYPE_T type)
        {
            switch (type)
            {
                case AREA_CONTROL_TYPE_T.AREA_CONTROL_GROUP_ARM_E:
                    return TD.GroupXmitSetOn;
                case AREA_CONTROL_TYPE_T.AREA_CONTROL_GROUP_DISARM_E:
                    return TD.GroupXmitSetOff;
                case AREA_CONTROL_TYPE_T.AREA_CONTROL_GROUP_IN_CHIME_E:
                    return TD.GroupXmitSetInChimeSet;
                case AREA_CONTROL_TYPE_T.AREA_CONTROL_GROUP_IN_DE_CHIME_E:
                    return TD.GroupXmitSetInChimeUnset;
                case AREA_CONTROL_TYPE_T.AREA_CONTROL_GROUP_OUT_CHIME_E:
                    return TD.GroupXmitSetOutChimeSet;
                case AREA_CONTROL_TYPE_T.AREA_CONTROL_GROUP_OUT_DE_CHIME_E:
                    return TD.GroupXmitSetOutChimeUnset;
                case AREA_CONTROL_TYPE_T.AREA_CONTROL_GROUP_PART_SET_A_E:
                    return TD.GroupXmitSetPartSetA;
                case AREA_CONTROL_TYPE_T.AREA_CONTROL_GROUP_PART_UNSET_A_E:
                    return TD.GroupXmitSetPartUnSetA;
                case AREA_CONTROL_TYPE_T.AREA_CONTROL_GROUP_PART_SET_B_E:
                    return TD.GroupXmitSetPartSetB;
                case AREA_CONTROL_TYPE_T.AREA_CONTROL_GROUP_PART_UNSET_B_E:
                    return TD.GroupXmitSetPartUnSetB;
                case AREA_CONTROL_TYPE_T.AREA_CONTROL_GROUP_TOGGLE_E:
                    return TD.GroupXmitSetToggle;
                case AREA_CONTROL_TYPE_T.AREA_CONTROL_GROUP_FORCE_ARM_E:
                    return TD.GroupXmitSetForceArm;
                case AREA_CONTROL_TYPE_T.AREA_CONTROL_GROUP_FORCE_PART_SET_A_E:
                    return TD.GroupXmitSetForcePartSetA;
                case AREA_CONTROL_TYPE_T.AREA_CONTROL_GROUP_FORCE_PART_SET_B_E:
                    return TD.GroupXmitSetForcePartSetB;
                case AREA_CONTROL_TYPE_T.AREA_CONTROL_GROUP_FORCE_TOGGLE_E:
                    return TD.GroupXmitSetForceToggle;

                case AREA_CONTROL_TYPE_T.AREA_CONTROL_GROUP_STRICT_ARM_E:
                    return TD.GroupXmitSetStrictArm;

            }
            // Any control type without a case falls through the switch to this error value.
            return TD.XmitOnOffTransitionError;
        }
    }

    /// <summary>
    /// Handles isolate revisions: Execute reports the input and the doer, and the transition comes
    /// from the input's new global state.
    /// </summary>
    public sealed class IsolateReviewAction : ReviewProcessor
    {
        private ReviewContext context;
        private ISOLATE_REV_T revision;

        public IsolateReviewAction(ReviewContext context)
        {
            this.context = context;
            revision = context.Record.m_rdata.m_isolate_rev;
        }

        public override void Execute()
        {
            // Resolves the isolated input in the same way as the input and transmitted-input
            // actions.
            SingletonHolder1292.Invoke(InstanceHolder03710.Get(this), ReviewProcessor.ResolveStructEntity<INPUT_T, Input>(ref revision.m_input, DuneHarbor.Get(this)));
            Marker034.Invoke(InstanceHolder03710.Get(this), ReviewProcessor.ResolveEntityIdFromEntity(ref revision.m_doer.m_entity, DuneHarbor.Get(this)));
        }

        public override TD Transitions
        {
            get
            {
                // Reads m_global_new_state, so the transition reflects the state after the isolate
                // change.
                return MapIsolateState(revision.m_global_new_state);
            }
        }

        /// <summary>
        /// The same 16 states in the same order as MapInputState, yielding the InputIsolate family;
        /// e.g. GLOBAL_STATE_FAULT gives InputIsolateFault, and unlisted states give
        /// IsolateTransitionError.
        /// </summary>
        internal static TD MapIsolateState(GLOBAL_STATES_T state)
        {
            return state switch
            {
                GLOBAL_STATES_T.GLOBAL_STATE_NONE => TD.InputIsolateNormalised,
                GLOBAL_STATES_T.GLOBAL_STATE_TAMPER => TD.InputIsolateTamper,
                GLOBAL_STATES_T.GLOBAL_STATE_ALARM => TD.InputIsolateAlarm,
                GLOBAL_STATES_T.GLOBAL_STATE_MASK => TD.InputIsolateCut,
                GLOBAL_STATES_T.GLOBAL_STATE_ORIENT => TD.InputIsolateShort,
                GLOBAL_STATES_T.GLOBAL_STATE_RANGE => TD.InputIsolateClosed,
                GLOBAL_STATES_T.GLOBAL_STATE_TAMPERL => TD.InputIsolateOpen,
                GLOBAL_STATES_T.GLOBAL_STATE_TAMPERH => TD.InputIsolateTrouble,
                GLOBAL_STATES_T.GLOBAL_STATE_FAULT => TD.InputIsolateFault,
                GLOBAL_STATES_T.GLOBAL_STATE_ZST_FAIL => TD.InputIsolateOK,
                GLOBAL_STATES_T.GLOBAL_STATE_LOW_BATT => TD.InputIsolateWarn,
                GLOBAL_STATES_T.GLOBAL_STATE_CRYPT_FAIL => TD.InputIsolateStop,
                GLOBAL_STATES_T.GLOBAL_STATE_POLL_FAIL => TD.InputIsolateLow,
                GLOBAL_STATES_T.GLOBAL_STATE_12 => TD.InputIsolateHigh,
                GLOBAL_STATES_T.GLOBAL_STATE_SOAKING => TD.InputIsolateAutomation,
                GLOBAL_STATES_T.GLOBAL_STATE_SOAK_FAIL => TD.InputIsolate,
                _ => TD.IsolateTransitionError,
            };
        }
    }

    /// <summary>
    /// Handles auxiliary revisions: it reports the auxiliary and the doer, and its transition is
    /// fixed.
    /// </summary>
    public sealed class AuxReviewAction : ReviewProcessor
    {
        private ReviewContext context;
        private AUX_REV_T revision;

        public AuxReviewAction(ReviewContext context)
        {
            this.context = context;
            revision = context.Record.m_rdata.m_aux_rev;
        }

        public override void Execute()
        {
            // ResolveStructEntity<AUX_T, Auxiliary> converts the raw auxiliary struct into an
            // Auxiliary entity, just as the input actions do for INPUT_T.
            SingletonHolder1292.Invoke(InstanceHolder03710.Get(this), ReviewProcessor.ResolveStructEntity<AUX_T, Auxiliary>(ref revision.m_aux, DuneHarbor.Get(this)));
            Marker034.Invoke(InstanceHolder03710.Get(this), ReviewProcessor.ResolveEntityIdFromEntity(ref revision.m_doer.m_entity, DuneHarbor.Get(this)));
        }

        public override TD Transitions
        {
            get
            {
                // Constant, like ProcessReviewAction: no field of the auxiliary revision affects
                // the transition.
                return TD.AuxActiveChange;
            }
        }
    }
}
