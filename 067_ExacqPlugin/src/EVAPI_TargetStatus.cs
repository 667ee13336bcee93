/*
 * Int-backed target states: negative values for failures, 0 Connected, 1 Unknown.
 */
namespace ExacqPlugin
{
    public enum EVAPI_TargetStatus : int
    {
        NotMine = -3,
        MissingPath = -2,
        Disconnected = -1,
        Connected = 0,
        Unknown = 1
    }
}
