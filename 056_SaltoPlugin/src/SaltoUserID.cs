/*
 * Stores a SALTO user ID as a physical credential ID and a mobile credential ID, selected by the
 * User and MobileUser entity types. The string constructor fills both parts from a serialised
 * value split on '|'.
 */
using System;
using System.Linq;

namespace SaltoPlugin
{
    /// <summary>
    /// Defines a complex SALTO entity ID, with a physical & mobile credential ID
    /// </summary>
    public class SaltoUserID : SaltoEntityID, IComplexSaltoEntityID
    {
        private string m_PhysicalCredID;
        private string m_MobileCredID;

        public SaltoUserID () { }

        public SaltoUserID (string id)
        {
            // Null or whitespace input leaves both parts null, since SetSerialisedID returns
            // before assigning anything.
            SetSerialisedID(id);
        }

        public string PhysicalCredID { get => m_PhysicalCredID; set => m_PhysicalCredID = value; }
        public string MobileCredID { get => m_MobileCredID; set => m_MobileCredID = value; }



        public override void SetSerialisedID (string serialisedId)
        {
            if (string.IsNullOrWhiteSpace(serialisedId))
                return;

            var idParts = serialisedId.Split('|');

            if (!idParts.Any())
                return;

            // For "P|M" the physical ID is "P" and the mobile ID is "M". "P" alone gives a null
            // mobile ID.
            m_PhysicalCredID = idParts[0];
            m_MobileCredID = idParts.Length > 1 ? idParts[1] : null;
        }

        public override void SetID (string id, SaltoEntityType type)
        {
            // Entity types other than User and MobileUser are ignored without error.
            switch (type)
            {
                case SaltoEntityType.User:
                    m_PhysicalCredID = id;
                    break;

                case SaltoEntityType.MobileUser:
                    m_MobileCredID = id;
                    break;
            }
        }

        public override string GetSerialisedID ()
        {
            // A null part becomes empty in the concatenation, so a user with only mobile ID "M"
            // serialises as the separator followed by "M".
            return m_PhysicalCredID + Constants.IdentifierSeparator + m_MobileCredID;
        }

        public override string GetID (SaltoEntityType type)
        {
            switch (type)
            {
                case SaltoEntityType.User:
                    return m_PhysicalCredID;

                case SaltoEntityType.MobileUser:
                    return m_MobileCredID;
            }

            throw new Exception(string.Format("Unsupported SALTO entity type:{0} for complex entity ID:{1}", type, GetSerialisedID()));
        }

        public void RemoveID (SaltoEntityType type)
        {
            switch (type)
            {
                case SaltoEntityType.User:
                    m_PhysicalCredID = null;
                    break;

                case SaltoEntityType.MobileUser:
                    m_MobileCredID = null;
                    break;
            }
        }

        public bool HasNoID ()
        {
            // IsNullOrWhiteSpace means parts holding only spaces also count as missing, so such a
            // user reports no ID.
            return string.IsNullOrWhiteSpace(m_PhysicalCredID) &&
                    string.IsNullOrWhiteSpace(m_MobileCredID);
        }

        public override bool ContainsID (string candidateID)
        {
            // Matching is ordinal and case-sensitive against either part. A null candidate matches
            // whenever one part is null.
            return string.Equals(m_PhysicalCredID, candidateID) ||
                    string.Equals(m_MobileCredID, candidateID);
        }
    }
}
