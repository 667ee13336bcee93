using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The status of an Module item
    /// </summary>
    internal sealed class StateModule : StateParent
    {
        /// <summary>
        /// The flags that make up this status
        /// </summary>
        private WELLEVIO_MODULE_STATUS_FLAGS_T m_flags;
        /// <summary>
        /// Create a new status
        /// </summary>
        /// <param name="f"></param>
        public StateModule(WELLEVIO_MODULE_STATUS_FLAGS_T f)
        {
            Flags = f;
        }
        /// <summary>
        /// The flags that make up this status
        /// </summary>
        public WELLEVIO_MODULE_STATUS_FLAGS_T Flags
        {
            get
            {
                return m_flags;
            }
            set
            {
                // IsOn follows the Secured flag, so a module counts as on only while it is
                // secured.
                m_flags = value;
                IsOn = m_flags.Secured;
            }
        }
    }
}
