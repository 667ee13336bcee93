using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The status of an Input item
    /// </summary>
    public class StateInput : StateParent
    {
        /// <summary>
        /// The State the Input is in
        /// </summary>
        private ZONE_STATES_T m_zoneState;

        /// <summary>
        /// Create a new status
        /// </summary>
        /// <param name="zs"></param>
        public StateInput(ZONE_STATES_T zs)
        {
            State = zs;
        }
        /// <summary>
        /// The state of the input
        /// </summary>
        public ZONE_STATES_T State
        {
            get
            {
                return m_zoneState;
            }
            set
            {
                // Any nonzero raw bit in the zone state counts as on; only an all-clear state
                // gives IsOn false.
                m_zoneState = value;
                IsOn = m_zoneState.m_bits.RawBits != 0;
            }
        }
    }
}
