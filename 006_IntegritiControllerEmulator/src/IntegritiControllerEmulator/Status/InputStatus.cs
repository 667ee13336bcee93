using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The status of an INPUT item
    /// </summary>
    public class InputStatus : StatusParent
    {
        /// <summary>
        /// Create a new item
        /// </summary>
        /// <param name="e"></param>
        public InputStatus(ENTITY_T e) : base(e)
        {
            // Throws for any non-INPUT entity before the input view of the status is used.
            if (e.TYPE != ENTITY_ENUM_T.ENTITY_INPUT)
            {
                throw new Exception("Wrong entity");
            }
        }
        /// <summary>
        /// The input element
        /// </summary>
        protected WELLEVIO_INPUT_STATUS_T Input
        {
            get { return m_status.m_status.m_input; }
        }
        /// <summary>
        /// The current state of the input
        /// </summary>
        public ZONE_STATES_T State
        {
            get
            {
                return Input.m_state;
            }
            set
            {
                // The whole zone state is replaced; the flag bits below are separate and stay
                // unchanged.
                m_status.m_status.m_input.m_state = value;
            }
        }
        /// <summary>
        /// The Unlicensed flag is on for the Input
        /// </summary>
        public bool Unlicensed
        {
            get
            {
                return Input.m_flags.Unlicensed;
            }
            set
            {
                m_status.m_status.m_input.m_flags.Unlicensed = value;
            }
        }
        /// <summary>
        /// The Sticky flag is on for the Input
        /// </summary>
        public bool Sticky
        {
            get
            {
                return Input.m_flags.Sticky_isolate;
            }
            set
            {
                // Maps to the Sticky_isolate flag.
                m_status.m_status.m_input.m_flags.Sticky_isolate = value;
            }
        }
    }
}
