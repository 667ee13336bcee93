/*
 * Base for Skytunnel command objects, each of which builds its own outgoing SkytunnelPacket.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Skytunnel.Common.SkyStruct
{
    public abstract class SkyStructBase
    {
        public abstract SkytunnelPacket ToPacket();
    }
}
