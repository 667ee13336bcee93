/*
 * Door state events with fixed codes: None is 0, and the rest pair as start and end.
 */
namespace SaltoPlugin
{
    public enum SaltoDoorStateChange
    {
        None = 0,
        Opened = 1,
        Closed = 2,
        ConnectionLost = 3,
        ConnectionRecovered = 4,
        DOTLStarted = 5,
        DOTLEnded = 6,
        IntrusionStarted = 7,
        IntrusionEnded = 8,
        TamperStarted = 9,
        TamperEnded = 10
    }
}
