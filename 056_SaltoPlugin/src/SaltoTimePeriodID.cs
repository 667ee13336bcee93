/*
 * Stores a SALTO time period ID as two parts, a time zone ID and a timed period ID. Each part is
 * set, read or cleared by passing TimezoneTable or TimedPeriodTable. The serialised form joins the
 * parts with Constants.IdentifierSeparator, and SetSerialisedID splits them on '|'.
 */
using System;
using System.Linq;

namespace SaltoPlugin
{
    /// <summary>
    /// Defines a complex SALTO entity ID, with a time zone & timed period ID
    /// </summary>
    public class SaltoTimePeriodID : SaltoEntityID, IComplexSaltoEntityID
    {
        private string m_TimeZoneID;
        private string m_TimedPeriodID;

        public SaltoTimePeriodID () { }
        
        public string TimeZoneID { get => m_TimeZoneID; set => m_TimeZoneID = value; }
        public string TimedPeriodID { get => m_TimedPeriodID; set => m_TimedPeriodID = value; }



        public override void SetSerialisedID (string serialisedId)
        {
            // Null, empty or whitespace input returns early and leaves both existing parts
            // unchanged rather than clearing them.
            if (string.IsNullOrWhiteSpace(serialisedId))
                return;

            var idParts = serialisedId.Split('|');

            if (!idParts.Any())
                return;

            // For "A|B" the time zone becomes "A" and the timed period becomes "B". "A" alone sets
            // the timed period to null, and any parts after the second are ignored.
            m_TimeZoneID = idParts[0];
            m_TimedPeriodID = idParts.Length > 1 ? idParts[1] : null;
        }

        public override void SetID (string id, SaltoEntityType type)
        {
            // Any other entity type is ignored, leaving both parts unchanged.
            switch (type)
            {
                case SaltoEntityType.TimezoneTable:
                    m_TimeZoneID = id;
                    break;

                case SaltoEntityType.TimedPeriodTable:
                    m_TimedPeriodID = id;
                    break;
            }
        }

        public override string GetSerialisedID ()
        {
            // C# concatenation treats a null part as empty, so time zone "A" alone gives "A"
            // followed by the separator.
            return m_TimeZoneID + Constants.IdentifierSeparator + m_TimedPeriodID;
        }

        public override string GetID (SaltoEntityType type)
        {
            switch (type)
            {
                case SaltoEntityType.TimezoneTable:
                    return m_TimeZoneID;

                case SaltoEntityType.TimedPeriodTable:
                    return m_TimedPeriodID;
            }

            throw new Exception(string.Format("Unsupported SALTO entity type:{0} for complex entity ID:{1}", type, GetSerialisedID()));
        }

        public void RemoveID (SaltoEntityType type)
        {
            switch (type)
            {
                case SaltoEntityType.TimezoneTable:
                    m_TimeZoneID = null;
                    break;

                case SaltoEntityType.TimedPeriodTable:
                    m_TimedPeriodID = null;
                    break;
            }
        }

        public bool HasNoID ()
        {
            // IsNullOrEmpty means a part holding only spaces still counts as an ID here.
            return string.IsNullOrEmpty(m_TimeZoneID) &&
                    string.IsNullOrEmpty(m_TimedPeriodID);
        }

        public override bool ContainsID (string candidateID)
        {
            return string.Equals(m_TimeZoneID, candidateID) ||
                    string.Equals(m_TimedPeriodID, candidateID);
        }
    }
}
