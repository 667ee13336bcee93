// Stand-in: the Secure40 and PolyCard card data algorithms that Secure40CardDataCodec and MagHashCodec call are not in
// the source, and nothing in the code pins them down. These stand-ins let the card formats build; a credential of
// either format is refused when its card data is made.
namespace IXLAVO.Integriti.DbObjects
{
    using System;

    internal class IRSecure40
    {
        public int create_panel_card_data(int cardNumber, int siteCode, byte schema)
        {
            throw new NotSupportedException("The Secure40 card data algorithm is not available.");
        }
    }

    internal static class PolyCard
    {
        public static bool CreateHash(string cardNumber, char[] hash)
        {
            return false;
        }
    }
}
