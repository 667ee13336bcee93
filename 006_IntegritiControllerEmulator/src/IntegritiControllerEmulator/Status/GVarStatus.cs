using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The status of a GVAR item
    /// </summary>
    internal sealed class GVarStatus : StatusParent
    {
        /// <summary>
        /// Create a new item
        /// </summary>
        /// <param name="e"></param>
        public GVarStatus(ENTITY_T e) : base(e)
        {
            // Throws for any non-GVAR entity before the gvar view of the status is used.
            if (e.TYPE != ENTITY_ENUM_T.ENTITY_GVAR)
            {
                throw new Exception("Wrong entity");
            }
        }
        /// <summary>
        /// The gvar element
        /// </summary>
        protected WELLEVIO_GVAR_STATUS_T Gvar
        {
            get { return m_status.m_status.m_gvar; }
        }
        /// <summary>
        /// The value to write into the Entity
        /// </summary>
        public int Value
        {
            get
            {
                return Gvar.m_value;
            }
            set
            {
                // Signed value stored as given, with no range check.
                m_status.m_status.m_gvar.m_value = value;
            }
        }
    }
}
