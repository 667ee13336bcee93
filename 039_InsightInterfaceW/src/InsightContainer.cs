/*
 * Declares an internal generic contract, Count plus an object-keyed indexer returning type
 * parameter C, which is kept out of COM, and MyBits, eight single-bit values.
 */
namespace InsightInterfaceW
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    internal interface InsightContainer<C>
    {
        int Count { get; }

        C this[object index] { get; }
    }

    /// <summary>
    /// MyBits covers bits 0 to 7 of a byte, so BIT1 | BIT3 gives 5 and all eight together give
    /// 0xFF.
    /// </summary>
    internal enum MyBits
    {
        BIT1 = 1,
        BIT2 = 2,
        BIT3 = 4,
        BIT4 = 8,
        BIT5 = 0x10,
        BIT6 = 0x20,
        BIT7 = 0x40,
        BIT8 = 0x80
    }
}
