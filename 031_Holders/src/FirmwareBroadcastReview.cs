/*
 * Turns a firmware broadcast review record into holder fields and a transition. Execute only
 * resolves the broadcast's entity into Entity_1_ID. The transition comes from the result code in
 * the record, passed through a static switch that other code in the assembly can also call.
 */
using IXLAVO.Integriti;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
	public sealed class FirmwareBroadcastReview : ReviewProcessor
	{
		ReviewContext context;

		IXLAVO.Integriti.IntegritiPlatformDefinitions.FWARE_BCAST_T revData;

		public FirmwareBroadcastReview(ReviewContext context)
		{
			this.context = context;
			revData = context.Record.m_rdata.m_fware_bcast_rev;
		}

		public override void Execute()
		{
			// No second entity is set for a broadcast.
			InstanceHolder03710.Get(this).Entity_1_ID = ReviewProcessor.ResolveEntityIdFromEntity(ref revData.m_entity, DuneHarbor.Get(this));
		}

		public override ReviewBase.Transitions Transitions
		{
			get
			{
				// Depends only on the record's result field, not on Execute, so the two can be
				// called in either order.
				return MapBcastResultToTransition(revData.m_result);
			}
		}

		/// <summary>
		/// Maps each named broadcast result to its own transition. The explicit UNKNOWN and NONE
		/// cases are separate from the fallback below.
		/// </summary>
		internal static ReviewBase.Transitions MapBcastResultToTransition(FWARE_BCAST_RESULT_T result)
		{
			switch (result)
			{
				// Cases follow no grouping. A new result member needs its own case here, or it
				// lands in the default without any error.
				case FWARE_BCAST_RESULT_T.SETUP_ARM_FOR_UPDATE:
					return ReviewBase.Transitions.Review_FwBcast_SetupArmUpdate;

				case FWARE_BCAST_RESULT_T.STM_RESET:
					return ReviewBase.Transitions.Review_FwBcast_STMReset;

				case FWARE_BCAST_RESULT_T.EPOCH_ERROR:
					return ReviewBase.Transitions.Review_FwBcast_EpochError;

				case FWARE_BCAST_RESULT_T.IMAGE_VERIFY_FAIL:
					return ReviewBase.Transitions.Review_FwBcast_ImgVerifyFail;

				case FWARE_BCAST_RESULT_T.SW_UPDATE_STARTED:
					return ReviewBase.Transitions.Review_FwBcast_SWUpdateStart;

				case FWARE_BCAST_RESULT_T.INVALID_IMG_SIZE:
					return ReviewBase.Transitions.Review_FwBcast_InvalImgSize;

				case FWARE_BCAST_RESULT_T.FIRMWARE_MODIFIED:
					return ReviewBase.Transitions.Review_FwBcast_FwModify;

				case FWARE_BCAST_RESULT_T.INVALID_FILE:
					return ReviewBase.Transitions.Review_FwBcast_InvalFile;

				case FWARE_BCAST_RESULT_T.STARTED:
					return ReviewBase.Transitions.Review_FwBcast_Start;

				case FWARE_BCAST_RESULT_T.EXIST_NEWER:
					return ReviewBase.Transitions.Review_FwBcast_ExistNew;

				case FWARE_BCAST_RESULT_T.ABORTED:
					return ReviewBase.Transitions.Review_FwBcast_Abort;

				case FWARE_BCAST_RESULT_T.UPDATE_SUCCESS:
					return ReviewBase.Transitions.Review_FwBcast_UpdSucc;

				case FWARE_BCAST_RESULT_T.UPDATE_FAILED:
					return ReviewBase.Transitions.Review_FwBcast_UpdFail;

				case FWARE_BCAST_RESULT_T.BCAST_XFER_IN_PROGRESS:
					return ReviewBase.Transitions.Review_FwBcast_XferProg;

				case FWARE_BCAST_RESULT_T.SW_UPDATE_FAILED:
					return ReviewBase.Transitions.Review_FwBcast_SWUpdFail;

				case FWARE_BCAST_RESULT_T.BCAST_VERIFIED:
					return ReviewBase.Transitions.Review_FwBcast_Varfied;

				case FWARE_BCAST_RESULT_T.SW_UPDATE_READY:
					return ReviewBase.Transitions.Review_FwBcast_SWUpdReady;

				case FWARE_BCAST_RESULT_T.INVALID_IMG_FLAG:
					return ReviewBase.Transitions.Review_FwBcast_InvalImgFlag;

				case FWARE_BCAST_RESULT_T.XFER_DONE:
					return ReviewBase.Transitions.Review_FwBcast_XferDone;

				case FWARE_BCAST_RESULT_T.UNKNOWN:
					return ReviewBase.Transitions.Review_FwBcast_Unknown;

				case FWARE_BCAST_RESULT_T.NONE:
					return ReviewBase.Transitions.Review_FwBcast_None;

				// Any value with no case above returns Review_FwBcast_UPO instead of throwing.
				// This includes a numeric code cast into the enum that the enum does not name.
				default:
					return ReviewBase.Transitions.Review_FwBcast_UPO;
			}
		}
	}
}
