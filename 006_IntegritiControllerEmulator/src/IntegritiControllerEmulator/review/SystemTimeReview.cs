using IXLAVO.Integriti.IntegritiPlatformDefinitions;


namespace IntegritiControllerEmulator.review
{
    /// <summary>
    /// Review class for system time (reboot, recover, reset, invalidate)
    /// </summary>
    public class SystemTimeReview : ReviewParent
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="classFlag">Classification flag</param>
        public SystemTimeReview(REV_CLASS_FLAGS_T classFlag)
            : base(REVIEW_TYPE_T.IRT_SYS_TIME_REV, classFlag, RLEVEL_T.IRLEVEL_0)
        { }

        /// <summary>
        /// Convenience property to get the systime access structure from the base class payload structure
        /// </summary>
        protected SYSTIME_REV_T SystemTimeStruct { get { return m_reviewData.m_systime_rev; } }

        /// <summary>
        /// The DOER ID
        /// </summary>
        public DOER_T Doer { get { return SystemTimeStruct.m_doer; } set { m_reviewData.m_systime_rev.m_doer = value; } }

        /// <summary>
        /// The system time count us
        /// </summary>
        public ulong CountMS { get { return SystemTimeStruct.m_ms_count; } set { m_reviewData.m_systime_rev.m_ms_count = value; } }

    }


}
