using IXLAVO.Integriti.IntegritiPlatformDefinitions;

// Call proxies on this assembly's packet, session and message classes: each stands for the one
// call its callers make.
namespace IXLAVO.Integriti.WELLEVIO
{
    // PacketHeader.
    internal static class InstanceHolder63 { internal static TCPIR_PKT_TYPE_T Invoke(PacketHeader h) => h.PacketType; }
    internal static class InstanceHolder143 { internal static void Invoke(PacketHeader h, TCPIR_PKT_TYPE_T value) => h.PacketType = value; }
    internal static class InstanceHolder56 { internal static WELLEVIO_CRYPT_TYPES_T Invoke(PacketHeader h) => h.CryptType; }
    internal static class DialerQueue { internal static void Invoke(PacketHeader h, WELLEVIO_CRYPT_TYPES_T value) => h.CryptType = value; }
    internal static class InstanceHolder31 { internal static INTEGRITI_SOFTWARE_MODEL_T Invoke(PacketHeader h) => h.SoftwareModel; }
    internal static class SelfHolder15 { internal static ushort Invoke(PacketHeader h) => h.PacketSize; }
    internal static class InstanceHolderTen { internal static void Invoke(PacketHeader h, ushort value) => h.PacketSize = value; }
    internal static class ChannelState { internal static ushort Invoke(PacketHeader h) => h.PaddingByteCount; }
    internal static class InstanceHolder022 { internal static void Invoke(PacketHeader h, ushort value) => h.PaddingByteCount = value; }

    // SessionHeader.
    internal static class InstanceHolder1092 { internal static uint Invoke(SessionHeader h) => h.SequenceNumber; }
    internal static class ZoneStatus { internal static void Invoke(SessionHeader h, uint value) => h.SequenceNumber = value; }
    internal static class InstanceHolder004 { internal static byte Invoke(SessionHeader h) => h.WellevioVersion; }
    internal static class InstanceHolderFive { internal static void Invoke(SessionHeader h, byte value) => h.WellevioVersion = value; }
    internal static class InstanceHolder62 { internal static WELLEVIO_PATH_TYPES_T Invoke(SessionHeader h) => h.CommunicationPath; }
    internal static class InstanceHolder096 { internal static void Invoke(SessionHeader h, WELLEVIO_PATH_TYPES_T value) => h.CommunicationPath = value; }
    internal static class SelfHolder64 { internal static byte Invoke(SessionHeader h) => h.SubPacketCount; }
    internal static class InstanceHolder1132 { internal static void Invoke(SessionHeader h, byte value) => h.SubPacketCount = value; }
    internal static class InstanceHolder115 { internal static bool Invoke(SessionHeader h) => h.UseNewMac; }
    internal static class InstanceHolder26 { internal static void Invoke(SessionHeader h, bool value) => h.UseNewMac = value; }
    internal static class StrikeOutput { internal static void Invoke(ref IHF_FLAGS_T flags, bool value) => flags.UseNewMac = value; }
    internal static class InstanceHolderEight { internal static bool Invoke(ref IHF_FLAGS_T flags) => flags.UseNewMac; }

    // SubPacket flags (Frame).
    internal static class InstanceHolder101 { internal static bool Invoke(ref IC_FLAGS_T flags) => flags.Req_get; }
    internal static class SelfHolder2 { internal static void Invoke(ref IC_FLAGS_T flags, bool value) => flags.Req_get = value; }
    internal static class InstanceHolder023 { internal static bool Invoke(ref IC_FLAGS_T flags) => flags.Req_put; }
    internal static class SelfHolder54 { internal static void Invoke(ref IC_FLAGS_T flags, bool value) => flags.Req_put = value; }

    // Directory records.
    internal static class InstanceHolder037 { internal static System.Type Invoke(STRUCT_TYPE_T type) => CommonCodebase.StructTypeT2StructT(type); }
    internal static class InstanceHolder1082 { internal static uint Invoke(STRUCT_TYPE_T type) => CommonCodebase.GenericStructVersion(type); }
    internal static class InstanceHolder64 { internal static int Invoke(STRUCT_TYPE_T type) => CommonCodebase.GenericStructSize(type); }

    // SIM status items.
    internal static class InstanceHolder49 { internal static byte[] Invoke(ref WELLEVIO_SIM_BIG_STATUS_T raw, int start, int length) => raw.Clone_m_key(start, length); }
    internal static class KeyBytesWriter { internal static void Invoke(ref WELLEVIO_SIM_BIG_STATUS_T raw, byte[] value) => raw.Update_m_key(value); }
    internal static class InstanceHolder30 { internal static byte[] Invoke(ref WELLEVIO_SIM_BIG_STATUS_T raw, int start, int length) => raw.Clone_m_tag(start, length); }
    internal static class InstanceHolder051 { internal static void Invoke(ref WELLEVIO_SIM_BIG_STATUS_T raw, byte[] value) => raw.Update_m_tag(value); }
}
