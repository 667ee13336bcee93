using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The status of an Area item
    /// </summary>
    internal sealed class StateArea : StateParent
    {
        /// <summary>
        /// The flags that make up this status
        /// </summary>
        private WELLEVIO_AREA_STATUS_FLAGS_T m_flags;
        /// <summary>
        /// Create a new status
        /// </summary>
        /// <param name="f"></param>
        public StateArea(WELLEVIO_AREA_STATUS_FLAGS_T f)
        {
            // Goes through the setter so IsOn is derived from the flags at construction.
            State = f;
        }
        /// <summary>
        /// The flags that make up this status
        /// </summary>
        private WELLEVIO_AREA_STATUS_FLAGS_T State
        {
            get
            {
                return m_flags;
            }
            set
            {
                // IsOn mirrors Area_on and is refreshed on every assignment; flags are set only
                // through this setter.
                m_flags = value;
                IsOn = m_flags.Area_on;
            }
        }
    }
}
