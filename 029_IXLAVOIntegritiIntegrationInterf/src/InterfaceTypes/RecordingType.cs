/*
 * Combinable recording kinds; All is zero, so it sets no bit.
 */
using System;

namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    [Flags]
    public enum RecordingType
    {
        All = 0,
        Continuous = 1,
        Motion = 2,
        Event = 4,
    }
}
