using System.Runtime.InteropServices;

namespace App.Mqtt
{
    /// <summary>
    /// The host fingerprint that MachineFingerprint.BuildFingerprint fills: one CRC16 per hardware
    /// group and a fixed last field, laid out in order so it can be turned into bytes as a whole.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FingerprintRecord
    {
        public ushort cda1022eb3ea7acdad453c2b2a0941b77;
        public ushort cbcaa375506d2247d4467b2edf7140010;
        public ushort c443d6f92ddc672b6a985115523d25cf3;
        public ushort c768a492a583c6c563d10e35f110335f7;
        public ushort c72c0a42a34e98925eb449be2346b1bb6;
        public ushort c564ebf25d6765d1de5a8b73de609994a;
    }
}
