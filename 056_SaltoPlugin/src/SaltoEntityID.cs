using System;
using System.Runtime.CompilerServices;

namespace SaltoPlugin
{
    /// <summary>
    /// Defines a standard SALTO entity ID, with a single unique ID value
    /// </summary>
    public class SaltoEntityID
    {
        private string m_ID;

        public SaltoEntityID () { }
        
        /// <summary>
        /// Stores the value as given, including null or empty, with no parsing.
        /// </summary>
        public virtual void SetSerialisedID (string serialisedId)
        {
            m_ID = serialisedId;
        }

        /// <summary>
        /// Sets the serialised ID using the SALTO entity type for extra context
        /// </summary>
        public virtual void SetID(string id, SaltoEntityType type)
        {
            SetSerialisedID (id);
        }

        public virtual string GetSerialisedID ()
        {
            return m_ID;
        }

        /// <summary>
        /// The type is ignored here, because a simple ID has only one value.
        /// </summary>
        public virtual string GetID (SaltoEntityType type)
        {
            return m_ID;
        }

        /// <summary>
        /// Exact, case-sensitive match. A null candidate matches when no ID has been set.
        /// </summary>
        public virtual bool ContainsID (string candidateID)
        {
            return string.Equals(m_ID, candidateID);
        }
    }
}
