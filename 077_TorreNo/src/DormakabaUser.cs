/*
 * Holds a gateway user's name, password, role and Changed flag as XML attributes.
 */
namespace TorreNo
{
    public class DormakabaUser : DormakabaDataClass
    {
        public DormakabaUser() : base()
        {
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Name { get; set; }
        /// <summary>
        /// Changed starts false and stays false when the attribute is absent.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool Changed { get; set; } = false;
        [System.Xml.Serialization.XmlAttribute]
        public string Password { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string Role { get; set; }
    }
}
