using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The status of an MACRO item
    /// </summary>
    internal sealed class MacroStatus : StatusParent
    {
        /// <summary>
        /// Create a new item
        /// </summary>
        /// <param name="e"></param>
        public MacroStatus(ENTITY_T e) : base(e)
        {
            // Throws for any non-MACRO entity before the macro view of the status is used.
            if (e.TYPE != ENTITY_ENUM_T.ENTITY_MACRO)
            {
                throw new Exception("Wrong entity");
            }
        }
        /// <summary>
        /// The macro element
        /// </summary>
        protected WELLEVIO_MACRO_STATUS_T Macro
        {
            get { return m_status.m_status.m_macro; }
        }
        /// <summary>
        /// The state of the Macro
        /// </summary>
        public MACRO_PROD_STATE_T State
        {
            get
            {
                return Macro.m_macro_state;
            }
            set
            {
                m_status.m_status.m_macro.m_macro_state = value;
            }
        }
        /// <summary>
        /// The line number of the Macro
        /// </summary>
        public ushort Line
        {
            get
            {
                return Macro.m_err_line;
            }
            set
            {
                // Maps to m_err_line in the macro status.
                m_status.m_status.m_macro.m_err_line = value;
            }
        }
    }
}
