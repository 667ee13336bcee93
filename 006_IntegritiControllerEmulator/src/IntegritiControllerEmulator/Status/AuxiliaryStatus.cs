using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The status of an AUXILIARY item
    /// </summary>
    public class AuxiliaryStatus : StatusParent
    {
        /// <summary>
        /// Create a new item
        /// </summary>
        /// <param name="e"></param>
        public AuxiliaryStatus(ENTITY_T e) : base(e)
        {
            // Throws for any non-AUX entity before the aux view of the status is used.
            if (e.TYPE != ENTITY_ENUM_T.ENTITY_AUX)
            {
                throw new Exception("Wrong entity");
            }
        }
        /// <summary>
        /// The aux element
        /// </summary>
        protected WELLEVIO_AUX_STATUS_T Aux
        {
            get { return m_status.m_status.m_aux; }
        }
        public bool On {
            get
            {
                return Aux.m_flags.State;
            }
            set
            {
                // Written through the m_status field path so the change lands in the held status.
                m_status.m_status.m_aux.m_flags.State = value;
            }
        }
    }
}
