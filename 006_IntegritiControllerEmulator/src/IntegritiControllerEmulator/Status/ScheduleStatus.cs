using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The status of a SCHEDULE item
    /// </summary>
    public class ScheduleStatus : StatusParent
    {
        /// <summary>
        /// Create a new item
        /// </summary>
        /// <param name="e"></param>
        public ScheduleStatus(ENTITY_T e) : base(e)
        {
            // Throws for any non-SCHEDULE entity before the schedule view of the status is used.
            if (e.TYPE != ENTITY_ENUM_T.ENTITY_SCHEDULE)
            {
                throw new Exception("Wrong entity");
            }
        }
        /// <summary>
        /// The schedule element
        /// </summary>
        protected WELLEVIO_SCHEDULE_STATUS_T Schedule
        {
            get { return m_status.m_status.m_schedule; }
        }
        /// <summary>
        /// The Valid flag is on for the schedule
        /// </summary>
        public bool Valid
        {
            get
            {
                return Schedule.m_flags.Valid;
            }
            set
            {
                // Written through the m_status field path so the change lands in the held status.
                m_status.m_status.m_schedule.m_flags.Valid = value;
            }
        }
    }
}
