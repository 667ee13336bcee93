/*
 * Parse option bit flags, one bit each from 1 to 16.
 */
using System;

namespace Utilities {
    [Flags]
    public enum ParseOptions {
        None = 0,
        Trim = 1,
        Quote = 2,
        Escape = 4,
        Header = 8,
        Strict = 16,
        /// <summary>
        /// All is 31, the five flags together, and it must change if a flag is added.
        /// </summary>
        All = ParseOptions.Trim 
                              | ParseOptions.Quote 
                              | ParseOptions.Escape 
                              | ParseOptions.Header 
                              | ParseOptions.Strict
    }
}
