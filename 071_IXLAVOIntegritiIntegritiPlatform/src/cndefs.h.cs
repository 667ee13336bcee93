/*
 * Byte-sized device code enum with a single member, DEV_WEMKBD, equal to 0x07.
 */
namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
public enum DEVICE_T : byte
{
    DEV_WEMKBD      = 0x07,
}
}
