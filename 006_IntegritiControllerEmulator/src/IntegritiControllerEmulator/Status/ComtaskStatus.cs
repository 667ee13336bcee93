using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The Status of an Comtask item
    /// </summary>
    internal sealed class ComtaskStatus : StatusParent
    {
        /// <summary>
        /// Create a new item
        /// </summary>
        /// <param name="e"></param>
        public ComtaskStatus(ENTITY_T e) : base(e)
        {
            // Throws for any non-COMTASK entity before the ctask view of the status is used.
            if (e.TYPE != ENTITY_ENUM_T.ENTITY_CTASK)
            {
                throw new Exception("Wrong entity");
            }
        }
        /// <summary>
        /// The Ctask- element
        /// </summary>
        protected WELLEVIO_CTASK_STATUS_T Ctask
        {
            get { return m_status.m_status.m_ctask; }
        }
        /// <summary>
        /// The comtask is active
        /// </summary>
        public bool Active
        {
            get
            {
                return Ctask.m_flags.Active;
            }
            set
            {
                m_status.m_status.m_ctask.m_flags.Active = value;
            }
        }

        /// <summary>
        /// Raw running-type byte with no range checks; any value from 0 to 255 is stored as given.
        /// </summary>
        public byte Running
        {
            get
            {
                return Ctask.m_running_type;
            }
            set
            {
                // Written through the m_status field path so the change lands in the held status.
                m_status.m_status.m_ctask.m_running_type = value;
            }
        }
    }
}
