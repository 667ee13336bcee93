/*
 * Extension methods that search a StringBuilder for a string by comparing chars ordinally in
 * place, without copying it to a string. An empty search string always matches, at 0 for IndexOf
 * and at sb.Length for LastIndexOf.
 */
namespace IXLAVO.Util.StringBuilderExtension
{
    using System.Text;

    public static class SBUtils
    {
        /// <summary>
        /// The length check comes first so sb[idx] stays in range; chars are then compared from the
        /// end of s backwards.
        /// </summary>
        public static bool StartsWith(this StringBuilder sb, string s)
        {
            if (sb.Length < s.Length)
            {
                return false;
            }
            for (int idx = s.Length - 1; idx >= 0; idx--)
            {
                if (sb[idx] != s[idx])
                {
                    return false;
                }
            }
            return true;
        }

        public static bool EndsWith(this StringBuilder sb, string s)
        {
            int start = sb.Length - s.Length;
            if (start < 0)
            {
                return false;
            }
            int absoluteStart = start;
            for (int idx = 0; idx < s.Length; idx++)
            {
                if (sb[idx + absoluteStart] != s[idx])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tries starts from sb.Length - s.Length down to 0, so the first full match found is the
        /// last occurrence.
        /// </summary>
        public static int LastIndexOf(this StringBuilder sb, string s)
        {
            int idx = sb.Length - s.Length;
            while (idx >= 0)
            {
                // start checking for a compare
                int idx2;
                for (idx2 = 0; idx2 < s.Length; idx2++)
                {
                    if (sb[idx2 + idx] != s[idx2])
                    {
                        break;
                    }
                }
                if (idx2 == s.Length)
                {
                    // found!
                    return idx;
                }
                else
                {
                    // Steps back to the nearest start that puts sb[idx] under its first occurrence
                    // in s, or past all of s if it is absent; for sb "abzzz" and s "ab", idx goes
                    // 3, 1, 0 and 0 is returned.
                    int dindex = s.IndexOf(sb[idx]);
                    if (dindex < 0)
                    {
                        dindex = s.Length;
                    }
                    if (dindex == 0)
                    {
                        dindex = 1;
                    }
                    idx -= dindex;
                }
            }

            return -1;
        }

        public static int IndexOf(this StringBuilder sb, string s)
        {
            int idx = 0;

            while (idx <= sb.Length - s.Length)
            {
                int idx2;
                for (idx2 = 0; idx2 < s.Length; idx2++)
                {
                    if (s[idx2] != sb[idx + idx2])
                    {
                        break;
                    }
                }
                // if the end of s was reached all chars matched
                if (idx2 == s.Length)
                {
                    return idx;
                }
                else
                {
                    // Shifts so the last occurrence in s of the char under the end of s lines up
                    // with it; for sb "xxxab" and s "ab", idx goes 0, 2, 3 and 3 is returned.
                    int dindex = s.Length - 1 - s.LastIndexOf(sb[idx + s.Length - 1]);
                    if (dindex < 0)
                    {
                        dindex = s.Length;
                    }
                    if (dindex == 0)
                    {
                        dindex = 1;
                    }
                    idx += dindex;
                }
            }

            return -1;
        }
    }
}
