/*
 * Int-backed serial modes starting at 1, so a zeroed field matches no member.
 */
namespace ExacqPlugin
{
    public enum EVAPI_SerialFlag : int
    {
        Live = 1,
        Search = 2
    }
}
