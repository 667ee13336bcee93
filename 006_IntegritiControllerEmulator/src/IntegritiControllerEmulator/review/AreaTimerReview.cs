/*
 * Holds an area timer review as properties over the timer member of the shared review data. These
 * cover the doer, the area number, the timer type, the flags and a time kept as separate low and
 * high 16-bit fields. It adds no text or state logic of its own.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System;

namespace IntegritiControllerEmulator.review
{
    public class AreaTimerReview : ReviewParent
    {
        /// <summary>
        /// Unlike the other review classes here except the auxiliary one, the level is a
        /// constructor argument, so RVT_ATIMER reviews are logged at whatever level the caller
        /// picks.
        /// </summary>
        public AreaTimerReview(REV_CLASS_FLAGS_T classFlag, RLEVEL_T level):
            base(REVIEW_TYPE_T.RVT_ATIMER, classFlag, level)
        {
        }

        protected ATIMER_REV_T ATimerStruct
        {
            get { return m_reviewData.m_atimer_rev; }
        }
        public DOER_T Doer
        {
            get { return this.ATimerStruct.m_doer; }
            set { this.m_reviewData.m_atimer_rev.m_doer = value; }
        }

        public AREA_RECORD_T AreaNumber
        {
            get { return this.ATimerStruct.m_area_num; }
            set { this.m_reviewData.m_atimer_rev.m_area_num = value; }
        }

        /// <summary>
        /// The low and high parts are separate fields. Nothing in this class combines them, so each
        /// is set and read on its own.
        /// </summary>
        public UInt16 AreaTimeLow
        {
            get { return this.ATimerStruct.m_time_L; }
            set { this.m_reviewData.m_atimer_rev.m_time_L = value; }
        }

        public UInt16 AreaTimeHi
        {
            get { return this.ATimerStruct.m_time_H; }
            set { this.m_reviewData.m_atimer_rev.m_time_H = value; }
        }

        public RV_ATIMER_TYPE_T AreaTimerType
        {
            get { return this.ATimerStruct.m_type; }
            set { this.m_reviewData.m_atimer_rev.m_type = value; }
        }

        public TR_FLAGS_T AreaTimerFlags
        {
            get { return this.ATimerStruct.m_trf; }
            set { this.m_reviewData.m_atimer_rev.m_trf = value; }
        }
    }
}
