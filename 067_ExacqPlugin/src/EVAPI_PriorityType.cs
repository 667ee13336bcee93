/*
 * Int-backed priority categories, with None as the zero default.
 */
namespace ExacqPlugin
{
    public enum EVAPI_PriorityType : int
    {
        None = 0,
        Ptz = 1,
        TwowayAudio = 2,
        RemoteClient = 3
    }
}
