/*
 * Describes an analog auxiliary change review. The constructor fixes the review type and the
 * auxiliary level, and the properties read and write the doer, the auxiliary and the calibrated
 * value inside the analog auxiliary part of the review data.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.review
{
    public class ALogAuxChangeReview : ReviewParent
    {
        public ALogAuxChangeReview(REV_CLASS_FLAGS_T classFlag)
            : base(REVIEW_TYPE_T.ALOG_AUX_CHANGE, classFlag, RLEVEL_T.AUXILIARY)
        {
        }

        protected ALOG_AUX_REV_T AlogStruct { get { return m_reviewData.m_alog_aux_rev; } }



        public DOER_T Doer
        {
            get { return AlogStruct.m_doer; }
            // The setters write through m_reviewData itself, so each value lands in the stored
            // review data.
            set { m_reviewData.m_alog_aux_rev.m_doer = value; }
        }


        public AUX_T AlogAuxiliary
        {
            get { return AlogStruct.m_aux; }
            set
            {
                m_reviewData.m_alog_aux_rev.m_aux = value;
            }
        }

        public int CalibratedValue
        {
            get { return AlogStruct.m_cal_alog; }
            set { m_reviewData.m_alog_aux_rev.m_cal_alog = value; }
        }

    }
}
