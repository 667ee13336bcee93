/*
 * Bit flags for five independent options, where AllOptions (31) is all five bits set.
 */
using System;

namespace Annotations
{
    [Flags]
    public enum AccessFlags
    {
        None = 0,
        Option1 = 1,
        Option2 = 2,
        Option3 = 4,
        Option4 = 8,
        Option5 = 16,
        AllOptions = 31,
    }
}
