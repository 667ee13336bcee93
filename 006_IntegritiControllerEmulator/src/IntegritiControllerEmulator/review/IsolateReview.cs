/*
 * Holds an isolate review record: the doer, the isolated input, the isolate mode, a one-byte
 * sticky value and a global state. The constructor fixes the type to RV_ISOLATE and the level to
 * RL_ISOLATE_1. Getters read through IsolateStruct and setters write straight into
 * m_reviewData.m_isolate_rev.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;

namespace IntegritiControllerEmulator.review
{
    public class IsolateReview : ReviewParent
    {
        public IsolateReview(REV_CLASS_FLAGS_T classFlag) : base(REVIEW_TYPE_T.RV_ISOLATE, classFlag, RLEVEL_T.RL_ISOLATE_1) { }

        protected ISOLATE_REV_T IsolateStruct
        {
            get { return m_reviewData.m_isolate_rev; }
        }

        public DOER_T Doer
        {
            get { return IsolateStruct.m_doer; }
            set { m_reviewData.m_isolate_rev.m_doer = value; }
        }

        public INPUT_T Record
        {
            get { return IsolateStruct.m_input; }
            set { m_reviewData.m_isolate_rev.m_input = value; }
        }

        public RV_ISOLATE_MODE_T Mode
        {
            get { return IsolateStruct.m_mode; }
            set { m_reviewData.m_isolate_rev.m_mode = value; }
        }

        public byte Sticky
        {
            get { return IsolateStruct.m_sticky; }
            set { m_reviewData.m_isolate_rev.m_sticky = value; }
        }

        /// <summary>
        /// Backed by the m_global_new_state field.
        /// </summary>
        public GLOBAL_STATES_T GlobalStates
        {
            get { return IsolateStruct.m_global_new_state; }
            set { m_reviewData.m_isolate_rev.m_global_new_state = value; }
        }
    }
}
