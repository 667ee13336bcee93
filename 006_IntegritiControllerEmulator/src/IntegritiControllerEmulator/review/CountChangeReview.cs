/*
 * Holds a count-change review as properties over the count member of the shared review data: the
 * doer, the counted entity and a 32-bit unsigned count.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.review
{
    /// <summary>
    /// Review type RVT_COUNT_CHANGE and level RLEVEL_VERBOSE are fixed. Neither GetText nor
    /// ProcessStateChange is overridden here.
    /// </summary>
    public  class CountChangeReview : ReviewParent
    {
        public CountChangeReview(REV_CLASS_FLAGS_T classFlag):
            base(REVIEW_TYPE_T.RVT_COUNT_CHANGE, classFlag, RLEVEL_T.RLEVEL_VERBOSE)
        {
            
        }

        protected COUNT_REV_T CountChangeStruct
        {
            get { return m_reviewData.m_count_rev; }
        }

        public DOER_T Doer
        {
            get { return this.CountChangeStruct.m_doer; }
            set { this.m_reviewData.m_count_rev.m_doer = value; }
        }

        public ENTITY_T CountEntity
        {
            get { return this.CountChangeStruct.m_entity; }
            set { this.m_reviewData.m_count_rev.m_entity = value; }
        }

        public uint CountValue
        {
            get { return this.CountChangeStruct.m_count; }
            set { this.m_reviewData.m_count_rev.m_count = value; }
        }
    }
}
