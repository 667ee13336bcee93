using IXLAVO.Integriti.IntegritiPlatformDefinitions;


namespace IntegritiControllerEmulator.review
{
    /// <summary>
    /// Review class that holds information about a timezone change review record
    /// </summary>
    public class TimezoneReview : ReviewParent
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="classFlag">Classification flag</param>
        public TimezoneReview(REV_CLASS_FLAGS_T classFlag)
            : base(REVIEW_TYPE_T.IRT_TIMEZONE_REV, classFlag, RLEVEL_T.IRLEVEL_0)
        { }

        /// <summary>
        /// Convenience property to to get the timezone structure from the base class payload structure
        /// </summary>
        protected TIMEZONE_REV_T TimeZoneStruct { get { return m_reviewData.m_timezone_rev; } }

        /// <summary>
        /// The Doer
        /// </summary>
        public DOER_T Doer { get { return TimeZoneStruct.m_doer; } set { m_reviewData.m_timezone_rev.m_doer = value; } }

        /// <summary>
        /// New timezone - Hours offset
        /// </summary>
        public byte Hours { get { return TimeZoneStruct.m_hours; } set { m_reviewData.m_timezone_rev.m_hours = value; } }

        /// <summary>
        /// New timezone - Minutes offset
        /// </summary>
        public byte Minutes { get { return TimeZoneStruct.m_minutes; } set { m_reviewData.m_timezone_rev.m_minutes = value; } }

        /// <summary>
        /// The direction the offset is applied from UTC
        /// </summary>
        public UTC_DIR_T OffsetDirection { get { return TimeZoneStruct.m_offset_dir; } set { m_reviewData.m_timezone_rev.m_offset_dir = value; } }
    }
}
