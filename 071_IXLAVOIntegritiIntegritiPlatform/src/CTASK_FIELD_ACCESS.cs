using System.Text;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Reads of comms-task fields as 031's task translator takes them: text fields (ASCII, zero padded)
    /// and the named SkyTunnel and peer options. No caller pins the option bits; they follow in the order
    /// the translator reads them.
    /// </summary>
    public static class CTASK_FIELD_ACCESS
    {
        public static string GetTEXT(this byte_ctask__COMPLEXARRAY_16 text) { return Text(text, 0, text.Count); }
        public static string GetTEXT(this byte_ctask__COMPLEXARRAY_32 text) { return Text(text, 0, text.Count); }
        public static string GetTEXT(this byte_ctask__COMPLEXARRAY_32 text, int start, int length) { return Text(text, start, length); }
        public static string FromTEXT(this byte_ctask__COMPLEXARRAY_32 text) { return Text(text, 0, text.Count); }

        private static string Text(IMatrixComplexArray<byte> text, int start, int length)
        {
            var bytes = new byte[length];
            for (int i = 0; i < length; i++) bytes[i] = text[start + i];
            return Encoding.ASCII.GetString(bytes).TrimEnd('\0');
        }

        public static bool FAIL_SKY_SEND_EMERGENCY(this SKY_FLAGS_T flags) { return ((byte)flags & 0x01) != 0; }
        public static bool BACKUP_CONTROLLER_TIMER_REPORTING(this SKY_FLAGS_T flags) { return ((byte)flags & 0x02) != 0; }
        public static bool REPORT_SKY_OFF(this SKY_FLAGS_T flags) { return ((byte)flags & 0x04) != 0; }
        public static bool INHIBIT_SKYTUNNEL_PRIMARY(this SKY_FLAGS_T flags) { return ((byte)flags & 0x08) != 0; }
        public static bool SKY_OPTION_1(this SKY_FLAGS_T flags) { return ((byte)flags & 0x10) != 0; }
        public static bool SKY_OPTION_2(this SKY_FLAGS_T flags) { return ((byte)flags & 0x20) != 0; }
        public static bool SKY_OPTION_3(this SKY_FLAGS_T flags) { return ((byte)flags & 0x40) != 0; }

        /// <summary>The peer options byte whole.</summary>
        public static byte GetByte(this PEER_FLAGS_T flags) { return (byte)flags; }

        /// <summary>The peer options as their flags.</summary>
        public static PEER_FLAGS_T GetOptions(this PEER_FLAGS_T flags) { return flags; }
    }
}
