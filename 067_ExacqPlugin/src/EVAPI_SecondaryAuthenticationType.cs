/*
 * Int-backed kinds numbered implicitly: None 0, UserPass 1, AccessKey 2.
 */
namespace ExacqPlugin
{
    public enum EVAPI_SecondaryAuthenticationType : int
    {
        None = 0,
        UserPass,
        AccessKey
    }
}
