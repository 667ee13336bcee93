using System.Security.Principal;
using System.Linq;

namespace IXLAVO.Util
{
    /// <summary>
    /// A helper class for performing Luhn calculations
    /// </summary>
    public static class Luhn
    {
        /// <summary>
        /// Counting from right to left ourselves, calculates the next Luhn number for the supplied account (string) number
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static int CalculateLuhnDigit(string number)
        {
            // Using a 2d array means we can save some operations, indexing directly using a value as an indexer
            // 0: no multiplication, just the digit itself
            // 1: double the value then add the two values of the result of multiplication, together
            int[, ] multipliers = new int[2, 10] {
                { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, // doubleing for these corresponds to adding individual digits: 5 * 2 = 10 = 1 + 0; 6*2 = 12 = 1 + 2
                { 0, 2, 4, 6, 8, 1, 3, 5, 7, 9 }  // when doubling: 0*2 = 0 + 0, 1*2 = 2 = 0 + 2, 2 * 2 = 4 = 0 + 4, 3*2 = 6 = 6, 4*2 = 8 = 8, 
            };

            // Sum of the transformed digits; its last digit decides the check digit.
            int sum = 0;
            int doubler = 0;

            // Spaces and separators are dropped before the loop, so each character is '0' through
            // '9'.
            number = Misc.StripNonDigits(number);

            // Walks from the right, starting with the rightmost digit undoubled, since the check
            // digit has not yet been appended.
            for (int i = number.Length - 1; i >= 0; i--)
            {
                int digit = number[i] - '0';

                // 1 & 0 = 0 (even => unaffected) / 1 & 1 = 1 (odd => doubled)
                sum += multipliers[(doubler & 1), digit];
                doubler++;
            }

            // Digit that makes the total a multiple of ten. Example: "7992739871" gives sum 67, so
            // (10 - 7) % 10 = 3; the outer % 10 turns a result of 10 into 0.
            return (10 - (sum % 10)) % 10;
        }
    }
}
