/*
 * Int-backed recording expiration scopes: none, global or per camera.
 */
namespace ExacqPlugin
{
    public enum EVAPI_RecordingExpirationLevel : int
    {
        None = 0,
        Global = 1,
        PerCamera = 2
    }
}
