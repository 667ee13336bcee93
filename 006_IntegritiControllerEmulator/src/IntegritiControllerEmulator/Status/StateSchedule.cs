/*
 * Holds a schedule's status flags and keeps the inherited IsOn in step with them, so the flags'
 * Valid bit decides whether the schedule counts as on.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    sealed class StateSchedule : StateParent
    {
        WELLEVIO_SCHEDULE_STATUS_FLAGS_T m_flags;
        public StateSchedule(WELLEVIO_SCHEDULE_STATUS_FLAGS_T f )
        {
            Flags = f;
        }

        public WELLEVIO_SCHEDULE_STATUS_FLAGS_T Flags
        {
            get { return m_flags; }
            set
            {
                m_flags = value;
                IsOn = m_flags.Valid;
            }
        }
    }
}
