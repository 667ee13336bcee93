/*
 * Holds an area input-count review as plain properties over the area-count member of the shared
 * review data: count type, area, input, count and maximum. It overrides neither GetText nor
 * ProcessStateChange, so it uses whatever ReviewParent provides for them.
 */
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.review
{
    /// <summary>
    /// Review type RVT_AREA_INPUT_COUNT and level RLEVEL_ALARM_LOG are fixed, and the caller
    /// supplies only the class flag.
    /// </summary>
    public class AreaInputCountReview : ReviewParent
    {
        public AreaInputCountReview(REV_CLASS_FLAGS_T classFlag):
            base(REVIEW_TYPE_T.RVT_AREA_INPUT_COUNT, classFlag, RLEVEL_T.RLEVEL_ALARM_LOG)
        {

        }

        protected AREA_COUNT_REV_T InputCountStruct
        {
            get { return m_reviewData.m_area_count_rev; }
        }

        public RT_AREA_COUNT_T AreaCountType
        {
            get { return this.InputCountStruct.m_type; }
            set { this.m_reviewData.m_area_count_rev.m_type = value; }
        }
        public AREA_RECORD_T AreaRecord
        {
            get { return this.InputCountStruct.m_area; }
            set { this.m_reviewData.m_area_count_rev.m_area = value; }
        }
        public INPUT_T AreaInput
        {
            get { return this.InputCountStruct.m_input; }
            set { this.m_reviewData.m_area_count_rev.m_input = value; }
        }

        /// <summary>
        /// Count and maximum are 16-bit unsigned, so each holds 0 to 65535. Nothing here checks
        /// that the count stays within the maximum.
        /// </summary>
        public UInt16 AreaCount
        {
            get { return this.InputCountStruct.m_count; }
            set { this.m_reviewData.m_area_count_rev.m_count = value; }
        }

        public UInt16 AreaMax
        {
            get { return this.InputCountStruct.m_max; }
            set { this.m_reviewData.m_area_count_rev.m_max = value; }
        }
    }
}
