/*
 * Orders strings so that embedded numbers compare by value. Each string is split into runs of
 * digits and runs of non-digits, and paired runs are compared in turn. Digit runs compare
 * numerically, other runs compare with string.CompareTo, and the first pair that differs decides
 * the result.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace IXLAVO.Util
{
   public class AlphanumComparator : IComparer<string>
   {
      enum CharClass
      {
         Letter,
         Digit
      }

      /// <summary>
      /// Returns whether ch belongs to the same run as otherCh, the run's first character: both
      /// must be digits or both non-digits.
      /// </summary>
      private bool InChunk(char ch, char otherCh)
      {
         CharClass type = CharClass.Letter;

         if (char.IsDigit(otherCh))
         {
            type = CharClass.Digit;
         }

         if ((type == CharClass.Letter && char.IsDigit(ch))
             || (type == CharClass.Digit && !char.IsDigit(ch)))
         {
            return false;
         }

         return true;
      }

      public int Compare(string s1, string s2)
      {
         // A null on either side compares equal to anything.
         if (s1 == null || s2 == null)
         {
            return 0;
         }

         int pos1 = 0, pos2 = 0;
         int length1 = 0, length2 = 0;

         while (pos1 < s1.Length || pos2 < s2.Length)
         {
            // When one string runs out while the other still has runs, the shorter one sorts
            // first, so file sorts before file2.
            if (pos1 >= s1.Length)
               return -1;
            if (pos2 >= s2.Length)
               return 1;

            char ch1 = s1[pos1];
            char ch2 = s2[pos2];

            var chunk1 = new StringBuilder();
            var chunk2 = new StringBuilder();

            while (pos1 < s1.Length && (chunk1.Length == 0 || InChunk(ch1, chunk1[0])))
            {
               chunk1.Append(ch1);
               pos1++;

               if (pos1 < s1.Length)
               {
                  ch1 = s1[pos1];
               }
            }

            while (pos2 < s2.Length && (chunk2.Length == 0 || InChunk(ch2, chunk2[0])))
            {
               chunk2.Append(ch2);
               pos2++;
               if (pos2 < s2.Length)
               {
                  ch2 = s2[pos2];
               }
            }

            int result = 0;
            // For file9 and file10, the file runs match, then 9 against 10 gives lengths 1 and 2
            // and returns -1. For 007 and 7, both trim to 7 and compare equal.
            if (char.IsDigit(chunk1[0]) && char.IsDigit(chunk2[0]))
            {
               // Digit runs are compared by length without leading zeros, then digit by digit,
               // so runs of any length are handled.
               string digits1 = chunk1.ToString().TrimStart('0');
               string digits2 = chunk2.ToString().TrimStart('0');
               length1 = digits1.Length;
               length2 = digits2.Length;
               if (length1 == length2)
               {
                  result = string.CompareOrdinal(digits1, digits2);
               }

               if (length1 < length2)
               {
                  result = -1;
               }

               if (length1 > length2)
               {
                  result = 1;
               }
            }
            else
            {
               result = chunk1.ToString().CompareTo(chunk2.ToString());
            }

            if (result != 0)
            {
               return result;
            }
         }

         return 0;
      }
   }
}
