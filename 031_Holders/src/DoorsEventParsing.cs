/*
 * Turns one decoded review record into a subject, a doer and a transition code, using one small
 * ReviewProcessor subclass per record kind. Each constructor except IdleReviewStep's takes a
 * ReviewContext and keeps the matching member of Record.m_rdata, such as m_area_rev or
 * m_siren_rev, in a review field. Execute resolves entities from that field and passes them to
 * SingletonHolder1292.Invoke. In most steps it also calls Marker034.Invoke, and both calls are
 * first given the result of InstanceHolder03710.Call(this). The Transitions property derives a
 * ReviewBase.Transitions value from the same field: a fixed number, a two-way choice, or a switch
 * with a fallback for unlisted values.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    /// <summary>
    /// Step with no record data to resolve. Execute does nothing, and Transitions always returns
    /// the fixed value 20100.
    /// </summary>
    public sealed class IdleReviewStep : ReviewProcessor
    {
        private ReviewContext context;
        public IdleReviewStep(ReviewContext reviewContext)
        {
            context = reviewContext;
        }
        public override void Execute()
        {
        }
        public override ReviewBase.Transitions Transitions
        {
            get
            {
                return (ReviewBase.Transitions)20100;
            }
        }
    }
    public sealed class AreaReviewStep : ReviewProcessor
    {
        private ReviewContext context;
        /// <summary>
        /// Holds the area record read from the context when the step is built. Execute and
        /// Transitions both work from this field, and the ref arguments below point into it.
        /// </summary>
        private AREA_REV_T review;
        public AreaReviewStep(ReviewContext reviewContext)
        {
            context = reviewContext;
            // Only the m_area_rev member of the record data is read here; the other members of
            // m_rdata are read by the sibling steps.
            review = reviewContext.Record.m_rdata.m_area_rev;
        }
        public override void Execute()
        {
            // The subject is built by Holder003.Call from three parts. The first is the
            // SelfHolder65 result narrowed to ushort, which keeps only its low 16 bits in the
            // default unchecked context. The second is entity type 16, cast as it stands, and the
            // third is the area number passed through AlderAnchor.Call.
            SingletonHolder1292.Invoke((InstanceHolder03710.Call(this)), (Holder003.Call((ushort)SelfHolder65.Invoke(DuneHarbor.Call(this)), (EntityType)16, AlderAnchor.Call(review.m_area_num))));
            // The doer comes from the review's m_doer.m_entity, passed by ref together with
            // DuneHarbor.Call(this), and its resolved id goes to Marker034.Invoke. The same
            // pattern repeats in most steps below.
            Marker034.Invoke((InstanceHolder03710.Call(this)), ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity, DuneHarbor.Call(this)));
        }
        public override ReviewBase.Transitions Transitions
        {
            get
            {
                // The transition depends only on the control type, so two area reviews with the
                // same m_type give the same value whatever their area number.
                return AreaReviewStep.AreaControlToTransition(review.m_type);
            }
        }

        /// <summary>
        /// Maps each listed control type to a fixed code. The first ten cases run 1 to 10 in case
        /// order, the next five run 20333 to 20337, and LOCKDOWN gives 20380. Any other value,
        /// including one cast from an unlisted integer, falls to 1002. For example, MAG_LOCK
        /// returns 3 and TIMEZONE_SETTINGS returns 20334.
        /// </summary>
        internal static ReviewBase.Transitions AreaControlToTransition(AREA_CONTROL_TYPE_T e)
        {
            switch (e)
            {
                case AREA_CONTROL_TYPE_T.LATCH:
                    return (ReviewBase.Transitions)1;
                case AREA_CONTROL_TYPE_T.PAD_LOCK:
                    return (ReviewBase.Transitions)2;
                case AREA_CONTROL_TYPE_T.MAG_LOCK:
                    return (ReviewBase.Transitions)3;
                case AREA_CONTROL_TYPE_T.MAN_TRIG:
                    return (ReviewBase.Transitions)4;
                case AREA_CONTROL_TYPE_T.DOOR_ALARM:
                    return (ReviewBase.Transitions)5;
                case AREA_CONTROL_TYPE_T.IMODE:
                    return (ReviewBase.Transitions)6;
                case AREA_CONTROL_TYPE_T.STRIKE:
                    return (ReviewBase.Transitions)7;
                case AREA_CONTROL_TYPE_T.X10_CONTROL:
                    return (ReviewBase.Transitions)8;
                case AREA_CONTROL_TYPE_T.UNUSED:
                    return (ReviewBase.Transitions)9;
                case AREA_CONTROL_TYPE_T.SECURITY_CTRLR:
                    return (ReviewBase.Transitions)10;
                case AREA_CONTROL_TYPE_T.SPEED_COMMUNICATIONS:
                    return (ReviewBase.Transitions)20333;
                case AREA_CONTROL_TYPE_T.TIMEZONE_SETTINGS:
                    return (ReviewBase.Transitions)20334;
                case AREA_CONTROL_TYPE_T.PICTURE_VERIFICATION:
                    return (ReviewBase.Transitions)20335;
                case AREA_CONTROL_TYPE_T.SECURE_PIN_VERIFICATION:
                    return (ReviewBase.Transitions)20336;
                case AREA_CONTROL_TYPE_T.PIN_VERIFICATION:
                    return (ReviewBase.Transitions)20337;
                case AREA_CONTROL_TYPE_T.LOCKDOWN:
                    return (ReviewBase.Transitions)20380;
                default:
                    return (ReviewBase.Transitions)1002;
            }
        }
    }

    public sealed class MsgAckReviewStep : ReviewProcessor
    {
        private ReviewContext context;
        private MSGACK_REV_T review;

        public MsgAckReviewStep(ReviewContext reviewContext)
        {
            context = reviewContext;
            review = reviewContext.Record.m_rdata.m_msgack_rev;
        }
        public override void Execute()
        {
            // Unlike in AreaReviewStep, the subject here is the input carried in m_input, resolved
            // as an Input entity. The area number becomes a separate Area entity, which goes to
            // AreaRecorder.Invoke after the doer.
            SingletonHolder1292.Invoke((InstanceHolder03710.Call(this)), ReviewProcessor.ResolveStructEntity<INPUT_T, Input>(ref review.m_input, DuneHarbor.Call(this)));
            Marker034.Invoke((InstanceHolder03710.Call(this)), ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity, DuneHarbor.Call(this)));
            AreaRecorder.Invoke((InstanceHolder03710.Call(this)), ReviewProcessor.CreateEntity<Area>((AlderAnchor.Call(review.m_area_num)), DuneHarbor.Call(this)));
        }
        public override ReviewBase.Transitions Transitions
        {
            get
            {
                // Two-way result: when InstanceHolder0246.Call on m_ack_type returns false the
                // code is 20102, otherwise it is 20101. No other value is possible.
                if (!(InstanceHolder0246.Call(ref review.m_ack_type)))
                {
                    return (ReviewBase.Transitions)20102;
                }
                return (ReviewBase.Transitions)20101;
            }
        }
    }
    public sealed class AtimerReviewStep : ReviewProcessor
    {
        private ReviewContext context;
        private ATIMER_REV_T review;
        public AtimerReviewStep(ReviewContext reviewContext)
        {
            context = reviewContext;
            review = reviewContext.Record.m_rdata.m_atimer_rev;
        }
        public override void Execute()
        {
            // The subject is an Area entity created from the area number, built the same way
            // MsgAckReviewStep builds its separate area.
            SingletonHolder1292.Invoke((InstanceHolder03710.Call(this)), ReviewProcessor.CreateEntity<Area>((AlderAnchor.Call(review.m_area_num)), DuneHarbor.Call(this)));
            Marker034.Invoke((InstanceHolder03710.Call(this)), ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity, DuneHarbor.Call(this)));
        }
        public override ReviewBase.Transitions Transitions
        {
            get
            {
                // The per-type mapping applies only when SingletonHolder1426.Call on the doer's
                // m_drf returns true. Otherwise every timer type yields 20093, one past the
                // highest mapped code.
                if (SingletonHolder1426.Call(ref review.m_doer.m_drf))
                {
                    return AtimerReviewStep.AtimerTypeToTransition(review.m_type);
                }
                return (ReviewBase.Transitions)20093;
            }
        }

        /// <summary>
        /// Listed timer types map to 20082 through 20092 in case order; for example, AREA_DISARMED
        /// gives 20084 and PULSE_TRIGGER gives 20092. An unlisted value gives 1019. This switch
        /// runs only when the check in Transitions passes.
        /// </summary>
        internal static ReviewBase.Transitions AtimerTypeToTransition(RV_ATIMER_TYPE_T e)
        {
            switch (e)
            {
                case RV_ATIMER_TYPE_T.EXIT_TREE:
                    return (ReviewBase.Transitions)20082;
                case RV_ATIMER_TYPE_T.AREA_ARMED:
                    return (ReviewBase.Transitions)20083;
                case RV_ATIMER_TYPE_T.AREA_DISARMED:
                    return (ReviewBase.Transitions)20084;
                case RV_ATIMER_TYPE_T.ANY_ACCESS_ON_AREA:
                    return (ReviewBase.Transitions)20085;
                case RV_ATIMER_TYPE_T.LIFT_FLOORS_EXIT_TREE:
                    return (ReviewBase.Transitions)20086;
                case RV_ATIMER_TYPE_T.ALARM_ACTIVE:
                    return (ReviewBase.Transitions)20087;
                case RV_ATIMER_TYPE_T.MANUAL_ARM_DISARMED:
                    return (ReviewBase.Transitions)20088;
                case RV_ATIMER_TYPE_T.DOOR_OPENED:
                    return (ReviewBase.Transitions)20089;
                case RV_ATIMER_TYPE_T.IMODE_AREA_DISARMED:
                    return (ReviewBase.Transitions)20090;
                case RV_ATIMER_TYPE_T.ACCESS_RULE:
                    return (ReviewBase.Transitions)20091;
                case RV_ATIMER_TYPE_T.PULSE_TRIGGER:
                    return (ReviewBase.Transitions)20092;
                default:
                    return (ReviewBase.Transitions)1019;
            }
        }
    }

    public sealed class GtimerReviewStep : ReviewProcessor
    {
        private ReviewContext context;
        private GTIMER_REV_T review;
        public GtimerReviewStep(ReviewContext reviewContext)
        {
            context = reviewContext;
            review = reviewContext.Record.m_rdata.m_gtimer_rev;
        }
        public override void Execute()
        {
            // The subject is the general timer in m_gtimer, resolved to a GeneralTimer entity.
            // Transitions ignores the review content and always returns 20094.
            SingletonHolder1292.Invoke((InstanceHolder03710.Call(this)), ReviewProcessor.ResolveStructEntity<GTIMER_T, GeneralTimer>(ref review.m_gtimer, DuneHarbor.Call(this)));
            Marker034.Invoke((InstanceHolder03710.Call(this)), ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity, DuneHarbor.Call(this)));
        }
        public override ReviewBase.Transitions Transitions
        {
            get
            {
                return (ReviewBase.Transitions)20094;
            }
        }
    }

    public sealed class GvarReviewStep : ReviewProcessor
    {
        private ReviewContext context;
        private GVAR_REV_T review;
        public GvarReviewStep(ReviewContext reviewContext)
        {
            context = reviewContext;
            review = reviewContext.Record.m_rdata.m_gvar_rev;
        }
        public override void Execute()
        {
            // Same shape as GtimerReviewStep, except that m_gvar is resolved to a GeneralVariable
            // and the fixed transition is 20097.
            SingletonHolder1292.Invoke((InstanceHolder03710.Call(this)), ReviewProcessor.ResolveStructEntity<GVAR_T, GeneralVariable>(ref review.m_gvar, DuneHarbor.Call(this)));
            Marker034.Invoke((InstanceHolder03710.Call(this)), ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity, DuneHarbor.Call(this)));
        }
        public override ReviewBase.Transitions Transitions
        {
            get
            {
                return (ReviewBase.Transitions)20097;
            }
        }
    }

    public sealed class AirconReviewStep : ReviewProcessor
    {
        private ReviewContext context;
        private AIRCON_REV_T review;
        public AirconReviewStep(ReviewContext reviewContext)
        {
            context = reviewContext;
            review = reviewContext.Record.m_rdata.m_aircon_rev;
        }
        public override void Execute()
        {
            // Only one call is made here. The doer's resolved id is passed to
            // SingletonHolder1292.Invoke, the call the other steps use for their subject, and
            // Marker034.Invoke is not called.
            SingletonHolder1292.Invoke((InstanceHolder03710.Call(this)), ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity, DuneHarbor.Call(this)));
        }
        public override ReviewBase.Transitions Transitions
        {
            get
            {
                return (ReviewBase.Transitions)20104;
            }
        }
    }

    public sealed class SirenReviewStep : ReviewProcessor
    {
        private ReviewContext context;
        private SIREN_REV_T review;
        public SirenReviewStep(ReviewContext reviewContext)
        {
            context = reviewContext;
            review = reviewContext.Record.m_rdata.m_siren_rev;
        }
        public override void Execute()
        {
            // The siren id is resolved from the module type and module number carried in m_siren
            // rather than from an entity struct.
            SingletonHolder1292.Invoke((InstanceHolder03710.Call(this)), ReviewProcessor.ResolveModuleId(DuneHarbor.Call(this), review.m_siren.m_mod_type, review.m_siren.m_mod_num));
            Marker034.Invoke((InstanceHolder03710.Call(this)), ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity, DuneHarbor.Call(this)));
        }
        public override ReviewBase.Transitions Transitions
        {
            get
            {
                // Any tone other than zero gives 20105, and a zero tone gives 20106.
                if (review.m_tone != (SIREN_TONE_T)0)
                {
                    return (ReviewBase.Transitions)20105;
                }
                return (ReviewBase.Transitions)20106;
            }
        }
    }

    public sealed class ModReviewStep : ReviewProcessor
    {
        private ReviewContext context;
        private MOD_REV_T review;

        public ModReviewStep(ReviewContext reviewContext)
        {
            context = reviewContext;
            review = reviewContext.Record.m_rdata.m_mod_rev;
        }
        public override void Execute()
        {
            // Only a subject is set: the module id built from m_mod_type and m_module_num. This
            // record kind makes no doer call.
            SingletonHolder1292.Invoke((InstanceHolder03710.Call(this)), ReviewProcessor.ResolveModuleId(DuneHarbor.Call(this), review.m_mod_type, review.m_module_num));
        }
        public override ReviewBase.Transitions Transitions
        {
            get
            {
                return ModReviewStep.ModMsgToTransition(review.m_msg);
            }
        }

        /// <summary>
        /// Maps module messages to codes. Most run from 20034 to 20047 in case order, skipping the
        /// two PIN cases, which return the low values 53 and 52. For example, ARMED gives 20037 and
        /// REC_CODE_PIN_ONLY_PRESSED gives 20039. An unlisted message gives 1006.
        /// </summary>
        internal static ReviewBase.Transitions ModMsgToTransition(MOD_MSG_T e)
        {
            switch (e)
            {
                case MOD_MSG_T.BUT_PRESSED:
                    return (ReviewBase.Transitions)20034;
                case MOD_MSG_T.REC_CODE_BUT_PRESSED:
                    return (ReviewBase.Transitions)20035;
                case MOD_MSG_T.KEYPRESSED:
                    return (ReviewBase.Transitions)20036;
                case MOD_MSG_T.ARMED:
                    return (ReviewBase.Transitions)20037;
                case MOD_MSG_T.DISARMED:
                    return (ReviewBase.Transitions)20038;
                case MOD_MSG_T.PIN_ONLY_PRESSED:
                    return (ReviewBase.Transitions)53;
                case MOD_MSG_T.PIN_THEN_BADGE_PRESSED:
                    return (ReviewBase.Transitions)52;
                case MOD_MSG_T.REC_CODE_PIN_ONLY_PRESSED:
                    return (ReviewBase.Transitions)20039;
                case MOD_MSG_T.ARM_REPLY:
                    return (ReviewBase.Transitions)20040;
                case MOD_MSG_T.EKEY_CANCELLED:
                    return (ReviewBase.Transitions)20041;
                case MOD_MSG_T.KEYPRESSED_NOKEY:
                    return (ReviewBase.Transitions)20042;
                case MOD_MSG_T.REAL_ARM:
                    return (ReviewBase.Transitions)20043;
                case MOD_MSG_T.REGISTER_SCAN:
                    return (ReviewBase.Transitions)20044;
                case MOD_MSG_T.REC_CODE_SCAN:
                    return (ReviewBase.Transitions)20045;
                case MOD_MSG_T.STACK_TRIGGERED:
                    return (ReviewBase.Transitions)20046;
                case MOD_MSG_T.FINGERPRINT:
                    return (ReviewBase.Transitions)20047;
                default:
                    return (ReviewBase.Transitions)1006;
            }
        }
    }
}
