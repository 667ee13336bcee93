using IXLAVO.Integriti.IntegritiPlatformDefinitions;


namespace IntegritiControllerEmulator.review
{
    /// <summary>
    /// Review class that holds information to create a siren on/off review record
    /// </summary>
    public class SirenReview : ReviewParent
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="classFlag">Classification flag</param>
        public SirenReview(REV_CLASS_FLAGS_T classFlag)
            : base(REVIEW_TYPE_T.IRT_SIREN_REV, classFlag, RLEVEL_T.IRLEVEL_2)
        { }

        /// <summary>
        /// Convenience property to get the siren on/off structure from the base class payload structure
        /// </summary>
        protected SIREN_REV_T SirenStruct { get { return m_reviewData.m_siren_rev; } }

        /// <summary>
        /// Doer that changed the area state
        /// </summary>
        public DOER_T Doer { get { return SirenStruct.m_doer; } set { m_reviewData.m_siren_rev.m_doer = value; } }

        /// <summary>
        /// Siren record item
        /// </summary>
        public SIREN_T Siren { get { return SirenStruct.m_siren; } set { m_reviewData.m_siren_rev.m_siren = value; } }

        /// <summary>
        /// Siren time turned on for
        /// </summary>
        public ushort SirenTime { get { return SirenStruct.m_time; } set { m_reviewData.m_siren_rev.m_time = value; } }

        /// <summary>
        /// Siren message for "Siren on" reviews
        /// </summary>
        public SIREN_REVIEW_MSG_T SirenMsg { get { return SirenStruct.m_msg; } set { m_reviewData.m_siren_rev.m_msg = value; } }

        /// <summary>
        /// Siren tone, e.g. steady morse code direct 
        /// </summary>
        public SIREN_TONE_T SirenTone { get { return SirenStruct.m_tone; } set { m_reviewData.m_siren_rev.m_tone = value; } }
    }

}
