/*
 * Forwards encoding and decoding unchanged to the static SoftwareCodec methods, offering them
 * through a class that can also be instantiated.
 */
using System.Xml.Serialization;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.CustomCardCodec
{
    public class SoftwareCodecStub
    {
        public SoftwareCodecStub()
        {
        }

        public static bool ToCardData(CardFormat format, CardTemplate template, Card credential)
        {
            return SoftwareCodec.ToCardData(format, template, credential);
        }

        public static bool FromCardData(CardFormat format, CardTemplate template, Card credential)
        {
            return SoftwareCodec.FromCardData(format, template, credential);
        }
    }
}
