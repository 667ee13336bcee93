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

    // ProtocolMessage.
    internal static class ZoneBypass { internal static ushort Call(ProtocolMessage m) => m.Sequence; }
    internal static class InstanceHolder1332 { internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(ProtocolMessage m, ushort sequence) => m.Sequence = sequence; }
    internal static class MessageFormatter { internal static void Invoke(ProtocolMessage m, WELLEVIO_CHANNEL_TYPES_T channel) => m.Channel = channel; }
}
