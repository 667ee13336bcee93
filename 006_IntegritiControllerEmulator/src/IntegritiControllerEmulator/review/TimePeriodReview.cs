using IXLAVO.Integriti.IntegritiPlatformDefinitions;


namespace IntegritiControllerEmulator.review
{
    /// <summary>
    /// Review class that holds information to create a IRT_TPERIOD_REV review record
    /// </summary>
    public class TimePeriodReview : ReviewParent
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="classFlag">Classification flag</param>
        public TimePeriodReview(REV_CLASS_FLAGS_T classFlag)
            : base(REVIEW_TYPE_T.IRT_TPERIOD_REV, classFlag, RLEVEL_T.IRLEVEL_2)
        { }

        /// <summary>
        /// Convenience property to get the timezone structure from the base class payload structure
        /// </summary>
        protected TPERIOD_REV_T TimeZoneStruct { get { return m_reviewData.m_tperiod_rev; } }

        /// <summary>
        /// The doer that turned the timezone on or off
        /// </summary>
        public DOER_T Doer { get { return TimeZoneStruct.m_doer; } set { m_reviewData.m_tperiod_rev.m_doer = value; } }

        /// <summary>
        /// Zone on/off state
        /// </summary>
        public byte State { get { return TimeZoneStruct.m_state; } set { m_reviewData.m_tperiod_rev.m_state = value; } }

        /// <summary>
        /// The Timezone record ID
        /// </summary>
        public ushort Period { get { return TimeZoneStruct.m_tperiod_id; } set { m_reviewData.m_tperiod_rev.m_tperiod_id = value; } }
    }
}
