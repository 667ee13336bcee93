/*
 * Int-backed change kinds: None 0, Create 1, Delete 2, Modify 3.
 */
namespace ExacqPlugin
{
    public enum EVAPI_UpdateType : int
    {
        None = 0,
        Create = 1,
        Delete = 2,
        Modify = 3
    }
}
