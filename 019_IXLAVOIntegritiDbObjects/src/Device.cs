using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Record type that EMSCTProgramming destination ids refer to (ActorForeignKey(typeof(Device))).
    /// </summary>
    public class Device
    {
    }
}
