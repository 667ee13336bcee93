using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TorreNo
{
    /// <summary>
    /// Class that mirrors the structure of the data model used by Dormakaba whitelist export functionality
    /// </summary>
    [XmlType(TypeName = "Whitelist")]
    public class DormakabaWhitelist : DormakabaDataClass
    {
        /// <summary>
        /// Parameterless constructor for serialization purposes
        /// </summary>
        public DormakabaWhitelist() { }

        /// <summary>
        /// Entries and UserMedia both hold the same type but are written under different element
        /// names, Entry and UserMedia.
        /// </summary>
        [XmlElement("Entry")]
        public DormakabaUserMediaEntry[] Entries { get; set; }

        /// <summary>
        /// With no wrapping element, the items appear directly under Whitelist as repeated
        /// UserMedia elements.
        /// </summary>
        [XmlElement("UserMedia")]
        public List<DormakabaUserMediaEntry> UserMedia { get; set; }

        /// <summary>
        /// Appends the media to the Entry elements.
        /// </summary>
        public void AddUserMedia(IEnumerable<DormakabaUserMediaEntry> media)
        {
            Entries = (Entries ?? new DormakabaUserMediaEntry[0]).Concat(media).ToArray();
        }
    }
}
