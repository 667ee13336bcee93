using IXLAVO.Integriti.IntegritiPlatformDefinitions;


namespace IntegritiControllerEmulator.review
{
    /// <summary>
    /// Review class that holds information to create a IRT_SCHEDULE_Rev review record
    /// </summary>
    public class ScheduleReview : ReviewParent
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="classFlag">Classification flag</param>
        public ScheduleReview(REV_CLASS_FLAGS_T classFlag)
            : base(REVIEW_TYPE_T.IRT_SCHEDULE_REV, classFlag, RLEVEL_T.IRLEVEL_3)
        {

        }

        /// <summary>
        /// Convenience property to get the schedule structure from the base class payload structure
        /// </summary>
        protected SCHEDULE_REV_T ScheduleStruct { get { return m_reviewData.m_schedule_rev; } }

        /// <summary>
        /// The DOER, read teh event
        /// </summary>
        public DOER_T Doer { get { return ScheduleStruct.m_doer; } set { m_reviewData.m_schedule_rev.m_doer = value; } }

        /// <summary>
        /// The schedule item ID, readthe event
        /// </summary>
        public SCHEDULE_RECORD_T Record { get { return ScheduleStruct.m_schedule_id; } set { m_reviewData.m_schedule_rev.m_schedule_id = value; } }

        /// <summary>
        /// State , read the event!
        /// </summary>
        public byte State { get { return ScheduleStruct.m_state; } set { m_reviewData.m_schedule_rev.m_state = value; } }

    }
}
