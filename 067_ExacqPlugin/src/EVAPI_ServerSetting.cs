/*
 * Int-backed server settings; Max is 2, one past CameraTimeLapse.
 */
namespace ExacqPlugin
{
    public enum EVAPI_ServerSetting : int
    {
        MsecTimeLapse = 0,
        CameraTimeLapse = 1,
        Max
    }
}
