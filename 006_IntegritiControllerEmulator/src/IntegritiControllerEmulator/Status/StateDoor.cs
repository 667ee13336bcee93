using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The status of an Door item
    /// </summary>
    internal sealed class StateDoor : StateParent
    {
        /// <summary>
        /// The flags that make up this status
        /// </summary>
        private DOOR_STATE_T m_state;
        /// <summary>
        /// Create a new status
        /// </summary>
        /// <param name="s"></param>
        /// <param name="t"></param>
        public StateDoor(DOOR_STATE_T s, long t)
        {
            State = s;
            // Time is set separately and has no effect on IsOn.
            Time = t;
        }
        /// <summary>
        /// The flags that make up this status
        /// </summary>
        public DOOR_STATE_T State
        {
            get
            {
                return m_state;
            }
            set
            {
                // Only DS_OPEN and DS_FORCED count as on; every other door state, including
                // closed, gives IsOn false.
                m_state = value;
                IsOn = value == DOOR_STATE_T.DS_OPEN || value == DOOR_STATE_T.DS_FORCED;
            }
        }
        /// <summary>
        /// The time that the Door will turn off
        /// </summary>
        public long Time { get; set; }
    }
}
