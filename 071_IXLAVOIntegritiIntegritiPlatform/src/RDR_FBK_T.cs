/*
 * Reader feedback type as one byte: RDR_FBK_STANDARD is 0 and RDR_FBK_VALID_FOLLOWS_DOOR is 1.
 */
using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.SourceGen;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Reader feedback type.
    /// </summary>
    public enum RDR_FBK_T : byte
    {
        RDR_FBK_STANDARD,
        RDR_FBK_VALID_FOLLOWS_DOOR
    }
}
