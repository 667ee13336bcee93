/*
 * Turns one kind of review record each into linked entities and a transition value, through a set
 * of sealed ReviewProcessor subclasses. Each constructor keeps the ReviewContext and, in all but
 * PlaceholderReview, reads its own member of e.Record.m_rdata into m_specialisedData, which
 * Execute and Transitions then read. Execute resolves ids from that data and hands each result to
 * a holder's Apply, always with InstanceHolder03710.Invoke(this) as the first argument.
 * Transitions chooses a ReviewBase.Transitions value, either fixed per class or picked from a
 * field of the record. Execute bodies left empty attach nothing and report only the transition.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
	public sealed class CgiReview : ReviewProcessor
	{
		/// <summary>
		/// Resolves m_user into a User entity and hands it to SingletonHolder1292; no other entity
		/// is attached.
		/// </summary>
		public override void Execute()
		{
			SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this), ResolveStructEntity<USERID_T, User>(ref m_specialisedData.m_user, DuneHarbor.Invoke(this)));
		}

		/// <summary>
		/// Splits the record by what SelfHolder1102 reads from m_user.m_etf: any non-default
		/// ENTITY_ENUM_T result gives obj_type_created_deleted, and the default value gives
		/// obj_type_edited.
		/// </summary>
		public override ReviewBase.Transitions Transitions
		{
			get
			{
				if (SelfHolder1102.Invoke(ref m_specialisedData.m_user.m_etf) != default(ENTITY_ENUM_T))
					return ReviewBase.Transitions.obj_type_created_deleted;

				return ReviewBase.Transitions.obj_type_edited;
			}
		}

		/// <summary>
		/// Reads m_cgi_rev from the record, so Execute and Transitions work on this member only.
		/// </summary>
		public CgiReview(ReviewContext e)
		{
			m_context = e;
			m_specialisedData = e.Record.m_rdata.m_cgi_rev;
		}

		private ReviewContext m_context;

		private CGI_REVIEW_T m_specialisedData;
	}

	public sealed class DoorSetupReview : ReviewProcessor
	{
		/// <summary>
		/// Attaches two entities: a door-side id built by Holder003, then the Auxiliary resolved
		/// from m_aux.
		/// </summary>
		public override void Execute()
		{
			// Holder003 takes a ushort as its first argument, so the SelfHolder65 result is cast
			// down to that width before it is combined with EntityType.Aux and the converted
			// m_door value.
			SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this), Holder003.Invoke((ushort)SelfHolder65.Apply(DuneHarbor.Invoke(this)), EntityType.Aux, SingletonHolder0510.Invoke(m_specialisedData.m_door)));
			Marker034.Apply(InstanceHolder03710.Invoke(this), ResolveStructEntity<AUX_T, Auxiliary>(ref m_specialisedData.m_aux, DuneHarbor.Invoke(this)));
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				// The transition is fixed and does not depend on anything in the door setup
				// record.
				return ReviewBase.Transitions.door_setup_changed;
			}
		}

		public DoorSetupReview(ReviewContext e)
		{
			m_context = e;
			m_specialisedData = e.Record.m_rdata.m_door_setup_rev;
		}

		private ReviewContext m_context;

		private DOOR_SETUP_REV_T m_specialisedData;
	}

	public sealed class AreaCountReview : ReviewProcessor
	{
		/// <summary>
		/// Pairs the Area created from the converted m_area number with the Input resolved from
		/// m_input, in that order of holders.
		/// </summary>
		public override void Execute()
		{
			SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this), CreateEntity<Area>(AlderAnchor.Invoke(m_specialisedData.m_area), DuneHarbor.Invoke(this)));
			Marker034.Apply(InstanceHolder03710.Invoke(this), ResolveStructEntity<INPUT_T, Input>(ref m_specialisedData.m_input, DuneHarbor.Invoke(this)));
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				return ReviewBase.Transitions.edited_area_count;
			}
		}

		public AreaCountReview(ReviewContext e)
		{
			m_context = e;
			m_specialisedData = e.Record.m_rdata.m_area_count_rev;
		}

		private ReviewContext m_context;

		private AREA_COUNT_REV_T m_specialisedData;
	}

	public sealed class SystemMessageReview : ReviewProcessor
	{
		/// <summary>
		/// Attaches no entities; the record only feeds the message type that Transitions maps.
		/// </summary>
		public override void Execute()
		{
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				return MapSystemMessageTransition(m_specialisedData.m_type);
			}
		}

		/// <summary>
		/// Maps eight system message kinds one-to-one onto transitions. Every other value,
		/// including any added later to RT_SYSTEM_MSG_T, falls to the default and is reported as
		/// obj_created, e.g. RT_SYSTEM_MSG_CARD_TEST gives card_test but an unlisted type gives
		/// obj_created.
		/// </summary>
		internal static ReviewBase.Transitions MapSystemMessageTransition(RT_SYSTEM_MSG_T e)
		{
			switch (e)
			{
			case RT_SYSTEM_MSG_T.RT_SYSTEM_MSG_TGT_RESTART_PLATFORM:
				return ReviewBase.Transitions.target_restart;
			case RT_SYSTEM_MSG_T.RT_SYSTEM_MSG_USER_LOGIN:
				return ReviewBase.Transitions.user_login;
			case RT_SYSTEM_MSG_T.RT_SYSTEM_MSG_SERVER_START:
				return ReviewBase.Transitions.server_start;
			case RT_SYSTEM_MSG_T.RT_SYSTEM_MSG_USER_LOGIN_FAILED:
				return ReviewBase.Transitions.user_login_failed;
			case RT_SYSTEM_MSG_T.RT_SYSTEM_MSG_CLIENT_START:
				return ReviewBase.Transitions.client_start;
			case RT_SYSTEM_MSG_T.RT_SYSTEM_MSG_CARD_TEST:
				return ReviewBase.Transitions.card_test;
			case RT_SYSTEM_MSG_T.RT_SYSTEM_MSG_USER_LOGOFF:
				return ReviewBase.Transitions.user_logoff;
			case RT_SYSTEM_MSG_T.RT_SYSTEM_MSG_USER_LOGIN_REMOTE:
				return ReviewBase.Transitions.user_login_remote;
			default:
				return ReviewBase.Transitions.obj_created;
			}
		}

		public SystemMessageReview(ReviewContext e)
		{
			m_context = e;
			m_specialisedData = e.Record.m_rdata.m_system_msg_rev;
		}

		private ReviewContext m_context;

		private SYSTEM_MSG_REV_T m_specialisedData;
	}

	public sealed class XmitNewInputReview : ReviewProcessor
	{
		/// <summary>
		/// Passes ReviewTypes.XmitInputChg2 to InstanceHolder0599.Apply when the processor is
		/// reset.
		/// </summary>
		public override void Reset()
		{
			InstanceHolder0599.Apply(InstanceHolder03710.Invoke(this), ReviewBase.ReviewTypes.XmitInputChg2);
		}

		/// <summary>
		/// Fills four holders: the resolved Input, the Area id found from m_area_num, the
		/// ProcessGroup id built from m_pgrp_rec, and a boxed flag.
		/// </summary>
		public override void Execute()
		{
			SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this), ResolveStructEntity<INPUT_T, Input>(ref m_specialisedData.m_input, DuneHarbor.Invoke(this)));
			Marker034.Apply(InstanceHolder03710.Invoke(this), ResolveEntityId(DuneHarbor.Invoke(this), EntityType.Area, AlderAnchor.Invoke(m_specialisedData.m_area_num)));
			AreaRecorder.Apply(InstanceHolder03710.Invoke(this), EntityAddressing.BuildIdFromType(typeof(ProcessGroup), DeviceSentinel.Invoke(m_specialisedData.m_pgrp_rec), DuneHarbor.Invoke(this)));
			// The flag is true only when SingletonHolder1152 reads m_type as
			// RV_XMIT_INPUT_CHT_WAS_T; every other change type stores false.
			SingletonHolder1244.Apply(InstanceHolder03710.Invoke(this), (object)(SingletonHolder1152.Invoke(ref m_specialisedData.m_type) == RV_XMIT_INPUT_CHT_T.RV_XMIT_INPUT_CHT_WAS_T));
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				// Leaves the choice of transition to XmitInputReviewAction.MapXmitInputState,
				// keyed on m_global_state_id.
				return XmitInputReviewAction.MapXmitInputState(m_specialisedData.m_global_state_id);
			}
		}

		public XmitNewInputReview(ReviewContext e)
		{
			m_context = e;
			m_specialisedData = e.Record.m_rdata.m_xmit_new_input_rev;
		}

		private ReviewContext m_context;

		private XMIT_NEW_INPUT_REV_T m_specialisedData;
	}

	/// <summary>
	/// Takes any record with no handler of its own: it reads no record data, attaches nothing, and
	/// always reports unhandled_review.
	/// </summary>
	public sealed class PlaceholderReview : ReviewProcessor
	{
		public override void Execute()
		{
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				return ReviewBase.Transitions.unhandled_review;
			}
		}

		public PlaceholderReview(ReviewContext e)
		{
			m_context = e;
		}

		private ReviewContext m_context;
	}

	public sealed class OsdpInfoReview : ReviewProcessor
	{
		/// <summary>
		/// Builds the module id from m_mod_type and the converted m_mod_num, and attaches it
		/// through SingletonHolder1292.
		/// </summary>
		public override void Execute()
		{
			SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this), ResolveModuleId(DuneHarbor.Invoke(this), m_specialisedData.m_mod_type, InstanceHolder0735.Invoke(m_specialisedData.m_mod_num)));
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				// A false result from SingletonHolder1464 on m_flags gives osdp_info_cleared; true
				// gives osdp_info_set.
				if (!SingletonHolder1464.Invoke(ref m_specialisedData.m_flags))
				{
					return ReviewBase.Transitions.osdp_info_cleared;
				}
				return ReviewBase.Transitions.osdp_info_set;
			}
		}

		public OsdpInfoReview(ReviewContext e)
		{
			m_context = e;
			m_specialisedData = e.Record.m_rdata.m_osdp_info_rev;
		}

		private ReviewContext m_context;

		private RT_OSDP_INFO_T m_specialisedData;
	}

	public sealed class PeerReview : ReviewProcessor
	{
		/// <summary>
		/// Peer records attach no entities and always report the PeerReview transition.
		/// </summary>
		public override void Execute()
		{
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				return ReviewBase.Transitions.PeerReview;
			}
		}

		public PeerReview(ReviewContext e)
		{
			m_context = e;
			m_specialisedData = e.Record.m_rdata.m_peer_rev;
		}

		private ReviewContext m_context;

		private PEER_REVIEW_T m_specialisedData;
	}

	public sealed class LicenseUsageReview : ReviewProcessor
	{
		/// <summary>
		/// License usage records attach no entities and always report LicenseUsage.
		/// </summary>
		public override void Execute()
		{
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				return ReviewBase.Transitions.LicenseUsage;
			}
		}

		public LicenseUsageReview(ReviewContext e)
		{
			m_context = e;
			m_specialisedData = e.Record.m_rdata.m_license_usage_rev;
		}

		private ReviewContext m_context;

		private LICENSE_USAGE_REV_T m_specialisedData;
	}

	public sealed class LiftCallReview : ReviewProcessor
	{
		/// <summary>
		/// Creates the LiftCar from the converted m_lift value and then the LiftFloor from the
		/// converted m_floor value, each going to its own holder.
		/// </summary>
		public override void Execute()
		{
			SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this), CreateEntity<LiftCar>(InstanceHolder1343.Invoke(m_specialisedData.m_lift), DuneHarbor.Invoke(this)));
			Marker034.Apply(InstanceHolder03710.Invoke(this), CreateEntity<LiftFloor>(Sentinel0662.Invoke(m_specialisedData.m_floor), DuneHarbor.Invoke(this)));
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				return ReviewBase.Transitions.floor_called;
			}
		}

		public LiftCallReview(ReviewContext e)
		{
			m_context = e;
			m_specialisedData = e.Record.m_rdata.m_lift_call_rev;
		}

		private ReviewContext m_context;

		private LIFT_CALL_REV_T m_specialisedData;
	}

	public sealed class AlogAuxReview : ReviewProcessor
	{
		/// <summary>
		/// Attaches the Auxiliary, then the id of the doer resolved from m_doer.m_entity, then the
		/// value NectarGate reads from m_cal_alog.
		/// </summary>
		public override void Execute()
		{
			SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this), ResolveStructEntity<AUX_T, Auxiliary>(ref m_specialisedData.m_aux, DuneHarbor.Invoke(this)));
			Marker034.Apply(InstanceHolder03710.Invoke(this), ResolveEntityIdFromEntity(ref m_specialisedData.m_doer.m_entity, DuneHarbor.Invoke(this)));
			InstanceHolder352.Apply(InstanceHolder03710.Invoke(this), NectarGate.Invoke(m_specialisedData.m_cal_alog));
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				return ReviewBase.Transitions.alog_aux_changed;
			}
		}

		public AlogAuxReview(ReviewContext e)
		{
			m_context = e;
			m_specialisedData = e.Record.m_rdata.m_alog_aux_rev;
		}

		private ReviewContext m_context;

		private ALOG_AUX_REV_T m_specialisedData;
	}

	public sealed class ReportedReview : ReviewProcessor
	{
		/// <summary>
		/// Reported records attach no entities and always report the reported transition.
		/// </summary>
		public override void Execute()
		{
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				return ReviewBase.Transitions.reported;
			}
		}

		public ReportedReview(ReviewContext e)
		{
			m_context = e;
			m_specialisedData = e.Record.m_rdata.m_reported_rev;
		}

		private ReviewContext m_context;

		private REPORTED_REV_T m_specialisedData;
	}

	public sealed class SkyReview : ReviewProcessor
	{
		public override ReviewBase.Transitions Transitions
		{
			get
			{
				return ReviewBase.Transitions.sky_review;
			}
		}

		/// <summary>
		/// Nothing is attached for sky records; only the fixed sky_review transition comes out.
		/// </summary>
		public override void Execute()
		{
		}

		public SkyReview(ReviewContext e)
		{
			m_context = e;
			m_specialisedData = e.Record.m_rdata.m_sky_rev;
		}

		private ReviewContext m_context;

		private SKY_REV_T m_specialisedData;
	}

	public sealed class LocationChangeReview : ReviewProcessor
	{
		/// <summary>
		/// Marks the review as containing a user state change before Execute runs.
		/// </summary>
		public override void Reset()
		{
			((ReviewBase)InstanceHolder03710.Invoke(this)).m_containsUserStateChange = true;
		}

		public override void Execute()
		{
			// The user goes in the first link slot, and the new area and location fill the later
			// slots.
			SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this), ResolveStructEntity<USERID_T, User>(ref m_specialisedData.m_user, DuneHarbor.Invoke(this)));
			// The new area goes to AreaRecorder, and the location to InstanceHolder0696 through
			// ResolveItemId, which takes no DuneHarbor argument unlike the other resolvers here.
			AreaRecorder.Apply(InstanceHolder03710.Invoke(this), CreateEntity<Area>(AlderAnchor.Invoke(m_specialisedData.m_new_area), DuneHarbor.Invoke(this)));
			InstanceHolder0696.Apply(InstanceHolder03710.Invoke(this), ResolveItemId(EntityType.Location, Singleton034.Invoke(m_specialisedData.m_new_location)));
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				return ReviewBase.Transitions.location_changed;
			}
		}

		public LocationChangeReview(ReviewContext e)
		{
			m_context = e;
			m_specialisedData = e.Record.m_rdata.m_location_rev;
		}

		private ReviewContext m_context;

		private LOC_CNG_REV_T m_specialisedData;
	}

	public sealed class UserCreateDeleteReview : ReviewProcessor
	{
		/// <summary>
		/// Attaches the User resolved from m_user, then the doer resolved from m_doer.m_entity.
		/// </summary>
		public override void Execute()
		{
			SingletonHolder1292.Apply(InstanceHolder03710.Invoke(this), ResolveStructEntity<USERID_T, User>(ref m_specialisedData.m_user, DuneHarbor.Invoke(this)));
			Marker034.Apply(InstanceHolder03710.Invoke(this), ResolveEntityIdFromEntity(ref m_specialisedData.m_doer.m_entity, DuneHarbor.Invoke(this)));
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				// Returns user_created for every record of this kind; nothing in m_specialisedData
				// is consulted.
				return ReviewBase.Transitions.user_created;
			}
		}

		public UserCreateDeleteReview(ReviewContext e)
		{
			m_context = e;
			m_specialisedData = e.Record.m_rdata.m_user_rev;
		}

		private ReviewContext m_context;

		private USER_CREATE_DELETE_REV_T m_specialisedData;
	}
}
