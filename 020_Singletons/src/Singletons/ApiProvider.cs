using System.Configuration;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    /// <summary>
    /// Opens an Api back into this server for a calling operator (CustomEnhancementRunner); the
    /// server's own Api of its scheduler environment, so no loop-back sign-in is needed in-process.
    /// </summary>
    public sealed class ApiProvider
    {
        private ApiProvider(string loopBackUsername)
        {
            LoopBackUsername = loopBackUsername;
        }

        public string LoopBackUsername { get; }

        public static ApiProvider Instance(string loopBackUsername) => new ApiProvider(loopBackUsername);

        public IApi ConnectApi(Operator callingOperator) => Scheduling.SchedulerService.Instance.SchedulerEnvironment.GetApi(callingOperator);
    }

    /// <summary>The server's configuration values, typed (CustomEnhancementRunner).</summary>
    public sealed class CoreConfigReader
    {
        public static CoreConfigReader TypedInstance { get; } = new CoreConfigReader();

        /// <summary>The user an Api connection back into this server runs under: the program's LoopBackUsername setting.</summary>
        public string LoopBackUsername => ConfigurationManager.AppSettings["LoopBackUsername"];
    }
}
