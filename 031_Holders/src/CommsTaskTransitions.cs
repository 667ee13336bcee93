/*
 * Chooses the review transition for a comms-task revision and, when run, adds the entities that
 * revision refers to. The constructor keeps the context and the revision from its record. Execute
 * and Transitions both branch on IsLiftEmsReview, which holds when review type is 0, task type is
 * 6 and the EMS message is one of four listed codes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
	public sealed class CommsTaskTransitions : ReviewProcessor
	{
		public CommsTaskTransitions(ReviewContext e)
		{
			this.context = e;
			this.revision = e.Record.m_rdata.m_ct_rev;
		}

		/// <summary>
		/// Fills the shared set of four EMS message codes once, before the class is first used.
		/// </summary>
		static CommsTaskTransitions()
		{
			List<EMS_MESSAGE_T> messages = new List<EMS_MESSAGE_T>();
			messages.Add((EMS_MESSAGE_T)12);
			messages.Add((EMS_MESSAGE_T)15);
			messages.Add((EMS_MESSAGE_T)20);
			messages.Add((EMS_MESSAGE_T)23);
			CommsTaskTransitions.liftEmsMessages = messages;
		}

		public override void Execute()
		{
			// The comms task is added in every case, with its number cast down to a byte.
			this.Add(ReviewProcessor.CreateEntity<CommsTask>((byte)this.revision.m_ctask_num, this.Controller));
			if (this.IsLiftEmsReview)
			{
				// Only lift EMS reviews also add the lift car and the user named in the EMS
				// detail.
				this.Add(ReviewProcessor.CreateEntity<LiftCar>((byte)this.revision.m_detail.m_ems.m_common.m_lift.m_num, this.Controller));
				this.Add(ReviewProcessor.ResolveStructEntity<USERID_T, User>(ref this.revision.m_detail.m_ems.m_common.m_user_id, this.Controller));
			}
		}

		public override global::IXLAVO.Integriti.DbObjects.ReviewBase.Transitions Transitions
		{
			get
			{
				// Lift EMS is tested first because it is also a type-0 review and would otherwise
				// take the task-type mapping. For example, type 0, task type 6 with an unlisted
				// message gives MapCTypeToTransition(6), which is 20005. Review type 1 gives
				// 20000, and any other nonzero type gives 1005.
				if (this.IsLiftEmsReview)
				{
					return (ReviewBase.Transitions)20314;
				}
				if (this.revision.m_review_type == 0)
				{
					return MapCTypeToTransition((CTYPE_T)this.revision.m_ctask_type);
				}
				if (this.revision.m_review_type != (CTASK_REVIEW_TYPE_T)1)
				{
					return (ReviewBase.Transitions)1005;
				}
				return (ReviewBase.Transitions)20000;
			}
		}

		private bool IsLiftEmsReview
		{
			get
			{
				return this.revision.m_review_type == 0 && this.revision.m_ctask_type == 6 && CommsTaskTransitions.liftEmsMessages.Contains(this.revision.m_detail.m_ems.m_common.m_message);
			}
		}

		internal static global::IXLAVO.Integriti.DbObjects.ReviewBase.Transitions MapCTypeToTransition(CTYPE_T e)
		{
			// Task types 1 to 18 each map to their own value, while type 0 and any value outside 0
			// to 18 give 1005.
			switch (e)
			{
			case 0:
				return (ReviewBase.Transitions)1005;
			case (CTYPE_T)1:
				return (ReviewBase.Transitions)20012;
			case (CTYPE_T)2:
				return (ReviewBase.Transitions)20009;
			case (CTYPE_T)3:
				return (ReviewBase.Transitions)20004;
			case (CTYPE_T)4:
				return (ReviewBase.Transitions)20007;
			case (CTYPE_T)5:
				return (ReviewBase.Transitions)20002;
			case (CTYPE_T)6:
				return (ReviewBase.Transitions)20005;
			case (CTYPE_T)7:
				return (ReviewBase.Transitions)20015;
			case (CTYPE_T)8:
				return (ReviewBase.Transitions)20008;
			case (CTYPE_T)9:
				return (ReviewBase.Transitions)20003;
			case (CTYPE_T)10:
				return (ReviewBase.Transitions)20006;
			case (CTYPE_T)11:
				return (ReviewBase.Transitions)20016;
			case (CTYPE_T)12:
				return (ReviewBase.Transitions)20014;
			case (CTYPE_T)13:
				return (ReviewBase.Transitions)20010;
			case (CTYPE_T)14:
				return (ReviewBase.Transitions)20013;
			case (CTYPE_T)15:
				return (ReviewBase.Transitions)20011;
			case (CTYPE_T)16:
				return (ReviewBase.Transitions)20001;
			case (CTYPE_T)17:
				return (ReviewBase.Transitions)20355;
			case (CTYPE_T)18:
				return (ReviewBase.Transitions)20359;
			default:
				return (ReviewBase.Transitions)1005;
			}
		}

		private ReviewContext context;

		private COM_REV_T revision;

		private static List<EMS_MESSAGE_T> liftEmsMessages;
	}
}
