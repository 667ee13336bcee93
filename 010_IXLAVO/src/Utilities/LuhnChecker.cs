/*
 * Computes a Luhn-style check digit from the digits of a string, ignoring every other character.
 */
using System;

namespace Utilities
{
    public static class LuhnChecker
    {
        public static int CalculateLuhnDigit(String number)
        {
            // Row 0 keeps a digit as it is. Row 1 doubles it and sums the result's digits, so 7
            // becomes 14, which becomes 5.
            var doubleDigitValue =
                new[,] {{0, 1, 2, 3, 4, 5, 6, 7, 8, 9}, {0, 2, 4, 6, 8, 1, 3, 5, 7, 9}};

            var sum = 0;
            var altFlg = 0;

            number = CommonHelpers.ExtractDigits(number);

            // Walks from the right, starting with row 0 and then alternating. For "12", 2 adds 2
            // and 1 doubled adds 2, giving a sum of 4 and a result of 6.
            for (var i = number.Length - 1; i >= 0; i--)
            {
                var digitValue = number[i] - 48;
                sum += doubleDigitValue[altFlg & 1, digitValue];
                altFlg++;
            }


            // The outer % 10 turns a sum that is a multiple of 10 into 0 instead of 10.
            return (10 - sum % 10) % 10;
        }
    }
}
