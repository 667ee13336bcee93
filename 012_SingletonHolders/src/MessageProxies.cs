using IXLAVO.Integriti.IntegritiPlatformDefinitions;

// Call proxies on this assembly's message classes: each stands for the one call its callers make.
namespace IXLAVO.Integriti.WELLEVIO
{
    // ProtocolMessage.
    internal static class ZoneBypass { internal static ushort Call(ProtocolMessage m) => m.Sequence; }
    internal static class InstanceHolder1332 { internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(ProtocolMessage m, ushort sequence) => m.Sequence = sequence; }
    internal static class MessageFormatter { internal static void Invoke(ProtocolMessage m, WELLEVIO_CHANNEL_TYPES_T channel) => m.Channel = channel; }
    // The message's header line (command, sequence, channel), which message descriptions start with.
    internal static class PanelVersion2 { internal static string Invoke(ProtocolMessage m) => m.ToString(); }
}
