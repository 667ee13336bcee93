using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The status of an Holiday item
    /// </summary>
    internal sealed class StateHoliday : StateParent
    {
        /// <summary>
        /// The flags that make up this status
        /// </summary>
        private WELLEVIO_HOLIDAY_STATUS_FLAGS_T m_flags;
        /// <summary>
        /// Create a new status
        /// </summary>
        /// <param name="f"></param>
        public StateHoliday(WELLEVIO_HOLIDAY_STATUS_FLAGS_T f)
        {
            Flags = f;
        }
        /// <summary>
        /// The flags that make up this status
        /// </summary>
        public WELLEVIO_HOLIDAY_STATUS_FLAGS_T Flags
        {
            get
            {
                return m_flags;
            }
            set
            {
                // IsOn follows the Valid flag, so a holiday counts as on only while it is valid.
                m_flags = value;
                IsOn = m_flags.Valid;
            }
        }
    }
}
