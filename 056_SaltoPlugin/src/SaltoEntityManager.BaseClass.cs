using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Timers;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common.Permissions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using Timer = System.Timers.Timer;

namespace SaltoPlugin
{
    public partial class SaltoEntityManager : CustomFieldManager
    {
    }
}
