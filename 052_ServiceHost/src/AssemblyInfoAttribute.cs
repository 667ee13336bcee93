using System;
using IR.ServiceCommon;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace ServiceHost
{
    /// <summary>
    /// The constructor argument is accepted and then discarded, so the attribute carries no data at
    /// runtime.
    /// </summary>
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
