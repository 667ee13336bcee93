/*
 * Holds a location change review for a user, with the new location record, the new area record and
 * a global flag. The type is fixed to RV_LOCATION and the level to RL_LOCATION_ATTENDANCE_3.
 * Unlike the other review records here, it carries a USERID_T user instead of a DOER_T doer.
 * Setters write straight into m_reviewData.m_location_rev.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;

namespace IntegritiControllerEmulator.review
{
    public class LocationChangeReview : ReviewParent
    {
        public LocationChangeReview(REV_CLASS_FLAGS_T classFlag) : base(REVIEW_TYPE_T.RV_LOCATION, classFlag, RLEVEL_T.RL_LOCATION_ATTENDANCE_3) { }

        protected LOC_CNG_REV_T LocationStruct
        {
            get { return m_reviewData.m_location_rev; }
        }

        public USERID_T User
        {
            get { return LocationStruct.m_user; }
            set { m_reviewData.m_location_rev.m_user = value; }
        }

        public LOCATION_RECORD_T LocationRecord
        {
            get { return LocationStruct.m_new_location; }
            set { m_reviewData.m_location_rev.m_new_location = value; }
        }

        public AREA_RECORD_T AreaRecord
        {
            get { return LocationStruct.m_new_area; }
            set { m_reviewData.m_location_rev.m_new_area = value; }
        }

        public bool Global
        {
            get { return LocationStruct.m_global; }
            set { m_reviewData.m_location_rev.m_global = value; }
        }
    }
}
