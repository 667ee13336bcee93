/*
 * Request phases numbered in order from Idle (0) through Closing (6).
 */
using System;

namespace Annotations
{
    [Flags]
    public enum RequestPhase
    {
        Idle = 0,
        Starting = 1,
        Sending = 2,
        Waiting = 3,
        Receiving = 4,
        Finishing = 5,
        Closing = 6,
    }
}
