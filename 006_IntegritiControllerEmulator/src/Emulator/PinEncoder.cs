namespace Emulator
{
    /// <summary>
    /// PINs as a user record holds them.
    /// </summary>
    internal static class PinEncoder
    {
        /// <summary>
        /// A user record holds the PIN with its four bytes reversed (0x11223344 is stored as 0x44332211).
        /// </summary>
        internal static uint Encode(uint pin)
        {
            return ((pin & 0xFF) << 24) | (((pin >> 8) & 0xFF) << 16) | (((pin >> 16) & 0xFF) << 8) | (pin >> 24);
        }
    }
}
