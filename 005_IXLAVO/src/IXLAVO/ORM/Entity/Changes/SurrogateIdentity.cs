/*
 * Gives unsaved entities a temporary integer identity that can later be bound to their real one.
 * SurrogateIdentity compares and hashes by its integer alone. SurrogateIdentityPair groups a list
 * of surrogates with a parent's identity. SurrogateBinding ties a surrogate to an entity, so that
 * ApplyIdentity can copy the real identity onto the entity once it is known.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Entity.Changes;

namespace IXLAVO.ORM.Entity.Changes
{
    public class SurrogateIdentity
    {
        private int m_surrogateId;
        private object m_id;

        public SurrogateIdentity(int surrogateId)
        {
            SurrogateId = surrogateId;
        }

        public int SurrogateId
        {
            get { return m_surrogateId; }
            private set { m_surrogateId = value; }
        }
        public object ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public bool HasActualID
        {
            // True once a real ID has been assigned; until then only the surrogate number
            // identifies the object.
            get { return ID != null; }
        }

        public override int GetHashCode()
        {
            // Hash and equality use only SurrogateId, so setting ID later does not move the object
            // within hash-based collections. Example: surrogate 7 with a null ID equals surrogate
            // 7 with ID 42.
            return SurrogateId.GetHashCode();
        }

            public override bool Equals(object obj)
        {
            SurrogateIdentity si = obj as SurrogateIdentity;
            if (si == null) return false;
            return SurrogateId.Equals(si.SurrogateId);
        }
    }


    public class SurrogateIdentityPair
    {
        public SurrogateIdentityPair(List<SurrogateIdentity> surrogates, Object parentId)
        {
            Surrogates = surrogates;
            ParentIdentity = parentId;
        }

        private List<SurrogateIdentity> m_surrogates;

        public List<SurrogateIdentity> Surrogates
        {
            get { return m_surrogates; }
            private set { m_surrogates = value; }
        }

        private Object m_parentIdentity;

        public Object ParentIdentity
        {
            get { return m_parentIdentity; }
            private set { m_parentIdentity = value; }
        }
    }
}

namespace App.Persistence
{
    internal sealed class SurrogateBinding
    {
        private IEntity m_entity;
        private SurrogateIdentity m_surrogate;

        public SurrogateBinding(IChangeTrackable entity, int surrogateIdentity)
        {
            // Null when the entity does not implement IEntity; ApplyIdentity then does nothing.
            m_entity = (object)entity as IEntity;
            Surrogate = new SurrogateIdentity(surrogateIdentity);
        }

        public SurrogateIdentity Surrogate
        {
            get { return m_surrogate; }
            private set { m_surrogate = value; }
        }

        public void ApplyIdentity(object entityIdentity)
        {
            if (m_entity != null)
                m_entity.SetIdentity(entityIdentity);
        }
    }
}
