using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// the status of an MODULE item
    /// </summary>
    public class ModuleStatus : StatusParent
    {
        /// <summary>
        /// Create a new item
        /// </summary>
        /// <param name="e"></param>
        public ModuleStatus(ENTITY_T e) : base(e)
        {
        }
        /// <summary>
        /// The module element
        /// </summary>
        protected WELLEVIO_MODULE_STATUS_T Module
        {
            // Getters read through this property; every setter writes via the m_status field path
            // into the held status.
            get { return m_status.m_status.m_module; }
        }
        /// <summary>
        /// The Present flag is on for the module
        /// </summary>
        public bool Present
        {
            get
            {
                return Module.m_flags.Present;
            }
            set
            {
                m_status.m_status.m_module.m_flags.Present = value;
            }
        }
        /// <summary>
        /// The Unlicensed flag is on for the module
        /// </summary>
        public bool Unlicensed
        {
            get
            {
                return Module.m_flags.Unlicensed;
            }
            set
            {
                m_status.m_status.m_module.m_flags.Unlicensed = value;
            }
        }
        /// <summary>
        /// The Secured flag is on for the module
        /// </summary>
        public bool Secured
        {
            get
            {
                return Module.m_flags.Secured;
            }
            set
            {
                m_status.m_status.m_module.m_flags.Secured = value;
            }
        }
        /// <summary>
        /// The PS1 flag is on for the module
        /// </summary>
        public bool PS1_present
        {
            get
            {
                return Module.m_flags.PS1_present;
            }
            set
            {
                m_status.m_status.m_module.m_flags.PS1_present = value;
            }
        }
        /// <summary>
        /// The CRC_Bad flag is on for the module
        /// </summary>
        public bool CRC_Bad
        {
            get
            {
                return Module.m_flags.Data_crc_bad;
            }
            set
            {
                // Maps to the Data_crc_bad flag.
                m_status.m_status.m_module.m_flags.Data_crc_bad = value;
            }
        }
        /// <summary>
        /// The Disabled flag is on for the module
        /// </summary>
        public bool Disabled
        {
            get
            {
                return Module.m_flags.Disabled;
            }
            set
            {
                m_status.m_status.m_module.m_flags.Disabled = value;
            }
        }
    }
}
