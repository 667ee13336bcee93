/*
 * Holds a holiday review record with its doer, the holiday record and a one-byte state. The type
 * is fixed to RV_HOLIDAY and the level to RL_HOLIDAYS_TIMEZONES_2. Setters write straight into
 * m_reviewData.m_holiday_rev instead of going through HolidayStruct.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;

namespace IntegritiControllerEmulator.review
{
    public class HolidayReview : ReviewParent
    {
        public HolidayReview(REV_CLASS_FLAGS_T classFlag) : base(REVIEW_TYPE_T.RV_HOLIDAY, classFlag, RLEVEL_T.RL_HOLIDAYS_TIMEZONES_2) { }

        protected HOLIDAY_REV_T HolidayStruct
        {
            get { return m_reviewData.m_holiday_rev; }
        }

        public DOER_T Doer
        {
            get { return HolidayStruct.m_doer; }
            set { m_reviewData.m_holiday_rev.m_doer = value; }
        }

        public HOLIDAY_RECORD_T Record
        {
            get { return HolidayStruct.m_holiday; }
            set { m_reviewData.m_holiday_rev.m_holiday = value; }
        }

        public byte HolidayState
        {
            get { return HolidayStruct.m_state; }
            set { m_reviewData.m_holiday_rev.m_state = value; }
        }
    }
}
