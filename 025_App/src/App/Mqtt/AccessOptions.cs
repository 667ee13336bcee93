/*
 * Two flag sets in which each option owns one bit, so options combine with bitwise OR and All sets
 * every bit.
 */
using System;
using IXLAVO.Util.Translation;

namespace App.Mqtt
{
    [Flags]
    public enum AccessOptions
    {
        None = 0,
        Option1 = 1,
        Option2 = 1 << 1,
        Option3 = 1 << 2,
        Option4 = 1 << 3,
        Option5 = 1 << 4,
        /// <summary>
        /// 31 is 1+2+4+8+16.
        /// </summary>
        All = 31
    }

    [Flags]
    public enum ViewOptions
    {
        None = 0,
        Option1 = 1,
        Option2 = 2,
        Option3 = 4,
        Option4 = 8,
        Option5 = 16,
        Option6 = 32,
        All = 63
    }
}
