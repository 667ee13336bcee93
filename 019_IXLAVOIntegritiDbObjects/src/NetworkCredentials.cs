using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Credentials saved with an EMSCTProgramming destination.
    /// </summary>
    public class NetworkCredentials
    {
    }
}
