/*
 * Holds a global timer review record with its doer, timer record and a 32-bit time. The
 * constructor fixes the type to RV_GTIMER and the level to RL_GTIMERS_5. Each property reads
 * through GTimerStruct and writes straight into m_reviewData.m_gtimer_rev.
 */
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;

namespace IntegritiControllerEmulator.review
{
    public class GTimerReview : ReviewParent
    {
        public GTimerReview(REV_CLASS_FLAGS_T classFlag) : base(REVIEW_TYPE_T.RV_GTIMER, classFlag, RLEVEL_T.RL_GTIMERS_5) { }

        protected GTIMER_REV_T GTimerStruct
        {
            get { return m_reviewData.m_gtimer_rev; }
        }

        public DOER_T Doer
        {
            get { return GTimerStruct.m_doer; }
            set { m_reviewData.m_gtimer_rev.m_doer = value; }
        }

        public GTIMER_T Record
        {
            get { return GTimerStruct.m_gtimer; }
            set { m_reviewData.m_gtimer_rev.m_gtimer = value; }
        }

        public UInt32 Time
        {
            get { return GTimerStruct.m_etime; }
            set { m_reviewData.m_gtimer_rev.m_etime = value; }
        }
    }
}
