using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The stauts of an Count item
    /// </summary>
    public class CountStatus : StatusParent
    {
        /// <summary>
        /// Create a new item
        /// </summary>
        /// <param name="e"></param>
        public CountStatus(ENTITY_T e) : base(e)
        {
            // Throws for any non-COUNT entity before the count view of the status is used.
            if (e.TYPE != ENTITY_ENUM_T.ENTITY_COUNT)
            {
                throw new Exception("Wrong entity");
            }
        }
        /// <summary>
        /// The Count- element
        /// </summary>
        protected WELLEVIO_COUNT_STATUS_T Count
        {
            get { return m_status.m_status.m_count; }
        }
        /// <summary>
        /// The value to write into the Entity
        /// </summary>
        public uint Value
        {
            get
            {
                return Count.m_count;
            }
            set
            {
                // Unsigned value stored as given, with no bounds applied.
                m_status.m_status.m_count.m_count = value;
            }
        }
    }
}
