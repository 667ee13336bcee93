/*
 * Wraps a status entry for a time-period entity and exposes its Valid flag, which is read from and
 * written into the stored entry.
 */
using System;
using IntegritiControllerEmulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    public class TimePeriodStatus : StatusParent
    {
        public TimePeriodStatus(ENTITY_T e)
            : base(e)
        {
            // Any other entity type throws. The base constructor has already copied e into the
            // entry before this check runs.
            if (e.TYPE != ENTITY_ENUM_T.ENTITY_TIMEPERIOD)
            {
                throw new Exception("Wrong entity");
            }
        }

        protected WELLEVIO_TPERIOD_STATUS_T TimePeriod { get { return m_status.m_status.m_tperiod; } }

        public bool Valid
        {
            get
            {
                var tper = TimePeriod;
                return tper.m_flags.Valid;
            }
            set
            {
                m_status.m_status.m_tperiod.m_flags.Valid = value;
            }
        }
    }
}
