/*
 * Int-backed storage kinds, with Unknown at 0 as the default.
 */
namespace ExacqPlugin
{
    public enum EVAPI_StorageType : int
    {
        Unknown = 0,
        RaidController= 1,
        Volume= 2,
        Disk = 3
    }
}
