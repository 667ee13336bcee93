/*
 * Carries one language and its text as XML attributes; TranslationStore serializes arrays of it.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace IXLAVO.Util.FormatString
{
    [Serializable()]
    public class TranslatableStrings
    {
        [XmlAttribute()]
        public string Language { get; set; }
        [XmlAttribute()]
        public string Text { get; set; }
    }


}
