/*
 * Each sealed task wraps one kind of review record from a ReviewContext, picking its payload out
 * of Record.m_rdata in the constructor. Execute resolves identifiers in that payload into entities
 * through ReviewProcessor helpers and hands each result to a setter such as
 * SingletonHolder1292.Set, always paired with InstanceHolder03710.Get(this). The Transitions
 * property turns a status field of the payload into a ReviewBase.Transitions value, mostly through
 * a static switch that falls back to a generic value for the record kind. Transitions reads only
 * the payload, so it returns the same value whether or not Execute has run.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
	public sealed class SimCardReviewTask : ReviewProcessor
	{
		private ReviewContext context;

		/// <summary>
		/// SIM card payload; Transitions derives its result from its m_type.
		/// </summary>
		private SIM_CARD_REVIEW_T review;

		public SimCardReviewTask(ReviewContext reviewContext)
		{
			context = reviewContext;
			// Each task's constructor reads only the m_rdata member matching its own record kind;
			// the other tasks below follow the same pattern.
			review = reviewContext.Record.m_rdata.m_sim_card_rev;
		}

		/// <summary>
		/// Evaluated on every read, so it reflects review.m_type at that moment.
		/// </summary>
		public override ReviewBase.Transitions Transitions => MapSimCardTransition(review.m_type);

		public override void Execute()
		{
		}

		/// <summary>
		/// Each listed license state gets its own transition, e.g. SIM_LICENSE_WARNING gives
		/// JELIOT_RV_SIMCARD_SIM_LICENSE_WARNING. Any other value, including one not named here,
		/// falls back to JELIOT_RV_SIMCARD. Being static, it can be called without a task instance.
		/// </summary>
		internal static ReviewBase.Transitions MapSimCardTransition(SIM_LICENSE_REVIEW_T licenseState)
		{
			return licenseState switch
			{
				SIM_LICENSE_REVIEW_T.SIM_LICENSE_NOTPERMITTED => ReviewBase.Transitions.JELIOT_RV_SIMCARD_SIM_LICENSE_NOTPERMITTED, 
				SIM_LICENSE_REVIEW_T.SIM_LICENSE_TRIALACTIVE => ReviewBase.Transitions.JELIOT_RV_SIMCARD_SIM_LICENSE_TRIALACTIVE, 
				SIM_LICENSE_REVIEW_T.SIM_LICENSE_ACTIVE => ReviewBase.Transitions.JELIOT_RV_SIMCARD_SIM_LICENSE_ACTIVE, 
				SIM_LICENSE_REVIEW_T.SIM_LICENSE_WARNING => ReviewBase.Transitions.JELIOT_RV_SIMCARD_SIM_LICENSE_WARNING, 
				SIM_LICENSE_REVIEW_T.SIM_LICENSE_EXPIRED => ReviewBase.Transitions.JELIOT_RV_SIMCARD_SIM_LICENSE_EXPIRED, 
				_ => ReviewBase.Transitions.JELIOT_RV_SIMCARD, 
			};
		}
	}
	public sealed class ModExtrasReviewTask : ReviewProcessor
	{
		private ReviewContext context;

		private MOD_EXTRAS_REV_T review;

		public ModExtrasReviewTask(ReviewContext reviewContext)
		{
			context = reviewContext;
			review = reviewContext.Record.m_rdata.m_mod_extras_rev;
		}

		public override void Execute()
		{
			// The module is found from its type and number on the controller returned by
			// DuneHarbor.Get(this). The doer entity is then resolved separately; the two results
			// go to different setters.
			SingletonHolder1292.Set(InstanceHolder03710.Get(this), ReviewProcessor.ResolveModuleId(DuneHarbor.Get(this), review.m_mod_type, review.m_module_num));
			Marker034.Set(InstanceHolder03710.Get(this), ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity, DuneHarbor.Get(this)));
		}

		public override ReviewBase.Transitions Transitions => MapModExtrasTransition(review.m_msg);

		/// <summary>
		/// Seven messages are listed; any other value yields RV_MODEXTRASEVENT. A new
		/// MOD_EXTRAS_MSG_T member needs its own arm here, or it takes that fallback.
		/// </summary>
		internal static ReviewBase.Transitions MapModExtrasTransition(MOD_EXTRAS_MSG_T message)
		{
			return message switch
			{
				MOD_EXTRAS_MSG_T.EXTRAS_MSG_MODERPT => ReviewBase.Transitions.RV_MODEXTRASEVENT_MOD_MODERPT, 
				MOD_EXTRAS_MSG_T.EXTRAS_MSG_MODMATCH => ReviewBase.Transitions.RV_MODEXTRASEVENT_MOD_MODMATCH, 
				MOD_EXTRAS_MSG_T.EXTRAS_MSG_MODMISMATCH => ReviewBase.Transitions.RV_MODEXTRASEVENT_MOD_MODMISMATCH, 
				MOD_EXTRAS_MSG_T.EXTRAS_MSG_MODFAIL => ReviewBase.Transitions.RV_MODEXTRASEVENT_MOD_MODFAIL, 
				MOD_EXTRAS_MSG_T.EXTRAS_MSG_INTFAIL => ReviewBase.Transitions.RV_MODEXTRASEVENT_MOD_INTFAIL, 
				MOD_EXTRAS_MSG_T.EXTRAS_MSG_MODPOWER_FAIL => ReviewBase.Transitions.RV_MODEXTRASEVENT_MOD_MODPOWER_FAIL, 
				MOD_EXTRAS_MSG_T.EXTRAS_MSG_MODPOWER_OK => ReviewBase.Transitions.RV_MODEXTRASEVENT_MOD_MODPOWER_OK, 
				_ => ReviewBase.Transitions.RV_MODEXTRASEVENT, 
			};
		}
	}
	public sealed class LogInputReviewTask : ReviewProcessor
	{
		private ReviewContext context;

		private LOG_INPUT_REV_T review;

		public LogInputReviewTask(ReviewContext reviewContext)
		{
			context = reviewContext;
			review = reviewContext.Record.m_rdata.m_log_inp_rev;
		}

		public override void Execute()
		{
			// Resolves the input this log record refers to, then stores the numeric reading from
			// GetLogValue under InstanceHolder352.
			SingletonHolder1292.Set(InstanceHolder03710.Get(this), ReviewProcessor.ResolveStructEntity<INPUT_T, IXLAVO.Integriti.DbObjects.Input>(ref review.m_input, DuneHarbor.Get(this)));
			InstanceHolder352.Set(InstanceHolder03710.Get(this), GetLogValue(ref review, DuneHarbor.Get(this)));
		}

		/// <summary>
		/// Picks the field that matches the log type. For example, LOG_INPUT_COUNT with m_count 12
		/// returns 12.0, and LOG_INPUT_ANALOG returns m_cal_alog. Every other type returns 0.0, so
		/// a zero result does not by itself tell a zero count apart from an unhandled type.
		/// </summary>
		private static double GetLogValue(ref LOG_INPUT_REV_T logReview, Controller controller)
		{
			if (logReview.m_type == RV_LOG_INPUT_T.LOG_INPUT_COUNT)
			{
				return logReview.m_count;
			}
			if (logReview.m_type == RV_LOG_INPUT_T.LOG_INPUT_ANALOG)
			{
				return logReview.m_cal_alog;
			}
			return 0.0;
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				// Any nonzero flag, e.g. 1 or 255, selects the unlicensed transition, and only
				// zero gives MULTI_OP. m_type plays no part in this choice.
				if (review.m_unlicensed != 0)
				{
					return ReviewBase.Transitions.JELIOT_RV_INPUT_LOG_INP_UNLICENSED_PHY;
				}
				return ReviewBase.Transitions.JELIOT_RV_INPUT_LOG_INP_MULTI_OP;
			}
		}
	}
	public sealed class LiftEnableReviewTask : ReviewProcessor
	{
		private ReviewContext context;

		private LIFT_ENABLE_REV_T review;

		public LiftEnableReviewTask(ReviewContext reviewContext)
		{
			context = reviewContext;
			review = reviewContext.Record.m_rdata.m_lift_enable_rev;
		}

		public override void Execute()
		{
			// The lift car is built from the id that InstanceHolder1343.Get extracts from m_lift.
			SingletonHolder1292.Set(InstanceHolder03710.Get(this), ReviewProcessor.CreateEntity<LiftCar>(InstanceHolder1343.Get(review.m_lift), DuneHarbor.Get(this)));
			// The user is resolved only for LOCK_FMAP_TYPE_SET. For NORMAL, CLEAR or any other
			// type, this task leaves Marker034 unset.
			if (review.m_fmap_type == FMAP_TYPE_T.LOCK_FMAP_TYPE_SET)
			{
				Marker034.Set(InstanceHolder03710.Get(this), ReviewProcessor.ResolveStructEntity<USERID_T, User>(ref review.m_user, DuneHarbor.Get(this)));
			}
		}

		public override ReviewBase.Transitions Transitions => MapFmapTransition(review.m_fmap_type);

		/// <summary>
		/// Three map types have their own transitions; any other value yields
		/// JELIOT_RV_LIFT_ENABLE.
		/// </summary>
		internal static ReviewBase.Transitions MapFmapTransition(FMAP_TYPE_T fmapType)
		{
			return fmapType switch
			{
				FMAP_TYPE_T.LOCK_FMAP_TYPE_NORMAL => ReviewBase.Transitions.JELIOT_RV_LIFT_ENABLE_LOCK_FMAP_TYPE_NORMAL, 
				FMAP_TYPE_T.LOCK_FMAP_TYPE_SET => ReviewBase.Transitions.JELIOT_RV_LIFT_ENABLE_LOCK_FMAP_TYPE_SET, 
				FMAP_TYPE_T.LOCK_FMAP_TYPE_CLEAR => ReviewBase.Transitions.JELIOT_RV_LIFT_ENABLE_LOCK_FMAP_TYPE_CLEAR, 
				_ => ReviewBase.Transitions.JELIOT_RV_LIFT_ENABLE, 
			};
		}
	}
	public sealed class LiftButtonReviewTask : ReviewProcessor
	{
		private ReviewContext context;

		private LIFT_BUTTON_REV_T review;

		public LiftButtonReviewTask(ReviewContext reviewContext)
		{
			context = reviewContext;
			review = reviewContext.Record.m_rdata.m_lift_button_rev;
		}

		public override void Execute()
		{
			// Four separate lookups, each stored through its own setter: module, user, lift car,
			// then floor. They do not depend on one another's results.
			SingletonHolder1292.Set(InstanceHolder03710.Get(this), ReviewProcessor.ResolveModuleId(DuneHarbor.Get(this), ref review.m_module));
			Marker034.Set(InstanceHolder03710.Get(this), ReviewProcessor.ResolveStructEntity<USERID_T, User>(ref review.m_user, DuneHarbor.Get(this)));
			AreaRecorder.Set(InstanceHolder03710.Get(this), ReviewProcessor.CreateEntity<LiftCar>(InstanceHolder1343.Get(review.m_lift), DuneHarbor.Get(this)));
			// The floor id comes from Sentinel0662.Get(review.m_floor), which turns the raw floor
			// field into the key CreateEntity<LiftFloor> expects.
			SingletonHolder892.Set(InstanceHolder03710.Get(this), ReviewProcessor.CreateEntity<LiftFloor>(Sentinel0662.Get(review.m_floor), DuneHarbor.Get(this)));
		}

		public override ReviewBase.Transitions Transitions => MapButtonFeedbackTransition(review.m_fback_type);

		/// <summary>
		/// Four feedback states map one-to-one; anything else yields JELIOT_RV_LIFT_BUTTON.
		/// </summary>
		internal static ReviewBase.Transitions MapButtonFeedbackTransition(BUTTON_FBACK_T feedback)
		{
			return feedback switch
			{
				BUTTON_FBACK_T.LIFT_BUTTON_REQ_PENDING => ReviewBase.Transitions.JELIOT_RV_LIFT_BUTTON_LIFT_BFBACK_REQ_PENDING, 
				BUTTON_FBACK_T.LIFT_BUTTON_REQ_GRANTED => ReviewBase.Transitions.JELIOT_RV_LIFT_BUTTON_LIFT_BFBACK_REQ_GRANTED, 
				BUTTON_FBACK_T.LIFT_BUTTON_REQ_REFUSED => ReviewBase.Transitions.JELIOT_RV_LIFT_BUTTON_LIFT_BFBACK_REQ_REFUSED, 
				BUTTON_FBACK_T.LIFT_BUTTON_REQ_SERVED => ReviewBase.Transitions.JELIOT_RV_LIFT_BUTTON_LIFT_BFBACK_REQ_SERVED, 
				_ => ReviewBase.Transitions.JELIOT_RV_LIFT_BUTTON, 
			};
		}
	}
	public sealed class LiftFloorReviewTask : ReviewProcessor
	{
		private ReviewContext context;

		private FLOOR_REV_T review;

		public LiftFloorReviewTask(ReviewContext reviewContext)
		{
			context = reviewContext;
			review = reviewContext.Record.m_rdata.m_floor_rev;
		}

		public override void Execute()
		{
			// Builds the floor entity from m_floor_num by the same Sentinel0662 route the button
			// task uses.
			SingletonHolder1292.Set(InstanceHolder03710.Get(this), ReviewProcessor.CreateEntity<LiftFloor>(Sentinel0662.Get(review.m_floor_num), DuneHarbor.Get(this)));
			Marker034.Set(InstanceHolder03710.Get(this), ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity, DuneHarbor.Get(this)));
		}

		/// <summary>
		/// Constant transition; no payload field affects it.
		/// </summary>
		public override ReviewBase.Transitions Transitions => ReviewBase.Transitions.JELIOT_RV_LIFT_FLOOR_RV_FLOOR_NORMAL;
	}
	public sealed class InputReviewTask : ReviewProcessor
	{
		private ReviewContext context;

		private INPUT_REV_T review;

		public InputReviewTask(ReviewContext reviewContext)
		{
			context = reviewContext;
			review = reviewContext.Record.m_rdata.m_inp_rev;
		}

		public override void Execute()
		{
			// Same two-step resolution as the mod-extras task: the input first, then the doer
			// entity, each through its own setter.
			SingletonHolder1292.Set(InstanceHolder03710.Get(this), ReviewProcessor.ResolveStructEntity<INPUT_T, IXLAVO.Integriti.DbObjects.Input>(ref review.m_input, DuneHarbor.Get(this)));
			Marker034.Set(InstanceHolder03710.Get(this), ReviewProcessor.ResolveEntityIdFromEntity(ref review.m_doer.m_entity, DuneHarbor.Get(this)));
		}

		public override ReviewBase.Transitions Transitions => MapGlobalStateTransition(review.m_global_state_id);

		/// <summary>
		/// Sixteen states are paired by this table rather than by matching names, so
		/// GLOBAL_STATE_ORIENT yields JELIOT_RV_INPUT_GS_OPEN and GLOBAL_STATE_NONE yields
		/// JELIOT_RV_INPUT_GS_NORMAL. Change a pairing on both sides together. Unlisted states
		/// yield JELIOT_RV_INPUT.
		/// </summary>
		internal static ReviewBase.Transitions MapGlobalStateTransition(GLOBAL_STATES_T globalState)
		{
			return globalState switch
			{
				GLOBAL_STATES_T.GLOBAL_STATE_NONE => ReviewBase.Transitions.JELIOT_RV_INPUT_GS_NORMAL, 
				GLOBAL_STATES_T.GLOBAL_STATE_ALARM => ReviewBase.Transitions.JELIOT_RV_INPUT_GS_ALARM, 
				GLOBAL_STATES_T.GLOBAL_STATE_ORIENT => ReviewBase.Transitions.JELIOT_RV_INPUT_GS_OPEN, 
				GLOBAL_STATES_T.GLOBAL_STATE_RANGE => ReviewBase.Transitions.JELIOT_RV_INPUT_GS_CBREAK, 
				GLOBAL_STATES_T.GLOBAL_STATE_TAMPERL => ReviewBase.Transitions.JELIOT_RV_INPUT_GS_SHORT, 
				GLOBAL_STATES_T.GLOBAL_STATE_MASK => ReviewBase.Transitions.JELIOT_RV_INPUT_GS_MASKED, 
				GLOBAL_STATES_T.GLOBAL_STATE_FAULT => ReviewBase.Transitions.JELIOT_RV_INPUT_GS_FAULT, 
				GLOBAL_STATES_T.GLOBAL_STATE_TAMPERH => ReviewBase.Transitions.JELIOT_RV_INPUT_GS_RTE, 
				GLOBAL_STATES_T.GLOBAL_STATE_ZST_FAIL => ReviewBase.Transitions.JELIOT_RV_INPUT_GS_DURESS, 
				GLOBAL_STATES_T.GLOBAL_STATE_CRYPT_FAIL => ReviewBase.Transitions.JELIOT_RV_INPUT_GS_FORCED, 
				GLOBAL_STATES_T.GLOBAL_STATE_12 => ReviewBase.Transitions.JELIOT_RV_INPUT_GS_UNUSED, 
				GLOBAL_STATES_T.GLOBAL_STATE_POLL_FAIL => ReviewBase.Transitions.JELIOT_RV_INPUT_GS_AC_FAULT, 
				GLOBAL_STATES_T.GLOBAL_STATE_LOW_BATT => ReviewBase.Transitions.JELIOT_RV_INPUT_GS_LOW_BATT, 
				GLOBAL_STATES_T.GLOBAL_STATE_TAMPER => ReviewBase.Transitions.JELIOT_RV_INPUT_GS_T_TAMPERED, 
				GLOBAL_STATES_T.GLOBAL_STATE_SOAKING => ReviewBase.Transitions.JELIOT_RV_INPUT_GS_TA_SHUNT, 
				GLOBAL_STATES_T.GLOBAL_STATE_ISOLATE => ReviewBase.Transitions.JELIOT_RV_INPUT_GS_ISOLATED, 
				_ => ReviewBase.Transitions.JELIOT_RV_INPUT, 
			};
		}
	}
}
