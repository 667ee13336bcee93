using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The status of an Aux item
    /// </summary>
    public class StateAux : StateParent
    {
        /// <summary>
        /// The flags that make up this status
        /// </summary>
        private WELLEVIO_AUX_STATUS_FLAGS_T m_flags;
        /// <summary>
        /// Create a new status
        /// </summary>
        /// <param name="f"></param>
        /// <param name="secs"></param>
        public StateAux(WELLEVIO_AUX_STATUS_FLAGS_T f, long secs)
        {
            // TimeToOff is stored independently; setting the flags does not change it.
            TimeToOff = secs;
            Flags = f;
        }
        /// <summary>
        /// The time that the Aux will turn off
        /// </summary>
        public long TimeToOff { get; set; }
        /// <summary>
        /// The flags that make up this status
        /// </summary>
        public WELLEVIO_AUX_STATUS_FLAGS_T Flags
        {
            get
            {
                return m_flags;
            }
            set
            {
                // IsOn mirrors the State flag and is recomputed whenever new flags are assigned.
                m_flags = value;
                IsOn = m_flags.State;
            }
        }
    }
}
