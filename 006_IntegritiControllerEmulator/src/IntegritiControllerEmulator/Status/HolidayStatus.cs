using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The status of an HOLIDAY item
    /// </summary>
    public class HolidayStatus : StatusParent
    {
        /// <summary>
        /// Create a new item
        /// </summary>
        /// <param name="e"></param>
        public HolidayStatus(ENTITY_T e) : base(e)
        {
            // Throws for any non-HOLIDAY entity before the holiday view of the status is used.
            if (e.TYPE != ENTITY_ENUM_T.ENTITY_HOLIDAY)
            {
                throw new Exception("Wrong entity");
            }
        }
        /// <summary>
        /// The holiday element
        /// </summary>
        protected WELLEVIO_HOLIDAY_STATUS_T Holiday
        {
            get { return m_status.m_status.m_holiday; }
        }
        /// <summary>
        /// The Valid flag is on for the holiday
        /// </summary>
        public bool Valid
        {
            get
            {
                return Holiday.m_flags.Valid;
            }
            set
            {
                // Written through the m_status field path so the change lands in the held status.
                m_status.m_status.m_holiday.m_flags.Valid = value;
            }
        }
    }
}
