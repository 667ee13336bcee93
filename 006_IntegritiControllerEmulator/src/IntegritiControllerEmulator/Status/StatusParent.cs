/*
 * Base for entity status wrappers: it owns one status entry, writes the given entity into it at
 * construction and gives callers read-only access to the whole entry.
 */
using IntegritiControllerEmulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    public class StatusParent
    {
        protected WELLEVIO_STATUS_ENTRY_T m_status;

        public StatusParent( ENTITY_T e )
        {
            Entity = e;
        }
        public WELLEVIO_STATUS_ENTRY_T StatusEntry
        {
            get { return m_status; }
        }

        public ENTITY_T Entity
        {
            get { return m_status.m_entity; }
            protected set
            {
                m_status.m_entity = value;
            }
        }


    }
}
