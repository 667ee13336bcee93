using IXLAVO.Integriti.IntegritiPlatformDefinitions;


namespace IntegritiControllerEmulator.review
{
    /// <summary>
    /// Holds the fields for an area transmit on/off review record, at level 0. It keeps the base
    /// placeholder text.
    /// </summary>
    public class XmitAreaReview : ReviewParent
    {
        /// <summary>
        /// Construcotr
        /// </summary>
        /// <param name="classFlag">Classification flag</param>
        public XmitAreaReview(REV_CLASS_FLAGS_T classFlag)
            : base(REVIEW_TYPE_T.IRT_XMIT_ON_OFF, classFlag, RLEVEL_T.IRLEVEL_0)
        { }

        /// <summary>
        /// Convenience property to get the transmit area on/off structure from the base class payload structure
        /// </summary>
        protected XMIT_ONOFF_REV_T XmitAreaStruct { get { return m_reviewData.m_xmit_onoff_rev; } }

        /// <summary>
        /// The doer
        /// </summary>
        public DOER_T Doer { get { return XmitAreaStruct.m_doer; } set { m_reviewData.m_xmit_onoff_rev.m_doer = value; } }

        /// <summary>
        /// The Area record
        /// </summary>
        public AREA_RECORD_T Record { get { return XmitAreaStruct.m_area_num; } set { m_reviewData.m_xmit_onoff_rev.m_area_num = value; } }

        /// <summary>
        /// Area code
        /// </summary>
        public ushort AreaCode { get { return XmitAreaStruct.m_area_ccode; } set { m_reviewData.m_xmit_onoff_rev.m_area_ccode = value; } }

        /// <summary>
        ///Area code
        /// </summary>
        public ushort AreaCodeHi { get { return XmitAreaStruct.m_area_ccode_high; } set { m_reviewData.m_xmit_onoff_rev.m_area_ccode_high = value; } }

        /// <summary>
        /// Control type
        /// </summary>
        public AREA_CONTROL_TYPE_T ControlType { get { return XmitAreaStruct.m_type; } set { m_reviewData.m_xmit_onoff_rev.m_type = value; } }

        /// <summary>
        /// State
        /// </summary>
        public byte AreaOn { get { return XmitAreaStruct.m_area_on; } set { m_reviewData.m_xmit_onoff_rev.m_area_on = value; } }

        /// <summary>
        /// State
        /// </summary>
        public byte Area24On { get { return XmitAreaStruct.m_area_24hour_on; } set { m_reviewData.m_xmit_onoff_rev.m_area_24hour_on = value; } }
    }
}
