/*
 * Single-bit permissions that combine, for example Video | Audio = 0x3.
 */
namespace ExacqPlugin
{
    public enum EVAPI_UserGroupPermission
    {
        Video = 0x1,
        Audio = 0x2,
        Serial = 0x4,
        SoftTrigger = 0x8
    }
}
