using System.Xml.Serialization;

namespace TorreNo
{
    /// <summary>
    /// Class that mirrors the structure of the data model used by Dormakaba whitelist export functionality
    /// </summary>
    [XmlType(TypeName = "UserMedia")]
    public class DormakabaUserMediaEntry : DormakabaDataClass
    {
        /// <summary>
        /// Parameterless constructor for serialization purposes
        /// </summary>
        public DormakabaUserMediaEntry() { }

        [XmlAttribute]
        public string AppDefId { get; set; }
        [XmlAttribute]
        public string CardId { get; set; }
        [XmlAttribute]
        public string Description { get; set; }
        /// <summary>
        /// Whether this is for an individual user
        /// </summary>
        [XmlAttribute]
        public bool OfficeIndividual { get; set; }
        /// <summary>
        /// Identifies how to map both the safe identifier and the user identifier to hardware
        /// </summary>
        [XmlAttribute]
        public bool SafeUID { get; set; }
        [XmlAttribute]
        public string TimeProfileIndex { get; set; }
        /// <summary>
        /// The standard of identification
        /// </summary>
        [XmlAttribute]
        public string IdentificationStandard { get; set; } = "ELATEC";
        /// <summary>
        /// Defaults apply to any entry that is not explicitly set, including entries built by Clone
        /// and entries read from XML that lack the attribute.
        /// </summary>
        [XmlAttribute]
        public string CardIdEncoding { get; set; } = "LSB";
        /// <summary>
        /// Has no XmlAttribute, so the serializer writes it as a child element and not as an
        /// attribute.
        /// </summary>
        public string Technology { get; set; } = "0x08";
        [XmlAttribute]
        public bool Blacklisted { get; set; }
        [XmlAttribute]
        public string Position { get; set; }
        [XmlAttribute]
        public bool Remove { get; set; }

        /// <summary>
        /// Copies only the listed members. SafeUID, CardIdEncoding and Technology return to their
        /// defaults in the copy.
        /// </summary>
        public DormakabaUserMediaEntry Clone()
        {
            var newEntry = new DormakabaUserMediaEntry();
            newEntry.CardId = this.CardId;
            newEntry.Description = this.Description;
            newEntry.IdentificationStandard = this.IdentificationStandard;
            newEntry.AppDefId = this.AppDefId;
            newEntry.TimeProfileIndex = this.TimeProfileIndex;
            newEntry.OfficeIndividual = this.OfficeIndividual;
            return newEntry;
        }
    }
}
