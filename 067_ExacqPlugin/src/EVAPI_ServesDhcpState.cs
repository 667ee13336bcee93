/*
 * Int-backed DHCP state: negative values for not supported or cannot enable, 0 for off, 1 for on.
 */
namespace ExacqPlugin
{
    public enum EVAPI_ServesDhcpState : int
    {
        NotSupported = -2,
        CanNotEnable = -1,
        Disabled = 0,
        Enabled = 1
    }
}
