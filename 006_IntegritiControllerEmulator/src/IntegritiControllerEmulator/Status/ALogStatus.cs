using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The status of an ALog item
    /// </summary>
    internal sealed class ALogStatus : StatusParent
    {
        /// <summary>
        /// Create a new item
        /// </summary>
        /// <param name="e"></param>
        public ALogStatus(ENTITY_T e) : base(e)
        {
            // Rejects any entity that is not an ALOG, so the union read below matches the entity
            // type.
            if (e.TYPE != ENTITY_ENUM_T.ENTITY_ALOG)
            {
                throw new Exception("Wrong entity");
            }
        }
        /// <summary>
        /// Access the alog element
        /// </summary>
        protected WELLEVIO_ALOG_STATUS_T Alog
        {
            // The getter reads through this property; the setter below writes straight into the
            // stored status field.
            get { return m_status.m_status.m_alog; }
        }
        public int Value
        {
            get
            {
                return Alog.m_cal_alog;
            }
            set
            {
                // Written through the m_status field path so the change lands in the status this
                // object holds.
                m_status.m_status.m_alog.m_cal_alog = value;
            }
        }
    }
}
