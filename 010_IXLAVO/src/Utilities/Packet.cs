/*
 * Holds one outgoing message: a sequence number and its ASCII-sent payload.
 */
namespace Utilities;

public class Packet
{
    public long Sequence { get; set; }

    public string Payload { get; set; }
}
