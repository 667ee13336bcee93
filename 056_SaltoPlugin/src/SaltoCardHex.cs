namespace SaltoPlugin
{
    /// <summary>Hex forms of a card number as the lock system takes a user's card serial (CASN).</summary>
    internal static class SaltoDevice
    {
        /// <summary>Pads the hex to whole bytes: one leading zero when the digit count is odd.</summary>
        internal static string PadCardHex(string hex)
        {
            return hex.Length % 2 == 0 ? hex : "0" + hex;
        }

        /// <summary>The hex without its leading zeros.</summary>
        internal static string RemoveHeading0s(string hex)
        {
            return hex.TrimStart('0');
        }
    }

    /// <summary>The card number of a user's card as the reader reports it.</summary>
    internal static class CardNumberReader
    {
        /// <summary>The number in upper-case hex, without padding.</summary>
        internal static string FormatUserCard(long cardNumber)
        {
            return cardNumber.ToString("X");
        }
    }
}
