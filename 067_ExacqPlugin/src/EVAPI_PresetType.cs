/*
 * Int-backed preset kinds; None is 0, the default for unset fields.
 */
namespace ExacqPlugin
{
    public enum EVAPI_PresetType : int
    {
        None = 0,
        Mechanical = 1,
        Digital = 2
    }
}
