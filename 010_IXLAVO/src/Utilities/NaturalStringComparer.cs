/*
 * Orders strings so that embedded numbers compare by value. Compare walks both strings in step,
 * splits each into runs of digits or non-digits using SameString, and compares each pair of runs
 * until one differs. For example "file9" sorts before "file10": the "file" runs are equal, then
 * the trimmed digit runs "9" and "10" differ in length.
 */
namespace Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class NaturalStringComparer : IComparer<string>
    {
        #region Constructors

        public NaturalStringComparer()
        {
        }
        #endregion

        #region Methods

        private enum CharKind
        {
            Text = 0,
            Digit = 1,
        }

        /// <summary>
        /// Returns true when c1 is the same kind, digit or not, as c2. Callers pass the first
        /// character of the run being built as c2.
        /// </summary>
        private bool SameString(char c1, char c2)
        {
            CharKind cmp = CharKind.Text;
            if (char.IsDigit(c2))
            {
                cmp = CharKind.Digit;
            }

            if ((cmp == CharKind.Text && (char.IsDigit(c1))) || 
                (cmp == CharKind.Digit && ((!char.IsDigit(c1)))))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public int Compare(string s1, string s2)
        {
            // A null on either side compares equal to anything, including a non-null string.
            if (s1 == null || s2 == null)
            {
                return 0;
            }

            int index1 = 0;
            int index2 = 0;
            int number1 = 0;
            int number2 = 0;
            while (index1 < s1.Length || index2 < s2.Length)
            {
                // Every run pair so far was equal, so the string that runs out first sorts first:
                // "a" against "a1" gives -1.
                if (index1 >= s1.Length)
                {
                    return -1;
                }

                if (index2 >= s2.Length)
                {
                    return 1;
                }

                char tmpChar1 = s1[index1];
                char tmpChar2 = s2[index2];

                StringBuilder sb1 = new StringBuilder();
                StringBuilder sb2 = new StringBuilder();

                // Grows the run while the next character matches the kind of the run's first
                // character. tmpChar1 keeps the last character once the end is reached, and the
                // index test stops it from being appended again.
                while (index1 < s1.Length && (sb1.Length == 0 || SameString(tmpChar1, sb1[0])))
                {
                    sb1.Append(tmpChar1);
                    index1++;
                    if (index1 < s1.Length)
                    {
                        tmpChar1 = s1[index1];
                    }
                }

                while (index2 < s2.Length && (sb2.Length == 0 || SameString(tmpChar2, sb2[0])))
                {
                    sb2.Append(tmpChar2);
                    index2++;
                    if (index2 < s2.Length)
                    {
                        tmpChar2 = s2[index2];
                    }
                }

                int result = 0;
                // Digit runs compare by value, so "007" and "7" are equal and the comparison goes
                // on with the next run. Leading zeros are dropped and the longer run is the larger
                // value, so runs of any length compare without overflow.
                if (char.IsDigit(sb1[0])
                    && char.IsDigit(sb2[0]))
                {
                    string digits1 = sb1.ToString().TrimStart('0');
                    string digits2 = sb2.ToString().TrimStart('0');

                    result = digits1.Length.CompareTo(digits2.Length);

                    if (result == 0)
                    {
                        result = Math.Sign(string.CompareOrdinal(digits1, digits2));
                    }
                }
                else
                {
                    // Two text runs, or a digit run against a text run, use the culture-sensitive
                    // string.CompareTo.
                    result = sb1.ToString().CompareTo(sb2.ToString());
                }

                if (result != 0)
                {
                    return result;
                }
            }

            return 0;
        }
        #endregion
    }
}
