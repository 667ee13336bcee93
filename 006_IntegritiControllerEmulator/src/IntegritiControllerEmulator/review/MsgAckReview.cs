/*
 * Holds a message acknowledgement review record with the doer, the input, a 16-bit state, the area
 * and the acknowledgement flags. The type is fixed to RV_MSGACK and the level to
 * RL_MESSAGE_ACKS_3. Getters read through MsgAckStruct and setters write straight into
 * m_reviewData.m_msgack_rev.
 */
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;

namespace IntegritiControllerEmulator.review
{
    public class MsgAckReview : ReviewParent
    {
        public MsgAckReview(REV_CLASS_FLAGS_T classFlag) : base(REVIEW_TYPE_T.RV_MSGACK, classFlag, RLEVEL_T.RL_MESSAGE_ACKS_3) { }

        protected MSGACK_REV_T MsgAckStruct
        {
            get { return m_reviewData.m_msgack_rev; }
        }

        public DOER_T Doer
        {
            get { return MsgAckStruct.m_doer; }
            set { m_reviewData.m_msgack_rev.m_doer = value; }
        }

        public INPUT_T Record
        {
            get { return MsgAckStruct.m_input; }
            set { m_reviewData.m_msgack_rev.m_input = value; }
        }

        /// <summary>
        /// Exposed as LocalStates but backed by the m_state field.
        /// </summary>
        public UInt16 LocalStates
        {
            get { return MsgAckStruct.m_state; }
            set { m_reviewData.m_msgack_rev.m_state = value; }
        }

        public AREA_RECORD_T AreaRecord
        {
            get { return MsgAckStruct.m_area_num; }
            set { m_reviewData.m_msgack_rev.m_area_num = value; }
        }

        /// <summary>
        /// Backed by the m_ack_type field.
        /// </summary>
        public ACK_FLAGS_T Flags
        {
            get { return MsgAckStruct.m_ack_type; }
            set { m_reviewData.m_msgack_rev.m_ack_type = value; }
        }
    }
}
