using IXLAVO.Integriti.IntegritiPlatformDefinitions;


namespace IntegritiControllerEmulator.review
{
    /// <summary>
    /// Review class that holds information about an input that has transmitted from the controller input flags review record
    /// </summary>
    public class XmitInputReview : ReviewParent
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="classFlag">Classification flag</param>
        public XmitInputReview(REV_CLASS_FLAGS_T classFlag)
            : base(REVIEW_TYPE_T.IRT_NEW_XMIT_INPUT, classFlag, RLEVEL_T.IRLEVEL_4)
        { }

        /// <summary>
        /// Convenience property to get the input transmit structure from the base class payload structure
        /// </summary>
        protected XMIT_NEW_INPUT_REV_T XmitInputStruct { get { return m_reviewData.m_xmit_new_input_rev; } }

        /// <summary>
        /// The area record
        /// </summary>
        public AREA_RECORD_T AreaRecord { get { return XmitInputStruct.m_area_num; } set { m_reviewData.m_xmit_new_input_rev.m_area_num = value; } }

        /// <summary>
        /// The input record
        /// </summary>
        public INPUT_T InputRecord { get { return XmitInputStruct.m_input; } set { m_reviewData.m_xmit_new_input_rev.m_input = value; } }

        /// <summary>
        /// Proc group record
        /// </summary>
        public PGRP_RECORD_T ProcGrpRecord { get { return XmitInputStruct.m_pgrp_rec; } set { m_reviewData.m_xmit_new_input_rev.m_pgrp_rec = value; } }

        /// <summary>
        /// Transmit type 
        /// </summary>
        public RV_INPUT_XMIT_FLAGS_T XmitType { get { return XmitInputStruct.m_type; } set { m_reviewData.m_xmit_new_input_rev.m_type = value; } }

        /// <summary>
        /// Area code
        /// </summary>
        public ushort AreaCode { get { return XmitInputStruct.m_area_ccode; } set { m_reviewData.m_xmit_new_input_rev.m_area_ccode = value; } }

        /// <summary>
        /// Area code
        /// </summary>
        public ushort AreaCodeHi { get { return XmitInputStruct.m_area_ccode_high; } set { m_reviewData.m_xmit_new_input_rev.m_area_ccode_high = value; } }

        /// <summary>
        /// Report type
        /// </summary>
        public REPORT_TYPE_T ReportType { get { return XmitInputStruct.m_report_type; } set { m_reviewData.m_xmit_new_input_rev.m_report_type = value; } }

        /// <summary>
        /// Global states
        /// </summary>
        public GLOBAL_STATES_T GlobalStates { get { return XmitInputStruct.m_global_state_id; } set { m_reviewData.m_xmit_new_input_rev.m_global_state_id = value; } }

        /// <summary>
        /// Additional
        /// </summary>
        public XMIT_ADD_T XmitExtra { get { return XmitInputStruct.m_xmit_additional; } set { m_reviewData.m_xmit_new_input_rev.m_xmit_additional = value; } }

    }
}
